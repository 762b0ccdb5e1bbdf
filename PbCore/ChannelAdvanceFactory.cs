using Qualeno.DataSource.MusicData;

namespace PbCore
{
    /// <summary>
    /// Creates the items of the channel list
    /// </summary>
    public static class ChannelAdvanceFactory
    {
        /// <summary>
        /// The channel list item of a channel of the music library
        /// </summary>
        public static IChannelAdvance CreateChannelAdvance(IChannelData data)
        {
            // Each call makes a new item. Items are not shared for the same data.
            return new ChannelAdvance(data);
        }
    }
}
