namespace Qualeno.DataSource.PreviewData
{
    /// <summary>Handles the preview event raised when the preview fails</summary>
    public delegate void PreviewErrorHandler(object Sender, IPreviewEventArgs Param);
}
