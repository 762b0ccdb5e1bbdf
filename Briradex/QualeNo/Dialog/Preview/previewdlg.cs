/*
 * Runs the preview window, which wires a player area, a play-control bar and a menu together
 * through event handlers. Control clicks go to the player, and menu commands open modal child
 * dialogs, save the project, or change preview quality and size. Playback comes from the project
 * timeline, or from a temporary MP4 after an easy export. A non-empty m_tempMp4FilePath marks MP4
 * mode, and it decides how frames are mapped and which player is reloaded after an edit. Full
 * screen detaches the bottom control panel, hands it to a modal FullScreenMaskWindow, and restores
 * layout, window style and preview size when that window closes. Handlers are attached in the
 * constructor and OnLoad and removed in the OnClosed override.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Threading;
using PbCore;
using PbControls;
using Briradex.QualeNo.State;
using Briradex.QualeNo.Area.Preview;

namespace Briradex.QualeNo.Dialog.Preview
{
    /// <summary>
    /// PreviewDlg.xaml 的交互逻辑
    /// </summary>
    
    public partial class PreviewDlg : Window, IMessageBoxParent, System.Windows.Forms.IWin32Window
    {
        /// <summary>
        /// OnEasyExport fills this with the temp folder, a GUID from MakFileName and
        /// MP4_EXTEND_NAME, giving a path like &lt;temp&gt;\VMSSimpleExport\&lt;guid&gt;.mp4.
        /// </summary>
        private const string TEMP_MP4_FORMAT = "{0}\\{1}{2}";
        private const string MP4_EXTEND_NAME = ".mp4";

        /// <summary>
        /// Value of m_timeLineTotalFrames before any easy export has recorded the timeline length;
        /// m_progress_Closed tests for 0 so that the length is captured only once.
        /// </summary>
        private const ulong INVALID_FRAME = 0;
        /// <summary>
        /// The constructor registers this window with WndWaitHook under this key and gives it to
        /// the player as WinKey. ResponseShortcut looks the hook up again by it, and the OnClosed
        /// override unregisters it.
        /// </summary>
        private const string PREV_KEY     = "M_PREV_KEY";
        private const short OPER_SUCCEED  = 0;
        /// <summary>
        /// OnEditTitleContent compares this with the current template's CategoryId; on a match it
        /// shows the title-collection-empty message before opening the title dialog.
        /// </summary>
        private const string DISC_GUID    = "3D5413E3-EFC4-4c1c-84C4-B1A2B993342E";
        /// <summary>
        /// Sub-folder name appended to Path.GetTempPath(). CreateTempEasyExportFolder recreates it
        /// empty, and DeleteTempEasyFolder removes it with all its content.
        /// </summary>
        private const string TEMP_FOLDER  = "VMSSimpleExport";
        /// <summary>
        /// SetNormalWindow restores these heights to topRow, bottomRow and playTopRow after
        /// SetFullScreenWindow has set all three to 0.
        /// </summary>
        private const int TOP_ROW_HEIGHT = 41;
        private const int BOTTOM_ROW_HEIGHT = 90;
        private const int PLAY_TOP_ROW_HEIGHT = 23;
        private const int INVALID_CATEGORY_INDEX   = 8;
        private const int INVALID_TEMPLATE_INDEX   = 4;
        private const int INVALID_MOVIELENGTH_INDEX= 67967;
        /// <summary>
        /// Delay in milliseconds before m_MaskLoadTimer ticks once after OnLoad, used only when the
        /// window starts in full-screen state.
        /// </summary>
        private const int MASK_LOAD_INTERVAL_TIME = 500;

        /// <summary>
        /// OnOpenHelp or OnQulityHelpClick creates this help viewer on first use and reuses it
        /// afterwards; it stays null if CHMHelpManager returns null.
        /// </summary>
        private ICHMHelp                                      m_help;
        /// <summary>
        /// Progress window of the current easy export; m_progress_Closed reads its IsSucceed after
        /// it closes to decide whether the MP4 is loaded.
        /// </summary>
        private MP4ExportProgress                             m_progress;
        
        /// <summary>
        /// Path of the MP4 written by easy export. Empty means the player shows the timeline;
        /// non-empty means MP4 mode, which changes how the edit dialogs map frames and which player
        /// they reload.
        /// </summary>
        private string m_tempMp4FilePath = string.Empty;
        /// <summary>
        /// progress_ErrorExisted sets this during an export. m_progress_Closed treats the export as
        /// failed while it is set, and clears it afterwards in every case.
        /// </summary>
        private bool m_IsExportMP4Error;
        /// <summary>
        /// Status that SavePlayStatus stores before pausing; SetPlayStatus replays it after a port
        /// reconnects or after the stereo settings flow.
        /// </summary>
        private PlayStatus            m_tempPlayStatus;
        /// <summary>
        /// Frame count of the timeline, taken from the player the first time an MP4 export
        /// succeeds; it turns an MP4 position back into a timeline frame for the edit dialogs.
        /// </summary>
        private ulong m_timeLineTotalFrames;
        /// <summary>
        /// Preview size option in use before full screen; SetFullScreenWindow stores it and
        /// SetNormalWindow puts it back. It holds -1 cast to the enum until the first full screen.
        /// </summary>
        private PreviewSizeOption m_LastOption = (PreviewSizeOption)(-1);
        /// <summary>
        /// True until the first PreviewStart event; together with
        /// PbProjectMgr.IsPreviewQualityWarningShowed it limits the quality warning to one showing.
        /// </summary>
        private bool m_IsFistStart = true;
        
        /// <summary>
        /// Exposed through IMessageBoxParent. It is set true around each modal child window,
        /// external start or help call, and back to false after it.
        /// </summary>
        private bool                  m_HasChildDialogShowing;
        /// <summary>
        /// Answer of the application's closing handler during a session-ending event;
        /// Window_Closing reads it and resets it to None.
        /// </summary>
        private MessageBoxResult      m_Ret;
        
        /// <summary>
        /// Normally true, so Window_Closing runs its confirm path.
        /// PbPelvovanUpdateManager_OccurErrored clears it for one close, and Window_Closing sets it
        /// back.
        /// </summary>
        private bool                  m_IsExecuteClosing;
        /// <summary>
        /// Last focused element outside menu buttons, menu items and triangle buttons;
        /// ReleaseMenuItemFocuse returns focus to it.
        /// </summary>
        private UIElement m_LastFocusedElement;

        /// <summary>
        /// Either Normal or FullScreen; it is copied into Player.CurrentPreviewState each time it
        /// changes.
        /// </summary>
        private PreviewWindowState m_PreviewWindowState;
        /// <summary>
        /// A WinForms timer, so its Tick runs on the UI thread that created it; it is used once to
        /// open the mask window shortly after OnLoad.
        /// </summary>
        private System.Windows.Forms.Timer m_MaskLoadTimer;
        /// <summary>
        /// The modal full-screen window while it exists. AfterFullScreenOperates and the catch in
        /// ShowFullScreenMaskWindow set it back to null.
        /// </summary>
        private FullScreenMaskWindow m_FullScreenMaskWindow;
        /// <summary>
        /// JudgeDefaultPreviewState sets this when the window should open straight into full
        /// screen; OnLoad then starts the mask timer.
        /// </summary>
        private bool m_IsIntoFullScreenState;
        /// <summary>
        /// The Closed event handler sets this. The child-dialog and export flows check it before
        /// registering with PortStateManager again.
        /// </summary>
        private bool m_IsClose;
        /// <summary>
        /// True only while m_FullScreenMaskWindow.ShowDialog is blocking. It suppresses the
        /// disconnect message and lets a port disconnect close the mask.
        /// </summary>
        private bool m_IsShowedFullScreenMaskWindow;
        /// <summary>
        /// Set when full screen is the default but must wait until pending messages have been
        /// shown. PlayerPreviewStart clears it on the first start and opens full screen then.
        /// </summary>
        private bool m_IsShowFullScreen;


        private Qualeno.DataSource.PreviewData.PreviewCommand m_NewplayCommand;
        private Qualeno.DataSource.PreviewData.PreviewHandler m_NewplayHandler;

        #region C'tor
        /// <summary>
        /// Builds the UI and registers the window with configuration, the commander events, the
        /// position container and the wait hook. It then moves the player's control panel into
        /// bottomPart and makes the start-up full-screen decision.
        /// </summary>
        public PreviewDlg()
        {
            InitializeComponent();

            m_timeLineTotalFrames = INVALID_FRAME;
            
            WindowConfigure.RegisteConfigure(this, new PreveiwDlgWindowConfigureObject());
            RegistCommanderEvent();
            PositonItemContainer.Register(this, ItemLifetime.OWNER);
            WndWaitHook.RegisteWindow(this, PREV_KEY);
            Player.WinKey = PREV_KEY;
            m_IsExecuteClosing = true;

            // Must come after InitializeComponent, because it looks up named elements inside
            // Player and moves them into bottomPart.
            ChangePreviewLayout();
            // When the 2D flag in PLAY_STATUS_STOCK is set, no full-screen decision is made here
            // and the window opens in normal state.
            if (!PbProjectMgr.PLAY_STATUS_STOCK.isSetTo2D)
            {
                JudgeDefaultPreviewState();
            }
        }
     

        /// <summary>
        /// Decides only when PbProjectMgr.IsDefaultFullScreenState is set. If a message still has
        /// to be shown first, full screen is deferred through m_IsShowFullScreen; otherwise the
        /// window is prepared to enter full screen at load.
        /// </summary>
        public void JudgeDefaultPreviewState()
        {
            // set the preview window to fullscreen state
            if (PbProjectMgr.IsDefaultFullScreenState)
            {
                if (PbProjectMgr.IsCan3DPlayer)
                {
                    // Defers full screen in any of these cases: the one-time quality warning is
                    // pending and allowed; bit 32 of HiddenMessage is clear; the 3D device is not
                    // ready; TMPR is selected without its init info shown; or NVIDIA is selected,
                    // a 3D Vision device exists and its init info has not been shown.
                    if ((!PbProjectMgr.IsPreviewQualityWarningShowed && IsShowPreviewMessageBox) ||
                         (32 != ((int)PBEnvironment.HiddenMessage & 32) || !PbProjectMgr.Is3DDeviceReadyForUse
                         || (UserSelectDevice.TMPR == PbProjectMgr.Selected3DDevice && !PbProjectMgr.IsShowed3DPanelInitInfo)
                         || (UserSelectDevice.NVIDIA == PbProjectMgr.Selected3DDevice
                         && PbProjectMgr.IsHasNVIDIA3DVisionDevice && !PbProjectMgr.IsShowed3DVisionInitInfo)))
                    {
                        m_IsShowFullScreen = true;
                    }
                }
                else if (!PbProjectMgr.IsPreviewQualityWarningShowed && IsShowPreviewMessageBox)
                {
                    // Without 3D playback, only the pending quality warning defers full screen.
                    m_IsShowFullScreen = true;
                }

                // Nothing is pending, so the window starts minimised and borderless and
                // m_IsIntoFullScreenState makes OnLoad switch to full screen and start the mask
                // timer.
                if (!m_IsShowFullScreen)
                {
                    m_IsIntoFullScreenState = true;
                    this.WindowStyle = WindowStyle.None;
                    this.WindowState = WindowState.Minimized;
                    this.Tag = "InfoFullScreen";
                }
            }
        }

        /// <summary>
        /// With isSetTo2D the window is forced back to the normal, non-full-screen state; otherwise
        /// the same default decision runs as in the constructor.
        /// </summary>
        public void JudgeDefaultPreviewState(bool isSetTo2D)
        {
            if (isSetTo2D)
            {
                m_IsIntoFullScreenState = false;
                this.WindowState = WindowState.Normal;
                m_PreviewWindowState = PreviewWindowState.Normal;
            }
            else
            {
                JudgeDefaultPreviewState();
            }
        }

        // Function				:ChangePreviewLayout
        // Explain				:Change the preview layout
        // Argument				:
        // Retrun				:none
        private void ChangePreviewLayout()
        {
            // Player is a named XAML element; when it is absent, nothing is moved and the layout
            // stays as designed.
            if (null == Player)
            {
                return;
            }
			
			// move the panel to play area 
			Grid screenBottomGrid = Player.FindName("GrdPlay") as Grid;   // the panel which is in the play area
			Grid screenGrid = Player.FindName("screen") as Grid;   // screenGrid, contains the bottom panel that we will 
																	// move to other place
			Border timeLineBorder =  Player.FindName("TimeLineSeekBarBorder") as Border;   // the Border for screenBottomGrid, 
																							// need to remove the border
																							
			RowDefinition preRow = Player.FindName("GrdPlayThree") as RowDefinition;   // RowDefinition of timeLine bar
			RowDefinition screenRow = Player.FindName("screenStateRow") as RowDefinition;  // the screen play state bar
																							// need set the screenRow height to 0, for it is not used anymore
			
			// set the preRow height to 0
            Grid replaceGrid = null;  // the bottom panel which we will move to other place
            // The two rows are collapsed only when both are found.
            if(null != preRow && null != screenRow)
            {
                preRow.Height = new GridLength(0);
                screenRow.Height = new GridLength(0);
            }
            
            // move the bottom panel to bottom, replacing the timeLine bar and empty area
			if(null != screenGrid)
            {
                replaceGrid = screenGrid.FindName("gPlayState") as Grid;  
            }

            // Nothing is moved unless screenGrid, the seek-bar border and gPlayState are all
            // found. Each element leaves its old parent before it is added to bottomPart, because
            // a WPF element can belong to only one panel at a time.
            if (null != screenGrid && null != timeLineBorder && null != replaceGrid)
            {
                // move the bottom panel
                screenGrid.Children.Remove(replaceGrid);

                // remove the timeLine bar, and move to bottom panel area
                screenBottomGrid.Children.Remove(timeLineBorder);

                // Calculate the rows of panel
                Grid.SetRow(replaceGrid, 0);
                // Inside bottomPart, gPlayState takes row 0 and the seek bar goes below it in row
                // 1.
                Grid.SetRow(timeLineBorder, 1);
				
                // add the bottom panel to our panel
                bottomPart.Children.Add(replaceGrid);

                 // add the timeLine bar to bottom panel
                bottomPart.Children.Add(timeLineBorder);
            }
        }

        #endregion

        #region Members

        /// <summary>
        /// Make a name for a file. [use GUID].
        /// </summary>
        private string MakFileName
        {
            // Each read creates a new GUID, so every easy export writes to a fresh file name in
            // its default 36-character form.
            get
            {
                Guid GUID;
                GUID = Guid.NewGuid();
                return GUID.ToString();
            }
        }
        #endregion

        #region IWin32Window 成员

        /// <summary>
        /// Native handle of this WPF window. It is passed as owner to help, save dialogs, project
        /// saving, updates and the export progress window.
        /// </summary>
        public IntPtr Hwnd
        {
            get 
            {
                return WindowHandleGetter.GetWindowHandle(this);
            }
        }

        /// <summary>
        /// Implements IWin32Window.Handle with the same value as Hwnd, so WinForms-based callers
        /// can use this window as their parent.
        /// </summary>
        public IntPtr Handle
        {
            get 
            {
                return this.Hwnd;
            }
        }
                /// <summary>
                /// WinForm and WPFWindow both return this window, so callers can choose the
                /// WinForms or the WPF view of it.
                /// </summary>
                public System.Windows.Forms.IWin32Window WinForm
        {
            get
            {
                return this;
            }
        }

        public System.Windows.Window WPFWindow
        {
            get
            {
                return this;
            }
        }

        #endregion


        #region IMessageBoxParent Members

        /// <summary>
        /// Reflects m_HasChildDialogShowing for IMessageBoxParent callers; setting it from outside
        /// changes the same field the modal flows here use.
        /// </summary>
        public bool HasChildDialogShowing
        {
            get 
            { 
                return m_HasChildDialogShowing;
            }
            set 
            {
                m_HasChildDialogShowing = value;
                
            }
        }

        #endregion

        /// <summary>
        /// GetPlayerArea, GetExportButton, GetFullScreenButton and GetPlayCtrlArea give other code
        /// the named player, the export button moveStart, the full-screen button and the control
        /// bar.
        /// </summary>
        public PlayerArea GetPlayerArea
        {
            get
            {
                return Player;
            }
        }

        public Button GetExportButton
        {
            get
            {
                return moveStart;
            }
        }

        public Button GetFullScreenButton
        {
            get
            {
                return btnFullScreen;
            }
        }

        public PlayCtrlArea GetPlayCtrlArea
        {
            get
            {
                return this.Ctrler;
            }
        }

        public PreviewWindowState GetPreviewWindowState
        {
            get
            {
                return m_PreviewWindowState;
            }
        }

        // Is Show Preview Message Box
        private bool IsShowPreviewMessageBox
        {
            get
            {
                bool isShow = true;
                // Bit 4 of PBEnvironment.HiddenMessage turns the preview quality message off. For
                // example, HiddenMessage 6 has bit 4 set and returns false, while 3 leaves it
                // clear and returns true.
                if (4 == ((int)PBEnvironment.HiddenMessage & 4))
                {
                    isShow = false;
                }

                return isShow;
            }
        }
        #region Override Method
        /// <summary>
        /// Final teardown: the timeline is released, the temp export folder deleted, the
        /// application state updated, all handlers removed, and the title flag set in OnLoad
        /// cleared.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            this.Player.ReleaseTimeline();
            DeleteTempEasyFolder();

            // Only a close that StateManager did not start sets the application state to asClose.
            if (false == StateManager.isClosedByStateManager(this))
            {
                StateManager.SetState(AppState.asClose);
            }

            UnRegistCommanderEvent();
            UnRegistPreviewDlgEvent();
            WndWaitHook.UnRegisteWindow(PREV_KEY);

            // Removes the handler added in OnLoad. Delegate removal matches by target and method,
            // so a new delegate instance removes the old one.
            Application.Current.SessionEnding -= new SessionEndingCancelEventHandler(Current_SessionEnding);

            Briradex.QualeNo.Area.WinTitleWithProjectName.MainPrevFlag = false;
            base.OnClosed(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // F1 opens the general preview help page, as the Help menu does, before normal key
            // handling continues.
            if (e.Key == Key.F1)
            {
                OnOpenHelp(null, null);
            }
            
            base.OnKeyDown(e);
        }
        #endregion

        #region Command Handler
        /// <summary>
        /// Open a project file
        /// Switch to its corresspond window.
        /// </summary>
        private void OnOpenProject(object sender, RoutedEventArgs e)
        {
            ReleaseMenuItemFocuse();
            // Loads the chosen project. Background music and template menu items are then enabled
            // only when the project has at least one material.
            PbApplication.AppManager.CurrentApp.Commander.SelectAndLoadProjectFile(this);

            // Make App Idle For  Update Control
            System.Threading.Thread.Sleep(0);

            if (PbProjectMgr.CurrentProject.MaterialNum == 0)
            {
                this.Menuer.SetBGMandTemplateEnable(false);
            }
            else
            {
                this.Menuer.SetBGMandTemplateEnable(true);
            }
        }

        /// <summary>
        /// Open about dialog.
        /// </summary>
        private void OnOpenAbout(object sender, RoutedEventArgs e)
        {
            ReleaseMenuItemFocuse();
            // The child flag is raised for the modal About box and lowered when ShowDialog
            // returns; the box is centred on this window.
            m_HasChildDialogShowing = true;
            PbApplication.PbAbout dlg = new PbApplication.PbAbout();
            dlg.Owner                 = this;
            dlg.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            dlg.ShowDialog();
            m_HasChildDialogShowing   = false;    
        }

        private void OnEasyExport(object sender, RoutedEventArgs e)
        {
            ReleaseMenuItemFocuse();
            string exportFolderName;
            // Returns before any state changes when the temp folder cannot be recreated.
            if (false == CreateTempEasyExportFolder(out exportFolderName))
            {
                return;
            }

            m_HasChildDialogShowing = true;
            // For example: <temp>\VMSSimpleExport\ plus a fresh GUID plus .mp4.
            m_tempMp4FilePath       = string.Format(TEMP_MP4_FORMAT, exportFolderName, MakFileName, MP4_EXTEND_NAME);
            
            // The progress window gets the target path and this window's handle, and it becomes
            // the application's WindowWithProgressBar.
            m_progress                                            = new MP4ExportProgress(m_tempMp4FilePath, Hwnd, null);
            
            PbApplication.AppManager.CurrentApp.WindowWithProgressBar = m_progress;
            m_progress.Owner                                      = this;
            m_progress.WindowStartupLocation                      = WindowStartupLocation.CenterOwner;
            // ErrorExisted marks the export as failed; Closed decides whether the player switches
            // to the new MP4.
            m_progress.ErrorExisted                               += new OnErrorExit(progress_ErrorExisted);
            m_progress.Closed                                     += new EventHandler(m_progress_Closed);
            
            // Playback is paused and PbProjectMgr.IsMP4Exporting is set before the modal progress
            // window blocks.
            SavePlayStatus();
            PbProjectMgr.IsMP4Exporting = true;
            m_progress.ShowDialog();
            m_HasChildDialogShowing = false;          
        }

        // Function             :CreateTempEasyExportFolder
        // Explain              :Create the temp Easy Export Folder
        // Argument				:
        //                      :folderName     -out, the temp Easy Export Folder
        // Return               :Return the result of folder created, if OK true, or false
        private bool CreateTempEasyExportFolder(out string folderName)
        {
            bool isCreateSucceed = true;

            try
            {
                // Path.GetTempPath ends with a directory separator, so plain concatenation gives
                // <temp>\VMSSimpleExport.
                folderName = System.IO.Path.GetTempPath() + TEMP_FOLDER;
                if (System.IO.Directory.Exists(folderName))
                {
                    // An existing folder is deleted with all its content, so a file left by an
                    // earlier export is gone before the new one is written.
                    System.IO.Directory.Delete(folderName, true);
                }
                System.IO.Directory.CreateDirectory(folderName);
            }
            catch (System.Exception)
            {
                // Any IO failure, such as a file still in use inside the old folder, returns false
                // with an empty name.
                folderName = string.Empty;
                isCreateSucceed = false;
            }

            return isCreateSucceed;
        }

        /// <summary>
        /// Save the paly status & Pause playing
        /// </summary>
        private void SavePlayStatus()
        {
            m_tempPlayStatus = Player.PlayStatus;
            // Any status other than Pause, Ready, PlayOut and Stop is paused. Either way the
            // status is kept, so SetPlayStatus can restart the same mode; for example,
            // BackwardSlow is paused here and restarted later with BWSlowPreview.
            if ((m_tempPlayStatus != PlayStatus.Pause) &&
                (m_tempPlayStatus != PlayStatus.Ready) &&
                (m_tempPlayStatus != PlayStatus.PlayOut) &&
                (m_tempPlayStatus != PlayStatus.Stop))
            {
                Player.PausePreview();
            }
        }

        private void OnOpenHelp(object sender, RoutedEventArgs e)
        {
            ReleaseMenuItemFocuse();
            m_HasChildDialogShowing = true;
            // The help object is created once and then reused. If the manager returns null, no
            // help is shown and the flag still drops back to false.
            if(null == m_help)
            {
                m_help = CHMHelpManager.GetVMStoryHelpCHM();
            }
            if(null != m_help)
            {
                m_help.CallerHwnd = Hwnd;
                m_help.ContextID  = HTMLHelpContextID.M_General_Preview;
                m_help.Show();
            }
            m_HasChildDialogShowing = false;
        }

        private void OnSaveProject(object sender, RoutedEventArgs e)
        {
            ReleaseMenuItemFocuse();
            // A project that was never saved has no file yet, so the user picks one and the save
            // happens only on OK; cancelling leaves the project unsaved.
            if (PbProjectMgr.IsNeverSaved)
            {
                m_HasChildDialogShowing = true;
                ISaveFileDialog dlg     = OpenFileDialogManager.GetProjectFileSaveDialog(Hwnd, 
																		PbProjectMgr.ProjectIndex);
                if (VistaFileDialogResualt.OK == ((IVistaFileDialog)dlg).Show())
                {
                    PbProjectMgr.SaveProject(dlg.SaveFileName,false, Hwnd);
                }
                m_HasChildDialogShowing = false;
            }
            else
            {
                // An already saved project is written back to its own file, and only when it has
                // changes.
                if (PbProjectMgr.IsChanged)
                {
                    PbProjectMgr.SaveProject(PbProjectMgr.CurrentProject.Filename, false, Hwnd);
                }
            }
        }

        private void OnSaveAsProject(object sender, RoutedEventArgs e)
        {
            ReleaseMenuItemFocuse();
            m_HasChildDialogShowing = true;
            // Asks for a new file name every time; the project is written there only when the
            // dialog returns OK.
            ISaveFileDialog dlg     = OpenFileDialogManager.GetProjectFileSaveDialog (Hwnd,
																PbProjectMgr.ProjectIndex);
																
            if (VistaFileDialogResualt.OK == ((IVistaFileDialog)dlg).Show())
            {
                PbProjectMgr.SaveProject(dlg.SaveFileName, false, Hwnd);
            }
            m_HasChildDialogShowing = false;
        }

        // Function				:OnOpenSetting
        // Explain				:Open the dialog of setting
        // Argument				:
        //						:<In,Out> sender -  the object to send request  
        //						:<In> e - Event info of route.
        // Retrun				:none
        private void OnOpenSetting(object sender, RoutedEventArgs e)
        {
            ReleaseMenuItemFocuse();
            m_HasChildDialogShowing = true;
            // Opens the options window modally, centred on this window, with the child flag raised
            // while it is open.
            OptionWindow window     = new OptionWindow();
            window.Owner            = this;
            window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            window.ShowDialog();
            m_HasChildDialogShowing = false;
            
        }

        // Function				:OnOpenPELVOVANAnalysis
        // Explain				:Start process PELVOVANContentAnalysisManager
        // Argument				:<In> sender        -   not used
        //						:     e             -   not used
        // Retrun				:none
        private void OnOpenPELVOVANAnalysis(object sender, RoutedEventArgs e)
        {
            ReleaseMenuItemFocuse();
            m_HasChildDialogShowing = true;
            SamuraiAnalysisAppStarttor.StartContentAnalysisManagerApp();
            m_HasChildDialogShowing = false;
        }

        // Function				:OnOpenPELVOVANMonitor
        // Explain				:Start the folders analysis app
        // Argument				:<In> sender        -   not used
        //						:     e             -   not used
        // Retrun				:none
        private void OnOpenPELVOVANMonitor(object sender, RoutedEventArgs e)
        {
            ReleaseMenuItemFocuse();
            m_HasChildDialogShowing = true;
            SamuraiAnalysisAppStarttor.StartFoldersAnalysisApp();
            m_HasChildDialogShowing = false;
        }

        private void OnChangeMaterial(object sender, RoutedEventArgs e)
        {
            ReleaseMenuItemFocuse();
            // Frame at which the player is reloaded after the dialog; it stays 0.0 in this method,
            // so playback restarts from the beginning.
            double originalFrame      = 0.0d;
            m_HasChildDialogShowing   = true;
            TLINEDlg pTLDlg           = new TLINEDlg();
            // Pauses playback and keeps the status; the reload below starts playback no matter
            // what the saved status was.
            SavePlayStatus();

            // we need release the timeline to modify it
            if (string.IsNullOrEmpty(m_tempMp4FilePath))
            {
                // Timeline mode: the dialog gets the player's current frame as it is, and only the
                // play handle is released so the timeline can be edited.
                pTLDlg.PlayFrame = Player.CurrentFrame;
                Player.ReleasePlayHandle();
            }
            else
            {
                // MP4 mode: the MP4 position is scaled to the timeline length. For example, frame
                // 150 of a 300-frame MP4 with m_timeLineTotalFrames at 1200 gives 0.5 × 1200 =
                // 600. The double cast keeps the ratio fractional.
                pTLDlg.PlayFrame = ((double)Player.CurrentFrame / Player.TotalFrames) * m_timeLineTotalFrames;
                Player.ReleaseTimeline();
                // In MP4 mode the whole timeline is released rather than only the play handle, and
                // the dialog is told so through IsRelease.
                pTLDlg.IsRelease = true;
            }
            pTLDlg.Owner       = this;
            pTLDlg.ShowInTaskbar = false;

            // While the modal dialog is open, this window leaves PortStateManager and drops both
            // port handlers, so port status changes and disconnect messages do not reach it.
            PortStateManager.GetPortStateManager().UnregisterWindow();
            PortStateManager.GetPortStateManager().PortStatusChanged -= new PortStatusChangedEventHandler(m_PortStateManager_PortStatusChanged);
            PortStateManager.GetPortStateManager().ShowDisconnectMessage -= new RoutedEventHandler(m_PortStateManager_ShowDisconnectMessage);

            pTLDlg.ShowDialog();

            // Registers again only if this window was not closed while the dialog was open; the
            // Closed handler sets m_IsClose.
            if (false == m_IsClose)
            {
                PortStateManager.GetPortStateManager().RegisterWindow(this);
                PortStateManager.GetPortStateManager().PortStatusChanged += new PortStatusChangedEventHandler(m_PortStateManager_PortStatusChanged);
                PortStateManager.GetPortStateManager().ShowDisconnectMessage += new RoutedEventHandler(m_PortStateManager_ShowDisconnectMessage);
            }
            
            // To judge whether this project have material
            if (pTLDlg.MaterialListCount == 0)
            {
                // The dialog's material count decides the background music and template menu
                // state, as the project's MaterialNum does in OnOpenProject and OnLoad.
                this.Menuer.SetBGMandTemplateEnable(false);
            }
            else
            {
                this.Menuer.SetBGMandTemplateEnable(true);
            }

            // In timeline mode the timeline player is reloaded and played.
            if (string.IsNullOrEmpty(m_tempMp4FilePath))
            {
                this.PlayReloadTimeLinePlayer(originalFrame);
            }
            else
            {
                // In MP4 mode, OK deletes the temporary MP4 and its folder and reloads the
                // timeline player; otherwise the existing MP4 is reloaded.
                if (pTLDlg.IsClickOK)
                {
                    DeleteTempEasyFolder();
                    PlayReloadTimeLinePlayer(originalFrame);
                }
                else
                {
                    PlayReloadMp4Player(originalFrame);
                }
            }
            m_HasChildDialogShowing   = false;
            // Clears the dialog's materialArea reference once the dialog is done.
            pTLDlg.materialArea       = null;
        }

        /// <summary>
        /// Reloads the timeline player paused at the given frame and sets the control bar to
        /// BitRate.OFF, with playback left stopped.
        /// </summary>
        private void PauseReloadTimeLinePlayer(double OriginalFrame)
        {
            this.Player.ReloadTimeLinePlayer(OriginalFrame, PlayStatus.Pause);
            this.Ctrler.SetStatus(BitRate.OFF);
            return;
        }
        
        /// <summary>
        /// MP4 counterpart of PauseReloadTimeLinePlayer: reloads paused at the frame and sets the
        /// control bar to BitRate.OFF.
        /// </summary>
        private void PauseReloadMp4Player(double originalFrame)
        {
            this.Player.ReloadMp4Player(originalFrame, PlayStatus.Pause);
            this.Ctrler.SetStatus(BitRate.OFF);
            return;
        }

        /// <summary>
        /// Reloads the timeline player paused at the frame and then starts playback at once.
        /// </summary>
        private void PlayReloadTimeLinePlayer(double originalFrame)
        {
            this.Player.ReloadTimeLinePlayer(originalFrame, PlayStatus.Pause);
            this.Player.PlayPreview();
            return;
        }

        /// <summary>
        /// Reloads the MP4 player paused at the frame and then starts playback at once.
        /// </summary>
        private void PlayReloadMp4Player(double originalFrame)
        {
            this.Player.ReloadMp4Player(originalFrame, PlayStatus.Pause);
            this.Player.PlayPreview();
            return;
        }

        private void OnChangeBMG(object sender, RoutedEventArgs e)
        {
            ReleaseMenuItemFocuse();
            // Only switches the application state to asUpdateBGM; this method opens no dialog.
            StateManager.SetState(AppState.asUpdateBGM);
        }

        private void OnChangeTemplate(object sender, RoutedEventArgs e)
        {
            ReleaseMenuItemFocuse();
            // Only switches the application state to asUpdateTemplate; this method opens no
            // dialog.
            StateManager.SetState(AppState.asUpdateTemplate);
        }

        private void OnEditTitleContent(object sender, RoutedEventArgs e)
        {
            ReleaseMenuItemFocuse();
            MessageBoxResult nRet;
            // For a template whose CategoryId equals DISC_GUID, the title-collection-empty message
            // is shown first. An OK answer ends here; any other answer goes on to the title
            // dialog.
            if (DISC_GUID == ((Qualeno.DataSource.TemplateData.ITemplate)PbTemplateMgr.GetCurrentTemplate()).CategoryId)
            {
                nRet = PbMessageBox.ShowTemplateTilteCollectionEmptyInfo(this);
                if (MessageBoxResult.OK == nRet)
                {
                    return;
                }
            }
            double originalFrame      = 0.0d;
            m_HasChildDialogShowing   = true;
            TXTDlg pTxtDlg            = new TXTDlg();
            SavePlayStatus();
            if (string.IsNullOrEmpty(m_tempMp4FilePath))
            {
                pTxtDlg.CurrentFrame = Player.CurrentFrame;
                Player.ReleasePlayHandle();
            }
            else
            {
                // Same MP4-to-timeline frame scaling as in OnChangeMaterial, with the whole
                // timeline released.
                pTxtDlg.CurrentFrame = ((double)Player.CurrentFrame/Player.TotalFrames)*m_timeLineTotalFrames;
                Player.ReleaseTimeline();
                pTxtDlg.IsRelease    = true;
            }
            pTxtDlg.Owner                                         = this;
            pTxtDlg.ShowInTaskbar                                 = false;

            // Same detach from and reattach to PortStateManager as in OnChangeMaterial, around the
            // modal title dialog.
            PortStateManager.GetPortStateManager().UnregisterWindow();
            PortStateManager.GetPortStateManager().PortStatusChanged -= new PortStatusChangedEventHandler(m_PortStateManager_PortStatusChanged);
            PortStateManager.GetPortStateManager().ShowDisconnectMessage -= new RoutedEventHandler(m_PortStateManager_ShowDisconnectMessage);
            pTxtDlg.ShowDialog();

            if (false == m_IsClose)
            {
                PortStateManager.GetPortStateManager().RegisterWindow(this);
                PortStateManager.GetPortStateManager().PortStatusChanged += new PortStatusChangedEventHandler(m_PortStateManager_PortStatusChanged);
                PortStateManager.GetPortStateManager().ShowDisconnectMessage += new RoutedEventHandler(m_PortStateManager_ShowDisconnectMessage);
            }
            
            if (string.IsNullOrEmpty(m_tempMp4FilePath))
            {
                this.PlayReloadTimeLinePlayer(originalFrame);
            }
            else
            {
                // OK deletes the MP4 and returns to the timeline; otherwise the existing MP4 is
                // reloaded and played.
                if (pTxtDlg.IsClickOK)
                {
                    DeleteTempEasyFolder();
                    PlayReloadTimeLinePlayer(originalFrame);
                }
                else
                {
                    PlayReloadMp4Player(originalFrame);
                }
            }
            m_HasChildDialogShowing                            = false;
        }

        private void DeleteTempEasyFolder()
        {
            try
            {
                // Only when an MP4 was loaded: its player is destroyed, and the easy-export,
                // quality, stop-export and full-screen controls that m_progress_Closed switched
                // are set back.
                if (!string.IsNullOrEmpty(m_tempMp4FilePath))
                {
                    PbProjectMgr.DestroyMp4Player(m_tempMp4FilePath);
                    Menuer.menuEasyExport.IsEnabled = true;
                    Menuer.IsEnabledQualityItem = true;
                    Menuer.IsEnabledStopEasyExportItem = false;
                    btnFullScreen.IsEnabled = true;
                }
                // The folder is deleted with all its content. Directory.Delete throws if the
                // folder does not exist, and the catch absorbs that.
                string path = System.IO.Path.GetTempPath() + TEMP_FOLDER;
                System.IO.Directory.Delete(path, true);
                m_tempMp4FilePath = string.Empty;
            }
            catch (System.Exception)
            {
                // The path is cleared on failure too, so both outcomes leave the window in
                // timeline mode.
                m_tempMp4FilePath = string.Empty;
            }
        }

        private void OnSetMovieStart(object sender, RoutedEventArgs e)
        {
            // Playback is paused before the export options dialog; this method does not resume it.
            m_HasChildDialogShowing =  true;

            SavePlayStatus();

            // The export manager is initialised before the option dialog opens.
            Briradex.Export.PbExportManager.Initialize();
            Briradex.Export.MovieExportOptionDlg exportOptionDlg = new Briradex.Export.MovieExportOptionDlg();
            exportOptionDlg.Owner = this;
            exportOptionDlg.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            exportOptionDlg.ShowDialog();
            // Only a confirmed dialog exports. During Export the window is detached from
            // PortStateManager; afterwards it is reattached with monitoring resumed, unless it
            // closed meanwhile.
            if (exportOptionDlg.IsOK)
            {
                PortStateManager.GetPortStateManager().UnregisterWindow();
                PortStateManager.GetPortStateManager().PortStatusChanged -= new PortStatusChangedEventHandler(m_PortStateManager_PortStatusChanged);
                PortStateManager.GetPortStateManager().ShowDisconnectMessage -= new RoutedEventHandler(m_PortStateManager_ShowDisconnectMessage);

                Briradex.Export.PbExportManager.Export(this);

                if (false == m_IsClose)
                {
                    PortStateManager.GetPortStateManager().RegisterWindow(this);
                    PortStateManager.GetPortStateManager().PortStatusChanged += new PortStatusChangedEventHandler(m_PortStateManager_PortStatusChanged);
                    PortStateManager.GetPortStateManager().ShowDisconnectMessage += new RoutedEventHandler(m_PortStateManager_ShowDisconnectMessage);
                    PortStateManager.GetPortStateManager().ResumeMonitor();
                }
            }
            m_HasChildDialogShowing = false;
            // A quit requested during the export is carried out only now, after the child flag is
            // cleared, by closing this window.
            if (PbProjectMgr.IsExecuteQuitCommand)
            {
                // delay execute close command
                Close();
            }
        }

        /// <summary>
        /// Player Command bar Handler.
        /// </summary>
        private void OnBackwardPlayClick(object sender, RoutedEventArgs e)
        {
            BackwardPreview();
        }

        private void OnBWSlowPlayClick(object sender, RoutedEventArgs e)
        {
            BWSlowPreview();
        }

        private void OnFDSlowPlayClick(object sender, RoutedEventArgs e)
        {
            FDSlowPreview();
        }

        private void OnFowardPlayClick(object sender, RoutedEventArgs e)
        {
            ForwardPreview();
        }

        private void OnPauseClick(object sender, RoutedEventArgs e)
        {
            PausePreview();
        }

        private void OnPlayClick(object sender, RoutedEventArgs e)
        {
            PlayPreview();
        }

        private void OnStopClick(object sender, RoutedEventArgs e)
        {
            StopPreview();
        }

        private void OnVolumeChanged(object sender, RoutedEventArgs e)
        {
            // Passes the control bar's volume value and mute flag to the player together.
            Player.SetVolume(Ctrler.volume.Value, Ctrler.volume.IsMuted);
        }

        /// <summary>
        /// The public playback methods let other code drive the player directly; each one forwards
        /// to the player method of the same name, and EndPreview forwards to EndPreivew.
        /// </summary>
        public void PlayPreview()
        {
            Player.PlayPreview();
        }

        public void PausePreview()
        {
            Player.PausePreview();
        }

        public void StopPreview()
        {
            Player.StopPreview();
        }

        public void EndPreview()
        {
            Player.EndPreivew();
        }

        public void ForwardPreview()
        {
            Player.ForwardPreview();
        }

        public void BackwardPreview()
        {
            Player.BackwardPreview();
        }

        public void FDSlowPreview()
        {
            Player.FDSlowPreview();
        }


        public void BWSlowPreview()
        {
            Player.BWSlowPreview();
        }

        private void OnLoad(object sender, RoutedEventArgs e)
        {
            // Player, control bar and menu handlers are attached here, after the XAML elements are
            // loaded, and removed in the OnClosed override.
            RegistPreviewDlgEvent();
            // Joins PortStateManager for port status and disconnect events; the Closed handler
            // leaves it.
            PortStateManager.GetPortStateManager().RegisterWindow(this);
            PortStateManager.GetPortStateManager().PortStatusChanged += new PortStatusChangedEventHandler(m_PortStateManager_PortStatusChanged);
            PortStateManager.GetPortStateManager().ShowDisconnectMessage += new RoutedEventHandler(m_PortStateManager_ShowDisconnectMessage);
            Briradex.QualeNo.Area.WinTitleWithProjectName.MainPrevFlag = true;
            Briradex.QualeNo.Area.WinTitleWithProjectName.SetIsWithProjectName(this, true);

            // Turns off the screen saver and sleep while previewing; Window_Closing turns them
            // back on.
            PbFacadeManager.CreateHelperFacde().EnableScreenProtect(false);
            PbFacadeManager.CreateHelperFacde().EnableSleep(false);

	        // Ending the session runs the application's closing handler and stores its answer in
	        // m_Ret for Window_Closing.
	        Application.Current.SessionEnding += new SessionEndingCancelEventHandler(Current_SessionEnding);
			//we need this code to get materials from DB
            PbSourceMgr.GetSourceCollection();
            // Make App Idle For  Update Control
            System.Threading.Thread.Sleep(0);

            // Background music and template menu items are enabled only when the current project
            // has materials.
            if (PbProjectMgr.CurrentProject.MaterialNum == 0)
            {
                this.Menuer.SetBGMandTemplateEnable(false);
            }
            else
            {
                this.Menuer.SetBGMandTemplateEnable(true);
            }

            // moveStart, the export button, gets initial focus and is the fallback target of
            // ReleaseMenuItemFocuse.
            moveStart.Focus();
            m_LastFocusedElement = moveStart;

            if (m_IsIntoFullScreenState)
            {
                // Start-up full screen: SetFullScreenWindow(false) keeps a maximised state instead
                // of forcing Normal first. The mask window opens when the timer fires after
                // MASK_LOAD_INTERVAL_TIME.
                SetFullScreenWindow(false);
                if (m_MaskLoadTimer == null)
                {
                    m_MaskLoadTimer = new System.Windows.Forms.Timer();
                }
                m_MaskLoadTimer.Interval = MASK_LOAD_INTERVAL_TIME;
                // The tick handler removes itself, so adding it here on each load does not stack
                // handlers across runs.
                m_MaskLoadTimer.Tick += new EventHandler(m_MaskLoadTimer_Tick);
                m_MaskLoadTimer.Start();
            }

            DwmTimingInfo dwmTimingInfo = new DwmTimingInfo();
            // cbSize must hold the struct's size before DwmGetCompositionTimingInfo fills it.
            // EnsureHandle creates the native window if needed, so the handle passed is valid.
            dwmTimingInfo.cbSize = System.Runtime.InteropServices.Marshal.SizeOf(dwmTimingInfo);

            System.Windows.Interop.WindowInteropHelper helper = new System.Windows.Interop.WindowInteropHelper(this);
            helper.EnsureHandle();
            int hr = APIs.DwmGetCompositionTimingInfo(helper.Handle, ref dwmTimingInfo);
        }

        private void OnClosed(object sender, EventArgs e)
        {
            // Marks the window closed, so modal flows still running do not register it again, and
            // leaves PortStateManager.
            m_IsClose = true;
            PortStateManager.GetPortStateManager().UnregisterWindow();
            PortStateManager.GetPortStateManager().PortStatusChanged -= new PortStatusChangedEventHandler(m_PortStateManager_PortStatusChanged);
            PortStateManager.GetPortStateManager().ShowDisconnectMessage -= new RoutedEventHandler(m_PortStateManager_ShowDisconnectMessage);
        }

        private void m_PortStateManager_PortStatusChanged(object sender, PortStatusChangedEventArgs e)
        {
            // Calls from other threads are posted to the UI thread at Send priority and handled
            // there without waiting. A reconnect restores the saved play mode; a disconnect saves
            // and pauses it.
            if (this.Dispatcher.CheckAccess())
            {
                if (e.IsConnect)
                {
                    SetPlayStatus();
                }
                else
                {
                    SavePlayStatus();

                    // On a disconnect, an open full-screen mask is closed, which returns the
                    // window to normal layout through the steps after ShowDialog.
                    if (m_IsShowedFullScreenMaskWindow && m_FullScreenMaskWindow != null)
                    {
                        m_FullScreenMaskWindow.Close();
                    }
                }
            }
            else
            {
                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Send,
                   new PortStatusChangedEventHandler(this.m_PortStateManager_PortStatusChanged),
                   sender, e);
            }
        }

        private void m_PortStateManager_ShowDisconnectMessage(object sender, RoutedEventArgs e)
        {
            if (this.Dispatcher.CheckAccess())
            {
                // The disconnect info is not shown while the full-screen mask is open; calls from
                // other threads are posted to the UI thread.
                if (!m_IsShowedFullScreenMaskWindow)
                {
                    PortStateManager.GetPortStateManager().ShowDisconnectInfo();
                }
            }
            else
            {
                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Send,
                    new RoutedEventHandler(this.m_PortStateManager_ShowDisconnectMessage),
                    sender, e);
            }
        }

        private void m_MaskLoadTimer_Tick(object sender, EventArgs e)
        {
            // Stops and unhooks itself first so it fires only once. It then runs the rest of
            // ShowFullScreenPreview; the SetFullScreenWindow step already ran in OnLoad.
            m_MaskLoadTimer.Stop();
            m_MaskLoadTimer.Tick -= new EventHandler(m_MaskLoadTimer_Tick);
            // show the full screen preview
            ShowFullScreenMaskWindow();

            // recover window to normal state
            SetNormalWindow();

            // execute the operates after full screen state
            AfterFullScreenOperates();
        }

        private void Current_SessionEnding(object sender, SessionEndingCancelEventArgs e)
        {
            // The answer is only stored here; Window_Closing uses it to decide whether to cancel
            // the close that follows.
            m_Ret = PbApplication.AppManager.CurrentApp.Commander.ClosingWindowHandler(e);
        }

        private void OnPELVOVANUpdateHomePage(object sender, RoutedEventArgs e)
        {
            ReleaseMenuItemFocuse();
            // Opens the update home page, passing this window's handle.
            PbCore.PbPelvovanUpdateManager.GoToHomePageByID(Handle);
        }

        private void OnPELVOVANUpdate(object sender, RoutedEventArgs e)
        {
            ReleaseMenuItemFocuse();
            // DownLoadState is set to InMainWindow before the update starts; ExecutePelvovanUpdate
            // switches on this state during closing.
            PbApplication.AppManager.CurrentApp.DownLoadState = DownloadType.InMainWindow;
            PbCore.PbPelvovanUpdateManager.UpdateSoftWareByID(Handle);
        }
        #endregion

        #region Private
        // Function         :RegistPreviewDlgEvent
        // Explain			:Register the Event of PreviewDlg
        // Argument			:none
        // Return			:none
        private void RegistPreviewDlgEvent()
        {
            // The play bar event
            Ctrler.CtrlPlay += new PlayCtrlArea.CtrlHandler(OnPlayClick);
            // Each subscription here has a matching removal in UnRegistPreviewDlgEvent. A handler
            // added here needs its removal added there too, or it stays attached after the window
            // closes.
            Ctrler.CtrlPause += new PlayCtrlArea.CtrlHandler(OnPauseClick);
            Ctrler.CtrlStop += new PlayCtrlArea.CtrlHandler(OnStopClick);
            Ctrler.CtrlFowardPlay += new PlayCtrlArea.CtrlHandler(OnFowardPlayClick);
            Ctrler.CtrlFDSlowPlay += new PlayCtrlArea.CtrlHandler(OnFDSlowPlayClick);
            Ctrler.CtrlBWSlowPlay += new PlayCtrlArea.CtrlHandler(OnBWSlowPlayClick);
            Ctrler.CtrlBackwardPlay += new PlayCtrlArea.CtrlHandler(OnBackwardPlayClick);
            Ctrler.CtrlVolume += new PlayCtrlArea.CtrlHandler(OnVolumeChanged);

            // The Player event
            Player.PreviewError += new PreviewEventHandler(PlayerPreviewError);
            Player.PreviewEnd += new PreviewEventHandler(PlayerPreviewEnd);
            Player.PreviewStart += new PreviewEventHandler(PlayerPreviewStart);
            Player.ButtonStatusChangeHidden += new EventHandler(PlayerButtonStatusChangeHidden);
            Player.ButtonStatusChangeVisibile += new EventHandler(PlayerButtonStatusChangeVisibile);
            Player.ButtonFocus += new PlayerArea.ButtonFocusHandler(SetBtnFocus);
            Player.PowerManagerTrigger += new EventHandler(Player_PowerManagerTrigger);

            // The Menu event
            Menuer.ProjectOpen += new MenuArea.MenuAreaHander(OnOpenProject);
            Menuer.ProjectSave += new MenuArea.MenuAreaHander(OnSaveProject);
            Menuer.ProjectSaveAs += new MenuArea.MenuAreaHander(OnSaveAsProject);
            Menuer.TemplateChange += new MenuArea.MenuAreaHander(OnChangeTemplate);
            Menuer.BGMChange += new MenuArea.MenuAreaHander(OnChangeBMG);
            Menuer.TitleContentEdit += new MenuArea.MenuAreaHander(OnEditTitleContent);
            Menuer.MaterialChange += new MenuArea.MenuAreaHander(OnChangeMaterial);
            Menuer.EasyExport += new MenuArea.MenuAreaHander(OnEasyExport);
            Menuer.Setting += new MenuArea.MenuAreaHander(OnOpenSetting);
            Menuer.PELVOVANAnalysis += new MenuArea.MenuAreaHander(OnOpenPELVOVANAnalysis);
            Menuer.PELVOVANMonitor += new MenuArea.MenuAreaHander(OnOpenPELVOVANMonitor);
            Menuer.Help += new MenuArea.MenuAreaHander(OnOpenHelp);
            Menuer.About += new MenuArea.MenuAreaHander(OnOpenAbout);
            Menuer.PELVOVANUpdate += new MenuArea.MenuAreaHander(OnPELVOVANUpdate);
            Menuer.PELVOVANUpdateHomePage += new MenuArea.MenuAreaHander(OnPELVOVANUpdateHomePage);
            Menuer.ReleaseMenuItemFocuse += new RoutedEventHandler(Menuer_ReleaseMenuItemFocuse);

            // The window's size change and the stop-export, quality and preview-size menu commands
            // are wired in the same pass.
            this.SizeChanged += new SizeChangedEventHandler(PreviewDlg_SizeChanged);
            Menuer.StopEasyExport += new MenuArea.MenuAreaHander(Menuer_StopEasyExport);
            
            Menuer.StandardQuality += new MenuArea.MenuAreaHander(Menuer_StandardQuality);
            Menuer.HighQuality += new MenuArea.MenuAreaHander(Menuer_HighQuality);
            Menuer.ExtraHighQuality += new MenuArea.MenuAreaHander(Menuer_ExtraHighQuality);
            Menuer.FitWindow += new MenuArea.MenuAreaHander(Menuer_FitWindow);
            Menuer.ActualPixels += new MenuArea.MenuAreaHander(Menuer_ActualPixels);

            this.Menuer.QulityHelp += new MenuArea.MenuAreaHander(OnQulityHelpClick);
        }

               // Function         :UnRegistPreviewDlgEvent
        // Explain			:UnRegister the Event of PreviewDlg
        // Argument			:none
        // Return			:none
        private void UnRegistPreviewDlgEvent()
        {
            // The play bar event
            Ctrler.CtrlPlay -= new PlayCtrlArea.CtrlHandler(OnPlayClick);
            // Mirrors RegistPreviewDlgEvent line for line; the OnClosed override calls it.
            Ctrler.CtrlPause -= new PlayCtrlArea.CtrlHandler(OnPauseClick);
            Ctrler.CtrlStop -= new PlayCtrlArea.CtrlHandler(OnStopClick);
            Ctrler.CtrlFowardPlay -= new PlayCtrlArea.CtrlHandler(OnFowardPlayClick);
            Ctrler.CtrlFDSlowPlay -= new PlayCtrlArea.CtrlHandler(OnFDSlowPlayClick);
            Ctrler.CtrlBWSlowPlay -= new PlayCtrlArea.CtrlHandler(OnBWSlowPlayClick);
            Ctrler.CtrlBackwardPlay -= new PlayCtrlArea.CtrlHandler(OnBackwardPlayClick);
            Ctrler.CtrlVolume -= new PlayCtrlArea.CtrlHandler(OnVolumeChanged);

            // The Play event
            Player.PreviewError -= new PreviewEventHandler(PlayerPreviewError);
            Player.PreviewEnd -= new PreviewEventHandler(PlayerPreviewEnd);
            Player.PreviewStart -= new PreviewEventHandler(PlayerPreviewStart);
            Player.ButtonStatusChangeHidden -= new EventHandler(PlayerButtonStatusChangeHidden);
            Player.ButtonStatusChangeVisibile -= new EventHandler(PlayerButtonStatusChangeVisibile);
            Player.ButtonFocus -= new PlayerArea.ButtonFocusHandler(SetBtnFocus);
            Player.PowerManagerTrigger -= new EventHandler(Player_PowerManagerTrigger);

            // The Menu event
            Menuer.ProjectOpen -= new MenuArea.MenuAreaHander(OnOpenProject);
            Menuer.ProjectSave -= new MenuArea.MenuAreaHander(OnSaveProject);
            Menuer.ProjectSaveAs -= new MenuArea.MenuAreaHander(OnSaveAsProject);
            Menuer.TemplateChange -= new MenuArea.MenuAreaHander(OnChangeTemplate);
            Menuer.BGMChange -= new MenuArea.MenuAreaHander(OnChangeBMG);
            Menuer.TitleContentEdit -= new MenuArea.MenuAreaHander(OnEditTitleContent);
            Menuer.MaterialChange -= new MenuArea.MenuAreaHander(OnChangeMaterial);
            Menuer.EasyExport -= new MenuArea.MenuAreaHander(OnEasyExport);
            Menuer.Setting -= new MenuArea.MenuAreaHander(OnOpenSetting);
            Menuer.PELVOVANAnalysis -= new MenuArea.MenuAreaHander(OnOpenPELVOVANAnalysis);
            Menuer.PELVOVANMonitor -= new MenuArea.MenuAreaHander(OnOpenPELVOVANMonitor);
            Menuer.Help -= new MenuArea.MenuAreaHander(OnOpenHelp);
            Menuer.About -= new MenuArea.MenuAreaHander(OnOpenAbout);
            Menuer.PELVOVANUpdate -= new MenuArea.MenuAreaHander(OnPELVOVANUpdate);
            Menuer.PELVOVANUpdateHomePage -= new MenuArea.MenuAreaHander(OnPELVOVANUpdateHomePage);
            Menuer.ReleaseMenuItemFocuse -= new RoutedEventHandler(Menuer_ReleaseMenuItemFocuse);

            this.SizeChanged -= new SizeChangedEventHandler(PreviewDlg_SizeChanged);
            Menuer.StopEasyExport -= new MenuArea.MenuAreaHander(Menuer_StopEasyExport);
            
            Menuer.StandardQuality -= new MenuArea.MenuAreaHander(Menuer_StandardQuality);
            Menuer.HighQuality -= new MenuArea.MenuAreaHander(Menuer_HighQuality);
            Menuer.ExtraHighQuality -= new MenuArea.MenuAreaHander(Menuer_ExtraHighQuality);
            Menuer.FitWindow -= new MenuArea.MenuAreaHander(Menuer_FitWindow);
            Menuer.ActualPixels -= new MenuArea.MenuAreaHander(Menuer_ActualPixels);

            this.Menuer.QulityHelp -= new MenuArea.MenuAreaHander(OnQulityHelpClick);
        }

        private void Player_PowerManagerTrigger(object sender, EventArgs e)
        {
            // A power-manager event while in full screen closes the mask, which brings the window
            // back to normal layout.
            if ((m_PreviewWindowState == PreviewWindowState.FullScreen)
                && m_FullScreenMaskWindow != null)
            {
                m_FullScreenMaskWindow.Close();
            }
        }

        // Function         :Menuer_ActualPixels
        // Explain			:set preview size data, by 1 : 1(actual pixels)
        // Argument			:<In> sender-   NA
        //                  :     e-        NA
        // Return			:none
        private void Menuer_ActualPixels(object sender, RoutedEventArgs e)
        {
            ReleaseMenuItemFocuse();
            // Preview size is stored in PbProjectMgr. SetFullScreenWindow forces FixWindow for a
            // while, and SetNormalWindow restores the option kept in m_LastOption.
            PbProjectMgr.SetPreviewSize(PreviewSizeOption.ActualPixels);
        }

        // Function         :Menuer_FitWindow
        // Explain			:set preview size data, by fix window(length and wide)
        // Argument			:<In> sender-   NA
        //                  :     e-        NA
        // Return			:none
        private void Menuer_FitWindow(object sender, RoutedEventArgs e)
        {
            ReleaseMenuItemFocuse();
            // Sets the fit-window size option, the same value SetFullScreenWindow forces while in
            // full screen.
            PbProjectMgr.SetPreviewSize(PreviewSizeOption.FixWindow);
        }

        private void Menuer_ExtraHighQuality(object sender, RoutedEventArgs e)
        {
            ReleaseMenuItemFocuse();

            // Nothing happens when extra-high quality is already active. Otherwise the change is
            // queued on the dispatcher at Normal priority, so it runs after this menu handler
            // returns.
            if (TimelinePreviewQuality.ExHigh != PbProjectMgr.GetTimelinePreviewQuality())
            {
                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal,
                    new ThreadStart(() =>
                    {
                        PbProjectMgr.ChangeQuality(TimelinePreviewQuality.ExHigh, true);
                    }));
            }
        }

        private void Menuer_HighQuality(object sender, RoutedEventArgs e)
        {
            ReleaseMenuItemFocuse();

            // Same pattern as Menuer_ExtraHighQuality, for TimelinePreviewQuality.High.
            if (TimelinePreviewQuality.High != PbProjectMgr.GetTimelinePreviewQuality())
            {
                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal,
                    new ThreadStart(() =>
                    {
                        PbProjectMgr.ChangeQuality(TimelinePreviewQuality.High, true);
                    }));
            }
        }

        private void Menuer_StandardQuality(object sender, RoutedEventArgs e)
        {
            ReleaseMenuItemFocuse();

            // Same pattern as Menuer_ExtraHighQuality, for TimelinePreviewQuality.Std.
            if (TimelinePreviewQuality.Std != PbProjectMgr.GetTimelinePreviewQuality())
            {
                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal,
                    new ThreadStart(() =>
                    {
                        PbProjectMgr.ChangeQuality(TimelinePreviewQuality.Std, true);
                    }));
            }
        }

        private void Menuer_StopEasyExport(object sender, RoutedEventArgs e)
        {
            ReleaseMenuItemFocuse();

            // Leaves MP4 mode: the timeline is released, and the MP4 and its folder are deleted,
            // which also restores the easy-export controls. The timeline then reloads from frame 0
            // playing, with the control bar at BitRate.ON.
            Player.ReleaseTimeline();
            this.DeleteTempEasyFolder();
            Player.ReloadTimeLinePlayer(0, PlayStatus.Play);
            this.Ctrler.SetStatus(BitRate.ON);
        }

        private void Menuer_ReleaseMenuItemFocuse(object sender, RoutedEventArgs e)
        {
            ReleaseMenuItemFocuse();
        }

        private void PreviewDlg_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // NaN width and height make the play border size itself automatically in WPF, so it
            // fills a maximised window.
            if (WindowState == WindowState.Maximized)
            {
                this.Player.playBorder.Width = double.NaN;
                this.Player.playBorder.Height = double.NaN;
            }
        }

        private void PbPelvovanUpdateManager_Canceled(object sender, DownloadCancelEventArgs e)
        {
            // Close must run on the UI thread; callers on other threads wait in Invoke at Send
            // priority until it has run.
            if (this.Dispatcher.CheckAccess())
            {
                Close();
            }
            else
            {
                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send,
                    new EventHandler<DownloadCancelEventArgs>(PbPelvovanUpdateManager_Canceled), sender, e);
            }
        }

        private void PbPelvovanUpdateManager_OccurErrored(object sender, ErrorEventArgs e)
        {
            if (this.Dispatcher.CheckAccess())
            {
                // A RemoveApp error closes the window without the Window_Closing confirm path by
                // clearing m_IsExecuteClosing. A DownloadApp error closes only when ErrorCode is
                // 0. Other commands do nothing.
                switch (e.Command)
                {
                    case PelvovanUpdateCommand.RemoveApp:
                        {
                            m_IsExecuteClosing = false;
                            Close();
                            break;
                        }
                    case PelvovanUpdateCommand.DownloadApp:
                        {
                            if (e.ErrorCode == 0)
                            {
                                Close();
                            }
                            break;
                        }
                    default:
                        break;
                }
            }
            else
            {
                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send,
                    new EventHandler<ErrorEventArgs>(PbPelvovanUpdateManager_OccurErrored), sender, e);
            }
        }

        // Function         :RegistCommanderEvent
        // Explain			:Regist Event of Commander
        // Argument			:none
        // Return			:none
        private void RegistCommanderEvent()
        {
            // Attached in the constructor, before OnLoad, so timeline rebuilds are handled from
            // creation; detached in the OnClosed override.
            PbApplication.AppManager.CurrentApp.Commander.BeforeMakeTimeline += new EventHandler(OnBeforeMakeTimeline);
            PbApplication.AppManager.CurrentApp.Commander.TimelineMaked += new EventHandler(OnTimelineMaked);
        }

        // Function         :UnRegistCommanderEvent
        // Explain			:UnRegist Event of Commander
        // Argument			:none
        // Return			:none
        private void UnRegistCommanderEvent()
        {
            PbApplication.AppManager.CurrentApp.Commander.BeforeMakeTimeline -= new EventHandler(OnBeforeMakeTimeline);
            PbApplication.AppManager.CurrentApp.Commander.TimelineMaked -= new EventHandler(OnTimelineMaked);
        }

        // Function         :OnBeforeMakeTimeline
        // Explain			:On before timeline make event
        // Argument			:<In> sender-   The sender
        // 					:     e-        The arguments of RouteEvent
        // Return			:none
        private void OnBeforeMakeTimeline(object sender, EventArgs e)
        {
            // Before a timeline is rebuilt, the player lets go of it, any easy-export MP4 is
            // dropped, and the old timeline is destroyed, in that order.
            Player.ReleaseTimeline();
            this.DeleteTempEasyFolder();
            PbProjectMgr.DestroyTimeline();
        }

        // Function         :OnTimelineMaked
        // Explain			:On timeline maked event
        // Argument			:<In> sender-   The sender
        // 					:     e-        The arguments of RouteEvent
        // Return			:none
        private void OnTimelineMaked(object sender, EventArgs e)
        {
            // After the rebuild the player restarts from frame 0 playing, and the control bar is
            // set to BitRate.ON.
            Player.ReloadTimeLinePlayer(0, PlayStatus.Play);
            this.Ctrler.SetStatus(BitRate.ON);

            // Update the material to show in the material area, because the material may changed
            // when editing the SEQ and making the timeline.
            PbSourceMgr.GetSourceCollection();
        }

        private void PlayerButtonStatusChangeVisibile(object sender, EventArgs e)
        {
            // Player button events map to control-bar states: the visible event gives BitRate.OFF
            // and the hidden event gives BitRate.ON.
            Ctrler.SetStatus(BitRate.OFF);
        }

        private void PlayerButtonStatusChangeHidden(object sender, EventArgs e)
        {
            Ctrler.SetStatus(BitRate.ON);
        }

        /// <summary>
        /// Change WindowState When on Preview Start
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PlayerPreviewStart(object sender, PlayEventArgs e)
        {
            // Handled on the UI thread; callers on other threads block in Invoke until it is done.
            if (this.Dispatcher.CheckAccess())
            {
                // show the message box, when the preview window opened the first time
                // this will not be shown any more
                if (m_IsFistStart && !PbProjectMgr.IsPreviewQualityWarningShowed && IsShowPreviewMessageBox)
                {
                    // The flag is set before the message shows, so the warning appears once even
                    // if another start arrives while it is open. Playback is paused around the
                    // modal box and resumed after it.
                    PbProjectMgr.IsPreviewQualityWarningShowed = true;
                    bool nextTimeNotIgnore = false;
                    Player.PausePreview();
                    PbMessageBox.ShowExcuseAboutPreviewMessage(this, ref nextTimeNotIgnore);
                    Player.PlayPreview();
                }

                m_IsFistStart = false;

                // A full screen deferred by JudgeDefaultPreviewState opens now. The flag is
                // cleared first so that a later start does not repeat it.
                if (m_IsShowFullScreen)
                {
                    m_IsShowFullScreen = false;
                    OnFullScreenPreview(null, null);
                }
            }
            else
            {
                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send,
                    new PreviewEventHandler(this.PlayerPreviewStart),
                    sender, e);
            }
        }

        private void PlayerPreviewError(object sender, PlayEventArgs e)
        {
            // Any preview error shows the timeline preview error box, owned by this window.
            PbMessageBox.ShowTimelinePreviewErrorInfo(this);
        }

        private void PlayerPreviewEnd(object sender, PlayEventArgs e)
        {
            // When preview ends, the control bar goes to BitRate.OFF.
            Ctrler.SetStatus(BitRate.OFF);
        }

        private void progress_ErrorExisted(object sender, EventArgs e)
        {
            // Records the failure for m_progress_Closed and brings this window to the foreground.
            m_IsExportMP4Error = true;
            ForegroundSetter.ActiveForeWindow(this);
        }

        private void m_progress_Closed(object sender, EventArgs e)
        {
            ForegroundSetter.ActiveForeWindow(this.Hwnd);

            // Success needs both the progress window's IsSucceed and the absence of an
            // ErrorExisted event.
            if (m_progress.IsSucceed && !m_IsExportMP4Error)
            {
                // The timeline frame count is read before the player switches to the MP4, and only
                // once. For example, a 1200-frame timeline stores 1200 here for later frame
                // scaling.
                if (0 == m_timeLineTotalFrames)
                {
                    m_timeLineTotalFrames = this.Player.TotalFrames;
                }
                Player.ReloadMp4Player(m_tempMp4FilePath);
                // In MP4 mode the easy-export and quality items and the full-screen button are
                // disabled and stop-export is enabled; DeleteTempEasyFolder reverses all four.
                Menuer.menuEasyExport.IsEnabled = false;
                Menuer.IsEnabledQualityItem = false;
                Menuer.IsEnabledStopEasyExportItem = true;
                btnFullScreen.IsEnabled = false;
                Ctrler.SetStatus(BitRate.ON);
            }
            else
            {
                // A failed export stays in timeline mode by clearing the path; the folder is left
                // for DeleteTempEasyFolder or the next export to remove.
                m_tempMp4FilePath = string.Empty;
            }
            // Reset in both outcomes, so the next export starts without an error mark.
            m_IsExportMP4Error = false;
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The menu focus handler is removed first, even if the close is cancelled later.
            this.Menuer.ReleaseMenuItemFocuse -= new RoutedEventHandler(Menuer_ReleaseMenuItemFocuse);

            // With m_IsExecuteClosing false, set by the RemoveApp error, the checks are skipped
            // for this close and the flag is restored.
            if (m_IsExecuteClosing)
            {
                 // enable sleep and Screen save
                PbFacadeManager.CreateHelperFacde().EnableScreenProtect(true);
                // Turns the screen saver and sleep back on, as disabled in OnLoad; this happens
                // before the close can still be cancelled below.
                PbFacadeManager.CreateHelperFacde().EnableSleep(true);
                // Only closes that StateManager did not start are checked further.
                if (!StateManager.isClosedByStateManager(this))
                {
                     // If a session-ending answer is stored and is neither None nor Cancel, this
                     // close is cancelled and the stored answer cleared.
                     if (m_Ret != MessageBoxResult.None
                        && m_Ret != MessageBoxResult.Cancel)
                    {
                        e.Cancel = true;
                        m_Ret = MessageBoxResult.None;
                    }
                    // 'Application Exit' command is Only executed from here, call 'ExecuteClosing'
                    else if ((false == (PbApplication.AppManager.CurrentApp.Commander.ClosingWindowHandler(e) == MessageBoxResult.Cancel)
						&& ExecutePelvovanUpdate()))
                    {
                        // Otherwise the application's closing handler is asked. The close is
                        // cancelled only when that handler does not answer Cancel and
                        // ExecutePelvovanUpdate returns true.
                        e.Cancel = true;
                    }
                }
            }
            else
            {
                m_IsExecuteClosing = true;
            }
            // Window configuration is unregistered only for a close that goes ahead.
            if (!e.Cancel)
            {
                WindowConfigure.UnRegisteConfigure(this);
            }
        }

        private bool ExecutePelvovanUpdate()
        {
             bool hasActionNeed = false;
            switch (PbApplication.AppManager.CurrentApp.DownLoadState)
            {
                case DownloadType.InMainWindow:
                    {
                        break;
                    }
                case DownloadType.Downloading:
                    {
                        break;
                    }
                case DownloadType.InDownLoadDialog:
                    {
                        break;
                    }
            }
            return hasActionNeed;
        }
        
        // SetPlayStatus	: Set play status during StopContentExporting FullScreen - NormalScreen
        private void SetPlayStatus()
        {
            // Replays m_tempPlayStatus by calling the matching player command. Ready, PlayOut and
            // any status not listed leave the player as it is.
            switch (m_tempPlayStatus)
            {
                case PlayStatus.Ready:
                    break;
                case PlayStatus.Play:
                    Player.PlayPreview();
                    break;
                case PlayStatus.Backward:
                    Player.BackwardPreview();
                    break;
                case PlayStatus.BackwardSlow:
                    Player.BWSlowPreview();
                    break;
                case PlayStatus.FarwardSlow:
                    Player.FDSlowPreview();
                    break;
                case PlayStatus.Forward:
                    Player.ForwardPreview();
                    break;
                case PlayStatus.Pause:
                    Player.PausePreview();
                    break;
                case PlayStatus.Stop:
                    Player.StopPreview();
                    break;
                case PlayStatus.PlayOut:
                    break;
            }
        }

        /// <summary>
        /// This is command of Play/Pause in Preview Window.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ResponseShortcut(object sender, RoutedEventArgs e)
        {
            // Toggles on the Play button's visibility: when it is hidden the player is paused and
            // the bar set to BitRate.OFF; otherwise the player plays and the bar is set to
            // BitRate.ON.
            if (Ctrler.btnPlay.Visibility == Visibility.Hidden)
            {
                Player.PausePreview();
                Ctrler.SetStatus(BitRate.OFF);
            }
            else
            {
                Player.PlayPreview();
                Ctrler.SetStatus(BitRate.ON);
            }

            // Turns off the wait cursor of the hook registered under PREV_KEY.
            WndWaitHook.GetWaitHook(PREV_KEY).ChangeWaitCursor(false);
        }

        // Function         :SetBtnFocus
        // Explain			:Focus Pause Button
        // Argument			:none
        // Return			:none
        private void SetBtnFocus()
        {
            // Raised by the player through ButtonFocus; moves keyboard focus to the Pause button.
            Keyboard.Focus(Ctrler.btnPause);
        }

        private void Window_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Remembers the focus before a mouse press, ignoring menu buttons, menu items and
            // triangle buttons, so ReleaseMenuItemFocuse has a non-menu target.
            if (!(Keyboard.FocusedElement is MenuButton)
                && !(Keyboard.FocusedElement is MenuItem)
                && !(Keyboard.FocusedElement is TriangleButton))
            {
                m_LastFocusedElement = (UIElement)Keyboard.FocusedElement;
            }
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // A Tab press updates the remembered focus under the same rule.
            if (Key.Tab == e.Key
                 && !(Keyboard.FocusedElement is MenuButton)
                 && !(Keyboard.FocusedElement is MenuItem)
                 && !(Keyboard.FocusedElement is TriangleButton))
            {
                m_LastFocusedElement = (UIElement)Keyboard.FocusedElement;
            }
            // Escape closes the preview unless 3D playback is active or a full-screen or 2D/3D
            // switch is in progress.
            if (e.Key == Key.Escape && !PbProjectMgr.IsCurrent3DPlay && !PbProjectMgr.IsPreview2D3DModeChanging)
            {
                Close();
            }
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
        }


        // Function		: ReleaseMenuItemFocuse
        // Explain		: On MouseDown ReleaseMenuItemFocuse
        // Argument		: null
        // Return		: null
        public void ReleaseMenuItemFocuse()
        {
            // When a menu control holds focus, focus returns to the remembered element. If nothing
            // is remembered, or the remembered element is the window itself, moveStart gets focus
            // and becomes the remembered element.
            if (Keyboard.FocusedElement is MenuButton
                || Keyboard.FocusedElement is MenuItem
                || Keyboard.FocusedElement is TriangleButton)
            {
                if (null != m_LastFocusedElement
                    && !(m_LastFocusedElement is PreviewDlg))
                {
                    m_LastFocusedElement.Focus();
                }
                else
                {
                    m_LastFocusedElement = moveStart;
                    moveStart.Focus();
                }
            }
            else if (Keyboard.FocusedElement is PreviewDlg)
            {
                // Focus that rests on the window itself is also moved to moveStart.
                m_LastFocusedElement = moveStart;
                moveStart.Focus();
            }
        }
        
        private void OnQulityHelpClick(object sender, RoutedEventArgs e)
        {
            // Same as OnOpenHelp, but opens the preview quality setting topic and does not release
            // menu focus first.
            m_HasChildDialogShowing = true;
            if (null == m_help)
            {
                m_help = CHMHelpManager.GetVMStoryHelpCHM();
            }
            if (null != m_help)
            {
                m_help.CallerHwnd = Hwnd;
                m_help.ContextID = HTMLHelpContextID.M_General_PreviewQualitySetting;
                m_help.Show();
            }
            m_HasChildDialogShowing = false;
        }
        private double ConvertStereo3DToDrpParam(EnumStereo3DDevice enum3DDevice)
        {
            // Maps a stereo 3D device to a number: DEV_3D_MONITOR gives 0, DEV_NVIDIA_3D gives 1,
            // and any other device also gives 0.
            double ret = 0;
            switch (enum3DDevice)
            {
                case EnumStereo3DDevice.DEV_3D_MONITOR:
                    ret = 0;
                    break;

                case EnumStereo3DDevice.DEV_NVIDIA_3D:
                    ret = 1;
                    break;

                default:
                    break;
            }
            return ret;
        }

        private void OnFullScreenPreview(object sender, RoutedEventArgs e)
        {
            // Ignored while a full-screen or 2D/3D switch is already running.
            if (PbProjectMgr.IsPreview2D3DModeChanging)
            {
                return;
            }

            bool is3DSCancel = false;
            if (PbProjectMgr.IsCurrent3DTemplate)
            {
                // For a 3D template the stereo settings flow runs first with playback paused, and
                // the player then checks its 3D mode again.
                SavePlayStatus();

                StereoDisplayFlowManager flowManager = new StereoDisplayFlowManager();
                flowManager.DisplayStereoSetting(this, false);
                is3DSCancel = flowManager.Is3DSCancel;

                if (null != Player)
                {
                    Player.Is3DModeDetect();
                }

                // Playback resumes here if the user cancelled, 3D is already playing, or 3D cannot
                // be used; otherwise it stays paused.
                if (is3DSCancel || PbProjectMgr.IsCurrent3DPlay || !PbProjectMgr.IsCan3DPlayer || !PbProjectMgr.Is3DDeviceReadyForUse)
                {
                    SetPlayStatus();
                }
            }

            // Cancelling the stereo settings skips full screen entirely.
            if (!is3DSCancel)
            {
                ShowFullScreenPreview();
            }
        }

        /// <summary>
        /// The steps must run in this order. The bottom panel is detached and the window maximised
        /// before the mask takes the panel. The mask's ShowDialog blocks until full screen ends;
        /// then the layout is restored and the follow-up steps run.
        /// </summary>
        public void ShowFullScreenPreview()
        {
            SetFullScreenWindow();

            // Show the full screen preview
            ShowFullScreenMaskWindow();

            // Recover window to normal state
            SetNormalWindow();

            // execute the operates after full screen state
            AfterFullScreenOperates();
        }

        private void ShowFullScreenMaskWindow()
        {
            try
            {
                // The mask receives bottomPart, which SetFullScreenWindow removed from rootGrid,
                // because a WPF element can have only one parent.
                m_FullScreenMaskWindow = new FullScreenMaskWindow(this, this.bottomPart);
                m_FullScreenMaskWindow.Owner = this;

                m_HasChildDialogShowing = true;
                m_IsShowedFullScreenMaskWindow = true;
                // Blocks until the mask closes; the two flags are true only during this call.
                m_FullScreenMaskWindow.ShowDialog();
                m_IsShowedFullScreenMaskWindow = false;
                m_HasChildDialogShowing = false;
            }
            catch
            {
                // If creating or showing the mask throws, the reference and child flag are cleared
                // so the restore steps still run.
                m_FullScreenMaskWindow = null;
                m_HasChildDialogShowing = false;
            }
        }
        /// <summary>
        /// With SetWinStateNormal false, a maximised window does not pass through Normal first;
        /// OnLoad relies on that at start-up.
        /// </summary>
        private void SetFullScreenWindow(bool SetWinStateNormal = true)
        {
            // Raised here and lowered in AfterFullScreenOperates; while it is set,
            // OnFullScreenPreview and Escape do nothing.
            PbProjectMgr.IsPreview2D3DModeChanging = true;
            // Detaches the bottom panel and collapses the top, bottom and play-top rows, so the
            // player fills the window on a black background.
            this.rootGrid.Children.Remove(this.bottomPart);
            this.topRow.Height = new GridLength(0);
            this.bottomRow.Height = new GridLength(0);
            this.playTopRow.Height = new GridLength(0);
            this.recPlayBackground.Fill = Brushes.Black;

            // set the preview size to fit window before enter the full screen state
            m_LastOption = PbProjectMgr.GetPreviewSize();
            // The current preview size is remembered and FixWindow is forced, so the picture
            // scales to the window; SetNormalWindow restores any other option.
            if (m_LastOption != PreviewSizeOption.FixWindow)
            {
                PbProjectMgr.SetPreviewSize(PreviewSizeOption.FixWindow);
            }

            this.WindowStyle = WindowStyle.None;

            // When SetWinStateNormal is true, a maximised window is first set to Normal and then
            // maximised again below.
            if (this.WindowState == WindowState.Maximized)
            {
                if (SetWinStateNormal)
                {
                    this.WindowState = WindowState.Normal;
                }
            }

            IntPtr hwndWindow = new System.Windows.Interop.WindowInteropHelper(this).Handle;
            // Reads the window value at index -16, clears bit 0x40000 (the bit the variable names
            // size box) and writes it back; SetNormalWindow sets the same bit again.
            int iscSizeBox = APIs.GetWindowLong(hwndWindow, -16);

            iscSizeBox &= ~0x40000;
            APIs.SetWindowLong(hwndWindow, -16, iscSizeBox);

            // The borderless window is maximised to cover the screen, and the FullScreen state is
            // copied to the player.
            this.WindowState = WindowState.Maximized;
            this.m_PreviewWindowState = PreviewWindowState.FullScreen;
            this.Player.CurrentPreviewState = this.m_PreviewWindowState;
        }
        /// <summary>
        /// Undoes SetFullScreenWindow: border style and bit 0x40000 come back, the window returns
        /// to Normal, and the state is copied to the player. bottomPart rejoins row 2, the row
        /// heights return to 41, 90 and 23, and the background becomes transparent.
        /// </summary>
        private void SetNormalWindow()
        {
            this.WindowStyle = WindowStyle.SingleBorderWindow;

            IntPtr hwndWindow = new System.Windows.Interop.WindowInteropHelper(this).Handle;
            int iscSizeBox = APIs.GetWindowLong(hwndWindow, -16);

            // Sets bit 0x40000 again in the value at index -16, matching the clear in
            // SetFullScreenWindow.
            iscSizeBox |= 0x40000;
            APIs.SetWindowLong(hwndWindow, -16, iscSizeBox);

            this.WindowState = WindowState.Normal;
            this.m_PreviewWindowState = PreviewWindowState.Normal;
            this.Player.CurrentPreviewState = this.m_PreviewWindowState;

            // return back the new UI
            Grid.SetRow(this.bottomPart, 2);
            this.rootGrid.Children.Add(this.bottomPart);
            this.topRow.Height = new GridLength(TOP_ROW_HEIGHT);
            this.bottomRow.Height = new GridLength(BOTTOM_ROW_HEIGHT);
            this.playTopRow.Height = new GridLength(PLAY_TOP_ROW_HEIGHT);
            this.recPlayBackground.Fill = Brushes.Transparent;

            // recover the preview size to what it was
            if (m_LastOption != PreviewSizeOption.FixWindow)
            {
                // FixWindow was forced for full screen, so any earlier option, such as
                // ActualPixels, is restored; when the earlier option was FixWindow, nothing needs
                // to change.
                PbProjectMgr.SetPreviewSize(m_LastOption);
            }

        }

        private void AfterFullScreenOperates()
        {
            // Runs after the mask closes. An export requested from full screen starts now through
            // OnSetMovieStart, before the mask reference is dropped.
            if (m_FullScreenMaskWindow != null && m_FullScreenMaskWindow.IsExportMovie)
            {
                OnSetMovieStart(null, null);
            }
            m_FullScreenMaskWindow = null;
            
            // Port monitoring is resumed and the mode-changing flag lowered, which allows full
            // screen and Escape again.
            PortStateManager.GetPortStateManager().ResumeMonitor();
            PbProjectMgr.IsPreview2D3DModeChanging = false;
        }
        #endregion
    }
}
