using System;

namespace PbCore
{
    /// <summary>
    /// The view mode of a list (thumbnails or details) changed
    /// </summary>
    public class ViewModeChangedEventArgs : EventArgs
    {
        private DataViewMode m_ViewMode;

        /// <summary>
        /// The mode is fixed at construction; handlers read the mode chosen when the event was
        /// raised.
        /// </summary>
        public ViewModeChangedEventArgs(DataViewMode viewMode)
        {
            m_ViewMode = viewMode;
        }

        /// <summary>
        /// The new view mode
        /// </summary>
        public DataViewMode ViewMode
        {
            get
            {
                return m_ViewMode;
            }
        }
    }
}
