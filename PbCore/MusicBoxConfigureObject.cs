/*
 * Stores a music-file window's size, position and maximize state in the registry under the
 * Material subkey, using MusicFileWnd-prefixed value names. Unlike the dialog variants, it reads
 * and writes the current-user hive only, with no local-machine fallback. Each get reads the
 * registry again and overwrites its backing field.
 */
namespace PbCore
{
    public class MusicBoxConfigureObject : IWindowConfigureObject
    {
        private double m_Top = -9999.0;
        private double m_Left = -9999.0;
        private double m_Width;
        private double m_Height;
        const string sizeKeyName = "MusicFileWndXSize";
        /// <summary>
        /// Holds the name of the height value, used by Height.
        /// </summary>
        const string size1KeyName = "MusicFileWndYSize";
        const string positionKeyTopName = "MusicFileWndYPosition";
        const string positionKeyLeftName = "MusicFileWndXPosition";
        const string _subKey = @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Material";

        public double Width
        {
            get
            {
                string wk = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey, _subKey, sizeKeyName);
                // A missing or unparseable value parses as 0, so Width reads as 0 in that case.
                double.TryParse(wk, out m_Width);
                return m_Width;
            }
            set
            {
                // Compared with the last value read or written, so an unchanged width is not
                // written again.
                if (m_Width != value)
                {
                    m_Width = value;
                    RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey, _subKey, m_Width, sizeKeyName);
                }
            }
        }

        public double Height
        {
            get
            {
                string wk = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey, _subKey, size1KeyName);
                double.TryParse(wk, out m_Height);
                return m_Height;
            }
            set
            {
                if (m_Height != value)
                {
                    m_Height = value;
                    RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey, _subKey, m_Height, size1KeyName);
                }
            }
        }

        public double Top
        {
            get
            {
                string wk = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey, _subKey, positionKeyTopName);
                // A missing or empty position returns -9999 before parsing; unparseable text
                // becomes 0, and a negative value clamps to 0, e.g. "-5" gives 0.
                if (string.IsNullOrEmpty(wk))
                    return -9999;
                double.TryParse(wk, out m_Top);
                if (0 <= m_Top)
                {
                    return m_Top;
                }
                return 0;
            }
            set
            {
                // Position setters write on every call, unlike the size setters.
                m_Top = value;
                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey, _subKey, m_Top, positionKeyTopName);
            }
        }

        public double Left
        {
            get
            {
                string wk = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey, _subKey, positionKeyLeftName);
                if (string.IsNullOrEmpty(wk))
                    return -9999;
                double.TryParse(wk, out m_Left);
                if (0 <= m_Left)
                {
                    return m_Left;
                }
                return 0;
            }
            set
            {
                m_Left = value;
                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey, _subKey, m_Left, positionKeyLeftName);
            }
        }

        public string WindowMaximize
        {
            get
            {
                // Returned as raw text with no default, so it is whatever the lookup gives when no
                // entry exists.
                string wk = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey, _subKey, "MusicFileWndMaximize");
                return wk;
            }
            set
            {
                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey, _subKey, value, "MusicFileWndMaximize");
            }
        }
    }
}
