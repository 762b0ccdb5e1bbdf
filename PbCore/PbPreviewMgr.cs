/*
 * Static helpers create engine preview operators for files, templates, materials, sources,
 * timelines and introduction animations, all through
 * PbManagerBase.Instance.EngineFacade.CreatePreview. Callers then drive playback by filling a
 * PreviewCommand in RaisePreviewCommand, detach their event handlers with the Release methods, and
 * tear down with ReleasePreviewOperator, which sends Destroy and empties the host Border. Starting
 * commands turn screen protection and sleep off through the helper facade, and End or Destroy turn
 * them back on. Get3DDisplayDeviceList maps the stereo devices found by PbStereo3DMgr to the
 * choices offered to the user.
 */
#region Using Directives

using System;
using System.IO;
using System.Windows.Forms;
using System.Windows;
using DataSource = Qualeno.DataSource;
using EngineFacade = Qualeno.EngineFacade;
using PreData = Qualeno.DataSource.PreviewData;
using ProData = Qualeno.DataSource.ProjectData;
using StringLoader = PbResource.StringLoader;
using Qualeno.DataSource.PreviewData;
using Qualeno.DataSource.ProjectData;
using System.Collections.Generic;

#endregion

namespace PbCore
{
    public class PbPreviewMgr : PbManagerBase
    {
        /// <summary>
        /// Decode level used for timeline previews only; file previews pass no level at all.
        /// </summary>
        public const UInt32 PREVIEWLEVEL_DECODELEVEL_DEFAULT = 10;

        /// <summary>
        /// Protected so only subclasses can create instances; every member shown here is static.
        /// </summary>
        protected PbPreviewMgr()
        {
        }

        static PbPreviewMgr()
        {
        }

        public static bool bHasPreviewed = false;

        #region Get Anonymous File Player

        /// <summary>
        /// Returns null for a null or empty name without touching the engine. Unlike the other
        /// getters, any exception from CreatePreview reaches the caller, because the catch rethrows
        /// it.
        /// </summary>
        public static PreData.IPreviewOperator GetFilePlayer(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return null;
            }

            PreData.IPreviewOperator previewOperator = null;
            try
            {
                previewOperator = PbManagerBase.Instance.EngineFacade.CreatePreview(fileName, CreatePreviewLevelForFile());
            }
            catch
            {
                throw;
            }

            return previewOperator;
        }

        /// <summary>
        /// Previews the template's movie file; a null template, a missing movie file and an engine
        /// failure all give null, so callers cannot tell these cases apart.
        /// </summary>
        public static PreData.IPreviewOperator GetTemplatePlayer(DataSource.TemplateData.ITemplate template)
        {
            if (template == null || string.IsNullOrEmpty(template.MovieFile))
            {
                return null;
            }

            PreData.IPreviewOperator previewOperator = null;
            try
            {
                previewOperator = PbManagerBase.Instance.EngineFacade.CreatePreview(template.MovieFile, CreatePreviewLevelForFile());
            }
            catch
            {
            }

            return previewOperator;
        }

        public static PreData.IPreviewOperator GetMeterialPlayer(ProData.IMaterial material)
        {
            if (material == null || string.IsNullOrEmpty(material.Filename))
            {
                return null;
            }

            // The material's TreeDFrameStructure value is cast to uint and appended as "@" plus
            // its decimal digits; inserting at Length is the same as appending, so "clip.mp4" with
            // value 2 becomes "clip.mp4@2", the name handed to the engine.
            uint temp = (uint)material.TreeDFrameStructure;
            int insertPosition = material.Filename.Length;

            string mediaFile = "@";
            mediaFile += temp.ToString();
            mediaFile = material.Filename.Insert(insertPosition, mediaFile);

            PreData.IPreviewOperator previewOperator = null;
            try
            {
                previewOperator = PbManagerBase.Instance.EngineFacade.CreatePreview(mediaFile, CreatePreviewLevelForFile());
            }
            catch
            {
            }

            return previewOperator;
        }

        public static PreData.IPreviewOperator GetMp4Player(string filePath)
        {
            PreData.IPreviewOperator previewOperator = null;
            // Null or empty paths skip the engine and return null; engine errors are swallowed and
            // also give null.
            if (!string.IsNullOrEmpty(filePath))
            {

                try
                {
                    previewOperator = PbManagerBase.Instance.EngineFacade.CreatePreview(filePath, CreatePreviewLevelForFile());
                }
                catch
                {
                }
            }

            return previewOperator;
        }

