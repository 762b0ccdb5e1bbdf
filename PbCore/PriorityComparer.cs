using System.ComponentModel;

namespace PbCore
{
    /// <summary>
    /// Sorts the tray by priority mark (materials without a mark first, ascending)
    /// </summary>
    internal class PriorityComparer : MaterialFieldComparer
    {
        #region Fields

        private static PriorityComparer m_priorityComparer = null;

        #endregion

        #region Methods

        /// <summary>
        /// The comparer, sorting in the direction of the description
        /// </summary>
        public static PriorityComparer GetInstance(SortDescription description)
        {
            // One shared instance. Each call overwrites its SortDescription, so a comparer taken
            // earlier also sorts in the latest direction.
            if (null == m_priorityComparer)
            {
                m_priorityComparer = new PriorityComparer();
            }
            m_priorityComparer.SortDescription = description;
            return m_priorityComparer;
        }

        protected override int CompareField(IMaterialAdvanceBase x, IMaterialAdvanceBase y)
        {
            return x.PrioritySortPath.CompareTo(y.PrioritySortPath);
        }

        #endregion
    }
}
