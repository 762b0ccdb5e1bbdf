/*
 * Defines the fixed sequence each exporter runs and the usage logging that goes with it. Export
 * stores the owner window and calls BeforeExport; only if that returns ErSucceeded does it start
 * SaveExportSetting on a new thread and then run DoExport on the calling thread. AfterExport runs
 * in every case and its value becomes ExportRet. SaveExportSetting reads the current export type
 * from PbExportManager and dispatches to one Save…Setting method, each submitting helper log
 * entries for the chosen format, quality, video standard and options. Subclasses showing a
 * progress window can attach OnExportFinished so the window's finish event stores its own result.
 */
namespace Briradex.Export
{
    using PbCore;
    using Qualeno.DataSource.RenderData;
    using Qualeno.DataSource.TemplateData;
    using PbApplication;
    using System.Windows;

    /// <summary>
    /// Subclasses implement BeforeExport, DoExport, AfterExport and IsAvailable; the base class
    /// fixes the order they run in and keeps the last result.
    /// </summary>
    public abstract class ExporterBase
    {
        #region Main
        /// <summary>
        /// AfterExport is called even when BeforeExport fails, so it must handle DoExport not
        /// having run; e.g. BeforeExport returning ErError skips the thread and DoExport but Export
        /// still returns AfterExport's value.
        /// </summary>
        public ExportResult Export(Window ownerWindow)
        {
            this.OwnerWindow = ownerWindow;

            m_BeforeResult = this.BeforeExport();
            if (m_BeforeResult == ExportResult.ErSucceeded)
            {
                //保存发布设置
                System.Threading.Thread thread = new System.Threading.Thread(this.SaveExportSetting);
                // The logging thread is not joined; it runs alongside DoExport and may still be
                // running after Export returns.
                thread.Start();

                this.DoExport();
            }

            // This overwrites any result OnExportFinished stored while DoExport was running.
            m_ExportResult = this.AfterExport();

            return m_ExportResult;
        }

        /// <summary>
        /// ErError until Export finishes or OnExportFinished fires; afterwards the last value
        /// either of them wrote.
        /// </summary>
        public ExportResult ExportRet
        {
            get { return m_ExportResult; }
        }

        protected abstract ExportResult BeforeExport();

        protected abstract void DoExport();

        protected abstract ExportResult AfterExport();

        public abstract bool IsAvailable();


        public System.Windows.Window OwnerWindow
        {
            get
            {
                return m_OwnerWindow;
            }
            set
            {
                m_OwnerWindow = value;
            }
        }

        #endregion
        private ExportResult m_BeforeResult = ExportResult.ErError;
        private ExportResult m_ExportResult = ExportResult.ErError;
        private Window m_OwnerWindow;

        /// <summary>
        /// Copies the finishing window's result and unsubscribes, so this handler reacts to the
        /// first finish only.
        /// </summary>
        protected void OnExportFinished(IExportProgressWindow sender, ExportProgressFinishedEventArgs e)
        {
            m_ExportResult = e.ExportFinishedResult;

            DetachFinishHandler(sender);
        }

        protected void AttachFinishHandler(IExportProgressWindow window)
        {
            window.ExportFinishedEvent += new ExportProgressFinishedEventHandler(OnExportFinished);
        }

        protected void DetachFinishHandler(IExportProgressWindow window)
        {
            // A new delegate instance still removes the earlier subscription because delegates
            // compare equal by target and method.
            window.ExportFinishedEvent -= new ExportProgressFinishedEventHandler(OnExportFinished);
        }

