/*
 * Stores a window's size, position and maximize state in the registry under the
 * Window\Dlg\Timeline subkey. It reads current-user values first, falls back to local-machine ones
 * when empty, and writes to current-user only. Unlike the other dialog variants, it supplies
 * defaults: 930 by 664 when a size fails to parse, and "0" for the maximize flag when neither hive
 * has it.
 */
namespace PbCore
{
    public class TLineDlgConfigureObject : IWindowConfigureObject
    {
        private double m_Top = -9999.0;
        private double m_Left = -9999.0;
        private double m_Width;
        private double m_Height;
        /// <summary>
        /// Value names under _subKey; the height name is written inline in Height.
        /// </summary>
        const string sizeKeyName = "XSize";
        const string positionKeyTopName = "YPosition";
        const string positionKeyLeftName = "XPosition";
        const string _subKey = @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Dlg\Timeline";

        public double Width
        {
            get
            {
                var wk = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey, _subKey, sizeKeyName);
                if (string.IsNullOrEmpty(wk))
                {
                    wk = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey, _subKey, sizeKeyName);
                }
                // On a failed parse TryParse has already set m_Width to 0, so the getter returns
                // 930 while the field holds 0.
                if (double.TryParse(wk, out m_Width))
                {
                    return m_Width;
                }
                return 930;
            }
            set
            {
                // After a failed read m_Width is 0, so assigning 930 still writes it: the
                // comparison is against the field, not the returned default.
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
                var wk = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey, _subKey, "YSize");
                if (string.IsNullOrEmpty(wk))
                {
                    wk = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey, _subKey, "YSize");
                }
                // Same as Width: a missing or unparseable height returns 664 and leaves m_Height
                // at 0.
                if (double.TryParse(wk, out m_Height))
                {
                    return m_Height;
                }
                return 664;
            }
            set
            {
                if (m_Height != value)
                {
                    m_Height = value;
                    RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey, _subKey, m_Height, "YSize");
                }
            }
        }

        public double Top
        {
            get
            {
                var wk = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey, _subKey, positionKeyTopName);
                if (string.IsNullOrEmpty(wk))
                {
                    wk = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey, _subKey, positionKeyTopName);
                    // -9999 is returned only when both hives lack the entry; unparseable text
                    // becomes 0 below.
                    if (string.IsNullOrEmpty(wk))
                        return -9999;
                }
                double.TryParse(wk, out m_Top);
                // Negative positions clamp to 0: "-12" returns 0, "80" returns 80.
                if (0 <= m_Top)
                {
                    return m_Top;
                }
                return 0;
            }
            set
            {
                // Position setters write on every call, with no unchanged-value check.
                m_Top = value;
                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey, _subKey, m_Top, positionKeyTopName);
            }
        }

        public double Left
        {
            get
            {
                var wk = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey, _subKey, positionKeyLeftName);
                if (string.IsNullOrEmpty(wk))
                {
                    wk = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey, _subKey, positionKeyLeftName);
                    if (string.IsNullOrEmpty(wk))
                        return -9999;
                }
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
                var wk = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey, _subKey, "Maximize");
                if (string.IsNullOrEmpty(wk))
                {
                    wk = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey, _subKey, "Maximize");
                    // Only a value missing from both hives becomes "0"; any non-empty value found
                    // is returned as is, with no parsing.
                    if (string.IsNullOrEmpty(wk))
                    {
                        wk = "0";
                    }
                }
                return wk;
            }
            set
            {
                // The string is written as given, to the current-user hive.
                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey, _subKey, value, "Maximize");
            }
        }
    }
}
