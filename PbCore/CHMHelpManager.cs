using System.IO;

namespace PbCore
{
    /// <summary>
    /// Gives the help files of the program.
    /// </summary>
    public class CHMHelpManager
    {
        // the program's help file in the help folder (PBEnvironment.HelpPath)
        private const string VMSTORY_HELP_FILE = "VMStory.chm";

        /// <summary>
        /// The help of the program, or null when it is not installed.
        /// </summary>
        public static ICHMHelp GetVMStoryHelpCHM()
        {
            string helpDir = PBEnvironment.HelpPath;
            // Returns null rather than a help whose file is missing. Every call makes a new
            // CHMHelp.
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
