/*
 * Runs a file export in a window whose frame swaps between a progress page, a finished page and an
 * error page, and reports the outcome when the window closes. On load it registers with the
 * port-state manager and the session-ending event, then navigates to the progress page and starts
 * it. The page's success and error events switch pages, update the step images and record the
 * result in one shared event-args object. The m_bIsProgressPageShow flag marks whether the
 * progress page is current and gates closing, stopping and port handling. OnClosed detaches the
 * handlers and raises ExportFinishedEvent with the recorded result.
 */
namespace Briradex.Export
{
    using System;
    using System.ComponentModel;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Threading;
    using PbCore;
    using IWin32Window = System.Windows.Forms.IWin32Window;
    using FileExportProgressPage = ExportProgressPage;

    public partial class FileExportProgressDlg : Window, IMessageBoxParent, IWin32Window, IExportProgressWindow
    {
        private FileExportProgressPage m_FileExportProgressPage;
        private FileExportFinishedPage m_FileExportFinishedPage;
        private FileExportErrorPage m_FileExportErrorPage;
        /// <summary>
        /// Result passed to ExportFinishedEvent. On_Loaded sets it to canceled, and only success,
        /// error or a succeeded page at close overwrite it, so a window closed mid-export reports
        /// canceled.
        /// </summary>
        private ExportProgressFinishedEventArgs m_EpfEventargs = new ExportProgressFinishedEventArgs();
        /// <summary>
        /// True only while the progress page is displayed. Success, error, an accepted stop or a
        /// completed close set it false.
        /// </summary>
        private bool m_bIsProgressPageShow;

        public event ExportProgressFinishedEventHandler ExportFinishedEvent;

        public FileExportProgressDlg()
        {
            this.InitializeComponent();
        }

        private void On_Loaded(object sender, RoutedEventArgs e)
        {
            PortStateManager.GetPortStateManager().RegisterWindow(this);
            PortStateManager.GetPortStateManager().PortStatusChanged += new PortStatusChangedEventHandler(this.m_PortStateManager_PortStatusChanged);
            PortStateManager.GetPortStateManager().ShowDisconnectMessage += new RoutedEventHandler(this.m_PortStateManager_ShowDisconnectMessage);
            IntPtr systemMenu = APIs.GetSystemMenu(this.Handle, 0);
            // Calls EnableMenuItem on system-menu item 61536 with flag 1 for the run;
            // On_ExportError calls it again with flag 0 and re-enables the stop button.
            APIs.EnableMenuItem(systemMenu, 61536, 1);
            this.btnStop.IsEnabled = false;
            Application.Current.SessionEnding += new SessionEndingCancelEventHandler(this.Current_SessionEnding);
            PbExportManager.ExportProgressDalog = this;
            this.m_FileExportProgressPage = new FileExportProgressPage(this);
            // Handlers are attached before Start so that success or error raised once the page
            // starts reaches this window.
            this.m_FileExportProgressPage.ExportError += new OnExportErrorEventHandler(this.On_ExportError);
            this.m_FileExportProgressPage.ExportSucceed += new OnExportSucceedEventHandler(this.On_ExportSucceed);
            this.m_bIsProgressPageShow = true;
            this.fraExport.Navigate(this.m_FileExportProgressPage);
            this.m_FileExportProgressPage.Start();
            this.btnStop.Content = PbResource.StringLoader.GlobalStringLoader.GetString("D_PRGF_STR_11");
            this.Title = PbResource.StringLoader.GlobalStringLoader.GetString("D_PRGF_TITLE");
            this.txtFileOutPut.Text = PbResource.StringLoader.GlobalStringLoader.GetString("D_PRGF_WRITING");
            this.txtFileFinish.Text = PbResource.StringLoader.GlobalStringLoader.GetString("D_PRGF_FINISHED");
            this.btnStop.IsDefault = false;
            // Starts as canceled so an export that never finishes reports that result.
            this.m_EpfEventargs.ExportFinishedResult = ExportResult.ErCanceled;
        }

