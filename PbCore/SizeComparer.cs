using System.ComponentModel;

namespace PbCore
{
    /// <summary>
    /// Sorts the tray by file size
    /// </summary>
    internal class SizeComparer : MaterialFieldComparer
    {
        #region Fields

        /// <summary>
        /// One instance is shared. Each GetInstance call overwrites its SortDescription, so every
        /// holder sorts in the latest direction.
        /// </summary>
        private static SizeComparer m_sizeComparer = null;

        #endregion

        #region Methods

        /// <summary>
        /// The comparer, sorting in the direction of the description
        /// </summary>
        public static SizeComparer GetInstance(SortDescription description)
        {
            if (null == m_sizeComparer)
            {
                m_sizeComparer = new SizeComparer();
            }
            m_sizeComparer.SortDescription = description;
            return m_sizeComparer;
        }

        protected override int CompareField(IMaterialAdvanceBase x, IMaterialAdvanceBase y)
        {
            // Only the size decides. Equal sizes compare as 0, so their order is left to the sort.
            return x.Size.CompareTo(y.Size);
        }

        #endregion
    }
}
