/*
 * Wraps a DirectoryParameter as an ICommandLineCmd whose option is always Directory, handing back
 * the stored parameter through Parameter.
 */
namespace PbApplication {
  public class DirectoryCommand : ICommandLineCmd {
    private DirectoryParameter m_Parameter;
    public DirectoryCommand(DirectoryParameter param) {
	  m_Parameter = param;
	}

    #region ICommandLineCmd メンバ

    public ICommandLineParameter Parameter {
      get {return m_Parameter;}
    }

    public CommandOption CommandOption {
      get {return CommandOption.Directory;}
    }

    #endregion
  }
}
