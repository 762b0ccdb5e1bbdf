/*
 * Declares the handler signature taking only MangerReceiveErrorEventArgs, with no sender.
 */
namespace PbCore
{
	public delegate void MangerReceiveErrorEventHandler(MangerReceiveErrorEventArgs e);
}
