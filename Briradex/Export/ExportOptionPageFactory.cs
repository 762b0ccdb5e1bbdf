namespace Briradex.Export
{
    /// <summary>
    /// Makes the option page of each kind of export.
    /// </summary>
    public static class ExportOptionPageFactory
    {
        /// <summary>
        /// A new option page of the kind; null for an unknown kind.
        /// </summary>
        public static IExportOptionPage GetExportOptionPage(ExportOptionType type)
        {
            // Each call makes a new page, so callers never share page state.
            switch (type)
            {
                case ExportOptionType.EotExportFile:
                    return new FileExportOptionPage();
                case ExportOptionType.EotWebUpload:
                    return new WebUploadSettingPage();
                case ExportOptionType.EotExportToDisc:
                    return new DiscExportOptionPage();
                default:
                    // Callers must cope with null. FileExportDetailSettingsDlg always asks for
                    // EotExportFile.
                    return null;
            }
        }
    }
}
