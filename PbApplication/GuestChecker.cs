/*
 * App startup check that fails only for a Windows guest account.
 */
using System;
using System.Security.Principal;

namespace PbApplication
{
    public class GuestChecker : IAppChecker
    {
        #region IAppChecker Members

        /// <summary>
        /// Passes (returns true) unless CheckGuest finds a guest.
        /// </summary>
        public bool Check()
        {
            return !this.CheckGuest();
        }

        public CheckerType CheckerType
        {
            get {
                return CheckerType.GuestChecker;
            }
        }

        #endregion
        
        private bool CheckGuest()
        {
            bool ret = false;

            try
            {
                // The current Windows identity counts as a guest only when it is in the built-in
                // Guest role and in no other built-in role except User. For example, a Guest
                // member who is also in Administrators is not treated as a guest.
                WindowsIdentity currentIdentity = WindowsIdentity.GetCurrent();
                if (null != currentIdentity)
                {
                    WindowsPrincipal principal = new WindowsPrincipal(currentIdentity);

                    if (null != principal)
                    {

                        bool bExceptedRole = false;
                        Array builtInRoleValues = Enum.GetValues(typeof(WindowsBuiltInRole));
                        for (int index = 0; index < builtInRoleValues.Length; ++index)
                        {
                            WindowsBuiltInRole builtInRole = (WindowsBuiltInRole)builtInRoleValues.GetValue(index);

                            if ((builtInRole != WindowsBuiltInRole.Guest)
                                && (builtInRole != WindowsBuiltInRole.User))
                            {
                                // Once a role matches, the || short-circuit skips the remaining
                                // IsInRole calls.
                                bExceptedRole = bExceptedRole || principal.IsInRole(builtInRole);
                            }
                        }

                        if (!bExceptedRole)
                        {
                            ret = principal.IsInRole(WindowsBuiltInRole.Guest);
                        }
                    }
                }
            }
            catch
            {
                // Any failure during the role lookup counts as not a guest, so Check passes.
                ret = false;
            }

            return ret;
        }
    }
}
