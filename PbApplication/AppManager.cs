/*
 * Runs the WPF App inside the Visual Basic single-instance application framework, so a second
 * launch hands its command line to the running instance instead of starting a new one. OnStartup
 * takes a startup mutex, queues the command line, hooks exit and unhandled-exception cleanup, and
 * then blocks in App.Run. Both cleanup paths release port resources and the mutex. A separate
 * guest listener delivers GuestReceived messages, which are marshalled to the UI thread and then
 * queue commands and bring the right window forward. CurrentApp creates the App lazily and shares
 * it.
 */
using System;

using Microsoft.VisualBasic.ApplicationServices;
using System.Windows.Threading;
using System.Windows;
using System.Windows.Interop;

using Briradex.QualeNo.NotifyWindows;

using PbCore;

namespace PbApplication
{
    public class AppManager : WindowsFormsApplicationBase
    {
        static App app;

        private MutexStruct m_Mutex = null;

        /// <summary>
        /// Matches the signature of GuestHideWindow_GuestReceived so that method can be queued on
        /// the dispatcher.
        /// </summary>
        delegate void ActivateEventHandler(object sender, GuestReceivedArgs e);

        public AppManager()
        {
            // Makes the framework route later launches to OnStartupNextInstance in this process.
            IsSingleInstance = true;
        }
        
        static PbGuestProcessSharer m_guestPrcessSharer;

        public static void StopListening()
        {
            if (m_guestPrcessSharer != null)
            {
                m_guestPrcessSharer.StopListening();
                GuestHideWindow.GuestReceived -= new GuestReceivedEventHandler(GuestHideWindow_GuestReceived);
            }
        }

        /// <summary>
        /// The handler is attached before listening starts. The call then blocks until the sharer
        /// signals HideWindowShowedEvent, and the handle is closed after that single wait.
        /// </summary>
        public static void CreateGuestListener()
        {
            GuestHideWindow.GuestReceived += new GuestReceivedEventHandler(GuestHideWindow_GuestReceived);
            m_guestPrcessSharer = new PbGuestProcessSharer();
            m_guestPrcessSharer.StartListening();
            m_guestPrcessSharer.HideWindowShowedEvent.WaitOne();
            m_guestPrcessSharer.HideWindowShowedEvent.Close();
        }

        public static void SetSharedData(string[] args)
        {
            try
            {
                // Any failure while creating the sharer or sharing the arguments is swallowed, so
                // callers get no indication of it.
                PbGuestProcessSharer setSharedDataObject = new PbGuestProcessSharer();
                setSharedDataObject.SetSharedData(args);
            }
            catch
            { }
        }

        private static void GuestHideWindow_GuestReceived(object sender, GuestReceivedArgs e)
        {
            // When called off the UI thread, the method re-queues itself at Send priority on the
            // App dispatcher and returns, so the rest always runs on the UI thread.
            if (!Application.Current.CheckAccess())
            {
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, new ActivateEventHandler(GuestHideWindow_GuestReceived), sender, e);
                return;
            }

            if (e.CommandLine != null)
            {
                CurrentApp.HasCommandLine = true;
                CurrentApp.AddCommandList(e.CommandLine);
            }
            else
            {
                CurrentApp.HasCommandLine = false;
            }

            // While the error window is showing, the window is found by its localized title-bar
            // text and forced to the foreground instead of calling Activate.
            if (CurrentApp.IsPELVOVANErrorShowing)
            {
                String title = PbResource.StringLoader.GlobalStringLoader.GetString("PB_CMMN_TITLEBAR_NAME");
                IntPtr hWnd = PbCore.APIs.FindWindow(null, title);
                PbCore.ForegroundSetter.ActiveForeWindow(hWnd);
            }
            else
            {
                CurrentApp.Activate();
            }
        }

        public static App CurrentApp
        {
            get
            {
                // The App is created on first access and reused afterwards.
                if (app == null)
                    app = new App();
                return app;
            }
        }

        protected override bool OnStartup(Microsoft.VisualBasic.ApplicationServices.StartupEventArgs e)
        {
            if (null == m_Mutex)
                m_Mutex = PbMutexManager.CreateMutex("Sony_PELVOVANMovieStoryOriginal_Startup_Mutex");
            Boolean mayStartupFlag = false;

            if (e.CommandLine.Count > 0)
                CurrentApp.AddCommandList(e.CommandLine);

            mayStartupFlag = true;
            do
            {

            }
            while (!(mayStartupFlag));

            CurrentApp.Exit += new ExitEventHandler(CurrentApp_Exit);
            CurrentApp.DispatcherUnhandledException += new DispatcherUnhandledExceptionEventHandler(CurrentApp_DispatcherUnhandledException);
            CurrentApp.SettingPelvovanUpdate();

            // Blocks until the WPF application shuts down, so ClosePelvovanUpdate runs only after
            // that.
            CurrentApp.Run();
            CurrentApp.ClosePelvovanUpdate();

            // Returning false stops the framework's own startup sequence, since the WPF App has
            // already run to completion here.
            return false;
        }

        void CurrentApp_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            // Removing both handlers first keeps CurrentApp_Exit from repeating this cleanup.
            // e.Handled is not set, so the exception still counts as unhandled.
            CurrentApp.Exit -= new ExitEventHandler(CurrentApp_Exit);
            CurrentApp.DispatcherUnhandledException -= new DispatcherUnhandledExceptionEventHandler(CurrentApp_DispatcherUnhandledException);
            PbCore.PbFacadeManager.DisposeHelperFacde();
            if (PortStateManager.GetPortStateManager() != null)
            {
                PortStateManager.GetPortStateManager().ReleaseResource();
            }

            if (null != m_Mutex)
            {
                m_Mutex.Release();
                // Nulling the field keeps the other cleanup handler from releasing the mutex a
                // second time.
                m_Mutex = null;
            }
        }

        void CurrentApp_Exit(object sender, ExitEventArgs e)
        {
            CurrentApp.Exit -= new ExitEventHandler(CurrentApp_Exit);
            AppManager.StopListening();
            CurrentApp.DispatcherUnhandledException -= new DispatcherUnhandledExceptionEventHandler(CurrentApp_DispatcherUnhandledException);
            if (PortStateManager.GetPortStateManager() != null)
            {
                PortStateManager.GetPortStateManager().ReleaseResource();
            }

            if (null != m_Mutex)
            {
                m_Mutex.Release();
                m_Mutex = null;
            }
        }

        /// <summary>
        /// Runs in the first instance when the program is launched again. It queues the new
        /// launch's arguments and uses the same activation choice as GuestHideWindow_GuestReceived.
        /// </summary>
        protected override void OnStartupNextInstance(StartupNextInstanceEventArgs e)
        {
            if (e.CommandLine.Count > 0)
            {
                CurrentApp.AddCommandList(e.CommandLine);
            }

            if (CurrentApp.IsPELVOVANErrorShowing)
            {
                String title = PbResource.StringLoader.GlobalStringLoader.GetString("PB_CMMN_TITLEBAR_NAME");
                IntPtr hWnd = PbCore.APIs.FindWindow(null, title);
                PbCore.ForegroundSetter.ActiveForeWindow(hWnd);
            }
            else
            {
                CurrentApp.Activate();
            }
        }

        public static void SetMainWindow(Window winMain)
        {
            // A null window is ignored, so the current MainWindow stays set.
            if (winMain == null)
                return;

            CurrentApp.MainWindow = winMain;
        }
    }
}
