/*
 * Chooses between the comment editing UI at 0 and the content change UI at 1.
 */
namespace Briradex.QualeNo.Area.Preview {
	public enum PreviewUIEnum {
		CommentEditUI = 0,
		ChangeContentUI = 1
	}
}
