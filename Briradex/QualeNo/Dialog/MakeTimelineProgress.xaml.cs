using System;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;
using Briradex.QualeNo.State;
using PbCore;
using PbResource;
using Qualeno.EngineFacade;

namespace Briradex.QualeNo.Dialog
{
    /// <summary>
    /// The window of AppState.asMakeTimeline: makes the project's timeline (the engine's BuildTimeline through
    /// PbProjectMgr) on a worker thread while it shows its progress, then goes on to the preview.
    /// Whether the making can start is decided when the window is made (IsMakeTimelineOK); StateManager shows it then.
    /// </summary>
    public partial class MakeTimelineProgress : Window, IMessageBoxParent, System.Windows.Forms.IWin32Window
    {
        #region Fields
        /// <summary>
        /// Fixed in the constructor: false when there is no project or it has no materials.
        /// </summary>
        private bool m_IsMakeTimelineOK;
        private bool m_IsClosed;
        /// <summary>
        /// True from the constructor until OnTimelineMade; while true, the window refuses to close.
        /// </summary>
        private bool m_IsMaking;
        #endregion

        #region C'tor
        public MakeTimelineProgress()
        {
            InitializeComponent();

            StringLoader loader = StringLoader.GlobalStringLoader;
            Title = loader.GetString("PB_CMMN_TITLEBAR_NAME");
            tbMessage.Text = loader.GetString("M_PRGS_STR_1");

            // a movie is made of materials: with none there is nothing to make
            m_IsMakeTimelineOK = (null != PbProjectMgr.CurrentProject && 0 < PbProjectMgr.CurrentProject.MaterialNum);
            // On this path m_IsMaking stays false, so ContentRendered starts no thread and Closing
            // does not block the close.
            if (!m_IsMakeTimelineOK)
            {
                PbMessageBox.ShowNoMaterialToCreatMovie(Application.Current.MainWindow as IMessageBoxParent);
                return;
            }

            PbApplication.AppManager.CurrentApp.Commander.RaiseBeforeMakeTimeline();
            m_IsMaking = true;
            PbProjectMgr.IsMakingTimeline = true;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Whether the making of the timeline could start
        /// </summary>
        public bool IsMakeTimelineOK
        {
            get { return m_IsMakeTimelineOK; }
        }

        /// <summary>
        /// Whether the window is closed already
        /// </summary>
        public bool IsColsed
        {
            get { return m_IsClosed; }
        }
        #endregion

        #region IWin32Window / IMessageBoxParent Members
        public IntPtr Handle
        {
            get { return new WindowInteropHelper(this).Handle; }
        }

        public System.Windows.Forms.IWin32Window WinForm
        {
            get { return this; }
        }

        public Window WPFWindow
        {
            get { return this; }
        }
        #endregion

        #region Making
        /// <summary>
        /// The worker starts only after the first render, so the progress text is on screen before
        /// the engine call begins.
        /// </summary>
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            if (!m_IsMaking)
            {
                return;
            }

            Thread maker = new Thread(MakeTimeline);
            // A background thread does not keep the process alive if the program exits while the
            // engine is still working.
            maker.IsBackground = true;
            maker.Start();
        }

        // worker thread
        private void MakeTimeline()
        {
            Exception error = null;
            try
            {
                PbProjectMgr.MakeTimeline();
            }
            catch (Exception ex)
            {
                error = ex;
            }
            // Any error is handed back to the UI thread instead of being rethrown here, because an
            // unhandled exception on a worker thread ends the process.
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action<Exception>(OnTimelineMade), error);
        }

        /// <summary>
        /// Goes on to the preview once the timeline is made; after an engine error, back to the material screen
        /// </summary>
        private void OnTimelineMade(Exception error)
        {
            // Both flags are cleared before SetState, since a state change that closes this window
            // would be cancelled by Window_Closing while m_IsMaking is true.
            m_IsMaking = false;
            PbProjectMgr.IsMakingTimeline = false;

            FacadeException facadeError = error as FacadeException;
            if (null != facadeError)
            {
                PbProjectMgr.IsMakeTimelineOK = false;
                ErrorCase.ShowErrorMessage(facadeError.ErrorID, this);
                StateManager.SetState(AppState.asMaterial);
                return;
            }
            if (null != error)
            {
                // Capture rethrows other errors on the UI thread and keeps their original stack
                // trace.
                ExceptionDispatchInfo.Capture(error).Throw();
            }

            PbProjectMgr.MakeTimelineFinished();
            // The cast to long drops any fractional part of TimeLength.
            PbProjectMgr.CurrentMovieLength = (long)PbProjectMgr.CurrentProject.TimelineObject.TimeLength;
            PbApplication.AppManager.CurrentApp.Commander.RaiseTimelineMaked();
            StateManager.SetState(AppState.asPreview);
        }
        #endregion

        #region Window Events
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // the engine cannot be stopped while it makes the timeline
            e.Cancel = m_IsMaking;
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            m_IsClosed = true;
        }
        #endregion
    }
}
