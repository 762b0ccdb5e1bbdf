namespace Qualeno.DataSource.RenderData
{
    /// <summary>Bit rate of an MPEG-2 render</summary>
    public enum RenderMPEG2Quality : int
    {
        /// <summary>
        /// Zero is the default, so an unset quality holds MQ_NINEMBPS.
        /// </summary>
        MQ_NINEMBPS = 0,
        MQ_SIXMBPS,
        MQ_THEREEMBPS,
    }
}
