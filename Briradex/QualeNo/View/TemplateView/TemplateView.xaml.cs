/*
 * Template-selection screen that wires a category list, a template list, a top header and a bottom
 * button bar. OnInit subscribes to the bar's and the category list's events. The handlers then
 * check the chosen template, apply it through PbProjectMgr, and move the app with StateManager to
 * BGM selection, timeline, or preview. The project aspect is switched to Wide3DSize for 3D
 * categories, and the last non-3D aspect is kept so it can be restored. A static flag on
 * BackGroundMusicListCollection records whether the template or detail settings changed, for the
 * later BGM stage.
 */
namespace Briradex.QualeNo.View.TemplateView
{
    using System;
    using System.Windows;

    using Briradex.QualeNo.Area.BackgroundMusic;
    using Briradex.QualeNo.Area.TemplateView;
    using Briradex.QualeNo.State;

    using PbCore;
    using PbResource;
    using Qualeno.DataSource.TemplateData;
    using System.Windows.Threading;
    using Briradex.QualeNo.Dialog.TemplateAndBGM;

    /// <summary>
    /// Interaction logic for TemplateView.xaml
    /// </summary>
    public partial class TemplateView : BaseView
    {
        /// <summary>
        /// Key of the shared wait-cursor hook; templateView_Loaded also gives it to the bottom bar,
        /// so both use the same hook.
        /// </summary>
        private const string TMP_KEY = "M_TMP_KEY";
        private const double DEFAULT_VOLUME_VALUE = 0.5;

        /// <summary>
        /// Flipped on each DetailSetChangedEvent and cleared when the user declines the OK
        /// confirmation.
        /// </summary>
        private bool m_IsDetailSetChanged = false;

        /// <summary>
        /// Created on each Next press and released by StopWaitCursor after its first tick.
        /// </summary>
        private DispatcherTimer NextSetTimer = null;
        /// <summary>
        /// Aspect to restore when leaving a 3D category. Captured at construction and refreshed by
        /// OnDetailRefresh.
        /// </summary>
        private AspectType m_MovieAspect = AspectType.SquareSize;

        public TemplateView()
            : base()
        {
            this.InitializeComponent();

            this.m_MovieAspect = PbProjectMgr.CurrentProject.Aspect;

            this.bottomArea.SetTemplateView(this);
        }

        public void OnCategoryChange(object sender, TemplateCategoryAreaEventArgs args)
        {
            this.templateListArea.TemplateCategoryChanged(args.SelectedCategoryIndex, args.Is3DTemplate);
            // When the remembered aspect is already Wide3DSize, restoring it would change nothing,
            // so the aspect and label switch is skipped.
            if(this.m_MovieAspect != AspectType.Wide3DSize)
            {
                this.UpdateLabelInfo(args);
            }
            
            if(args.Is3DTemplate)
            {
                this.bottomArea.IsCurrent3DTemplate = true;
            }
            else
            {
                this.bottomArea.IsCurrent3DTemplate = false;
            }
            // A category change can change the selected template, so the OK button's enabled state
            // is rechecked.
            this.ChangOKButtonEnableState();
        }

        public TemplateListItem GetCurrentSelectTemplate()
        {
            return this.templateListArea.TemplateDataCollection[this.templateListArea.TemplatePreviewListIndex];
        }

        /// <summary>
        /// Update Label Info
        /// </summary>
        /// <param name="args"></param>
        /// <remarks>
        /// If current template is a 3D template, the aspect is switched to the 3D wide size; otherwise
        /// a 3D wide aspect is changed back to the previous value.
        /// </remarks>
        private void UpdateLabelInfo(TemplateCategoryAreaEventArgs args)
        {
            // Example: the project is WideSize and a 3D category is chosen. The aspect becomes
            // Wide3DSize and the sub label shows M_TMP_STR_3_1. Going back to a 2D category
            // restores WideSize and shows M_TMP_STR_3_2.
            if (args.Is3DTemplate)
            {
                if (PbProjectMgr.CurrentProject.Aspect != AspectType.Wide3DSize)
                {
                    PbProjectMgr.CurrentProject.Aspect = AspectType.Wide3DSize;
                    this.UpdateLabelContent();
                }
            }
            else
            {
                if(AspectType.Wide3DSize == PbProjectMgr.CurrentProject.Aspect)
                {
                    PbProjectMgr.CurrentProject.Aspect = this.m_MovieAspect;
                    this.UpdateLabelContent();
                }
            }
         
        }

