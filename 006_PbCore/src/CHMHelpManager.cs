using System.IO;
using Microsoft.Win32;

namespace PbCore
{
    /// <summary>
    /// Gives the help files of the program.
    /// </summary>
    public class CHMHelpManager
    {
        // the help folder (as PBEnvironment.HelpPath reads it) and the program's help file in it
        private const string HELP_REGISTRY_KEY = @"Software\Sony Corporation\PELVOVAN Creation Help";
        private const string HELP_DIR_NAME = "HelpDir";
        private const string VMSTORY_HELP_FILE = "VMStory.chm";

        /// <summary>
        /// The help of the program, or null when it is not installed.
        /// </summary>
        public static ICHMHelp GetVMStoryHelpCHM()
        {
            string helpDir = null;
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(HELP_REGISTRY_KEY))
            {
                if (null != key)
                {
                    helpDir = key.GetValue(HELP_DIR_NAME) as string;
                }
            }
            if (string.IsNullOrEmpty(helpDir))
            {
                return null;
            }
            string helpFile = Path.Combine(helpDir, VMSTORY_HELP_FILE);
            if (!File.Exists(helpFile))
            {
                return null;
            }
            return new CHMHelp(helpFile);
        }
    }
}
