/*
 * Lets callers ask the main window whether a child dialog is currently showing.
 */
namespace Briradex.QualeNo {
  internal interface IPbMainWindow {
    bool HasChildDialogShowing { get; }
  }
}
