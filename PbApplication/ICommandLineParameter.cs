/*
 * Exposes a command-line parameter's value as an untyped object.
 */
namespace PbApplication {
  public interface  ICommandLineParameter {
    object CommandValue {
      get;
    }
  }
}
