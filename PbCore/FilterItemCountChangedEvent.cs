/*
 * Declares the handler signature taking only FilterItemCountChangedEventArgs, with no sender.
 */
namespace PbCore
{
    public delegate void FilterItemCountChangedEventHandler(FilterItemCountChangedEventArgs e);
}