        /// <summary>
        /// Runs on the worker thread started by Export. Export types outside the three cases log
        /// nothing type-specific, but the template entry below is still submitted.
        /// </summary>
        void SaveExportSetting()
        {
            //发布方法
            switch (PbExportManager.CurrentExportType)
            {
                //本地文件
                case ExportOptionType.EotExportFile:
                    //保存发布文件数据
                    SaveExportFileSetting();
                    break;
                //网络上传
                case ExportOptionType.EotWebUpload:
                    //保存网络上传数据
                    SaveWebUploadSetting();
                    break;
                //刻录到光盘
                case ExportOptionType.EotExportToDisc:
                    //保存刻录光盘数据
                    SaveExportToDiscSetting();
                    break;
            }

            //记录模版的下载情况
            ITemplate templete = PbCore.PbProjectMgr.CurrentProject.TemplateObject;
            // Requires CurrentProject and its TemplateObject to be set; the template's movie file
            // is logged as the detail of the export entry.
            PbCore.PbFacadeManager.CreateHelperFacde().SubmitEventTemplateEntry(
                (uint)PbCore.HelperLogEntryCategroy.LecExport,
                templete.MovieFile);
        }

        /// <summary>
        /// 保存发布文件数据
        /// </summary>
        void SaveExportFileSetting()
        {
            // True only for types with their own settings logger; AVI, Windows Media and FLV leave
            // it false and so log neither the export-to-file nor the 3D2D entry.
            bool needSaveSetting = false;
            switch (PbExportManager.ExportFileType)
            {
                //AVCHD
                case ExportMediaType.EotAVCHD:
                //HDV
                case ExportMediaType.EotHDV:
                //BD
                case ExportMediaType.EotBD:
                    // AVCHD, HDV and BD share SaveExportBDSetting, which tells them apart by
                    // reading ExportFileType again.
                    needSaveSetting = true;
                    //保存BD、AVCHD发布设置
                    SaveExportBDSetting();

                    break;
                //DVD
                case ExportMediaType.EotDVD:
                    needSaveSetting = true;
                    //保存DVD发布设置
                    SaveExportDVDSetting();

                    break;
                //MP4
                case ExportMediaType.EotMp4:
                    // MP4 output is logged through SaveExportWebSetting, which submits
                    // LecExportToWeb and the MP4 quality.
                    needSaveSetting = true;

                    //保存WEB发布设置
                    SaveExportWebSetting();

                    break;
                //AVI
                case ExportMediaType.EotAvi:
                    break;
                //Windows Media
                case ExportMediaType.EotWindowsMedia:
                    break;
                //FLV
                case ExportMediaType.EotFlv:
                    break;
            }

            // These entries follow the type-specific ones, because the switch runs first.
            if (needSaveSetting)
            {
                //记录发布
                PbCore.PbFacadeManager.CreateHelperFacde().SubmitEventEntry((uint)PbCore.HelperLogEntryCategroy.LecExportToFile);

                //记录3D2D
                if (PbProjectMgr.Is3DTo2DCheckBoxChecked)
                {
                    PbCore.PbFacadeManager.CreateHelperFacde().SubmitEventEntry((uint)PbCore.HelperLogEntryCategroy.LecExport3DBuilding2D);
                }
            }
        }

        /// <summary>
        /// 网络上传
        /// </summary>
        private static void SaveExportWebSetting()
        {
            //记录发布到网络
            PbCore.PbFacadeManager.CreateHelperFacde().SubmitEventEntry((uint)PbCore.HelperLogEntryCategroy.LecExportToWeb);

            //记录画质等级
            PbCore.PbFacadeManager.CreateHelperFacde().SubmitEventEntry(
                (uint)PbCore.HelperLogEntryCategroy.LecSaveExportMP4VideoKind,
                PbExportManager.MP4AVCQuality.ToString());

            //记录视频标准
            if (ExportStandar.EoVideoMode_DTS == PbExportManager.VideoMode)
            {
                // A VideoMode of EoVideoMode_DTS is logged as the NTSC kind; any other mode falls
                // to the PAL entry.
                PbCore.PbFacadeManager.CreateHelperFacde().SubmitEventEntry(
                    (uint)PbCore.HelperLogEntryCategroy.LecSaveExportVideoKindNTSC);
            }
            else
            {
                PbCore.PbFacadeManager.CreateHelperFacde().SubmitEventEntry(
                    (uint)PbCore.HelperLogEntryCategroy.LecSaveExportVideoKindPAL);
            }

            //如果安装了pmb，则记录
            if (PbExportManager.IsPMBInstalled)
            {
                //强制保存注册文件夹或者用户选中了注册文件夹
                if (PbExportManager.IsForceToRegisterFolder || 1 == PbCore.PBEnvironment.RegisterFolder)
                {
                    //是否添加Label
                    if (0 != PbExportManager.WithLabels)
                    {
                        // Logged only when all three hold: PMB is installed, the register folder
                        // is forced or RegisterFolder is 1, and WithLabels is nonzero.
                        PbCore.PbFacadeManager.CreateHelperFacde().SubmitEventEntry(
                            (uint)PbCore.HelperLogEntryCategroy.LecWebChoosePMB);
                    }
                }
            }
        }

