/*
 * Handler signature for bottom area events, passing BottomAreaEventArgs with the sender.
 */
namespace Briradex.QualeNo.Area.TemplateView {
  public delegate void PBottomAreaHandler(object sender, BottomAreaEventArgs args);
}
