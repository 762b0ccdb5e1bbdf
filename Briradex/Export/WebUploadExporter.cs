/*
 * Exports the current project as an MP4 into a temporary folder and uploads it to the web service
 * selected in PbExportManager, following the ExporterBase steps. BeforeExport stores the selected
 * service's info in m_ServicesInfo, warns when the movie exceeds that service's duration limit,
 * prepares the upload and, for the personal-space service, records free storage. DoExport must
 * come after it, because its size check reads those fields. The size check chooses an AVC quality
 * and an out point that fit the service's size limit, then a modal progress dialog runs the
 * export. AfterExport removes the progress file and the temp folder and releases manager
 * resources.
 */
namespace Briradex.Export
{
    using System;
    using System.IO;
    using System.Collections.Generic;

    using PbApplication;
    using Qualeno.DataSource.WebData;

    using PbCore;
    using System.Windows;
    using Qualeno.DataSource.RenderData;

    public class WebUploadExporter : ExporterBase
    {
        private const string VIDEOTYPE = "video";
        private const uint MP4_VIDEO_BITRATE_15M = 1875000;
        private const uint MP4_VIDEO_BITRATE_9M = 1125000;
        private const uint MP4_VIDEO_BITRATE_3M = 375000;
        private const uint MP4_VIDEO_BITRATE_768 = 96000;
        private const uint MP4_VIDEO_BITRATE_384 = 48000;
        private const uint MP4_AUDIO_BITRATE = 16000;
        private const uint MESC = 1000;
        /// <summary>
        /// FRAMERATE / FRAMERATEBASE is 30000/1001 frames per second, used to turn milliseconds
        /// into a frame out point.
        /// </summary>
        private const uint FRAMERATEBASE = 1001;
        private const uint FRAMERATE = 30000;
        private const uint TEN_MINUTE = 600000;
        private const uint MP4_VIDEO_HD_HEIGHT = 720;
        private const uint MP4_VIDEO_HD_WIDTH = 1280;
        private const string VMSFIXEDFOLDER = "VMSWebUpload";
        private const string YOUTUBE = "youtube";
        private const string PERSONALSPACE = "personalspace";
        /// <summary>
        /// Set by BeforeExport to the service whose ServiceId matches the selected type.
        /// CaculateFileSize dereferences it, so it must run after a successful BeforeExport.
        /// </summary>
        private IServicesInfo m_ServicesInfo;
        private String m_FileExtense = ".mp4"; 
        /// <summary>
        /// Free storage for the personal-space service, set in BeforeExport. It stays 0 when no
        /// user info is returned, which leaves the size check no room.
        /// </summary>
        private double m_PMOMaxSize;
        private FileUploadProgressDlg m_FileUploadProgress;

