/*
 * Event data carrying a PlayStatus set once at construction and exposed read-only.
 */
using System;

namespace PbCore
{
    public class TimelineStatusChangedEventArgs : EventArgs
    {
        PlayStatus m_Status;
        public TimelineStatusChangedEventArgs(PlayStatus status)
        {
            m_Status = status;
        }

        public PlayStatus Status
        {
            get
            {
                return m_Status;
            }
        }
    }
   
}