        public static bool DestroyMp4Player(string filePath)
        {
            // Returns whatever the engine reports for the path; no check is made here that a
            // preview was created for it.
            return PbManagerBase.Instance.EngineFacade.DestroyPreview(filePath);
        }

        public static void BeforeExTimelineChange()
        {
            // Forwards straight to the engine facade; this method and ExTimelineChanged add no
            // state or checks of their own.
            PbManagerBase.Instance.EngineFacade.BeforeExTimelineChange();
        }

        public static void ExTimelineChanged()
        {
            PbManagerBase.Instance.EngineFacade.ExTimelineChanged();
        }

        #endregion//Get Anonymous File Player

        #region Get Timeline Player

        public static PreData.IPreviewOperator GetTimelinePlayer(ProData.ITimeline timeline)
        {
            if (timeline == null)
            {
                return null;
            }

            PreData.IPreviewOperator previewOperator = null;
            try
            {
                // Timelines are the only previews created with an explicit level, taken from
                // CreatePreviewLevelForMovie.
                previewOperator = PbManagerBase.Instance.EngineFacade.CreatePreview(timeline, CreatePreviewLevelForMovie());
            }
            catch
            {
            }

            return previewOperator;
        }

        private static PreData.PreviewLevel CreatePreviewLevelForMovie()
        {
            // Decode level 10 with the fixed preview width and height from PBEnvironment, each
            // cast to uint.
            PreData.PreviewLevel pl = new PreData.PreviewLevel() { DecodeLevel = PREVIEWLEVEL_DECODELEVEL_DEFAULT, Width = (uint)PBEnvironment.PreviewFixedWidth, Height = (uint)PBEnvironment.PreviewFixedHeight };
            return pl;
        }

        private static PreData.PreviewLevel CreatePreviewLevelForFile()
        {
            // Every file-based getter passes this null straight to CreatePreview, so file previews
            // carry no level from this class.
            return null;
        }

        #endregion//Get Timeline Player

        #region Get Source Player

        public static PreData.IPreviewOperator GetSourcePlayer(ProData.ISource source)
        {
            if (source == null || string.IsNullOrEmpty(source.VedioFile))
            {
                return null;
            }

            PreData.IPreviewOperator previewOperator = null;
            // source.Material is read before the try block, so a source with a video file but a
            // null Material throws to the caller instead of returning null. The "@" suffix is
            // built the same way as in GetMeterialPlayer.
            uint temp = (uint)source.Material.TreeDFrameStructure;
            int insertPosition = source.VedioFile.Length;

            string mediaFile = "@";
            mediaFile += temp.ToString();
            mediaFile = source.VedioFile.Insert(insertPosition, mediaFile);
            try
            {
                previewOperator = PbManagerBase.Instance.EngineFacade.CreatePreview(mediaFile, CreatePreviewLevelForFile());
            }
            catch
            {
            }

            return previewOperator;
        }

        #endregion//Get Source Player

        #region IntroductionData Preview

        public static PreData.IPreviewOperator GetIntroductionDataPlayer(IIntroductionData data)
        {
            // Returns null when there is no data or no animation file; engine failures also yield
            // null.
            if (data == null || string.IsNullOrEmpty(data.AnimationFile))
            {
                return null;
            }

            PreData.IPreviewOperator previewOperator = null;
            try
            {
                previewOperator = PbManagerBase.Instance.EngineFacade.CreatePreview(data.AnimationFile, CreatePreviewLevelForFile());
            }
            catch
            {
            }

            return previewOperator;
        }

        #endregion//IntroductionData Preview

        #region Public Methods

        /// <summary>
        /// Does nothing unless border, command and handler are all non-null, and swallows any
        /// exception. It re-enables screen protection and sleep, sends Destroy through the command,
        /// then clears the Border's child so the hosted preview leaves the visual tree.
        /// </summary>
        public static void ReleasePreviewOperator(PreData.PreviewCommand playCommand, PreData.PreviewHandler playHandler, System.Windows.Controls.Border playBorder)
        {
            try
            {
                if (playBorder != null && playCommand != null && playHandler != null)
                {
                    PbFacadeManager.CreateHelperFacde().EnableScreenProtect(true);
                    PbFacadeManager.CreateHelperFacde().EnableSleep(true);

                    playCommand.Id = PreviewCommandID.Destroy;
                    // The id is set before raising so that listeners on the command see Destroy.
                    playCommand.raise_OnCommandChange(null);

                    playBorder.Child = null;

                    playCommand = null;
                    playHandler = null;
                }
            }
            catch
            {
            }
        }