        /// <summary>
        /// Preparation task for export
        /// </summary>
        /// <returns>Result</returns>
        protected override ExportResult BeforeExport()
        {
            // Remove a temp folder left over from a previous upload.
            try
            {
                // Same path that CreateRandomFileName builds. Clearing it first keeps files from
                // an earlier run out of this upload, and any failure is ignored.
                string webexportTempdir = System.IO.Path.GetTempPath() + "VMSWebUpload" + "\\";
                if(System.IO.Directory.Exists(webexportTempdir))
                {
                    DeleteTempFolder();
                }
            }
            catch{}
            // Stays ErError on every early return; only a successful PrepareUpload changes it.
            ExportResult res = ExportResult.ErError;
            IList<IServicesInfo> infoList = PbCore.PbFacadeManager.CreateHelperFacde().GetAllServiceInfo();
            string selectedServiceType = PbExportManager.SelectedServiceType;
            foreach (IServicesInfo s in infoList)
            {// Find the IServicesInfo for the selected service type.

                if (s.ServiceId == selectedServiceType)
                {
                    m_ServicesInfo = s;
                    break;
                }
            }
            // No service matches the selected type, so the export stops before any prompt.
            if (m_ServicesInfo == null)
            {
                return res;
            }
            // MaxDuration is treated as seconds and CurrentMovieLength as milliseconds, which is
            // why the limit is multiplied by MESC.
            if (PbProjectMgr.CurrentMovieLength > m_ServicesInfo.MaxDuration * MESC)
            {
                uint sec = m_ServicesInfo.MaxDuration % 60;// sec is the second part of maxDuration,for example maxDuration is 60sec, min is 1min,sec is 0sec
                uint min = (m_ServicesInfo.MaxDuration - sec) / 60;//min is the minute part of maxDuration,for example maxDuration is 90sec, min is 1min, sec is 30sec
                MessageBoxResult dialogRes = PbMessageBox.ShowUploadWarningMessage(this.OwnerWindow as IMessageBoxParent, min, sec);
                // Any answer other than Yes cancels. On Yes the export continues, and
                // CaculateFileSize later caps the output at MaxDuration.
                if (System.Windows.MessageBoxResult.Yes != dialogRes)
                {
                    return res;
                }
            }

            if (!string.IsNullOrEmpty(PbExportManager.SelectedServiceType))
            {
                
                PbCore.PBEnvironment.ServiceType = PbExportManager.SelectedServiceType;
                string type = PbExportManager.SelectedServiceType;
                string fileName = PbExportManager.FileName;
                string outfileName = String.Empty;
                PbCore.MaterialAdvanceCollection pbMaterial = PbMaterialMgr.GetMaterialCollection();
                // Appends the first material's parent folder name, with its leading backslash, to
                // the file name. For C:\clips\trip\a.mp4, Remove gives C:\clips\trip and Substring
                // gives \trip.
                if (pbMaterial[0] != null)
                {
                    string materialPath = pbMaterial[0].Filename;
                    int j = 0;
                    j = materialPath.LastIndexOf('\\');
                    materialPath = materialPath.Remove(j);
                    j = materialPath.LastIndexOf('\\');
                    outfileName = materialPath.Substring(j);
                }
                fileName = fileName + outfileName;
                
                string uploadType = string.Empty;
                // Only 3D templates send an upload type: ExportMode true means 2D, false means 3D.
                // Other projects pass an empty string.
                if (PbProjectMgr.IsCurrent3DTemplate)
                {
                    if (PbExportManager.ExportMode)
                    {
                        uploadType = "2D";
                    }
                    else
                    {
                        uploadType = "3D";
                    }
                }
                bool prepareRes = PbCore.PbFacadeManager.CreateHelperFacde().PrepareUpload(type, fileName, uploadType);
                if (prepareRes)
                {
                    res = ExportResult.ErSucceeded;
                    // After preparing, the helper decides whether the 3D project becomes 2D, and
                    // ExportMode is overwritten to match. That flag later steers CaculateFileSize.
                    if (PbProjectMgr.IsCurrent3DTemplate)
                    {
                        if (PbCore.PbFacadeManager.CreateHelperFacde().Is3Dto2D())
                        {
                            PbExportManager.ExportMode = true;
                        }
                        else
                        {
                            PbExportManager.ExportMode = false;
                        }
                    }
                    if (String.Compare(m_ServicesInfo.ServiceId, PERSONALSPACE, true) == 0)
                    {//PMO upload, get the  avavible storage
                        IUserInfo user = PbFacadeManager.CreateHelperFacde().GetUserInfo();
                        if (user != null)
                        {
                            // Remaining quota, read before rendering so that CaculateFileSize can
                            // fit the file into it.
                            m_PMOMaxSize = user.MaxStorage - user.UsedSpace;
                        }

                    }
                }
            }
           
            return res; 
        }

