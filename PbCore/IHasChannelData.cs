using Qualeno.DataSource.MusicData;

namespace PbCore
{
    /// <summary>
    /// IHasChannelData
    /// </summary>
    public interface IHasChannelData
    {
        /// <summary>
        /// チャンネル情報を取得する
        /// </summary>
        IChannelData GetData();
    }
}
