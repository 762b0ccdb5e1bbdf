namespace Qualeno.DataSource.ProjectData
{
    /// <summary>How the decoder of a material is used</summary>
    public enum MaterialState : int
    {
        /// <summary>Normal decoding</summary>
        NORMAL = 0,
        /// <summary>Decoding for a quick preview</summary>
        PREVIEW = 1,
    }
}
