/*
 * Carries the percentage a render has reached to its event handlers; the value is fixed when the
 * arguments are made and is not checked for range.
 */
using System;

namespace Qualeno.DataSource.RenderData
{
    /// <summary>How far a render is</summary>
    public class RenderEventArgs : EventArgs
    {
        #region Fields
        private readonly double m_Progress;
        #endregion

        #region Constructor
        public RenderEventArgs(double progress)
        {
            m_Progress = progress;
        }
        #endregion

        #region Properties
        /// <summary>Part written, in percent</summary>
        public double Progress
        {
            get { return m_Progress; }
        }
        #endregion
    }
}
