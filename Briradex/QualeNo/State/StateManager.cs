/*
 * Keeps the application's current and previous AppState in static fields and switches the main WPF
 * window to match. SetState first raises StateChanging so subscribers can cancel. It then builds
 * the target state's window through GetWindowByAppState, makes it Application.Current.MainWindow,
 * optionally closes the old window, shows the new one and raises StateChange. A request for
 * asUnknown shuts the application down instead. The static constructor installs the state filters
 * before first use, and the shutdown path uninstalls them. isClosedByStateManager reports whether
 * a window's type no longer fits the current state.
 */
using System;
using System.Diagnostics;
using Briradex.QualeNo.Dialog;
using Briradex.QualeNo.State.StateFilters;
using PbCore;
using Qualeno.HelperFacade;

namespace Briradex.QualeNo.State
{
    internal class StateManager
    {
        #region Public Members
        
        /// <summary>
        /// OnStateChange invokes this with a null sender after a switch. Because it is a public
        /// field and not an event, assigning it replaces every existing subscriber.
        /// </summary>
        public static EventHandler<StateChangeEventArgs> StateChange;
        /// <summary>
        /// OnStateChanging invokes this before any window or currentState is touched. A handler
        /// that sets Cancel makes SetState return, though m_previousState has already been
        /// overwritten by then.
        /// </summary>
        public static EventHandler<StateChangeEventArgs> StateChanging;

        #endregion

        #region Private Members

        /// <summary>
        /// Backing field for CurrentState; only SetState and the CurrentState setter change it.
        /// </summary>
        private static AppState currentState;

        /// <summary>
        /// Set to the state being left at the start of every SetState call, including calls that
        /// are cancelled or that make no switch.
        /// </summary>
        private static AppState m_previousState;

        #endregion

        #region Private Methods

        /// <summary>
        /// The constructor is private and every member is static, so no instances are created.
        /// </summary>
        private StateManager()
        {

        }

        /// <summary>
        /// Runs once before any static member is first used, so the state filters are in place
        /// before the first SetState call.
        /// </summary>
        static StateManager()
        {
            currentState = AppState.asUnknown;
            m_previousState = AppState.asUnknown;
            StateFilterManager.InstallStateFilters();
        }

        #endregion

        #region Public Properties
        /// <summary>
        /// The state of current system
        /// <para>Note: setting the state does not mean the system state change</para>
        /// </summary>
        public static AppState CurrentState
        {
            get { return StateManager.currentState; }
            set { StateManager.currentState = value; }
        }

