using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Briradex.QualeNo.Dialog.Material;
using Briradex.QualeNo.State;
using PbCore;
using PbResource;

namespace PbApplication
{
    /// <summary>
    /// The WPF application (AppManager.CurrentApp): shows the first screen, carries out the command line of this
    /// start and of later starts, and keeps the state of the PELVOVAN Update menu for the screens
    /// </summary>
    public class App : Application
    {
        #region Fields

        /// <summary>
        /// Window class of standard Win32 dialog boxes; with the program's title bar name it finds
        /// one of the program's own message boxes.
        /// </summary>
        private const string DIALOG_CLASS_NAME = "#32770";
        /// <summary>
        /// Sent with each caption request and matched against StringEventArgs.STRId on the reply,
        /// to tell the two captions apart.
        /// </summary>
        private const int PELVOVAN_UPDATE_ID = 2000;
        private const int PELVOVAN_HOME_PAGE_ID = 2001;

        private Commander m_Commander = new Commander();
        private CommandLineMgr m_CommandMgr;
        private Collection<ICommandLineCmd> m_StartCommands;
        private bool m_IsStarted;
        private bool m_HasCommandLine;

        /// <summary>
        /// Lets ClosePelvovanUpdate detach the handlers and end the command thread only once, and
        /// only after SettingPelvovanUpdate ran.
        /// </summary>
        private bool m_IsPelvovanUpdateCreated;
        /// <summary>
        /// Stays false until the command thread reports the menu state; UpdateEnable and
        /// HomePageEnable mean nothing before that.
        /// </summary>
        private bool m_IsMenuCheck;
        private bool m_UpdateEnable;
        private bool m_HomePageEnable;
        private string m_PelvovanUpdateContent = string.Empty;
        private string m_HomePageContent = string.Empty;
        private DownloadType m_DownLoadState = DownloadType.NONE;

        private Window m_WindowWithProgressBar;
        private Window m_ExportProgressWindow;

        #endregion

        #region Properties

        /// <summary>
        /// Project open, save prompt and the timeline events
        /// </summary>
        public Commander Commander
        {
            get { return m_Commander; }
        }

        /// <summary>
        /// The parser of the last command line (null before the first one)
        /// </summary>
        public CommandLineMgr CommandMgr
        {
            get { return m_CommandMgr; }
        }

        /// <summary>
        /// Whether the start handed over by a later start carried arguments
        /// </summary>
        public bool HasCommandLine
        {
            get { return m_HasCommandLine; }
            set { m_HasCommandLine = value; }
        }

        /// <summary>
        /// One of the program's message boxes is up (it is brought to the front instead of the main window)
        /// </summary>
        public bool IsPELVOVANErrorShowing
        {
            get
            {
                string title = StringLoader.GlobalStringLoader.GetString("PB_CMMN_TITLEBAR_NAME");
                return IntPtr.Zero != APIs.FindWindow(DIALOG_CLASS_NAME, title);
            }
        }

        /// <summary>
        /// The PELVOVAN Update menu state has been received
        /// </summary>
        public bool IsMenuCheck
        {
            get { return m_IsMenuCheck; }
        }

        public bool UpdateEnable
        {
            get { return m_UpdateEnable; }
        }

        public bool HomePageEnable
        {
            get { return m_HomePageEnable; }
        }

        /// <summary>
        /// Caption of the "check for updates" menu
        /// </summary>
        public string PelvovanUpdateContent
        {
            get { return m_PelvovanUpdateContent; }
        }

        /// <summary>
        /// Caption of the home page menu
        /// </summary>
        public string HomePageContent
        {
            get { return m_HomePageContent; }
        }

        public DownloadType DownLoadState
        {
            get { return m_DownLoadState; }
            set { m_DownLoadState = value; }
        }

        /// <summary>
        /// The progress window shown (timeline making, MP4 export), brought to the front on activation
        /// </summary>
        public Window WindowWithProgressBar
        {
            get { return m_WindowWithProgressBar; }
            set { m_WindowWithProgressBar = value; }
        }

        /// <summary>
        /// The export (upload) progress window shown, brought to the front on activation
        /// </summary>
        public Window ExportProgressWindow
        {
            get { return m_ExportProgressWindow; }
            set { m_ExportProgressWindow = value; }
        }

        #endregion

        #region Public

        /// <summary>
        /// The screens replace each other as main window: the program ends when the main window closes
        /// </summary>
        public void InitializeComponent()
        {
            ShutdownMode = ShutdownMode.OnMainWindowClose;
        }

