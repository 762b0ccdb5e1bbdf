using System.Windows;
using System.Windows.Media;
using Qualeno.DataSource.ProjectData;
using Qualeno.DataSource.TemplateData;

namespace PbCore
{
    /// <summary>
    /// An item of the storyboard: a clip of the timeline (Video) or a title of the template (Title),
    /// with its place, picture and comment; also an item of the seek bar (Duration).
    /// </summary>
    public class SourceAdvance : SamuraiItemBase, ISamuraiThumbnailItem
    {
        #region Fields

        private ISource m_Source = null;
        private IMaterial m_Material = null;
        private ITitle m_Title = null;
        /// <summary>
        /// An item without a clip reports this range, so it starts as a new Range rather than null.
        /// </summary>
        private IRange m_TimelineRange = new Range();
        /// <summary>
        /// Only the index constructor sets Video, so items built without a clip read as Title until
        /// Type is set.
        /// </summary>
        private SourceType m_Type = SourceType.Title;
        private int m_Index = 0;
        private int m_TitleIndex = 0;
        private ulong m_Duration = 0;
        private ulong m_StartPoint = 0;
        private ulong m_StartFrame = 0;
        private ImageSource m_ImageSource = null;
        private Visibility m_IsPlaying = Visibility.Hidden;

        #endregion

        #region Constructor

        /// <summary>
        /// An item of its own (a title of the template or a part of the seek bar)
        /// </summary>
        public SourceAdvance()
        {
        }

        /// <summary>
        /// The clip at the index of the current project's timeline
        /// </summary>
        public SourceAdvance(int index)
        {
            // The clip is read once here. A later change to the timeline at this index does not
            // replace m_Source.
            m_Source = PbProjectMgr.CurrentProject.TimelineObject[index];
            m_Type = SourceType.Video;
            m_Index = index;
            // TitleIndex starts equal to Index, so the clip shows its own title until a move
            // changes it.
            m_TitleIndex = index;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The clip of the timeline, null for a title or seek bar item
        /// </summary>
        public ISource Source
        {
            get { return m_Source; }
        }

        /// <summary>
        /// The material the clip shows; setting it makes the clip show another material
        /// </summary>
        public IMaterial Material
        {
            // With a clip, the clip's material wins. m_Material serves only items without a clip.
            get { return null == m_Source ? m_Material : m_Source.Material; }
            set
            {
                // When m_Source is set but is not a Source, the value lands in m_Material, which
                // the getter reads only while m_Source is null.
                Source own = m_Source as Source;
                if (null == own)
                {
                    m_Material = value;
                }
                else
                {
                    // No property change is raised for Material here, so bindings to Material or
                    // VedioFile do not refresh on set.
                    own.Material = value;
                }
            }
        }

        /// <summary>
        /// The part of the material the clip shows
        /// </summary>
        public IRange ActiveRange
        {
            // Null for title and seek bar items, so callers must check before reading its times.
            get { return null == m_Source ? null : m_Source.ActiveRange; }
        }

        /// <summary>
        /// Place of the item on the timeline
        /// </summary>
        public IRange TimelineRange
        {
            get { return null == m_Source ? m_TimelineRange : m_Source.TimelineRange; }
        }

        /// <summary>
        /// The title: the clip's comment or the template's title
        /// </summary>
        public ITitle Title
        {
            get { return null == m_Source ? m_Title : m_Source.Title; }
            set
            {
                Source own = m_Source as Source;
                if (null == own)
                {
                    m_Title = value;
                }
                else
                {
                    own.Title = value;
                }
                // Raised after either branch, so bindings refresh whichever object holds the
                // title.
                OnPropertyChanged("Title");
            }
        }

        /// <summary>
        /// True for a clip without a comment title
        /// </summary>
        public bool HasNoTitle
        {
            // Also true for title and seek bar items whose own title was never set, not only
            // clips.
            get { return null == Title; }
        }

        /// <summary>
        /// The comment of the clip's title
        /// </summary>
        public string CommentInfo
        {
            get
            {
                // Only a concrete Title carries a comment. Any other ITitle, or none, reads as an
                // empty string.
                Title title = Title as Title;
                return null == title ? string.Empty : title.Comment;
            }
            set
            {
                Title title = Title as Title;
                // Without a Title the value is dropped and no change is raised.
                if (null != title)
                {
                    title.Comment = value;
                    OnPropertyChanged("CommentInfo");
                }
            }
        }

        /// <summary>
        /// The file the clip shows
        /// </summary>
        public string VedioFile
        {
            // An empty string rather than null when there is no material.
            get { return null == Material ? string.Empty : Material.Filename; }
        }

        public SourceType Type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }

        /// <summary>
        /// Place in the storyboard
        /// </summary>
        public int Index
        {
            get { return m_Index; }
            set { m_Index = value; }
        }

        /// <summary>
        /// Place in the storyboard of the item whose title this clip shows
        /// </summary>
        public int TitleIndex
        {
            get { return m_TitleIndex; }
            set { m_TitleIndex = value; }
        }

        /// <summary>
        /// Length (frames of a clip, milliseconds of a seek bar part)
        /// </summary>
        public ulong Duration
        {
            // The unit depends on the item kind; nothing here converts between frames and
            // milliseconds.
            get { return m_Duration; }
            set { m_Duration = value; }
        }

        /// <summary>
        /// Start on the timeline in milliseconds
        /// </summary>
        public ulong StartPoint
        {
            get { return m_StartPoint; }
            set { m_StartPoint = value; }
        }

        /// <summary>
        /// First frame on the timeline
        /// </summary>
        public ulong StartFrame
        {
            get { return m_StartFrame; }
            set { m_StartFrame = value; }
        }

        public ImageSource ImageSource
        {
            get { return m_ImageSource; }
            set
            {
                m_ImageSource = value;
                OnPropertyChanged("ImageSource");
            }
        }

        /// <summary>
        /// Visible while the preview plays the item
        /// </summary>
        public Visibility IsPlaying
        {
            get { return m_IsPlaying; }
            set
            {
                m_IsPlaying = value;
                OnPropertyChanged("IsPlaying");
            }
        }

        /// <summary>
        /// The title again shows its own clip
        /// </summary>
        public void ResetTitleIndex()
        {
            // Undoes any TitleIndex a move has set, pointing it back at this item's own Index.
            m_TitleIndex = m_Index;
        }

        #endregion

        #region IHelperSamurai Members

        public override string FilePath
        {
            // The file path is the material's file, or an empty string without a material.
            get { return VedioFile; }
        }

        #endregion
    }
}
