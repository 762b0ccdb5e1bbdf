using System;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;

namespace PbCore
{
    /// <summary>
    /// The current Windows user's SID, and its encryption for the current user only (DPAPI)
    /// </summary>
    public class SecurityPrincipal : ISecurityPrincipal
    {
        /// <summary>
        /// UserSID
        /// </summary>
        public string UserSID
        {
            // GetCurrent is read on every access, so the SID follows the identity of the current
            // thread.
            get { return WindowsIdentity.GetCurrent().User.Value; }
        }

        /// <summary>
        /// Encryption
        /// </summary>
        public byte[] Encryption()
        {
            // Encodes the SID as UTF-16 with no extra entropy. Only the same Windows user account
            // can unprotect the result.
            return ProtectedData.Protect(Encoding.Unicode.GetBytes(UserSID), null, DataProtectionScope.CurrentUser);
        }

        /// <summary>
        /// Decryption
        /// </summary>
        public string Decryption(byte[] data)
        {
            // Must use the same encoding as Encryption. Data protected by another user, or damaged
            // data, makes Unprotect throw CryptographicException.
            return Encoding.Unicode.GetString(ProtectedData.Unprotect(data, null, DataProtectionScope.CurrentUser));
        }
    }
}
