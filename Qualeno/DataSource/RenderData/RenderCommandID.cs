namespace Qualeno.DataSource.RenderData
{
    /// <summary>Commands sent to a render through RenderCommand</summary>
    public enum RenderCommandID : int
    {
        /// <summary>Starts writing the file</summary>
        Start = 0,
        /// <summary>Stops writing and deletes the file</summary>
        Cancel,
    }
}
