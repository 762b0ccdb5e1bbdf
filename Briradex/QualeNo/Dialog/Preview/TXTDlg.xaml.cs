using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Briradex.QualeNo.Area.Preview;
using PbCore;
using Qualeno.DataSource.TemplateData;

namespace Briradex.QualeNo.Dialog.Preview
{
    /// <summary>
    /// The title text dialog: the texts of the current template's titles, shown on the timeline's preview (a title
    /// chosen is shown where it stands). A text is written into the template's title (the project's template, whose
    /// titles the storyboard and the project file hold); Cancel puts the texts back.
    /// </summary>
    public partial class TXTDlg : Window
    {
        /// <summary>
        /// The same key registers this window with WndWaitHook, is handed to the preview area as
        /// its WinKey, and is unregistered in OnClosed.
        /// </summary>
        private const string DTXT_WINDOW_KEY = "DTxtWindowKey";

        #region Fields
        private List<ITitle> m_OriginalTitles;
        private double m_CurrentFrame;
        private bool m_IsRelease;
        private bool m_IsClickOK;
        #endregion

        #region Constructor
        public TXTDlg()
        {
            InitializeComponent();
            this.previewArea.SetPreviewUIType(PreviewUIEnum.CommentEditUI);
            WndWaitHook.RegisteWindow(this, DTXT_WINDOW_KEY);
            this.previewArea.WinKey = DTXT_WINDOW_KEY;
            this.previewArea.PlayerWindowType = PlayerWindType.D_TXT;
            // The clone is taken before any edit; OnClosed passes it to UndoTitleCollection unless
            // OK was clicked, so Cancel and the frame's close button both put the texts back.
            PbTemplateMgr.CloneTitleCollection(out m_OriginalTitles);
            this.titleList.ItemsSource = PbTemplateMgr.GetCurrentTemplate();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Frame the preview shows first
        /// </summary>
        public double CurrentFrame
        {
            get { return this.m_CurrentFrame; }
            set { this.m_CurrentFrame = value; }
        }

        /// <summary>
        /// True when the timeline's preview is to be let go on closing (the preview dialog shows an MP4 file)
        /// </summary>
        public bool IsRelease
        {
            get { return this.m_IsRelease; }
            set { this.m_IsRelease = value; }
        }

        /// <summary>
        /// True when the texts were kept with OK
        /// </summary>
        public bool IsClickOK
        {
            get { return this.m_IsClickOK; }
        }
        #endregion

        #region Handlers
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            this.previewArea.CurrentFrame = this.m_CurrentFrame;
        }

        private void OnTitleSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ITitle title = this.titleList.SelectedItem as ITitle;
            // With no title selected the text box is disabled, and OnTitleTextChanged ignores
            // changes.
            this.titleText.IsEnabled = (null != title);
            if (null != title)
            {
                // Setting Text raises OnTitleTextChanged, which writes the same text back to the
                // newly selected title.
                this.titleText.Text = title.Description;
                // The preview jumps to the title's in point, so the chosen title is on screen.
                this.previewArea.SetPlayFrame(title.TitleEx.InOut.InPoint);
            }
        }

        private void OnTitleTextChanged(object sender, TextChangedEventArgs e)
        {
            ITitle title = this.titleList.SelectedItem as ITitle;
            if (null != title)
            {
                // Each change goes straight into the template's title; only the clone taken at
                // construction can undo it.
                title.Description = this.titleText.Text;
            }
        }

        private void OnClickOK(object sender, RoutedEventArgs e)
        {
            this.m_IsClickOK = true;
            PbProjectMgr.SetProjectChanged(WindowHandleGetter.GetWindowHandle(this.Owner));
            this.Close();
        }

        protected override void OnClosed(EventArgs e)
        {
            // m_IsClickOK is set only by OnClickOK.
            if (!this.m_IsClickOK)
            {
                PbTemplateMgr.UndoTitleCollection(this.m_OriginalTitles);
            }
            // The owner sets IsRelease when it released the whole timeline for an MP4 preview.
            // Otherwise only the play handle is let go.
            if (this.m_IsRelease)
            {
                this.previewArea.Release();
            }
            else
            {
                this.previewArea.ReleasePlayHandle();
            }
            WndWaitHook.UnRegisteWindow(DTXT_WINDOW_KEY);
            base.OnClosed(e);
        }
        #endregion
    }
}