        /// <summary>
        /// Parses a command line; before the start its commands wait for the first screen, later they are carried out
        /// </summary>
        public void AddCommandList(ReadOnlyCollection<string> commandLine)
        {
            // Created on the first command line and reused, so CurrentCommandOption always
            // reflects the last line parsed.
            if (null == m_CommandMgr)
            {
                m_CommandMgr = new CommandLineMgr();
            }

            Collection<ICommandLineCmd> commands = m_CommandMgr.GetCommandList(commandLine);
            // Set here but never cleared in this class, so once a quit line arrives the flag stays
            // set.
            if (CommandOption.Quit == m_CommandMgr.CurrentCommandOption)
            {
                PbProjectMgr.IsExecuteQuitCommand = true;
            }

            // Before OnStartup there is no screen to act on, so the commands are kept; a second
            // line arriving before the start replaces the first one.
            if (m_IsStarted)
            {
                ExecuteCommands(commands);
            }
            else
            {
                m_StartCommands = commands;
            }
        }

        /// <summary>
        /// Brings the program to the front: a progress window when one is shown, else the main window
        /// </summary>
        public void Activate()
        {
            Window window = MainWindow;
            // The export window is checked first, so it wins when both progress windows are
            // visible.
            if (null != m_ExportProgressWindow && m_ExportProgressWindow.IsVisible)
            {
                window = m_ExportProgressWindow;
            }
            else if (null != m_WindowWithProgressBar && m_WindowWithProgressBar.IsVisible)
            {
                window = m_WindowWithProgressBar;
            }

            if (null != window)
            {
                // Restored first so the window is not left minimized when it is brought forward.
                if (WindowState.Minimized == window.WindowState)
                {
                    window.WindowState = WindowState.Normal;
                }
                ForegroundSetter.ActiveForeWindow(window);
            }
        }

        /// <summary>
        /// Starts the PELVOVAN Update command thread and asks it for the menu state and captions
        /// </summary>
        public void SettingPelvovanUpdate()
        {
            // The thread must exist before the requests below, and the handlers are attached
            // before the requests so no reply is missed.
            PbPelvovanUpdateManager.CreateCommandThread();
            m_IsPelvovanUpdateCreated = true;
            PbPelvovanUpdateManager.MenuItemed += PbPelvovanUpdateManager_MenuItemed;
            PbPelvovanUpdateManager.GetStringed += PbPelvovanUpdateManager_GetStringed;

            // The replies come back later on the command thread; until then the captions are empty
            // strings and IsMenuCheck is false.
            PbPelvovanUpdateManager.MenuItemEnable();
            PbPelvovanUpdateManager.GetPelvovanUpdateStringByID(PELVOVAN_UPDATE_ID);
            PbPelvovanUpdateManager.GetPelvovanUpdateStringByID(PELVOVAN_HOME_PAGE_ID);
        }

        /// <summary>
        /// Ends the PELVOVAN Update command thread
        /// </summary>
        public void ClosePelvovanUpdate()
        {
            if (m_IsPelvovanUpdateCreated)
            {
                PbPelvovanUpdateManager.MenuItemed -= PbPelvovanUpdateManager_MenuItemed;
                PbPelvovanUpdateManager.GetStringed -= PbPelvovanUpdateManager_GetStringed;
                PbPelvovanUpdateManager.CloseCommandThread();
                m_IsPelvovanUpdateCreated = false;
            }
        }

        #endregion

        #region Protected

        /// <summary>
        /// The first screen: the commands of the start's command line, else the material screen
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            m_IsStarted = true;

            // a failing screen of the start must not end the program before the material screen is shown
            ShutdownMode = ShutdownMode.OnExplicitShutdown;
            // With no start commands an empty list is passed, which still leads to the material
            // screen.
            ExecuteCommands(null == m_StartCommands ? new Collection<ICommandLineCmd>() : m_StartCommands);
            m_StartCommands = null;
            // Restored only after the first screen is up, so closing that screen ends the program.
            ShutdownMode = ShutdownMode.OnMainWindowClose;
        }

        #endregion

        #region Private

