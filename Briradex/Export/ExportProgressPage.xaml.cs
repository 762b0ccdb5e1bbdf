namespace Briradex.Export
{
    using System;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using PbCore;
    using Qualeno.DataSource.RenderData;

    /// <summary>
    /// Page of a progress dialog that renders the movie through the engine: into the chosen file
    /// (FileExportProgressDlg, also named FileExportProgressPage there) or into the MP4 that
    /// FileUploadProgressDlg uploads afterwards.
    /// </summary>
    public partial class ExportProgressPage : Page
    {
        #region Const
        /// <summary>
        /// Values handed to the render engine unchanged.
        /// </summary>
        private const uint AUDIO_CHANNEL = 2;
        private const uint RENDER_MODE_TIMELINE = 1;
        private const double PERCENT_END = 100;
        #endregion

        #region Fields
        private readonly IMessageBoxParent m_Parent;
        private readonly Button m_StopButton;
        private readonly bool m_IsUpload;
        /// <summary>
        /// Created signalled, so WaitForExportFinished returns at once when no render was started.
        /// Start resets it and EndRender sets it again.
        /// </summary>
        private readonly ManualResetEvent m_Finished = new ManualResetEvent(true);
        private RenderCommand m_RenderCommand;
        private RenderHandler m_RenderHandler;
        private volatile bool m_IsSucceed;
        /// <summary>
        /// Starts true for the same reason: no render is running yet, so cancelling has nothing to
        /// stop.
        /// </summary>
        private volatile bool m_CancelExisted = true;
        private volatile bool m_IsStopped;
        private volatile bool m_IsPortExit;
        #endregion

        #region Events
        /// <summary>
        /// Raised when the render failed (not when it was stopped).
        /// </summary>
        public event OnExportErrorEventHandler ExportError;

        /// <summary>
        /// Raised when the file is written.
        /// </summary>
        public event OnExportSucceedEventHandler ExportSucceed;
        #endregion

        #region Constructor
        /// <summary>
        /// Page writing the file of the file export.
        /// </summary>
        public ExportProgressPage(FileExportProgressDlg owner)
            : this(owner, owner.btnStop, false)
        {
        }

        /// <summary>
        /// Page writing the MP4 of the upload.
        /// </summary>
        public ExportProgressPage(FileUploadProgressDlg owner)
            : this(owner, owner.btnStop, true)
        {
        }

        private ExportProgressPage(IMessageBoxParent parent, Button stopButton, bool isUpload)
        {
            this.InitializeComponent();
            m_Parent = parent;
            m_StopButton = stopButton;
            m_IsUpload = isUpload;
        }
        #endregion

        #region Properties
        /// <summary>
        /// True when no render runs: none started, or it ended, failed or was stopped.
        /// </summary>
        public bool CancelExisted
        {
            get { return m_CancelExisted; }
        }

        /// <summary>
        /// True when the file was written.
        /// </summary>
        public bool IsSucceed
        {
            get { return m_IsSucceed; }
        }

        /// <summary>
        /// True while the output drive is gone: a failing render then waits for it instead of reporting an error.
        /// </summary>
        public bool IsPortExit
        {
            get { return m_IsPortExit; }
            set { m_IsPortExit = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Starts the render with the settings of PbExportManager; the dialog's stop button works from now on.
        /// </summary>
        public void Start()
        {
            PbExportManager.InitializeWidthAndHeight();
            IRenderOperator render = PbManagerBase.Instance.EngineFacade.CreateRender(PbProjectMgr.CurrentProject.TimelineObject);
            // The upload sets only the MP4 fields. The AVCHD, MPEG2, standard and enhance settings
            // stay as the render object has them.
            if (m_IsUpload)
            {
                render.ExportFilename = PbExportManager.WebExportMp4FileName;
                render.ExportType = ExportMediaType.EotMp4;
                render.Mp4AvcQuality = PbExportManager.WebMP4AVCQuality;
                render.OutPoint = PbExportManager.WebExportMp4OutPoint;
            }
            else
            {
                render.ExportFilename = PbExportManager.FilePath;
                render.ExportType = PbExportManager.ExportFileType;
                render.Mp4AvcQuality = PbExportManager.MP4AVCQuality;
                render.AvchdQuality = PbExportManager.AVCHDQuality;
                render.Mpeg2Quality = PbExportManager.MPEG2Quality;
                render.Standard = PbExportManager.VideoMode;
                render.EnhanceVideo = PbExportManager.EnhanceVideo;
            }

            render.AspectType = PbExportManager.ExportAspect;
            render.Priority = ExportPriority.Normal;
            render.AduioChannel = AUDIO_CHANNEL;
            render.Rendermode = RENDER_MODE_TIMELINE;

            m_RenderCommand = render.Operate;
            m_RenderHandler = render.EventHandler;
            m_RenderHandler.OnRenderProgress += new RenderEventHandler(OnRenderProgress);
            m_RenderHandler.OnRenderEnd += new RenderEventHandler(OnRenderEnd);
            m_RenderHandler.OnRenderError += new RenderEventHandler(OnRenderError);

            // State is reset before the start command, so events from the engine thread never see
            // flags from a previous run.
            m_IsSucceed = false;
            m_IsStopped = false;
            m_CancelExisted = false;
            // Reset before the command is raised, so a waiter blocks until this render ends.
            m_Finished.Reset();
            PbProjectMgr.IsFileExporting = true;
            ShowProgress(0);

            m_RenderCommand.Id = RenderCommandID.Start;
            m_RenderCommand.raise_OnCommandChange(null);
            // Stopping is only possible once the start command has been raised.
            m_StopButton.IsEnabled = true;
        }

        /// <summary>
        /// Stops the render; the file export asks the user first (the upload dialog has asked already).
        /// </summary>
        /// <returns>False when the user goes on</returns>
        public bool ExportCancel()
        {
            // The upload skips the question. When no render runs, there is nothing to confirm, so
            // this returns true.
            if (!m_CancelExisted
                && !m_IsUpload
                && MessageBoxResult.Yes != PbMessageBox.ShowConfirmAbortingOutputInfo(m_Parent))
            {
                return false;
            }

            if (!m_CancelExisted)
            {
                StopRender();
            }

            return true;
        }

        /// <summary>
        /// Stops the render because the output drive is gone; Start runs it again when the drive is back.
        /// </summary>
        public void ExportCancelForPortError()
        {
            if (!m_CancelExisted)
            {
                StopRender();
            }
        }

        /// <summary>
        /// Waits until the render has ended.
        /// </summary>
        public void WaitForExportFinished()
        {
            m_Finished.WaitOne();
        }

        private void StopRender()
        {
            // Set before the cancel, so an error the engine raises while cancelling is not
            // reported as a failure.
            m_IsStopped = true;
            // Handlers come off first, so later events from the engine thread are ignored.
            // m_IsStopped covers an error that is already on its way.
            DetachRender();
            m_RenderCommand.Id = RenderCommandID.Cancel;
            m_RenderCommand.raise_OnCommandChange(null);
            EndRender();
        }

        private void DetachRender()
        {
            // "-=" with a new delegate removes the handler, because delegates compare equal by
            // target and method.
            m_RenderHandler.OnRenderProgress -= new RenderEventHandler(OnRenderProgress);
            m_RenderHandler.OnRenderEnd -= new RenderEventHandler(OnRenderEnd);
            m_RenderHandler.OnRenderError -= new RenderEventHandler(OnRenderError);
        }

        private void EndRender()
        {
            // Flags are updated before the event is set, so a waiter that wakes sees the final
            // state.
            m_CancelExisted = true;
            PbProjectMgr.IsFileExporting = false;
            m_Finished.Set();
        }

        private void ShowProgress(double percent)
        {
            this.prgExport.Value = percent;
            // The cast truncates, so 99.7 shows as 99.
            this.txtPercent.Text = string.Format(PbResource.StringLoader.GlobalStringLoader.GetString("D_PRGF_PERCENT"), (int)percent);
        }
        #endregion

        #region Render events (raised on the engine's thread)
        private void OnRenderProgress(object sender, RenderEventArgs e)
        {
            // Runs on the engine thread. BeginInvoke moves the update to the UI thread without
            // blocking the engine.
            this.Dispatcher.BeginInvoke(new Action(() => ShowProgress(e.Progress)));
        }

        private void OnRenderEnd(object sender, RenderEventArgs e)
        {
            // State is changed here on the engine thread, before the UI callback, so
            // WaitForExportFinished returns with IsSucceed already true.
            DetachRender();
            m_IsSucceed = true;
            EndRender();
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                ShowProgress(PERCENT_END);
                m_StopButton.IsEnabled = true;
                if (null != ExportSucceed)
                {
                    ExportSucceed(this, EventArgs.Empty);
                }
            }));
        }

        private void OnRenderError(object sender, RenderEventArgs e)
        {
            DetachRender();
            EndRender();
            // A stopped render, or one whose drive is gone, ends quietly: no message and no
            // ExportError.
            if (m_IsStopped || m_IsPortExit)
            {
                return;
            }

            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                // The MP4 message is shown only for the upload, and only when PbExportManager
                // allows it.
                if (m_IsUpload && PbExportManager.IsCanOuterErrorShow)
                {
                    PbMessageBox.ShowMP4CannotCreateInfo(m_Parent);
                }

                if (null != ExportError)
                {
                    ExportError(this, EventArgs.Empty);
                }
            }));
        }
        #endregion
    }
}
