using PbControls;
using PbCore;

namespace Briradex.QualeNo.Area.Preview
{
    /// <summary>
    /// A scene of the storyboard: a clip of the timeline or a title of the template
    /// </summary>
    public class StoryBoardListViewItem : ActiveListItem
    {
        #region Fields
        private readonly SourceAdvance m_Source;
        #endregion

        #region Constructor
        /// <summary>
        /// The source is both Content and DataContext, so the scene template binds to it directly.
        /// </summary>
        public StoryBoardListViewItem(SourceAdvance source)
        {
            m_Source = source;
            Content = source;
            DataContext = source;
        }
        #endregion

        #region Properties
        /// <summary>
        /// The storyboard's item the scene shows
        /// </summary>
        public SourceAdvance Source
        {
            get { return m_Source; }
        }

        /// <summary>
        /// True for a clip (not a title), which can be moved and given another material
        /// </summary>
        public bool IsClip
        {
            // Only a Video source is a clip. Every other type counts as a title.
            get { return SourceType.Video == m_Source.Type; }
        }
        #endregion
    }
}
