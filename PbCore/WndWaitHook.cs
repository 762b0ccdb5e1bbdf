using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Interop;

namespace PbCore
{
    /// <summary>
    /// Wait cursor of a window, kept by a key: while waiting, a hook on the window's messages answers
    /// WM_SETCURSOR with the wait cursor, over the window and its native child windows (the player)
    /// </summary>
    public class WndWaitHook : IWndWaitHook
    {
        #region Fields

        private const int WM_SETCURSOR = 0x0020;

        /// <summary>
        /// One hook per key, shared by every caller; all access to the map is under lock(m_Hooks).
        /// </summary>
        private static Dictionary<string, WndWaitHook> m_Hooks = new Dictionary<string, WndWaitHook>();

        private Window m_Window = null;
        private HwndSource m_Source = null;
        private bool m_IsHookWindowEnabled = true;
        private bool m_IsWaitCursor = false;
        private bool m_IsAwaysWait = false;

        #endregion

        #region Static methods

        /// <summary>
        /// Attaches the window to the hook of the key
        /// </summary>
        public static void RegisteWindow(Window window, string key)
        {
            ((WndWaitHook)GetWaitHook(key)).Attach(window);
        }

        /// <summary>
        /// Detaches the window of the key and forgets the key
        /// </summary>
        public static void UnRegisteWindow(string key)
        {
            // The hook is taken out under the lock and disposed outside it.
            WndWaitHook hook = null;
            lock (m_Hooks)
            {
                if (m_Hooks.TryGetValue(key, out hook))
                {
                    m_Hooks.Remove(key);
                }
            }

            if (null != hook)
            {
                hook.Dispose();
            }
        }

        /// <summary>
        /// The hook of the key (made on first use; it acts once a window is registered under the key)
        /// </summary>
        public static IWndWaitHook GetWaitHook(string key)
        {
            lock (m_Hooks)
            {
                WndWaitHook hook;
                if (!m_Hooks.TryGetValue(key, out hook))
                {
                    // A hook made before any window is registered keeps its flags;
                    // ChangeWaitCursor only records them until a source exists.
                    hook = new WndWaitHook();
                    m_Hooks.Add(key, hook);
                }

                return hook;
            }
        }

        #endregion

        #region IWndWaitHook

        public IntPtr Hwnd
        {
            get
            {
                return (null == m_Source) ? IntPtr.Zero : m_Source.Handle;
            }
        }

        /// <summary>
        /// While disabled, WndProc stops answering WM_SETCURSOR and ChangeWaitCursor only records
        /// the flag.
        /// </summary>
        public void EnableHookWindow(bool IsEnable)
        {
            m_IsHookWindowEnabled = IsEnable;
        }

        /// <summary>
        /// Shows or takes off the wait cursor; while IsAwaysWait it is not taken off
        /// </summary>
        public void ChangeWaitCursor(bool isWait)
        {
            // While IsAwaysWait, a request to take the wait cursor off is ignored; a request to
            // show it still applies.
            if (!isWait && m_IsAwaysWait)
            {
                return;
            }

            m_IsWaitCursor = isWait;
            if (m_IsHookWindowEnabled && (null != m_Source))
            {
                // SetCursor changes the cursor at once; WndProc keeps it on later WM_SETCURSOR
                // messages.
                APIs.SetCursor(APIs.LoadCursor(IntPtr.Zero, isWait ? IDC.IDC_WAIT : IDC.IDC_ARROW));
            }
        }

        public bool IsHookWindowEnabled
        {
            get
            {
                return m_IsHookWindowEnabled;
            }
        }

        public bool IsWaitCursor
        {
            get
            {
                return m_IsWaitCursor;
            }
        }

        public bool IsAwaysWait
        {
            get
            {
                return m_IsAwaysWait;
            }
            set
            {
                m_IsAwaysWait = value;
            }
        }

        /// <summary>
        /// Safe to call more than once; flags are kept, so a later Attach resumes with the same
        /// state.
        /// </summary>
        public void Dispose()
        {
            if (null != m_Window)
            {
                m_Window.SourceInitialized -= OnSourceInitialized;
                m_Window = null;
            }

            if (null != m_Source)
            {
                m_Source.RemoveHook(WndProc);
                m_Source = null;
            }
        }

        #endregion

        #region Private methods

        private void Attach(Window window)
        {
            // Attaching another window under the same key first unhooks the previous one.
            Dispose();
            m_Window = window;

            IntPtr handle = new WindowInteropHelper(window).Handle;
            // Before the window is shown there is no handle, so hooking waits for
            // SourceInitialized.
            if (IntPtr.Zero == handle)
            {
                // the window has no handle before it is shown
                window.SourceInitialized += OnSourceInitialized;
            }
            else
            {
                AddHook(handle);
            }
        }

        private void OnSourceInitialized(object sender, EventArgs e)
        {
            // Only the first SourceInitialized is used.
            m_Window.SourceInitialized -= OnSourceInitialized;
            AddHook(new WindowInteropHelper(m_Window).Handle);
        }

        private void AddHook(IntPtr handle)
        {
            // FromHwnd returns null when no HwndSource owns the handle; the hook then stays
            // inactive.
            m_Source = HwndSource.FromHwnd(handle);
            if (null != m_Source)
            {
                m_Source.AddHook(WndProc);
            }
        }

        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // Returning TRUE with handled set stops the default processing that would reset the
            // class cursor; child windows pass WM_SETCURSOR to their parent, so the wait cursor
            // holds over them too.
            if ((WM_SETCURSOR == msg) && m_IsWaitCursor && m_IsHookWindowEnabled)
            {
                APIs.SetCursor(APIs.LoadCursor(IntPtr.Zero, IDC.IDC_WAIT));
                handled = true;
                return new IntPtr(1);
            }

            // Other messages are left unhandled and the return value is ignored.
            return IntPtr.Zero;
        }

        #endregion
    }
}
