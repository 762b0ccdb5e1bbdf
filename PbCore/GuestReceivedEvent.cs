/*
 * Declares the guest-received handler signature, passing the sender with GuestReceivedArgs.
 */
namespace PbCore
{
	public delegate void GuestReceivedEventHandler(object sender, GuestReceivedArgs e);
}
