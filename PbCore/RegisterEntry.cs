using Microsoft.Win32;

namespace PbCore
{
    /// <summary>
    /// Reads and writes values of the registry (HKEY_CURRENT_USER and HKEY_LOCAL_MACHINE).
    /// </summary>
    public class RegisterEntry
    {
        #region Properties
        /// <summary>
        /// HKEY_CURRENT_USER.
        /// </summary>
        public static RegistryKey CurrentUserKey
        {
            get { return Registry.CurrentUser; }
        }

        /// <summary>
        /// HKEY_LOCAL_MACHINE.
        /// </summary>
        public static RegistryKey LocalMachineKey
        {
            get { return Registry.LocalMachine; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// The value as text; empty when the key or the value does not exist.
        /// </summary>
        public string GetKey(RegistryKey root, string subKey, string valueName)
        {
            object value = GetKeyObjectVlaue(root, subKey, valueName);
            // A DWORD comes back as its decimal text, which GetDWordKey parses again.
            return (value == null) ? string.Empty : value.ToString();
        }

        /// <summary>
        /// The value as a number; 0 when it does not exist or is no number.
        /// </summary>
        public double GetDWordKey(RegistryKey root, string subKey, string valueName)
        {
            double value;
            // Parsed with the current culture. A missing value, text that is no number, or a
            // multi-string (whose ToString is its type name) gives 0.
            return double.TryParse(GetKey(root, subKey, valueName), out value) ? value : 0;
        }

        /// <summary>
        /// A multi-string value; null when it does not exist.
        /// </summary>
        public string[] GetKeyForMultiSz(RegistryKey root, string subKey, string valueName)
        {
            // The "as" cast also gives null for a value of any other kind.
            return GetKeyObjectVlaue(root, subKey, valueName) as string[];
        }

        /// <summary>
        /// The value as stored; null when the key or the value does not exist.
        /// </summary>
        public object GetKeyObjectVlaue(RegistryKey root, string subKey, string valueName)
        {
            // OpenSubKey opens the key read-only. The using disposes it only after GetValue has
            // read the value.
            using (RegistryKey key = root.OpenSubKey(subKey))
            {
                return (key == null) ? null : key.GetValue(valueName);
            }
        }

        /// <summary>
        /// Stores a value (a number, a text or bytes), creating the key when needed.
        /// </summary>
        public void SetKey(RegistryKey root, string subKey, object value, string valueName)
        {
            // CreateSubKey opens an existing key writable or creates the whole path. SetValue
            // picks the registry type from the .NET type: int as DWORD, string as text, byte[] as
            // binary, string[] as multi-string.
            using (RegistryKey key = root.CreateSubKey(subKey))
            {
                key.SetValue(valueName, value);
            }
        }

        /// <summary>
        /// Stores a multi-string value, creating the key when needed.
        /// </summary>
        public void SetKeyForMultiSz(RegistryKey root, string subKey, string[] value, string valueName)
        {
            // SetValue stores a string[] as a multi-string, so the plain SetKey does it.
            SetKey(root, subKey, value, valueName);
        }
        #endregion
    }
}
