/*
 * Pairs a MaterialParameter with CommandOption.Material so that command-line handling can treat it
 * through ICommandLineCmd like other commands.
 */
namespace PbApplication
{
    public class MaterialCommand : ICommandLineCmd
    {
        MaterialParameter m_Parameter;

        public MaterialCommand(MaterialParameter parameter)
        {
            m_Parameter = parameter;
        }

        #region ICommandLineCmd メンバ

        public ICommandLineParameter Parameter
        {
            get { return m_Parameter; }
        }

        public CommandOption CommandOption
        {
            get { return CommandOption.Material; }
        }

        #endregion
    }
}
