using System.Collections.Generic;
using System.Collections.ObjectModel;
using Qualeno.DataSource.MusicData;

namespace Briradex.QualeNo.Area.BackgroundMusic
{
    /// <summary>
    /// One page of songs picked at random from a channel
    /// </summary>
    internal class MusicRandomPage : ReadOnlyCollection<IMusicData>, IMusicRandomPage
    {
        /// <summary>
        /// ReadOnlyCollection wraps the given list; RandomNextPage passes a fresh list from
        /// GetRange each time.
        /// </summary>
        public MusicRandomPage(IList<IMusicData> musics)
            : base(musics)
        {
        }
    }
}
