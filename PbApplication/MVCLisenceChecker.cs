/*
 * Startup checker whose real output is PbProjectMgr.IsHaveMVCLisence: Check always returns true
 * and only sets that flag when a registry key under local machine shows a license. The first key
 * is checked only when a version file exists. The second is checked only while the flag is still
 * false, so either key is enough. Each attempt has its own empty catch, so a file or registry
 * failure in one leaves the flag as it was and does not stop the other.
 */
using Microsoft.Win32;
using PbCore;
using System;
using System.IO;

namespace PbApplication
{
    /// <summary>
    /// MVC_Lisenceжɲ_Checker
    /// </summary>
    internal class MVCLisenceChecker : IAppChecker
    {
        /// <summary>
        /// 3Dаļ·
        /// </summary>
        private const string FILE_PATH = @"C:\Program Files (x86)\Sony\PELVOVAN 3D Portal\Version.txt";

        /// <summary>
        /// 3Dע·
        /// </summary>
        private const string KEY_PATH_3DP = @"Software\Wow6432Node\Sony Corporation\PELVOVAN 3D Portal";

        /// <summary>
        /// PMBעӦ·
        /// </summary>
        private const string KEY_PATH_PMB = @"Software\Wow6432Node\Sony Corporation\PMB PELVOVAN Edition Settings";

        /// <summary>
        /// PMBעֵ
        /// </summary>
        private const string PMB_KEY_VALUE = "Minor";

        #region ICheckerʵ

        /// <summary>
        /// _
        /// </summary>
        /// <returns>У</returns>
        public bool Check()
        {

            /*
             * ιŻע޸̵Ӱ죬Ѿġ
            ","ܻ֤ʧܣʾû֤£޷Ѷ
            ҵ
             */

            try
            {
                if (File.Exists(FILE_PATH))
                {
                    Check3DPRegistryKey();
                }
            }
            catch(Exception)
            { }

            try
            {
                if (!PbProjectMgr.IsHaveMVCLisence)
                {
                    CheckPMBRegistryKey();
                }
            }
            catch (Exception)
            { }
 
            return true;
        }

        #endregion

        /// <summary>
        /// 3DPעļ
        /// </summary>
        private void Check3DPRegistryKey()
        {
            RegistryKey lm            = RegisterEntry.LocalMachineKey;
            // OpenSubKey opens the key read-only and returns null when it is missing; the key
            // merely existing sets the flag, and no values are read.
            RegistryKey registryToken = lm.OpenSubKey(KEY_PATH_3DP);

            if (null != registryToken)
            {
                PbProjectMgr.IsHaveMVCLisence = true;
                registryToken.Close();
                lm.Close();
            }
        }

        /// <summary>
        /// PMBעļ
        /// </summary>
        private void CheckPMBRegistryKey()
        {
            RegistryKey lm          = RegisterEntry.LocalMachineKey;
            RegistryKey registryKey = lm.OpenSubKey(KEY_PATH_PMB);


            if (null != registryKey)
            {
                // Null when the value is missing, which leaves the flag unchanged.
                object obj = registryKey.GetValue(PMB_KEY_VALUE);
                if (obj != null)
                {
                    Int32 minor = 0;
                    // Converting through ToString accepts both a DWORD 1 and the string "1"; for
                    // example DWORD 1 → "1" → 1 → flag set, while 0, 2 or non-numeric text leave
                    // it unchanged.
                    if ((Int32.TryParse(obj.ToString(), out minor)) && (1 == minor))
                    {
                        PbProjectMgr.IsHaveMVCLisence = true;
                    }
                }
                registryKey.Close();
                lm.Close();
            }
        }


   


        /// <summary>
        /// Checker type: MVCLisenceChecker
        /// </summary>
        public CheckerType CheckerType
        {
            // Constant tag that identifies this checker to the code that runs the checkers.
            get { return CheckerType.MVCLisenceChecker; }
        }

    }
}
