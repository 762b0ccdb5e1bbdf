/*
 * Handler signature for preview events, carrying PlayEventArgs to the subscriber.
 */
namespace Briradex.QualeNo.Area.Preview {
    public delegate void PreviewEventHandler(object sender, PlayEventArgs e);
}
