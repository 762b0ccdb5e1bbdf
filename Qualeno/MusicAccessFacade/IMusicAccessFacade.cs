using System.Collections.Generic;
using Qualeno.DataSource.MusicData;

namespace Qualeno.MusicAccessFacade
{
    /// <summary>
    /// 音楽ライブラリへのアクセス
    /// </summary>
    public interface IMusicAccessFacade
    {
        /// <summary>
        /// 各チャンネルの楽曲数を取得する
        /// </summary>
        void CheckAllChannelDataCount();

        /// <summary>
        /// 言語を設定する
        /// </summary>
        /// <param name="lang">言語文字列</param>
        void SetLanguage(string lang);

        /// <summary>
        /// 再生可否を判定する
        /// </summary>
        /// <param name="musicData">楽曲情報</param>
        /// <returns>再生可否(True=再生可/False=再生不可)</returns>
        bool CheckMusicAccess(IMusicData musicData);

        /// <summary>
        /// チャンネルのコレクションを取得する
        /// </summary>
        /// <param name="async">非同期で読み込むか</param>
        /// <param name="conditions">検索条件</param>
        /// <param name="channelMask">取得するチャンネルのビット列</param>
        IChannelDataCollection LoadChannelCollection(bool async, IList<SearchCondition> conditions, ulong channelMask);

        /// <summary>
        /// 検索条件に合う楽曲のコレクションを取得する
        /// </summary>
        /// <param name="async">非同期で読み込むか</param>
        /// <param name="conditions">検索条件</param>
        /// <param name="track">読み込みの経過を受け取るトラック(null可)</param>
        IMusicDataCollection LoadMusicCollection(bool async, IList<SearchCondition> conditions, IAudioLoadTrack track);

        /// <summary>
        /// チャンネルのデータを設定する
        /// </summary>
        /// <param name="channelData">チャンネル(ChannelIDはチャンネルのビット)</param>
        void FillChannelData(IChannelDataEx channelData);

        /// <summary>
        /// チャンネルの楽曲をコレクションに設定する
        /// </summary>
        /// <param name="channelData">チャンネル(ChannelIDはチャンネルのビット)</param>
        void FillMusicCollection(IChannelDataEx channelData);
    }
}
