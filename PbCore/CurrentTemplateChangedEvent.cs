/*
 * Declares the handler signature taking only CurrentTemplateChangedEventArgs, with no sender
 * argument.
 */
namespace PbCore
{
    public delegate void CurrentTemplateChangedEventHandler(CurrentTemplateChangedEventArgs e);
}
