using System;

namespace PbCore
{
    /// <summary>
    /// The interval in which videos are extended into parts changed
    /// </summary>
    public class ExtendIntervalChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Both intervals are in milliseconds and fixed at construction. For example, 60000 old and
        /// 30000 new means each part became half as long.
        /// </summary>
        private ulong m_OldInterval;
        private ulong m_NewInterval;

        public ExtendIntervalChangedEventArgs(ulong oldInterval, ulong newInterval)
        {
            m_OldInterval = oldInterval;
            m_NewInterval = newInterval;
        }

        /// <summary>
        /// The interval before (msec)
        /// </summary>
        public ulong OldInterval
        {
            get
            {
                return m_OldInterval;
            }
        }

        /// <summary>
        /// The new interval (msec)
        /// </summary>
        public ulong NewInterval
        {
            get
            {
                return m_NewInterval;
            }
        }
    }
}
