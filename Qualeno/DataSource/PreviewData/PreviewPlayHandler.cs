namespace Qualeno.DataSource.PreviewData
{
    /// <summary>Handles the preview event raised when the position changes while playing</summary>
    public delegate void PreviewPlayHandler(object Sender, IPreviewEventArgs Param);
}
