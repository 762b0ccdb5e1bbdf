namespace PbApplication
{
    /// <summary>
    /// "/tmp file [file]" on the command line: import a temporary project
    /// </summary>
    public class TempProjectParameterCommand : ICommandLineCmd
    {
        TempProjectParameter m_Parameter;

        public TempProjectParameterCommand(TempProjectParameter parameter)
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
            get { return CommandOption.TempProject; }
        }

        #endregion
    }
}
