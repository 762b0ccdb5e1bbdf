namespace PbApplication
{
    /// <summary>
    /// "/input file ..." on the command line: the files to import
    /// </summary>
    public class InputCommand : ICommandLineCmd
    {
        InputParameter m_Parameter;

        /// <summary>
        /// The parameter is held as given; Parameter returns it unchanged, null included.
        /// </summary>
        public InputCommand(InputParameter parameter)
        {
            m_Parameter = parameter;
        }

        #region ICommandLineCmd Members

        public ICommandLineParameter Parameter
        {
            get { return m_Parameter; }
        }

        public CommandOption CommandOption
        {
            get { return CommandOption.Input; }
        }

        #endregion
    }
}