        /// <summary>
        /// Vetoes logoff or shutdown for as long as PbProjectMgr.IsFileExporting is true.
        /// </summary>
        private void Current_SessionEnding(object sender, SessionEndingCancelEventArgs e)
        {
            if (PbProjectMgr.IsFileExporting)
            {
                e.Cancel = true;
            }
        }

        private void On_ExportSucceed(object sender, EventArgs e)
        {
            this.m_bIsProgressPageShow = false;
            this.m_FileExportFinishedPage = new FileExportFinishedPage();
            this.fraExport.Navigate(this.m_FileExportFinishedPage);
            this.imageStart1.Visibility = Visibility.Hidden;
            this.imageEnd1.Visibility = Visibility.Visible;
            this.imageStart2.Visibility = Visibility.Visible;
            this.txtFileOutPut.Foreground = SystemColors.GrayTextBrush;
            this.btnStop.Content = PbResource.StringLoader.GlobalStringLoader.GetString("D_PRGF_STR_12");
            this.btnStop.IsDefault = true;
            this.m_EpfEventargs.ExportFinishedResult = ExportResult.ErSucceeded;
        }

        /// <summary>
        /// Unlike success, this restores the system-menu item and the stop button, since they were
        /// disabled on load.
        /// </summary>
        private void On_ExportError(object sender, EventArgs e)
        {
            IntPtr systemMenu = APIs.GetSystemMenu(this.Handle, 0);
            APIs.EnableMenuItem(systemMenu, 61536, 0);
            this.btnStop.IsEnabled = true;
            this.m_bIsProgressPageShow = false;
            this.m_FileExportErrorPage = new FileExportErrorPage();
            this.fraExport.Navigate(this.m_FileExportErrorPage);
            this.imageStart1.Visibility = Visibility.Hidden;
            this.imageEnd1.Visibility = Visibility.Visible;
            this.imageStart2.Visibility = Visibility.Visible;
            this.txtFileOutPut.Foreground = SystemColors.GrayTextBrush;
            this.txtFileFinish.Text = PbResource.StringLoader.GlobalStringLoader.GetString("D_PRGF_STR_13");
            this.btnStop.Content = PbResource.StringLoader.GlobalStringLoader.GetString("D_PRGF_STR_15");
            this.btnStop.IsDefault = true;
            this.m_EpfEventargs.ExportFinishedResult = ExportResult.ErError;
        }

        /// <summary>
        /// There are three cases. If the progress page is gone, the close goes ahead with the
        /// recorded result. If it is shown and CancelExisted is false, cancellation is requested
        /// and this close is vetoed. Otherwise the flag is cleared and the close proceeds,
        /// upgrading the result to succeeded when the page reports IsSucceed.
        /// </summary>
        private void On_Closing(object sender, CancelEventArgs e)
        {
            if (!this.m_bIsProgressPageShow)
            {
                return;
            }
            else if (!this.m_FileExportProgressPage.CancelExisted)
            {
                this.m_FileExportProgressPage.ExportCancel();
                e.Cancel = true;
                return;
            }

            this.m_bIsProgressPageShow = false;
            if (this.m_FileExportProgressPage.IsSucceed)
            {
                this.m_EpfEventargs.ExportFinishedResult = ExportResult.ErSucceeded;
            }
            return;
        }

        private void On_Closed(object sender, EventArgs e)
        {
            PortStateManager.GetPortStateManager().UnregisterWindow();
            PortStateManager.GetPortStateManager().PortStatusChanged -= new PortStatusChangedEventHandler(this.m_PortStateManager_PortStatusChanged);
            PortStateManager.GetPortStateManager().ShowDisconnectMessage -= new RoutedEventHandler(this.m_PortStateManager_ShowDisconnectMessage);
        }