        /// <summary>
        /// Carries out the commands: deletes, opens the project (or temporary project) in the preview, adds the
        /// materials to the tray of the material screen; with quit and nothing to show the program closes
        /// </summary>
        private void ExecuteCommands(Collection<ICommandLineCmd> commands)
        {
            // TempProjectParameterArgs is built with new, so IsDeleteProject starts false when no
            // /tmp command is present.
            MaterialArrayList materials = new MaterialArrayList();
            string projectFile = null;
            TempProjectParameterArgs tempProject = new TempProjectParameterArgs();
            bool isTempProject = false;
            bool isQuit = false;

            // Materials from Material and Directory commands accumulate; Project, Input and
            // TempProject each overwrite projectFile, so the last one wins.
            foreach (ICommandLineCmd command in commands)
            {
                switch (command.CommandOption)
                {
                    case CommandOption.Material:
                        materials.Add(command.Parameter.CommandValue);
                        break;
                    case CommandOption.Directory:
                        materials.AddRange((ArrayList)command.Parameter.CommandValue);
                        break;
                    case CommandOption.Project:
                        projectFile = (string)command.Parameter.CommandValue;
                        break;
                    case CommandOption.Input:
                        // Only the first accepted /input file is opened; an empty list leaves
                        // projectFile unchanged.
                        ArrayList inputFiles = (ArrayList)command.Parameter.CommandValue;
                        if (inputFiles.Count > 0)
                        {
                            projectFile = (string)inputFiles[0];
                        }
                        break;
                    case CommandOption.TempProject:
                        tempProject = (TempProjectParameterArgs)command.Parameter.CommandValue;
                        projectFile = tempProject.FileName;
                        isTempProject = true;
                        break;
                    case CommandOption.DeleteProject:
                        DeleteProjectFile((string)command.Parameter.CommandValue);
                        break;
                    case CommandOption.Quit:
                        isQuit = true;
                        break;
                }
            }

            bool isProjectShown = false;
            // The save prompt for the current project comes first; Cancel keeps the current
            // project, skips the open and skips the temporary file delete.
            if (null != projectFile && MessageBoxResult.Cancel != m_Commander.ClosingWindowHandler(new CancelEventArgs()))
            {
                isProjectShown = m_Commander.OpenProject(projectFile, isTempProject, MainWindow);
                // The temporary file is deleted once OpenProject returns, whether or not the
                // project was shown.
                if (isTempProject && tempProject.IsDeleteProject)
                {
                    DeleteProjectFile(projectFile);
                }
            }

            // Quit ends the program only when nothing was opened and no materials were given.
            if (isQuit && !isProjectShown && 0 == materials.Count)
            {
                // While OnStartup runs, ShutdownMode is OnExplicitShutdown, so with no main window
                // only Shutdown ends the program.
                if (null != MainWindow)
                {
                    MainWindow.Close();
                }
                else
                {
                    Shutdown();
                }
                return;
            }

            // No main window means this is the first screen: a project must exist before the
            // material state is entered.
            if (null == MainWindow)
            {
                if (null == PbProjectMgr.CurrentProject)
                {
                    PbProjectMgr.CreateProject();
                }
                StateManager.SetState(AppState.asMaterial);
            }
            AddMaterialsToTray(materials);
        }

        /// <summary>
        /// Adds the files to the tray of the material screen, through its material add task, once it is idle
        /// </summary>
        private void AddMaterialsToTray(MaterialArrayList materials)
        {
            // The tray exists only on the material screen; with any other screen as main window
            // the materials are dropped.
            MaterialDlg materialDlg = MainWindow as MaterialDlg;
            if (0 == materials.Count || null == materialDlg)
            {
                return;
            }

            // At SystemIdle priority the add runs after the screen has finished loading;
            // MaterialAreaPart can still be null then, hence the check inside.
            Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle, new ThreadStart(
                delegate
                {
                    if (null != materialDlg.MaterialAreaPart)
                    {
                        materialDlg.MaterialAreaPart.ShowAddMaterialProgress(materials);
                    }
                }));
        }

        /// <summary>
        /// IO and access errors are ignored, and File.Delete does not throw for a missing file;
        /// other exceptions, such as one for an invalid path, still propagate.
        /// </summary>
        private void DeleteProjectFile(string fileName)
        {
            try
            {
                File.Delete(fileName);
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }

        /// <summary>
        /// Menu state (raised on the command thread)
        /// </summary>
        private void PbPelvovanUpdateManager_MenuItemed(object sender, MenuItemEventArgs e)
        {
            // Runs on the command thread; IsMenuCheck is set after the two flags.
            m_UpdateEnable = e.UpdateEnable;
            m_HomePageEnable = e.HomePageEnable;
            m_IsMenuCheck = true;
        }

        /// <summary>
        /// Menu captions (raised on the command thread)
        /// </summary>
        private void PbPelvovanUpdateManager_GetStringed(object sender, StringEventArgs e)
        {
            // Replies with any other ID are ignored.
            if (PELVOVAN_UPDATE_ID == e.STRId)
            {
                m_PelvovanUpdateContent = e.Content;
            }
            else if (PELVOVAN_HOME_PAGE_ID == e.STRId)
            {
                m_HomePageContent = e.Content;
            }
        }

        #endregion
    }
}