        /// <summary>
        /// DVD
        /// </summary>
        private static void SaveExportDVDSetting()
        {
            //记录发布到DVD
            PbCore.PbFacadeManager.CreateHelperFacde().SubmitEventEntry((uint)PbCore.HelperLogEntryCategroy.LecExportToDVD);

            //记录画质等级
            PbCore.PbFacadeManager.CreateHelperFacde().SubmitEventEntry(
                (uint)PbCore.HelperLogEntryCategroy.LecSaveExportMPG2VideoKind,
                PbExportManager.MPEG2Quality.ToString());

            //记录视频标准
            if (ExportStandar.EoVideoMode_DTS == PbExportManager.VideoMode)
            {
                // Same DTS-to-NTSC, otherwise-PAL rule as the web logger, using the DVD
                // categories.
                PbCore.PbFacadeManager.CreateHelperFacde().SubmitEventEntry(
                    (uint)PbCore.HelperLogEntryCategroy.LecSaveExportDVDVideoKindNTSC);
            }
            else
            {
                PbCore.PbFacadeManager.CreateHelperFacde().SubmitEventEntry(
                    (uint)PbCore.HelperLogEntryCategroy.LecSaveExportDVDVideoKindPAL);
            }

            //如果安装了pmb，则记录
            if (PbExportManager.IsPMBInstalled)
            {
                //强制保存注册文件夹或者用户选中了注册文件夹
                if (PbExportManager.IsForceToRegisterFolder || 1 == PbCore.PBEnvironment.RegisterFolder)
                {
                    //是否添加Label
                    if (0 != PbExportManager.WithLabels)
                    {
                        // Same three conditions as in SaveExportWebSetting, logged under the DVD
                        // category.
                        PbCore.PbFacadeManager.CreateHelperFacde().SubmitEventEntry(
                            (uint)PbCore.HelperLogEntryCategroy.LecZeroDVDChoosePMB);
                    }
                }
            }
        }

