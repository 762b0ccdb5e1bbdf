/*
 * Receives parsed commands with their manager, reports whether it can receive, and holds a
 * settable first start option.
 */
using System.Collections.ObjectModel;

namespace PbApplication {
  public interface ICommandReceiver {
    void ReceiveCommand ( CommandLineMgr commandLineMgr, Collection<ICommandLineCmd> commandCollection );
    bool CanReceiveCommand { get; }
    CommandOption FirstStarstOption {get; set;}
  }
}
