/*
 * Pairs a command-line option kind with its parameter object.
 */
namespace PbApplication {
  public interface ICommandLineCmd {
    ICommandLineParameter Parameter { get;}
    CommandOption CommandOption { get;}
  }
}
