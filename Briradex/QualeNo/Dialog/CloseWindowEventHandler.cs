/*
 * Handler signature for window-close notifications, with no arguments and no result.
 */
namespace Briradex.QualeNo.Dialog {
  public delegate void CloseWindowEventHandler();
}
