/*
 * Handler signature for story board area events, carrying StoryBoradAreaEventArgs to subscribers.
 */
namespace Briradex.QualeNo.Area.Preview {
    public delegate void StoryBoardAreaEventHandler(object sender, StoryBoradAreaEventArgs e);
}
