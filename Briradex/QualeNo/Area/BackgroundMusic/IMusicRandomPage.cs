using System.Collections.Generic;
using Qualeno.DataSource.MusicData;

namespace Briradex.QualeNo.Area.BackgroundMusic
{
    /// <summary>
    /// One page of songs picked at random from a channel
    /// </summary>
    public interface IMusicRandomPage : IEnumerable<IMusicData>
    {
    }
}