        /// <summary>
        /// BD、AVCHD
        /// </summary>
        private static void SaveExportBDSetting()
        {
            //记录发布到蓝光
            PbCore.PbFacadeManager.CreateHelperFacde().SubmitEventEntry((uint)PbCore.HelperLogEntryCategroy.LecExportToBD);


            // Example: EotAVCHD logs category "AVCHD" with AVCHDQuality as text; EotHDV logs fixed
            // "HDV" and "HDV_25"; any other type, here EotBD, logs "MVC" and "MVC_28".
            if (ExportMediaType.EotAVCHD == PbExportManager.ExportFileType)
            {
                //记录格式类别
                PbCore.PbFacadeManager.CreateHelperFacde().SubmitEventEntry(
                    (uint)PbCore.HelperLogEntryCategroy.LecSaveExportKindCategory, "AVCHD");

                //记录画质等级
                PbCore.PbFacadeManager.CreateHelperFacde().SubmitEventEntry(
                    (uint)PbCore.HelperLogEntryCategroy.LecSaveExportBDVideoKind,
                    PbExportManager.AVCHDQuality.ToString());
            }
            else if(ExportMediaType.EotHDV ==  PbExportManager.ExportFileType)
            {
                //记录格式类别
                PbCore.PbFacadeManager.CreateHelperFacde().SubmitEventEntry(
                    (uint)PbCore.HelperLogEntryCategroy.LecSaveExportKindCategory, "HDV");

                //记录画质等级
                PbCore.PbFacadeManager.CreateHelperFacde().SubmitEventEntry(
                    (uint)PbCore.HelperLogEntryCategroy.LecSaveExportBDVideoKind,
                    "HDV_25");
            }
            else//BD
            {
                //记录格式类别
                PbCore.PbFacadeManager.CreateHelperFacde().SubmitEventEntry(
                    (uint)PbCore.HelperLogEntryCategroy.LecSaveExportKindCategory, "MVC");

                //记录画质等级
                PbCore.PbFacadeManager.CreateHelperFacde().SubmitEventEntry(
                    (uint)PbCore.HelperLogEntryCategroy.LecSaveExportBDVideoKind,
                    "MVC_28");
            }

            //记录视频标准
            if (ExportStandar.EoVideoMode_DTS == PbExportManager.VideoMode)
            {
                PbCore.PbFacadeManager.CreateHelperFacde().SubmitEventEntry(
                    (uint)PbCore.HelperLogEntryCategroy.LecSaveExportBDVideoKindNTSC);
            }
            else
            {
                PbCore.PbFacadeManager.CreateHelperFacde().SubmitEventEntry(
                    (uint)PbCore.HelperLogEntryCategroy.LecSaveExportBDVideoKindPAL);
            }

            //如果安装了pmb，则记录
            if (PbExportManager.IsPMBInstalled)
            {
                //强制保存注册文件夹或者用户选中了注册文件夹
                if (PbExportManager.IsForceToRegisterFolder || 1 == PbCore.PBEnvironment.RegisterFolder)
                {
                    //是否添加Label
                    if (0 != PbExportManager.WithLabels)
                    {
                        // Same three PMB, folder and label conditions, logged under the BD
                        // category.
                        PbCore.PbFacadeManager.CreateHelperFacde().SubmitEventEntry(
                            (uint)PbCore.HelperLogEntryCategroy.LecZeroBDChoosePMB);
                    }
                }
            }

            //如果使用了画质增强
            if (RenderEnhanceVideo.EoUsed == PbExportManager.EnhanceVideo)
            {
                // Video enhancement is recorded only on this AVCHD, HDV and BD path.
                PbCore.PbFacadeManager.CreateHelperFacde().SubmitEventEntry(
                    (uint)PbCore.HelperLogEntryCategroy.LecExportEnhanceVideo);
            }

        }

        /// <summary>
        /// 保存网络上传数据
        /// </summary>
        void SaveWebUploadSetting()
        {
            //保存到本地
            PbCore.PbFacadeManager.CreateHelperFacde().SubmitEventEntry((uint)PbCore.HelperLogEntryCategroy.LecExportToOnlyDisk);
            // The selected service type goes in as the entry's detail text.
            PbCore.PbFacadeManager.CreateHelperFacde().SubmitEventEntry(
                (uint)PbCore.HelperLogEntryCategroy.LecSaveExportToOnlyDiskService,
                PbExportManager.SelectedServiceType);

            //记录3D2D
            if (PbProjectMgr.Is3DTo2DCheckBoxChecked)
            {
                PbCore.PbFacadeManager.CreateHelperFacde().SubmitEventEntry(
                    (uint)PbCore.HelperLogEntryCategroy.LecExportToWeb2DFor3DProject);
            }
        }

        /// <summary>
        /// 保存刻录光盘数据
        /// </summary>
        void SaveExportToDiscSetting()
        {
            //是否输出视频素材
            if (PBEnvironment.WithMaterials == 1)
            {
                // Pairs with DiscExporter, which strips material nodes when WithMaterials is 0; a
                // value other than 0 or 1 neither strips nor logs.
                PbCore.PbFacadeManager.CreateHelperFacde().SubmitEventEntry(
                    (uint)PbCore.HelperLogEntryCategroy.LecExportWithMaterials);
            }

            //记录发布
            PbCore.PbFacadeManager.CreateHelperFacde().SubmitEventEntry((uint)PbCore.HelperLogEntryCategroy.LecExportToDiscInOneStep);
        }
    }
}
