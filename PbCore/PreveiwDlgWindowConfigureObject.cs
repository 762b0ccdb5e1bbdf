/*
 * Persists the preview dialog's size, position and maximize state in the registry under one
 * per-application key path. Each getter reads the current-user value first and falls back to the
 * local-machine value, parsing numbers with double.TryParse; each setter writes only to the
 * current-user hive. The private fields cache the last parsed or set value and are not the source
 * of truth.
 */
using PbResource;
using System.Windows;

namespace PbCore
{
    /// <summary>
    /// use for preview dialog
    /// </summary>
    public class PreveiwDlgWindowConfigureObject : IWindowConfigureObject
    {
        private double m_Width;
        private double m_Height;
        /// <summary>
        /// -9999 marks a position that was never stored; Top and Left return it when neither hive
        /// has a value.
        /// </summary>
        private double m_Top = -9999;
        private double m_Left = -9999;

        public double Width
        {
            get
            {
                string width = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                    "Software\\Sony Corporation\\PELVOVAN Movie Creator\\1.0\\Window\\Main\\Preview", "XSize");
                if (string.IsNullOrEmpty(width))
                {
                    // The local-machine value serves as an installation-wide default when the
                    // current user has none.
                    width = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey,
                        "Software\\Sony Corporation\\PELVOVAN Movie Creator\\1.0\\Window\\Main\\Preview", "XSize");
                }

                // TryParse writes 0 into the field when the text is missing or not a number, so an
                // absent size reads as 0.
                double.TryParse(width, out m_Width);
                return m_Width;
            }
            set
            {
                // The getter refreshes m_Width from the registry, so this compares against the
                // last value read or written; setting the same width again skips the registry
                // write.
                if (m_Width != value)
                {
                    m_Width = value;

                    //save to reg
                    RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                        "Software\\Sony Corporation\\PELVOVAN Movie Creator\\1.0\\Window\\Main\\Preview",
                        m_Width, "XSize");
                }
            }
        }
        public double Height
        {
            get
            {
                string height = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                    "Software\\Sony Corporation\\PELVOVAN Movie Creator\\1.0\\Window\\Main\\Preview", "YSize");
                if (string.IsNullOrEmpty(height))
                {
                    height = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey,
                        "Software\\Sony Corporation\\PELVOVAN Movie Creator\\1.0\\Window\\Main\\Preview", "YSize");
                }

                // As with Width, a missing or unparsable value yields 0.
                double.TryParse(height, out m_Height);
                return m_Height;
            }
            set
            {
                if (m_Height != value)
                {
                    m_Height = value;

                    RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                        "Software\\Sony Corporation\\PELVOVAN Movie Creator\\1.0\\Window\\Main\\Preview",
                        m_Height, "YSize");
                }
            }
        }

        public double Top
        {
            get
            {
                string top = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                    "Software\\Sony Corporation\\PELVOVAN Movie Creator\\1.0\\Window\\Main\\Preview", "YPosition");

                if (string.IsNullOrEmpty(top))
                {
                    top = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey,
                        "Software\\Sony Corporation\\PELVOVAN Movie Creator\\1.0\\Window\\Main\\Preview", "YPosition");
                    if (string.IsNullOrEmpty(top))
                    {
                        // Returned before parsing, so a missing position gives the -9999 marker
                        // rather than being clamped to 0.
                        return -9999;
                    }
                }

                double.TryParse(top, out m_Top);

                // Negative stored positions are clamped: a stored -20 reads as 0, so only the
                // -9999 marker can come back negative.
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
                // Unlike Width and Height, the position setters write on every assignment,
                // including negative values that the getter later clamps.
                m_Top = value;
                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                        "Software\\Sony Corporation\\PELVOVAN Movie Creator\\1.0\\Window\\Main\\Preview",
                         m_Top, "YPosition");
            }
        }

        public double Left
        {
            get
            {
                string left = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                    "Software\\Sony Corporation\\PELVOVAN Movie Creator\\1.0\\Window\\Main\\Preview", "XPosition");

                if (string.IsNullOrEmpty(left))
                {
                    left = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey,
                        "Software\\Sony Corporation\\PELVOVAN Movie Creator\\1.0\\Window\\Main\\Preview", "XPosition");
                    if (string.IsNullOrEmpty(left))
                    {
                        return -9999;
                    }
                }

                double.TryParse(left, out m_Left);

                // Same clamp as Top: a stored 150 reads as 150, and a stored -5 reads as 0.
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
                        "Software\\Sony Corporation\\PELVOVAN Movie Creator\\1.0\\Window\\Main\\Preview",
                     m_Left, "XPosition");
            }
        }

        public string WindowMaximize
        {
            get
            {
                string max = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                    "Software\\Sony Corporation\\PELVOVAN Movie Creator\\1.0\\Window\\Main\\Preview", "Maximize");

                if (string.IsNullOrEmpty(max))
                {
                    max = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey,
                        "Software\\Sony Corporation\\PELVOVAN Movie Creator\\1.0\\Window\\Main\\Preview", "Maximize");
                }

                // The raw text is not checked after the fallback, so whatever the local-machine
                // lookup returns is passed on unparsed.
                return max;
            }
            set
            {
                // Writes the given string as is; callers decide its format.
                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                        "Software\\Sony Corporation\\PELVOVAN Movie Creator\\1.0\\Window\\Main\\Preview",
                       value, "Maximize");
            }
        }
    }
}
