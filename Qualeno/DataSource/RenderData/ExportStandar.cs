namespace Qualeno.DataSource.RenderData
{
    /// <summary>Video standard of a render; equal values are one standard</summary>
    public enum ExportStandar : int
    {
        /// <summary>NTSC</summary>
        EsNTSC = 0,
        /// <summary>NTSC (same as EsNTSC)</summary>
        EoVideoMode_DTS = EsNTSC,
        /// <summary>PAL</summary>
        EsPAL = 1,
    }
}
