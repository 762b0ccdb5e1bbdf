/*
 * Reports facts about the machine and screen (processor count, a coarse OS version, the screen's
 * horizontal DPI) and turns Windows icons into WPF image sources. Callers get the single instance
 * from CreateInstance, since the constructor is private. Icons come either from a file's
 * associated icon or from a raw icon handle. The message-box icons go through the handle overload,
 * using the system's stock icons.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace PbCore
{
    /// <summary>
    /// システム情報（OS のバージョン、DPI、アイコン）
    /// </summary>
    public class SystemInfoManager : ISystemInfo
    {
        #region フィールド

        /// <summary>
        /// 縮小率 100% の DPI
        /// </summary>
        private const int DEFAULT_DPI_VALUE = 96;

        /// <summary>
        /// 小さいアイコンのサイズ
        /// </summary>
        private const int SMALL_ICON_SIZE = 16;

        /// <summary>
        /// Created by the first CreateInstance call and returned by every later one.
        /// </summary>
        private static SystemInfoManager m_instance = null;

        #endregion

        private SystemInfoManager()
        {
        }

        /// <summary>
        /// システム情報を取得する
        /// </summary>
        public static ISystemInfo CreateInstance()
        {
            if (m_instance == null)
            {
                m_instance = new SystemInfoManager();
            }
            return m_instance;
        }

        #region ISystemInfo メンバ

        public int NumberOfProcessors
        {
            get { return Environment.ProcessorCount; }
        }

        public OS_VERSION Version
        {
            get
            {
                Version version = Environment.OSVersion.Version;
                // Major below 6 maps to XP, exactly 6.0 to Vista, and any other version to
                // Windows7. For example, 5.1 gives XP, 6.0 gives Vista, and 6.1 or 10.0 give
                // Windows7.
                if (version.Major < 6)
                {
                    return OS_VERSION.XP;
                }
                if (version.Major == 6 && version.Minor == 0)
                {
                    return OS_VERSION.Vista;
                }
                return OS_VERSION.Windows7;
            }
        }

        public int DPIValue
        {
            get
            {
                // A Graphics made from the zero window handle reads the desktop's DPI, and DpiX is
                // truncated to an int. At 150% scaling this gives 144, a 1.5 ratio to
                // DefaultDPIValue's 96.
                using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
                {
                    return (int)graphics.DpiX;
                }
            }
        }

        public int DefaultDPIValue
        {
            get { return DEFAULT_DPI_VALUE; }
        }

        public ImageSource GetMessageBoxIcon(MessageBoxIcon icon)
        {
            switch (icon)
            {
                case MessageBoxIcon.Error:
                    return GetIcon(SystemIcons.Error.Handle);
                case MessageBoxIcon.Question:
                    return GetIcon(SystemIcons.Question.Handle);
                case MessageBoxIcon.Warning:
                    return GetIcon(SystemIcons.Warning.Handle);
                case MessageBoxIcon.Information:
                    return GetIcon(SystemIcons.Information.Handle);
            }
            // Any value outside the four cases, such as None, gives null.
            return null;
        }

        public ImageSource GetIcon(String strpath, Boolean bsmall)
        {
            // Icon.ExtractAssociatedIcon throws when the path does not exist. The Icon is disposed
            // when the method returns.
            using (Icon icon = Icon.ExtractAssociatedIcon(strpath))
            {
                // A small icon is scaled to 16 by 16 pixels; otherwise the icon keeps its own
                // size.
                BitmapSizeOptions size = bsmall ? BitmapSizeOptions.FromWidthAndHeight(SMALL_ICON_SIZE, SMALL_ICON_SIZE) : BitmapSizeOptions.FromEmptyOptions();
                return Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, size);
            }
        }

        public ImageSource GetIcon(IntPtr imagePtr)
        {
            // The handle is not released here, so ownership stays with the caller; the stock
            // SystemIcons handles passed by GetMessageBoxIcon are left alive.
            return Imaging.CreateBitmapSourceFromHIcon(imagePtr, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        }

        #endregion
    }
}
