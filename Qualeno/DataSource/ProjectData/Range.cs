/*
 * Describes one span twice, as frames (begin and duration) and as time (begin and duration), all
 * unsigned. The four values are stored as given and never checked against each other, so keeping
 * frames and time in step is up to the caller. The end of a span is its begin plus its duration;
 * Timeline.Add places a new range at the end of the last one.
 */
namespace Qualeno.DataSource.ProjectData
{
    /// <summary>A part of a material or of the timeline</summary>
    public class Range : IRange
    {
        #region Fields
        private ulong m_FrameBegin;
        private ulong m_FrameDuration;
        private ulong m_TimeBegin;
        private ulong m_TimeDuration;
        private bool m_OnlyModifyRange;
        #endregion

        #region Constructor
        /// <summary>
        /// Leaves every value at zero, an empty span at the start; Timeline uses such a range as
        /// the end when it has no clips.
        /// </summary>
        public Range()
        {
        }

        public Range(ulong frameBegin, ulong frameDuration, ulong timeBegin, ulong timeDuration)
        {
            m_FrameBegin = frameBegin;
            m_FrameDuration = frameDuration;
            m_TimeBegin = timeBegin;
            m_TimeDuration = timeDuration;
        }
        #endregion

        #region IRange Members
        public ulong FrameBegin
        {
            get { return m_FrameBegin; }
            set { m_FrameBegin = value; }
        }

        public ulong FrameDuration
        {
            get { return m_FrameDuration; }
            set { m_FrameDuration = value; }
        }

        public ulong TimeBegin
        {
            get { return m_TimeBegin; }
            set { m_TimeBegin = value; }
        }

        public ulong TimeDuration
        {
            get { return m_TimeDuration; }
            set { m_TimeDuration = value; }
        }

        public bool OnlyModifyRange
        {
            get { return m_OnlyModifyRange; }
            set { m_OnlyModifyRange = value; }
        }
        #endregion
    }
}
