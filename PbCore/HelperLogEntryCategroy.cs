namespace PbCore
{
    /// <summary>
    /// Ids of the usage-log entries of the export (passed as uint to IHelperFacade.SubmitEventEntry).
    /// </summary>
    public enum HelperLogEntryCategroy : uint
    {
        /// <summary>A movie was exported (with its template's movie file)</summary>
        LecExport = 0x0500,
        /// <summary>Exported to a file</summary>
        LecExportToFile,
        /// <summary>Exported to a Blu-ray kind of file (AVCHD, HDV, MVC)</summary>
        LecExportToBD,
        /// <summary>Exported to a DVD kind of file (MPEG-2)</summary>
        LecExportToDVD,
        /// <summary>Exported to an MP4 file</summary>
        LecExportToWeb,
        /// <summary>Uploaded to a web service</summary>
        LecExportToOnlyDisk,
        /// <summary>The web service uploaded to</summary>
        LecSaveExportToOnlyDiskService,
        /// <summary>Handed to the disc program</summary>
        LecExportToDiscInOneStep,
        /// <summary>Handed to the disc program with the materials</summary>
        LecExportWithMaterials,
        /// <summary>A 3D project exported as 2D</summary>
        LecExport3DBuilding2D,
        /// <summary>A 3D project uploaded as 2D</summary>
        LecExportToWeb2DFor3DProject,
        /// <summary>Exported with the video enhanced</summary>
        LecExportEnhanceVideo,
        /// <summary>Kind of the Blu-ray file (AVCHD, HDV, MVC)</summary>
        LecSaveExportKindCategory,
        /// <summary>Quality of the Blu-ray file</summary>
        LecSaveExportBDVideoKind,
        /// <summary>Blu-ray file in NTSC</summary>
        LecSaveExportBDVideoKindNTSC,
        /// <summary>Blu-ray file in PAL</summary>
        LecSaveExportBDVideoKindPAL,
        /// <summary>Quality of the MPEG-2 file</summary>
        LecSaveExportMPG2VideoKind,
        /// <summary>DVD file in NTSC</summary>
        LecSaveExportDVDVideoKindNTSC,
        /// <summary>DVD file in PAL</summary>
        LecSaveExportDVDVideoKindPAL,
        /// <summary>Quality of the MP4 file</summary>
        LecSaveExportMP4VideoKind,
        /// <summary>MP4 file in NTSC</summary>
        LecSaveExportVideoKindNTSC,
        /// <summary>MP4 file in PAL</summary>
        LecSaveExportVideoKindPAL,
        /// <summary>Blu-ray file registered in PMB with labels</summary>
        LecZeroBDChoosePMB,
        /// <summary>DVD file registered in PMB with labels</summary>
        LecZeroDVDChoosePMB,
        /// <summary>MP4 file registered in PMB with labels</summary>
        LecWebChoosePMB,
        /// <summary>The disc program was called</summary>
        LecCallToronto,
        /// <summary>The disc program started</summary>
        LecToTorontoSucceeded,
    }
}
