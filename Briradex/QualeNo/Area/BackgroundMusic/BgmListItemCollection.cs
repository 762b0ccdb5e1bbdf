using System.Collections.ObjectModel;

namespace Briradex.QualeNo.Area.BackgroundMusic
{
    /// <summary>
    /// The songs of the BGM list
    /// </summary>
    public class BgmListItemCollection : ObservableCollection<BgmListItem>
    {
        /// <summary>
        /// Observable, so a bound list view follows songs being added or removed.
        /// </summary>
        public BgmListItemCollection()
            : base()
        {
        }
    }
}
