namespace PbApplication
{
    /// <summary>
    /// "quit" on the command line: carry out the other commands, then close the application
    /// </summary>
    public class QuitCommand : ICommandLineCmd
    {
        #region ICommandLineCmd Members

        public ICommandLineParameter Parameter
        {
            // This command carries no parameter; Parameter is always null.
            get { return null; }
        }

        public CommandOption CommandOption
        {
            get { return CommandOption.Quit; }
        }

        #endregion
    }
}
