/*
 * Event data with a writable Cancel flag, false until a handler sets it to true.
 */
using System;

namespace PbCore
{
    public class LoadProjectBeginEventArgs : EventArgs
    {
        private bool m_Cancel;

        public LoadProjectBeginEventArgs()
        {
        }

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
