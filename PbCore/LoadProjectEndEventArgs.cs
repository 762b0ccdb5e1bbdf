using System;

namespace PbCore
{
    /// <summary>
    /// Loading a project ended
    /// </summary>
    public class LoadProjectEndEventArgs : EventArgs
    {
        /// <summary>
        /// Both fields are set only in the constructor, so the event data cannot change after it is
        /// raised.
        /// </summary>
        private string m_OldProjectGuid;
        private bool m_Success;

        /// <summary>
        /// The success flag and the old project's uuid are passed separately, so a failed load
        /// still reports which project was open.
        /// </summary>
        public LoadProjectEndEventArgs(string oldProjectGuid, bool success)
        {
            m_OldProjectGuid = oldProjectGuid;
            m_Success = success;
        }

        /// <summary>
        /// Uuid of the project that was open before
        /// </summary>
        public string OldProjectGuid
        {
            get
            {
                return m_OldProjectGuid;
            }
        }

        /// <summary>
        /// True when the project was loaded
        /// </summary>
        public bool Success
        {
            get
            {
                return m_Success;
            }
        }
    }
}
