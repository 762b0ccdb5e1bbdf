/*
 * Declares the handler signature taking only CurrentSourceChangedEventArgs, with no sender
 * argument.
 */
namespace PbCore
{
    public delegate void CurrentSourceChangedEventHandler(CurrentSourceChangedEventArgs e);
}
