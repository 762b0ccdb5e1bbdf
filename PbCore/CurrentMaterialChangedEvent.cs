/*
 * Declares the handler signature taking only CurrentMaterialChangedEventArgs, with no sender
 * argument.
 */
namespace PbCore
{
    public delegate void CurrentMaterialChangedEventHandler(CurrentMaterialChangedEventArgs e);
}
