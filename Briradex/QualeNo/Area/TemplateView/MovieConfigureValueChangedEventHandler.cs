/*
 * Handler signature for events carrying a changed movie setting and its new value.
 */
namespace Briradex.QualeNo.Area.TemplateView
{
    public delegate void MovieConfigureValueChangedEventHandler(object sender, MovieConfigureValueChangedEventArgs e);
}
