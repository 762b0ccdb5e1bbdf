/*
 * Process entry point that decides whether this process starts the application or hands its
 * arguments to an instance that is already running. It exits at once for the /demo argument or
 * while an install update is pending. It then creates the app mutex: the first instance starts and
 * releases the helper's VOFS2 service, and later instances wait on the mutex. A named startup
 * mutex, the argument count and AppCheckManager decide whether to start; a non-first instance
 * passes its arguments through AppManager.SetSharedData and returns. VcmMgrControl is paused
 * during startup and resumed when this process hands off, is refused, or finishes a run in
 * Startup.
 */
using System;
using System.Threading;
using System.Text;
using Qualeno.HelperFacade;
using Qualeno.EngineFacade;
using PbApplication;
using PbCore;
using PbResource;

namespace PbApplication
{
    public class AppStartEntry
    {
        private static readonly string LISTENER_STARTED_EVENT_SIGNAL = "listener_started_event_signal";
        /// <summary>
        /// A named manual-reset event that starts unsignalled; the first instance blocks on it
        /// after creating the guest listener.
        /// </summary>
        private static EventWaitHandle m_ListenerWaitHandle = new EventWaitHandle(false, EventResetMode.ManualReset, LISTENER_STARTED_EVENT_SIGNAL);

        /// <summary>
        /// Each argument is lower-cased before it is compared with this value.
        /// </summary>
        private const string SHOP_MODE = "/demo";
        /// <summary>
        /// Stays empty until Main stores the GUID of the mutex it created; Startup and the refusal
        /// path pop the mutex by this value.
        /// </summary>
        private static string m_guid = string.Empty;
        public static string MutexGuid
        {
            get { return m_guid; }
        }
        /// <summary>
        /// Makes the main thread a single-threaded apartment, which WPF windows require.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            // A /demo argument only switches Preview2DMethod to EVR, and the process then exits
            // without starting the app.
            if (args.Length > 0 && IsShopMode(args))
            {
                return;
            }

            if (PbPelvovanUpdateManager.InstallUpdating)
            {
                return;
            }

