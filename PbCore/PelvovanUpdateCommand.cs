namespace PbCore
{
    /// <summary>
    /// Commands of the PELVOVAN Update thread (PbPelvovanUpdateManager) and of its OccurErrored event
    /// </summary>
    public enum PelvovanUpdateCommand : int
    {
        /// <summary>
        /// Get a menu caption (update or home page)
        /// </summary>
        GetStringCommand,

        /// <summary>
        /// Open the home page
        /// </summary>
        HomePageCommand,

        /// <summary>
        /// Look for a download when the check interval has passed
        /// </summary>
        DownloadCommand,

        /// <summary>
        /// Show the install dialog of a download
        /// </summary>
        InstallCommand,

        /// <summary>
        /// Find which update menus are enabled
        /// </summary>
        MenuEnableCommand,

        /// <summary>
        /// Check for an update
        /// </summary>
        UpdateCommand,

        /// <summary>
        /// Status query (TemplateAndBGMDlg closes without asking)
        /// </summary>
        QueryPelvovanUpdateStatus,

        /// <summary>
        /// Update client launched (TemplateAndBGMDlg closes on success)
        /// </summary>
        LauchPelvovanUpdateClient,

        /// <summary>
        /// Download started (MaterialDlg closes without asking)
        /// </summary>
        StartDownload,

        /// <summary>
        /// Download cancelled (MaterialDlg closes on success)
        /// </summary>
        CancelDownload,

        /// <summary>
        /// The program is removed (PreviewDlg closes without asking)
        /// </summary>
        RemoveApp,

        /// <summary>
        /// The program is downloaded (PreviewDlg closes on success)
        /// </summary>
        DownloadApp,

        /// <summary>
        /// Download of the auto-update file
        /// </summary>
        DownloadAutoUpDateFile,

        /// <summary>
        /// Download of a module (the update menu is enabled again)
        /// </summary>
        DownloadModule,

        /// <summary>
        /// Download of the resource auto-update file (the update menu is enabled again)
        /// </summary>
        DownloadResourceAutoUpDateFile,

        /// <summary>
        /// Download of every update file (the update menu is enabled again)
        /// </summary>
        DownloadAllUpDateFile
    }
}
