/*
 * Checks a command-line value according to its option. Material, project and input options go
 * through FileChecker by file type. Directory and unknown options only test that the path exists.
 * Any option without a case, DeleteProject included, gives false.
 */
namespace PbApplication
{
    using System.IO;
    using PbCore;

    public static class CommandBuildChecker
    {
        public static bool Check(string value, CommandOption option)
        {
            bool ret = false;
            switch (option)
            {
                case CommandOption.Material:
                    ret = CheckMaterial(value);
                    break;
                case CommandOption.Directory:
                    ret = CheckDirectory(value);
                    break;
                case CommandOption.Project:
                    ret = CheckProject(value);
                    break;
                case CommandOption.Input:
                    ret = CheckInputFile(value);
                    break;
                case CommandOption.UnKnown:
                    ret = CheckFile(value);
                    break;
            }
            return ret;
        }

        private static bool CheckMaterial(string value)
        {
            bool bCheck = FileChecker.CheckFile(value, FileType.Material);
            return bCheck;
        }

        private static bool CheckProject(string value)
        {
            bool bCheck = FileChecker.CheckFile(value, FileType.ProjectFile);
            return bCheck;
        }

        private static bool CheckFile(string value)
        {
            return File.Exists(value);
        }

        private static bool CheckDirectory(string value)
        {
            return Directory.Exists(value);
        }

        private static bool CheckInputFile(string value)
        {
            // Input files are checked as the project file type, exactly like CheckProject.
            bool bCheck = FileChecker.CheckFile(value, FileType.ProjectFile);
            return bCheck;
        }
    }
}
