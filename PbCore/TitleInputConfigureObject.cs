/*
 * Window settings for the title input window. Only the position is persisted, as strings under a
 * fixed per-user registry subkey, and the getters reread the registry on each call. Width and
 * Height always report NaN and WindowMaximize always reports "0"; the setters of these three
 * ignore the value.
 */
namespace PbCore
{
    public class TitleInputConfigureObject : IWindowConfigureObject
    {
        /// <summary>
        /// -9999 marks a position that was never stored.
        /// </summary>
        double m_Top = -9999d;
        double m_Left = -9999d;

        #region IWindowConfigureObject メンバ

        public double Width
        {
            get
            {
                return double.NaN;
            }
            set
            {

            }
        }

        public double Height
        {
            get
            {
                return double.NaN;
            }
            set
            {

            }
        }

        public double Top
        {
            get
            {
                // タイトル位置
                string titletop = RegisterManager.RegEntry.GetKey(
                    RegisterEntry.CurrentUserKey, "Software\\Sony Corporation\\PELVOVAN Movie Creator\\1.0\\Material",
                                            "TitleWndYPosition");
                // A missing or empty registry value returns -9999 and leaves m_Top unchanged.
                if (string.IsNullOrEmpty(titletop))
                {
                    return -9999d;
                }

                // The TryParse result is not checked; a string it cannot parse makes it write 0
                // into m_Top, so 0 is returned.
                double.TryParse(titletop, out m_Top);
                return m_Top;
            }
            set
            {
                // Updates the cache and writes the value through SetKey; since the getter rereads
                // the registry, the field holds only the last value read or written.
                m_Top = value;
                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                                                   "Software\\Sony Corporation\\PELVOVAN Movie Creator\\1.0\\Material",
                                                   m_Top, "TitleWndYPosition");
            }
        }

        public double Left
        {
            get
            {
                // タイトル位置
                string titleleft = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                                                   "Software\\Sony Corporation\\PELVOVAN Movie Creator\\1.0\\Material",
                                                   "TitleWndXPosition");
                if (string.IsNullOrEmpty(titleleft))
                {
                    return -9999d;
                }

                // Same handling as Top: an unparsable string yields 0.
                double.TryParse(titleleft, out m_Left);
                return m_Left;
            }
            set
            {
                m_Left = value;
                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                                                   "Software\\Sony Corporation\\PELVOVAN Movie Creator\\1.0\\Material",
                                                   m_Left, "TitleWndXPosition");
            }
        }

        /// <summary>
        /// Fixed "0"; the setter discards whatever is assigned.
        /// </summary>
        public string WindowMaximize
        {
            get
            {
                return "0";
            }
            set
            {

            }
        }
        #endregion
    }
}
