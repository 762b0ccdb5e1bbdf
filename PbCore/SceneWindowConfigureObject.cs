/*
 * Stores the size, position and maximize state of a window in the registry under one Adjust key.
 * Each getter reads the registry on every call, trying the current-user hive first and falling
 * back to the local-machine hive. Setters write only to the current-user hive. Width is raised to
 * MaterialEditorMinWidthConverter's minimum, and height defaults to 568. Top and Left return -9999
 * only when neither hive has a value, and negatives become 0. The backing fields hold whatever was
 * last parsed or written.
 */
using System;
using System.Text;

namespace PbCore
{
    public class SceneWindowConfigureObject : IWindowConfigureObject
    {
        /// <summary>
        /// -9999 is the sentinel the Top and Left getters return when no stored value exists.
        /// </summary>
        private double m_Top = -9999;
        private double m_Left = -9999;
        private double m_Width;
        private double m_Height;

        #region IWindowConfigureObject メンバ

        public double Width
        {
            get
            {
                string sWidth = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey, "Software\\Sony Corporation\\PELVOVAN Movie Creator\\1.0\\Window\\Dlg\\Adjust", "XSize");
                if (String.IsNullOrEmpty(sWidth))
                {
                    sWidth = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey, "Software\\Sony Corporation\\PELVOVAN Movie Creator\\1.0\\Window\\Dlg\\Adjust", "XSize");
                }

                // TryParse writes m_Width even on failure (0), which affects the setter's change
                // check.
                if (Double.TryParse(sWidth, out m_Width))
                {
                    double minWidth = (double)new MaterialEditorMinWidthConverter().Convert(null, null, null, null);
                    
                    // The negated >= also catches NaN, since every comparison with NaN is false.
                    // Example: stored 400 with a minimum of 500 returns 500.
                    if (!(m_Width >= minWidth))
                    {
                        return minWidth;
                    }
                    else
                    {
                        return m_Width;
                    }
                }

                return (double)new MaterialEditorMinWidthConverter().Convert(null, null, null, null);
            }
            set
            {
                // Writes only when the value differs from the last parsed or set width; after a
                // get that read 800, setting 800 writes nothing.
                if (m_Width != value)
                {
                    m_Width = value;
                    RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey, "Software\\Sony Corporation\\PELVOVAN Movie Creator\\1.0\\Window\\Dlg\\Adjust", m_Width, "XSize");
                }
            }
        }

        public double Height
        {
            get
            {
                string sHeight = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey, "Software\\Sony Corporation\\PELVOVAN Movie Creator\\1.0\\Window\\Dlg\\Adjust", "YSize");
                if (String.IsNullOrEmpty(sHeight))
                {
                    sHeight = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey, "Software\\Sony Corporation\\PELVOVAN Movie Creator\\1.0\\Window\\Dlg\\Adjust", "YSize");
                }

                if (Double.TryParse(sHeight, out m_Height))
                {
                    return m_Height;
                }

                // Used when neither hive holds a parsable height.
                return 568;
            }
            set
            {
                if (m_Height != value)
                {
                    m_Height = value;
                    RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey, "Software\\Sony Corporation\\PELVOVAN Movie Creator\\1.0\\Window\\Dlg\\Adjust", m_Height, "YSize");
                }
            }
        }

        public double Top
        {
            get
            {
                string sTop = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey, "Software\\Sony Corporation\\PELVOVAN Movie Creator\\1.0\\Window\\Dlg\\Adjust", "YPosition");
                if (String.IsNullOrEmpty(sTop))
                {
                    sTop = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey, "Software\\Sony Corporation\\PELVOVAN Movie Creator\\1.0\\Window\\Dlg\\Adjust", "YPosition");
                    if (String.IsNullOrEmpty(sTop))
                    {
                        return -9999;
                    }
                }

                // A failed parse leaves m_Top at 0, so unreadable text returns 0, and a stored
                // -9999 also returns 0.
                Double.TryParse(sTop, out m_Top);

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
                // Unlike Width and Height, Top and Left always write, even when the value is
                // unchanged.
                m_Top = value;
                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey, "Software\\Sony Corporation\\PELVOVAN Movie Creator\\1.0\\Window\\Dlg\\Adjust", m_Top, "YPosition");
            }
        }

        public double Left
        {
            get
            {
                string sLeft = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey, "Software\\Sony Corporation\\PELVOVAN Movie Creator\\1.0\\Window\\Dlg\\Adjust", "XPosition");
                if (String.IsNullOrEmpty(sLeft))
                {
                    sLeft = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey, "Software\\Sony Corporation\\PELVOVAN Movie Creator\\1.0\\Window\\Dlg\\Adjust", "XPosition");
                    if (String.IsNullOrEmpty(sLeft))
                    {
                        return -9999;
                    }
                }

                // Same rules as Top: an unparsable or negative stored value returns 0.
                Double.TryParse(sLeft, out m_Left);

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
                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey, "Software\\Sony Corporation\\PELVOVAN Movie Creator\\1.0\\Window\\Dlg\\Adjust", m_Left, "XPosition");
            }
        }

        public string WindowMaximize
        {
            get
            {
                string option = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey, "Software\\Sony Corporation\\PELVOVAN Movie Creator\\1.0\\Window\\Dlg\\Adjust", "Maximize");
                if (String.IsNullOrEmpty(option))
                {
                    option = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey, "Software\\Sony Corporation\\PELVOVAN Movie Creator\\1.0\\Window\\Dlg\\Adjust", "Maximize");
                    if (String.IsNullOrEmpty(option))
                    {
                        // Default when neither hive has a value; otherwise the stored text is
                        // returned unchecked.
                        return "0";
                    }
                }

                return option;
            }
            set
            {
                // Written as given, with no change check.
                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey, "Software\\Sony Corporation\\PELVOVAN Movie Creator\\1.0\\Window\\Dlg\\Adjust", value, "Maximize");
            }
        }

        #endregion
    }
}
