namespace Qualeno.DataSource.PreviewData
{
    /// <summary>Handles the preview event raised when the preview goes to another frame</summary>
    public delegate void PreviewSeekHandler(object Sender, IPreviewEventArgs Param);
}
