/*
 * Declares the handler signature taking only CurrentChannelExChangedEventArgs, with no sender
 * argument.
 */
namespace PbCore
{
    public delegate void CurrentChannelExChangedEventHandler(CurrentChannelExChangedEventArgs e);
}
