/*
 * Startup check contract: Check returns the bool result and CheckerType says which check it is.
 */
namespace PbApplication {
  public interface IAppChecker {
    bool Check();
    CheckerType CheckerType {get;}
  }
}
