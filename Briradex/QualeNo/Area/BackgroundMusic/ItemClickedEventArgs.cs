/*
 * Carries the background-music list item that a click refers to; the item is fixed when the object
 * is built and handlers can only read it.
 */
using System;

namespace Briradex.QualeNo.Area.BackgroundMusic
{
    public class ItemClickedEventArgs : EventArgs
    {
        private BgmListItem musicItemClicked;
        public ItemClickedEventArgs(BgmListItem musicItemClicked)
        {
            this.musicItemClicked = musicItemClicked;
        }

        public BgmListItem MusicItemClicked
        {
            get
            {
                return this.musicItemClicked;
            }
        }
    }
}
