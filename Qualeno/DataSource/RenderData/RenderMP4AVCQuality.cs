namespace Qualeno.DataSource.RenderData
{
    /// <summary>Quality of an MPEG-4 AVC render: the file export (MQ_*), the web upload (AVC_*) and the easy export (HighProfile)</summary>
    public enum RenderMP4AVCQuality : int
    {
        /// <summary>
        /// Values count up from zero, and the MQ_, AVC_ and HighProfile groups share one range, so
        /// order matters.
        /// </summary>
        MQ_VGA15M = 0,
        MQ_HIGHPRIORITY3M,
        MQ_HIGH,
        MQ_NORMAL,
        MQ_HD,
        MQ_HALFHD,
        MQ_LOWQUALITY,
        MQ_HIGH6,
        MQ_NORMAL6,
        AVC_HP_15M,
        AVC_HP_3E,
        AVC_HP_3H,
        AVC_MP_768,
        AVC_MP_384,
        HighProfile,
    }
}
