/*
 * Keeps the minimum size of registered windows within the primary screen. Registering a window
 * adds it to a static list and sets its load callback. The first registration also subscribes once
 * to the system display-settings change event. On load and on every display change, the minimum
 * width and height are recomputed. A default minimum that fits is used as is; otherwise it is
 * shrunk to the scaled screen size with its proportions kept.
 */
using System.Windows;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Collections.Generic;

namespace PbCore
{
    /// <summary>
    /// 监控分辨率变化并动态调整Window最小宽高的静态类。
    /// </summary>
    public static class WindowMinSizeConfigure
    {
        #region 字段

        static List<IWindowMinSizeConfigure> _qualeNoWinCollection;

        #endregion

        #region 方法

        /// <summary>
        /// 用于其他窗体使用的监控分辨率变化配置方法
        /// </summary>
        /// <param name="tempWin">待监控的临时窗口</param>
        public static void RegisteConfigure(IWindowMinSizeConfigure tempWin)
        {
            if (_qualeNoWinCollection == null)
            {
                // Subscribed once for the process; unregistering windows, even all of them, does
                // not remove this handler.
                SystemEvents.DisplaySettingsChanged += new System.EventHandler(SystemEvents_DisplaySettingsChanged);
                _qualeNoWinCollection = new List<IWindowMinSizeConfigure>();
            }

            if (!_qualeNoWinCollection.Contains(tempWin))
            {
                _qualeNoWinCollection.Add(tempWin);
                // WinLoaded is assigned, not added to, and only for a newly added window;
                // registering the same window again changes nothing.
                tempWin.WinLoaded = new RoutedEventHandler(tempWin_Loaded);
            }

        }

        /// <summary>
        /// 用于在关闭窗口前，取消分辨率监控
        /// </summary>
        /// <param name="tempWin">待取消监控的临时窗口</param>
        public static void UnRegisteConfigure(IWindowMinSizeConfigure tempWin)
        {
            if (_qualeNoWinCollection != null)
            {
                if (_qualeNoWinCollection.Contains(tempWin))
                {
                    _qualeNoWinCollection.Remove(tempWin);
                }
            }
        }



        #endregion

        #region 事件处理程序



        /// <summary>
        /// 窗体加载完成事件，用于在窗口加载过程中以及窗口加载后，根据分辨率自动调整窗口最小大小。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        static void tempWin_Loaded(object sender, RoutedEventArgs e)
        {
            // A sender that is not an IWindowMinSizeConfigure becomes null and is ignored by
            // SetWindowMinSize.
            SetWindowMinSize(sender as IWindowMinSizeConfigure);
        }

        /// <summary>
        /// 分辨率变化事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        static void SystemEvents_DisplaySettingsChanged(object sender, System.EventArgs e)
        {
            foreach (IWindowMinSizeConfigure tempWin in _qualeNoWinCollection)
            {
                SetWindowMinSize(tempWin);
            }
        }


        #endregion


        #region 辅助方法

        static void SetWindowMinSize(IWindowMinSizeConfigure currentWin)
        {
            if (currentWin != null)
            {
                double screenW, screenH;

                System.Drawing.Rectangle screenResolution = System.Windows.Forms.Screen.PrimaryScreen.Bounds;

                // Integer arithmetic scales the pixel size by 96/120 before the result is stored
                // as a double: a 1366 by 768 screen gives 1092 by 614, with the fractions dropped.
                screenW = screenResolution.Width * 96 / 120;
                screenH = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height * 96 / 120;

                // The proportions are compared: a default that is wider relative to its height
                // than the scaled screen is limited by width, otherwise by height.
                if (currentWin.DefaultMinWidth / currentWin.DefaultMinHeight > screenW / screenH)
                {
                    if (currentWin.DefaultMinWidth > screenW)
                    {
                        // Only the limiting side is clamped to the screen; the other side is
                        // scaled by the default ratio so the shape is kept.
                        currentWin.WinMinWidth = screenW;
                        currentWin.WinMinHeight = currentWin.DefaultMinHeight / currentWin.DefaultMinWidth * currentWin.WinMinWidth;
                    }
                    else
                    {
                        // A default that fits on the limiting side is used unchanged.
                        currentWin.WinMinWidth = currentWin.DefaultMinWidth;
                        currentWin.WinMinHeight = currentWin.DefaultMinHeight;
                    }
                }
                else
                {
                    if (currentWin.DefaultMinHeight > screenH)
                    {
                        currentWin.WinMinHeight = screenH;
                        currentWin.WinMinWidth = currentWin.DefaultMinWidth / currentWin.DefaultMinHeight * currentWin.WinMinHeight;
                    }
                    else
                    {
                        currentWin.WinMinWidth = currentWin.DefaultMinWidth;
                        currentWin.WinMinHeight = currentWin.DefaultMinHeight;
                    }
                }

            }
        }
        #endregion


    }
}