        /// <summary>
        /// Acts only while the progress page is shown. On disconnect it marks the port as exited
        /// and cancels for the port error. On reconnect it clears the mark and calls Start again.
        /// </summary>
        private void m_PortStateManager_PortStatusChanged(object sender, PortStatusChangedEventArgs e)
        {
            if (this.Dispatcher.CheckAccess())
            {
                if (e.IsConnect)
                {
                    if (this.m_bIsProgressPageShow)
                    {
                        this.m_FileExportProgressPage.IsPortExit = false;
                        this.m_FileExportProgressPage.Start();
                    }
                }
                else
                {
                    if (this.m_bIsProgressPageShow)
                    {
                        this.m_FileExportProgressPage.IsPortExit = true;
                        this.m_FileExportProgressPage.ExportCancelForPortError();
                    }
                }
            }
            else
            {
                // Calls from another thread are re-posted to the UI thread at Send priority. The
                // sender is the first argument and e travels in the array, matching the handler's
                // signature.
                this.Dispatcher.BeginInvoke(DispatcherPriority.Send, new PortStatusChangedEventHandler(this.m_PortStateManager_PortStatusChanged), sender, new object[] { e });
            }
        }

        /// <summary>
        /// Shows the disconnect info on the UI thread, re-posting itself at Send priority when
        /// called from another thread.
        /// </summary>
        private void m_PortStateManager_ShowDisconnectMessage(object sender, RoutedEventArgs e)
        {
            if (this.Dispatcher.CheckAccess())
            {
                PortStateManager.GetPortStateManager().ShowDisconnectInfo();
                if (PortStateManager.GetPortStateManager().IsExit)
                {
                    return;
                }
            }
            else
            {
                this.Dispatcher.BeginInvoke(DispatcherPriority.Send, new RoutedEventHandler(this.m_PortStateManager_ShowDisconnectMessage), sender, new object[] { e });
            }
        }

        /// <summary>
        /// Raises ExportFinishedEvent after the page handlers are detached, so a late success or
        /// error event can no longer change the result that subscribers receive.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            Application.Current.SessionEnding -= new SessionEndingCancelEventHandler(this.Current_SessionEnding);
            this.m_FileExportProgressPage.ExportSucceed -= new OnExportSucceedEventHandler(this.On_ExportSucceed);
            this.m_FileExportProgressPage.ExportError -= new OnExportErrorEventHandler(this.On_ExportError);
            if (this.ExportFinishedEvent != null)
            {
                this.ExportFinishedEvent(this, this.m_EpfEventargs);
            }

            return;
        }

        /// <summary>
        /// While the progress page shows, this asks the page to cancel and closes only if
        /// CancelExisted is then true. On_Closing sees the cleared flag and lets the close through.
        /// On the finished or error page it simply closes.
        /// </summary>
        private void On_Stop(object sender, RoutedEventArgs e)
        {
            if (this.m_bIsProgressPageShow)
            {
                this.m_FileExportProgressPage.ExportCancel();
                if (this.m_FileExportProgressPage.CancelExisted)
                {
                    this.m_bIsProgressPageShow = false;
                    base.Close();
                }
            }
            else
            {
                base.Close();
            }
        }

        /// <summary>
        /// Returns false while the stop button is disabled, which covers loading through success,
        /// since only an error enables it. With the progress page gone it returns true; otherwise
        /// it returns ExportCancel's result.
        /// </summary>
        public bool IsStopExportingFile()
        {
            if (!this.btnStop.IsEnabled)
                return false;

            bool ret = true;
            if (m_bIsProgressPageShow)
                ret = this.m_FileExportProgressPage.ExportCancel();
            return ret;
        }

        /// <summary>
        /// Posts the close at SystemIdle priority so it runs after other pending dispatcher work.
        /// If the progress page is still current, it first calls WaitForExportFinished on the UI
        /// thread.
        /// </summary>
        public void CloseWindow()
        {
            this.Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle, new ThreadStart(() =>
            {
                if (this.m_bIsProgressPageShow)
                    this.m_FileExportProgressPage.WaitForExportFinished();

                this.Close();
            }));
        }

        public IWin32Window WinForm
        {
            get { return this; }
        }

        public Window WPFWindow
        {
            get { return this; }
        }

        /// <summary>
        /// Used by the GetSystemMenu calls and as the IWin32Window handle.
        /// </summary>
        public IntPtr Handle
        {
            get { return WindowHandleGetter.GetWindowHandle(this); }
        }
    }
}
