namespace Briradex.Export
{
    using System.Windows.Controls;

    /// <summary>
    /// Page of FileExportProgressDlg shown when the file could not be written.
    /// </summary>
    public partial class FileExportErrorPage : Page
    {
        public FileExportErrorPage()
        {
            // InitializeComponent must run first, because it creates txtError.
            this.InitializeComponent();
            this.txtError.Text = PbResource.StringLoader.GlobalStringLoader.GetString("D_PRGF_ERROR_PAGE");
        }
    }
}
