namespace Qualeno.DataSource.RenderData
{
    /// <summary>Handles a command sent to a render</summary>
    public delegate void RenderCommandHandler(RenderCommand command, object param);
}
