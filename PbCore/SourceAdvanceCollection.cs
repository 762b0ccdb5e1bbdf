using System.Collections.ObjectModel;
using System.Windows;

namespace PbCore
{
    /// <summary>
    /// The items of the storyboard (or of the seek bar), in timeline order
    /// </summary>
    public class SourceAdvanceCollection : ObservableCollection<SourceAdvance>
    {
        /// <summary>
        /// No item is playing any more
        /// </summary>
        public void ClearPlayList()
        {
            // This only hides the playing mark. Items stay in the collection and none becomes
            // Visible.
            foreach (SourceAdvance item in this)
            {
                item.IsPlaying = Visibility.Hidden;
            }
        }
    }
}
