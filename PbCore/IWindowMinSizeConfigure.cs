using System;
using System.Windows;


namespace PbCore
{
    /// <summary>
    /// IWindowMinSizeConfigure
    /// </summary>
    public interface IWindowMinSizeConfigure
    {
        /// <summary>
        /// 設定ウインドウの既定　最小値
        /// </summary>
        /// <returns></returns>
        Double DefaultMinWidth
        {
            get;
        }

        /// <summary>
        /// WinMinWidth
        /// </summary>
        Double WinMinWidth
        {
            // DefaultMinWidth is read-only beside the settable WinMinWidth, so the default stays
            // readable after WinMinWidth changes.
            get;
            set;
        }

        /// <summary>
        /// 設定ウインドウの高さ既定　最小値
        /// </summary>
        /// <returns></returns>
        Double DefaultMinHeight
        {
            get;
        }

        /// <summary>
        /// WinMinHeight
        /// </summary>
        Double WinMinHeight
        {
            get;
            set;
        }

        /// <summary>
        /// WinLoaded
        /// </summary>
        RoutedEventHandler WinLoaded
        {
            // WinLoaded is set-only, so the handler cannot be read back or detached through this
            // interface.
            set;
        }
    }
}
