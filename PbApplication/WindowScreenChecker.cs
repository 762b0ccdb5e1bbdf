/*
 * Fails only when the screen is smaller than the minimum width or height and DPIValue is at or
 * below DefaultDPIValue; otherwise it passes.
 */
namespace PbApplication {
  public class WindowScreenChecker : IAppChecker{
    private PbCore.ISystemInfo m_systemInfo;
    public WindowScreenChecker() {
      m_systemInfo = PbCore.SystemInfoManager.CreateInstance();
    }

    #region IAppChecker メンバ

    public bool Check() {
      if ((AppCheckerHelper.GetPBWinMinWidth() > AppCheckerHelper.GetWindowScreenWidth())
        || (AppCheckerHelper.GetPBWinMinHeight() > AppCheckerHelper.GetWindowScreenHeight())) {
        // Example: a screen too small but with DPIValue above DefaultDPIValue skips this return
        // and yields true.
        if ((m_systemInfo.DefaultDPIValue) >= (m_systemInfo.DPIValue)) {
          return false;
        }
      }

      return true;
    }

    public CheckerType CheckerType {
      get {return CheckerType.WindowScreenChecker;}
    }

    #endregion
  }
}
