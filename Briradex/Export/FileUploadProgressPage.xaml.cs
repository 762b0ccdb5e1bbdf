namespace Briradex.Export
{
    using System;
    using System.Threading;
    using System.Windows.Controls;
    using PbCore;
    using Qualeno.DataSource.WebData;

    /// <summary>
    /// Page of FileUploadProgressDlg that uploads the written MP4 through the helper's web service and
    /// gives the dialog the address of the movie (FileUploadProgressDlg.UploadFileUrl).
    /// </summary>
    public partial class FileUploadProgressPage : Page
    {
        #region Fields
        private readonly FileUploadProgressDlg m_Owner;
        private Thread m_UploadThread;
        /// <summary>
        /// Both flags are written on one thread (upload or UI) and read on the other, hence
        /// volatile.
        /// </summary>
        private volatile bool m_IsSucceed;
        private volatile bool m_IsCancelled;
        /// <summary>
        /// Starts true, so UploadCancel before Start, or after the upload has ended, returns at
        /// once without touching m_UploadThread.
        /// </summary>
        private bool m_CancelExisted = true;
        #endregion

        #region Events
        /// <summary>
        /// Raised when the movie is uploaded.
        /// </summary>
        public event OnUploadSucceedEventHandler UploadSucceed;

        /// <summary>
        /// Raised when the upload failed.
        /// </summary>
        public event OnUploadErrorEventHandler UploadError;
        #endregion

        #region Constructor
        public FileUploadProgressPage(FileUploadProgressDlg owner)
        {
            this.InitializeComponent();
            m_Owner = owner;
            foreach (IServicesInfo service in PbFacadeManager.CreateHelperFacde().GetAllServiceInfo())
            {
                // There is no break, so the last service with the selected id names the page. With
                // no match, txtService keeps its text from the XAML.
                if (service.ServiceId == PbExportManager.SelectedServiceType)
                {
                    this.txtService.Text = service.Name;
                }
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// True when no upload runs.
        /// </summary>
        public bool CancelExisted
        {
            get { return m_CancelExisted; }
        }

        /// <summary>
        /// True when the movie was uploaded.
        /// </summary>
        public bool IsSucceed
        {
            get { return m_IsSucceed; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Uploads the MP4 on a thread of its own; the dialog's stop button works from now on.
        /// </summary>
        public void Start()
        {
            m_IsSucceed = false;
            m_IsCancelled = false;
            m_CancelExisted = false;
            string file = PbExportManager.WebExportMp4FileName;
            // The file name is read once here, so the upload keeps its file even if
            // WebExportMp4FileName changes or is cleared meanwhile.
            m_UploadThread = new Thread(() => Upload(file));
            // A background thread does not keep the process alive if the application shuts down
            // during an upload.
            m_UploadThread.IsBackground = true;
            m_UploadThread.Start();
            m_Owner.btnStop.IsEnabled = true;
        }

        /// <summary>
        /// Gives up the upload. The service cannot stop one under way: this waits for it to end.
        /// </summary>
        public void UploadCancel()
        {
            if (m_CancelExisted)
            {
                return;
            }

            m_IsCancelled = true;
            // Blocks the calling thread until UploadFile returns. This cannot deadlock with
            // Upload, because Upload only queues UploadEnded and never waits on the dispatcher.
            m_UploadThread.Join();
            m_CancelExisted = true;
        }

        private void Upload(string file)
        {
            string url = PbFacadeManager.CreateHelperFacde().UploadFile(file);
            // A null or empty address counts as a failure.
            if (!string.IsNullOrEmpty(url))
            {
                FileUploadProgressDlg.UploadFileUrl = url;
                m_IsSucceed = true;
            }

            // BeginInvoke rather than Invoke, so this thread never waits for the UI thread.
            // UploadCancel relies on that while it joins.
            this.Dispatcher.BeginInvoke(new Action(UploadEnded));
        }

        private void UploadEnded()
        {
            // A cancelled upload raises neither event and shows no message, whatever its outcome.
            if (m_IsCancelled)
            {
                return;
            }

            m_CancelExisted = true;
            if (m_IsSucceed)
            {
                if (null != UploadSucceed)
                {
                    UploadSucceed(this, EventArgs.Empty);
                }
            }
            else
            {
                if (PbExportManager.IsCanOuterErrorShow)
                {
                    PbMessageBox.ShowCannotUploadInfo(m_Owner);
                }

                if (null != UploadError)
                {
                    UploadError(this, EventArgs.Empty);
                }
            }
        }
        #endregion
    }
}