        public void OnNext(object sender, BottomAreaEventArgs args)
        {
            this.OnNextButton();
        }

        private void OnNextButton()
        {
            // Forces the wait cursor on. The timer runs at ApplicationIdle priority, so its first
            // tick, at least 500 ms later, comes only after the UI has gone idle, and
            // StopWaitCursor then turns the cursor off.
            WndWaitHook.GetWaitHook(TMP_KEY).IsAwaysWait = true;
            WndWaitHook.GetWaitHook(TMP_KEY).ChangeWaitCursor(true);
            this.NextSetTimer = new DispatcherTimer(DispatcherPriority.ApplicationIdle, this.Dispatcher);
            this.NextSetTimer.Interval = TimeSpan.FromMilliseconds(500);
            this.NextSetTimer.Tick += new EventHandler(this.StopWaitCursor);
            this.NextSetTimer.Start();

            bool bTemplateContained = false;
            bool bTemplateFileValid = false;

            bTemplateContained = this.templateListArea.CheckTemplateListContainItem();
            bTemplateFileValid = this.templateListArea.CheckTemplateFile();
             

            // Both the list-contains-item check and the template-file check must pass; otherwise
            // only a generic error box is shown.
            if (bTemplateContained &&  bTemplateFileValid != false)
            {
                bool bIsTemplateChanged = this.templateListArea.CheckTemplateChanged();
                if (bIsTemplateChanged || this.bottomArea.IsDetailSettingChanged())
                {
                    //if changed template, delete all data in the BGM
                    BackGroundMusicListCollection.IsTemplateChaged = true;
                }
                else
                {
                    BackGroundMusicListCollection.IsTemplateChaged = false;
                }

                //Set Selected Template
                this.templateListArea.SetSelectedTemplate();
                // If SetTemplate fails, the view stays on this screen and no message is shown.
                bool bRet = PbProjectMgr.SetTemplate();
                if (bRet)
                {
                    this.templateListArea.StopTemplateAreaWorking();
                    StateManager.SetState(AppState.asSelectBGM);
                }
            }
            else
            {
                PbMessageBox.ShowUnKnownErrorInfo((IMessageBoxParent)Window.GetWindow(this));
            }
        }

        /// <summary>
        /// Runs once: the timer is stopped, unhooked and nulled, and the hook's forced-wait flag is
        /// cleared before the cursor is reset.
        /// </summary>
        private void StopWaitCursor(object sender, EventArgs e)
        {
            if (this.NextSetTimer != null)
            {
                this.NextSetTimer.Stop();
                this.NextSetTimer.Tick -= new EventHandler(this.StopWaitCursor);
                this.NextSetTimer = null;
            }

            IWndWaitHook waitHook = WndWaitHook.GetWaitHook(TMP_KEY);
            if (null != waitHook)
            {
                waitHook.IsAwaysWait = false;
                waitHook.ChangeWaitCursor(false);                
            }
        }

        /// <summary>
        /// Detail settings may have changed the aspect, so it becomes the new value restored after
        /// a 3D category.
        /// </summary>
        public void OnDetailRefresh(object sender, BottomAreaEventArgs args)
        {
            this.m_MovieAspect = PbProjectMgr.CurrentProject.Aspect;
            this.UpdateLabelContent();
        }

        private void UpdateLabelContent()
        {
            // Only WideSize shows M_TMP_STR_3_2; every other aspect, Wide3DSize included, shows
            // M_TMP_STR_3_1.
            if (PbProjectMgr.CurrentProject.Aspect == AspectType.WideSize)
            {
                this.topArea.SubLabelContent = StringLoader.GlobalStringLoader.GetString("M_TMP_STR_3_2");
            }
            else
            {
                this.topArea.SubLabelContent = StringLoader.GlobalStringLoader.GetString("M_TMP_STR_3_1");
            }
        }

        public void OnOk(object sender, BottomAreaEventArgs args)
        {
            this.OnOkButton();
        }