        public static void ReleasePreviewEnd(PreData.PreviewHandler playhandler, PreData.PreviewEndHandler handler)
        {
            // Each Release method only unsubscribes one handler from the given event; a null
            // playhandler throws NullReferenceException.
            playhandler.OnPreviewEnd -= handler;
        }

        public static void ReleasePreviewPlay(PreData.PreviewHandler playhandler, PreData.PreviewPlayHandler handler)
        {
            playhandler.OnPreviewPlay -= handler;
        }

        public static void ReleasePreviewStart(PreData.PreviewHandler playhandler, PreData.PreviewStartHandler handler)
        {
            playhandler.OnPreviewStart -= handler;
        }

        public static void ReleasePreviewSeek(PreviewHandler playhandler, PreviewSeekHandler handler)
        {
            playhandler.OnPreviewSeek -= handler;
        }

        public static void ReleasePreviewStop(PreData.PreviewHandler playhandler, PreData.PreviewStopHandler handler)
        {
            playhandler.OnPreviewStop -= handler;
        }

        public static void ReleasePreviewError(PreData.PreviewHandler playhandler, PreData.PreviewErrorHandler handler)
        {
            playhandler.OnPreviewError -= handler;
        }

        public static void ReleasePreviewSeefrontFaceDetect(PreviewHandler playhandler, PreviewSeefrontFaceDetectHandler handler)
        {
            playhandler.OnPreviewSeefrontFaceDetect -= handler;
        }

        #endregion//Public Methods

        #region Internal Methods

        /// <summary>
        /// Sets the command id, copies the needed numbers from param into wParam, lParam and
        /// zParam, adjusts screen protection and sleep, then raises the change once. A null command
        /// does nothing. Seek, PlayFromStart, PlayAndSeek, Seefront and PlayAndSeekR need at least
        /// one value and ChangeCrossPos needs three, or indexing param throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static void RaisePreviewCommand(PreData.PreviewCommandID playCommandID, PreData.PreviewCommand playCommand, params double[] param)
        {
            if (playCommand != null)
            {
                playCommand.Id = playCommandID;
                switch (playCommandID)
                {
                    case PreData.PreviewCommandID.Play:
                        break;
                    case PreData.PreviewCommandID.Seek:
                        playCommand.wParam = param[0];
                        // A second value is optional for Seek: param {12.5, 1} sets wParam 12.5
                        // and lParam 1, while {12.5} leaves lParam unchanged on the command.
                        if (param.Length > 1)
                        {
                            playCommand.lParam = param[1];
                        }
                        break;
                    case PreData.PreviewCommandID.PlayFromStart:
                        playCommand.wParam = param[0];
                        PbFacadeManager.CreateHelperFacde().EnableScreenProtect(false);
                        PbFacadeManager.CreateHelperFacde().EnableSleep(false);
                        break;
                    // End and Destroy turn screen protection and sleep back on, undoing what the
                    // starting commands switched off.
                    case PreData.PreviewCommandID.End:
                        PbFacadeManager.CreateHelperFacde().EnableScreenProtect(true);
                        PbFacadeManager.CreateHelperFacde().EnableSleep(true);
                        break;
                    case PreData.PreviewCommandID.Stop:
                        break;
                    case PreData.PreviewCommandID.Destroy:
                        PbFacadeManager.CreateHelperFacde().EnableScreenProtect(true);
                        PbFacadeManager.CreateHelperFacde().EnableSleep(true);
                        break;
                    // PlayEnd is grouped with the starting commands here: it switches screen
                    // protection and sleep off.
                    case PreData.PreviewCommandID.PlayEnd:
                        PbFacadeManager.CreateHelperFacde().EnableScreenProtect(false);
                        PbFacadeManager.CreateHelperFacde().EnableSleep(false);
                        break;
                    case PreData.PreviewCommandID.PlayAndSeek:
                        playCommand.wParam = param[0];
                        PbFacadeManager.CreateHelperFacde().EnableScreenProtect(false);
                        PbFacadeManager.CreateHelperFacde().EnableSleep(false);
                        break;

                    case PreData.PreviewCommandID.ChangeCrossPos:
                        playCommand.wParam = param[0];                        
                        playCommand.lParam = param[1];
                        playCommand.zParam = param[2];
                        break;
                    case PreData.PreviewCommandID.Seefront:
                        playCommand.wParam = param[0];
                        break;
                    case PreData.PreviewCommandID.PlayForExTimeLine:
                        break;
                    case PreData.PreviewCommandID.ExTimeLineChange:break;
                    // Takes one to three values; a missing second or third value leaves lParam or
                    // zParam unchanged.
                    case PreData.PreviewCommandID.PlayAndSeekR:
                        playCommand.wParam = param[0];
                        if (param.Length > 1)
                        {
                            playCommand.lParam = param[1];
                        }
                        if (param.Length > 2)
                        {
                            playCommand.zParam = param[2];
                        }
                        PbFacadeManager.CreateHelperFacde().EnableScreenProtect(false);
                        PbFacadeManager.CreateHelperFacde().EnableSleep(false);
                        break;
                    default:
                        break;
                }

                // Listeners are notified only after the fields are set, so they read a complete
                // command; this runs for every id, including ones that set no parameters.
                playCommand.raise_OnCommandChange(null);
            }
        }
        #endregion

