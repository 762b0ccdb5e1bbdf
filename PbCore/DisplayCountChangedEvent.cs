/*
 * Declares the display-count handler signature, passing the sender with
 * DisplayCountChangedEventArgs.
 */
namespace PbCore
{
    public delegate void DisplayCountChangedEventHandler(object sender, DisplayCountChangedEventArgs e);
}
