/*
 * Hosts either the template view or the background-music view in containerGrid and swaps between
 * them as the application state changes. OnStateChanged creates each view on demand, moves the
 * help-shortcut flag to the view being shown and replaces the grid's content. A close request is
 * intercepted in OnClosing: the first one is cancelled, and a 10 ms dispatcher timer then lets the
 * state manager move to preview or close. Window_Loaded registers power, port-state and wait hooks
 * and turns off the screen saver and sleep; Window_Unloaded, Window_Closed and OnClosed undo these
 * and uninitialize both views. The window also serves as a message-box owner and as the
 * power-limit target whose Play and Stop act on the view that matches the current state.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Controls;
using System.IO;

using Briradex.QualeNo.Area;
using Briradex.QualeNo.State;
using Briradex.QualeNo.Util;
using Briradex.QualeNo.View.TemplateView;
using Briradex.QualeNo.View.BackgroundMusicView;

using PbCore;
using PbControls;
using PbResource;
using PbApplication;
using PbServiceCore;

using System.Runtime.InteropServices;

namespace Briradex.QualeNo.Dialog.TemplateAndBGM
{
    /// <summary>
    /// TemplateAndBGMDlg.xaml .<br />
    /// Ŀѡ񼰱ֵĴΪڡ
    /// </summary>
    public partial class TemplateAndBGMDlg : Window, IMessageBoxParent, System.Windows.Forms.IWin32Window, IPowerLimit
    {
        #region

        private const short OPER_SUCCEED = 0;
        private const double DEFAULT_VOLUME_VALUE = 0.5;

        /// <summary>
        /// Key under which Window_Loaded registers the window with WndWaitHook; OnClosed must
        /// unregister with the same value.
        /// </summary>
        private const string TMP_KEY = "M_TMP_KEY";

        /// <summary>
        /// bgmView
        /// </summary>
        private BgmView bgmView;

        /// <summary>
        /// templateView
        /// </summary>
        private TemplateView templateView;

        /// <summary>
        /// Set true in the constructor and cleared only when a status-query error closes the
        /// window.
        /// </summary>
        private bool m_IsExecuteClosing;

        /// <summary>
        /// Holds the answer the commander's closing handler gave during a session end.
        /// </summary>
        private MessageBoxResult m_MessageBoxResult;

        /// <summary>
        /// Ƿִٳцߦ濽СǷӱִ
        /// </summary>
        private bool isCloseBySelf = false;

        /// <summary>
        /// ִʼڹرʱ䵰ʱ/ rev 12318
        /// </summary>
        private System.Windows.Threading.DispatcherTimer m_timer = null;

        #endregion

        #region  

        /// <summary>
        /// ȡþ
        /// </summary>
        public TemplateAndBGMDlg()
        {
            WindowConfigure.RegisteConfigure(this, new TemplateWindowConfigureObject());
            PositonItemContainer.Register(this, ItemLifetime.Infinite);

            InitializeComponent();
            // Both subscriptions are removed in OnClosed; the static StateChange event would
            // otherwise keep this window reachable and keep calling OnStateChanged after close.
            StateManager.StateChange += new EventHandler<StateChangeEventArgs>(OnStateChanged);
            AppManager.CurrentApp.Commander.BeforeMakeTimeline += new EventHandler(OnBeforeMakeTimeline);

            m_IsExecuteClosing = true;
        }

        private void OnBeforeMakeTimeline(object sender, EventArgs e)
        {
        }

        #endregion

        #region ʾ/ر  (State)ʱ


        /// <summary>
        ///  (State)ʱ(Closed)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnStateChanged(object sender, StateChangeEventArgs e)
        {
            // Both the select and the update state show the music view; bgmView is created only
            // once and kept across switches, so its contents survive a trip to the template view
            // and back.
            if ((AppState.asSelectBGM == StateManager.CurrentState) || (AppState.asUpdateBGM == StateManager.CurrentState))
            {
                //bgmViewʼ
                if (null == bgmView)
                {
                    bgmView = new BgmView();
                }
                else
                {
                    // Going back from update to select turns an existing view's OK/Cancel layout
                    // into a Next/Back layout with localized captions; a new view keeps the layout
                    // it was built with.
                    if (AppState.asUpdateBGM == e.OldState && AppState.asSelectBGM == e.NewState)
                    {
                        bgmView.bottomArea.OKButton.Visibility = Visibility.Collapsed;
                        bgmView.bottomArea.CancelButton.Visibility = Visibility.Collapsed;

                        bgmView.bottomArea.NextButton.Visibility = Visibility.Visible;
                        bgmView.bottomArea.NextButtonContent = StringLoader.GlobalStringLoader.GetString("M_BGM_STR_24");

                        bgmView.bottomArea.BackButton.Visibility = Visibility.Visible;
                        bgmView.bottomArea.BackButtonContent = StringLoader.GlobalStringLoader.GetString("M_BGM_STR_23");
                    }
                }
                if (null != this.templateView)
                {
                    // Template previews are stopped whenever the music view is shown, even if the
                    // template view is not in the grid.
                    templateView.templateListArea.StopTemplateAreaWorking();
                }

                if (this.containerGrid.Children.Contains(templateView))
                {
                    // The help shortcut flag moves only when the template view was showing, so
                    // that only the visible view owns the shortcut.
                    if (templateView.topArea.btnHelp.IsShortKeyabled)
                    {
                        templateView.topArea.btnHelp.IsShortKeyabled = false;
                    }

                    if (!bgmView.topArea.btnHelp.IsShortKeyabled)
                    {
                        bgmView.topArea.btnHelp.IsShortKeyabled = true;
                    }

                    this.containerGrid.Children.Remove(templateView);
                }

                // The Contains check prevents a second Add, which would throw because an element
                // can have only one parent.
                if (!this.containerGrid.Children.Contains(bgmView))
                {
                    this.containerGrid.Children.Add(bgmView);
                }

                if (null != bgmView.musicArea.CurrentTemplate)
                {
                    // When the music area was built for a template other than the manager's
                    // current one, the static change flag is set and the music list is rebound; a
                    // null CurrentTemplate skips this.
                    if (bgmView.musicArea.CurrentTemplate != PbTemplateMgr.GetCurrentTemplate())
                    {
                        Briradex.QualeNo.Area.BackgroundMusic.BackGroundMusicListCollection.IsTemplateChaged = true;
                        bgmView.musicArea.InitializeBindingMusic();
                    }
                }


                WinTitleWithProjectName.SetIsWithProjectName(this, true);
            }//bgmViewIJрֵʾ
            else if ((AppState.asSelectTemplate == StateManager.CurrentState) || (AppState.asUpdateTemplate == StateManager.CurrentState))
            {
                if (null == templateView)
                {
                    templateView = new TemplateView();
                }
                else if (templateView.templateListArea.TemplatePreviewListIndex != PbTemplateMgr.CurrentTemplateIndex ||
                           templateView.categoryListArea.CategoryListIndex != PbTemplateMgr.CurrentCategoryIndex)
                {
                    // A view whose list or category index no longer matches the template manager
                    // is discarded and rebuilt rather than resynced.
                    templateView = null;
                    templateView = new TemplateView();
                }

                // Mirror of the music branch: the shortcut flag moves to the template view before
                // the music view is removed.
                if (this.containerGrid.Children.Contains(bgmView))
                {
                    if (bgmView.topArea.btnHelp.IsShortKeyabled)
                    {
                        bgmView.topArea.btnHelp.IsShortKeyabled = false;
                    }

                    if (!templateView.topArea.btnHelp.IsShortKeyabled)
                    {
                        templateView.topArea.btnHelp.IsShortKeyabled = true;
                    }

                    this.containerGrid.Children.Remove(bgmView);
                }

                if (!this.containerGrid.Children.Contains(templateView))
                {
                    this.containerGrid.Children.Add(templateView);
                }

                WinTitleWithProjectName.SetIsWithProjectName(this, true);
            }
        }

        /// <summary>
        /// 򿪴
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Screen saver and sleep stay off while the window is open; OnClosed turns them back
            // on only if the state is still an update state at that point.
            PbFacadeManager.CreateHelperFacde().EnableScreenProtect(false);
            PbFacadeManager.CreateHelperFacde().EnableSleep(false);
            WndWaitHook.RegisteWindow(this, TMP_KEY);

            if ((AppState.asUpdateTemplate == StateManager.CurrentState) || (AppState.asUpdateBGM == StateManager.CurrentState))
            {
                // Session-end handling is hooked only when the window opens in an update state;
                // OnClosed removes it in every case, which is harmless because removing a handler
                // that was never added does nothing.
                Application.Current.SessionEnding += this.Current_SessionEnding;
            }
            PowerLimitManager.CreateInstance().Register(this);
            PbCore.PortStateManager.GetPortStateManager().RegisterWindow(this);
            // These handlers can be raised off the UI thread, so each one marshals itself;
            // Window_Closed removes them.
            PbCore.PortStateManager.GetPortStateManager().PortStatusChanged += new PbCore.PortStatusChangedEventHandler(m_PortStateManager_PortStatusChanged);
            PbCore.PortStateManager.GetPortStateManager().ShowDisconnectMessage += new RoutedEventHandler(m_PortStateManager_ShowDisconnectMessage);
            DwmTimingInfo dtiTimingInfo = new DwmTimingInfo();
            // DWM requires cbSize to hold the struct size before the call, and EnsureHandle
            // creates the HWND if it does not exist yet so that the handle passed is valid.
            dtiTimingInfo.cbSize = Marshal.SizeOf(dtiTimingInfo);
            WindowInteropHelper wndIH = new WindowInteropHelper(this);
            wndIH.EnsureHandle();
            int hr = APIs.DwmGetCompositionTimingInfo(wndIH.Handle, ref dtiTimingInfo);
        }

        private void Window_Unloaded(object sender, RoutedEventArgs e)
        {
            // Pairs with the Register call in Window_Loaded.
            PowerLimitManager.CreateInstance().UnRegister(this);
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            PbCore.PortStateManager.GetPortStateManager().UnregisterWindow();
            // Removing with new delegate instances works because delegate equality compares target
            // and method, so they match the ones added in Window_Loaded.
            PbCore.PortStateManager.GetPortStateManager().PortStatusChanged -= new PbCore.PortStatusChangedEventHandler(m_PortStateManager_PortStatusChanged);
            PbCore.PortStateManager.GetPortStateManager().ShowDisconnectMessage -= new RoutedEventHandler(m_PortStateManager_ShowDisconnectMessage);
        }

        private void m_PortStateManager_PortStatusChanged(object sender, PbCore.PortStatusChangedEventArgs e)
        {
            // On the UI thread a disconnect (IsConnect false) stops playback through Stop; from
            // any other thread the same handler is queued asynchronously at Send priority with the
            // same arguments and then takes this branch.
            if (this.Dispatcher.CheckAccess())
            {
                if (!e.IsConnect)
                {
                    this.Stop();
                }
            }
            else
            {
                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Send, new PbCore.PortStatusChangedEventHandler(m_PortStateManager_PortStatusChanged), sender, e);
            }
        }

        private void m_PortStateManager_ShowDisconnectMessage(object sender, RoutedEventArgs e)
        {
            if (this.Dispatcher.CheckAccess())
            {
                PbCore.PortStateManager.GetPortStateManager().ShowDisconnectInfo();
            }
            else
            {
                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Send, new System.Windows.RoutedEventHandler(m_PortStateManager_ShowDisconnectMessage), sender, e);
            }
        }


        #endregion

        /// <summary>
        /// ,ִйرմ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Current_SessionEnding(object sender, SessionEndingCancelEventArgs e)
        {
            bool hasCancel = true;
            bool isAlreadyMuted = false;
            // In template states the preview is muted, and the earlier mute state is remembered so
            // that only a mute this handler set is undone; in other states the music is stopped.
            if ((AppState.asUpdateTemplate == StateManager.CurrentState) ||
                 (AppState.asSelectTemplate == StateManager.CurrentState))
            {
                isAlreadyMuted = this.templateView.bottomArea.menubuttonwithchange.IsMuted;
                if (false == isAlreadyMuted)
                {
                    templateView.bottomArea.menubuttonwithchange.IsMuted = true;
                }
            }
            else
            {
                bgmView.musicArea.StopMusic();
            }

            m_MessageBoxResult = AppManager.CurrentApp.Commander.ClosingWindowHandler(e);

            switch (m_MessageBoxResult)
            {
                case MessageBoxResult.Cancel:
                    hasCancel = true;
                    break;
                case MessageBoxResult.Yes:
                    break;
                case MessageBoxResult.No:
                    break;
            }

            // When closing is cancelled, the mute is lifted only in the update-template state and
            // only if this handler set it; in the select-template state the preview stays muted.
            if (hasCancel || e.Cancel)
            {
                if ((AppState.asUpdateTemplate == StateManager.CurrentState) &&
                     (false == isAlreadyMuted))
                {
                    templateView.bottomArea.menubuttonwithchange.IsMuted = false;
                }
                return;
            }
            else
            {
                //... Template of modify state need to close this window
                OnClosed(e);
            }
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Escape goes through Close and so through the deferred path in OnClosing;
                // base.OnKeyDown is then called for every key.
                Close();
            }
            base.OnKeyDown(e);
        }

        /// <summary>
        /// Execute the Pelvovan Update.
        /// </summary>
        /// <returns></returns>
        private bool ExecutePelvovanUpdate()
        {
            bool ret = false;

            switch (AppManager.CurrentApp.DownLoadState)
            {
                case DownloadType.PbDownLoadProject:
                    break;
                case DownloadType.PbDownLoadMaterialAndEffect:
                    break;
                case DownloadType.PbNoDownload:
                    break;
            }
            return ret;
        }

        /// <summary>
        /// PelvovanUpdateManager's Occured Error
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PbPelvovanUpdateManager_OccurErrored(object sender, PbCore.ErrorEventArgs e)
        {
            if (this.Dispatcher.CheckAccess())
            {
                // A failed status query clears m_IsExecuteClosing and closes; for the
                // client-launch command the window closes only when ErrorCode is 0. From another
                // thread the synchronous Invoke makes the caller wait, unlike the BeginInvoke in
                // the port handlers.
                switch (e.Command)
                {
                    case PelvovanUpdateCommand.QueryPelvovanUpdateStatus:
                        m_IsExecuteClosing = false;
                        this.Close();
                        break;
                    case PelvovanUpdateCommand.LauchPelvovanUpdateClient:
                        if (0 != (int)e.ErrorCode)
                        {
                            break;
                        }
                        this.Close();
                        break;
                }

            }
            else
            {
                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send, new EventHandler<PbCore.ErrorEventArgs>(PbPelvovanUpdateManager_OccurErrored), sender, e);
            }
        }

        /// <summary>
        /// رǷִ
        /// </summary>
        /// <value>Ƿִ</value>
        public bool IsCloseBySelf
        {
            // Setting this to true before Close lets OnClosing proceed at once instead of
            // deferring through the timer.
            set { this.isCloseBySelf = value; }
        }

        /// <summary>
        /// ۴Ӷʱ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_timer_Tick(object sender, EventArgs e)
        {
            // The timer is one-shot: it is stopped and dropped on its first tick.
            m_timer.Stop();
            m_timer = null;

            // Only a close that the state manager did not start is translated: update states
            // restore the visible view's edited settings and return to preview, and any other
            // state moves to close.
            if (false == StateManager.isClosedByStateManager(this))
            {
                if ((AppState.asUpdateTemplate == StateManager.CurrentState) || (AppState.asUpdateBGM == StateManager.CurrentState))
                {
                    if (AppState.asUpdateTemplate == StateManager.CurrentState)
                    {
                        if (null != templateView)
                        {
                            templateView.bottomArea.RestoreSettiings();
                        }
                    }
                    if (AppState.asUpdateBGM == StateManager.CurrentState)
                    {
                        if (null != bgmView)
                        {
                            bgmView.bottomArea.RestoreSettiings();
                        }
                    }

                    StateManager.SetState(AppState.asPreview);
                }
                else
                {
                    StateManager.SetState(AppState.asClose);
                }
            }
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Two-phase close: the first request sets the flag, cancels, and starts a 10 ms
            // Send-priority timer whose tick passes the decision to the state manager. Later
            // requests find the flag set and continue; if the state manager did not start them and
            // the state is not an update state, the state is first set to asClose. Example: Escape
            // → cancelled → 10 ms later the tick sets asClose or asPreview.
            if (this.isCloseBySelf == false)
            {
                isCloseBySelf = true;
                m_timer = new System.Windows.Threading.DispatcherTimer(System.Windows.Threading.DispatcherPriority.Send);
                m_timer.Interval = TimeSpan.FromMilliseconds(10);//バ

                m_timer.Tick += new EventHandler(m_timer_Tick);
                m_timer.Start();
                e.Cancel = true;
            }
            else if (false == StateManager.isClosedByStateManager(this) &&
                          (AppState.asUpdateTemplate != StateManager.CurrentState) &&
                          (AppState.asUpdateBGM != StateManager.CurrentState))
            {
                StateManager.SetState(AppState.asClose);
            }

            base.OnClosing(e);
            // The configure registration is removed only when the close goes ahead, so a deferred
            // first attempt keeps it.
            if (false == e.Cancel)
            {
                WindowConfigure.UnRegisteConfigure(this);
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            // Both views are uninitialized and released whether or not they are in the grid.
            if (null != bgmView)
            {
                bgmView.Uninitialize();
                bgmView = null;
            }

            if (null != templateView)
            {
                templateView.Uninitialize();
                templateView = null;
            }

            if ((AppState.asUpdateTemplate == StateManager.CurrentState) || (AppState.asUpdateBGM == StateManager.CurrentState))
            {
                PbFacadeManager.CreateHelperFacde().EnableScreenProtect(true);
                PbFacadeManager.CreateHelperFacde().EnableSleep(true);
            }

            WndWaitHook.UnRegisteWindow(TMP_KEY);

            StateManager.StateChange -= new EventHandler<StateChangeEventArgs>(OnStateChanged);

            // Guarded because Application.Current can be null.
            if (null != Application.Current)
            {
                Application.Current.SessionEnding -= this.Current_SessionEnding;
            }
            AppManager.CurrentApp.Commander.BeforeMakeTimeline -= new EventHandler(OnBeforeMakeTimeline);

            base.OnClosed(e);
        }



        #region IMessageBoxParent



        public IntPtr Handle
        {
            get
            {
                // Handle and Hwnd both come from WindowHandleGetter, so Windows Forms message
                // boxes can use this WPF window as their owner.
                return this.Hwnd;
            }
        }

        public System.Windows.Forms.IWin32Window WinForm
        {
            get
            {
                return this;
            }
        }

        public Window WPFWindow
        {
            get
            {
                return this;
            }
        }

        public IntPtr Hwnd
        {
            get
            {
                return WindowHandleGetter.GetWindowHandle(this);
            }
        }

        #endregion

        #region IPowerLimit 

        //省断电暂停预览时窗口是否重新恢复
        public bool IsNeedResume
        {
            get
            {
                return true;
            }
        }

        public bool HasPlayWindow
        {
            get
            {
                return true;
            }
        }

        public void Play()
        {
            // Play only resumes template previews; in the music states it does nothing.
            if ((AppState.asSelectTemplate == StateManager.CurrentState) || (AppState.asUpdateTemplate == StateManager.CurrentState))
            {
                this.templateView.templateListArea.StartNextMoviePlay();
            }
        }

        //房电暂停
        public void Stop()
        {
            // Stop acts by state: music states stop the music and every other state stops the
            // template area, which assumes that the matching view exists.
            if ((AppState.asSelectBGM == StateManager.CurrentState) ||
                (AppState.asUpdateBGM == StateManager.CurrentState))
            {
                this.bgmView.musicArea.StopMusic();
            }
            else
            {
                this.templateView.templateListArea.StopTemplateAreaWorking();
            }
        }

        #endregion

    }
}
