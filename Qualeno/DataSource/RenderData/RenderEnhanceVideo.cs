namespace Qualeno.DataSource.RenderData
{
    /// <summary>Whether a render enhances the video; equal values are one setting</summary>
    public enum RenderEnhanceVideo : int
    {
        /// <summary>Not enhanced</summary>
        EV_DISABLED = 0,
        /// <summary>Enhanced</summary>
        EV_ENABLED = 1,
        /// <summary>Enhanced (same as EV_ENABLED)</summary>
        EoUsed = EV_ENABLED,
    }
}
