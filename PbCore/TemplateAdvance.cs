using System.ComponentModel;
using System.Windows.Media;
using Qualeno.DataSource.MusicData;
using Qualeno.DataSource.TemplateData;

namespace PbCore
{
    /// <summary>
    /// A template of the template list (or a splittor heading its category's templates), with its picture;
    /// also the music channel the template's music is chosen from (IChannelDataEx): the MCC channel of the
    /// template's number (template 1: the first MCC channel ...).
    /// </summary>
    public class TemplateAdvance : IChannelDataEx, INotifyPropertyChanged
    {
        #region Constants

        /// <summary>
        /// Number of MCC (mood) channels, the low bits of the channel bits
        /// </summary>
        private const int MCC_CHANNEL_COUNT = 32;

        #endregion

        #region Fields

        /// <summary>
        /// Null for a splittor; every getter below then gives an empty string instead of reading
        /// it.
        /// </summary>
        private Template m_Template;
        private string m_CategoryName;
        private int m_CategoryIndex;
        private int m_TemplateIndex;
        private bool m_IsSplittor;
        private ImageSource m_ImageSource = null;
        /// <summary>
        /// Each item starts with its own empty music collection.
        /// </summary>
        private IMusicDataCollection m_MusicCollection = new MusicDataCollection();
        private IChannelData m_ChannelData = null;

        #endregion

        #region Constructor

        /// <summary>
        /// The template at templateIndex of the category at categoryIndex
        /// </summary>
        public TemplateAdvance(Template template, string categoryName, int categoryIndex, int templateIndex)
        {
            m_Template = template;
            m_CategoryName = categoryName;
            m_CategoryIndex = categoryIndex;
            m_TemplateIndex = templateIndex;
            m_IsSplittor = false;
        }

        /// <summary>
        /// A splittor heading the templates of the category
        /// </summary>
        public TemplateAdvance(string categoryName)
        {
            m_Template = null;
            m_CategoryName = categoryName;
            // A splittor has no place in a category, so both of its indexes are -1.
            m_CategoryIndex = -1;
            m_TemplateIndex = -1;
            m_IsSplittor = true;
        }

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties

        /// <summary>
        /// The template, null for a splittor
        /// </summary>
        public Template Template
        {
            get { return m_Template; }
        }

        public bool IsSplittor
        {
            get { return m_IsSplittor; }
        }

        public string Id
        {
            get { return null == m_Template ? string.Empty : m_Template.Id; }
        }

        public string CategoryId
        {
            get { return null == m_Template ? string.Empty : m_Template.CategoryId; }
        }

        /// <summary>
        /// The template's key among all templates (category and template id)
        /// </summary>
        public string Uuid
        {
            // A splittor gives a lone backslash here, so all splittors share this key.
            get { return CategoryId + "\\" + Id; }
        }

        public string CategoryName
        {
            get { return m_CategoryName; }
        }

        public int CategoryIndex
        {
            get { return m_CategoryIndex; }
        }

        public int TemplateIndex
        {
            get { return m_TemplateIndex; }
        }

        /// <summary>
        /// Second sort key of the list after the category (the template's place in it)
        /// </summary>
        public int Sort
        {
            // A splittor gives -1.
            get { return m_TemplateIndex; }
        }

        public string MovieFile
        {
            get { return null == m_Template ? string.Empty : m_Template.MovieFile; }
        }

        public string AudioFile
        {
            get { return null == m_Template ? string.Empty : m_Template.AudioFile; }
        }

        public string PictureFile
        {
            get { return null == m_Template ? string.Empty : m_Template.PictureFile; }
        }

        /// <summary>
        /// The list item that shows the template (set by the list that makes it)
        /// </summary>
        public System.Windows.Controls.ListViewItem BindUIElement { get; set; }

        public ImageSource ImageSource
        {
            get { return m_ImageSource; }
            set
            {
                m_ImageSource = value;
                // The handler is copied first so a listener leaving between the check and the call
                // cannot make it null. The event is raised on whatever thread sets the picture,
                // and also when the value is unchanged.
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs("ImageSource"));
                }
            }
        }

        #endregion

        #region IChannelDataEx Members

        /// <summary>
        /// Bit of the template's music channel
        /// </summary>
        public uint ChannelID
        {
            get
            {
                // No template, or a template ID of 0, counts as number 1.
                uint number = null == m_Template || 0 == m_Template.ID ? 1 : m_Template.ID;
                // Numbers past 32 wrap round: ID 1 gives bit 0 (1), ID 5 gives bit 4 (16), ID 33
                // gives bit 0 again.
                return 1u << (int)((number - 1) % MCC_CHANNEL_COUNT);
            }
        }

        /// <summary>
        /// The music of the channel, filled by PbChannelMgr.FillChannelExMusic
        /// </summary>
        public IMusicDataCollection MusicCollection
        {
            get { return m_MusicCollection; }
        }

        /// <summary>
        /// Keeps the channel of the music library (PbChannelMgr.FillChannelExData)
        /// </summary>
        public void AttachChannelData(IChannelData channelData)
        {
            // Kept only; nothing in this class reads it.
            m_ChannelData = channelData;
        }

        #endregion
    }
}
