/*
 * Declares the handler signature taking only ExtendIntervalChangedEventArgs, with no sender.
 */
namespace PbCore
{
	public delegate void ExtendIntervalChangedEventHandler(ExtendIntervalChangedEventArgs e);
}
