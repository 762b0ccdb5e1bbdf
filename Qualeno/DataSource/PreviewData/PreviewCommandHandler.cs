namespace Qualeno.DataSource.PreviewData
{
    /// <summary>Handles a command sent to a preview</summary>
    public delegate void PreviewCommandHandler(PreviewCommand command, object param);
}
