/*
 * Stores the size, position and maximize state of one dialog window in the registry under its
 * Window\Dlg\DSET2 subkey, reading the registry again on every get. Reads try the current-user
 * hive and fall back to the local-machine hive when that value is null or empty, while writes go
 * only to the current-user hive. The backing fields keep the last value read or written, which the
 * size setters compare against to skip redundant writes.
 */
namespace PbCore
{
    public class DSET2WindowConfigureObject : IWindowConfigureObject
    {
        /// <summary>
        /// Position fields start at -9999, the value the position getters return when neither hive
        /// holds an entry.
        /// </summary>
        private double m_Top = -9999.0;
        private double m_Left = -9999.0;
        private double m_Width;
        private double m_Height;

        public double Width
        {
            get
            {
                // An empty current-user value counts as missing and triggers the local-machine
                // lookup.
                var wk = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey, @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Dlg\DSET2", "XSize");
                if (string.IsNullOrEmpty(wk))
                {
                    wk = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey, @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Dlg\DSET2", "XSize");
                }
                // Parsing is skipped when both lookups are empty, so m_Width keeps its previous
                // value instead of dropping to 0; a non-empty but unparseable string still sets it
                // to 0.
                if (!string.IsNullOrEmpty(wk))
                {
                    double.TryParse(wk, out m_Width);
                }
                return m_Width;
            }
            set
            {
                // An equal value, compared with the last one read or written, causes no registry
                // write.
                if (m_Width != value)
                {
                    m_Width = value;
                    RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey, @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Dlg\DSET2", m_Width, "XSize");
                }
            }
        }

        public double Height
        {
            get
            {
                var wk = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey, @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Dlg\DSET2", "YSize");
                if (string.IsNullOrEmpty(wk))
                {
                    wk = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey, @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Dlg\DSET2", "YSize");
                }
                if (!string.IsNullOrEmpty(wk))
                {
                    double.TryParse(wk, out m_Height);
                }
                return m_Height;
            }
            set
            {
                if (m_Height != value)
                {
                    m_Height = value;
                    RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey, @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Dlg\DSET2", m_Height, "YSize");
                }
            }
        }

        public double Top
        {
            get
            {
                var wk = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey, @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Dlg\DSET2", "YPosition");
                if (string.IsNullOrEmpty(wk))
                {
                    wk = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey, @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Dlg\DSET2", "YPosition");
                    // -9999 comes back only when both hives lack the entry; unparseable text
                    // becomes 0 below.
                    if (string.IsNullOrEmpty(wk))
                        return -9999;
                }
                double.TryParse(wk, out m_Top);
                // Negative positions are clamped: "-30" returns 0, "200" returns 200.
                if (0 <= m_Top)
                {
                    return m_Top;
                }
                return 0;
            }
            set
            {
                // Position setters write every time, even when the value hasn't changed.
                m_Top = value;
                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey, @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Dlg\DSET2", m_Top, "YPosition");
            }
        }

        public double Left
        {
            get
            {
                var wk = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey, @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Dlg\DSET2", "XPosition");
                if (string.IsNullOrEmpty(wk))
                {
                    wk = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey, @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Dlg\DSET2", "XPosition");
                    if (string.IsNullOrEmpty(wk))
                        return -9999;
                }
                double.TryParse(wk, out m_Left);
                // Same clamping as Top: a negative stored X position is returned as 0.
                if (0 <= m_Left)
                {
                    return m_Left;
                }
                return 0;
            }
            set
            {
                m_Left = value;
                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey, @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Dlg\DSET2", m_Left, "XPosition");
            }
        }

        public string WindowMaximize
        {
            get
            {
                var wk = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey, @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Dlg\DSET2", "Maximize");
                if (string.IsNullOrEmpty(wk))
                {
                    wk = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey, @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Dlg\DSET2", "Maximize");
                }
                // Raw text with no default; it may be empty when neither hive holds an entry.
                return wk;
            }
            set
            {
                // Written as given, to the current-user hive only.
                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey, @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Dlg\DSET2", value, "Maximize");
            }
        }
    }
}
