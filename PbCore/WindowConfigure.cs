using System;
using System.Collections.Generic;
using System.Windows;

namespace PbCore
{
    /// <summary>
    /// Keeps the size, position and maximised state of the registered windows: a window gets them back from its
    /// configure object when it is shown, and they are written to it when the window is unregistered (closing).
    /// </summary>
    public static class WindowConfigure
    {
        #region Constants

        // value of IWindowConfigureObject.Top / Left when no position is stored
        private const double NO_POSITION = -9999;

        // values of IWindowConfigureObject.WindowMaximize
        private const string MAXIMIZED = "1";
        private const string NOT_MAXIMIZED = "0";

        #endregion

        #region Fields

        /// <summary>
        /// One configure object per window; the entry, and with it the window reference, stays
        /// until UnRegisteConfigure.
        /// </summary>
        private static Dictionary<Window, IWindowConfigureObject> m_Configures = new Dictionary<Window, IWindowConfigureObject>();

        // windows whose position is left to their WindowStartupLocation (only size and state are kept)
        private static List<Window> m_SizeOnlyWindows = new List<Window>();

        #endregion

        #region Methods

        /// <summary>
        /// Registers a window: its stored size, position and state are applied when it is shown.
        /// </summary>
        /// <param name="window">The window</param>
        /// <param name="configure">Where the values are stored</param>
        public static void RegisteConfigure(Window window, IWindowConfigureObject configure)
        {
            RegisteConfigure(window, configure, false);
        }

        /// <summary>
        /// Registers a window: its stored size, state and (unless isSizeOnly) position are applied when it is shown.
        /// </summary>
        /// <param name="window">The window</param>
        /// <param name="configure">Where the values are stored</param>
        /// <param name="isSizeOnly">true: the position is not kept, the window's WindowStartupLocation places it</param>
        public static void RegisteConfigure(Window window, IWindowConfigureObject configure, bool isSizeOnly)
        {
            // A second registration is ignored: the first configure object and size-only choice
            // stay, and the handler is not attached twice.
            if (m_Configures.ContainsKey(window))
            {
                return;
            }

            m_Configures[window] = configure;
            if (isSizeOnly)
            {
                m_SizeOnlyWindows.Add(window);
            }
            // SourceInitialized comes when the window handle is made, before the window is first
            // shown, so the values apply before it appears.
            window.SourceInitialized += new EventHandler(window_SourceInitialized);
        }

        /// <summary>
        /// Writes the window's size, position and state to its configure object and forgets the window.
        /// </summary>
        /// <param name="window">The window</param>
        public static void UnRegisteConfigure(Window window)
        {
            IWindowConfigureObject configure;
            if (!m_Configures.TryGetValue(window, out configure))
            {
                return;
            }

            // RestoreBounds is the normal-state rectangle, so a maximised window still saves its
            // unmaximised size; when it is Empty the stored size and position are left as they
            // were.
            Rect bounds = window.RestoreBounds;
            if (!bounds.IsEmpty)
            {
                configure.Width = bounds.Width;
                configure.Height = bounds.Height;
                if (!m_SizeOnlyWindows.Contains(window))
                {
                    configure.Left = bounds.Left;
                    configure.Top = bounds.Top;
                }
            }
            // The state is written even when the bounds are empty.
            configure.WindowMaximize = (WindowState.Maximized == window.WindowState) ? MAXIMIZED : NOT_MAXIMIZED;

            // A new delegate to the same static method compares equal, so this removes the handler
            // added at registration.
            window.SourceInitialized -= new EventHandler(window_SourceInitialized);
            m_Configures.Remove(window);
            m_SizeOnlyWindows.Remove(window);
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// The window is about to be shown: applies the stored values (a size of 0 or NaN is none).
        /// </summary>
        private static void window_SourceInitialized(object sender, EventArgs e)
        {
            Window window = (Window)sender;
            IWindowConfigureObject configure;
            if (!m_Configures.TryGetValue(window, out configure))
            {
                return;
            }

            double width = configure.Width;
            double height = configure.Height;
            // 0, negative and NaN all fail "> 0", so the window keeps its own size.
            if (width > 0)
            {
                window.Width = width;
            }
            if (height > 0)
            {
                window.Height = height;
            }

            if (!m_SizeOnlyWindows.Contains(window))
            {
                double left = configure.Left;
                double top = configure.Top;
                // Position is applied only when both values are stored; Manual is needed or
                // WindowStartupLocation would place the window instead.
                if (NO_POSITION != left && NO_POSITION != top)
                {
                    window.WindowStartupLocation = WindowStartupLocation.Manual;
                    window.Left = left;
                    window.Top = top;
                }
            }

            // Maximised is set last so the size and position above become the restore bounds.
            if (MAXIMIZED == configure.WindowMaximize)
            {
                window.WindowState = WindowState.Maximized;
            }
        }

        #endregion
    }
}
