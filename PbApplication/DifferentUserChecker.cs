using System;
using System.Diagnostics;

namespace PbApplication
{
    /// <summary>
    /// Fails when the program already runs in another user's session
    /// </summary>
    public class DifferentUserChecker : IAppChecker
    {
        private bool m_HasMainWindowHandle = false;

        /// <summary>
        /// The program found in the other session has a main window
        /// </summary>
        public bool HasMainWindowHandle
        {
            get { return m_HasMainWindowHandle; }
        }

        #region IAppChecker Members

        public bool Check()
        {
            Process current = Process.GetCurrentProcess();

            foreach (Process process in Process.GetProcessesByName(current.ProcessName))
            {
                // Only copies of this program in other sessions fail the check; copies in this
                // session are passed over.
                if (process.SessionId != current.SessionId)
                {
                    // The first copy found decides the result and the flag.
                    m_HasMainWindowHandle = (IntPtr.Zero != process.MainWindowHandle);
                    return false;
                }
            }

            // Reset so a pass leaves no flag from an earlier failed check.
            m_HasMainWindowHandle = false;
            return true;
        }

        public CheckerType CheckerType
        {
            get { return CheckerType.DifferentUserChecker; }
        }

        #endregion
    }
}
