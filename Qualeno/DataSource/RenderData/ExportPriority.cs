namespace Qualeno.DataSource.RenderData
{
    /// <summary>Priority of a render against the other work of the computer</summary>
    public enum ExportPriority : int
    {
        /// <summary>
        /// Zero is the enum's default value, so an unset priority reads as Normal.
        /// </summary>
        Normal = 0,
        High,
    }
}
