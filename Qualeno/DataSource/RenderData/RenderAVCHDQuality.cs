namespace Qualeno.DataSource.RenderData
{
    /// <summary>Quality of an AVCHD render</summary>
    public enum RenderAVCHDQuality : int
    {
        /// <summary>
        /// Values count up from zero, so inserting a name shifts every later value.
        /// </summary>
        BQ_VERYHIGH = 0,
        BQ_HIGHPRIORITY,
        BQ_HIGH,
        BQ_NORMAL,
    }
}
