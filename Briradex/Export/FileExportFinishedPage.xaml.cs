namespace Briradex.Export
{
    using System.Windows.Controls;

    /// <summary>
    /// Page of FileExportProgressDlg shown when the file is written: names the file.
    /// </summary>
    public partial class FileExportFinishedPage : Page
    {
        public FileExportFinishedPage()
        {
            this.InitializeComponent();
            this.txtFinished.Text = PbResource.StringLoader.GlobalStringLoader.GetString("D_PRGF_FINISHED_PAGE");
            // The path is read once; the page is built only on success, so it shows the path
            // written by that export.
            this.txtFilePath.Text = PbExportManager.FilePath;
        }
    }
}
