using System;

namespace Briradex.QualeNo.Area.Preview
{
    /// <summary>
    /// Where the player stands when it raises a preview event
    /// </summary>
    public class PlayEventArgs : EventArgs
    {
        #region Fields
        /// <summary>
        /// A double, because fast and slow play can stop between whole frames.
        /// </summary>
        private readonly double m_CurrentFrameIndex;
        #endregion

        #region Constructor
        /// <summary>
        /// The frame is not range-checked.
        /// </summary>
        public PlayEventArgs(double currentFrameIndex)
        {
            m_CurrentFrameIndex = currentFrameIndex;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Frame shown
        /// </summary>
        public double CurrentFrameIndex
        {
            get { return m_CurrentFrameIndex; }
        }
        #endregion
    }
}
