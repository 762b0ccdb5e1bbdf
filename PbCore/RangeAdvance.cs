namespace PbCore
{
    /// <summary>
    /// A part of a clip's material in the range bar: where it starts, how long it is (frames) and whether
    /// the current clip, another clip or no clip uses it
    /// </summary>
    public class RangeAdvance
    {
        #region Fields

        /// <summary>
        /// A double, unlike StartFrame, so a part may span a fractional number of frames.
        /// </summary>
        private double m_FragmentLength = 0;
        private ulong m_StartFrame = 0;
        private RangeUsingStatus m_UsingStatus = RangeUsingStatus.NotUsing;

        #endregion

        #region Constructor

        /// <summary>
        /// Zero length, first frame 0, not used.
        /// </summary>
        public RangeAdvance()
        {
        }

        /// <summary>
        /// Sets only length and status. StartFrame stays 0 until it is set.
        /// </summary>
        public RangeAdvance(double frameLength, RangeUsingStatus status)
        {
            m_FragmentLength = frameLength;
            m_UsingStatus = status;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Length in frames
        /// </summary>
        public double FragmentLength
        {
            get { return m_FragmentLength; }
            set { m_FragmentLength = value; }
        }

        /// <summary>
        /// First frame
        /// </summary>
        public ulong StartFrame
        {
            get { return m_StartFrame; }
            set { m_StartFrame = value; }
        }

        public RangeUsingStatus UsingStatus
        {
            get { return m_UsingStatus; }
            set { m_UsingStatus = value; }
        }

        #endregion
    }
}
