namespace Qualeno.DataSource.RenderData
{
    /// <summary>Kind of file a render writes; the export dialog and the exporters name the kinds differently, equal values are one kind</summary>
    public enum ExportMediaType : int
    {
        /// <summary>HDV 1080i (.m2t)</summary>
        EotHDV = 0,
        /// <summary>HDV 1080i (same as EotHDV)</summary>
        TYPE_HD = EotHDV,
        /// <summary>AVCHD 1080i (.m2ts)</summary>
        EotAVCHD = 1,
        /// <summary>AVCHD 1080i (same as EotAVCHD)</summary>
        TYPE_HD_AVCHD_1080i = EotAVCHD,
        /// <summary>Blu-ray 3D (MVC)</summary>
        EotBD = 2,
        /// <summary>Blu-ray 3D (same as EotBD)</summary>
        TYPE_HD_MPEG2 = EotBD,
        /// <summary>DVD quality MPEG-2 (.mpg)</summary>
        EotDVD = 3,
        /// <summary>DVD quality MPEG-2 (same as EotDVD)</summary>
        TYPE_SD_MPEG2 = EotDVD,
        /// <summary>MPEG-4 AVC (.mp4)</summary>
        EotMp4 = 4,
        /// <summary>MPEG-4 AVC (same as EotMp4)</summary>
        TYPE_MP4_AVC = EotMp4,
        /// <summary>MPEG-4 AVC (same as EotMp4)</summary>
        ExportMPEG4_10AVC = EotMp4,
        /// <summary>AVI</summary>
        EotAvi = 5,
        /// <summary>Windows Media</summary>
        EotWindowsMedia = 6,
        /// <summary>Flash video</summary>
        EotFlv = 7,
    }
}
