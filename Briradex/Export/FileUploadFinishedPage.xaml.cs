namespace Briradex.Export
{
    using System;
    using System.Diagnostics;
    using System.Windows.Controls;
    using System.Windows.Navigation;

    /// <summary>
    /// Page of FileUploadProgressDlg shown when the movie is uploaded: its address, opened in the browser on a click.
    /// </summary>
    public partial class FileUploadFinishedPage : Page
    {
        public FileUploadFinishedPage(string url)
        {
            this.InitializeComponent();
            this.txtFinished.Text = PbResource.StringLoader.GlobalStringLoader.GetString("D_UPLD_FINISHED_PAGE");
            this.runUrl.Text = url;
            // url must be an absolute URI, because the Uri constructor throws otherwise.
            this.lnkUrl.NavigateUri = new Uri(url);
        }

        private void OnRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // The address opens outside the frame. Handled keeps the hyperlink from navigating the
            // page's own frame.
            Process.Start(e.Uri.AbsoluteUri);
            e.Handled = true;
        }
    }
}
