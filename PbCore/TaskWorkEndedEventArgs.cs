using System;

namespace PbCore
{
    /// <summary>
    /// A task command ended its work
    /// </summary>
    public class TaskWorkEndedEventArgs : EventArgs
    {
        /// <summary>
        /// Defaults to false, so a command whose IsRemove is false goes back into the queue unless
        /// a handler sets this.
        /// </summary>
        private bool m_IsCancel;

        /// <summary>
        /// True: a command that is not removed after its work (IsRemove false) is not queued again
        /// </summary>
        public bool IsCancel
        {
            get
            {
                return m_IsCancel;
            }
            set
            {
                m_IsCancel = value;
            }
        }
    }
}
