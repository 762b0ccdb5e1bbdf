using System;
using Qualeno.DataSource.ProjectData;

namespace PbCore
{
    /// <summary>
    /// The storyboard moved to another clip
    /// </summary>
    public class SourceMoveEventArgs : EventArgs
    {
        #region Fields

        private bool m_IsStillPicture;
        private ISource m_Source;

        #endregion

        #region Constructor

        /// <summary>
        /// Both values are fixed here. The properties have no setters, so every handler sees the
        /// same clip and flag.
        /// </summary>
        public SourceMoveEventArgs(bool isStillPicture, ISource source)
        {
            m_IsStillPicture = isStillPicture;
            m_Source = source;
        }

        #endregion

        #region Properties

        /// <summary>
        /// True when the clip shows a still picture
        /// </summary>
        public bool IsStillPicture
        {
            get { return m_IsStillPicture; }
        }

        /// <summary>
        /// The clip moved to
        /// </summary>
        public ISource Source
        {
            get { return m_Source; }
        }

        #endregion
    }
}
