/*
 * Runs the start-up checks in a fixed order and decides whether the application continues. The
 * static constructor builds the checker list once. AppCheck walks the list until the first checker
 * fails, then handles that failure according to whether the mutex popped from PbMutexManager
 * reports IsNew and whether it is the different-user check. ShowMessage shows at most one dialog
 * and turns the user's answer into the result.
 */
using System;
using System.Collections;
using Briradex.QualeNo;
using Briradex.QualeNo.Area;
using PbCore;
using PbResource;
using PbServiceCore;

namespace PbApplication
{
    /// <summary>
    /// The app run checker
    /// </summary>
    public static class AppCheckManager
    {
        #region Fields

        /// <summary>
        /// Window class of standard Win32 dialog boxes. Paired with the localized title bar text,
        /// it lets FindWindow locate a message box whose title is the application name.
        /// </summary>
        private const string DIALOG_CLASS_NAME = "#32770";
        private static ArrayList m_Checkers;

        #endregion

        #region Constructor

        static AppCheckManager()
        {
            // Order matters: the loop stops at the first failure, so an earlier checker's failure
            // hides any later one.
            m_Checkers = new ArrayList();
            m_Checkers.Add(new DifferentUserChecker());
            m_Checkers.Add(new SystemDPIChecker());
            m_Checkers.Add(new WindowScreenChecker());
            m_Checkers.Add(new MVCLisenceChecker());
        }

        #endregion

        #region Public

        /// <summary>
        /// check app is avaliable or not
        /// </summary>
        /// <returns>Check result</returns>
        public static bool AppCheck()
        {
            // Stays true only if every checker passes. The first failing checker sets it and
            // breaks the loop, so exactly one failure is handled per call.
            bool appTerminateFlag = true;
            MutexStruct mxs = PbCore.PbMutexManager.PopMutex(AppStartEntry.MutexGuid, false);

            for (int i = 0; i < m_Checkers.Count; i++)
            {
                IAppChecker checker = (IAppChecker)m_Checkers[i];
                //Can not pass the check
                if (!checker.Check())
                {
                    if (mxs.IsNew)
                    {//The first check
                        if (checker.CheckerType != CheckerType.DifferentUserChecker)//Not a DifferentUserChecker
                        {//Show Message
                            appTerminateFlag = ShowMessage(checker.CheckerType);
                            break;
                        }
                        else
                        {
                            DifferentUserChecker dc = checker as DifferentUserChecker;
                            // When a main window handle is known, shared data is cleared through
                            // PbProcessSharer and the method returns false without showing a
                            // dialog.
                            if (dc.HasMainWindowHandle == true)
                            {//Set data to indicate a new user is logout
                                PbProcessSharer s = new PbProcessSharer();
                                s.SetSharedData(null);
                                appTerminateFlag = false;
                                break;
                            }
                            else
                            {//Show message
                                appTerminateFlag = ShowMessage(checker.CheckerType);
                                break;
                            }
                        }
                    }
                    else
                    {
                        if (checker.CheckerType != CheckerType.DifferentUserChecker)//Not a DifferentUserChecker
                        {//Retry application first instance check
                            // With IsNew false, an open dialog titled with the application name is
                            // brought to the front instead of opening another. The result comes
                            // from running the same check again, so a condition cleared in the
                            // meantime lets it pass.
                            string message = StringLoader.GlobalStringLoader.GetString("PB_CMMN_TITLEBAR_NAME");
                            IntPtr handle = PbCore.APIs.FindWindow(DIALOG_CLASS_NAME, message);
                            if (handle != IntPtr.Zero)
                                ForegroundSetter.ActiveForeWindow(handle);
                            appTerminateFlag = checker.Check();
                            break;
                        }
                        else
                        {//Retry check and close first instance
                            DifferentUserChecker dc = checker as DifferentUserChecker;

                            string title = StringLoader.GlobalStringLoader.GetString("PB_CMMN_TITLEBAR_NAME");
                            IntPtr messageBox = PbCore.APIs.FindWindow(DIALOG_CLASS_NAME, title);
                            if (messageBox != IntPtr.Zero)
                                ForegroundSetter.ActiveForeWindow(messageBox);

                            // Same as the IsNew case, except that without a main window handle the
                            // check is retried instead of showing a message.
                            if (dc.HasMainWindowHandle == true)
                            {//Set data to indicate a new user is logout
                                PbProcessSharer s = new PbProcessSharer();
                                s.SetSharedData(null);
                                appTerminateFlag = false;
                                break;
                            }
                            else
                            {//Retry Check and let app run
                                appTerminateFlag = checker.Check();
                                break;
                            }
                        }
                    }
                }
            }

            return appTerminateFlag;
        }

        #endregion

        #region Private

        /// <summary>
        /// Returns true only when the user answers Yes to the small-screen or large-DPI prompt.
        /// Informational dialogs, UnKnown, unlisted types and an already open dialog all give
        /// false.
        /// </summary>
        private static bool ShowMessage(CheckerType type)
        {
            bool result = false;
            string message = StringLoader.GlobalStringLoader.GetString("PB_CMMN_TITLEBAR_NAME");
            IntPtr handle = PbCore.APIs.FindWindow(DIALOG_CLASS_NAME, message);
            // If a dialog with the application title is already open, it is activated and no
            // second message is shown.
            if (handle != IntPtr.Zero)
            {
                ForegroundSetter.ActiveForeWindow(handle);
                return result;
            }
            switch (type)
            {
                case CheckerType.UnKnown:
                    break;
                case CheckerType.DifferentUserChecker:
                    PbCore.PbMessageBox.ShowAnotherUsingInfo(null);
                    break;
                case CheckerType.GuestChecker:
                    PbCore.PbMessageBox.ShowGuestUsingInfo(null);
                    break;
                case CheckerType.PELVOVANChecker:
                    PbCore.PbMessageBox.ShowNotVAIOPCInfo(null);
                    break;
                case CheckerType.WindowScreenChecker:
                    System.Windows.MessageBoxResult res = PbCore.PbMessageBox.ShowSmallScreenInfo(null);
                    if (System.Windows.MessageBoxResult.Yes == res)
                    {
                        result = true;
                    }
                    break;
                case CheckerType.SystemDPIChecker:
                    System.Windows.MessageBoxResult dpiRes = PbCore.PbMessageBox.ShowLargeDPIInfo(null);
                    if (System.Windows.MessageBoxResult.Yes == dpiRes)
                    {
                        result = true;
                    }
                    break;
            }

            return result;
        }

        #endregion
    }
}
