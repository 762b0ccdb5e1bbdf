using System.ComponentModel;

namespace PbCore
{
    /// <summary>
    /// Sorts the tray by full path
    /// </summary>
    internal class FullFileNameComparer : MaterialFieldComparer
    {
        #region Fields

        /// <summary>
        /// One instance is shared by all callers.
        /// </summary>
        private static FullFileNameComparer m_fullFileNameComparer = null;

        #endregion

        #region Methods

        /// <summary>
        /// The comparer, sorting in the direction of the description
        /// </summary>
        public static FullFileNameComparer GetInstance(SortDescription description)
        {
            if (null == m_fullFileNameComparer)
            {
                m_fullFileNameComparer = new FullFileNameComparer();
            }
            // Each call overwrites the sort direction, so a comparer obtained earlier follows the
            // newest description too.
            m_fullFileNameComparer.SortDescription = description;
            return m_fullFileNameComparer;
        }

        protected override int CompareField(IMaterialAdvanceBase x, IMaterialAdvanceBase y)
        {
            // String.CompareTo orders by the current culture. A null Filename on x throws.
            return x.Filename.CompareTo(y.Filename);
        }

        #endregion
    }
}