        /// <summary>
        /// Call render task and finish.
        /// </summary>
        protected override void DoExport()
        {
            // Chooses the quality and the out point. False means even the lowest rate, trimmed,
            // cannot fit, so nothing is rendered or uploaded.
            if (!this.CaculateFileSize())
            {
                PbMessageBox.ShowWebSpaceNotEnoughWaringMessage(this.OwnerWindow as IMessageBoxParent);
                return;
            }
            // Creates the temp folder and a fresh GUID output path before the dialog starts. On
            // failure an error has already been shown.
            if (CreateRandomFileName())
            {
                m_FileUploadProgress = new FileUploadProgressDlg();
                m_FileUploadProgress.Owner = (Window)OwnerWindow;
                AttachFinishHandler(m_FileUploadProgress);
                PbApplication.AppManager.CurrentApp.ExportProgressWindow = m_FileUploadProgress;
                // Blocks until the dialog closes. ExportProgressWindow points at the dialog only
                // for this span and is cleared afterwards.
                m_FileUploadProgress.ShowDialog();

                PbApplication.AppManager.CurrentApp.ExportProgressWindow = null;
            }
            
        }//end of function

        /// <summary>
        /// post export
        /// override base function in ExportBase class
        /// </summary>
        /// <returns>if post export succeeded</returns>
        protected override ExportResult AfterExport()
        {
            // clear progress file.
            if (File.Exists(FileUploadProgressDlg.FilePath))
            {
                try
                {
                    // Failures are ignored so that cleanup continues with the folder.
                    File.Delete(FileUploadProgressDlg.FilePath);
                }
                catch { }
            }

            if (Directory.Exists(PbExportManager.WebExportMp4FileDir))
            {
                try
                {
                    // Directory.Delete without the recursive flag only removes an empty folder. If
                    // files remain, the exception is swallowed and BeforeExport's DeleteTempFolder
                    // removes the folder on the next run.
                    Directory.Delete(PbExportManager.WebExportMp4FileDir);
                }
                catch { }
            }
            // Reset so a later upload does not see the old progress file path.
            FileUploadProgressDlg.FilePath = String.Empty;
            PbExportManager.ReleaseResources();
            return this.ExportRet;
        }

        /// <summary>
        /// Determend for provider availability
        /// </summary>
        /// <returns>determend result</returns>
        public override bool IsAvailable()
        {
                bool isAvailable = false;
                IList<IServicesInfo> allServices = PbCore.PbFacadeManager.CreateHelperFacde().GetAllServiceInfo();
                if (allServices != null)
                {
                    foreach (IServicesInfo service in allServices)
                    {
                        // A single service whose ContentType contains VIDEOTYPE is enough to offer
                        // this exporter.
                        if (service.ContentType.Contains(VIDEOTYPE))
                        {
                            isAvailable = true;
                            break;
                        }
                    }
                }
                return isAvailable;
        }