            try
            {
                // Any exception from here on ends in the catch at the bottom, which may show a
                // generic error.
                Qualeno.EngineFacade.EngineFacade.AddLibPathStatic();

                MutexStruct appMutexStusct = PbMutexManager.CreateMutex();
                m_guid = appMutexStusct.Guid;
                bool isGuest = false;
                PbGuestMgr.MakeGuestUsable();
                // IsNew marks the first instance, which starts the helper's VOFS2 service and
                // releases it again before continuing.
                if (appMutexStusct.IsNew)//if this is the first app
                {
                    string ProgramName = PbResource.StringLoader.GlobalStringLoader.GetString("PB_CMMN_PROGRAM_NAME");
                    ISystemInfo systemInfo = SystemInfoManager.CreateInstance();
                    PbFacadeManager.CreateFacade();
                    PbFacadeManager.CreateHelperFacde().StartVOFS2(ProgramName, systemInfo.Version == OS_VERSION.Vista);
                    PbFacadeManager.CreateHelperFacde().ReleaseVOFS();
                }
                else
                {
                    try
                    {
                        // A later instance blocks on the existing app mutex; any exception while
                        // waiting ends this process silently.
                        appMutexStusct.WaitOne();
                    }
                    catch { return; }
                }

                WinFormEnvironment.RunWinFormEnviron();

                // Pause is issued through a short-lived control object that is disposed straight
                // away; ResumeVcm later does the same with Start.
                using (VcmMgrControl vcmMgr = new VcmMgrControl())
                {
                    vcmMgr.Pause();
                }

                bool isStartupDemoApp = true;
                Mutex mutexByDemoAppDate = null;
                try
                {
                    // OpenExisting throws when no process has created the named startup mutex, so
                    // null here means none exists.
                    mutexByDemoAppDate = Mutex.OpenExisting("Sony_PELVOVANMovieStoryOriginal_Startup_Mutex");
                }
                catch
                {
                    mutexByDemoAppDate = null;
                }
                //根据Mutex和命令行参数,决定启动哪一个App

                if (null != mutexByDemoAppDate)
                {
                    // If the startup mutex exists and any argument was given, isStartupDemoApp
                    // becomes false; without the mutex, or with no arguments, it stays true.
                    if (!CheckCommandlineCount(args))
                    {
                        isStartupDemoApp = false;
                    }
                }
                mutexByDemoAppDate = null;

                bool checkSuccessed = AppCheckManager.AppCheck();

                if (appMutexStusct.IsNew)
                {
                    //create guest listener;
                    AppManager.CreateGuestListener();
                    // Waits with no timeout until the listener's named event is set.
                    m_ListenerWaitHandle.WaitOne(-1, false);
                }



                // The app starts when the check passed, or when the startup mutex existed and
                // arguments were given. Example: no startup mutex and a failed check lead to the
                // refusal branch.
                if (!isStartupDemoApp || checkSuccessed)
                {
                    #region startup application
                    // The startup mutex is created only when no WPF Application exists yet; IsNew
                    // there means no other process holds it.
                    if (null == System.Windows.Application.Current)
                    {
                        MutexStruct startupDemoMtuex = PbMutexManager.CreateMutex("Sony_PELVOVANMovieStoryOriginal_Startup_Mutex");
                        if (null != startupDemoMtuex && startupDemoMtuex.IsNew)
                        {
                            PbMutexManager.PopMutex(startupDemoMtuex.Guid, true);
                            startupDemoMtuex.Release();
                            // A non-first instance forwards its arguments to the running app,
                            // calls ReleaseNotClose on the app mutex, resumes VCM and exits.
                            if (null != appMutexStusct && (!appMutexStusct.IsNew) && (!isGuest))
                            {
                                AppManager.SetSharedData(args);
                                appMutexStusct.ReleaseNotClose();
                                ResumeVcm();
                                return;
                            }
                            else
                            {
                                PbFacadeManager.CreateHelperFacde().BuBuCalibration();
                                // Only this branch submits the convert setting and the launch
                                // event before Startup.
                                PbFacadeManager.CreateHelperFacde().SubmitSettingEntry((uint)DefIct.ID_SETTING_ENTRY_POINT.SE_CONVERT);
                                PbFacadeManager.CreateHelperFacde().SubmitEventEntry((uint)DefIct.ID_EVENT_ENTRY_POINT.EE_LAUNCH);
                                Startup(args);
                            }
                        }
                        else
                        {
                            if (null != appMutexStusct && (!appMutexStusct.IsNew) &&
                               (!isGuest))
                            {
                                AppManager.SetSharedData(args);
                                appMutexStusct.ReleaseNotClose();
                                ResumeVcm();
                                return;
                            }
                            else
                            {
                                PbFacadeManager.CreateHelperFacde().BuBuCalibration();
                                Startup(args);
                            }
                        }
                    }
                    else
                    {
                        if (null != appMutexStusct && (!appMutexStusct.IsNew) && (!isGuest))
                        {
                            AppManager.SetSharedData(args);
                            appMutexStusct.ReleaseNotClose();
                            ResumeVcm();
                            return;
                        }
                        else
                        {
                            PbFacadeManager.CreateHelperFacde().BuBuCalibration();
                            Startup(args);
                        }
                    }
                    // Dispose the EngineFacade.
                    PbFacadeManager.DisposeEngineFacde();
                    // The engine facade and music access are released, in that order, once Startup
                    // returns.
                    PbFacadeManager.ReleaseMusicAccess();
                    #endregion
                }
                else
                {
                    // Refusal path: the app mutex is popped by GUID, then released or only
                    // ReleaseNotClose'd depending on whether this was the first instance. After
                    // that the listener stops and VCM resumes.
                    PbMutexManager.PopMutex(m_guid, true);
                    // Should Release mutex here. The first app may holds the Guest Account and fails to start.
                    if (null != appMutexStusct && appMutexStusct.IsNew)
                    {
                        appMutexStusct.Release();
                    }
                    else if (null != appMutexStusct && (!appMutexStusct.IsNew))
                    {
                        appMutexStusct.ReleaseNotClose();
                    }
                    AppManager.StopListening();
                    ResumeVcm();
                }


                if (!isGuest)
                {
                    // Closes the guest mutex that PbGuestMgr made usable near the start.
                    PbGuestMgr.GuestMutext.Close();
                }
            }
            catch
            {
                // The generic error message is not shown while a quit command is in progress; when
                // there is no command manager, any exception shows it.
                if ((null == AppManager.CurrentApp.CommandMgr) ||
                    (AppManager.CurrentApp.CommandMgr.CurrentCommandOption != CommandOption.Quit))
                {
                    PbCore.ErrorCase.ShowErrorMessage(Qualeno.EngineFacade.ErrorId.UncatchedException);
                }
            }
        }
        private static bool IsGuestAccount()
        {
            GuestChecker gestCloseChecker = new GuestChecker();
            return gestCloseChecker.Check();
        }

        private static bool IsShopMode(string[] args)
        {
            bool ret = false;

            for (int i = 0; i < args.Length; i++)
            {
                if (args[i].ToLower().Equals(SHOP_MODE))
                {
                    ret = true;
                    // Set Preview2DMethod
                    PbProjectMgr.Preview2DMethod = Preview2DMethodEnum.EVR;
                    break;
                }
            }
            return ret;
        }

        private static bool CheckCommandlineCount(string[] args)
        {

            // Returns true when there are no arguments; for a null array, the Length check is
            // skipped by short-circuit evaluation.
            return (null == args || (args.Length == 0));
        }

        /// <summary>
        /// The control is disposed straight after Start, matching the pause at startup.
        /// </summary>
        private static void ResumeVcm()
        {
            using (VcmMgrControl vcmMgr = new VcmMgrControl())
            {
                vcmMgr.Start();
            }
        }

        private static void Startup(string[] args)
        {
            // The app mutex is popped by GUID and the current app is initialised before
            // ReleaseNotClose. Close and ResumeVcm follow Run only when a mutex was popped.
            MutexStruct startappMutexStusct = PbMutexManager.PopMutex(m_guid, true);
            AppManager appMgr = new AppManager();
            AppManager.CurrentApp.InitializeComponent();
            //Make the signal state of the mutex nonsignaled.
            if (null != startappMutexStusct)
            {
                startappMutexStusct.ReleaseNotClose();
            }
            // Run receives the original arguments, and the mutex is closed only after it returns.
            appMgr.Run(args);
            if (null != startappMutexStusct)
            {
                startappMutexStusct.Close();
                ResumeVcm();
            }
        }
    }
}
