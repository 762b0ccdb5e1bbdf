/*
 * Checks that the current user's SID matches the encrypted value stored in PBEnvironment.UserID.
 * When GuestChecker.Check returns false, the check passes at once. Otherwise a matching stored
 * value passes, and a missing or mismatched one passes only if the helper facade's product check
 * succeeds; in that case the encrypted SID is written for later runs.
 */
using System;
using PbCore;

namespace PbApplication
{
    /// <summary>
    /// Used to check the sid attributes is valid.
    /// </summary>
    public class PELVOVANChecker : IAppChecker
    {
        private ISecurityPrincipal m_principal;

        public PELVOVANChecker()
        {
            this.Initialize();
        }

        public bool Check()
        {
            GuestChecker checker = new GuestChecker();
            if (!checker.Check())
            {
                return true;
            }

            if (!ReadSID())
            {

                if (!PbFacadeManager.CreateHelperFacde().IsSonyPelvovan())
                {
                    return false;
                }

                WriteSID();
            }

            return true;
        }


        /// <summary>
        /// Write SID message to registry
        /// </summary>
        public bool WriteSID()
        {
            try
            {
                // Any exception during encryption or storage gives false instead of propagating.
                PBEnvironment.UserID = m_principal.Encryption();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Read SID message from registry
        /// </summary>
        public bool ReadSID()
        {
            try
            {
                if (null == PBEnvironment.UserID)
                {
                    return false;
                }

                // The stored value is decrypted and compared with the live SID; a mismatch and an
                // exception both give false.
                if (m_principal.UserSID.Equals(m_principal.Decryption(PBEnvironment.UserID)))
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }
            return false;
        }

        private void Initialize()
        {
            if (null == m_principal)
            {
                m_principal = new SecurityPrincipal();
            }
        }

        public CheckerType CheckerType
        {
            get
            {
                return CheckerType.PELVOVANChecker;
            }
        }
    }
}
