/*
 * Hosts a two-stage job in one window. A page that writes the export file runs first, and when it
 * reports success the window swaps in a page that uploads the file, then a finished page showing
 * the upload URL. OnLoaded wires everything and starts the export. Success and error events from
 * each page move m_bIsExportProgressShow and m_bIsUploadProgressShow forward and set the result
 * kept in m_EpfEventargs. OnClosing asks before cancelling a running stage and may veto the close,
 * OnClosed unhooks handlers and raises ExportFinishedEvent with that result, and port connect or
 * disconnect notices restart or abort the export stage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.ComponentModel;
using System.IO;
using System.Windows.Controls;

using PbCore;
using PbResource;

namespace Briradex.Export
{
    /// <summary>
    /// ダイアログ:ネット上ファイル出力進捗ダイアログクラス
    /// </summary>
    public partial class FileUploadProgressDlg : Window, IMessageBoxParent, System.Windows.Forms.IWin32Window, IExportProgressWindow
    {
        #region EVENT
        /// <summary>
        /// Backing delegate for ExportFinishedEvent; OnClosed invokes it once with m_EpfEventargs,
        /// so subscribers learn the final outcome only after the window has closed.
        /// </summary>
        private event ExportProgressFinishedEventHandler m_ExportFinishedEvent;

        /// <summary>
        /// ネット上にファイル出力イベント
        /// </summary>
        public event ExportProgressFinishedEventHandler ExportFinishedEvent
        {
            // Explicit accessors combine and remove handlers on the private delegate; removing a
            // handler that was never added leaves the list unchanged, and removing the last one
            // makes it null again, which OnClosed checks before invoking.
            add { m_ExportFinishedEvent = (ExportProgressFinishedEventHandler)Delegate.Combine(m_ExportFinishedEvent, value); }
            remove { m_ExportFinishedEvent = (ExportProgressFinishedEventHandler)Delegate.Remove(m_ExportFinishedEvent, value); }
        }
        #endregion

        #region メンバ
        /// <summary>
        /// ファイル出力終了イベントのデリゲート
        /// </summary>
        private ExportProgressFinishedEventArgs m_EpfEventargs = new ExportProgressFinishedEventArgs();

        /// <summary>
        /// ファイル出力進捗ページ
        /// </summary>
        private ExportProgressPage m_FileExportProgressPage = null;

        /// <summary>
        /// ファイルアップロード進捗ページ
        /// </summary>
        private FileUploadProgressPage m_FileUploadProgressPage = null;

        /// <summary>
        /// ファイルアップロード完了ページ
        /// </summary>
        private FileUploadFinishedPage m_FileUploadFinishedPage = null;

        /// <summary>
        /// エクスポートページ表示フラグ
        /// </summary>
        private bool m_bIsExportProgressShow = false;

        /// <summary>
        /// アップロードページ表示フラグ
        /// </summary>
        private bool m_bIsUploadProgressShow = false;

        /// <summary>
        /// ファイル出力成功フラグ
        /// </summary>
        private bool m_bIsFileExportProgressSucceed = false;

        /// <summary>
        /// キャンセルクリックフラグ
        /// </summary>
        private bool m_IsClickCancel = false;

        /// <summary>
        /// ファイル出力処理中フラグ
        /// </summary>
        private bool m_IsOnClosing = false;

        /// <summary>
        /// エラーの発生で実を終了と判定フラグ
        /// </summary>
        private bool m_IsErrorExit = false;

        /// <summary>
        /// MSGボックス表示フラグ
        /// </summary>
        private bool m_IsMsgShow = false;
        #endregion

        /// <summary>
        /// ファイルパス
        /// </summary>
        static private string m_strFilePath = string.Empty;
        /// <summary>
        /// Static, so the path is shared by every instance of the dialog; each constructor
        /// overwrites it with PbExportManager.WebExportMp4FileName.
        /// </summary>
        static public string FilePath
        {
            get { return m_strFilePath; }
            set { m_strFilePath = value; }
        }

        /// <summary>
        /// アップロード先URL
        /// </summary>
        static private string m_UploadFileUrl = string.Empty;
        /// <summary>
        /// Static and shared across instances; the upload success handler reads it to build the
        /// finished page, so it must hold the destination before the upload completes.
        /// </summary>
        static public string UploadFileUrl
        {
            get { return m_UploadFileUrl; }
            set { m_UploadFileUrl = value; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FileUploadProgressDlg()
        {
            m_strFilePath = PbExportManager.WebExportMp4FileName;
            InitializeComponent();
        }

        /// <summary>
        /// ロードイベント
        /// </summary>
        /// <param name="sender">The Object that this event was fired from</param>
        /// <param name="e">Event Args</param>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // ポートチェックの発生をチェック
            PortStateManager.GetPortStateManager().RegisterWindow(this);
            // These handlers are removed in On_Closed with new delegates of the same target and
            // method, which delegate equality treats as the same handler.
            PortStateManager.GetPortStateManager().PortStatusChanged += new PortStatusChangedEventHandler(m_PortStateManager_PortStatusChanged);
            PortStateManager.GetPortStateManager().ShowDisconnectMessage += new RoutedEventHandler(m_PortStateManager_ShowDisconnectMessage);

            // システムのメニューを制御し、×ボタンを隠す
            IntPtr hMenu = APIs.GetSystemMenu(Handle,(int)APIs.BOOL.FALSE);
            // Greys out the close command of the system menu so the title bar cannot close the
            // window while the export runs; FileExportProgressPage_ExportError enables it again.
            APIs.EnableMenuItem(
                hMenu,
                APIs.SC_CLOSE,
                (UInt32)(APIs.MF_FLAG.MF_GRAYED| APIs.MF_FLAG.MF_BYCOMMAND ));
            // While the stop button is disabled, OnClosing vetoes every close and
            // IsStopExportingFile returns false, so the window stays up until something enables
            // the button.
            btnStop.IsEnabled = false;

            // 未保存状態時、システムのシャットダウンで
            // （Windows、ユーザーセッションの終了など）ハンドルしない
            Application.Current.SessionEnding += new SessionEndingCancelEventHandler(Current_SessionEnding);

            // ファイル出力・アップロード制御クラスにダイアログ情報を設定
            PbExportManager.ExportProgressDalog = this;

            // ファイルエクスポートページ
            m_FileExportProgressPage = new ExportProgressPage(this);
            // Handlers are attached before Start so that any success or error the page reports
            // reaches this window; OnClosed detaches them.
            m_FileExportProgressPage.ExportSucceed += new OnExportSucceedEventHandler(FileExportProgressPage_ExportSucceed);
            m_FileExportProgressPage.ExportError += new OnExportErrorEventHandler(FileExportProgressPage_ExportError);
            // エクスポートページ表示フラグにONを立つ
            m_bIsExportProgressShow = true;
            fraUpload.Navigate(m_FileExportProgressPage);
            m_FileExportProgressPage.Start();

            // ボタン表示
            AccessText per = new AccessText();
            // The stop button text, the window title and the labels of the three step indicators
            // all come from the string resources.
            per.Text = StringLoader.GlobalStringLoader.GetString("D_PRGF_STR_11");
            btnStop.Content = per;
            Title = StringLoader.GlobalStringLoader.GetString("D_UPLD_TITLE");
            txtFileExport.Text = StringLoader.GlobalStringLoader.GetString("D_UPLD_WRITING");
            txtFileUpload.Text = StringLoader.GlobalStringLoader.GetString("D_UPLD_SENDING");
            txtFileFinish.Text = StringLoader.GlobalStringLoader.GetString("D_PRGF_FINISHED");

            // The result starts as cancelled and only becomes error or succeeded when a page
            // reports it, so a close before either event is reported as ErCanceled.
            m_EpfEventargs.ExportFinishedResult = ExportResult.ErCanceled;
        }

        /// <summary>
        /// スシステムのシャットダウン
        /// </summary>
        /// <param name="sender">The Object that this event was fired from</param>
        /// <param name="e">Event Arguments</param>
        private void Current_SessionEnding(object sender, SessionEndingCancelEventArgs e)
        {
            // Vetoes a logoff or shutdown only while PbProjectMgr reports a file export in
            // progress; otherwise the session ends normally.
            if (PbProjectMgr.IsFileExporting)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// ファイル出力エラー発生イベント
        /// </summary>
        /// <param name="sender">The Object that this event was fired from</param>
        /// <param name="e">Event Args</param>
        void FileExportProgressPage_ExportError(object sender, EventArgs e)
        {
            // An export error makes the window closable again: the system close command and the
            // stop button are both enabled, which lets the Close call below pass the check at the
            // top of OnClosing.
            IntPtr hMenu = APIs.GetSystemMenu(Handle, (int)APIs.BOOL.FALSE);
            APIs.EnableMenuItem(
                hMenu,
                APIs.SC_CLOSE,
                (UInt32)(APIs.MF_FLAG.MF_ENABLED | APIs.MF_FLAG.MF_BYCOMMAND));

            btnStop.IsEnabled = true;

            // エクスポートページ表示フラグにOFFを立つ
            m_bIsExportProgressShow = false;

            // Recorded before closing so that OnClosed reports ErError to ExportFinishedEvent
            // subscribers.
            m_EpfEventargs.ExportFinishedResult = ExportResult.ErError;

            // While OnClosing is waiting on its stop confirmation (m_IsOnClosing true), Close is
            // not called. Instead the top-level window matching that class name and the program
            // title-bar string is found and destroyed, and m_IsErrorExit makes OnClosing proceed
            // as if the answer were Yes.
            if (m_IsOnClosing)
            {
                // ウィンドウを閉じる
                string strClass = StringLoader.GlobalStringLoader.GetString("PB_CMMN_TITLEBAR_NAME");
                IntPtr pHwnd;
                pHwnd = APIs.FindWindow("#32770", strClass);// ダイアログを閉じる
                if (IntPtr.Zero != pHwnd)
                {
                    APIs.DestroyWindow(pHwnd);
                    // Set only when a window was found; if none matched, OnClosing still goes by
                    // the user's answer.
                    m_IsErrorExit = true;
                }
            }
            else
            {
                // Not inside OnClosing, so a normal close runs; neither stage flag is set now, so
                // OnClosing lets it through and OnClosed reports ErError.
                Close();
            }
        }

        /// <summary>
        /// ファイル出力成功イベント
        /// </summary>
        /// <param name="sender">The Object that this event was fired from</param>
        /// <param name="e">Event Args</param>
        void FileExportProgressPage_ExportSucceed(object sender, EventArgs e)
        {
            // エクスポートページ表示フラグにOFFを立つ
            m_bIsExportProgressShow = false;
            // アップロードページ表示フラグにONを立つ
            m_bIsUploadProgressShow = true;
            // ファイル出力成功フラグに設定する
            m_bIsFileExportProgressSucceed = true;

            // Clearing m_bIsExportProgressShow above also switches off the port handlers below,
            // since they only act while the export page is shown.
            PortStateManager.GetPortStateManager().SuspendMonitor();

            // ファイルアップロードページ
            m_FileUploadProgressPage = new FileUploadProgressPage(this);
            // Upload handlers are attached before Start; OnClosed detaches them only when
            // m_bIsFileExportProgressSucceed is true, because this page exists only from this
            // point on.
            m_FileUploadProgressPage.UploadSucceed += new OnUploadSucceedEventHandler(FileUploadProgressPage_UploadSucceed);
            m_FileUploadProgressPage.UploadError += new OnUploadErrorEventHandler(FileUploadProgressPage_UploadError);
            fraUpload.Navigate(m_FileUploadProgressPage);
            m_FileUploadProgressPage.Start();

            // アイコンを変化する
            imageStart1.Visibility = Visibility.Hidden;
            imageEnd1.Visibility = Visibility.Visible;
            imageStart2.Visibility = Visibility.Visible;
            txtFileExport.Foreground = SystemColors.GrayTextBrush;
        }

        /// <summary>
        /// ファイルアップロードエラー発生イベント
        /// </summary>
        /// <param name="sender">The Object that this event was fired from</param>
        /// <param name="e">Event Args</param>
        void FileUploadProgressPage_UploadError(object sender, EventArgs e)
        {
            // アップロードページ表示フラグにOFFを立つ
            m_bIsUploadProgressShow = false;

            // Same pattern as the export error: the result becomes ErError, and the window is
            // either closed or, while OnClosing is prompting, the matching dialog is destroyed and
            // m_IsErrorExit is set.
            m_EpfEventargs.ExportFinishedResult = ExportResult.ErError;

            if (m_IsOnClosing)
            {
                // ウィンドウを閉じる
                string strClass = StringLoader.GlobalStringLoader.GetString("PB_CMMN_TITLEBAR_NAME");
                IntPtr pHwnd;
                pHwnd = APIs.FindWindow("#32770", strClass);// ダイアログを閉じる
                if (IntPtr.Zero != pHwnd)
                {
                    APIs.DestroyWindow(pHwnd);
                    m_IsErrorExit = true;
                }
            }
            else
            {
                Close();
            }
        }

        /// <summary>
        /// ファイルアップロード成功イベント
        /// </summary>
        /// <param name="sender">The Object that this event was fired from</param>
        /// <param name="e">Event Args</param>
        void FileUploadProgressPage_UploadSucceed(object sender, EventArgs e)
        {
            // アップロードページ表示フラグにOFFを立つ
            m_bIsUploadProgressShow = false;

            // ファイルアップロード完了ページ
            m_FileUploadFinishedPage = new FileUploadFinishedPage( UploadFileUrl );
            // The finished page receives the static UploadFileUrl to show where the file was sent.
            fraUpload.Navigate(m_FileUploadFinishedPage);

            // アイコンを変化する
            imageStart2.Visibility = Visibility.Hidden;
            // Second step marked finished with a greyed label, and the icon of the third step is
            // shown.
            imageEnd2.Visibility = Visibility.Visible;
            imageStart3.Visibility = Visibility.Visible;
            txtFileUpload.Foreground = SystemColors.GrayTextBrush;

            // ボタン表示
            AccessText op = new AccessText();
            // The stop button gets another label once everything is done; clicking it still goes
            // through Close and OnClosing, which no longer prompts because both stage flags are
            // now off.
            op.Text = StringLoader.GlobalStringLoader.GetString("D_PRGF_STR_12");
            btnStop.Content = op;

            // Success overwrites the earlier ErCanceled, so subscribers see ErSucceeded.
            m_EpfEventargs.ExportFinishedResult = ExportResult.ErSucceeded;
            // If the upload finishes while OnClosing is prompting (m_IsClickCancel set), the
            // dialog found by class name and title-bar string is destroyed; the window itself is
            // not closed here.
            if (m_IsClickCancel)
            {
                // ウィンドウを閉じる
                string strClass = StringLoader.GlobalStringLoader.GetString("PB_CMMN_TITLEBAR_NAME");
                IntPtr pHwnd;
                pHwnd = APIs.FindWindow("#32770", strClass);// ダイアログを閉じる
                if (IntPtr.Zero != pHwnd)
                {
                    APIs.DestroyWindow(pHwnd);
                }
            }
        }

        /// <summary>
        /// 出力終了イベント
        /// </summary>
        /// <param name="sender">The Object that this event was fired from</param>
        /// <param name="e">Event Args</param>
        private void OnClosing(object sender, CancelEventArgs e)
        {
            // Every close, including the stop button and CloseWindow, is vetoed while the stop
            // button is disabled.
            if (!btnStop.IsEnabled)
            {
                e.Cancel = true;
                return;
            }

            // Only a running stage needs confirmation; with neither flag set, as after finishing
            // or after an error, the close goes through untouched.
            if (m_bIsExportProgressShow || m_bIsUploadProgressShow)
            {
                // Marks a cancel prompt in progress so that the upload success handler and
                // IsStopExportingFile can dismiss the pending dialog; it is cleared again before
                // this block ends.
                m_IsClickCancel = true;

                // External error messages are held back while the prompt is up and allowed again
                // at the end of this block.
                PbExportManager.IsCanOuterErrorShow = false;

                // True only around the prompt call; the error handlers check it to destroy the
                // prompt instead of calling Close.
                m_IsOnClosing = true;
                // Defaults to Yes so that when IsStopExportingFile has already asked and got Yes
                // (m_IsMsgShow), the second prompt is skipped and the cancel proceeds.
                MessageBoxResult cancelResult = MessageBoxResult.Yes;
                if (!m_IsMsgShow)
                {
                    cancelResult = PbMessageBox.ShowFileUploadStopInfo(this);
                }
                m_IsOnClosing = false;
                // m_IsErrorExit forces the cancel path when an error handler destroyed the dialog,
                // whatever the prompt returned.
                if (cancelResult == MessageBoxResult.Yes
                    || m_IsErrorExit)
                {
                    // エクスポートページ表示フラグが立っている場合
                    if (m_bIsExportProgressShow)
                    {
                        // ExportCancel asks the page to stop. If CancelExisted is false the close
                        // is vetoed and the window stays open; otherwise the stage flag is
                        // cleared, and a page that had already succeeded turns the result into
                        // ErSucceeded.
                        m_FileExportProgressPage.ExportCancel();
                        if (!m_FileExportProgressPage.CancelExisted)
                        {
                            e.Cancel = true;
                        }
                        else
                        {
                            // エクスポートページ表示フラグにOFFを立つ
                            m_bIsExportProgressShow = false;

                            if (m_FileExportProgressPage.IsSucceed)
                            {
                                m_EpfEventargs.ExportFinishedResult = ExportResult.ErSucceeded;
                            }
                        }
                    }
                    // アップロードページ表示フラグが立っている場合
                    if (m_bIsUploadProgressShow)
                    {
                        // Same handling for the upload stage, using the upload page's cancel and
                        // its success state.
                        m_FileUploadProgressPage.UploadCancel();
                        if (!m_FileUploadProgressPage.CancelExisted)
                        {
                            e.Cancel = true;
                        }
                        else
                        {
                            // エクスポートページ表示フラグにOFFを立つ
                            m_bIsUploadProgressShow = false;

                            if (m_FileUploadProgressPage.IsSucceed)
                            {
                                m_EpfEventargs.ExportFinishedResult = ExportResult.ErSucceeded;
                            }
                        }
                    }
                }
                else
                {
                    // A No answer vetoes the close and leaves the running stage untouched.
                    e.Cancel = true;
                }
                m_IsClickCancel = false;

                PbExportManager.IsCanOuterErrorShow = true;
            }
        }

        /// <summary>
        /// クローズイベント
        /// </summary>
        /// <param name="sender">The Object that this event was fired from</param>
        /// <param name="e">Event Args</param>
        private void On_Closed(object sender, EventArgs e)
        {
            // ポートチェック処理中止する
            PortStateManager.GetPortStateManager().UnregisterWindow();

            // Unregisters from the port manager and detaches both handlers added in OnLoaded, so
            // the manager stops calling into the closed window.
            PortStateManager.GetPortStateManager().PortStatusChanged -= new PortStatusChangedEventHandler(m_PortStateManager_PortStatusChanged);
            PortStateManager.GetPortStateManager().ShowDisconnectMessage -= new RoutedEventHandler(m_PortStateManager_ShowDisconnectMessage);
        }
        
        /// <summary>
        /// Port状態が変化する時、開く
        /// </summary>
        /// <param name="sender">The sender object that 3d event was fired from</param>
        /// <param ePortStatusChangedEventArgs="">The Object that 3d event was fired from</param>
        void m_PortStateManager_PortStatusChanged(object sender, PortStatusChangedEventArgs e)
        {
            //PortStateがスレッドに処理されているかどうか判定
            if (this.Dispatcher.CheckAccess())
            {
                //切断後、再接続場合
                if (e.IsConnect)
                {
                    //WepExportMp4FileDirを編集する場合
                    if (m_bIsExportProgressShow && !string.IsNullOrEmpty(PbExportManager.WebExportMp4FileDir))
                    {
                        //フォルダを作る
                        CreateWebExportDir();
                        // After a reconnect during export, the output directory is recreated if
                        // missing, IsPortExit is cleared, and the export page starts again.
                        // Nothing happens while the upload page is shown or when the directory
                        // setting is empty.
                        m_FileExportProgressPage.IsPortExit = false;
                        m_FileExportProgressPage.Start();
                    }
                }
                else // ポート切断場合
                {
                    if (m_bIsExportProgressShow)
                    {
                        // On a disconnect during export, IsPortExit is set before the port-error
                        // cancel; the reconnect branch clears it again before restarting.
                        m_FileExportProgressPage.IsPortExit = true;
                        m_FileExportProgressPage.ExportCancelForPortError();
                    }
                }
            }
            else
            {
                // Called from another thread: the same handler is queued on the window's
                // dispatcher at Send priority, the highest, and this call returns without waiting.
                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Send,
                new PortStatusChangedEventHandler(m_PortStateManager_PortStatusChanged), sender, e);
            }
        }
        
        /// <summary>
        /// Port状態が変化する時、開く
        /// </summary>
        /// <param name="sender">The sender object that 3d event was fired from</param>
        /// <param name="RoutedEventArgs">The Object that 3d event was fired from</param>
        void m_PortStateManager_ShowDisconnectMessage(object sender, RoutedEventArgs e)
        {
            //PortStateがスレッドに処理されているかどうか判定
            if (this.Dispatcher.CheckAccess())
            {
                // On the UI thread, showing the disconnect information is left to the port
                // manager.
                PortStateManager.GetPortStateManager().ShowDisconnectInfo();

                if (PortStateManager.GetPortStateManager().IsExit)
                {
                    return;
                }
            }
            else
            {
                // Same marshalling as the port status handler: re-queued on the dispatcher at Send
                // priority when called off the UI thread.
                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Send,
                new RoutedEventHandler(m_PortStateManager_ShowDisconnectMessage), sender, e);
            }

        }
        
        /// <summary>
        /// ネットにアップロードフォルダを作る
        /// </summary>
        private void CreateWebExportDir()
        {
            // Does nothing when the setting is empty. Any failure creating the directory is
            // swallowed, and the caller restarts the export regardless.
            if (!string.IsNullOrEmpty(PbExportManager.WebExportMp4FileDir))
            {
                try
                {
                    if (!Directory.Exists(PbExportManager.WebExportMp4FileDir))
                    {
                        Directory.CreateDirectory(PbExportManager.WebExportMp4FileDir);
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// クローズイベント
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            // Handlers are detached after the base close; m_FileExportProgressPage is used without
            // a null check, so this relies on OnLoaded having created it.
            base.OnClosed(e);
            Application.Current.SessionEnding -= new SessionEndingCancelEventHandler(Current_SessionEnding);
            m_FileExportProgressPage.ExportSucceed -= new OnExportSucceedEventHandler(FileExportProgressPage_ExportSucceed);
            m_FileExportProgressPage.ExportError -= new OnExportErrorEventHandler(FileExportProgressPage_ExportError);
            // Only the export success handler creates the upload page, and it also sets this flag,
            // so the flag keeps the code from touching a null page.
            if (m_bIsFileExportProgressSucceed)
            {
                m_FileUploadProgressPage.UploadSucceed -= new OnUploadSucceedEventHandler(FileUploadProgressPage_UploadSucceed);
                m_FileUploadProgressPage.UploadError -= new OnUploadErrorEventHandler(FileUploadProgressPage_UploadError);
            }

            // Raised last, after all handlers are detached, with the result built up during the
            // run: ErCanceled, ErError or ErSucceeded.
            if (m_ExportFinishedEvent != null)
            {
                m_ExportFinishedEvent(this, m_EpfEventargs);
            }
        }

        /// <summary>
        /// 中止ボタンのクリックイベント
        /// </summary>
        /// <param name="sender">The Object that this event was fired from</param>
        /// <param name="e">Event Args</param>
        /// <returns>Nothing is returned</returns>
        void On_Stop(object sender, RoutedEventArgs e)
        {
            // Goes through OnClosing, which decides whether to prompt, cancel the running stage or
            // veto the close.
            Close();
        }

        #region IExportProgressWindow メンバー

        /// <summary>
        /// ファイル出力キャンセルをチェックする
        /// </summary>
        /// <returns>出力かチェック結果：true/false</returns>
        public bool IsStopExportingFile()
        {
            // Returns false without prompting while the stop button is disabled.
            if (!btnStop.IsEnabled)
            {
                return false;
            }
            bool bIsClosingWindow = false;

            // Asks only during a running stage; otherwise the result stays false.
            if (m_bIsExportProgressShow || m_bIsUploadProgressShow)
            {
                // If OnClosing is already prompting (m_IsClickCancel), the dialog found by class
                // name and title-bar string is destroyed first, before a new prompt is shown.
                if (m_IsClickCancel)
                {
                    // ウィンドウを閉じる
                    string strClass = StringLoader.GlobalStringLoader.GetString("PB_CMMN_TITLEBAR_NAME");
                    IntPtr pHwnd;
                    pHwnd = APIs.FindWindow("#32770", strClass);// ダイアログを閉じる
                    if (IntPtr.Zero != pHwnd)
                    {
                        APIs.DestroyWindow(pHwnd);
                    }
                }
                // A Yes also sets m_IsMsgShow, so the next OnClosing skips its own prompt and
                // takes its default Yes.
                MessageBoxResult cancelResult = PbMessageBox.ShowFileUploadStopInfo(this);
                if (cancelResult == MessageBoxResult.Yes)
                {
                    m_IsMsgShow = true;
                    bIsClosingWindow = true;
                }
            }

            return bIsClosingWindow;
        }

        /// <summary>
        /// 出力からウィンドウを閉じる
        /// </summary>
        /// <returns>Nothing is returned</returns>
        public void CloseWindow()
        {
            // Queues Close at SystemIdle priority, so it can be called from any thread and runs
            // only after pending dispatcher work; the call itself returns at once.
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.SystemIdle, new System.Threading.ThreadStart(delegate()
            {
                Close();
            }));
        }

        /// <summary>
        /// WindowオブジェクトをIWin32Windowキャスト
        /// </summary>
        public System.Windows.Forms.IWin32Window WinForm
        {
            // Both adapter properties return the window itself, typed for Windows Forms and WPF
            // callers.
            get { return this; }
        }

        /// <summary>
        /// WindowオブジェクトをWindowキャストに戻す
        /// </summary>
        public Window WPFWindow
        {
            get { return this; }
        }

        /// <summary>
        /// IntPtrHandleを出力する
        /// </summary>
        public IntPtr Handle
        {
            get
            {
                // Resolves the native window handle through PbCore; the system menu calls in
                // OnLoaded and in the export error handler use it.
                return PbCore.WindowHandleGetter.GetWindowHandle(this);
            }
        }
        #endregion
    }
}
