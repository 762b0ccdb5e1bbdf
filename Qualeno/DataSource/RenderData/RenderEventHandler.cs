namespace Qualeno.DataSource.RenderData
{
    /// <summary>Handles a render event</summary>
    public delegate void RenderEventHandler(object sender, RenderEventArgs e);
}