        private void OnOkButton()
        {
            Window window = Window.GetWindow(this);
            TemplateAndBGMDlg templateAndBGMDlg = window as TemplateAndBGMDlg;
            if (null != templateAndBGMDlg)
            {
                // Marked as a self-close up front, because the state change below closes the
                // dialog. It is reset to false when the user declines the confirmation.
                templateAndBGMDlg.IsCloseBySelf = true;
            }
            

            bool bTemplateContained = false;
            bool bTemplateFileValid = false;

            bTemplateContained = this.templateListArea.CheckTemplateListContainItem();
            bTemplateFileValid = this.templateListArea.CheckTemplateFile();

            if (bTemplateContained && bTemplateFileValid != false)
            {
                bool bIsTemplateChanged = this.templateListArea.CheckTemplateChanged();
                if (bIsTemplateChanged || this.bottomArea.IsDetailSettingChanged())
                {
                    // The preview is muted while the confirmation box is open and unmuted
                    // afterwards only if it was unmuted before.
                    bool bIsMute = this.bottomArea.menubuttonwithchange.IsMuted;
                    if (!bIsMute)
                    {
                        this.bottomArea.menubuttonwithchange.IsMuted = true;
                    }

                    bool bIsShown = true;
                    // Only Yes applies the change. Any other answer keeps the old template and
                    // leaves the view open.
                    if (MessageBoxResult.Yes == PbMessageBox.ShowIsOrNotDestroyTimeLine((IMessageBoxParent)Window.GetWindow(this), out bIsShown))
                    {
                        //Set Selected Template
                        this.templateListArea.SetSelectedTemplate(bIsTemplateChanged);
                        // The selection is stored with the template-changed flag before
                        // PbProjectMgr applies it. On failure nothing else is updated.
                        bool bRet = PbProjectMgr.SetTemplate();
                        if (bRet)
                        {
                            this.templateListArea.StopTemplateAreaWorking();

                            if (!bIsMute)
                            {
                                this.bottomArea.menubuttonwithchange.IsMuted = false;
                            }

                            // After a successful change: the BGM list is flagged for reset, the
                            // project is marked dirty, the template entry event is submitted, and
                            // the app moves on to building the timeline.
                            BackGroundMusicListCollection.IsTemplateChaged = true;
                            PbProjectMgr.IsProjectChanged = true;

                            ITemplate tem = PbProjectMgr.CurrentProject.TemplateObject;
                            PbFacadeManager.CreateHelperFacde().SubmitEventTemplateEntry((uint)tem.ID, tem.MovieFile);

                            StateManager.SetState(AppState.asMakeTimeline);
                        }
                    }
                    else
                    {
                        BackGroundMusicListCollection.IsTemplateChaged = false;
                        if (!bIsMute)
                        {
                            this.bottomArea.menubuttonwithchange.IsMuted = false;
                        }

                        this.m_IsDetailSetChanged = false; 
                        
                        if (null != templateAndBGMDlg)
                        {
                            templateAndBGMDlg.IsCloseBySelf = false;
                        }
                    }
                }
                else
                {
                    // Nothing changed, so no confirmation is needed and the app goes straight back
                    // to preview.
                    BackGroundMusicListCollection.IsTemplateChaged = false;

                    this.templateListArea.StopTemplateAreaWorking();
                    StateManager.SetState(AppState.asPreview);
                }

            }
            else
            {
                PbMessageBox.ShowUnKnownErrorInfo((IMessageBoxParent)Window.GetWindow(this));
            }

        }

        public void OnCancel(object sender, BottomAreaEventArgs args)
        {
            Window window = Window.GetWindow(this);
            TemplateAndBGMDlg templateAndBGMDlg = window as TemplateAndBGMDlg;
            // Same self-close marking as OK, followed by an unconditional return to preview
            // without applying anything.
            if (null != templateAndBGMDlg)
            {
                templateAndBGMDlg.IsCloseBySelf = true;
            }
            this.templateListArea.StopTemplateAreaWorking();
            StateManager.SetState(AppState.asPreview);
        }

        public void OnVolumnChanged(object sender, BottomAreaEventArgs args)
        {
            // The value from the bottom bar is scaled down by 100 before it reaches the preview.
            this.templateListArea.ChangePreviewVolume(args.IsMute, args.IsValueChanged, args.NewValue/100);
        }

        public void OnDetailSetChanged(object sender, BottomAreaEventArgs args)
        {
            // Toggles instead of setting, so two change events in a row leave the flag where it
            // started.
            if (this.m_IsDetailSetChanged)
            {
                this.m_IsDetailSetChanged = false;
            }
            else
            {
                this.m_IsDetailSetChanged = true;
            }
        }

