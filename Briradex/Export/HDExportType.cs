namespace Briradex.Export
{
    /// <summary>
    /// Kind of an HD file (PBEnvironment.HDType, the entries of the HD file type list).
    /// </summary>
    public enum HDExportType
    {
        /// <summary>HDV 1080i (.m2t)</summary>
        HDV1080i = 0,
        /// <summary>AVCHD 1080i (.m2ts)</summary>
        AVCHD1080i = 1,
        /// <summary>Blu-ray 3D (MVC, .m2ts)</summary>
        MVC = 2,
    }
}
