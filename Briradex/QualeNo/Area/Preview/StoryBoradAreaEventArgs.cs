using System;
using Qualeno.DataSource.ProjectData;

namespace Briradex.QualeNo.Area.Preview
{
    /// <summary>
    /// A scene of the storyboard was clicked, chosen, dropped on or asked to play or adjust
    /// </summary>
    public class StoryBoradAreaEventArgs : EventArgs
    {
        #region Fields
        private readonly IRange m_Range;
        #endregion

        #region Constructor
        /// <summary>
        /// The range is stored as given, with no null check, and handed out unchanged.
        /// </summary>
        public StoryBoradAreaEventArgs(IRange range)
        {
            m_Range = range;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Where the scene stands on the timeline
        /// </summary>
        public IRange Range
        {
            get { return m_Range; }
        }
        #endregion
    }
}
