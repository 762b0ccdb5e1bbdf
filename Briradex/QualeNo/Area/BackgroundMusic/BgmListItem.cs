namespace Briradex.QualeNo.Area.BackgroundMusic
{
    /// <summary>
    /// A song of the BGM list: the template's own music, a recommended song or the user's own music
    /// </summary>
    public class BgmListItem
    {
        #region Fields

        /// <summary>
        /// Full path of the music file (empty while the user has chosen no music of their own)
        /// </summary>
        private readonly string m_FilePath;

        /// <summary>
        /// Text shown in the list
        /// </summary>
        private readonly string m_Title;

        /// <summary>
        /// Length of the song in milliseconds (0 when the music library does not know it)
        /// </summary>
        private readonly long m_Length;

        /// <summary>
        /// Kind of the song in the list
        /// </summary>
        private readonly MusicType m_MusicType;

        #endregion

        #region Constructors

        public BgmListItem(string filePath, string title, long length, MusicType musicType)
        {
            // A null path is stored as empty, so FilePath is never null.
            m_FilePath = filePath ?? string.Empty;
            // The title is not defaulted, so ToString can return null.
            m_Title = title;
            m_Length = length;
            m_MusicType = musicType;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Full path of the music file (empty while the user has chosen no music of their own)
        /// </summary>
        public string FilePath
        {
            get { return m_FilePath; }
        }

        /// <summary>
        /// Length of the song in milliseconds (0 when the music library does not know it)
        /// </summary>
        public long Length
        {
            get { return m_Length; }
        }

        /// <summary>
        /// Kind of the song in the list
        /// </summary>
        public MusicType MusicType
        {
            get { return m_MusicType; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The text shown in the list (the item templates bind the whole item)
        /// </summary>
        public override string ToString()
        {
            // The list shows this text when an item is displayed without a template.
            return m_Title;
        }

        #endregion
    }
}