        /// <summary>
        /// Caculate given file size for the max size of timeline
        /// </summary>
        /// <returns>true if the given file size is larger then need file size</returns>
        private bool CaculateFileSize()
        {
            // Duration to export in milliseconds, capped by the service limit. The 1000L keeps the
            // seconds-to-milliseconds product in 64-bit arithmetic.
            Int64 maxDuration = Math.Min(PbProjectMgr.CurrentMovieLength, m_ServicesInfo.MaxDuration * 1000L);
            // Falls back to the full movie length when the capped value is negative.
            if (maxDuration < 0)
            {
                maxDuration = PbProjectMgr.CurrentMovieLength;
            }

            // -1 means no out point, so the whole movie is exported. Otherwise the cap becomes a
            // frame index at 30000/1001 fps, using integer division: 600000 ms gives 600000 *
            // 30000 / 1001 / 1000 = 17982.
            if (maxDuration == PbProjectMgr.CurrentMovieLength)
            {
                PbExportManager.WebExportMp4OutPoint = -1;
            }
            else
            {//Basickly export from the begining, so the framer rate is 1001/30000.
                PbExportManager.WebExportMp4OutPoint = (int)(  maxDuration * FRAMERATE / FRAMERATEBASE / MESC);
            }
            double maxSize = 0;
            if (String.Compare(m_ServicesInfo.ServiceId, PERSONALSPACE, true) == 0)
            {//PMO 
                maxSize = m_PMOMaxSize;
                // 3D personal-space exports are only accepted at AVC_HP_15M. If that rate does not
                // fit, they fail without trying a lower tier or trimming.
                if (!PbExportManager.ExportMode) //3D
                {
                    if (maxSize > maxDuration * (MP4_VIDEO_BITRATE_15M + MP4_AUDIO_BITRATE) / MESC)
                    {
                        PbExportManager.WebMP4AVCQuality = RenderMP4AVCQuality.AVC_HP_15M;
                        return true;
                    }
                    return false;
                }
            }
            else
            {
                maxSize = m_ServicesInfo.MaxSize;
            }

            bool returnFlag = false;
            // Tiers are tried from the highest rate down. Each threshold is duration times
            // combined per-second rate over MESC, in whole numbers. Example: 60000 ms needs more
            // than 60000 * 1141000 / 1000 = 68460000 for this tier.
            if (maxSize > maxDuration * (MP4_VIDEO_BITRATE_9M + MP4_AUDIO_BITRATE) / MESC)
            {
                // YouTube without the HD option stays at the standard AVC_HP_3E setting even when
                // there is room for more.
                if (String.Compare(PbExportManager.SelectedServiceType,YOUTUBE, StringComparison.OrdinalIgnoreCase) == 0 
                    && !PBEnvironment.WebUploadHD)
                {
                     //Youtuble high(144p,240p,360p,480p) output as avc standard setting, not using highdefinate when only high.
                        PbExportManager.WebMP4AVCQuality = RenderMP4AVCQuality.AVC_HP_3E;
                        returnFlag = true; 
                }
                else
                {
                    // When either limit is not positive, the service is treated as HD. Otherwise
                    // both limits must reach 1280x720 to get AVC_HP_3H.
                    if (m_ServicesInfo.MaxHeight > 0 && m_ServicesInfo.MaxWidth > 0)
                    {
                        if (m_ServicesInfo.MaxHeight < MP4_VIDEO_HD_HEIGHT || m_ServicesInfo.MaxWidth < MP4_VIDEO_HD_WIDTH)
                        {//not hd case, use avc standard setting
                            PbExportManager.WebMP4AVCQuality = RenderMP4AVCQuality.AVC_HP_3E;
                            returnFlag = true;
                        }
                        else
                        {//hd case, use hd setting
                            PbExportManager.WebMP4AVCQuality = RenderMP4AVCQuality.AVC_HP_3H;
                            returnFlag = true;
                        }
                    }
                    else
                    {   //hd case, use hd setting
                        PbExportManager.WebMP4AVCQuality = RenderMP4AVCQuality.AVC_HP_3H;
                        returnFlag = true;
                    }
                }
            }
            else if (maxSize > maxDuration * (MP4_VIDEO_BITRATE_3M + MP4_AUDIO_BITRATE) / MESC)
            {
                PbExportManager.WebMP4AVCQuality = RenderMP4AVCQuality.AVC_HP_3E;
                returnFlag = true;
            }
            else if (maxSize > maxDuration * (MP4_VIDEO_BITRATE_768 + MP4_AUDIO_BITRATE) / MESC)
            {
                PbExportManager.WebMP4AVCQuality = RenderMP4AVCQuality.AVC_MP_768;
                returnFlag = true;
            }
            else if (maxSize > maxDuration * (MP4_VIDEO_BITRATE_384 + MP4_AUDIO_BITRATE) / MESC)
            {
                PbExportManager.WebMP4AVCQuality = RenderMP4AVCQuality.AVC_MP_384;
                returnFlag = true;
            }
            else
            {//cut the data
                // Nothing fits even at the lowest rate, so the length is shortened in whole
                // seconds until it does.
                PbExportManager.WebMP4AVCQuality = RenderMP4AVCQuality.AVC_MP_384;
                Int64 shortData = maxDuration;
                // The uint division gives exactly 64 before the value is converted to double.
                double dataRate = (MP4_VIDEO_BITRATE_384 + MP4_AUDIO_BITRATE) / MESC;
                double desSize = shortData * dataRate;
                // Example: maxSize 3000000 and 60000 ms start at 3840000 and step down to 46000
                // ms, the first length that fits (46000 * 64 = 2944000).
                while (desSize - maxSize > 0)
                {
                    shortData = shortData - MESC;
                    desSize = shortData * dataRate;
                }

                // Replaces the out point set earlier with the trimmed length: 46000 ms gives frame
                // 1378.
                PbExportManager.WebExportMp4OutPoint = (int)(shortData * FRAMERATE / FRAMERATEBASE / MESC);
                // Fails when trimming reaches zero, meaning not even one second fits.
                returnFlag = (0 < shortData);
            }

            return returnFlag;
        }

