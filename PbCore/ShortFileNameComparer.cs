using System.ComponentModel;

namespace PbCore
{
    /// <summary>
    /// Sorts the tray by file name
    /// </summary>
    internal class ShortFileNameComparer : MaterialFieldComparer
    {
        #region Fields

        /// <summary>
        /// One instance is shared. Each GetInstance call overwrites its SortDescription, so a
        /// comparer handed out earlier also takes the latest direction.
        /// </summary>
        private static ShortFileNameComparer m_shortFileNameComparer = null;

        #endregion

        #region Methods

        /// <summary>
        /// The comparer, sorting in the direction of the description
        /// </summary>
        public static ShortFileNameComparer GetInstance(SortDescription description)
        {
            if (null == m_shortFileNameComparer)
            {
                m_shortFileNameComparer = new ShortFileNameComparer();
            }
            m_shortFileNameComparer.SortDescription = description;
            return m_shortFileNameComparer;
        }

        protected override int CompareField(IMaterialAdvanceBase x, IMaterialAdvanceBase y)
        {
            // The string comparison uses the current culture. A null ShortFileName on x throws.
            return x.ShortFileName.CompareTo(y.ShortFileName);
        }

        #endregion
    }
}
