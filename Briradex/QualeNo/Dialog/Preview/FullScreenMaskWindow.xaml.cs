/*
 * Runs a full-screen preview window over the owner preview dialog. It borrows the play-state grid
 * and timeline seek bar from the owner's play grid, hosts them in its own bottom panel and gives
 * them back when the window closes. A display manager raises show and hide events, and these slide
 * the bottom panel's height between 0 and 96 with storyboards. The volume, mute, play and seek
 * buttons forward to the owner's volume controller and player. When the project can play 3D,
 * Loaded switches the engine to 3D, either at once or after a one-time exit message fades out.
 * From then on, mouse and key input closes the window. PbProjectMgr.IsPreview2D3DModeChanging is
 * shared as a guard so that Close is requested only once per switch.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using PbCore;
using Briradex.QualeNo.Area.Preview;
using PbControls;
using Briradex.QualeNo.State;
using Briradex.QualeNo.Dialog;

namespace Briradex.QualeNo.Dialog.Preview
{
    /// <summary>
    /// FullScreenMaskWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class FullScreenMaskWindow : Window
    {
       
        #region 変数定義
        /// <summary>
        /// The fade out interval time when mouse doesn't move.
        /// </summary>
        private const int MOUSE_INTERVAL_TIME = 1500;

        /// <summary>
        /// 出没动画时间
        /// </summary>
        private const double ANIMATION_TIME_ONE = 0.5;
        /// <summary>
        /// Length in seconds of the opacity fade that InitMessageFadeoutAnimation builds for the
        /// message area.
        /// </summary>
        private const double ANIMATION_FADEOUT_TIME = 0.5;

        /// <summary>
        /// Height of top row.
        /// </summary>
        private const int TOP_ROW_HEIGHT = 41;

        /// <summary>
        /// Height of bottom row
        /// </summary>
        private const int BOTTOM_ROW_HEIGHT = 96;

        /// <summary>
        /// Tick interval of m_EndCloseTimer.
        /// </summary>
        private const int END_EXIT_TIMER_INTERVAL = 2;

        /// <summary> last of 1 second resolution </summary>
        private const int ACTIVE_WND_TIMER_INTERVAL = 1;

        //スライスサイズ
        private const double VOLUME_SMALL_CHANGE = 5;

        //最大値
        private const double VOLUME_MAX_VALUE = 100;

        //最小値
        private const double VOLUME_MIN_VALUE = 0;

        //2倍数值
        private const double NUM_TWO = 2;

        //退场信息显示时间
        private const int EXIT_INFO_INTERVAL_TIME = 1500;

        /// <summary>
        /// Created only when the constructor receives both an owner and a play grid, and set back
        /// to null by ReleaseDisplayMgr; the mouse enter and leave handlers null-check it for that
        /// reason.
        /// </summary>
        private PbFullScreenDisplayMgr m_PbFullScreenDisplayMgr = null;

        /// <summary>
        /// Supplies the player, the player area and the play control area. Most handlers
        /// dereference it without a check, so they rely on the constructor having been given a
        /// non-null dialog.
        /// </summary>
        private PreviewDlg m_OnwerWindow = null;

        /// <summary>
        /// The owner's play grid whose children are moved in and out. Unloaded clears its Height
        /// animation and removes it from rootGrid.
        /// </summary>
        private Grid m_PlayGrid = null;

        /// <summary>
        /// Mode label used by ChangePlayModeInfo and ReleaseLayoutElements; both skip their work
        /// when it is null.
        /// </summary>
        private System.Windows.Controls.TextBlock m_tbPlayMode = null;

        /// <summary>
        /// The owner's VolumeController, found by the element name "volume". The slider and mute
        /// button write its Value and IsMuted; it is null when not found and after
        /// ReleaseLayoutElements.
        /// </summary>
        private VolumeController m_OriginalVolume = null;

        /// <summary>
        /// The owner's "TimeLineSeekBarBorder" element. It is moved only if gPlayState is also
        /// found, so the two always travel together.
        /// </summary>
        private Border m_TimeLineSeekBar = null;

        /// <summary>
        /// The owner's "gPlayState" grid, which is moved together with the seek bar into row 0 of
        /// bottomPart.
        /// </summary>
        private Grid m_PlayState = null;

        /// <summary>
        /// Controllable storyboards, begun with Begin(this, true), so that Stop and SkipToFill can
        /// act on them later. They are null until SetPlayControlAnimation runs.
        /// </summary>
        private Storyboard m_ShowPlayAreaStoryboard = null;
        /// <summary>
        /// Animates bottomPart's Height from 96 down to 0; running it clears
        /// m_isHideStoryCompleted.
        /// </summary>
        private Storyboard m_HidePlayAreaStoryboard = null;
        /// <summary>
        /// Built on demand in InitMessageFadeoutAnimation, only on the path that shows the 3D exit
        /// message.
        /// </summary>
        private Storyboard m_HideMessageAreaStoryboard = null;

        /// <summary>
        /// Fires once, 2 seconds after the preview ends in 3D mode, and closes the window.
        /// </summary>
        private DispatcherTimer m_EndCloseTimer = new DispatcherTimer();

        /// <summary>
        /// Set only by the export button just before Close, so that the caller can read it through
        /// IsExportMovie afterwards.
        /// </summary>
        private bool m_IsExportMovie = false;
        /// <summary>
        /// Read from window resources with "as"; a missing resource key leaves the field null.
        /// </summary>
        private Style m_MutingOnStyle = null;
        private Style m_MutingOffStyle = null;
        private Style m_PlayButtonStyle = null;
        private Style m_PauseButtonStyle = null;
        /// <summary>
        /// Becomes true only as the last step of the constructor. Until then, the slider handler
        /// ignores value changes, including the one InitLayoutElements makes when it copies the
        /// owner's volume.
        /// </summary>
        private bool m_isInit = false;

        /// <summary>
        /// Both completion flags start true. Each is cleared when its storyboard begins, and both
        /// are set back by the shared Completed handler.
        /// </summary>
        private bool m_isShowStoryCompleted = true;
        private bool m_isHideStoryCompleted = true;
        /// <summary>
        /// True while the panel is shown or is being shown. The play, mute and volume handlers
        /// refuse input when it is false or while the show storyboard is still running.
        /// </summary>
        private bool m_isPlayAreaShow = true;
        /// <summary>
        /// True means playback is treated as running, so the button shows the pause style.
        /// </summary>
        private bool m_IsPlayState = true;

        /// <summary>
        /// Local copy of the owner controller's mute state, kept in step by the slider and mute
        /// handlers.
        /// </summary>
        private bool m_IsMuting = false;

        /// <summary>
        /// Localized captions loaded by InitSwitchString; they stay empty until it runs.
        /// </summary>
        private string m_Switch2DString = string.Empty;
        private string m_Switch2DTooltipString = string.Empty;
        private string m_Switch3DString = string.Empty;
        private string m_Switch3DTooltipString = string.Empty;
        private string m_Preview2DString = string.Empty;
        private string m_Preview3DString = string.Empty;

        /// <summary>
        /// Created lazily in Loaded with a 1500 ms interval, set back to null by its own Tick
        /// handler, and disposed by Unloaded if it is still present.
        /// </summary>
        private System.Windows.Forms.Timer m_ExitInfoTimer = null;
        /// <summary>
        /// Set when the project can play 3D. The show and hide handlers then leave bottomPart
        /// hidden and only switch the cursor.
        /// </summary>
        private bool m_IsHidePlayPanel = false;

        private readonly int MOUSEEVENTF_LEFTDOWN = 2;

        /// <summary>
        /// Holds the IME state found at Loaded so that Unloaded can restore it.
        /// </summary>
        private InputMethodState _inputMethodState = InputMethodState.DoNotCare;
        
        #endregion


        #region Timer

        /// <summary>Timer to activate the window after 1 sec of deactivate  </summary>
        private System.Windows.Threading.DispatcherTimer _timer = new System.Windows.Threading.DispatcherTimer();
        #endregion

        #region キーボードショートカット

        /// <summary>
        /// Static, so all instances share the command objects. Each window binds them to its own
        /// handlers and key gestures in AccesskeyBindings.
        /// </summary>
        private static RoutedCommand m_PlayRoutedCommand = new RoutedCommand();

        private static RoutedCommand m_MutingRoutedCommand = new RoutedCommand();

        private static RoutedCommand m_VolumeUpRoutedCommand = new RoutedCommand();

        private static RoutedCommand m_VolumeDownRoutedCommand = new RoutedCommand();

        #endregion

        /// <summary>
        /// 是否点击了书出按钮
        /// </summary>
        public bool IsExportMovie
        {
            get
            {
                return m_IsExportMovie;
            }
        }

        #region コンストラクター
        /// <summary>
        /// プレビュー画面の出力用コンストラクター
        /// </summary>
        public FullScreenMaskWindow(PreviewDlg win, Grid playGrid)
        {
            // Must run first: the resource lookups and every named element used below (btnRew,
            // btnSwitch, bottomPart) exist only after the XAML is loaded.
            InitializeComponent();

            m_MutingOnStyle = this.Resources["MutingOnStyle"] as Style;
            m_MutingOffStyle = this.Resources["MutingOffStyle"] as Style;
            m_PlayButtonStyle = this.Resources["playButtonStyle"] as Style;
            m_PauseButtonStyle = this.Resources["pauseButtonStyle"] as Style;

            // Button captions come from the global string loader by resource key.
            btnRew.Content = PbResource.StringLoader.GlobalStringLoader.GetString("M_PREV_CTRL_1");
            btnSlowRew.Content = PbResource.StringLoader.GlobalStringLoader.GetString("M_PREV_CTRL_2");
            btnSlowForward.Content = PbResource.StringLoader.GlobalStringLoader.GetString("M_PREV_CTRL_4");
            btnFF.Content = PbResource.StringLoader.GlobalStringLoader.GetString("M_PREV_CTRL_5");
            btnExit.Content = PbResource.StringLoader.GlobalStringLoader.GetString("M_FPREV1_02_STR_1");
            btnExportMovie.Content = PbResource.StringLoader.GlobalStringLoader.GetString("M_FPREV1_02_STR_2");
            // Must run before btnSwitch is set; otherwise the button gets the empty initial
            // strings.
            InitSwitchString();
            btnSwitch.Content = m_Switch3DString;
            btnSwitch.ToolTip = m_Switch3DTooltipString;

            // With a null dialog or grid, none of these run: no element move, storyboards, display
            // manager, shortcuts or player events are set up.
            if (win != null && playGrid != null)
            {
                m_OnwerWindow = win;
                m_PlayGrid = playGrid;

                // The order matters. The elements are moved first, the storyboards that target
                // bottomPart are built next, and only then does the display manager start raising
                // show and hide events that use them.
                InitLayoutElements();
                SetPlayControlAnimation();
                InitDisplayMgr();
                AccesskeyBindings();
                RegisterEvents();
            }

            // On 3D-capable projects the bottom panel stays hidden, and m_IsHidePlayPanel stops
            // the show and hide handlers from animating it.
            if (PbProjectMgr.IsCan3DPlayer)
            {
                this.bottomPart.Visibility = System.Windows.Visibility.Hidden;
                this.m_IsHidePlayPanel = true;
            }

            // Interval of 2 seconds (hours, minutes, seconds).
            m_EndCloseTimer.Interval = new TimeSpan(0, 0, END_EXIT_TIMER_INTERVAL);
            m_EndCloseTimer.Tick += new EventHandler(EndCloseTimerTick);

            // Deactivated is hooked only when the stereo helper needs the window kept active;
            // _timer then reactivates it.
            if (PbProjectMgr.IsCan3DPlayer && PbProjectMgr.Stereo3DPlayHelper.IsNeedAlwaysKeepActive)
            {
                this.Deactivated += new System.EventHandler(FullScreenMaskWindow_Deactivated);
            }

            // Reactivation retry period of 1 second; the timer is started from Loaded, from the
            // message fade completion and from Deactivated.
            _timer.Interval = new TimeSpan(0, 0, ACTIVE_WND_TIMER_INTERVAL);
            _timer.Tick += new EventHandler(_timer_Tick);

            // From here on, slider changes are forwarded to the owner's volume controller.
            m_isInit = true;
        }
        #endregion

        /// <summary>
        /// Paired with UnregisterEvents. Removal there uses new delegate instances, which works
        /// because delegates compare equal by target and method.
        /// </summary>
        private void RegisterEvents()
        {
            if (m_OnwerWindow != null)
            {
                m_OnwerWindow.GetPlayerArea.PreviewEnd += new PreviewEventHandler(PlayerPreviewEnd);
                m_OnwerWindow.GetPlayerArea.ButtonStatusChangeHidden += new EventHandler(PlayerButtonStatusChangeHidden);
            }
        }

        /// <summary>
        /// Stopping before starting restarts the interval, so each deactivation waits a full second
        /// before the first retry.
        /// </summary>
        void FullScreenMaskWindow_Deactivated(object sender, EventArgs e)
        {
            _timer.Stop();
            _timer.Start();
        }

        /// <summary>
        /// A one-shot handler: it stops and detaches itself, then sets the mode-changing flag so
        /// that the mouse and key close handlers do not also call Close.
        /// </summary>
        private void EndCloseTimerTick(object Sender, EventArgs e)
        {
            m_EndCloseTimer.Stop();
            m_EndCloseTimer.Tick -= new EventHandler(EndCloseTimerTick);
            PbProjectMgr.IsPreview2D3DModeChanging = true;
            this.Close();
        }

        #region タイムアウト
        /// <summary>
        /// Retries Activate on each tick until the window reports IsActive, then stops. Exceptions
        /// are logged so that a failed activation does not escape the dispatcher.
        /// </summary>
        void _timer_Tick(object sender, EventArgs e)
        {
            try
            {
                if (!IsActive)
                {
                    Activate();
                }

                if (IsActive)
                {
                    _timer.Stop();
                }
            }
            catch (Exception exp)
            {
                SimpleLog.LogError(exp.Message);
            }
        }
        #endregion

        /// <summary>
        /// 故事板完成卷动
        /// </summary>
        private void myStoryboard_Completed(object sender, EventArgs e)
        {
            // Shared by both storyboards, so either one completing marks both as finished. A hide
            // that was stopped by a show is counted as done when the show completes.
            m_isShowStoryCompleted = true;
            m_isHideStoryCompleted = true;
        }

        #region 3D关闭
		
		/// <summary>
		/// While 3D is playing and no switch is in progress, any mouse-up closes the window. The
		/// flag is set before Close so that re-entrant input does nothing, and Handled keeps the
		/// click away from the buttons.
		/// </summary>
		private void Window_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            if ((PbProjectMgr.IsCurrent3DPlay == true) && (false == PbProjectMgr.IsPreview2D3DModeChanging))
            {
                PbProjectMgr.IsPreview2D3DModeChanging = true;
                Close();

                e.Handled = true;
            }
        }
        
        /// <summary>
        /// Same close rule as mouse-up, applied to double clicks.
        /// </summary>
        private void Window_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if ((PbProjectMgr.IsCurrent3DPlay == true) && (false == PbProjectMgr.IsPreview2D3DModeChanging))
            {
                PbProjectMgr.IsPreview2D3DModeChanging = true;
                Close();

                e.Handled = true;
            }
        }
		
		/// <summary>
		/// In 3D mode any key closes the window; in 2D mode only Escape does, and only when no
		/// switch is in progress. For example, F6 in 2D falls through to the play shortcut, while
		/// F6 in 3D closes.
		/// </summary>
		private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (((PbProjectMgr.IsCurrent3DPlay == true) && (false == PbProjectMgr.IsPreview2D3DModeChanging))
                || ((PbProjectMgr.IsCurrent3DPlay == false)
                && (Key.Escape == e.Key)
                && (false == PbProjectMgr.IsPreview2D3DModeChanging)))
            {
                PbProjectMgr.IsPreview2D3DModeChanging = true;
                Close();

                e.Handled = true;
            }
            else
            {
                // While a switch is in progress in 3D, every key is swallowed so that the
                // shortcuts cannot act.
                if (PbProjectMgr.IsCurrent3DPlay == true)
                {
                    e.Handled = true;
                }
            }
        }
		#endregion
		
        /// <summary>
        /// 切换3D/2D预览模式
        /// </summary>
        private void Swich3D2DMode()
        {
            // Toggles based on the engine's current 3D state and updates the mode label and switch
            // caption to match the new mode.
            if (IsCurrent3DPlay)
            {
                Set3DDisplay(false);

                ChangePlayModeInfo(false);
            }
            else
            {
                Set3DDisplay(true);

                ChangePlayModeInfo(true);
            }
        }

        #region 控制区域出现/隐藏动画

        /// <summary>
        /// 全屏状态下，鼠标在全屏窗体内部移动就显示播放控制板
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ShowPlayControlArea(object sender, RoutedEventArgs e)
        {
            // Stops a running hide so that the two storyboards do not fight over Height, then
            // slides the panel up. The cursor is restored even when the panel is kept hidden.
            if (!m_IsHidePlayPanel)
            {
                if (!m_isHideStoryCompleted)
                {
                    m_HidePlayAreaStoryboard.Stop(this);
                }

                m_isShowStoryCompleted = false;
                m_ShowPlayAreaStoryboard.Begin(this,true);
                m_isPlayAreaShow = true;
            }

            this.Cursor = null;
        }

        /// <summary>
        /// 全屏状态下，鼠标离开一定时间就隐藏播放控制板
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HidePlayControlArea(object sender, RoutedEventArgs e)
        {
            // Mirror of ShowPlayControlArea: stops a running show, then slides the panel to 0. The
            // cursor is hidden in both cases.
            if (!m_IsHidePlayPanel)
            {
                if (!m_isShowStoryCompleted)
                {
                    m_ShowPlayAreaStoryboard.Stop(this);
                }
				
				m_isHideStoryCompleted = false;
				m_HidePlayAreaStoryboard.Begin(this,true);
                m_isPlayAreaShow = false;
            }

            this.Cursor = System.Windows.Input.Cursors.None;
			
        }
        #endregion
		

        #region 音量Slider/按钮部分
        #region 音量Slider部分
          /// <summary>
          /// Changes smaller than 2 are not forwarded. For example, 50 to 51 is ignored, while a
          /// shortcut step of 50 to 55 is applied. Raising the volume while muted also unmutes, but
          /// lowering it does not.
          /// </summary>
          private void m_VolumeSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
          // 旧绑定方法默认会执行一次Changed动作，如果在Newvalue中加该动作，会执行多次。
          if (!m_isInit) 
             return;
          // 控制值变化间隔，防抖动
          if (Math.Abs(e.NewValue - e.OldValue) < NUM_TWO)
             return;

          //将值赋给音量控制器的属性
          m_OriginalVolume.Value = volumeSlider.Value;

          //如果静音状态并且音量增大则将静默变为false。
          if ((true == m_IsMuting) && (e.NewValue > e.OldValue))
          {
             // Unmutes both the local flag and the owner's controller, then refreshes the mute
             // button style.
             m_IsMuting = false;
             m_OriginalVolume.IsMuted = false;
             ChangeVolumeStyle(m_IsMuting);  

          }

        }

        #endregion

        #region 音量静默/按钮设定
        /// <summary>
        /// 點聲音按鈕
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_VolumeButton_Click(object sender, RoutedEventArgs e)
        {
            //动画未停止则禁止按钮操作
            if (!m_isPlayAreaShow || !m_isShowStoryCompleted)
            {
                // Muting is ignored, by click or by F8/Ctrl+U, while the panel is hidden or still
                // sliding in.
                return;
            }

            // 变更静默状态
            m_IsMuting = !m_IsMuting;

            //改变原有音量的静音状态
            m_OriginalVolume.IsMuted = m_IsMuting;

            //改变音量显示
            ChangeVolumeStyle(m_IsMuting);
        }

        #endregion
        #endregion


        #region 播放器事件
        /// <summary>
        /// プレビュー終了
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PlayerPreviewEnd(object sender, PlayEventArgs e)
        {
            // end will be Paused status.
            m_IsPlayState = false;

            // A finished preview counts as paused, so the button switches back to the play style.
            ChangePlayButtonStyle(m_IsPlayState);

            //终了时表示出播放条件
            m_PbFullScreenDisplayMgr.ShowPlayControlArea();

            // In 3D mode the window closes itself 2 seconds after the preview ends, through
            // m_EndCloseTimer.
            if (PbProjectMgr.IsCurrent3DPlay)
            {
                m_EndCloseTimer.Start();
            }
        }

        /// <summary>
        /// 停止/...
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PlayerButtonStatusChangeHidden(object sender, EventArgs e)
        {
            // 标记按钮状态用
            m_IsPlayState = true;

            // The player area reports this change, and the button then shows the pause style.
            ChangePlayButtonStyle(m_IsPlayState);
        }
        #endregion
        #region 2D/3D

        /// <summary>
        /// 获取是否是3D预览状态
        /// 真   2D->3D预览状态转移
        /// 假   3D->2D预览状态转移
        /// </summary>
        public bool IsCurrent3DPlay
        {
            // A pass-through to the global PbProjectMgr flag, so this window and the rest of the
            // program read and write the same state.
            get
            {
                return PbProjectMgr.IsCurrent3DPlay;
            }
            set
            {
                PbProjectMgr.IsCurrent3DPlay = value;
            }
        }

        /// <summary>
        /// 2D/3D预览
        /// </summary>
        /// <param name="bIs3D"></param>
        private void Set3DDisplay(bool bIs3D)
        {
          // Does nothing when the engine is already in the requested mode; this makes the call
          // from Window_Closed harmless in 2D.
          if (bIs3D == IsCurrent3DPlay)
             return;

          // The current frame is captured before anything changes, so the 2D path can stock it.
          double dTargetFrame = m_OnwerWindow.Player.CurrentFrame;

          // 如果要切换到2D预览状态
          if (false == bIs3D)
          {
             // 如果切换需要关UI
             if (PbProjectMgr.Stereo3DPlayHelper.IsNeedCloseUI)
             {
                // When the switch needs the UI closed, the target frame and a paused status are
                // stocked for later. The player and timeline are paused, the 3D display settings
                // are restored, the owner dialog is minimized, and the asUpdateTemplate state is
                // raised.
                PbProjectMgr.PLAY_STATUS_STOCK.isSetTo2D = true;
                PbProjectMgr.PLAY_STATUS_STOCK.frame = dTargetFrame;
                PbProjectMgr.PLAY_STATUS_STOCK.ps = PlayStatus.Pause;
                m_OnwerWindow.Player.PlayStatus = PlayStatus.Pause;
                m_OnwerWindow.Player.TimelineStatus.PlayStatus = PlayStatus.Pause;

                PbProjectMgr.Stereo3DPlayHelper.RestoreDisplaySettingFor3DPlay();

                m_OnwerWindow.WindowState = System.Windows.WindowState.Minimized;

                StateManager.SetState(AppState.asUpdateTemplate, true, true);
             }
             // 如果不需要关UI
             else
             {
                // Otherwise the engine switches directly, with no window handle.
                PbProjectMgr.ChangePreview2D3DMode(false, IntPtr.Zero);
             }
          }
          // 设置到3D状态
          else
          {
             // Entering 3D passes this window's native handle to the engine.
             PbProjectMgr.ChangePreview2D3DMode(true, WindowHandleGetter.GetWindowHandle(this));
          }
        }
        #endregion

        #region 窗口事件
        /// <summary>
        /// フルスクリーンウィンドウのロードイベント
        /// </summary>
        /// <param name="sender">事件註冊對象</param>
        /// <param name="e">事件數據</param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
          // The current IME state is saved and IME is switched off for the lifetime of the window;
          // Unloaded puts the saved state back.
          _inputMethodState = InputMethod.Current.ImeState;
          InputMethod.Current.ImeState = InputMethodState.Off;

          // A static event: it is unsubscribed in Unloaded, and without that it would keep this
          // window referenced after closing.
          PbFullScreenDisplayMgr.SeefrontFaceDetectDelegate += OnSeefrontFaceDetect;

          //转移焦点
          this.btnExportMovie.Focus();

          // The 3D path is taken only when the project can play 3D and the device is ready;
          // otherwise the mode-changing flag is simply cleared.
          if( PbProjectMgr.IsCan3DPlayer 
             && PbProjectMgr.Is3DDeviceReadyForUse )
          {
             // Shown at most once: the first time, playback is paused if it is playing or
             // fast-forwarding. The message is shown for 1500 ms and fades over 0.5 s, and the
             // fade's Completed handler then switches to 3D.
             if(PbProjectMgr.Show3DExitInfo &&
                !PbProjectMgr.IsShowed3DExitInfo)
             {
                 if(m_OnwerWindow.Player.PlayStatus==PlayStatus.Play ||
                  m_OnwerWindow.Player.PlayStatus==PlayStatus.Forward)
                {
                   m_OnwerWindow.Player.PausePreview();
                   m_IsPlayState = false;
                   ChangePlayButtonStyle(false);
                }

                PbProjectMgr.IsShowed3DExitInfo = true;
                
                // Reuses a timer that is still present; a timer that has already ticked was set to
                // null and is created again here.
                if ( m_ExitInfoTimer == null )
                {
                   m_ExitInfoTimer = new System.Windows.Forms.Timer();
                   m_ExitInfoTimer.Interval = EXIT_INFO_INTERVAL_TIME;     
                   m_ExitInfoTimer.Tick += new EventHandler(this.m_ExitInfoTimer_Tick);
                }

                InitMessageFadeoutAnimation();

                ShowFullScreenPreviewMessage(FullScreenPreviewMessageType.Preview3DExitInfo);

                m_ExitInfoTimer.Start();
             }
             else 
             {
             // Without the exit message, the switch to 3D happens immediately, provided the engine
             // is not already in 3D.
             if( !IsCurrent3DPlay == true )
             {
                try
                {
                  // Only after a successful switch is the flag cleared, which enables the mouse
                  // and key close rules, and the reactivation timer started.
                  PbProjectMgr.ChangePreview2D3DMode(true,WindowHandleGetter.GetWindowHandle(this));
                  m_IsPlayState = true;
                  this.ChangePlayButtonStyle(true);
				  
                  //转移焦点
                  this.Focus();
				  
                  PbProjectMgr.IsPreview2D3DModeChanging = false;

                  _timer.Start();
                }
                catch (Qualeno.EngineFacade.FacadeException ex)
                {
                  //设定了视频设置里的“视频输出是否复制到远程显示器上”的情况下
                  if(Qualeno.EngineFacade.ErrorId.CanNot3DPlayerWhenOPMMode == ex.ErrorID)
                  {
                     // In the OPM case the window closes and an error is shown. Other
                     // FacadeException IDs are caught and leave the flag as it was.
                     PbProjectMgr.IsPreview2D3DModeChanging = true;
                     Close();

                     PbCore.ErrorCase.ShowErrorMessage(Qualeno.EngineFacade.ErrorId.CanNot3DPlayerWhenOPMMode);
                  }
                }
             }
            }
          }
          else
          {
             // Clearing the flag lets Escape close the window in 2D mode.
             PbProjectMgr.IsPreview2D3DModeChanging = false;
          }

        }

        /// <summary>
        /// A one-shot handler: it stops, detaches and drops the timer, then starts the message
        /// fade.
        /// </summary>
        void m_ExitInfoTimer_Tick(object sender, EventArgs e)
        {
              m_ExitInfoTimer.Stop();

              m_ExitInfoTimer.Tick -= new EventHandler(this.m_ExitInfoTimer_Tick);

              m_ExitInfoTimer = null;

              this.m_HideMessageAreaStoryboard.Begin(this, true);
        }


        /// <summary>
        /// FillBehavior.Stop returns the opacity to its base value after the fade. The Completed
        /// handler therefore hides the grid so that it does not reappear at full opacity.
        /// </summary>
        private void InitMessageFadeoutAnimation()
        {
             DoubleAnimation opacity = new DoubleAnimation();
             opacity.From = 1;
             opacity.To = 0;
             opacity.Duration = new Duration(TimeSpan.FromSeconds(ANIMATION_FADEOUT_TIME));
             opacity.FillBehavior = FillBehavior.Stop;
             opacity.AutoReverse = false;
             Storyboard.SetTargetName(opacity, this.gridMessageArea.Name);
             Storyboard.SetTargetProperty(opacity, new PropertyPath(OpacityProperty));
             
             m_HideMessageAreaStoryboard = new Storyboard();
             m_HideMessageAreaStoryboard.Children.Add(opacity);
             m_HideMessageAreaStoryboard.Completed += m_HideMessageAreaStoryboard_Completed; 
        }

        void m_HideMessageAreaStoryboard_Completed(object sender, EventArgs e)
        {
            // Repeats the immediate-switch logic from Loaded once the message is gone, including
            // the OPM error handling, but only if the engine is still in 2D.
            this.HideFullScreenPreviewMessage();

                // 如果是最初全屏的话
                if (!this.IsCurrent3DPlay && PbProjectMgr.IsCan3DPlayer
                    && PbProjectMgr.Is3DDeviceReadyForUse)
                {
                    try
                    {
                        PbProjectMgr.ChangePreview2D3DMode(true, WindowHandleGetter.GetWindowHandle(this));
                        m_IsPlayState = true;
                        this.ChangePlayButtonStyle(true);

                        //转移焦点
                        this.Focus();

                        PbProjectMgr.IsPreview2D3DModeChanging = false;

                        _timer.Start();
                    }
                    catch (Qualeno.EngineFacade.FacadeException ex)
                    {
                        //设定了视频设置里的“视频输出是否复制到远程显示器上”的情况下
                        if (Qualeno.EngineFacade.ErrorId.CanNot3DPlayerWhenOPMMode == ex.ErrorID)
                        {
                            PbProjectMgr.IsPreview2D3DModeChanging = true;
                            Close();

                            PbCore.ErrorCase.ShowErrorMessage(Qualeno.EngineFacade.ErrorId.CanNot3DPlayerWhenOPMMode);
                        }
                    }
                }
        }


        /// <summary>
        /// 全屏窗体的Unload消息响应。
        /// </summary>
        /// <param name="sender">事件註冊對象</param>
        /// <param name="e">事件數據</param>
        private void Window_Unloaded(object sender, RoutedEventArgs e)
        {
            // The flag is set first so that any input arriving during teardown cannot call Close
            // again.
            PbProjectMgr.IsPreview2D3DModeChanging = true;

            PbFullScreenDisplayMgr.SeefrontFaceDetectDelegate -= OnSeefrontFaceDetect;

            InputMethod.Current.ImeState = _inputMethodState;

            if (m_PlayGrid != null)
            {
                // Clearing the Height animation releases its held value, so the play grid goes
                // back to its own height.
                m_PlayGrid.BeginAnimation(FrameworkElement.HeightProperty, null);
            }

            // Clears any opacity animation still holding gridMessageArea's value.
            this.gridMessageArea.BeginAnimation(OpacityProperty, null);
            
            if (null != m_PlayGrid)
            {
                this.rootGrid.Children.Remove(m_PlayGrid);
            }

            // The display manager is released before the events are unhooked, so no further show
            // or hide callbacks reach a closing window.
            ReleaseDisplayMgr();

            UnregisterEvents();

            // Every timer is stopped and its handler detached so that no tick runs after unload.
            m_EndCloseTimer.Stop();
            m_EndCloseTimer.Tick -= new EventHandler(EndCloseTimerTick);

            _timer.Stop();
            _timer.Tick -= new EventHandler(_timer_Tick);

            if (m_ExitInfoTimer != null)
            {
                m_ExitInfoTimer.Stop();
                m_ExitInfoTimer.Tick -= new EventHandler(this.m_ExitInfoTimer_Tick);
                m_ExitInfoTimer.Dispose();
                m_ExitInfoTimer = null;
            }

            // This removal checks a narrower condition than the subscription did. Removing a
            // handler that was never added is a no-op in C#.
            if (PbProjectMgr.Stereo3DPlayHelper.IsNeedAlwaysKeepActive)
            {
                this.Deactivated -= new System.EventHandler(FullScreenMaskWindow_Deactivated);
            }
        }

        private void UnregisterEvents()
        {
        	if (m_OnwerWindow != null)
            {
                // Detaches from the same two player area events that RegisterEvents hooked.
                m_OnwerWindow.GetPlayerArea.PreviewEnd -= new PreviewEventHandler(PlayerPreviewEnd);
                m_OnwerWindow.GetPlayerArea.ButtonStatusChangeHidden -= new EventHandler(PlayerButtonStatusChangeHidden);
            }
        }

        /// <summary>
        /// OnCloseing事件。
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosing(CancelEventArgs e)
        {
            // Adds nothing beyond the base closing behaviour.
            base.OnClosing(e);
        }

        /// <summary>
        /// フルスクリーンウィンドウのCloseイベント
        /// </summary>
        /// <param name="sender">事件註冊對象</param>
        /// <param name="e">事件數據</param>
        private void Window_Closed(object sender, EventArgs e)
        {
            //释放布局相关的资源。
            ReleaseLayoutElements();
            // ReleaseLayoutElements gives the borrowed controls back first. The cursor hidden by
            // HidePlayControlArea is then restored, and the stock is marked as no longer full
            // screen.
            this.Cursor = null;

            PbProjectMgr.PLAY_STATUS_STOCK.isFullScreen = false;

            // Returns the engine to 2D when it is still in 3D; otherwise this does nothing.
            Set3DDisplay(false);
        }

        #endregion

        #region 音量机能 关键字

        #region Up
        private void OnVolumeUp(object sender, RoutedEventArgs e)
        {
            //动画未停止则禁止按钮操作
            if (!m_isPlayAreaShow || !m_isShowStoryCompleted)
            {
                return;
            }

            // Steps by 5 and clamps at 100. For example, 97 + 5 = 102 exceeds 100, so the slider
            // is set to 100; the ValueChanged handler then sees a change of 3 and forwards it.
            if ((volumeSlider.Value + VOLUME_SMALL_CHANGE) > VOLUME_MAX_VALUE)
            {
                volumeSlider.Value = VOLUME_MAX_VALUE;
            }
            else
            {
                volumeSlider.Value += VOLUME_SMALL_CHANGE;  
            }
        }

        #endregion

        #region Down

        private void OnVolumeDown(object sender, RoutedEventArgs e)
        {
            //动画未停止则禁止按钮操作
            if (!m_isPlayAreaShow || !m_isShowStoryCompleted)
            {
                return;
            }
            // Steps down by 5 and clamps at 0. For example, 3 - 5 = -2 falls below 0, so the
            // slider is set to 0, a change of 3 that the handler forwards.
            if ((volumeSlider.Value - VOLUME_SMALL_CHANGE) < VOLUME_MIN_VALUE)
            {
                volumeSlider.Value = VOLUME_MIN_VALUE;
            }
            else
            {
                volumeSlider.Value -= VOLUME_SMALL_CHANGE;
            }
        }

        #endregion

        #region ...
        /// <summary>
        /// 2D/3D切换
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSwitch_Click(object sender, RoutedEventArgs e)
        {
        	// Unlike the other buttons, switching is not blocked while the panel is hidden or
        	// animating.
        	Swich3D2DMode();
        }

        /// <summary>
        /// 播放/停止
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPlay_Click(object sender, RoutedEventArgs e)
        {
            //动画未停止则禁止按钮操作
            if (!m_isPlayAreaShow || !m_isShowStoryCompleted)
            {
                return;
            }

            // Toggles between PausePreview and PlayPreview on the owner dialog and flips the
            // button style to match.
            if (m_IsPlayState)
            {
                m_IsPlayState = false;
                m_OnwerWindow.PausePreview();
            }
            else
            {
                m_IsPlayState = true;
                m_OnwerWindow.PlayPreview();
            }

            // 切换按钮Style
            ChangePlayButtonStyle(m_IsPlayState);
        }

        /// <summary>
        /// 后退
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRew_Click(object sender, RoutedEventArgs e)
        {
            // Each seek button leaves playback treated as paused, so the button switches back to
            // the play style.
            m_OnwerWindow.BackwardPreview();

            // 终止后退时，设置为暂停
            m_IsPlayState = false;
            ChangePlayButtonStyle(m_IsPlayState);
        }

        /// <summary>
        /// 快进
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnFF_Click(object sender, RoutedEventArgs e)
        {
            m_OnwerWindow.ForwardPreview();

            // 终止快进时，设置为暂停
            m_IsPlayState = false;
            ChangePlayButtonStyle(m_IsPlayState);
        }

        /// <summary>
        /// 慢退
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSlowRew_Click(object sender, RoutedEventArgs e)
        {
            m_OnwerWindow.BWSlowPreview();

            // 终止慢退时，设置为暂停
            m_IsPlayState = false;
            ChangePlayButtonStyle(m_IsPlayState);
        }

        /// <summary>
        /// 慢进
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSlowForward_Click(object sender, RoutedEventArgs e)
        {
            m_OnwerWindow.FDSlowPreview();

            // 终止慢进时，设置为暂停
            m_IsPlayState = false;
            ChangePlayButtonStyle(m_IsPlayState);
        }
        #endregion

        #endregion

        #region 进度条/滚动条

        #region MouseEvent
        /// <summary>
        /// Pauses the manager's mouse monitoring while the pointer is over the panel, so the panel
        /// is not hidden under it.
        /// </summary>
        private void bottomPart_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (m_PbFullScreenDisplayMgr != null)
            {
                //Stop monitoring the mouse.
                m_PbFullScreenDisplayMgr.Stop();
            }
        }

        /// <summary>
        /// Resumes monitoring once the pointer leaves the panel.
        /// </summary>
        private void bottomPart_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (m_PbFullScreenDisplayMgr != null)
            {
                //Restart the monitoring thread.
                m_PbFullScreenDisplayMgr.Start();
            }
        }
        #endregion

        #endregion
		
        #region 按钮控制

        #region btnExportMovie_Click
        /// <summary>
        /// 书出时点击按钮的响应
        /// </summary>
        /// <param name="sender">事件註冊對象</param>
        /// <param name="e">事件數據</param>
        private void m_btnExportMovie_Click(object sender, RoutedEventArgs e)
        {
            // The flag is set before Close so that the caller can tell export apart from a plain
            // exit.
            m_IsExportMovie = true;
            Close();
        }
        #endregion

        #region btnExitFullScreen_Click
        /// <summary>
        /// 退出全屏状态的响应
        /// </summary>
        /// <param name="sender">事件註冊對象</param>
        /// <param name="e">事件數據</param>
        private void m_btnExitFullScreen_Click(object sender, RoutedEventArgs e)
        {
            // Leaving full screen is a plain Close; teardown happens in Unloaded and Closed.
            Close();
        }
        #endregion
  		#endregion
        #region 窗口动画部分

        /// <summary>
        /// 主播放控制面板窗体动画
        /// </summary>
        private void SetPlayControlAnimation()
        {
            // The show animation goes from 0 to 96 over 0.5 s with full deceleration. It targets
            // bottomPart by name, so it has to be begun with this window as the containing element
            // in order to resolve that name.
            DoubleAnimation showPlayControlAnimation = new DoubleAnimation();
            showPlayControlAnimation.From = 0;
            showPlayControlAnimation.To = BOTTOM_ROW_HEIGHT;
            showPlayControlAnimation.Duration = new Duration(TimeSpan.FromSeconds(ANIMATION_TIME_ONE));
            showPlayControlAnimation.DecelerationRatio = 1;
            showPlayControlAnimation.AutoReverse = false; 
            Storyboard.SetTargetName(showPlayControlAnimation, this.bottomPart.Name);
            Storyboard.SetTargetProperty(showPlayControlAnimation, new PropertyPath(HeightProperty)); 

            this.m_ShowPlayAreaStoryboard = new Storyboard();
            this.m_ShowPlayAreaStoryboard.Children.Add(showPlayControlAnimation);
            this.m_ShowPlayAreaStoryboard.Completed += new EventHandler(myStoryboard_Completed);   

            // The hide animation mirrors the show animation, from 96 to 0; both storyboards share
            // one Completed handler.
            DoubleAnimation hidePlayControlAnimation = new DoubleAnimation();
            hidePlayControlAnimation.From =  BOTTOM_ROW_HEIGHT;
            hidePlayControlAnimation.To = 0;
            hidePlayControlAnimation.Duration = new Duration(TimeSpan.FromSeconds(ANIMATION_TIME_ONE));
            hidePlayControlAnimation.DecelerationRatio = 1;
            hidePlayControlAnimation.AutoReverse = false; 
            Storyboard.SetTargetName(hidePlayControlAnimation, this.bottomPart.Name);
            Storyboard.SetTargetProperty(hidePlayControlAnimation, new PropertyPath(HeightProperty)); 

            this.m_HidePlayAreaStoryboard = new Storyboard();
            this.m_HidePlayAreaStoryboard.Children.Add(hidePlayControlAnimation);
            this.m_HidePlayAreaStoryboard.Completed += new EventHandler(myStoryboard_Completed);   
        }
        #endregion
        #region 初始化部分
        private void AccesskeyBindings()
        {
        	// Binds F6/Ctrl+P to play, F8/Ctrl+U to mute, F10/Ctrl+Up to volume up and
        	// F9/Ctrl+Down to volume down. The handlers receive the command arguments as
        	// RoutedEventArgs.
        	this.CommandBindings.Add(new CommandBinding(
                                    m_PlayRoutedCommand,
                                    btnPlay_Click));
            this.InputBindings.Add(new InputBinding(m_PlayRoutedCommand, 
                                                    new KeyGesture(Key.F6)));
            this.InputBindings.Add(new InputBinding(m_PlayRoutedCommand, 
                                                    new KeyGesture(Key.P, ModifierKeys.Control)));

            this.CommandBindings.Add(new CommandBinding(
                                    m_MutingRoutedCommand,
                                    m_VolumeButton_Click));
            this.InputBindings.Add(new InputBinding(m_MutingRoutedCommand,
                                                     new KeyGesture(Key.F8)));
            this.InputBindings.Add(new InputBinding(m_MutingRoutedCommand, 
                                                    new KeyGesture(Key.U, ModifierKeys.Control)));

            this.CommandBindings.Add(new CommandBinding(
                                    m_VolumeUpRoutedCommand,
                                    OnVolumeUp));
            this.InputBindings.Add(new InputBinding(m_VolumeUpRoutedCommand, new KeyGesture(Key.F10)));
            this.InputBindings.Add(new InputBinding(m_VolumeUpRoutedCommand, 
                                                    new KeyGesture(Key.Up, ModifierKeys.Control)));

            this.CommandBindings.Add(new CommandBinding(
                                    m_VolumeDownRoutedCommand,
                                    OnVolumeDown));
            this.InputBindings.Add(new InputBinding(m_VolumeDownRoutedCommand, new KeyGesture(Key.F9)));
            this.InputBindings.Add(new InputBinding(m_VolumeDownRoutedCommand, new KeyGesture(Key.Down, ModifierKeys.Control)));
        }

        /// <summary>
        /// 显示全屏窗体的预览消息。
        /// </summary>
        /// <param name="type">全屏窗体的预览消息类型。</param>
        private void ShowFullScreenPreviewMessage(FullScreenPreviewMessageType type)
        {
            // Each message type makes the grid visible and hides the other text. Any other value
            // leaves everything as it is.
            switch (type)
            {
                case FullScreenPreviewMessageType.LocationErrorInfo:
                    this.gridMessageArea.Visibility = Visibility.Visible;
                    this.tbLocationErrorInfo.Visibility = Visibility.Visible;
                    this.tbPreview3DExitInfo.Visibility = Visibility.Hidden;
                    break;
                case FullScreenPreviewMessageType.Preview3DExitInfo:
                    this.gridMessageArea.Visibility = Visibility.Visible;
                    this.tbPreview3DExitInfo.Visibility = Visibility.Visible;
                    this.tbLocationErrorInfo.Visibility = Visibility.Hidden;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 隐藏全屏窗体的预览消息。
        /// </summary>
        private void HideFullScreenPreviewMessage()
        {
            // Hides the grid and both texts, so that the next Show call starts from a clean state.
            this.gridMessageArea.Visibility = Visibility.Hidden;

            this.tbLocationErrorInfo.Visibility = Visibility.Hidden;
            this.tbPreview3DExitInfo.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// 初始化全屏显示管理器。
        /// </summary>
        private void InitDisplayMgr()
        {
            // The manager receives this window, and its ShowPlayArea and HidePlayArea events drive
            // the panel animations.
            m_PbFullScreenDisplayMgr = new PbFullScreenDisplayMgr(this);
            m_PbFullScreenDisplayMgr.ShowPlayArea += ShowPlayControlArea;
            m_PbFullScreenDisplayMgr.HidePlayArea += HidePlayControlArea;
        }

        /// <summary>
        /// 释放全屏显示管理器
        /// </summary>
        private void ReleaseDisplayMgr()
        {
            // The manager releases its resources before its handlers are removed. Setting it to
            // null makes later mouse handlers skip it.
            if (m_PbFullScreenDisplayMgr != null)
            {
                m_PbFullScreenDisplayMgr.ReleaseResource();

                m_PbFullScreenDisplayMgr.ShowPlayArea -= this.ShowPlayControlArea;
                m_PbFullScreenDisplayMgr.HidePlayArea -= this.HidePlayControlArea;
                m_PbFullScreenDisplayMgr = null;
            }
        }

        /// <summary>
        /// 初始化公用窗体元素部分
        /// </summary>
        private void InitLayoutElements()
        {
            // Without a play grid nothing is moved. The seek bar style and volume setup below are
            // skipped as well.
            if (m_PlayGrid == null)
            {
                return;
            }

            // Both elements are looked up by name. They are moved only when both exist, going into
            // rows 0 and 1 of bottomPart, the reverse of ReleaseLayoutElements.
            m_TimeLineSeekBar = PbVisualTreeHelp.FindChildElementByName(m_PlayGrid, "TimeLineSeekBarBorder") as Border;
            m_PlayState = PbVisualTreeHelp.FindChildElementByName(m_PlayGrid, "gPlayState") as Grid;
            if ((m_TimeLineSeekBar != null) && (m_PlayState != null))
            {
                // 移除进度条和播放控制面板
                m_PlayGrid.Children.Remove(m_PlayState);
                m_PlayGrid.Children.Remove(m_TimeLineSeekBar);

                Grid.SetRow(m_PlayState, 0);
                Grid.SetRow(m_TimeLineSeekBar, 1);

                // 添加播放控制面板
                this.bottomPart.Children.Add(m_PlayState);
                this.bottomPart.Children.Add(m_TimeLineSeekBar);
            }
            // 调整各部件尺寸
            m_OnwerWindow.GetPlayerArea.GetTimelinePlaySeekBar.ChangeSeekBarStyle(SeekBarStyle.FullScreen);


            // The slider, mute flag and mute style are copied from the owner's controller.
            // m_isInit is still false at this point, so the slider handler does not write the
            // value back.
            if (m_OnwerWindow.GetPlayCtrlArea != null)
            {
                m_OriginalVolume = PbVisualTreeHelp.FindChildElementByName(m_OnwerWindow.GetPlayCtrlArea, "volume") as VolumeController;
                if (m_OriginalVolume != null)
                {
                    //尽可能快的值赋给全屏音量条
                    this.volumeSlider.Value = m_OriginalVolume.Value;

                    //获取音量静默状态
                    m_IsMuting = m_OriginalVolume.IsMuted;

                    //根据音量状态显示图标样式
                    ChangeVolumeStyle(m_IsMuting);
                }
            }

            // The button style reflects the player area's status at the moment the window opens.
            InitPlayButtonStyle();
        }
        private void InitSwitchString()
        {
            // The six strings used for the switch button, its tooltip and the mode label are all
            // loaded here by resource key.
            m_Switch2DString = (string)PbResource.StringLoader.GlobalStringLoader.GetString("M_FPREV1_02_STR_4");
            m_Switch2DTooltipString = (string)PbResource.StringLoader.GlobalStringLoader.GetString("M_FPREV1_02_TIP_11_1");
            m_Switch3DString = (string)PbResource.StringLoader.GlobalStringLoader.GetString("M_FPREV1_02_STR_5");
            m_Switch3DTooltipString = (string)PbResource.StringLoader.GlobalStringLoader.GetString("M_FPREV1_02_TIP_11_2");
            m_Preview2DString = (string)PbResource.StringLoader.GlobalStringLoader.GetString("M_FPREV1_02_STR_3_1");
            m_Preview3DString = (string)PbResource.StringLoader.GlobalStringLoader.GetString("M_FPREV1_02_STR_3_2");
        }

        /// <summary>
        /// 画面最初显示时的按钮设定
        /// </summary>
        private void InitPlayButtonStyle()
        {
            // Only Play counts as playing here. Loaded treats Play and Forward alike when it
            // pauses before the exit message.
            switch (m_OnwerWindow.GetPlayerArea.PlayStatus)
            {
                case PlayStatus.Play:
                    m_IsPlayState =true; 
                    ChangePlayButtonStyle(m_IsPlayState);
                    break;
                default:
                    m_IsPlayState = false;
                    ChangePlayButtonStyle(m_IsPlayState);
                    break;
            }
        }

        /// <summary>
        /// 设定完音量状态后刷新音量显示
        /// </summary>
        /// <param name="isMuted"></param>
        private void ChangeVolumeStyle(bool isMuted)
        {
            // Muted shows the "off" style, and unmuted shows the "on" style.
            if (isMuted)
            {
                //无音量
                this.btnMuting.Style = m_MutingOffStyle;
                this.btnMuting.ToolTip = PbResource.StringLoader.GlobalStringLoader.GetString("M_FPREV1_02_TIP_9_2");

            }
            else
            {
                //有音量
                this.btnMuting.Style = m_MutingOnStyle;
                this.btnMuting.ToolTip = PbResource.StringLoader.GlobalStringLoader.GetString("M_FPREV1_02_TIP_9_1");
            }
            // The button content mirrors the tooltip text.
            this.btnMuting.Content = this.btnMuting.ToolTip;
        }

        /// <summary>
        /// 画面最初显示时的播放模式信息文字显示设定
        /// </summary>
        private void ChangePlayModeInfo(bool isCurrent3DPlay)
        {
            // Returns without changing the switch button when no mode label is set.
            if (this.m_tbPlayMode == null)
            {
                return;
            }

            if (isCurrent3DPlay)
            {
                this.m_tbPlayMode.Text = m_Preview3DString;

                this.btnSwitch.Content = m_Switch2DString;
                this.btnSwitch.ToolTip = m_Switch2DTooltipString;
            }
            else
            {
                this.m_tbPlayMode.Text = m_Preview2DString;

                this.btnSwitch.Content = m_Switch3DString;
                this.btnSwitch.ToolTip = m_Switch3DTooltipString;
            }
        }

        /// <summary>
        /// 释放布局使用的资源。
        /// </summary>
        private void ReleaseLayoutElements()
        {
            // The panel is forced back to shown before the borrowed controls leave. Running
            // storyboards then jump to their fill values: 96 for show and 0 for hide.
            if (!this.m_isPlayAreaShow)
            {
                this.ShowPlayControlArea(null, null);
            }

            if (!m_isShowStoryCompleted)
            {
                m_ShowPlayAreaStoryboard.SkipToFill(this);
            }
            if (!m_isHideStoryCompleted)
            {
                m_HidePlayAreaStoryboard.SkipToFill(this);
            }

            // Without a play grid there is nothing to return; the state reset above still applies.
            if (this.m_PlayGrid == null)
            {
                return;
            }

            // The reverse of InitLayoutElements: the elements leave bottomPart and go back into
            // the owner's play grid in rows 0 and 1.
            if ((m_TimeLineSeekBar != null) && (m_PlayState != null))
            {
                // 移除进度条和播放控制面板
                bottomPart.Children.Remove(m_PlayState);
                bottomPart.Children.Remove(m_TimeLineSeekBar);

                Grid.SetRow(m_PlayState, 0);
                Grid.SetRow(m_TimeLineSeekBar, 1);

                // 添加播放控制面板
                this.m_PlayGrid.Children.Add(m_PlayState);
                this.m_PlayGrid.Children.Add(m_TimeLineSeekBar);
            }
            // The label is reset to black and hidden before its reference is dropped.
            if (m_tbPlayMode != null)
            {
                m_tbPlayMode.Foreground = Brushes.Black;
                this.m_tbPlayMode.Visibility = Visibility.Hidden;
                m_tbPlayMode = null;
            }
            // 调整进度条和滑竿尺寸
            m_OnwerWindow.GetPlayerArea.GetTimelinePlaySeekBar.ChangeSeekBarStyle(SeekBarStyle.Normal);

            // References are dropped so that no handler touches the owner's controls after close.
            m_OriginalVolume = null;
            m_PlayState = null;
            m_TimeLineSeekBar = null;            
        }

        /// <summary>
        /// 播放/停止 按鈕的切換
        /// </summary>
        private void ChangePlayButtonStyle(bool isPlayState)
        {
            // Playing shows the pause style with its tooltip, and paused shows the play style; the
            // content mirrors the tooltip.
            if (isPlayState)
            {
                this.btnPlay.Style = m_PauseButtonStyle;
                this.btnPlay.ToolTip = PbResource.StringLoader.GlobalStringLoader.GetString("PB_CTRL_TIP_1_2");
            }
            else
            {
                this.btnPlay.Style = m_PlayButtonStyle;
                this.btnPlay.ToolTip = PbResource.StringLoader.GlobalStringLoader.GetString("PB_CTRL_TIP_1_1");
            }
            this.btnPlay.Content = this.btnPlay.ToolTip;
        }

        /// <summary>
        /// 脸部检测事件的处理方法。
        /// </summary>
        /// <param name="sender">事件发送对象。</param>
        /// <param name="isFaceValid">脸部位置是否OK。</param>
        private void OnSeefrontFaceDetect(object sender, bool isFaceValid)
        {
            // 如果不在UI线程上
            if (false == this.Dispatcher.CheckAccess())
            {
                // 通过ｂｅｇｉｎｉｎｖｏｋｅ让其在UI线程上执行
                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal,
                                            new PbFullScreenDisplayMgr.SeefrontFaceDetectHandler(OnSeefrontFaceDetect),
                                            sender, isFaceValid);

                // Calls from other threads are queued to the UI thread, where CheckAccess passes
                // and the body runs.
                return;
            }

            // An invalid face position shows the location error message, and a valid one hides all
            // messages.
            if (isFaceValid == false)
            {
                //显示提示文字
                ShowFullScreenPreviewMessage(FullScreenPreviewMessageType.LocationErrorInfo);
            }
            else
            {
                //隐藏提示文字
                HideFullScreenPreviewMessage();
            }
        }
		#endregion
    }

}
