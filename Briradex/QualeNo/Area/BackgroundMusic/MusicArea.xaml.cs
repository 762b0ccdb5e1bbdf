namespace Briradex.QualeNo.Area.BackgroundMusic
{
    using System;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;

    using PbCore;
    using PbResource;
    using Qualeno.DataSource.MusicData;
    using Qualeno.DataSource.TemplateData;
    using Qualeno.EngineFacade;

    /// <summary>
    /// The music area of the BGM view: the template's own music, a page of songs recommended from the
    /// template's channel and a song of the user's own; a clicked song plays with its fade in and out.
    /// </summary>
    public partial class MusicArea : UserControl
    {
        #region Constants

        /// <summary>
        /// Length given to FadePlayData for a song the music library does not know: it fades in and plays to its end
        /// </summary>
        private const long UNKNOWN_LENGTH = long.MaxValue;

        /// <summary>
        /// Converts the library's durations from seconds to list lengths in ms; for example 3.5 s
        /// becomes 3500, and the cast drops any fraction of a millisecond.
        /// </summary>
        private const double MSEC_PER_SEC = 1000.0;

        #endregion

        #region Fields

        private readonly BgmPlayer m_Player;

        /// <summary>
        /// The template whose music the list offers
        /// </summary>
        private Template m_CurrentTemplate;

        /// <summary>
        /// Index of the song chosen last (the selection goes back to it when no music file is chosen)
        /// </summary>
        private int m_ChosenIndex;

        /// <summary>
        /// Kept apart from m_IsMute so that unmuting brings back the last volume.
        /// </summary>
        private double m_Volume = 100.0;

        private bool m_IsMute;

        #endregion

        #region Events

        /// <summary>
        /// The user chose another song
        /// </summary>
        public event EventHandler MusicChanged;

        /// <summary>
        /// The user double-clicked a song
        /// </summary>
        public event EventHandler MusicDoubleClick;

        #endregion

        #region Constructors

        public MusicArea()
        {
            this.InitializeComponent();
            this.m_Player = new BgmPlayer(this.playBorder);
            this.bgmListView.ItemClicked = new EventHandler<ItemClickedEventArgs>(this.OnItemClicked);
            this.bgmListView.MusicSelectedClicked = new EventHandler<RoutedEventArgs>(this.OnMusicSelectedClicked);
            this.bgmListView.BgmListDoubleClick += new EventHandler(this.OnBgmListDoubleClick);
        }

        #endregion

        #region Properties

        /// <summary>
        /// The template whose music the list offers
        /// </summary>
        public Template CurrentTemplate
        {
            get { return this.m_CurrentTemplate; }
        }

        /// <summary>
        /// Whether the chosen song differs from the project's music
        /// </summary>
        public bool IsMusicChanged
        {
            // Paths compare ordinal and case-insensitive, so a path that differs only in case
            // counts as the same music.
            get { return !string.Equals(this.ChosenFile, PbProjectMgr.CurrentProject.AudioFile, StringComparison.OrdinalIgnoreCase); }
        }

        /// <summary>
        /// The selected song's file; the template's music while the row of the user's own music holds no file
        /// </summary>
        private string ChosenFile
        {
            get
            {
                BgmListItem item = this.bgmListView.SelectedItem;
                // Items[0] is always the template's music, because InitializeBindingMusic adds it
                // first. The last row is the user's own row, whose FilePath stays empty until a
                // file is chosen.
                return (null == item || string.IsNullOrEmpty(item.FilePath)) ? this.Items[0].FilePath : item.FilePath;
            }
        }

        private BgmListItemCollection Items
        {
            // The list lives in a static container, so rows survive from one BGM view to the next.
            get { return BackGroundMusicListCollection.BGMListItemContainer; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Fills the list for the current template (the template's music, a page of recommended songs and a row
        /// for the user's own music) when it is shown first, the template changed or the list (kept from an
        /// earlier BGM view) offers another template's music; then selects the project's music
        /// </summary>
        public void InitializeBindingMusic()
        {
            this.StopMusic();
            this.m_CurrentTemplate = PbTemplateMgr.GetCurrentTemplate();
            // Order matters: while IsFirstBGMView is true, Items[0] is not read.
            if (BackGroundMusicListCollection.IsFirstBGMView || BackGroundMusicListCollection.IsTemplateChaged
                || !string.Equals(this.Items[0].FilePath, this.m_CurrentTemplate.AudioFile, StringComparison.OrdinalIgnoreCase))
            {
                this.Items.Clear();
                string title = string.Format(StringLoader.GlobalStringLoader.GetString("M_BGM_STR_3"), this.m_CurrentTemplate.Name);
                this.Items.Add(CreateItem(this.m_CurrentTemplate.AudioFile, title, MusicType.DefaultMusic));
                this.AddRecommendedMusic();
                // The empty path marks the user's own row; OnItemClicked tests for it to open the
                // file dialog.
                this.Items.Add(new BgmListItem(string.Empty, StringLoader.GlobalStringLoader.GetString("M_BGM_STR_4"), 0, MusicType.SelectedMusic));
                BackGroundMusicListCollection.IsFirstBGMView = false;
                BackGroundMusicListCollection.IsTemplateChaged = false;
            }
            this.bgmListView.ItemsSource = this.Items;
            this.SelectProjectMusic();
        }

        /// <summary>
        /// Makes the chosen song the project's music, through the engine's AddAudio
        /// </summary>
        /// <returns>false when the engine cannot take the file (the error has been shown)</returns>
        public bool SetSelectedMusic()
        {
            // A null result from AddAudio means the engine refused the file.
            return null != PbProjectMgr.AddAudio(this.ChosenFile);
        }

        /// <summary>
        /// Stops the song that plays
        /// </summary>
        public void StopMusic()
        {
            this.m_Player.Stop();
        }

        /// <summary>
        /// Takes the volume or the mute of the BottomArea's volume control
        /// </summary>
        public void ChangeVolume(bool isMute, bool isValueChanged, double newValue)
        {
            // A change carries either the value or the mute flag; the other keeps its last state.
            if (isValueChanged)
            {
                this.m_Volume = newValue;
            }
            else
            {
                this.m_IsMute = isMute;
            }
            // Muting sends 0 to the player but leaves m_Volume untouched.
            this.m_Player.CurrentVolume = this.m_IsMute ? 0 : this.m_Volume;
        }

        public void Dispose()
        {
            this.StopMusic();
            this.bgmListView.Dispose();
        }

        /// <summary>
        /// Adds a page of songs recommended from the current template's channel
        /// </summary>
        private void AddRecommendedMusic()
        {
            // The channel must be set before CurrentChannelEx is read. With no channel, no
            // recommended rows are added and the list holds only the template row and the user
            // row.
            PbChannelMgr.SetCurrentChannel();
            IChannelDataEx channel = PbChannelMgr.CurrentChannelEx;
            if (null != channel)
            {
                foreach (IMusicData music in RecommendMusicStrategy.Instance.RandomMusicRecommend(channel.ChannelID.ToString()))
                {
                    this.Items.Add(new BgmListItem(music.Filename, music.MusicName, (long)(music.Duration * MSEC_PER_SEC), MusicType.RecommendedMusic));
                }
            }
        }

        /// <summary>
        /// Selects the project's music; music that is not in the list becomes the user's own song
        /// </summary>
        private void SelectProjectMusic()
        {
            string audioFile = PbProjectMgr.CurrentProject.AudioFile;
            int index = 0;
            if (!string.IsNullOrEmpty(audioFile))
            {
                index = this.IndexOf(audioFile);
                if (index < 0)
                {
                    // Music that is not in the list replaces the last row, the user's own. An
                    // empty audioFile selects row 0, the template's music.
                    index = this.Items.Count - 1;
                    this.Items[index] = CreateItem(audioFile, null, MusicType.SelectedMusic);
                }
            }
            this.m_ChosenIndex = index;
            this.bgmListView.SelectedIndex = index;
        }

        private int IndexOf(string file)
        {
            for (int i = 0; i < this.Items.Count; i++)
            {
                if (string.Equals(this.Items[i].FilePath, file, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// An item of the file, with the length (and without a title, the name) that the music library knows;
        /// a file the library does not know has its file name and no length
        /// </summary>
        private static BgmListItem CreateItem(string file, string title, MusicType musicType)
        {
            IMusicData music = PbChannelMgr.GetMusicInfo(file);
            if (null != music)
            {
                return new BgmListItem(file, title ?? music.MusicName, (long)(music.Duration * MSEC_PER_SEC), musicType);
            }
            // A length of 0 marks an unknown length; PlayMusic turns it into UNKNOWN_LENGTH.
            return new BgmListItem(file, title ?? Path.GetFileNameWithoutExtension(file), 0, musicType);
        }

        /// <summary>
        /// Asks for a music file of the user's own, which becomes the user's own song of the list and plays
        /// </summary>
        private void SelectMusicFile()
        {
            this.StopMusic();
            IMessageBoxParent parent = (IMessageBoxParent)Window.GetWindow(this);
            IOpenFileDialog dialog = OpenFileDialogManager.GetMusicSelectDialog(parent.Handle);
            if (VistaFileDialogResualt.OK != dialog.Show())
            {
                // On cancel the selection goes back to the last chosen song, so the user's row is
                // not left selected without a file.
                this.bgmListView.SelectedIndex = this.m_ChosenIndex;
                return;
            }

            // Only the first chosen file is used.
            string file = (string)dialog.FileNames[0];
            if (!PbChannelMgr.CheckAudio(file))
            {
                PbMessageBox.ShowBackMusicCannotRead(parent);
                this.bgmListView.SelectedIndex = this.m_ChosenIndex;
                return;
            }

            int index = this.Items.Count - 1;
            this.Items[index] = CreateItem(file, null, MusicType.SelectedMusic);
            this.ChooseMusic(index);
        }

        /// <summary>
        /// Chooses the song of the list and plays it
        /// </summary>
        private void ChooseMusic(int index)
        {
            // The choice is stored and MusicChanged is raised even when playing fails, because
            // PlayMusic catches the error.
            this.m_ChosenIndex = index;
            this.bgmListView.SelectedIndex = index;
            this.PlayMusic(this.Items[index]);
            if (null != this.MusicChanged)
            {
                this.MusicChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Plays the song from its fade in (the chorus when the song is analysed) to its fade out, again and again
        /// </summary>
        private void PlayMusic(BgmListItem item)
        {
            // With UNKNOWN_LENGTH and no sabi data, the fade out begins at long.MaxValue - 3000,
            // so playback never reaches it.
            long length = (0 == item.Length) ? UNKNOWN_LENGTH : item.Length;
            try
            {
                this.m_Player.Play(item.FilePath, new FadePlayData(item.FilePath, length));
            }
            catch (FacadeException)
            {
                PbMessageBox.ShowMusicPlayError((IMessageBoxParent)Window.GetWindow(this));
            }
        }

        #endregion

        #region Event handlers

        private void OnItemClicked(object sender, ItemClickedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.MusicItemClicked.FilePath))
            {
                this.SelectMusicFile();
            }
            else
            {
                // Finds the clicked row by the item itself, not by its path.
                this.ChooseMusic(this.Items.IndexOf(e.MusicItemClicked));
            }
        }

        private void OnMusicSelectedClicked(object sender, RoutedEventArgs e)
        {
            this.SelectMusicFile();
        }

        private void OnBgmListDoubleClick(object sender, EventArgs e)
        {
            if (null != this.MusicDoubleClick)
            {
                this.MusicDoubleClick(this, e);
            }
        }

        #endregion
    }
}
