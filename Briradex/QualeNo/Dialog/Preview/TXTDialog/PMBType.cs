/*
 * Two message box kinds: Comment is 0 and Datetime is 1.
 */
namespace Briradex.QualeNo.Dialog.Preview.TXTDialog {
	public enum    PMBType {
		Comment = 0,
		Datetime = 1
	}
}
