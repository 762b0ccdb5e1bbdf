namespace Qualeno.DataSource.PreviewData
{
    /// <summary>Handles the preview event raised when playing pauses</summary>
    public delegate void PreviewStopHandler(object Sender, IPreviewEventArgs Param);
}
