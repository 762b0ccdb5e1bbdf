using System;

namespace PbCore
{
    /// <summary>
    /// A new project is about to be created
    /// </summary>
    public class ProjectCreatingEventArgs : EventArgs
    {
        /// <summary>
        /// False by default, so creation goes on unless a handler sets Cancel.
        /// </summary>
        private bool m_Cancel;

        /// <summary>
        /// Set by a handler to stop the creation
        /// </summary>
        public bool Cancel
        {
            get
            {
                return m_Cancel;
            }
            set
            {
                m_Cancel = value;
            }
        }
    }
}
