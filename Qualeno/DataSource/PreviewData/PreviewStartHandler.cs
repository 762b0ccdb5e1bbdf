namespace Qualeno.DataSource.PreviewData
{
    /// <summary>Handles the preview event raised when playing starts</summary>
    public delegate void PreviewStartHandler(object Sender, IPreviewEventArgs Param);
}
