namespace Qualeno.DataSource.PreviewData
{
    /// <summary>Handles the preview event raised when playing reaches the end</summary>
    public delegate void PreviewEndHandler(object Sender, IPreviewEventArgs Param);
}