        private void templateView_Loaded(object sender, RoutedEventArgs e)
        {
            this.bottomArea.OkButtonContent = StringLoader.GlobalStringLoader.GetString("M_TMP_STR_20");
            this.bottomArea.CancelButtonContent = StringLoader.GlobalStringLoader.GetString("M_TMP_STR_21");
            this.bottomArea.NextButtonContent = StringLoader.GlobalStringLoader.GetString("M_TMP_STR_12");
            this.topArea.MainLabelContent = StringLoader.GlobalStringLoader.GetString("M_TMP_STR_3");

            // Same sub-label rule as UpdateLabelContent, applied at first load.
            if (PbProjectMgr.CurrentProject.Aspect == AspectType.WideSize)
            {
                this.topArea.SubLabelContent = StringLoader.GlobalStringLoader.GetString("M_TMP_STR_3_2");
            }
            else
            {
                this.topArea.SubLabelContent = StringLoader.GlobalStringLoader.GetString("M_TMP_STR_3_1");
            }
            
            this.topArea.HTMLHelpContextID = HTMLHelpContextID.Template;
            this.bottomArea.WinKey = TMP_KEY;
        }

        /// <summary>
        /// Connects the category list and every bottom-bar button to this view; the areas raise
        /// these events from then on.
        /// </summary>
        protected override void OnInit()
        {
            this.categoryListArea.CategoryChangeEvent += new PTemplateCategoryAreaHandler(this.OnCategoryChange);
            this.bottomArea.NextEvent += new PBottomAreaHandler(this.OnNext);
            this.bottomArea.OkEvent += new PBottomAreaHandler(this.OnOk);
            this.bottomArea.CancelEvent += new PBottomAreaHandler(this.OnCancel);
            this.bottomArea.VolumeEvent += new PBottomAreaHandler(this.OnVolumnChanged);
            this.bottomArea.DetailSettingRefreshEvent += new PBottomAreaHandler(this.OnDetailRefresh);
            this.bottomArea.DetailSetChangedEvent += new PBottomAreaHandler(this.OnDetailSetChanged);
        }

        /// <summary>
        /// Template loading is stopped before the areas are disposed and the content tree is
        /// cleared.
        /// </summary>
        protected override void OnUninit()
        {
            this.topArea.Dispose();
            this.templateListArea.StopTemplateAreaWorking();
            this.bottomArea.VolumeEvent -= new PBottomAreaHandler(this.OnVolumnChanged);
            this.bottomArea.Dispose();
            this.templateListArea.Dispose();
            this.categoryListArea.Dispose();
            this.Content = null;
            this.ContentGrid.Children.Clear();
        }

        /// <summary>
        /// A double-click acts as OK when updating an existing template and as Next when selecting
        /// a new one. In any other state it does nothing.
        /// </summary>
        private void templateListArea_TemplateListDoubleClick(object sender, EventArgs e)
        {
            if (AppState.asUpdateTemplate == StateManager.CurrentState)
            {
                this.OnOkButton();
            }
            else
            {
                if (AppState.asSelectTemplate == StateManager.CurrentState)
                {
                    this.OnNextButton();
                }
            }
        }

        private void templateListArea_TemplateListSingleClick(object sender, EventArgs e)
        {
            this.ChangOKButtonEnableState();
        }

        private void ChangOKButtonEnableState()
        {
            // Skipped until the template list has loaded and while the OK button is hidden.
            if (this.templateListArea.IsTemplateAreaLoaded == true)
            {
                bool bTemplateChanged = this.templateListArea.CheckTemplateChanged();

                //Handle the event
                if (Visibility.Visible == this.bottomArea.OKButton.Visibility)
                {
                    // OK is enabled if the template changed or the detail settings changed.
                    // IsTemplateOrBGMChanged follows only the template change.
                    if (bTemplateChanged)
                    {
                        this.bottomArea.IsTemplateOrBGMChanged = true;
                        this.bottomArea.OKButton.IsEnabled = true;
                    }
                    else
                    {
                        this.bottomArea.IsTemplateOrBGMChanged = false;
                        if (this.bottomArea.IsDetailSettingsChanged)
                        {
                            this.bottomArea.OKButton.IsEnabled = true;
                        }
                        else
                        {
                            this.bottomArea.OKButton.IsEnabled = false;
                        }
                    }
                }
            }
        }
    }
}
