/*
 * Serves the background music step in two modes told apart by the application state: in select
 * mode Next and Back are used, and in update mode OK and Cancel are. OnInit subscribes the buttons
 * and music events once, on the first load, and OnUninit disposes the areas. Every button handler
 * first stops the music that is playing. It then tells the hosting dialog whether it may close by
 * itself, and only after that changes the state, because a state change closes the dialog. A
 * double click on a song acts as OK or Next, depending on the current state.
 */
namespace Briradex.QualeNo.View.BackgroundMusicView
{
    using System;
    using System.Windows;

    using Briradex.QualeNo.Area.TemplateView;
    using Briradex.QualeNo.Dialog.TemplateAndBGM;
    using Briradex.QualeNo.State;

    using PbCore;
    using PbResource;

    /// <summary>
    /// Interaction logic for BgmView.xaml: the background music step of TemplateAndBGMDlg
    /// </summary>
    public partial class BgmView : BaseView
    {
        private const string TMP_KEY = "M_TMP_KEY";

        public BgmView()
            : base()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// BaseView calls this only on the first Loaded event, so these handlers are never added
        /// twice when the view is loaded again.
        /// </summary>
        protected override void OnInit()
        {
            this.bottomArea.OkButtonContent = StringLoader.GlobalStringLoader.GetString("M_TMP_STR_20");
            this.bottomArea.CancelButtonContent = StringLoader.GlobalStringLoader.GetString("M_TMP_STR_21");
            this.bottomArea.NextButtonContent = StringLoader.GlobalStringLoader.GetString("M_BGM_STR_24");
            this.bottomArea.BackButtonContent = StringLoader.GlobalStringLoader.GetString("M_BGM_STR_23");
            this.topArea.MainLabelContent = StringLoader.GlobalStringLoader.GetString("M_BGM_STR_1");
            this.topArea.SubLabelContent = StringLoader.GlobalStringLoader.GetString("M_BGM_STR_2");
            this.topArea.HTMLHelpContextID = HTMLHelpContextID.IDH_SELECT_BGM;
            this.bottomArea.WinKey = TMP_KEY;

            this.bottomArea.NextEvent += new PBottomAreaHandler(this.OnNext);
            this.bottomArea.BackEvent += new PBottomAreaHandler(this.OnBack);
            this.bottomArea.OkEvent += new PBottomAreaHandler(this.OnOk);
            this.bottomArea.CancelEvent += new PBottomAreaHandler(this.OnCancel);
            this.bottomArea.VolumeEvent += new PBottomAreaHandler(this.OnVolumnChanged);
            this.musicArea.MusicChanged += new EventHandler(this.OnMusicChanged);
            this.musicArea.MusicDoubleClick += new EventHandler(this.OnMusicDoubleClick);

            // Called after the handlers are attached, so any MusicChanged it raises already
            // reaches OnMusicChanged.
            this.musicArea.InitializeBindingMusic();
        }

        /// <summary>
        /// The areas are disposed before the content is detached and the grid is cleared.
        /// </summary>
        protected override void OnUninit()
        {
            this.topArea.Dispose();
            this.musicArea.Dispose();
            this.bottomArea.Dispose();
            this.Content = null;
            this.ContentGrid.Children.Clear();
        }

        /// <summary>
        /// Next (select mode): the chosen song becomes the project's music and the timeline is made
        /// </summary>
        public void OnNext(object sender, BottomAreaEventArgs args)
        {
            this.musicArea.StopMusic();
            // When no song can be set, the state does not change and the view stays open.
            if (this.musicArea.SetSelectedMusic())
            {
                // Set before SetState, because the state change closes the dialog and it must then
                // not ask first.
                this.SetCloseBySelf(true);
                StateManager.SetState(AppState.asMakeTimeline);
            }
        }

        /// <summary>
        /// Back (select mode): the template view again
        /// </summary>
        public void OnBack(object sender, BottomAreaEventArgs args)
        {
            this.musicArea.StopMusic();
            StateManager.SetState(AppState.asSelectTemplate);
        }

        /// <summary>
        /// OK (update mode): with another song or other settings the timeline is made again, otherwise the preview comes back
        /// </summary>
        public void OnOk(object sender, BottomAreaEventArgs args)
        {
            this.musicArea.StopMusic();
            // Set before the prompt and set back to false below when the user declines or the song
            // cannot be set, so the dialog stays open.
            this.SetCloseBySelf(true);
            if (this.musicArea.IsMusicChanged || this.bottomArea.IsDetailSettingChanged())
            {
                bool bIsShown = true;
                // Because of short-circuiting, the song is only written when the user answers Yes.
                if (MessageBoxResult.Yes == PbMessageBox.ShowIsOrNotDestroyTimeLine((IMessageBoxParent)Window.GetWindow(this), out bIsShown)
                    && this.musicArea.SetSelectedMusic())
                {
                    // The timeline is made again, so the project counts as changed.
                    PbProjectMgr.IsProjectChanged = true;
                    StateManager.SetState(AppState.asMakeTimeline);
                }
                else
                {
                    this.SetCloseBySelf(false);
                }
            }
            else
            {
                // Nothing differs from the project, so there is no prompt and the preview comes
                // back.
                StateManager.SetState(AppState.asPreview);
            }
        }

        /// <summary>
        /// Cancel (update mode; BottomArea has put the settings back): the preview comes back
        /// </summary>
        public void OnCancel(object sender, BottomAreaEventArgs args)
        {
            this.musicArea.StopMusic();
            this.SetCloseBySelf(true);
            StateManager.SetState(AppState.asPreview);
        }

        public void OnVolumnChanged(object sender, BottomAreaEventArgs args)
        {
            // The bottom area's mute flag, change flag and new value are passed through unchanged.
            this.musicArea.ChangeVolume(args.IsMute, args.IsValueChanged, args.NewValue);
        }

        /// <summary>
        /// OK is enabled (update mode) while the song or the settings differ from the project's
        /// </summary>
        private void OnMusicChanged(object sender, EventArgs e)
        {
            // The OK state is only kept up to date while the OK button is visible.
            if (Visibility.Visible == this.bottomArea.OKButton.Visibility)
            {
                this.bottomArea.IsTemplateOrBGMChanged = this.musicArea.IsMusicChanged;
                // For example, with the same song but changed detail settings, OK stays enabled.
                this.bottomArea.OKButton.IsEnabled = this.musicArea.IsMusicChanged || this.bottomArea.IsDetailSettingsChanged;
            }
        }

        private void OnMusicDoubleClick(object sender, EventArgs e)
        {
            // In any other state a double click does nothing.
            if (AppState.asUpdateBGM == StateManager.CurrentState)
            {
                // Empty arguments are enough, because OnOk and OnNext do not read them.
                this.OnOk(sender, new BottomAreaEventArgs());
            }
            else if (AppState.asSelectBGM == StateManager.CurrentState)
            {
                this.OnNext(sender, new BottomAreaEventArgs());
            }
        }

        /// <summary>
        /// Tells TemplateAndBGMDlg whether it closes by itself (a state change closes it without asking)
        /// </summary>
        private void SetCloseBySelf(bool isCloseBySelf)
        {
            // When the view is not hosted in a TemplateAndBGMDlg, nothing is set.
            TemplateAndBGMDlg templateAndBGMDlg = Window.GetWindow(this) as TemplateAndBGMDlg;
            if (null != templateAndBGMDlg)
            {
                templateAndBGMDlg.IsCloseBySelf = isCloseBySelf;
            }
        }
    }
}