        #region Stereo3D

        /// <summary>
        /// Builds the stereo choices offered to the user from the devices PbStereo3DMgr reports.
        /// Other is always appended last, so the result is never empty, even when no device is
        /// found.
        /// </summary>
        public static List<UserSelectDevice> Get3DDisplayDeviceList()
        {
            List<UserSelectDevice> preUserDevice = new List<UserSelectDevice>();
            List<EnumStereo3DDevice> preDevice = PbStereo3DMgr.GetAvailableStereo3DDevice();
            if (preDevice != null && preDevice.Count > 0)
            {
                for (int i = 0; i < preDevice.Count; i++)
                {
                    switch (preDevice[i])
                    {
                        // These four devices collapse into a single NVIDIA_3D_VISION_ETC entry,
                        // added at most once. For example SUPER_D, HDMI_INTEL while not connected,
                        // and PELVOVAN_3D_PANEL give NVIDIA_3D_VISION_ETC, PELVOVAN_3D_PANEL,
                        // Other.
                        case EnumStereo3DDevice.NVIDIA_3D_VISION:
                        case EnumStereo3DDevice.SUPER_D:
                        case EnumStereo3DDevice.HDMI_NVIDIA:
                        case EnumStereo3DDevice.HDMI_INTEL:
                        {
                            if(EnumStereo3DDevice.HDMI_NVIDIA == preDevice[i])
                            {
                                // HDMI devices count only with an MVC licence and the device
                                // connected; continue skips to the next device in the for loop,
                                // not just out of the switch.
                                if (false == PbProjectMgr.IsHaveMVCLisence ||
                                    !PbStereo3DMgr.IsDeviceConnected(EnumStereo3DDevice.HDMI_NVIDIA))
                                {
                                   continue; 	
                                }
                            }
                            if(EnumStereo3DDevice.HDMI_INTEL== preDevice[i])
                            {
                                if (false == PbProjectMgr.IsHaveMVCLisence ||
                                    !PbStereo3DMgr.IsDeviceConnected(EnumStereo3DDevice.HDMI_INTEL))
                                {
                                   continue; 	
                                }
                            }
                            if (!preUserDevice.Contains(UserSelectDevice.NVIDIA_3D_VISION_ETC))
                            {
                                preUserDevice.Add(UserSelectDevice.NVIDIA_3D_VISION_ETC);
                            }
                            break;
                        }

                        case EnumStereo3DDevice.PELVOVAN_3D_PANEL:
                        {
                            preUserDevice.Add(UserSelectDevice.PELVOVAN_3D_PANEL);
                            break;
                        }
                        // Devices matching no case add nothing to the list.
                        default:break;
                    }
                }
            }
            preUserDevice.Add(UserSelectDevice.Other);
            return preUserDevice;
        }

        #endregion
    }
}
