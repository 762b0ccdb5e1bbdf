namespace Briradex.Export
{
    using System.IO;
    using System.Windows;
    using PbCore;
    using Qualeno.DataSource.RenderData;
    using Qualeno.DataSource.TemplateData;

    /// <summary>
    /// The settings of an export and its start. The preview calls Initialize, shows MovieExportOptionDlg,
    /// then Export. Settings kept from one run to the next live in PBEnvironment (the registry); the others
    /// last for the export.
    /// </summary>
    public static class PbExportManager
    {
        #region Const
        /// <summary>
        /// Matches the stored VideoFormatExportMgr value for PAL. Every other value yields NTSC.
        /// </summary>
        private const int VIDEO_MODE_PAL = 1;
        #endregion

        #region Fields
        private static ExportMediaType m_ExportFileType = ExportMediaType.EotMp4;
        private static ExportStandar m_VideoMode = ExportStandar.EsNTSC;
        private static RenderAVCHDQuality m_AVCHDQuality = RenderAVCHDQuality.BQ_HIGHPRIORITY;
        private static RenderMPEG2Quality m_MPEG2Quality = RenderMPEG2Quality.MQ_NINEMBPS;
        private static RenderMP4AVCQuality m_MP4AVCQuality = RenderMP4AVCQuality.MQ_HALFHD;
        private static RenderMP4AVCQuality m_WebMP4AVCQuality = RenderMP4AVCQuality.AVC_HP_3E;
        private static RenderEnhanceVideo m_EnhanceVideo = RenderEnhanceVideo.EV_DISABLED;
        private static AspectType m_ExportAspect = AspectType.AspectHD;
        private static string m_FileName = string.Empty;
        private static string m_FilePath = string.Empty;
        private static string m_SelectedServiceType = string.Empty;
        private static string m_WebExportMp4FileDir = string.Empty;
        private static string m_WebExportMp4FileName = string.Empty;
        /// <summary>
        /// -1 means the whole movie is uploaded. Any other value is an out point in frames.
        /// </summary>
        private static int m_WebExportMp4OutPoint = -1;
        private static bool m_ExportMode;
        private static bool m_IsCanOuterErrorShow = true;
        private static bool m_IsDiscSpaceLess;
        private static bool m_IsMemoryEnough = true;
        private static bool m_IsForceToRegisterFolder;
        private static bool m_IsRegisteredFolder;
        private static IExportProgressWindow m_ExportProgressDalog;
        #endregion

        #region Settings kept in PBEnvironment
        /// <summary>
        /// Kind of export chosen in MovieExportOptionDlg.
        /// </summary>
        public static ExportOptionType CurrentExportType
        {
            // The stored int is cast without a range check. A value that is no known kind makes
            // Export do nothing.
            get { return (ExportOptionType)PBEnvironment.OutPutTo; }
            set { PBEnvironment.OutPutTo = (int)value; }
        }

        /// <summary>
        /// Use of the file (MovieOutputFor: 0 HD, 1 SD, 2 WEB).
        /// </summary>
        public static int MovieUseFor
        {
            get { return PBEnvironment.UseFor; }
            set { PBEnvironment.UseFor = value; }
        }

        /// <summary>
        /// HD kind of file (HDExportType).
        /// </summary>
        public static int HDTypeExportMgr
        {
            get { return PBEnvironment.HDType; }
            set { PBEnvironment.HDType = value; }
        }

        /// <summary>
        /// Entry of the AVCHD quality list.
        /// </summary>
        public static int AVCHDQualityExportMgr
        {
            get { return PBEnvironment.AVCHDQuality; }
            set { PBEnvironment.AVCHDQuality = value; }
        }

        /// <summary>
        /// Entry of the MPEG-2 quality list.
        /// </summary>
        public static int MPEG2QualityExportMgr
        {
            get { return PBEnvironment.MPEG2Quality; }
            set { PBEnvironment.MPEG2Quality = value; }
        }

        /// <summary>
        /// Entry of the MP4 quality list.
        /// </summary>
        public static int MP4QualityExportMgr
        {
            get { return PBEnvironment.MP4Quality; }
            set { PBEnvironment.MP4Quality = value; }
        }

        /// <summary>
        /// 1 when the video is enhanced.
        /// </summary>
        public static int OptimizeExportMgr
        {
            get { return PBEnvironment.Optimize; }
            set { PBEnvironment.Optimize = value; }
        }

        /// <summary>
        /// 0 NTSC, 1 PAL.
        /// </summary>
        public static int VideoFormatExportMgr
        {
            get { return PBEnvironment.Format; }
            set { PBEnvironment.Format = value; }
        }

        /// <summary>
        /// Folder the file is written to.
        /// </summary>
        public static string ExportFolderExportMgr
        {
            get { return PBEnvironment.ExporteFolder; }
            set { PBEnvironment.ExporteFolder = value; }
        }

        /// <summary>
        /// 1 when the file gets PMB labels.
        /// </summary>
        public static int WithLabels
        {
            get { return PBEnvironment.WithLabels; }
            set { PBEnvironment.WithLabels = value; }
        }

        /// <summary>
        /// True when Sony PMB is installed.
        /// </summary>
        public static bool IsPMBInstalled
        {
            get
            {
                string path = PBEnvironment.PMBPath;
                // An empty path means not installed. The stored path may name either a file or a
                // folder, and it must still exist.
                return !string.IsNullOrEmpty(path) && (File.Exists(path) || Directory.Exists(path));
            }
        }
        #endregion

        #region Settings of the export
        public static ExportMediaType ExportFileType
        {
            get { return m_ExportFileType; }
            set { m_ExportFileType = value; }
        }

        public static ExportStandar VideoMode
        {
            get { return m_VideoMode; }
            set { m_VideoMode = value; }
        }

        public static RenderAVCHDQuality AVCHDQuality
        {
            get { return m_AVCHDQuality; }
            set { m_AVCHDQuality = value; }
        }

        public static RenderMPEG2Quality MPEG2Quality
        {
            get { return m_MPEG2Quality; }
            set { m_MPEG2Quality = value; }
        }

        public static RenderMP4AVCQuality MP4AVCQuality
        {
            get { return m_MP4AVCQuality; }
            set { m_MP4AVCQuality = value; }
        }

        /// <summary>
        /// Quality of the MP4 uploaded, fitting the service's limits.
        /// </summary>
        public static RenderMP4AVCQuality WebMP4AVCQuality
        {
            get { return m_WebMP4AVCQuality; }
            set { m_WebMP4AVCQuality = value; }
        }

        public static RenderEnhanceVideo EnhanceVideo
        {
            get { return m_EnhanceVideo; }
            set { m_EnhanceVideo = value; }
        }

        /// <summary>
        /// Frame shape of the render (set by InitializeWidthAndHeight).
        /// </summary>
        public static AspectType ExportAspect
        {
            get { return m_ExportAspect; }
        }

        /// <summary>
        /// Name of the file without folder and extension (also the title of an upload).
        /// </summary>
        public static string FileName
        {
            get { return m_FileName; }
            set { m_FileName = value; }
        }

        /// <summary>
        /// File written; empty until the file settings are confirmed.
        /// </summary>
        public static string FilePath
        {
            get { return m_FilePath; }
            set { m_FilePath = value; }
        }

        /// <summary>
        /// Id of the web service uploaded to.
        /// </summary>
        public static string SelectedServiceType
        {
            get { return m_SelectedServiceType; }
            set { m_SelectedServiceType = value; }
        }

        public static string WebExportMp4FileDir
        {
            get { return m_WebExportMp4FileDir; }
            set { m_WebExportMp4FileDir = value; }
        }

        /// <summary>
        /// MP4 written for the upload.
        /// </summary>
        public static string WebExportMp4FileName
        {
            get { return m_WebExportMp4FileName; }
            set { m_WebExportMp4FileName = value; }
        }

        /// <summary>
        /// Last frame of the upload at 30000/1001 frames a second; -1 for the whole movie.
        /// </summary>
        public static int WebExportMp4OutPoint
        {
            get { return m_WebExportMp4OutPoint; }
            set { m_WebExportMp4OutPoint = value; }
        }

        /// <summary>
        /// True when a 3D project is uploaded as 2D.
        /// </summary>
        public static bool ExportMode
        {
            get { return m_ExportMode; }
            set { m_ExportMode = value; }
        }

        /// <summary>
        /// False while a progress dialog asks the user something: errors then show no message of their own.
        /// </summary>
        public static bool IsCanOuterErrorShow
        {
            get { return m_IsCanOuterErrorShow; }
            set { m_IsCanOuterErrorShow = value; }
        }

        /// <summary>
        /// True when the output drive has less than the space kept free.
        /// </summary>
        public static bool IsDiscSpaceLess
        {
            get { return m_IsDiscSpaceLess; }
            set { m_IsDiscSpaceLess = value; }
        }

        /// <summary>
        /// False when the estimated file leaves less than the space kept free.
        /// </summary>
        public static bool IsMemoryEnough
        {
            get { return m_IsMemoryEnough; }
            set { m_IsMemoryEnough = value; }
        }

        public static bool IsForceToRegisterFolder
        {
            get { return m_IsForceToRegisterFolder; }
            set { m_IsForceToRegisterFolder = value; }
        }

        /// <summary>
        /// True when the output folder is registered in PMB.
        /// </summary>
        public static bool IsRegisteredFolder
        {
            get { return m_IsRegisteredFolder; }
            set { m_IsRegisteredFolder = value; }
        }

        /// <summary>
        /// The progress dialog of the running export.
        /// </summary>
        public static IExportProgressWindow ExportProgressDalog
        {
            get { return m_ExportProgressDalog; }
            set { m_ExportProgressDalog = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Starts a new export: the file name from the project, the video standard from the settings, no enhancement.
        /// </summary>
        public static void Initialize()
        {
            string project = PbProjectMgr.CurrentProject.Filename;
            // A project without a file name gets the localised default name.
            m_FileName = string.IsNullOrEmpty(project)
                ? PbResource.StringLoader.GlobalStringLoader.GetString("D_EXP_DEFAULT_FILE_NAME")
                : Path.GetFileNameWithoutExtension(project);
            // Cleared so that a path from an earlier run is never taken as confirmed.
            m_FilePath = string.Empty;
            m_VideoMode = VIDEO_MODE_PAL == VideoFormatExportMgr ? ExportStandar.EsPAL : ExportStandar.EsNTSC;
            // These resets cover only the per-run flags. ExportFileType, the quality values,
            // ExportMode and SelectedServiceType carry over from the previous export.
            m_EnhanceVideo = RenderEnhanceVideo.EV_DISABLED;
            m_WebExportMp4OutPoint = -1;
            m_IsCanOuterErrorShow = true;
            m_IsDiscSpaceLess = false;
            m_IsMemoryEnough = true;
            m_IsForceToRegisterFolder = false;
            // Reflects the folder stored at the time of Initialize. Changing ExportFolderExportMgr
            // later does not update it.
            m_IsRegisteredFolder = PbFacadeManager.CreateHelperFacde().IsRegisteredPath(ExportFolderExportMgr);
        }

        /// <summary>
        /// Runs the exporter of the chosen kind.
        /// </summary>
        public static void Export(Window owner)
        {
            ExporterBase exporter = null;
            switch (CurrentExportType)
            {
                case ExportOptionType.EotExportFile:
                    exporter = new FileExporter();
                    break;
                case ExportOptionType.EotWebUpload:
                    exporter = new WebUploadExporter();
                    break;
                case ExportOptionType.EotExportToDisc:
                    exporter = new DiscExporter();
                    break;
            }

            // A kind outside the three cases exports nothing.
            if (null != exporter)
            {
                exporter.Export(owner);
            }
        }

        /// <summary>
        /// Sets the frame shape of the render: the project's, but a 3D project written as 2D (web: ExportMode;
        /// file: the 3D-to-2D choice or any kind but MVC) gets the 16:9 frame.
        /// </summary>
        public static void InitializeWidthAndHeight()
        {
            // Web upload follows ExportMode alone. Other kinds count as 2D unless the file type is
            // EotBD and the 3D-to-2D box is unchecked.
            bool as2D = ExportOptionType.EotWebUpload == CurrentExportType
                ? m_ExportMode
                : PbProjectMgr.Is3DTo2DCheckBoxChecked || ExportMediaType.EotBD != m_ExportFileType;
            AspectType aspect = PbProjectMgr.CurrentProject.Aspect;
            // Only a Wide3DSize project is changed. For example, a Wide3DSize project written as
            // EotMp4 renders AspectHD, while the same project written as EotBD without the
            // 3D-to-2D box keeps Wide3DSize.
            m_ExportAspect = (AspectType.Wide3DSize == aspect && as2D) ? AspectType.AspectHD : aspect;
        }

        /// <summary>
        /// Forgets the files and the dialog of the export that ended.
        /// </summary>
        public static void ReleaseResources()
        {
            // Only the names are forgotten. The files must be deleted before this call, since the
            // folder name is lost here.
            m_WebExportMp4FileDir = string.Empty;
            m_WebExportMp4FileName = string.Empty;
            m_WebExportMp4OutPoint = -1;
            m_ExportProgressDalog = null;
        }
        #endregion
    }
}
