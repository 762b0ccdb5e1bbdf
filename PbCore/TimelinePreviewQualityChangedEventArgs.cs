using System;

namespace PbCore
{
    /// <summary>
    /// The timeline preview quality changes or changed
    /// </summary>
    public class TimelinePreviewQualityChangedEventArgs : EventArgs
    {
        private TimelinePreviewQuality m_Quality;
        private bool m_IsRaiseChangingEvent;

        /// <summary>
        /// Both values are fixed at construction and have no setters, so every handler reads the
        /// same quality and flag the event was raised with.
        /// </summary>
        public TimelinePreviewQualityChangedEventArgs(TimelinePreviewQuality quality, bool isRaiseChangingEvent)
        {
            m_Quality = quality;
            m_IsRaiseChangingEvent = isRaiseChangingEvent;
        }

        /// <summary>
        /// The chosen quality
        /// </summary>
        public TimelinePreviewQuality Quality
        {
            get
            {
                return m_Quality;
            }
        }

        /// <summary>
        /// True when the change was asked for by the user (the changing event was raised)
        /// </summary>
        public bool IsRaiseChangingEvent
        {
            get
            {
                return m_IsRaiseChangingEvent;
            }
        }
    }
}
