namespace PbApplication
{
    /// <summary>
    /// The material file (picture or video) given on the command line
    /// </summary>
    public class MaterialParameter : ICommandLineParameter
    {
        private string m_MaterialFile = string.Empty;

        public MaterialParameter(string materialFile)
        {
            // A null argument replaces the empty default, so CommandValue can be null.
            m_MaterialFile = materialFile;
        }

        #region ICommandLineParameter Members

        public object CommandValue
        {
            get { return m_MaterialFile; }
        }

        #endregion
    }
}
