/*
 * Command contract with paired operations, one run forward, one rearward.
 */
namespace PbCore
{
	public interface IManagerCommand
	{
		void ForwardExcute();
		void RearwardExcute();
	}
}
