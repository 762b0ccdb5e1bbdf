// Stands in for the native PELVOVAN Update library (PELVOVANUpdate.dll) that PbPelvovanUpdateManager calls: the
// update service is there and its menus are shown, but no update is ever available (the check says so in a
// message box owned by the caller's window, nothing is downloaded or installed), and the home page is opened as a
// link in the default browser. Return codes as the manager reads them: 0 = done / no, non-zero = yes / failed.
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace PbCore
{
    /// <summary>
    /// The functions of PELVOVANUpdate.dll
    /// </summary>
    internal static class PELVOVANUpdate
    {
        private const Int16 S_OK = 0;
        private const Int16 TRUE = 1;
        private const Int16 E_FAIL = 3;
        private const uint MB_ICONINFORMATION = 0x40;
        private const string HOME_PAGE = "https://www.sony.net/";

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern int MessageBox(IntPtr hWnd, string text, string caption, uint type);

        /// <summary>The update service can be used on this computer</summary>
        public static Int16 DetectPELVOVANUpdataAvailable()
        {
            return TRUE;
        }

        /// <summary>The update service is installed</summary>
        public static Int16 DetectPELVOVANUpdataInstalled()
        {
            return TRUE;
        }

        /// <summary>Opens the home page of the program</summary>
        public static Int16 GotoHomePage(IntPtr hWnd, string strApplicationID, string bstrAppTitle)
        {
            try
            {
                Process.Start(HOME_PAGE);
                return S_OK;
            }
            catch (Exception)
            {
                return E_FAIL;
            }
        }

        /// <summary>Caption of the update menu</summary>
        public static string GetUpdataMenuName()
        {
            return "Check for updates";
        }

        /// <summary>Caption of the home page menu</summary>
        public static string GetHomePageMenuName()
        {
            return "Go to the home page";
        }

        /// <summary>The program has a home page</summary>
        public static Int16 DetectHomepageAvailable(string bstrApplicationID, ref Int16 vbValid)
        {
            vbValid = TRUE;
            return S_OK;
        }

        /// <summary>Checks for an update: there is none</summary>
        public static Int16 CheckforUpdata(IntPtr hWnd, string bstrApplicationID, string bstrAppTitle, string bstrMsg)
        {
            MessageBox(hWnd, "No update is available.", bstrAppTitle, MB_ICONINFORMATION);
            return S_OK;
        }

        /// <summary>Whether a download is offered: none</summary>
        public static Int16 GetSupportInfo(string bstrApplicationID, ref Int16 vbDownload)
        {
            vbDownload = S_OK;
            return S_OK;
        }

        /// <summary>Shows the install dialog of a download: there is none</summary>
        public static Int16 ShowUpdataInfo(IntPtr hWnd, string bstrAppID, string bstrAppTitle, string bstrMsg)
        {
            return E_FAIL;
        }

        /// <summary>Cancels a download: there is none</summary>
        public static Int16 CancelUpdata(string bstrApplicationID)
        {
            return S_OK;
        }

        /// <summary>The user's "check again" choice: unchanged</summary>
        public static Int16 GetUndoCheckState(ref Int16 vbUndoCheck)
        {
            vbUndoCheck = S_OK;
            return S_OK;
        }
    }
}
