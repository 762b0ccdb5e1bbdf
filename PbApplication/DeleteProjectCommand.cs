/*
 * Command-line command that holds a delete-project parameter and always reports the DeleteProject
 * option.
 */
namespace PbApplication
{
    public class DeleteProjectCommand : ICommandLineCmd
    {
        private DeleteProjectParameter m_Parameter;    
        public DeleteProjectCommand(DeleteProjectParameter param)
        {
            this.m_Parameter = param;
        }
        #region ICommandLineCmd

        public ICommandLineParameter Parameter
        {
            get { return this.m_Parameter; }
        }

        public CommandOption CommandOption
        {
            // Fixed option, whatever the parameter holds.
            get { return PbApplication.CommandOption.DeleteProject; }
        }

        #endregion
    }
}
