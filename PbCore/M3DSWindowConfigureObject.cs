/*
 * Remembers where one window was placed and how large it was, keeping each value as a registry
 * entry under a fixed key. Each getter reads the per-user hive first and falls back to the
 * machine-wide hive when the per-user entry is missing or empty, while every setter writes only to
 * the per-user hive. Numeric values are parsed from the stored text and cached in the backing
 * fields. Top and Left return -9999 when neither hive holds a position, and 0 for a stored
 * negative position.
 */
using Microsoft.Win32;
using Qualeno.DataSource.TemplateData;
using System.Windows;
using System.Windows.Controls;

namespace PbCore
{
    #region M3DS
    /// <summary>
    /// 对当前窗体的状态的记录和还原
    /// M3ds：Main 3D stream window。具体的说是模板缩略图缩略图窗口
    /// </summary>
    public class M3DSWindowConfigureObject : IWindowConfigureObject
    {
        private double m_Width;
        private double m_Height;
        /// <summary>
        /// These start at -9999, the value the Top and Left getters return when no position is
        /// stored in either hive.
        /// </summary>
        private double m_Top = -9999;
        private double m_Left = -9999;

        /// <summary>
        /// 获得或重置页面的上一次打开时的宽度
        /// </summary>
        public double Width
        {
            get
            {
                string strResult = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey, "Software\\Sony Corporation\\PELVOVAN Movie Creator\\1.0\\Window\\Dlg\\M3DS", "XSize");
                if(string.IsNullOrEmpty(strResult))
                {
                    strResult=RegisterManager .RegEntry .GetKey(RegisterEntry.LocalMachineKey, "Software\\Sony Corporation\\PELVOVAN Movie Creator\\1.0\\Window\\Dlg\\M3DS", "XSize");
                }
                if (!string.IsNullOrEmpty(strResult))
                {
                    // An entry that is not a number makes TryParse set m_Width to 0, which is then
                    // returned; when both hives are empty the last cached value is returned
                    // instead.
                    double.TryParse(strResult, out m_Width);
                }
                return m_Width;
            }
            set
            {
                // The write happens only when the value differs from the cache, so reading a size
                // and assigning it back causes no registry write.
                if (m_Width != value)
                {
                    m_Width = value;
                    RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                        "Software\\Sony Corporation\\PELVOVAN Movie Creator\\1.0\\Window\\Dlg\\M3DS", m_Width, "XSize");
                }
            }
        }
        /// <summary>
        /// 获得或重置页面的上一次打开时的高度
        /// </summary>
        public double Height
        {
            get
            {
                string strResult = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey, "Software\\Sony Corporation\\PELVOVAN Movie Creator\\1.0\\Window\\Dlg\\M3DS", "YSize");
                if (string.IsNullOrEmpty(strResult))
                {
                    strResult = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey, "Software\\Sony Corporation\\PELVOVAN Movie Creator\\1.0\\Window\\Dlg\\M3DS", "YSize");
                }
                if (!string.IsNullOrEmpty(strResult))
                {
                    // Same rule as Width: an unparsable entry yields 0, and no entry yields the
                    // last cached height.
                    double.TryParse(strResult, out m_Height);
                }
                return m_Height;
            }
            set
            {
                if (m_Height != value)
                {
                    m_Height = value;
                    RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                        "Software\\Sony Corporation\\PELVOVAN Movie Creator\\1.0\\Window\\Dlg\\M3DS", m_Height, "YSize");
                }
            }
        }
        /// <summary>
        /// 获得或重置页面的上一次打开时的Top
        /// </summary>
        public double Top
        {
            get
            {
                string strResult = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey, "Software\\Sony Corporation\\PELVOVAN Movie Creator\\1.0\\Window\\Dlg\\M3DS", "YPosition");
                if (string.IsNullOrEmpty(strResult))
                {
                    strResult = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey, "Software\\Sony Corporation\\PELVOVAN Movie Creator\\1.0\\Window\\Dlg\\M3DS", "YPosition");
                    if(string .IsNullOrEmpty(strResult))
                    {
                        //项目界面被缩小，调整各个窗口的位置，再对应存储及到注册表中时，由于值小于0，最终导致关闭项目界面时无窗口可显示的情况。
                        return -9999;
                    }
                }
                // A per-user entry that does not parse still reaches this line, so TryParse leaves
                // m_Top at 0; the -9999 marker is returned only when both hives are empty.
                double.TryParse(strResult, out m_Top);
                // A stored -350 is returned as 0, while m_Top keeps -350.
                if (0 <= m_Top)
                {
                    return m_Top;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                // Unlike Width and Height, every assignment is written, including an unchanged
                // value, and negative values are stored as given; the clamp applies only on read.
                m_Top = value;
                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                    "Software\\Sony Corporation\\PELVOVAN Movie Creator\\1.0\\Window\\Dlg\\M3DS", m_Top, "YPosition");
            }
        }
        /// <summary>
        /// 获得或重置页面的上一次打开时的Left
        /// </summary>
        public double Left
        {
            get
            {
                string strResult = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey, "Software\\Sony Corporation\\PELVOVAN Movie Creator\\1.0\\Window\\Dlg\\M3DS", "XPosition");
                if (string.IsNullOrEmpty(strResult))
                {
                    strResult = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey, "Software\\Sony Corporation\\PELVOVAN Movie Creator\\1.0\\Window\\Dlg\\M3DS", "XPosition");
                    if (string.IsNullOrEmpty(strResult))
                    {
                        //项目界面被缩小，调整各个窗口的位置，再对应存储及到注册表中时，由于值小于0，最终导致关闭项目界面时无窗口可显示的情况。
                        return -9999;
                    }
                }
                // Same lookup, marker and clamp as Top, applied to the XPosition entry.
                double.TryParse(strResult, out m_Left);
                if (0 <= m_Left)
                {
                    return m_Left;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                m_Left = value;
                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                    "Software\\Sony Corporation\\PELVOVAN Movie Creator\\1.0\\Window\\Dlg\\M3DS", m_Left, "XPosition");
            }
        }
        /// <summary>
        /// 判断页面上一次打开时是否满屏显示。在注册表中的"Maximize"
        /// </summary>
        public string WindowMaximize
        {
            get
            {
                string strResult = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey, "Software\\Sony Corporation\\PELVOVAN Movie Creator\\1.0\\Window\\Dlg\\M3DS", "Maximize");
                if (string.IsNullOrEmpty(strResult))
                {
                    strResult = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey, "Software\\Sony Corporation\\PELVOVAN Movie Creator\\1.0\\Window\\Dlg\\M3DS", "Maximize");
                }
                // The raw text is returned unparsed, so callers must interpret it themselves and
                // handle an empty or missing entry.
                return strResult;
            }
            set
            {
                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey, "Software\\Sony Corporation\\PELVOVAN Movie Creator\\1.0\\Window\\Dlg\\M3DS", value, "Maximize");
            }
        }
    }
    #endregion
}
