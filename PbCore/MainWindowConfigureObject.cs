/*
 * Stores the main window's size, position and maximized state as values under one per-user
 * registry subkey, through RegisterManager.RegEntry. Every getter reads the registry again on each
 * access instead of returning the cached field; the fields only hold the last value parsed or
 * written. The Width and Height setters write only when the value differs from the field, while
 * Top, Left and WindowMaximize write on every set. Top and Left return -9999 when nothing is
 * stored and clamp stored negative values to 0.
 */
using System;

using Qualeno.EngineFacade;
using Qualeno.HelperFacade;

namespace PbCore
{
    public class MainWindowConfigureObject : IWindowConfigureObject
    {
        #region Members
        private const string COMMON_SUBKEY = "Software\\Sony Corporation\\PELVOVAN Movie Creator\\1.0\\Common";
        private const string WINDOW_WIDTH_KEY = "WindowXSize";
        private const string WINDOW_HEIGHT_KEY = "WindowYSize";
        private const string WINDOW_TOP_KEY = "WindowYPosition";
        private const string WINDOW_LEFT_KEY = "WindowXPosition";
        private const string WINDOW_MAXIMIZE_KEY = "WindowMaximize";

        private double m_Width;
        private double m_Height;
        /// <summary>
        /// -9999 matches the value the Top and Left getters return when no position is stored.
        /// </summary>
        private double m_Top = -9999;
        private double m_Left = -9999;
        #endregion

        #region Properties
        // メインウインドウサイズ保存処理オーバーライド
        public double Width
        {
            get
            {
                string key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                    COMMON_SUBKEY, WINDOW_WIDTH_KEY);
                // If the stored text is missing or can't be parsed, TryParse sets m_Width to 0, so
                // the getter returns 0 rather than the previous value.
                double.TryParse(key, out m_Width);
                return m_Width;
            }
            set
            {
                // The field is refreshed by the getter, so setting back the value that was just
                // read skips the registry write.
                if (m_Width != value)
                {
                    m_Width = value;
                    RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                        COMMON_SUBKEY, m_Width, WINDOW_WIDTH_KEY);
                }
            }
        }

        public double Height
        {
            get
            {
                string key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                    COMMON_SUBKEY, WINDOW_HEIGHT_KEY);
                double.TryParse(key, out m_Height);
                return m_Height;
            }
            set
            {
                if (m_Height != value)
                {
                    m_Height = value;
                    RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                        COMMON_SUBKEY, m_Height, WINDOW_HEIGHT_KEY);
                }
            }
        }
	    
        public double Top
        {
            get
            {
                double top;
                string key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                    COMMON_SUBKEY, WINDOW_TOP_KEY);
                // A missing or empty entry means no position was saved, and -9999 is returned
                // unclamped so it stays distinct from a real position.
                if (key == null || key == String.Empty)
                {
                    return -9999;
                }
                double.TryParse(key, out m_Top);
                // Negative values are clamped, so a stored "-8" gives 0. Text that can't be parsed
                // also becomes 0 through TryParse.
                if (m_Top >= 0)
                {
                    top = m_Top;
                }
                else
                {
                    top = 0;
                }
                return top;
            }
            set
            {
                // Unlike Width and Height, this writes to the registry even when the value has not
                // changed.
                m_Top = value;
                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                    COMMON_SUBKEY, m_Top, WINDOW_TOP_KEY);
            }
        }

        public double Left
        {
            get
            {
                double left;
                string key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                    COMMON_SUBKEY, WINDOW_LEFT_KEY);
                if (key == null || key == String.Empty)
                {
                    return -9999;
                }
                double.TryParse(key, out m_Left);

                // Same clamping as Top: a stored "-120" gives 0 and "340" gives 340.
                if (m_Left >= 0)
                {
                    left = m_Left;
                }
                else
                {
                    left = 0;
                }
                return left;
            }
            set
            {
                m_Left = value;
                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                    COMMON_SUBKEY, m_Left, WINDOW_LEFT_KEY);
            }
        }
        /// <summary>
        /// //メインウインドウの最大化の状態を保存
        /// </summary>
        public string WindowMaximize
        {
            get
            {
                // Returns the raw stored string, which may be null or empty when nothing was
                // saved; it is not parsed here.
                string key = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                    COMMON_SUBKEY, WINDOW_MAXIMIZE_KEY);
                return key;
            }
            set
            {
                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                    COMMON_SUBKEY, value, WINDOW_MAXIMIZE_KEY);
            }
        }
        #endregion
    }
}
