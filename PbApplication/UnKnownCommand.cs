namespace PbApplication
{
    /// <summary>
    /// An existing file on the command line that is neither material, project nor folder
    /// </summary>
    public class UnKnownCommand : ICommandLineCmd
    {
        UnKnownParameter m_Parameter;

        public UnKnownCommand(UnKnownParameter parameter)
        {
            // The parameter is held as given; Parameter returns it unchanged, null included.
            m_Parameter = parameter;
        }

        #region ICommandLineCmd Members

        public ICommandLineParameter Parameter
        {
            get { return m_Parameter; }
        }

        public CommandOption CommandOption
        {
            get { return CommandOption.UnKnown; }
        }

        #endregion
    }
}