        /// <summary>
        /// Save the previous app state
        /// </summary>
        public static AppState PreviousState
        {
            get { return StateManager.m_previousState; }
            // Every SetState call overwrites this, so a value assigned here lasts only until the
            // next call.
            set { StateManager.m_previousState = value; }
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Change the system state
        /// </summary>
        /// <param name="nextState"></param>
        /// <param name="bClosePreviousWindow">Close the previous window or not</param>
        public static void SetState(AppState nextState, bool bClosePreviousWindow)
        {
            // Variable for state changing event.
            AppState oldState = StateManager.currentState;
            
            // This is recorded before the cancel check, so after a vetoed call PreviousState
            // equals the state that was current, not the state before it.
            StateManager.m_previousState = StateManager.currentState;
            bool cancel = OnStateChanging(oldState, nextState);
            
            if (cancel)
            {
                return;
            }                        

            // asUnknown means shutdown: the filters are removed and the WPF application is shut
            // down, and no StateChange event is raised.
            if (nextState == AppState.asUnknown) // Briradex.QualeNo Shut down
            {               
                StateFilterManager.UnInstallStateFilters();

                // If no WPF Application exists yet, only the filters are removed before returning.
                if (System.Windows.Application.Current != null)
                {
                    System.Windows.Application.Current.Shutdown();
                }
                return;
            }


            // A request for the state that is already current builds no window; the else branch
            // handles the single asSelectBGM exception.
            if (nextState != StateManager.currentState)
            {
                // This is read before GetWindowByAppState, which also reads MainWindow to decide
                // whether the template/BGM dialog can be reused.
                System.Windows.Window preWindow = System.Windows.Application.Current.MainWindow;
                // This can be null, for example when the template/BGM dialog is already the main
                // window, or for asLoadProject. The state still changes, but no window is swapped
                // or shown.
                System.Windows.Window newWindow = GetWindowByAppState(nextState);

                //Make timeline fail
                if (AppState.asMakeTimeline == nextState)
                {
                    MakeTimelineProgress makeTimelineProgress = newWindow as MakeTimelineProgress;
                    // If the progress window reports a failed build, it is closed and the call
                    // returns before currentState changes. The app stays in its old state and no
                    // StateChange is raised.
                    if (null != makeTimelineProgress && !makeTimelineProgress.IsMakeTimelineOK)
                    {
                        makeTimelineProgress.Close();
                        PbCore.PbProjectMgr.IsMakeTimelineOK = false;
                        return;
                    }
                    else
                    {
                        PbCore.PbProjectMgr.IsMakeTimelineOK = true;
                    }
                }

                // This is committed only after the timeline check, so StateChange handlers and any
                // later code see the new state.
                StateManager.currentState = nextState;

                if (null != newWindow)
                {
                    // Operation to performance correct when showing Preview or SelectBGM and SelectTemplate.
                    if (AppState.asLoadProject == nextState || AppState.asMakeTimeline == nextState)
                    {
                        newWindow.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
                        // Set project modified when complete to make timeline.
                        if (AppState.asMakeTimeline == nextState && !PbProjectMgr.IsNeverSaved)
                        {
                            PbCore.PbProjectMgr.SetProjectChanged(WindowHandleGetter.GetWindowHandle(newWindow));
                        }

                    }
                    // The swap happens even when bClosePreviousWindow is false; in that case the
                    // old window stays open but is no longer MainWindow.
                    System.Windows.Application.Current.MainWindow = newWindow;

                    if (null != preWindow)
                    {
                        //setting current window before closing preWindow.
                        if (bClosePreviousWindow)
                        {
                            // Power-management tracking moves from the old window's handle here to
                            // the new window's handle at the end of this block.
                            PbCore.PbProjectMgr.DettachPowerManageWindow(WindowHandleGetter.GetWindowHandle(preWindow));
                            preWindow.Close();
                        }
                    }
                    if (AppState.asMakeTimeline == nextState)
                    {
                        MakeTimelineProgress makeTimelineProgress = newWindow as MakeTimelineProgress;
                        // The progress window is shown only while IsColsed is false, and unlike
                        // the other windows it is not activated.
                        if (null != makeTimelineProgress && !makeTimelineProgress.IsColsed)
                        {
                            System.Windows.Application.Current.MainWindow.Show();
                        }

                    }
                    else
                    {
                        System.Windows.Application.Current.MainWindow.Show();
                        System.Windows.Application.Current.MainWindow.Activate();

                        // When a quit command is pending and the app is returning from template or
                        // BGM updating to Preview, the preview window just shown is closed
                        // straight away.
                        if (PbProjectMgr.IsExecuteQuitCommand)
                        {
                            if (AppState.asUpdateTemplate == m_previousState ||
                             AppState.asUpdateBGM == m_previousState)
                            {
                                if (AppState.asPreview == nextState)
                                {
                                    System.Windows.Application.Current.MainWindow.Close();
                                }
                            }
                        }

                    }
                    // This runs for every non-null new window, including a progress window that
                    // was not shown because IsColsed was true.
                    PbCore.PbProjectMgr.SetPowerManageWindow(WindowHandleGetter.GetWindowHandle(newWindow));

                }
                // This is raised even when newWindow is null, so subscribers learn of a switch
                // between the template/BGM states that reuses the open dialog.
                OnStateChange(oldState, nextState);

            }
            else
            {
                Debug.WriteLine("Error Happened");
                // There is a trouble when opend MessageBox then media endd.
                if (AppState.asSelectBGM == nextState)
                {
                    // A repeat request for the current state does nothing except for asSelectBGM,
                    // which re-raises StateChange with identical old and new states. Example:
                    // asSelectBGM to asSelectBGM sends OldState = NewState = asSelectBGM.
                    OnStateChange(oldState, nextState);
                }
            }
        }

        /// <summary>
        /// AppState.asUpdateTemplate->AppState.asPreview is from UVR fullscreen to Preview
        /// This interface will be deleted because of the showing of the UVR in fullscreen.
        /// </summary>
        /// <param name="nextState"></param>
        /// <param name="bClosePreviousWindow"></param>
        /// <param name="bReturn"></param>
        public static void SetState(AppState nextState, bool bClosePreviousWindow, bool bReturn)
        {
            // Variable for state changing event.
            AppState oldState = StateManager.currentState;

            // This follows the same sequence as the two-argument overload up to showing the
            // window; only bReturn changes the outcome.
            StateManager.m_previousState = StateManager.currentState;
            bool cancel = OnStateChanging(oldState, nextState);

            if (cancel)
            {
                return;
            }

            if (nextState == AppState.asUnknown) // Briradex.QualeNo Shut down
            {                
                StateFilterManager.UnInstallStateFilters();
                System.Windows.Application.Current.Shutdown();
                return;
            }

            if (nextState != StateManager.currentState)
            {
                System.Windows.Window preWindow = System.Windows.Application.Current.MainWindow;
                System.Windows.Window newWindow = GetWindowByAppState(nextState);

                //Make timeline fail
                if (AppState.asMakeTimeline == nextState)
                {
                    MakeTimelineProgress makeTimelineProgress = newWindow as MakeTimelineProgress;
                    // A failed timeline build returns here as well, leaving currentState unchanged
                    // and raising no event.
                    if (null != makeTimelineProgress && !makeTimelineProgress.IsMakeTimelineOK)
                    {
                        makeTimelineProgress.Close();
                        PbCore.PbProjectMgr.IsMakeTimelineOK = false;
                        return;
                    }
                    else
                    {
                        PbCore.PbProjectMgr.IsMakeTimelineOK = true;
                    }
                }

                StateManager.currentState = nextState;

                if (null != newWindow)
                {
                    // Operation to performance correct when showing Preview or SelectBGM and SelectTemplate.
                    if (AppState.asLoadProject == nextState || AppState.asMakeTimeline == nextState)
                    {
                        newWindow.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
                        // Set project modified when complete to make timeline.
                        if (AppState.asMakeTimeline == nextState && !PbProjectMgr.IsNeverSaved)
                        {
                            PbCore.PbProjectMgr.SetProjectChanged(WindowHandleGetter.GetWindowHandle(newWindow));
                        }

                    }
                    System.Windows.Application.Current.MainWindow = newWindow;

                    if (null != preWindow)
                    {
                        //setting current window before closing preWindow.
                        if (bClosePreviousWindow)
                        {
                            PbCore.PbProjectMgr.DettachPowerManageWindow(WindowHandleGetter.GetWindowHandle(preWindow));
                            preWindow.Close();                            
                        }
                    }
                    // With bReturn, the window built for nextState is already MainWindow and the
                    // old window may be closed. A new PreviewDlg then replaces it as MainWindow,
                    // and the new window is neither shown nor registered for power management.
                    if (bReturn)
                    {
                        Dialog.Preview.PreviewDlg temp = new Dialog.Preview.PreviewDlg();
                        if (null != temp)
                        {
                            temp.JudgeDefaultPreviewState(true);
                        }
                        
                        // currentState is forced to asPreview whatever nextState was, overriding
                        // the assignment made above.
                        currentState = AppState.asPreview;
                        System.Windows.Application.Current.MainWindow = temp;
                        System.Windows.Application.Current.MainWindow.Show();
                        System.Windows.Application.Current.MainWindow.Activate();
                        // The stored play status decides whether the preview opens full screen;
                        // otherwise the window is restored to Normal.
                        if (PbCore.PbProjectMgr.PLAY_STATUS_STOCK.isFullScreen && null != temp)
                        {
                            temp.ShowFullScreenPreview();
                            
                        }
                        else
                        {
                            System.Windows.Application.Current.MainWindow.WindowState = System.Windows.WindowState.Normal;
                        }   

                        // The arguments are swapped here: OldState carries nextState and NewState
                        // carries the state the call started from, while currentState is
                        // asPreview. The return skips SetPowerManageWindow.
                        OnStateChange(nextState, oldState);
                        return;
                    }
                    if (AppState.asMakeTimeline == nextState)
                    {
                        MakeTimelineProgress makeTimelineProgress = newWindow as MakeTimelineProgress;
                        if (null != makeTimelineProgress && !makeTimelineProgress.IsColsed)
                        {
                            System.Windows.Application.Current.MainWindow.Show();
                        }
                    }
                    else
                    {
                        System.Windows.Application.Current.MainWindow.Show();
                        System.Windows.Application.Current.MainWindow.Activate();

                        
                        if (PbProjectMgr.IsExecuteQuitCommand)
                        {
                            if (AppState.asUpdateTemplate == m_previousState ||
                             AppState.asUpdateBGM == m_previousState)
                            {
                                if (AppState.asPreview == nextState)
                                {
                                    System.Windows.Application.Current.MainWindow.Close();
                                }
                            }
                        }

                    }
                    PbCore.PbProjectMgr.SetPowerManageWindow(WindowHandleGetter.GetWindowHandle(newWindow));

                }
                OnStateChange(oldState, nextState);
            }
            else
            {
                Debug.WriteLine("Error Happened");
                // There is a trouble when opend MessageBox then media endd.
                if (AppState.asSelectBGM == nextState)
                {
                    OnStateChange(oldState, nextState);
                }
            }
        }

        /// <summary>
        /// A fresh args object is built for each call, and all subscribers of the multicast
        /// delegate share it, so the Cancel value left by the last handler to run decides the
        /// result. With no subscribers, the method returns false.
        /// </summary>
        private static bool OnStateChanging(AppState prevState, AppState nextState)
        {
            bool bCancel = false;

            if (StateChanging != null)
            {
                StateChangeEventArgs evt = new StateChangeEventArgs();
                evt.OldState = prevState;
                evt.NewState = nextState;
                StateChanging(null, evt);
                bCancel = evt.Cancel;
            }

            return bCancel;
        }

        /// <summary>
        /// This has no return value, so handlers can react to a finished switch but cannot undo it.
        /// </summary>
        private static void OnStateChange(AppState prevState, AppState nextState)
        {
            if (StateChange != null)
            {
                StateChangeEventArgs evt = new StateChangeEventArgs();
                evt.OldState = prevState;
                evt.NewState = nextState;
                StateChange(null, evt);
            }
        }

        /// <summary>
        /// Change the system state
        /// </summary>
        /// <param name="nextState"></param>
        public static void SetState(AppState nextState)
        {
            // This shorthand always closes the previous window.
            SetState(nextState, true);
        }
        #endregion

        /// <summary>
        /// Maps a state to a newly created window, or to null when nothing should be shown. Every
        /// non-null result gets the Activated handler, which brings open child popups forward.
        /// </summary>
        private static System.Windows.Window GetWindowByAppState(AppState state)
        {
            System.Windows.Window window = null;

            switch (state)
            {
                case AppState.asMaterial:
                    {
                        window = new Dialog.Material.MaterialDlg();
                        break;
                    }
                case AppState.asSelectTemplate:
                case AppState.asUpdateTemplate:
                case AppState.asSelectBGM:
                case AppState.asUpdateBGM:
                    {
                        // All four template/BGM states share one dialog. If it is already the main
                        // window, null is returned, so SetState keeps the current dialog and swaps
                        // nothing.
                        if (!(System.Windows.Application.Current.MainWindow is Dialog.TemplateAndBGM.TemplateAndBGMDlg))
                        {
                            window = new Dialog.TemplateAndBGM.TemplateAndBGMDlg();
                        }
                        else
                        {
                            window = null;
                        }
                        break;
                    }

                case AppState.asPreview:
                    {
                        window = new Dialog.Preview.PreviewDlg();
                        break;
                    }
                case AppState.asLoadProject:
                    {
                        // window is still null here, so WindowWithProgressBar is cleared and no
                        // window is returned for asLoadProject.
                        PbApplication.AppManager.CurrentApp.WindowWithProgressBar = window;
                        break;
                    }
                case AppState.asMakeTimeline:
                    {
                        //when change project, clear the history files and timeline object and media objects
                        if (null != PbProjectMgr.CurrentProject && null != PbProjectMgr.CurrentProject.TimelineObject)
                        {
                            PbSourceMgr.ClearOldCollection();
                            //stop the image thread
                            PbSourceMgr.StopAttachImage();

                            PbCore.PbProjectMgr.DestroyTimeline();
                        }
                        // This flag is cleared whether or not an old timeline existed to destroy.
                        PbProjectMgr.IsLoadingProjectHasTimeline = false;
                        //save template and material priority
                        PbMaterialMgr.SaveAllPriority();
                        //set template
                        PbCore.PbProjectMgr.SetTemplate();
                        //add audio
                        PbProjectMgr.AddAudio(false);
                        // The skill check runs only while BadShot is true, and its result replaces
                        // the flag.
                        if (PbProjectMgr.CurrentProject.BadShot)
                        {
                            PbProjectMgr.CurrentProject.BadShot = PbControls.SamuraiSkillChecker.CheckSkill(PbControls.SamuraiElementEnum.HYOU_KEKKA_RENDER);
                        }
                        // The progress window is created only after the template, audio and
                        // priorities are set up. It is registered as the progress-bar window
                        // before the make-timeline event is submitted.
                        window = new MakeTimelineProgress();
                        PbApplication.AppManager.CurrentApp.WindowWithProgressBar = window;
                        PbCore.PbFacadeManager.CreateHelperFacde().SubmitEventEntry((uint)DefIct.ID_EVENT_ENTRY_POINT.EE_MAKE_TIMELINE);
                        break;
                    }
                    default:
                    {
                        window = null;
                        break;
                    }
            }
            //if window is not found, then return null
            if (null != window)
            {
                // A new window is created on each call, so no window gets this handler twice.
                window.Activated += new EventHandler(newWindow_ActivatedEventHandler);
            }

            return window;
        }

        /// <summary>
        /// On activation, this walks from the window to any child window that is showing and brings
        /// each popup to the foreground.
        /// </summary>
        private static void newWindow_ActivatedEventHandler(object sender, EventArgs e)
        {
            System.Windows.Window window = sender as System.Windows.Window;
            if (null != window)
            {
                IntPtr winHwd = WindowHandleGetter.GetWindowHandle(window);

                // Each pass re-tests the popup just activated, so nested popups are raised from
                // outer to inner. The loop stops early if PopupHwnd is IntPtr.Zero.
                while (PbProjectMgr.isHasChildWindowShowing(winHwd))
                {
                    winHwd = PbProjectMgr.PopupHwnd;
                    if (winHwd == IntPtr.Zero)
                    {
                        break;
                    }
                    ForegroundSetter.ActiveForeWindow(winHwd);
                }
            }
        }

        /// <summary>
        /// save project state changing
        /// </summary>
        public static bool isClosedByStateManager(System.Windows.Window window)
        {
            // Returns true when the window's type does not fit the current state: MaterialDlg
            // outside asMaterial, PreviewDlg outside asPreview, and TemplateAndBGMDlg only in
            // asMakeTimeline, asPreview or asMaterial. A null window or any other type gives
            // false. Example: in asSelectBGM, a TemplateAndBGMDlg gives false and a PreviewDlg
            // gives true.
            bool isresult = false;
            if (null != window)
            {
                //save project flag
                if (window is Dialog.Material.MaterialDlg && AppState.asMaterial != CurrentState)
                {
                    isresult = true;
                }
                else if (window is Dialog.TemplateAndBGM.TemplateAndBGMDlg)
                {
                    if ((AppState.asMakeTimeline == currentState) || (AppState.asPreview == currentState) || (AppState.asMaterial == CurrentState))
                    {
                        isresult = true;
                    }
                }
                else if (window is Dialog.Preview.PreviewDlg && AppState.asPreview != CurrentState)
                {
                    isresult = true;
                }
            }

            return isresult;
        }
    }
}
