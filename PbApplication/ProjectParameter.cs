/*
 * Command-line parameter that returns the project file path it was built with as its command
 * value.
 */
namespace PbApplication
{
    public class ProjectParameter : ICommandLineParameter
    {
        private string m_ProjectFile = string.Empty;

        public ProjectParameter(string projectFile)
        {
            this.m_ProjectFile = projectFile;
        }
        #region ICommandLineParameter 成员

        public object CommandValue
        {
            get { return this.m_ProjectFile; }
        }

        #endregion
    }
}
