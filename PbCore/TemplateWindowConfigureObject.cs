/*
 * Persists the main window's size, position and maximize state in the registry under one shared
 * key path. Each getter reads the current-user value first, falls back to the local-machine value,
 * and then to a built-in default. Setters write only to the current-user key. Size and position
 * are stored and parsed as doubles, while the maximize state passes through as a raw string.
 */
namespace PbCore
{
    /// <summary>
    /// 该类型是负责管理主窗体各种状态的ConfigureObject
    /// </summary>
    public class TemplateWindowConfigureObject : IWindowConfigureObject
    {
        #region field
        /// <summary>
        /// Defaults returned when neither registry hive has a size value; the getters also
        /// overwrite these fields with each parsed value, and the setters compare against them.
        /// </summary>
        private double m_Width = 930d;
        private double m_Height = 644d;
        #endregion
        #region property
        /// <summary>
        /// 设置窗体的Width属性
        /// </summary>
        public double Width
        {
            get
            {
                string valStr = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey, @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Main\Select", "XSize");
                if (string.IsNullOrEmpty(valStr))
                {
                    valStr = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey, @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Main\Select", "XSize");
                    if (string.IsNullOrEmpty(valStr))
                    {
                        return m_Width;
                    }
                }
                // TryParse sets m_Width to 0 when the stored text is not a number, so a bad
                // registry value reads as width 0 and replaces the default.
                double.TryParse(valStr, out m_Width);
                return m_Width;
            }
            set
            {
                // The registry is written only when the value differs from the last one read or
                // set; for example, after Width reads 930, setting 930 writes nothing.
                if (m_Width != value)
                {
                    m_Width = value;
                    RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey, @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Main\Select", m_Width, "XSize");
                }
            }
        }
        /// <summary>
        /// 设置窗体的Height属性
        /// </summary>
        public double Height
        {
            get
            {
                // Height follows the same lookup, parse and default path as Width, with 644 as the
                // default.
                string valStr = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey, @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Main\Select", "YSize");
                if (string.IsNullOrEmpty(valStr))
                {
                    valStr = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey, @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Main\Select", "YSize");
                    if (string.IsNullOrEmpty(valStr))
                    {
                        return m_Height;
                    }
                }
                double.TryParse(valStr, out m_Height);
                return m_Height;
            }
            set
            {
                if (m_Height != value)
                {
                    m_Height = value;
                    RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey, @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Main\Select", m_Height, "YSize");
                }
            }
        }
        
        /// <summary>
        /// Holds the last set or parsed value; when no value is stored, the getter returns the
        /// -9999 literal rather than this field.
        /// </summary>
        private double m_Top = -9999d;
        /// <summary>
        /// 设置窗体的Top属性
        /// </summary>
        public double Top
        {
            get
            {
                string valStr = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Main\Select", "YPosition");
                if (string.IsNullOrEmpty(valStr))
                {
                    valStr = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey, 
                        @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Main\Select", 
                        "YPosition");
                    if (string.IsNullOrEmpty(valStr))
                    {
                        // -9999 comes back only when no value exists; any stored negative position
                        // is clamped to 0 below, so the two cases stay distinct.
                        return -9999d;
                    }
                 }
                double.TryParse(valStr, out m_Top);
                if (0 > m_Top)
                {
                    return 0;
                }
                return m_Top;
            }
            set
            {
                // Unlike Width and Height, Top and Left write to the registry on every set, even
                // when the value is unchanged.
                m_Top = value;
                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Main\Select", m_Top, "YPosition");
            }
        }

        private double m_Left = -9999d;
        /// <summary>
        /// 设置窗体的Left属性
        /// </summary>
        public double Left
        {
            get
            {
                string valStr = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Main\Select", "XPosition");
                if (string.IsNullOrEmpty(valStr))
                {
                    valStr = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey, 
                        @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Main\Select", 
                        "XPosition");
                    if (string.IsNullOrEmpty(valStr))
                    {
                        return -9999d;
                    }
                }
                double.TryParse(valStr, out m_Left);
                // Same clamp as Top: a stored -20 reads as 0, and unparsable text also reads as 0.
                if (0 > m_Left)
                {
                    return 0;
                }
                return m_Left;
            }
            set
            {
                m_Left = value;
                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Main\Select", m_Left, "XPosition");
            }
        }

        /// <summary>
        /// 得到和设置是否全屏
        /// </summary>
        public string WindowMaximize
        {
            get
            {
                string valStr = RegisterManager.RegEntry.GetKey(RegisterEntry.CurrentUserKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Main\Select", "Maximize");
                if (string.IsNullOrEmpty(valStr))
                {
                    valStr = RegisterManager.RegEntry.GetKey(RegisterEntry.LocalMachineKey,
                    @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Main\Select", "Maximize");
                }
                // If neither hive has a value, the second lookup's empty or null result is
                // returned as is; there is no default and no parsing.
                return valStr;
            }
            set
            {
                RegisterManager.RegEntry.SetKey(RegisterEntry.CurrentUserKey,
                   @"Software\Sony Corporation\PELVOVAN Movie Creator\1.0\Window\Main\Select", value, "Maximize");
            }
        }
        #endregion
    }
}