        /// <summary>
        /// The dialog created by DoExport; null until DoExport first shows it.
        /// </summary>
        public FileUploadProgressDlg FileUploadProgress
        {
            get { return m_FileUploadProgress; }
        }

        #region webupload temp folder
        /// <summary>
        /// Stores both the output folder and the output file path in PbExportManager.
        /// CreateDirectory does nothing if the folder already exists.
        /// </summary>
        public bool CreateRandomFileName()
        {
            bool flag = true;
            try
            {
                string webexportTempdir = System.IO.Path.GetTempPath() + "VMSWebUpload" + "\\";
                System.IO.Directory.CreateDirectory(webexportTempdir);
                PbExportManager.WebExportMp4FileDir = webexportTempdir;
                // Each call yields a new GUID-based name with the .mp4 extension, so repeated
                // exports do not reuse a path.
                PbExportManager.WebExportMp4FileName = webexportTempdir + MakFileName + m_FileExtense;
            }
            catch
            {
                // Any exception, such as an unwritable temp path, shows an error and returns false
                // so that DoExport skips the dialog.
                PbMessageBox.ShowUnKnownErrorInfo(null);
                flag = false;
            }
            return flag;

        }//end of method


        public void DeleteTempFolder()
        {
            try
            {
                string webexportTempdir = System.IO.Path.GetTempPath() + "VMSWebUpload" + "\\";
                if (System.IO.Directory.Exists(webexportTempdir))
                {
                    System.IO.DirectoryInfo dirInfo = new System.IO.DirectoryInfo(webexportTempdir);
                    // Read-only entries would make the recursive delete throw, so their attributes
                    // are cleared first.
                    RemoveReadonlyAttribute(dirInfo);
                    System.IO.Directory.Delete(webexportTempdir, true);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Changes the attribute back from readonly to normal
        /// Reference:http://social.msdn.microsoft.com/Forums/en-US/netfxbcl/thread/9499d5b5-84f8-4b65-9739-f5feebf54fb0
        /// </summary>
        /// <param name="dirInfo">directory to update recursively</param>
        public void RemoveReadonlyAttribute(DirectoryInfo dirInfo)
        {
            //set the attributes of the current directory
            if ((dirInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {
                // Assigning Normal also clears every other attribute, not only ReadOnly.
                dirInfo.Attributes = FileAttributes.Normal;
            }

            foreach (FileInfo fi in dirInfo.GetFiles())
            {
                if ((fi.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    fi.Attributes = FileAttributes.Normal;
                }
            }

            //update the attributes of all subdirectories
            foreach (DirectoryInfo di in dirInfo.GetDirectories())
            {
                // The recursion reaches every level, so files deep inside the folder are cleared
                // too.
                RemoveReadonlyAttribute(di);
            }
        }//end of function

        #endregion

        #region Property
        
        private string MakFileName
        {
            get
            {
                Guid iVariable;
                iVariable = new Guid();
                iVariable = Guid.NewGuid();
                // A new random GUID on each read, in the default hyphenated 36-character form.
                return iVariable.ToString();
            }
        }
        #endregion
    }
}
