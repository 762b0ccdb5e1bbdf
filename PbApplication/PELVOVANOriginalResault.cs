/*
 * Result codes: 0 success, -1 StartUpFail, then Cancel, ConfigureFail and ReStartUp at 1 to 3.
 */
namespace PbApplication {
  public enum PELVOVANOriginalResault {
    Success = 0,
    StartUpFail = -1,
    Cancel = 1,
    ConfigureFail = 2,
    ReStartUp = 3
  }
}
