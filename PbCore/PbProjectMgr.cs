/*
 * Keeps one open video project and everything around it in static state. It covers creating,
 * loading and saving the project file, building and destroying its timeline, placing a preview
 * player into a WPF Border, setting preview size and quality, exporting, and switching stereo 3D
 * preview. The actual work goes to the engine facade reached through PbManagerBase.Instance, and
 * outcomes reach other parts of the program through private static events that they join with the
 * Registe/Regist methods. A load takes three calls: RaiseProjectLoadedBegin, LoadProject, then
 * RaiseProjectLoadedEnd, whose event carries the uuid LoadProject saved from the replaced project.
 * Preview calls need BindPlayWindow first, and most members assume CurrentProject is not null.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Controls;
using System.ComponentModel; 
using System.Xml;
using System.Windows.Media.Imaging;
using System.Diagnostics;

using System.IO;
using System.Windows;
using Qualeno.EngineFacade;
using Qualeno.DataSource.PreviewData;
using Qualeno.DataSource.TemplateData;
using Qualeno.DataSource.ProjectData;
using Qualeno.DataSource.RenderData;

namespace PbCore
{
    /// <summary>
    /// Every member is static, so a process has exactly one current project, one preview operator,
    /// one bound Border and one set of flags. Any thread or window that calls in shares and changes
    /// the same state.
    /// </summary>
    public class PbProjectMgr : PbManagerBase
    {
        /// <summary>
        /// The events are private. Subscribers join and leave only through the
        /// Registe/Regist/UnRegiste methods, which ignore null handlers. The events are raised only
        /// through the On... methods near the end of the class, so those methods are where to add
        /// checks that must run before handlers.
        /// </summary>
        private static event LoadProjectBeginEventHandler LoadProjectBegin;
        private static event ProjectLoadingEventHandler ProjectLoading;
        private static event LoadProjectEndEventHandler LoadProjectEnd;
        private static event ProjectCreatingEventHandler ProjectCreating;
        private static event CreateProjectEventHandler CreateProjected;
        private static event SaveProjectEventHandler SaveProjected;
        private static event PreviewSizeOptionChangedEventHandler PreviewSizeOptionChanged;
        private static event LoadProjectErrorEventHander LoadProjectError; 
        private static event TimelinePreviewQualityChangedEventHandler TimelinePreviewQualityChanging;
        private static event TimelinePreviewQualityChangedEventHandler TimelinePreviewQualityChanged;

        private static bool m_bIsMakeTimelineOK = false;
        private static bool m_IsTempProject = false;
        /// <summary>
        /// Indicate whether the current loading project has timeline in it
        /// </summary>
        private static bool m_IsLoadingProjectHasTimeline = false;
        /// <summary>
        /// Indicate whether the project has PV audio file but in there is no source audio file
        /// </summary>
        private static bool m_IsLoadProjectMissAudio = false;
        /// <summary>
        /// Starts true and is set true again only for the duration of CreateProject, so
        /// IsCreatingNew reads true before the first project is created and false after any
        /// CreateProject returns, even a cancelled one.
        /// </summary>
        private static bool m_IsCreatingNew = true;

        /// <summary>
        /// Uuid of the project that was current when LoadProject last started.
        /// RaiseProjectLoadedEnd hands it to LoadProjectEnd handlers so they can tell which project
        /// was replaced. It stays empty if no project existed yet, and keeps the earlier value when
        /// a later load starts with no project.
        /// </summary>
        private static string m_oldProjectguid = String.Empty;
        private static long m_currentMovieLength = 0;
        private static Border m_playBorder = null;
        private static bool m_IsChanged = false;
        private static bool m_IsTimelineMaked = false;
        private static bool m_IsNeverSaved = false;
        /// <summary>
        /// The one open project. CreateProject overwrites it with whatever the facade returns, null
        /// included. LoadProject overwrites it only when the facade returns a project, so a failed
        /// load keeps the previous one.
        /// </summary>
        private static IProject m_CurrentProject = null;
        /// <summary>
        /// UnKnown means the option has not been read yet. GetPreviewSize fills it from
        /// PBEnvironment on first use, and SetPreviewSize writes both here and to PBEnvironment.
        /// ChangePreviewSize reads this field directly and does not trigger the lazy load.
        /// </summary>
        private static PreviewSizeOption m_PreviewSizeOption = PreviewSizeOption.UnKnown;
        /// <summary>
        /// Template tracker made once in the static constructor. CreateProject and
        /// CreateProjectTrack hand out clones rather than this object, so the messages each project
        /// collects stay apart from the template and from each other.
        /// </summary>
        private static ErrorMessager m_ProjectTrack = null;
        /// <summary>
        /// The current player: either the timeline player fetched by GetCurrentProjectPlay or the
        /// MP4 player from GetMp4Play, whichever ran last. DestroyTimeline sets it to null, after
        /// which ChangeQuality returns early and GetPreviewWindow reports no window.
        /// </summary>
        private static IPreviewOperator m_pPreviewOpertor = null;
        /// <summary>
        /// Non-null means a preview window is already bound. GetCurrentProjectPlay uses null to
        /// decide whether to fetch a new timeline player, and ReleasePlayWindow resets it so the
        /// next bind starts over.
        /// </summary>
        private static PreviewWindow m_MoviePreviewWindow = null;
        /// <summary>
        /// Arguments from the timeline player's preview-start event, stored by
        /// previewHander_OnPreviewStart and exposed through PreviewArgs. It stays null until a
        /// preview has started and is not cleared on release.
        /// </summary>
        private static IPreviewEventArgs m_PreviewArgs;
        public static bool IsPreviewQualityWarningShowed = false;

        /// <summary>
        /// Number put into the default file name by CheckIndex. It starts at 1 and rises by one
        /// each time a first save uses the default name for the current number.
        /// </summary>
        private static int m_ProjectIndex = 1;
        private static bool m_IsLoading = false;
        private static bool m_IsMakingTimeline = false;
        private static string m_MP4FileName = String.Empty;
        private static bool m_IsMP4Exporting = false;
        private static bool m_bIsHaveMVCLisece = false;
        private static bool m_bIs3DTo2DCheckBoxChecked = false;

        private static string m_strLastProjectUuid = string.Empty;
        private static bool m_bIsProjectChanged = false;
        private static bool m_IsExecuteQuitCommand = false;
        private static bool m_IsProjectFileReadOnly = false;

        private static bool m_IsLoadMakingTimelineError = false;

        private static bool m_IsLoadMissMaterialMusic = false;

        private static bool m_IsNewProjectForLoadBGM = false;

        private static string m_currentPlayBGMPath = string.Empty;

        private static bool m_IsFileExporting = false;

        private static bool m_isHasChildWindowShowing = false;

        // For stereo 3D preview.
        private static bool m_Is3DPreviewSelectShowed = false;
        private static bool m_IsCurrent3DTemplate = false;

        /// <summary>
        /// None in these three fields means "not read yet". The getters below fetch the persisted
        /// value on first use and keep it, and the setters write through to PBEnvironment.
        /// </summary>
        private static Preview2DMethodEnum m_Preview2DMethod = Preview2DMethodEnum.None;
        private static Preview3DMethodEnum m_Preview3DMethod = Preview3DMethodEnum.None;
        private static UserSelectDevice m_Selected3DDevice = UserSelectDevice.None;
        private static bool m_IsHasNVIDIA3DVisionDevice = false;
        private static bool m_IsShowed3DVisionInitInfo = false;
        private static bool m_IsShowed3DPanelInitInfo = false;
        private static bool m_IsShowed3DExitInfo = false;
        private static bool m_IsPreview2D3DModeChanging = false;
        /// <summary>
        /// Compared against the lower-cased Stereoscopic text of the current template in
        /// IsCurrent3DTemplate.
        /// </summary>
        private static string STRING_TRUE = "true";

        /// <summary>
        /// Runs once before the class is first used. Field initialisers, including the 3D play
        /// helper at the bottom of the class, run before this body.
        /// </summary>
        static PbProjectMgr()
        {
            m_ProjectTrack = ErrorMessager.CreateErrorMessager();
        }

        /// <summary>
        /// Static holder, so there is one shared snapshot of play state. Within this class only
        /// isSetTo2D is read. When it is true, Preview3DMethod reports Preview2D and DetectIs3DMode
        /// returns false, whatever the stored settings say.
        /// </summary>
        public class PLAY_STATUS_STOCK
        {
            public static PlayStatus ps;
            public static double frame;
            public static bool isSetTo2D;
            public static bool isFullScreen;
        }
        public static bool IsProjectFileReadOnly
        {
            get { return m_IsProjectFileReadOnly; }
            set { m_IsProjectFileReadOnly = value; }
        }

        public static bool IsExecuteQuitCommand
        {
            get { return m_IsExecuteQuitCommand; }
            set { m_IsExecuteQuitCommand = value; }
        }

        public static string LastProjectUuid
        {
            get
            {
                return m_strLastProjectUuid;
            }
            set
            {
                m_strLastProjectUuid = value;
            }
        }

        /// <summary>
        /// Path of the background music of the currently played project.
        /// </summary>
        public static string CurrentPlayBGMPath
        {
            get
            {
                return m_currentPlayBGMPath;
            }
            set
            {
                m_currentPlayBGMPath = value;
            }
        }


        public static bool IsProjectChanged
        {
            get { return m_bIsProjectChanged; }
            set { m_bIsProjectChanged = value; }
        }

        public static bool IsMakeTimelineOK
        {
            get { return m_bIsMakeTimelineOK; }
            set { m_bIsMakeTimelineOK = value; }
        }

        public static bool IsTempProject
        {
            get { return m_IsTempProject; }
            set { m_IsTempProject = value; }
        }

        public static bool IsLoadProjectMissAudio
        {
            get { return m_IsLoadProjectMissAudio; }
            set { m_IsLoadProjectMissAudio = value; }
        }
        
        public static bool IsLoadingProjectHasTimeline
        {
            get { return m_IsLoadingProjectHasTimeline; }
            set { m_IsLoadingProjectHasTimeline = value; }
        }
    
        /// <summary>
        /// 判断当前是否正在加载工程
        /// </summary>
        public static bool IsLoading
        {
            get
            {
                return m_IsLoading;
            }
        }

        /// <summary>
        /// 判断当前工程是否被改变和保存
        /// </summary>
        public static bool IsChanged
        {
            get
            {
                return m_IsChanged;
            }
        }

        /// <summary>
        /// 判断当前工程是否已经生成了Timeline，如已经生成，可以导出Timeline工程
        /// </summary>
        public static bool IsTimelineMaked
        {
            get
            {
                return m_IsTimelineMaked;
            }
        }

        /// <summary>
        /// 判断工程是否被创建和保存过
        /// </summary>
        public static bool IsNeverSaved
        {
            get
            {
                // With no project the getter returns whatever it computed last, which is false
                // before any project existed. With a project it is true when the file name is
                // empty or the project is flagged temporary. For example, a temporary project that
                // already has a file name still reads true until SaveProject clears the temporary
                // flag.
                if (CurrentProject != null)
                {
                    if (!String.IsNullOrEmpty(CurrentProject.Filename) && !m_IsTempProject)
                    {
                        m_IsNeverSaved = false;
                    }
                    else
                    {
                        m_IsNeverSaved = true;
                    }
                }
                return m_IsNeverSaved;
            }
        }
        /// <summary>
        /// 判断当前工程是否是新创建的
        /// </summary>
        public static bool IsCreatingNew
        {
            get
            {
                return m_IsCreatingNew;
            }
        }
        public static IProject CurrentProject
        {
            get
            {
                return m_CurrentProject;
            }
        }

        public static int ProjectIndex
        {
            get
            {
                return m_ProjectIndex;
            }
        }

        public static bool IsMakingTimeline
        {
            get { return m_IsMakingTimeline; }
            set { m_IsMakingTimeline = value; }
        }

        public static bool IsMP4Exporting
        {
            get
            {
                return m_IsMP4Exporting;
            }
            set
            {
                m_IsMP4Exporting = value;
            }
        }

        public static bool IsHaveMVCLisence
        {
            get
            {
                return m_bIsHaveMVCLisece;
            }
            set
            {
                m_bIsHaveMVCLisece = value;
            }
        }

        // add for 3d movie output
        public static bool Is3DTo2DCheckBoxChecked
        {
            get
            {
                return m_bIs3DTo2DCheckBoxChecked;
            }
            set
            {
                m_bIs3DTo2DCheckBoxChecked = value;
            }
        }

        public static bool IsFileExporting
        {
            get { return m_IsFileExporting; }
            set { m_IsFileExporting = value; }
        }
        /// <summary>
        /// indicate whether the project load error when making timeline.
        /// Added for solving advance tool exception.
        /// </summary>
        public static bool IsLoadMakingTimelineError
        {
            get { return m_IsLoadMakingTimelineError; }
            set { m_IsLoadMakingTimelineError = value; }
        }


        /// <summary>
        /// Indicate weather loding project missing material or background music
        /// </summary>
        public static bool IsLoadMissMaterialMusic
        {
            get { return m_IsLoadMissMaterialMusic; }
            set { m_IsLoadMissMaterialMusic = value; }
        }

        // Added for CL29603 to indicate that
        // when load a project, the temp project folder has no enough disk space 
        // and is still building temp project with either valid project VM or align VM.
        public static bool IsNewProjectForLoadBGM
        {
            get
            {
                return m_IsNewProjectForLoadBGM;
            }
            set
            {
                m_IsNewProjectForLoadBGM = value;
            }
        }

        public static string TimelineOutFileName
        {
            get
            {
                // The file name is appended straight to VCEOutTimelinePath, so that path must end
                // with a directory separator. ExportTimeline writes to this path and also passes
                // it to the exporter process.
                return PBEnvironment.VCEOutTimelinePath + "VMStory.vce";
            }
        }

        public static string MP4FileName
        {
            get
            {
                return m_MP4FileName;
            }
        }

        public static PreviewWindow MoviePreviewWindow
        {
            get
            {
                return m_MoviePreviewWindow;
            }
        }

        public static long CurrentMovieLength
        {
            get
            {
                return m_currentMovieLength;
            }
            set
            {
                m_currentMovieLength = value;
            }
        }

        public static PbManagerBase MgrInstance
        {
            get
            {
                return PbManagerBase.Instance;
            }
        }
        /// <summary>
        /// Get the aspect of project
        /// </summary>
        public static AspectEntry TimelineAspect
        {
            get
            {
                // Needs a current project. AspectHD and any aspect not listed fall through to
                // 16:9; only Aspect1x1 and Aspect4x3 get their own ratios.
                switch (CurrentProject.Aspect)
                {
                    // Set to 16:9 as default
                    case AspectType.AspectHD:
                    default:
                        return new AspectEntry(16, 9);
                    case AspectType.Aspect1x1: return new AspectEntry(1, 1);
                    case AspectType.Aspect4x3: return new AspectEntry(4, 3);
                }

            }
        }
        
        public static bool Is3DPreviewSelectShowed
        {
            get { return m_Is3DPreviewSelectShowed; }
            set { m_Is3DPreviewSelectShowed = value; }
        }

        public static bool IsDefaultFullScreenState
        { 
            get
            {
                bool isFS = false;
                // True only when the stored 2D method is FullScreenPreview. The first read of
                // Preview2DMethod may load it from PBEnvironment.
                if (Preview2DMethodEnum.FullScreenPreview == Preview2DMethod)
                {
                    isFS = true;
                }
                return isFS; 
            }
        }

        public static bool IsCan3DPlayer
        {
            get
            {
                bool canPlay = false;
                // Two settings must agree: the current template is stereoscopic and the 3D method
                // is full-screen 3D. While PLAY_STATUS_STOCK.isSetTo2D is set, Preview3DMethod
                // reports Preview2D, so this is false then as well.
                if (IsCurrent3DTemplate && (Preview3DMethodEnum.Preview3DFullScreen == Preview3DMethod))
                {
                    canPlay = true;
                }
                return canPlay;
            }
        }

        public static bool Is3DDeviceReadyForUse
        {
            get
            {
                return ((Stereo3DPlayHelper.IsInit) && (Stereo3DPlayHelper.IsConnected))? true : false;
            }
        }

        public static bool IsCurrent3DTemplate
        {
            get
            {
                // Re-evaluated on every read, so the field only mirrors the last answer. Text such
                // as "TRUE" or "True" also counts, because it is lower-cased before the
                // comparison. A missing or non-Template current template gives false.
                Template template = PbTemplateMgr.GetCurrentTemplate() as Template;
                if ((template != null) && (((ITemplate)template).Stereoscopic.ToLower().Equals(STRING_TRUE)))
                {
                    m_IsCurrent3DTemplate = true;
                }
                else
                {
                    m_IsCurrent3DTemplate = false;
                }
                return m_IsCurrent3DTemplate;
            }
        }

        public static Preview2DMethodEnum Preview2DMethod
        {
            get
            {
                // Use cache for better performance, get from registry will cost more time.
                if (Preview2DMethodEnum.None == m_Preview2DMethod)
                {
                    // None doubles as the "not loaded" marker, so if PBEnvironment itself returns
                    // None, every later read goes back to PBEnvironment.
                    m_Preview2DMethod = PBEnvironment.Preview2DMethod;
                }
                return m_Preview2DMethod;
            }
            set
            {
                m_Preview2DMethod = value;
                PBEnvironment.Preview2DMethod = m_Preview2DMethod;
            }
        }

        public static Preview3DMethodEnum Preview3DMethod
        {
            get
            {
                // This override is checked before the cache and leaves m_Preview3DMethod
                // untouched, so clearing isSetTo2D brings back the stored method with no reload.
                if (PLAY_STATUS_STOCK.isSetTo2D)
                {
                    return Preview3DMethodEnum.Preview2D;
                }
                // Use cache for better performance, get from registry will cost more time.
                if (Preview3DMethodEnum.None == m_Preview3DMethod)
                {
                    m_Preview3DMethod = PBEnvironment.Preview3DMethod;
                }
                return m_Preview3DMethod;
            }
            set
            {
                m_Preview3DMethod = value;
                PBEnvironment.Preview3DMethod = m_Preview3DMethod;
            }
        }

        private static bool _IsCurrent3DPlay = false;
        public static bool IsCurrent3DPlay
        {
            get { return _IsCurrent3DPlay; }
            set
            {
                _IsCurrent3DPlay = value;
                // The new mode is also written into the active operator's quality object when both
                // exist. Without an operator, or before a quality was set, only the flag changes.
                if ((m_pPreviewOpertor != null) && (m_pPreviewOpertor.PreviewQuality != null))
                {
                    m_pPreviewOpertor.PreviewQuality.Is3DMode = value;
                }
            }
        }

        public static UserSelectDevice Selected3DDevice
        {
            get 
            {
                // Use cache for better performance, get from registry will cost more time.
                if (UserSelectDevice.None == m_Selected3DDevice)
                {
                    m_Selected3DDevice = PBEnvironment.Selected3DDevice;
                }
                return m_Selected3DDevice;
            }
            set
            {
                m_Selected3DDevice = value;
                PBEnvironment.Selected3DDevice = m_Selected3DDevice;
            }
        }

        private static bool m_IsNVIDIA3DVisionDeviceFound = false;
        public static bool IsHasNVIDIA3DVisionDevice
        {
            get
            {
                // The device list is scanned at most once per process. The found-flag is set
                // before the loop, so a null or empty list also counts as scanned and the answer
                // stays false from then on. The loop stops at the first entry equal to the device
                // value it checks.
                if (!m_IsNVIDIA3DVisionDeviceFound)
                {
                    List<EnumStereo3DDevice> stereo3DDeviceList = PbStereo3DMgr.GetAvailableStereo3DDevice();
                    m_IsNVIDIA3DVisionDeviceFound = true;
                    if (stereo3DDeviceList != null)
                    {
                        for (int i = 0; i < stereo3DDeviceList.Count; i++)
                        {
                            if ( EnumStereo3DDevice.NVIDIA_3D_VISION == stereo3DDeviceList[i])
                            {
                                m_IsHasNVIDIA3DVisionDevice = true;
                                break;
                            }
                        }
                    }
                }

                return m_IsHasNVIDIA3DVisionDevice;
            }
        }

        public static bool IsShowed3DVisionInitInfo
        {
            get { return m_IsShowed3DVisionInitInfo; }
            set { m_IsShowed3DVisionInitInfo = value; }
        }

        public static bool IsShowed3DPanelInitInfo
        {
            get { return m_IsShowed3DPanelInitInfo; }
            set { m_IsShowed3DPanelInitInfo = value; }
        }

        public static bool Show3DExitInfo
        {
            get { return PBEnvironment.Show3DExitInfo; }
            set { PBEnvironment.Show3DExitInfo = value; }
        }

        public static bool IsShowed3DExitInfo
        {
            get { return m_IsShowed3DExitInfo; }
            set { m_IsShowed3DExitInfo = value; }
        }


        public static bool DetectIs3DMode()
        {
            // The result is 3D only when three things hold: play state is not forced to 2D,
            // IsCan3DPlayer is true, and a 3D device has been chosen. For example, a stereoscopic
            // template with full-screen 3D preview but Selected3DDevice at None gives false.
            bool is3DMode = false;

            if (PLAY_STATUS_STOCK.isSetTo2D)
            {
                is3DMode = false;
            }
            else if (IsCan3DPlayer)
            {
                if (UserSelectDevice.None != Selected3DDevice)
                {
                    is3DMode = true;
                }
            }

            return is3DMode;
        }

        public static bool IsPreview2D3DModeChanging
        {
            get { return m_IsPreview2D3DModeChanging; }
            set { m_IsPreview2D3DModeChanging = value; }
        }
        
        #region InitCollectionMethod
        private static string GetTitleReplaceString()
        {
            string title = string.Empty;
            // The literal marker %s is formatted into the resource text as its argument, so the
            // result carries %s in place of that argument for a later substitution.
            title = string.Format(PbResource.StringLoader.GlobalStringLoader.GetString("PB_TITLE_AREA_MSG2"), "%s");

            return title;
        }
       
        private static AspectType GetDefaultAspect()
        {
            // Turns the persisted movie aspect setting into the engine's AspectType. CreateProject
            // uses it as the aspect of every new project.
            return MovieAspectConverter.ConvertAspectType(PBEnvironment.MovieAspect);
        }
        #endregion

        #region Project Operation

        /// <summary>
        /// 创建一个新的工程
        /// </summary>
        public static void CreateProject()
        {
            // Need to refactor.
            m_IsCreatingNew = true;
            // CreateProject will destroy current opetator,
            // so need to stop first.
            PbSourceMgr.StopAttachImage();

            ProjectCreatingEventArgs e = new ProjectCreatingEventArgs();
            // Creating handlers may set Cancel. When they do, the body below is skipped, the
            // current project stays as it was, and only m_IsCreatingNew is reset.
            OnCreatingProject(e);

            if (!e.Cancel)
            {
                try
                {
                    string path = string.Empty;
                    // The facade gets an empty path and a clone of the template tracker. The
                    // result replaces m_CurrentProject even when it is null, and voice and aspect
                    // are set only on a real project.
                    m_CurrentProject = PbManagerBase.Instance.EngineFacade.CreateProject(path, (IProjectTrack)m_ProjectTrack.Clone());
                    if (null != m_CurrentProject)
                    {
                        m_CurrentProject.VoiceChoice = VoiceType.Record;                       
                        m_CurrentProject.Aspect = GetDefaultAspect();
                    }
                }
                catch (FacadeException exc)
                {
                    // After a facade failure the error is shown, but the timeline flag is still
                    // cleared, CreateProjected still fires and the change flag is still reset.
                    // Subscribers may then see the previous project in CurrentProject, because the
                    // assignment never happened.
                    ErrorCase.ShowErrorMessage(exc.ErrorID);
                }
                m_IsTimelineMaked = false;
                OnCreateProject(new CreateProjectEventArgs());
                m_IsChanged = false;
               
            }
            // Need to refactor.
            m_IsCreatingNew = false;
            return;
        }
        /// <summary>
        /// Get a copy object of project track error messager, used for clear old error messages
        /// </summary>
        public static ErrorMessager CreateProjectTrack()
        {
            // Each caller gets its own copy, so clearing its messages leaves the template in
            // m_ProjectTrack as it was.
            return (ErrorMessager)m_ProjectTrack.Clone();
        }

        private static void RepVMSToVMC(string projectName)
        {
            // Rewrites the project file in place before it is loaded. When the text contains the
            // old user-data folder, every occurrence of it, and then of the old install folder, is
            // replaced by its newer counterpart. A file without the old user folder is left
            // untouched, even if it holds the old install folder. I/O and access errors are
            // swallowed, so loading goes ahead with the file as it was.
            string oldInstall = "C:\\Program Files (x86)\\Sony\\PELVOVAN Creations\\PELVOVAN Movie Story";
            string oldUser = "C:\\ProgramData\\Sony Corporation\\PELVOVAN Movie Story";
            string newInstall = "C:\\Program Files (x86)\\Sony\\PELVOVAN Creations\\PELVOVAN Movie Creator";
            string newUser = "C:\\ProgramData\\Sony Corporation\\PELVOVAN Movie Creator";

            string source = string.Empty;
            string mid = string.Empty;
            string dst = string.Empty;
            try
            {
                System.IO.StreamReader sr = new StreamReader(projectName);
                if (null != sr)
                {
                    source = sr.ReadToEnd();
                    if (!source.Contains(oldUser))
                    {
                        sr.Close();
                        sr.Dispose();
                        return;
                    }
                    mid = source.Replace(oldUser, newUser);
                    dst = mid.Replace(oldInstall, newInstall);
                    sr.Close();
                    sr.Dispose();
                }

                // The reader has been closed before this writer opens the same file. The writer
                // overwrites the file from the start with the replaced text.
                System.IO.StreamWriter sw = new StreamWriter(projectName);
                if (null != sw)
                {
                    sw.Write(dst);
                    sw.Close();
                    sw.Dispose();
                }
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }

        /// <summary>
        /// 加载工程
        /// </summary>
        /// <param name="projectName">工程名</param>
        public static void LoadProject(string projectName, IProjectTrack track)
        {
            // Cleared at the start of every load so that a suppression state left from an earlier
            // load cannot hide AddAudio error messages during this one.
            m_IsLoadMakingTimelineError = false;
            // LoadProject may destroy current preview,
            // so need to stop first.
            PbSourceMgr.StopAttachImage();

            if (m_CurrentProject != null)
            {
                // Saved before the facade call so that RaiseProjectLoadedEnd can report the
                // replaced project even when this load fails.
                m_oldProjectguid = m_CurrentProject.Uuid;
            }
            try
            {
                string tempPath = string.Empty;
                RepVMSToVMC(projectName);
                // The facade gets an empty temp path and the caller's tracker. A null result
                // leaves both the project and the timeline flag as they were. The file has already
                // been re-pathed by RepVMSToVMC.
                IProject newPrj = PbManagerBase.Instance.EngineFacade.LoadProject(projectName, String.Empty, tempPath, track);
                if (newPrj != null)
                {
                    m_CurrentProject = newPrj;

                    // The application was shut down when clicked "Play" button in Video Editor.
                    // Add the check for TimelineObject, because it is set to null when project is loaded 
                    // with missing simple pan/zoom music in project file.
                    if (CurrentProject.TimelineObject != null)
                    {
                        m_IsTimelineMaked = true;
                    }
                    else
                    {
                        m_IsTimelineMaked = false;
                    }
                }
            }
            catch (FacadeException exc)
            {
                // A facade failure is not shown here. It goes to LoadProjectError subscribers, and
                // CurrentProject stays the previous project.
                OnProjectLoadError(new LoadProjectErrorEventArgs(exc));
            }
        }
        /// <summary>
        /// 当工程加载开始时，调用所有注册的加载工程处理事件
        /// </summary>
        public static bool RaiseProjectLoadedBegin()
        {
            // OnProjectLoadBegin reloads the templates and cancels when there are none, lets
            // handlers cancel too, and then marks loading as started. A cancel undoes that mark
            // here, so IsLoading reads false. Returns true when the load should not go ahead.
            LoadProjectBeginEventArgs e = new LoadProjectBeginEventArgs();
            OnProjectLoadBegin(e);
            // Reset the initial value because project load is not succeed.
            // This is caused by there is no template in SDK mode.
            if (e.Cancel)
            {
                m_IsLoading = false;
            }

            return e.Cancel;
        }
        /// <summary>
        /// 当工程加载结束时，调用所有注册的结束加载工程时处理的方法
        /// </summary>
        public static void RaiseProjectLoadedEnd(bool success)
        {
            // m_IsLoading clears only on success, inside OnProjectLoadEnd. m_IsChanged clears
            // whatever the outcome, so a failed load leaves IsLoading true but IsChanged false.
            OnProjectLoadEnd(new LoadProjectEndEventArgs(m_oldProjectguid, success));
            m_IsChanged = false;
        }

       
        /// <summary>
        /// 保存当前工程
        /// </summary>
        public static void SaveProject(string projectName, bool IsMusicProtected, IntPtr Hwnd)
        {
            #region Set Wait Cursor
            // The cursor in use is kept so each exit path can put it back. When there was none,
            // the standard arrow is loaded instead.
            IntPtr CurrentCursor = APIs.GetCursor();
            IntPtr WaitCursor = APIs.LoadCursor(IntPtr.Zero, IDC.IDC_WAIT);
            APIs.SetCursor(WaitCursor);
            #endregion
            // Ensure that current project file name is the one which newly saved
            if (String.IsNullOrEmpty(CurrentProject.Filename))
            {
                // Only a project without a file name, one never saved, lets CheckIndex advance the
                // default-name counter.
                CheckIndex(projectName);
            }

            // Without a built timeline the project is saved from its parts: material priorities
            // are stored, the current template is attached and the audio file is re-added. If the
            // audio step fails, the method restores the cursor and returns without saving.
            if (!IsTimelineMaked)
            {
                // Save priority setting first.
                PbMaterialMgr.SaveAllPriority();

                SetTemplate();
                if (!AddAudio(IsMusicProtected))
                {
                    #region Restore Cursor
                    if (IntPtr.Zero != CurrentCursor)
                    {
                        APIs.SetCursor(CurrentCursor);
                    }
                    else
                    {
                        IntPtr Default = APIs.LoadCursor(IntPtr.Zero, IDC.IDC_ARROW);
                        APIs.SetCursor(Default);
                    }
                    #endregion
                    return;
                }
            }
            try
            {
                // On success the save event fires and both the changed and the temporary flag
                // clear, which makes IsNeverSaved false once a file name exists. On failure the
                // error is shown and both flags stay as they were.
                PbManagerBase.Instance.EngineFacade.SaveProject(projectName, m_CurrentProject);
                OnSaveProject(new SaveProjectEventArgs());
                m_IsChanged = false;
                m_IsTempProject = false;
            }
            catch (FacadeException exc)
            {
                ErrorCase.ShowErrorMessage(exc.ErrorID);
            }
            // A non-zero handle lifts the shutdown block that ProjectBeginEdit set when the
            // project changed. This runs even when the save failed.
            if (IntPtr.Zero != Hwnd)
            {
                ProjectEndEdit(Hwnd);
            }

            #region Restore Cursor
            // Keeps the wait cursor up a further 300 ms before it is restored.
            System.Threading.Thread.Sleep(300);
            if (IntPtr.Zero != CurrentCursor)
            {
                APIs.SetCursor(CurrentCursor);
            }
            else
            {
                IntPtr Default = APIs.LoadCursor(IntPtr.Zero, IDC.IDC_ARROW);
                APIs.SetCursor(Default);
            }
            #endregion
        }
        /// <summary>
        /// 保存临时的工程
        /// </summary>
        public static bool SaveTempProject(string projectName, bool IsMusicProtected)
        {
            // Any exception from the facade, not only FacadeException, turns into false. No
            // message, flag or event is touched either way.
            bool bSaveOK = true;
            try
            {
                PbManagerBase.Instance.EngineFacade.SaveTempProject(projectName, m_CurrentProject);
            }
            catch
            {
                bSaveOK = false;
            }

            return bSaveOK;
        }
        

        private static string CheckIndex(string projectName)
        {
            // The resource format is filled with the current counter to build the default name.
            // When the saved file's short name equals it exactly (ordinal, case-sensitive), the
            // counter moves on so the next default name differs. For example, with the counter at
            // 1, saving under the name built for 1 sets it to 2, while any other name leaves it at
            // 1.
            string PRJTMP = string.Format(PbResource.StringLoader.GlobalStringLoader.GetString("D_FILE_STR_S_1_1"), m_ProjectIndex);
            if (PRJTMP.Equals(ShortFileNameConverter.GetShortFileName(projectName), StringComparison.Ordinal))
            {
                m_ProjectIndex++;
            }

            return String.Empty;
        } 
        #endregion

        #region Enable or disable Storage saver
        /// <summary>
        /// Set Storage saver status in idle.
        /// </summary>
        public static void SetProjectChanged(IntPtr Hwnd)
        {
            // Marks the project changed first, then asks ProjectBeginEdit to block system shutdown
            // for the given window.
            m_IsChanged = true;
            ProjectBeginEdit(Hwnd);
        }
        /// <summary>
        /// Reset Storage saver status to normal.
        /// </summary>
        public static void ResetProjectChanged()
        {
            m_IsChanged = false;
        }

        /// <summary>
        /// set power manage state after restore from sleep.
        /// </summary>
        public static void SetPowerManageWindow(IntPtr Hwnd)
        {
            // After resume the shutdown block is put back only when there are unsaved changes.
            if (m_IsChanged)
            {
                ProjectBeginEdit(Hwnd);
            }
        }

        /// <summary>
        /// Dettach power manage state.
        /// </summary>
        public static void DettachPowerManageWindow(IntPtr Hwnd)
        {
            // Removes the block only when there are unsaved changes, the one case in which
            // SetProjectChanged could have set it.
            if (m_IsChanged)
            {
                ProjectEndEdit(Hwnd);
            }
        }

        /// <summary>
        /// Project Edit Start
        /// </summary>
        private static void ProjectBeginEdit(IntPtr Hwnd)
        {
            // The block is applied only when the project has a timeline object. For a project
            // without one, a change sets the flag but does not block shutdown.
            if ((CurrentProject != null)
                && (CurrentProject.TimelineObject != null))
            {
                PbFacadeManager.CreateHelperFacde().AttachHandle(Hwnd);
                PbFacadeManager.CreateHelperFacde().EnableShutDown(false, PbResource.StringLoader.GlobalStringLoader.GetString("PB_SHUTDOWNBLOCK_MSG_PJ"));
            }
        }
        /// <summary>
        /// Project Edit End
        /// </summary>
        private static void ProjectEndEdit(IntPtr Hwnd)
        {
            // Unconditional: shutdown is re-enabled for the handle whether or not a block was ever
            // set.
            PbFacadeManager.CreateHelperFacde().AttachHandle(Hwnd);
            PbFacadeManager.CreateHelperFacde().EnableShutDown(true, String.Empty);
        }
        #endregion
        #region Project Material Operation
        public static bool SetTemplate()
        {
            try
            {
                // Attaches whatever template PbTemplateMgr currently has selected. A facade
                // failure shows its message and returns false.
                CurrentProject.TemplateObject = PbTemplateMgr.GetCurrentTemplate() as ITemplate;
            }
            catch (FacadeException exc)
            {
                ErrorCase.ShowErrorMessage(exc.ErrorID);
                return false;
            }
            return true;
        }
        
        public static IMaterial AddAudio(string filePath)
        {
            IMaterial newMaterial = null;
            if (!String.IsNullOrEmpty(filePath))
            {
                try
                {
                    newMaterial = PbManagerBase.Instance.EngineFacade.AddAudio(CurrentProject, filePath);
                }
                catch (FacadeException exc)
                {

                    // The error flag suppresses exactly one message. When it is set, the message
                    // is skipped and the flag is cleared, so the next failure is shown again. The
                    // method returns null for an empty path or on failure.
                    if (!m_IsLoadMakingTimelineError)
                    {
                        ErrorCase.ShowErrorMessage(exc.ErrorID);
                    }
                    else
                    {
                        // when making timeline error, don't show any ErrorMessage.
                        m_IsLoadMakingTimelineError = false;
                    }
                }
            }
            return newMaterial;
        }

        public static void RemoveAudio(IMaterial material)
        {
            // A null material is ignored. The facade's exceptions are not caught here.
            if (material != null)
            {
                PbManagerBase.Instance.EngineFacade.RemoveAudio(CurrentProject, material);
            }
        }

        public static bool AddAudio(bool IsMusicProtected)
        {
            try
            {
                // Re-adds the project's own audio file. An empty AudioFile counts as success with
                // nothing added. A failure is reported only through the false result, with no
                // message.
                if (!String.IsNullOrEmpty(CurrentProject.AudioFile))
                {
                    PbManagerBase.Instance.EngineFacade.AddAudio(CurrentProject, CurrentProject.AudioFile);
                }
            }
            catch (FacadeException)
            {
                return false;
            }
            return true;
        }
        #endregion

        #region Project Timeline Operation
        public static bool CheckHasTimeline(string fileName)
        {
            bool bHasTimeline = false;
            // The file must pass the project-file check and exist. It then counts as having a
            // timeline when its XML holds at least one drp_edit element. Any read or parse error
            // gives false.
            if (!FileChecker.CheckFile(fileName, FileType.ProjectFile))
            {
                return false;
            }
            
            if (!File.Exists((string)fileName))
            {
                return false;
            }
            // Open project and check the timeline element is exist.
            try
            {
                XmlDocument document = new XmlDocument();
                document.Load(fileName);
                XmlNodeList timeline = document.GetElementsByTagName("drp_edit");
                if (null != timeline)
                {
                    bHasTimeline = (0 != timeline.Count);
                }
            }
            catch
            {
            }
            return bHasTimeline;
        }

        /// <summary>
        /// 制作timeline
        /// </summary>
        public static void MakeTimeline()
        {
            // Only builds; m_IsTimelineMaked is set separately through MakeTimelineFinished, and
            // facade exceptions pass to the caller.
            PbManagerBase.Instance.EngineFacade.BuildTimeline(CurrentProject);

        }

        

        /// <summary>
        /// Clear the audio of the project by adding an empty audio path.
        /// </summary>
        public static void ClearBlackAudio()
        {
            // Unlike AddAudio(string), this sends the empty path to the facade and does not catch
            // its exceptions.
            PbManagerBase.Instance.EngineFacade.AddAudio(CurrentProject, string.Empty);
        }

        /// <summary>
        /// 重置Timeline
        /// </summary>
        public static void DestroyTimeline()
        {
            if (CurrentProject != null)
            {
                // The flag and the operator reference are cleared before the facade call, so they
                // stay cleared even when the destroy fails and its error is shown.
                m_IsTimelineMaked = false;
                m_pPreviewOpertor = null;
                try
                {
                    PbManagerBase.Instance.EngineFacade.DestroyTimeline(CurrentProject);
                }
                catch (FacadeException exc)
                {
                    ErrorCase.ShowErrorMessage(exc.ErrorID);
                }

            }
        }

        public static void MakeTimelineFinished()
        {
            // Once set, SaveProject saves without re-adding template and audio. LoadProject sets
            // the same flag from whether TimelineObject exists.
            m_IsTimelineMaked = true;
        }
        #endregion

        #region Timeline play Operation

        public static void BindPlayWindow(Border playBorder)
        {
            // The Border receives the preview window in GetCurrentProjectPlay and GetMp4Play, and
            // ReleasePlayWindow hands it to PbPreviewMgr, so this must run before those calls.
            m_playBorder = playBorder;
        }

        /// <summary>
        /// On the first bind, with no window yet, this asks PbPreviewMgr for a timeline player,
        /// places the chosen window in the Border, applies size and the stored quality, subscribes
        /// to preview start and returns NotExist. Later binds reuse the existing operator, place
        /// its window for the requested type, resize and return AlreadyExist, with no quality
        /// change and no extra subscription.
        /// </summary>
        public static BindingType GetCurrentProjectPlay(PlayerWindType playerWindType, out PreviewCommand playCommand, out PreviewHandler playHandler)
        {
            BindingType retType = BindingType.None;
            playCommand = null;
            playHandler = null;

            PreviewWindow previewWindow;
            if(m_MoviePreviewWindow == null)
            {
                // The operator is replaced even when no window can be chosen, so a failed first
                // bind still leaves the new player in m_pPreviewOpertor.
                m_pPreviewOpertor = PbPreviewMgr.GetTimelinePlayer(CurrentProject.TimelineObject);
                if (GetPreviewWindow(playerWindType, out previewWindow) && m_pPreviewOpertor != null)
                {
                    m_playBorder.Child = previewWindow;
                    playCommand = m_pPreviewOpertor.Operate;
                    playHandler = m_pPreviewOpertor.PlayHandler;
                    m_MoviePreviewWindow = previewWindow;
                    ChangePreviewSize();
                    ChangeQuality(GetTimelinePreviewQuality(), false);             
                    playHandler.OnPreviewStart += new PreviewStartHandler(previewHander_OnPreviewStart);

                    retType = BindingType.NotExist;
                }
            }
            else 
            {
                if (GetPreviewWindow(playerWindType, out previewWindow))
                {
                    m_playBorder.Child = previewWindow;
                    playCommand = m_pPreviewOpertor.Operate;
                    playHandler = m_pPreviewOpertor.PlayHandler;
                    m_MoviePreviewWindow = previewWindow;
                    ChangePreviewSize();
                    retType = BindingType.AlreadyExist;
                }
            }
            // These checks run after either branch and override its result. For example, an
            // unknown window type on the first bind leaves m_MoviePreviewWindow null, so the
            // result becomes Error rather than None.
            if(m_pPreviewOpertor == null)
            {
                playCommand = null;
                playHandler = null;
                retType = BindingType.Error;
            }
            if(m_MoviePreviewWindow == null)
            {
                playCommand = null;
                playHandler = null;
                retType = BindingType.Error;
            }
            return retType;
        }

        /// <summary>
        /// Maps the caller's window type to one of the operator's three windows. Returns false with
        /// a null window when there is no operator or the type is not listed.
        /// </summary>
        private static bool GetPreviewWindow(PlayerWindType playerWindType, out PreviewWindow previewWindow)
        {
            bool ret = true;
            previewWindow = null;

            if (m_pPreviewOpertor == null)
            {
                return false;
            }

            switch (playerWindType)
            {
                case PlayerWindType.M_PREV:
                    previewWindow = m_pPreviewOpertor.Window;
                    break;
                case PlayerWindType.D_TLINE:
                    previewWindow = m_pPreviewOpertor.Window1;
                    break;
                case PlayerWindType.D_TXT:
                    previewWindow = m_pPreviewOpertor.Window2;
                    break;
                default:
                    ret = false;
                    break;
            }

            return ret;
        }

        public static void SetPreviewPostion()
        {

        }

        /// <summary>
        /// Handler for the timeline player's preview-start event, attached only on a first bind. It
        /// just stores the arguments for PreviewArgs.
        /// </summary>
        static void previewHander_OnPreviewStart(object Sender, IPreviewEventArgs Param)
        {
            m_PreviewArgs = Param;
        }

        public static IPreviewEventArgs PreviewArgs
        {
            get
            {
                return m_PreviewArgs;
            }
        }

        /// <summary>
        /// Shows the current operator's main window in the given Border, which also becomes the
        /// stored Border. m_MoviePreviewWindow is not updated, so ChangePreviewSize resizes
        /// whatever window was bound before.
        /// </summary>
        public static void GetParentProjectPlay(Border playBorder, out PreviewCommand playCommand, out PreviewHandler playHandler)
        {
            if (m_pPreviewOpertor != null)
            {
                m_playBorder = playBorder;
                m_playBorder.Child = m_pPreviewOpertor.Window;
                playCommand = m_pPreviewOpertor.Operate;
                playHandler = m_pPreviewOpertor.PlayHandler;
                ChangePreviewSize();
                // This project is the parent, no need to change the preview quality.
            }
            else
            {
                playCommand = null;
                playHandler = null;
            }
        }

        public static void GetMp4Play(string filePath, out PreviewCommand playCommand, out PreviewHandler playHandler)
        {
            // The MP4 player replaces the current operator, timeline player included. Its
            // ViewWindow becomes the bound window, so later sizing and the "already bound" check
            // in GetCurrentProjectPlay refer to it. Needs BindPlayWindow first.
            m_pPreviewOpertor = PbPreviewMgr.GetMp4Player(filePath);

            if (m_pPreviewOpertor != null)
            {
                m_playBorder.Child = m_pPreviewOpertor.Window;
                playCommand = m_pPreviewOpertor.Operate;
                playHandler = m_pPreviewOpertor.PlayHandler;
                m_MoviePreviewWindow = m_pPreviewOpertor.ViewWindow;
                ChangePreviewSize();
                ChangeQuality(GetTimelinePreviewQuality(), false);

             }
            else
            {
                playCommand = null;
                playHandler = null;
            }
        }

        public static bool DestroyMp4Player(string filePath)
        {
            return PbPreviewMgr.DestroyMp4Player(filePath);
        }

        /// <summary>
        /// Get the preview quality setting.
        /// </summary>
        public static TimelinePreviewQuality GetTimelinePreviewQuality()
        {
            // The stored value goes through its text form, and Enum.Parse accepts either a member
            // name or a number. For example, a stored value equal to (int)HighQuality comes back
            // as HighQuality.
            return (TimelinePreviewQuality)Enum.Parse(typeof(TimelinePreviewQuality),
                                                      PBEnvironment.PreviewQuality.ToString());
        }

        /// <summary>
        /// Change the preview quality of the current preview operator.
        /// </summary>
        /// <param name="quality"></param>
        /// <param name="IsRaiseChangingEvent"></param>
        public static void ChangeQuality(TimelinePreviewQuality quality, bool IsRaiseChangingEvent)
        {
            // Without an operator nothing happens: no events are raised and no setting is saved.
            if (m_pPreviewOpertor == null)
            {
                return;
            }

            if (IsRaiseChangingEvent)
            {
                // The changing event fires before the operator's quality is replaced, so
                // subscribers still see the old state.
                OnTimelinePreviewQualityChanging(new TimelinePreviewQualityChangedEventArgs(quality, IsRaiseChangingEvent));
            }
            IPreviewQuality previewQuality = new PreviewQuality();
            previewQuality.EnumPreviewQuality = (int)quality;
            
            // The size follows the project aspect: 4:3 projects get 4:3 sizes and HD projects
            // 16:9, at heights of 360, 540 or 720. Any other aspect, such as 1x1, leaves
            // PreviewQualityData unset. For example, HighQuality with AspectHD gives 960x540.
            switch (quality)
            {
                case TimelinePreviewQuality.LowLoad:
                    if (CurrentProject.Aspect == AspectType.Aspect4x3)
                    {
                        previewQuality.PreviewQualityData = new Size(480, 360);
                    }
                    else if (CurrentProject.Aspect == AspectType.AspectHD)
                    {
                        previewQuality.PreviewQualityData = new Size(640, 360);
                    }
                    break;                
                case TimelinePreviewQuality.HighQuality:
                    if (CurrentProject.Aspect == AspectType.Aspect4x3)
                    {
                        previewQuality.PreviewQualityData = new Size(720, 540);
                    }
                    else if (CurrentProject.Aspect == AspectType.AspectHD)
                    {
                        previewQuality.PreviewQualityData = new Size(960, 540);
                    }
                    break;
                case TimelinePreviewQuality.ExtraHighQuality:

                    if (CurrentProject.Aspect == AspectType.Aspect4x3)
                    {
                        previewQuality.PreviewQualityData = new Size(960, 720);
                    }
                    else if (CurrentProject.Aspect == AspectType.AspectHD)
                    {
                        previewQuality.PreviewQualityData = new Size(1280, 720);
                    }
                    break;
                case TimelinePreviewQuality.GPUCLBCHECKQuality:
                    {
                        // The facade's recommended decode height picks the level: 720 or more
                        // gives ExtraHighQuality, 540 to 719 gives HighQuality, and lower gives
                        // LowLoad. The enum value is rewritten to that level. For example, a
                        // 1080-high recommendation gives 1280x720 for HD, and a 600-high one gives
                        // HighQuality.
                        uint recomendWidth, recomendHeight;
                        recomendWidth = recomendHeight = 0;
                        PbManagerBase.Instance.EngineFacade.GetRecomendDecodeVideoSize(CurrentProject, ref recomendWidth, ref recomendHeight);
                        if (recomendHeight >= 720)
                        {
                            // Do not support preview full size
                            if (m_CurrentProject.Aspect == AspectType.Aspect4x3)
                            {
                                previewQuality.PreviewQualityData = new Size(960, 720);
                            }
                            else if (m_CurrentProject.Aspect == AspectType.AspectHD)
                            {
                                previewQuality.PreviewQualityData = new Size(1280, 720);
                            }
                            previewQuality.EnumPreviewQuality = (int)TimelinePreviewQuality.ExtraHighQuality;

                        }
                        else if (recomendHeight >= 540)
                        {
                            if (m_CurrentProject.Aspect == AspectType.Aspect4x3)
                            {
                                previewQuality.PreviewQualityData = new Size(720, 540);
                            }
                            else if (m_CurrentProject.Aspect == AspectType.AspectHD)
                            {
                                previewQuality.PreviewQualityData = new Size(960, 540);
                            }
                            previewQuality.EnumPreviewQuality = (int)TimelinePreviewQuality.HighQuality;
                        }
                        else
                        {
                            if (m_CurrentProject.Aspect == AspectType.Aspect4x3)
                            {
                                previewQuality.PreviewQualityData = new Size(480, 360);
                            }
                            else if (m_CurrentProject.Aspect == AspectType.AspectHD)
                            {
                                previewQuality.PreviewQualityData = new Size(640, 360);
                            }
                            previewQuality.EnumPreviewQuality = (int)TimelinePreviewQuality.LowLoad;
                        }
                      
                        break;
                    }
            }
            // The resolved quality goes to the operator and is persisted. The changed event still
            // carries the requested quality, so after GPUCLBCHECKQuality subscribers receive that
            // value rather than the level chosen.
            m_pPreviewOpertor.PreviewQuality = previewQuality;
            
            PBEnvironment.PreviewQuality = previewQuality.EnumPreviewQuality = previewQuality.EnumPreviewQuality;

            OnTimelinePreviewQualityChanged(new TimelinePreviewQualityChangedEventArgs(quality, IsRaiseChangingEvent));

        }

        private static void ChangePreviewSize()
        {
            // Height comes from the stored preview height and width from the aspect: HD uses 16:9
            // and every other aspect 4:3. For example, a height of 360 gives 640 wide for HD and
            // 480 for 4:3 or 1x1. Window resizing is enabled only for FitToWindow, and an UnKnown
            // option leaves it off.
            if (m_MoviePreviewWindow != null)
            {
                m_MoviePreviewWindow.WindowHeight = (PBEnvironment.PreviewHeight);
                if (AspectType.AspectHD == CurrentProject.Aspect)
                {
                    m_MoviePreviewWindow.WindowWidth = PBEnvironment.PreviewHeight * 16d / 9d;
                    m_MoviePreviewWindow.PreviewAspect = 16d / 9d;
                }
                else
                {
                    m_MoviePreviewWindow.WindowWidth = PBEnvironment.PreviewHeight * 4d / 3d;
                    m_MoviePreviewWindow.PreviewAspect = 4d / 3d;
                }

                m_MoviePreviewWindow.EnableWindowChange = ConvertPreviewSizeToBoolean(m_PreviewSizeOption);
            }
        }

        public static void SetPreviewSize(PreviewSizeOption option)
        {
            // Only a real change is persisted and announced. Setting the same option again does
            // not resize the window or raise the event.
            if (m_PreviewSizeOption != option)
            {
                m_PreviewSizeOption = option;
                PBEnvironment.PreviewSize = (int)m_PreviewSizeOption;
                OnPreviewSizeChanged(new PreviewSizeOptionChangedEventArgs(option));
            }
        }

        public static PreviewSizeOption GetPreviewSize()
        {
            if (PreviewSizeOption.UnKnown == m_PreviewSizeOption)
            {
                // Loads the persisted option once. Later reads return the field until
                // SetPreviewSize changes it.
                m_PreviewSizeOption = ConvertPreviewSize(PBEnvironment.PreviewSize);
            }

            return m_PreviewSizeOption;
        }

        private static PreviewSizeOption ConvertPreviewSize(int sizeOption)
        {
            // 0 maps to HundredPercent and 1 to FitToWindow. Any other stored number also maps to
            // HundredPercent.
            if (0 == sizeOption)
            {
                return PreviewSizeOption.HundredPercent;
            }
            else if (1 == sizeOption)
            {
                return PreviewSizeOption.FitToWindow;
            }
            return PreviewSizeOption.HundredPercent;
        }

        private static bool ConvertPreviewSizeToBoolean(PreviewSizeOption option)
        { 
            bool bFit = false;
            switch (option)
            {
                case PreviewSizeOption.FitToWindow:
                    bFit = true;
                    break;
                default:
                    break;
            }

            return bFit;
        }
        #endregion

        #region Timeline export Operation
        public static void ExportTimeline()
        {
            // creat motionpic folder if not exist
            if (!Directory.Exists(PBEnvironment.VCEOutTimelinePath))
            {
                Directory.CreateDirectory(PBEnvironment.VCEOutTimelinePath);
            }

            // The exporter is started only when the export reports success. A false result ends
            // silently, and an exception shows its message and returns. The process is started,
            // not waited on.
            bool isSuccess = false;
            try
            {
                isSuccess = PbManagerBase.Instance.EngineFacade.TimelineExportToFile(TimelineOutFileName, CurrentProject.TimelineObject);
                
            }
            catch (FacadeException exc)
            {
                ErrorCase.ShowErrorMessage(exc.ErrorID);
                return;
            }

            if (isSuccess)
            {
                Process myProcess = new Process();
                ProcessStartInfo pro = new ProcessStartInfo();
                pro.FileName = PBEnvironment.VCExporterPath;

                FillProcessArgument(pro);
                myProcess.StartInfo = pro;

                myProcess.Start();
            }
        }
        public static void ExportMP4(String fileName, out RenderCommand renderCommand, out RenderHandler renderHandler)
        {
            // The render is only configured here. Nothing runs until the caller sends commands
            // through renderCommand. The file name is kept so MP4FileName can report it later.
            IRenderOperator render = PbManagerBase.Instance.EngineFacade.CreateRender(CurrentProject.TimelineObject);
            m_MP4FileName = fileName;
            render.ExportFilename = fileName;
            render.ExportType = ExportMediaType.ExportMPEG4_10AVC;
            render.AspectType = CurrentProject.Aspect;
            render.Mp4AvcQuality = RenderMP4AVCQuality.HighProfile;
            render.Priority = ExportPriority.High;
            render.AduioChannel = 2;
            render.Rendermode = 1;
            renderCommand = render.Operate;
            renderHandler = render.EventHandler;
            
        }

        /// <summary>
        /// Check whether a popup window owned by the main window is showing.
        /// </summary>
        public static bool isHasChildWindowShowing(IntPtr hMainwnd)
        {
            // The flag is reset, then each top-level window of the main window's thread is passed
            // to ThreadWindowProcess with the main handle as lParam. GetWindowThreadProcessId
            // returns the thread id, which overwrites the process id it wrote to the same
            // variable. PopupHwnd is not reset here, so read it only after a true result.
            m_isHasChildWindowShowing = false; // reset the flag
            uint dwThreadId;
            dwThreadId = APIs.GetWindowThreadProcessId(hMainwnd, out dwThreadId);
            APIs.ThreadWindowsCallBack proc = new APIs.ThreadWindowsCallBack(ThreadWindowProcess);
            APIs.EnumThreadWindows((int)dwThreadId, (APIs.ThreadWindowsCallBack)proc, hMainwnd);

            return m_isHasChildWindowShowing;
        }
        public static IntPtr PopupHwnd
        {
            get { return m_PopupHwnd; }
        }

        private static IntPtr m_PopupHwnd = IntPtr.Zero;
        /// <summary>
        /// Matches a window owned by the main window whose style has the system-menu, caption and
        /// visible bits. On a match it records the flag and handle and returns false, which stops
        /// EnumThreadWindows at the first such window.
        /// </summary>
        private static bool ThreadWindowProcess(IntPtr hwnd, IntPtr lParam)
        {
            bool bResult = true;
            if (hwnd != IntPtr.Zero)
            {
                // GWL_HWNDPARENT
                int uParentHandle = APIs.GetWindowLong(hwnd, -8);
                if (uParentHandle == (int)lParam)
                {
                    // GWL_STYLE
                    long uStyle = APIs.GetWindowLong(hwnd, -16);

                    if ((0 != (uStyle & 0x00080000L))      // WS_SYSMENU
                       && (0 != (uStyle & 0x00C00000L))    // WS_CAPTION
                       && (0 != (uStyle & 0x10000000L)))   // WS_VISIBLE
                    {
                        m_isHasChildWindowShowing = true;
                        m_PopupHwnd = hwnd;
                        bResult = false;
                    }
                }
            }

            return bResult;
        }

        private static void FillProcessArgument(ProcessStartInfo info)
        {
            StringBuilder buildArgument = new StringBuilder();
            // The path is wrapped in quotes so spaces in it do not split it into several
            // arguments.
            buildArgument.Append("\""+TimelineOutFileName+"\"");
            info.Arguments = buildArgument.ToString();
        }

        #endregion

        #region Preview stat machine Operation

        public static void ReleasePlayWindow(PreviewCommand playCommand, PreviewHandler playHandler)
        {
            // Clearing the window only when both are supplied makes the next GetCurrentProjectPlay
            // treat the bind as new and fetch a fresh timeline player. The release itself goes to
            // PbPreviewMgr with the stored Border in every case.
            if(playCommand != null && playHandler != null)
            {
                m_MoviePreviewWindow = null;
            }
            PbPreviewMgr.ReleasePreviewOperator(playCommand, playHandler, m_playBorder);
        }
        #endregion
        #region Workspace data control Operation
        /// <summary>
        /// 注册加载指定工程开始的事件处理
        /// </summary>
        public static void RegisteProjectLoadBeginEvent(LoadProjectBeginEventHandler handler)
        {
            if (handler != null)
            {
                LoadProjectBegin += handler;
            }
        }

        /// <summary>
        /// 注册加载指定工程时的事件处理
        /// </summary>
        public static void RegisteProjectLoadingEvent(ProjectLoadingEventHandler handler)
        {
            if (handler != null)
            {
                ProjectLoading += handler;
            }
        }

        /// <summary>
        /// 注册加载指定工程出错时的事件处理
        /// </summary>
        public static void RegisteProjectLoadErrorEvent(LoadProjectErrorEventHander handler)
        {
            if (handler != null)
            {
                LoadProjectError += handler;
            }
        }

        public static void UnRegisteProjectLoadErrorEvent(LoadProjectErrorEventHander handler)
        {
            if (handler != null)
            {
                LoadProjectError -= handler;
            }
        }
        /// <summary>
        /// 注册加载指定工程结束的事件处理
        /// </summary>
        public static void RegisteProjectLoadEndEvent(LoadProjectEndEventHandler handler)
        {
            if (handler != null)
            {
                LoadProjectEnd += handler;
            }
        }

        public static void UnRegisteProjectLoadEndEvent(LoadProjectEndEventHandler handler)
        {
            if (handler != null)
            {
                LoadProjectEnd -= handler;
            }
        }
        /// <summary>
        /// 注册创建新工程事件的处理
        /// </summary>
        public static void RegistProjectCreateEvent(CreateProjectEventHandler handler)
        {
            if (handler != null)
            {
                CreateProjected += handler;
            }
        }

        public static void UnRegistProjectCreateEvent(CreateProjectEventHandler handler)
        {
            if (handler != null)
            {
                CreateProjected -= handler;
            }
        }

        public static void RegistProjectCreatingEvent(ProjectCreatingEventHandler handler)
        {
            if (handler != null)
            {
                ProjectCreating += handler;
            }
        }

        public static void UnRegistProjectCreatingEvent(ProjectCreatingEventHandler handler)
        {
            if (handler != null)
            {
                ProjectCreating -= handler;
            }
        }
        /// <summary>
        /// 注册保存工程的事件的处理
        /// </summary>
        public static void RegistProjectSaveEvent(SaveProjectEventHandler handler)
        {
            if (handler != null)
            {
                SaveProjected += handler;
            }
        }
        /// <summary>
        /// 注册预览窗口时间的处理
        /// </summary>
        public static void RegisteMoviePreviewSizeOptionChanged(PreviewSizeOptionChangedEventHandler handler)
        {
            if (handler != null)
            {
                PreviewSizeOptionChanged += handler;
            }
        }

        public static void UnRegisteMoviePreviewSizeOptionChanged(PreviewSizeOptionChangedEventHandler handler)
        {
            if (handler != null)
            {
                PreviewSizeOptionChanged -= handler;
            }
        }

        public static void RegisteTimelinePreviewQualityChanged(TimelinePreviewQualityChangedEventHandler handler)
        {
            if (handler != null)
            {
                TimelinePreviewQualityChanged += handler;
            }

        }

        public static void UnRegisteTimelinePreviewQualityChanged(TimelinePreviewQualityChangedEventHandler handler)
        {
            if (handler != null)
            {
                TimelinePreviewQualityChanged -= handler;
            }
        }

        public static void RegisteTimelinePreviewQualityChanging(TimelinePreviewQualityChangedEventHandler handler)
        {
            if (handler != null)
            {
                TimelinePreviewQualityChanging += handler;
            }

        }

        public static void UnRegisteTimelinePreviewQualityChanging(TimelinePreviewQualityChangedEventHandler handler)
        {
            if (handler != null)
            {
                TimelinePreviewQualityChanging -= handler;
            }
        }

        #endregion

        public static event Preview2D3DModeChangingHandler Preview2D3DModeChanging;
        public static event Preview2D3DModeChangedHandler Preview2D3DModeChanged;
        public static void ChangePreview2D3DMode(bool is3DMode, IntPtr hPreviewWnd)
        {
            // A request for the mode already in use does nothing. A switch to 3D is refused
            // silently unless IsCan3DPlayer holds, and in that case no event fires.
            if (IsCurrent3DPlay != is3DMode)
            {
                if (is3DMode && !IsCan3DPlayer)
                {
                    return;
                }

                if (Preview2D3DModeChanging != null)
                {
                    Preview2D3DModeChanging();
                }

                // Setting the flag also pushes the mode into the operator's quality object, before
                // any display change or command below.
                IsCurrent3DPlay = is3DMode;
                // Display switching, rebinding and the mode command run only when
                // Preview2D3DModeChanged has subscribers. When entering 3D on a display not in its
                // normal state and the switch fails, the helper is replaced by the no-device
                // helper and stays so until set again.
                if (Preview2D3DModeChanged != null)
                {
                    ///Chane to native 3D driver if device is 3DPC.
                    if (IsCurrent3DPlay 
                        && !Stereo3DPlayHelper.IsDeviceDisplayStateNormal)
                    {
                        if (!Stereo3DPlayHelper.ChangeDisplaySettingFor3DPlay())
                        {
                            Stereo3DPlayHelper = new S3DNo3DDevicePlayHelper();
                        }
                    }
                    PreviewCommand pc;
                    PreviewHandler ph;
                    // Rebinding the main preview returns the command the mode is sent with.
                    // Display option, 1 or 0 for 3D, and the preview window handle are packed as
                    // doubles.
                    GetCurrentProjectPlay(PlayerWindType.M_PREV, out pc, out ph);
                    PbPreviewMgr.RaisePreviewCommand(PreviewCommandID.SetPreview2D3Dmode, pc,
                        new double[] { Stereo3DPlayHelper.DisplayOption, 
                            IsCurrent3DPlay ? 1 : 0, 
                            (long)hPreviewWnd });
                    Preview2D3DModeChanged();

                    ///Restore the driver if the pelvovan is 3DPC 
                    if (!IsCurrent3DPlay)
                    {
                        // The display is restored only after returning to 2D and after subscribers
                        // have been told of the change.
                        Stereo3DPlayHelper.RestoreDisplaySettingFor3DPlay();
                    }
                }
            }

        }

        #region methods fire event

        private static void OnProjectLoadBegin(LoadProjectBeginEventArgs e)
        {
            // Templates are reloaded on every load start. An empty collection sets Cancel before
            // handlers run, and handlers may still change it. m_IsLoading is set afterwards
            // whatever Cancel says, and RaiseProjectLoadedBegin clears it again on cancel.
            PbTemplateMgr.InitCollection();
            if (PbTemplateMgr.GetTemplateCollection().Count == 0)
            {
                e.Cancel = true;
            }
            if (LoadProjectBegin != null)
            {
                LoadProjectBegin(e);
            }
            m_IsLoading = true;
        }

        private static void OnProjectLoadEnd(LoadProjectEndEventArgs e)
        {
            // A failed load leaves IsLoading true until a later successful end. Handlers run after
            // the flags are updated, so they see the new state.
            if (e.Success)
            {
                m_IsLoading = false;
                m_IsChanged = false;
            }
            if (LoadProjectEnd != null)
            {
                LoadProjectEnd(e);
            }

        }
        private static void OnCreateProject(CreateProjectEventArgs e)
        {
            if (CreateProjected != null)
            {
                CreateProjected(e);
            }
        }

        private static void OnCreatingProject(ProjectCreatingEventArgs e)
        {
            if (ProjectCreating != null)
            {
                ProjectCreating(e);
            }

        }

        private static void OnSaveProject(SaveProjectEventArgs e)
        {
            if (SaveProjected != null)
            {
                SaveProjected(e);
            }
        }

        /// <summary>
        /// The bound window is resized to the new option before any handler runs, so handlers see
        /// the updated window.
        /// </summary>
        private static void OnPreviewSizeChanged(PreviewSizeOptionChangedEventArgs e)
        {
            // refactor: PreviewWindow -> MainWindow->...
            ChangePreviewSize();
            if (PreviewSizeOptionChanged != null)
            {
                PreviewSizeOptionChanged(e);
            }
        }

        private static void OnProjectLoading(ProjectLoadingEventArgs e)
        {
            if (ProjectLoading != null)
            {
                ProjectLoading(e);
            }
        }

        private static void OnProjectLoadError(LoadProjectErrorEventArgs e)
        {
            if (LoadProjectError != null)
            {
                LoadProjectError(e);
            }
        }

        private static void OnTimelinePreviewQualityChanging(TimelinePreviewQualityChangedEventArgs e)
        {
            if (TimelinePreviewQualityChanging != null)
            {
                TimelinePreviewQualityChanging(e);
            }
        }
        private static void OnTimelinePreviewQualityChanged(TimelinePreviewQualityChangedEventArgs e)
        {
            if (TimelinePreviewQualityChanged != null)
            {
                TimelinePreviewQualityChanged(e);
            }
        }
        #endregion
        /// <summary>
        /// Get the Bitmap source to resolve memory issues.
        /// </summary>
        /// <param name="bitmap"></param>
        public static void GetImageByTime(out BitmapSource bitmap)
        {
            // Picks a frame time from the stored movie length: 30000 for 60000 or more, half the
            // length when positive, and 0 otherwise. For example, 40000 gives 20000 and 90000
            // gives 30000. Needs a project with a timeline object.
            UInt64 time = 0;
            if (m_currentMovieLength >= 60000)
            {
                time = 30000;
            }
            else if (m_currentMovieLength > 0)
            {
                time = (UInt64)(m_currentMovieLength / 2);
            }
            bitmap = PbManagerBase.Instance.EngineFacade.ObtainTimelineImage(m_CurrentProject.TimelineObject, time, 640, 360);
        }

        public static void GetImageByTime(UInt64 time, out BitmapSource bitmap)
        {
            // Uses the time as given and asks for a 1920x1080 image instead of the 640x360 of the
            // other overload.
            bitmap = PbManagerBase.Instance.EngineFacade.ObtainTimelineImage(m_CurrentProject.TimelineObject, time, 1920, 1080);
        }

        public static string NewProjectFilePathToLoad { get; set; }

        #region Stereoscopic3D Interface <<<<<<<<
        /// <summary>
        /// Backed by a helper created once when the class is initialised, from Selected3DDevice,
        /// which at that point reads the persisted device. Changing Selected3DDevice later does not
        /// replace it. ChangePreview2D3DMode swaps it for the no-device helper when switching the
        /// display to 3D fails.
        /// </summary>
        public static IStereo3DPlayHelper Stereo3DPlayHelper
        {
            get { return _Stereo3DPlayHelper; }
            set { _Stereo3DPlayHelper = value; }
        }

        // Default for None :SO2D devices and NVidia device uninstall
        static IStereo3DPlayHelper _Stereo3DPlayHelper = S3DDevicePlayerHelperFactory.CreateS3DDevicePlayerHelper(PbProjectMgr.Selected3DDevice); 
        #endregion >>>>>>>>
    }
}
