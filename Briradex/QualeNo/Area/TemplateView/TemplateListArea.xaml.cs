namespace Briradex.QualeNo.Area.TemplateView
{
    using System;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;

    using PbCore;
    using PbResource;
    using Qualeno.DataSource.TemplateData;

    /// <summary>
    /// The templates of the chosen category (TemplateView): their thumbnails in a list, and the movie
    /// of the selected one playing above it.
    /// </summary>
    public partial class TemplateListArea : UserControl
    {
        #region Fields

        private const int SELECT_NONE = -1;
        private const double VOLUME_MAX = 100.0;
        private const string TEXT_3D_KEY = "M_FPREV1_02_STR_5";

        /// <summary>
        /// The style of the template list items (TemplateStyleSelector2)
        /// </summary>
        public static Style TemplateStyle;

        public event EventHandler TemplateListDoubleClick;
        public event EventHandler TemplateListSingleClick;

        private TemplateListList m_TemplateListList = new TemplateListList();
        private int m_CategoryIndex = SELECT_NONE;
        private int m_PreviewListIndex = SELECT_NONE;
        private TemplateListItem m_PlayingItem = null;
        /// <summary>
        /// Starts true so the first selection plays. StopTemplateAreaWorking clears it until
        /// StartNextMoviePlay or a category change.
        /// </summary>
        private bool m_IsWorking = true;
        private bool m_IsLoaded = false;
        /// <summary>
        /// PbTemplateMgr keeps the volume as 0 to 100 and MediaPlayer takes 0 to 1, so 75 gives
        /// 0.75.
        /// </summary>
        private double m_Volume = PbTemplateMgr.GetTemplateImageVolume() / VOLUME_MAX;
        private bool m_IsMute = PbTemplateMgr.GetTemplateImageMute();

        #endregion

        #region Constructor

        public TemplateListArea()
        {
            this.Resources["Text3D"] = StringLoader.GlobalStringLoader.GetString(TEXT_3D_KEY);

            this.InitializeComponent();

            TemplateStyle = this.Resources["TemplateStyle"] as Style;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The templates of the chosen category whose files exist
        /// </summary>
        public TemplateListList TemplateDataCollection
        {
            get { return this.m_TemplateListList; }
        }

        /// <summary>
        /// Position of the selected template in TemplateDataCollection
        /// </summary>
        public int TemplatePreviewListIndex
        {
            get { return this.m_PreviewListIndex; }
        }

        public bool IsTemplateAreaLoaded
        {
            get { return this.m_IsLoaded; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Lists the templates of the category and selects the current template, or else the first one.
        /// </summary>
        public void TemplateCategoryChanged(int categoryIndex, bool is3DTemplate)
        {
            // The old players are stopped and closed before the list is refilled.
            this.StopPlay();
            this.ReleaseItems();

            this.m_CategoryIndex = categoryIndex;
            PbTemplateMgr.IsCurrent3DTemplate = is3DTemplate;

            int selectIndex = 0;
            Template current = PbTemplateMgr.GetCurrentTemplate();
            foreach (TemplateAdvance ta in PbTemplateMgr.GetTemplateCollection())
            {
                // Splitters and templates missing any of the three files are left out, so list
                // positions differ from TemplateIndex.
                if (!ta.IsSplittor && ta.CategoryIndex == categoryIndex && HasTemplateFiles(ta))
                {
                    if (null != current && ta.Id == current.Id && ta.CategoryId == current.CategoryId)
                    {
                        // A position in the filtered list, not in the collection. It stays 0 (the
                        // first template) when the current template is not in this category.
                        selectIndex = this.m_TemplateListList.Count;
                    }
                    this.m_TemplateListList.Add(new TemplateListItem(
                        ta.Template.Name, string.Empty, ta.MovieFile, ta.PictureFile, ta.TemplateIndex, ta.Template.Stereoscopic));
                }
            }

            this.m_IsWorking = true;
            // Reset so the new selection is read from the list. Setting SelectedIndex raises
            // SelectionChanged, which sets it again and starts the movie.
            this.m_PreviewListIndex = SELECT_NONE;
            this.templateListView.SelectedIndex = 0 < this.m_TemplateListList.Count ? selectIndex : SELECT_NONE;
        }

        /// <summary>
        /// Whether a template is listed and selected.
        /// </summary>
        public bool CheckTemplateListContainItem()
        {
            return 0 <= this.m_PreviewListIndex && this.m_PreviewListIndex < this.m_TemplateListList.Count;
        }

        /// <summary>
        /// Whether the movie, music and picture files of the selected template exist.
        /// </summary>
        public bool CheckTemplateFile()
        {
            TemplateAdvance ta = this.GetSelectedTemplate();
            return null != ta && HasTemplateFiles(ta);
        }

        /// <summary>
        /// Whether the selected template is another than the current one.
        /// </summary>
        public bool CheckTemplateChanged()
        {
            TemplateAdvance ta = this.GetSelectedTemplate();
            Template current = PbTemplateMgr.GetCurrentTemplate();
            return null != ta && (null == current || ta.Id != current.Id || ta.CategoryId != current.CategoryId);
        }

        /// <summary>
        /// Makes the selected template the current one.
        /// </summary>
        public void SetSelectedTemplate()
        {
            // Compared before SetCurrentTemplate, after which the selected template is the current
            // one and the check would be false.
            this.SetSelectedTemplate(this.CheckTemplateChanged());
        }

        /// <summary>
        /// Makes the selected template the current one; a changed one becomes the template that
        /// PbTemplateMgr.GetCurrentTemplate gives the project (PbProjectMgr.SetTemplate).
        /// </summary>
        public void SetSelectedTemplate(bool isTemplateChanged)
        {
            TemplateAdvance ta = this.GetSelectedTemplate();
            if (null == ta)
            {
                return;
            }

            PbTemplateMgr.SetCurrentTemplate(ta.CategoryIndex, ta.TemplateIndex);

            // GetCurrentTemplate gives a project without template PBEnvironment's template, and one with a
            // template PBEnvironment's too once isFromTemplateSet is set (after SetCurrentTemplate, which reads it)
            if (isTemplateChanged)
            {
                PBEnvironment.TemplateID = ta.Id;
                PBEnvironment.CategoryID = ta.CategoryId;
                // CurrentProject must be set here.
                if (null != PbProjectMgr.CurrentProject.TemplateObject)
                {
                    PbTemplateMgr.isFromTemplateSet = 1;
                }
            }
        }

        /// <summary>
        /// Stops the movie until StartNextMoviePlay.
        /// </summary>
        public void StopTemplateAreaWorking()
        {
            this.m_IsWorking = false;
            this.StopPlay();
        }

        /// <summary>
        /// Plays the movie of the selected template from its start.
        /// </summary>
        public void StartNextMoviePlay()
        {
            this.m_IsWorking = true;
            this.StopPlay();
            if (!this.CheckTemplateListContainItem())
            {
                return;
            }

            TemplateListItem item = this.m_TemplateListList[this.m_PreviewListIndex];
            // With play off, only the still picture is shown and no player is held.
            if (!PbTemplateMgr.GetTemplateImagePlay())
            {
                this.templatePreview.Fill = new ImageBrush(item.TemplateImageSource) { Stretch = Stretch.Uniform };
                return;
            }

            this.m_PlayingItem = item;
            MediaPlayer player = item.TemplatePlayer;
            // StopPlay removes this handler again (delegates compare by target and method), so one
            // handler stays attached per playing item.
            player.MediaEnded += new EventHandler(this.TemplatePlayer_MediaEnded);
            player.Open(item.UriMovieFile);
            player.Volume = this.m_Volume;
            player.IsMuted = this.m_IsMute;
            // 16 by 9 only gives the drawing its shape; Stretch.Uniform scales it into the
            // preview.
            this.templatePreview.Fill = new DrawingBrush(new VideoDrawing { Player = player, Rect = new Rect(0, 0, 16, 9) }) { Stretch = Stretch.Uniform };
            player.Play();
        }

        /// <summary>
        /// Sets the volume (0 to 1) or the mute of the movie and keeps it for the next time.
        /// </summary>
        public void ChangePreviewVolume(bool isMute, bool isValueChanged, double volume)
        {
            // Only one of the two is applied: the volume when isValueChanged, else the mute. For
            // example, 0.5 is stored as 50, and 0.999 as 99 because the cast truncates.
            if (isValueChanged)
            {
                this.m_Volume = volume;
                PbTemplateMgr.SetTemplateImageVolume((int)(volume * VOLUME_MAX));
            }
            else
            {
                this.m_IsMute = isMute;
                PbTemplateMgr.SetTemplateImageMute(isMute);
            }

            if (null != this.m_PlayingItem)
            {
                this.m_PlayingItem.TemplatePlayer.Volume = this.m_Volume;
                this.m_PlayingItem.TemplatePlayer.IsMuted = this.m_IsMute;
            }
        }

        public void Dispose()
        {
            this.StopTemplateAreaWorking();
            this.ReleaseItems();
            this.TemplateListDoubleClick = null;
            this.TemplateListSingleClick = null;
            TemplateStyle = null;
        }

        /// <summary>
        /// Closes and releases every item's player before the list is emptied.
        /// </summary>
        private void ReleaseItems()
        {
            foreach (TemplateListItem item in this.m_TemplateListList)
            {
                item.TemplatePlayer.Close();
                item.TemplateItemRelease();
            }
            this.m_TemplateListList.Clear();
        }

        private static bool HasTemplateFiles(TemplateAdvance ta)
        {
            return File.Exists(ta.AudioFile) && File.Exists(ta.MovieFile) && File.Exists(ta.PictureFile);
        }

        /// <summary>
        /// Maps the list position to TemplateIndex and back to the collection entry in the current
        /// category; null if nothing is selected or no entry matches.
        /// </summary>
        private TemplateAdvance GetSelectedTemplate()
        {
            if (!this.CheckTemplateListContainItem())
            {
                return null;
            }

            int templateIndex = this.m_TemplateListList[this.m_PreviewListIndex].TemplateIndex;
            foreach (TemplateAdvance ta in PbTemplateMgr.GetTemplateCollection())
            {
                if (!ta.IsSplittor && ta.CategoryIndex == this.m_CategoryIndex && ta.TemplateIndex == templateIndex)
                {
                    return ta;
                }
            }
            return null;
        }

        private void StopPlay()
        {
            if (null != this.m_PlayingItem)
            {
                this.m_PlayingItem.TemplatePlayer.MediaEnded -= new EventHandler(this.TemplatePlayer_MediaEnded);
                this.m_PlayingItem.TemplatePlayer.Stop();
                this.m_PlayingItem.TemplatePlayer.Close();
                this.m_PlayingItem = null;
            }
            // Cleared also when only a still picture was shown.
            this.templatePreview.Fill = null;
        }

        #endregion

        #region Event handlers

        private void templateListArea_Loaded(object sender, RoutedEventArgs e)
        {
            this.m_IsLoaded = true;

            // shown again (back from the BGM view): the movie stopped there plays again
            if (!this.m_IsWorking)
            {
                this.StartNextMoviePlay();
            }
        }

        private void templateListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.m_PreviewListIndex = this.templateListView.SelectedIndex;
            // The selection is tracked even while stopped, so a later StartNextMoviePlay plays the
            // right template.
            if (this.m_IsWorking)
            {
                this.StartNextMoviePlay();
            }

            if (null != this.TemplateListSingleClick)
            {
                this.TemplateListSingleClick(this, EventArgs.Empty);
            }
        }

        private void TemplateItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (null != this.TemplateListDoubleClick)
            {
                this.TemplateListDoubleClick(this, EventArgs.Empty);
            }
        }

        private void TemplatePlayer_MediaEnded(object sender, EventArgs e)
        {
            // Loops the movie while the area is working.
            if (this.m_IsWorking && null != this.m_PlayingItem)
            {
                this.m_PlayingItem.TemplatePlayer.Position = TimeSpan.Zero;
                this.m_PlayingItem.TemplatePlayer.Play();
            }
        }

        #endregion
    }
}
