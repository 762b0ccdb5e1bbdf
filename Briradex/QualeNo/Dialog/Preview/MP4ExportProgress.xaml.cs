using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Interop;
using PbCore;
using Qualeno.DataSource.RenderData;

namespace Briradex.QualeNo.Dialog.Preview
{
    /// <summary>
    /// Progress of the easy export: renders the movie into a temporary MP4 (PbProjectMgr.ExportMP4), which the
    /// preview then plays. Closes itself at the end; IsSucceed tells whether the file was written.
    /// </summary>
    public partial class MP4ExportProgress : Window, IMessageBoxParent, System.Windows.Forms.IWin32Window
    {
        #region Fields
        private readonly string m_FilePath;
        private readonly IMessageBoxParent m_Parent;
        private RenderCommand m_RenderCommand;
        private RenderHandler m_RenderHandler;
        /// <summary>
        /// Written on the render engine's thread (OnRenderEnd) and read on the UI thread through
        /// IsSucceed.
        /// </summary>
        private volatile bool m_IsSucceed;
        private bool m_IsRendering;
        private bool m_IsAsking;
        #endregion

        #region Events
        /// <summary>
        /// Raised when the render failed.
        /// </summary>
        public event OnErrorExit ErrorExisted;
        #endregion

        #region Constructor
        /// <param name="filePath">MP4 to write</param>
        /// <param name="ownerHandle">Window that owns this one</param>
        /// <param name="parent">Parent of the messages; null: this window</param>
        public MP4ExportProgress(string filePath, IntPtr ownerHandle, IMessageBoxParent parent)
        {
            this.InitializeComponent();
            new WindowInteropHelper(this).Owner = ownerHandle;
            m_FilePath = filePath;
            // Without a parent, the stop question and the error message are owned by this window.
            m_Parent = parent ?? this;
            this.Title = PbResource.StringLoader.GlobalStringLoader.GetString("PB_CMMN_TITLEBAR_NAME");
            this.txtExporting.Text = PbResource.StringLoader.GlobalStringLoader.GetString("D_MP4E_EXPORTING");
            this.btnCancel.Content = PbResource.StringLoader.GlobalStringLoader.GetString("PB_CMMN_BTN_CANCEL");
        }
        #endregion

        #region Properties
        /// <summary>
        /// True when the MP4 was written.
        /// </summary>
        public bool IsSucceed
        {
            get { return m_IsSucceed; }
        }

        public System.Windows.Forms.IWin32Window WinForm
        {
            get { return this; }
        }

        public Window WPFWindow
        {
            get { return this; }
        }

        public IntPtr Handle
        {
            get { return WindowHandleGetter.GetWindowHandle(this); }
        }
        #endregion

        #region Event handlers
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            PbProjectMgr.ExportMP4(m_FilePath, out m_RenderCommand, out m_RenderHandler);
            m_RenderHandler.OnRenderProgress += new RenderEventHandler(OnRenderProgress);
            m_RenderHandler.OnRenderEnd += new RenderEventHandler(OnRenderEnd);
            m_RenderHandler.OnRenderError += new RenderEventHandler(OnRenderError);
            // Set before the start command, so a close from here on asks before stopping the
            // render.
            m_IsRendering = true;
            m_RenderCommand.Id = RenderCommandID.Start;
            m_RenderCommand.raise_OnCommandChange(null);
        }

        private void OnCancel(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Closing during the render asks whether to stop it.
        /// </summary>
        private void OnClosing(object sender, CancelEventArgs e)
        {
            if (!m_IsRendering)
            {
                return;
            }

            // The question is modal, so a render end or error posted by the engine can run while
            // it is open. m_IsAsking makes CloseUnlessAsking leave the closing to this handler.
            m_IsAsking = true;
            MessageBoxResult result = PbMessageBox.ShowMP4ExportStopInfo(m_Parent);
            m_IsAsking = false;
            // Checked again after the answer, because the render may have ended while the question
            // was open.
            if (!m_IsRendering)
            {
                // The render ended while the user was asked: the window closes with its result.
                return;
            }

            if (MessageBoxResult.Yes != result)
            {
                e.Cancel = true;
                return;
            }

            // Handlers are removed before the cancel command, so end or error events raised while
            // stopping are not handled here.
            DetachRender();
            m_RenderCommand.Id = RenderCommandID.Cancel;
            m_RenderCommand.raise_OnCommandChange(null);
            EndRender();
        }
        #endregion

        #region Render events (raised on the engine's thread)
        private void OnRenderProgress(object sender, RenderEventArgs e)
        {
            // BeginInvoke does not block the engine thread while the UI thread is busy.
            this.Dispatcher.BeginInvoke(new Action(() => this.prgExport.Value = e.Progress));
        }

        private void OnRenderEnd(object sender, RenderEventArgs e)
        {
            // Runs on the engine thread. The flag is set before the UI work is posted, so
            // IsSucceed is already true when the window closes.
            DetachRender();
            m_IsSucceed = true;
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                EndRender();
                CloseUnlessAsking();
            }));
        }

        private void OnRenderError(object sender, RenderEventArgs e)
        {
            DetachRender();
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                EndRender();
                if (null != ErrorExisted)
                {
                    ErrorExisted(this, EventArgs.Empty);
                }

                // ErrorExisted subscribers run before the message is shown.
                PbMessageBox.ShowMP4CannotCreateInfo(m_Parent);
                CloseUnlessAsking();
            }));
        }
        #endregion

        #region Methods
        private void DetachRender()
        {
            // A new delegate for the same method and target equals the one added, so each handler
            // is removed.
            m_RenderHandler.OnRenderProgress -= new RenderEventHandler(OnRenderProgress);
            m_RenderHandler.OnRenderEnd -= new RenderEventHandler(OnRenderEnd);
            m_RenderHandler.OnRenderError -= new RenderEventHandler(OnRenderError);
        }

        private void EndRender()
        {
            m_IsRendering = false;
            // Cleared on every ending: success, error or cancel.
            PbProjectMgr.IsMP4Exporting = false;
        }

        /// <summary>
        /// Closes the window, unless the stop question is open: closing goes on when it is answered.
        /// </summary>
        private void CloseUnlessAsking()
        {
            if (!m_IsAsking)
            {
                this.Close();
            }
        }
        #endregion
    }
}
