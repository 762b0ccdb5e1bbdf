using System;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using PbCore;

namespace Briradex.QualeNo.NotifyWindows
{
    /// <summary>
    /// The hidden window of the running program. A later start writes its command line into the guest shared
    /// storage (PbGuestMgr) and posts this window a message; the window reads the storage, frees it for the
    /// next writer and raises GuestReceived.
    /// </summary>
    public class GuestHideWindow
    {
        #region Fields

        private const string WINDOW_TITLE = "PbGuestHideWindow";
        /// <summary>
        /// Every process that registers the same string gets the same message id, so the sender and
        /// this window agree without a fixed number.
        /// </summary>
        private static readonly int WM_GUEST_RECEIVED = (int)RegisterWindowMessage("PbGuestHideWindow_GuestReceived");

        private HwndSource m_Source;

        #endregion

        #region Events

        /// <summary>
        /// A later start handed over its command line (raised on the listener's thread)
        /// </summary>
        public static event GuestReceivedEventHandler GuestReceived;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates the hidden window on the calling thread, which must run a dispatcher; the window is
        /// destroyed when that dispatcher shuts down
        /// </summary>
        public GuestHideWindow()
        {
            // A zero-sized window with no style is never shown. It exists only to be found by
            // title and to receive the message.
            HwndSourceParameters parameters = new HwndSourceParameters(WINDOW_TITLE, 0, 0);
            parameters.WindowStyle = 0;
            m_Source = new HwndSource(parameters);
            m_Source.AddHook(new HwndSourceHook(WndProc));
        }

        #endregion

        #region Public

        /// <summary>
        /// Tells the running program's hidden window that the shared storage holds a command line
        /// </summary>
        /// <returns>false when no hidden window was found or the message was not posted</returns>
        public static bool NotifyGuestReceived()
        {
            // Lookup is by title, so a second window with this title would be found instead.
            IntPtr hWnd = APIs.FindWindow(null, WINDOW_TITLE);
            if (IntPtr.Zero == hWnd)
            {
                return false;
            }
            // PostMessage returns without waiting for the data to be read.
            return PostMessage(hWnd, WM_GUEST_RECEIVED, IntPtr.Zero, IntPtr.Zero);
        }

        #endregion

        #region Private

        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (WM_GUEST_RECEIVED == msg)
            {
                // The storage is read before SetGuestHandle frees it, so the next writer cannot
                // overwrite it first.
                ReadOnlyCollection<string> data = PbGuestMgr.ReadData();
                PbGuestMgr.SetGuestHandle();

                ReadOnlyCollection<string> commandLine = null;
                if (data != null)
                {
                    // Only the first entry is used, split into arguments. When there is no data,
                    // handlers get null.
                    commandLine = new ReadOnlyCollection<string>(data[0].Split(PbGuestProcessSharer.ARGS_SEPARATOR));
                }

                if (GuestReceived != null)
                {
                    GuestReceived(this, new GuestReceivedArgs(commandLine));
                }
                // Only this message is marked handled; all other messages reach the default
                // procedure.
                handled = true;
            }
            return IntPtr.Zero;
        }

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern uint RegisterWindowMessage(string lpString);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool PostMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        #endregion
    }
}
