namespace Briradex.Export
{
    using System.Windows;
    using PbCore;

    /// <summary>
    /// Exporter to a file: the file settings dialog, the free space check, then the progress dialog that writes the file.
    /// </summary>
    public class FileExporter : ExporterBase
    {
        #region ExporterBase
        /// <summary>
        /// A file can always be written.
        /// </summary>
        public override bool IsAvailable()
        {
            return true;
        }

        /// <summary>
        /// Shows the file settings; stops when they are cancelled, when the drive is full, or when the user
        /// does not want to fill it.
        /// </summary>
        protected override ExportResult BeforeExport()
        {
            // Cleared first so that an empty path after the dialog means the settings were
            // cancelled. Otherwise a path left from an earlier export would pass as a choice.
            PbExportManager.FilePath = string.Empty;
            FileExportDetailSettingsDlg settingsDlg = new FileExportDetailSettingsDlg();
            settingsDlg.Owner = this.OwnerWindow;
            settingsDlg.ShowDialog();
            if (string.IsNullOrEmpty(PbExportManager.FilePath))
            {
                return ExportResult.ErCanceled;
            }

            IMessageBoxParent parent = this.OwnerWindow as IMessageBoxParent;
            // A drive without enough free space ends as an error, not a cancel, and the user is
            // not asked.
            if (PbExportManager.IsDiscSpaceLess)
            {
                PbMessageBox.ShowFileExportSpaceNotEnoughInfo(parent);
                return ExportResult.ErError;
            }

            // The user is asked only when memory is short, and anything but Yes counts as a
            // cancel. Substring(0, 1) passes the drive letter, e.g. "D" for "D:\movie.mp4".
            if (!PbExportManager.IsMemoryEnough
                && MessageBoxResult.Yes != PbMessageBox.ShowConfirmNotEnoughSpaceInfo(parent, PbExportManager.FilePath.Substring(0, 1)))
            {
                return ExportResult.ErCanceled;
            }

            return ExportResult.ErSucceeded;
        }

        /// <summary>
        /// Writes the file in the progress dialog.
        /// </summary>
        protected override void DoExport()
        {
            FileExportProgressDlg progressDlg = new FileExportProgressDlg();
            progressDlg.Owner = this.OwnerWindow;
            // ShowDialog blocks until the dialog closes, so the finish handler has to be attached
            // before it.
            AttachFinishHandler(progressDlg);
            // The progress window is registered only while the modal dialog is open, and cleared
            // once it returns.
            PbApplication.AppManager.CurrentApp.ExportProgressWindow = progressDlg;
            progressDlg.ShowDialog();
            PbApplication.AppManager.CurrentApp.ExportProgressWindow = null;
        }

        /// <summary>
        /// The result the progress dialog gave.
        /// </summary>
        protected override ExportResult AfterExport()
        {
            // Resources are released whatever the result was.
            PbExportManager.ReleaseResources();
            return this.ExportRet;
        }
        #endregion
    }
}
