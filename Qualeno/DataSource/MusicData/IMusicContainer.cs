namespace Qualeno.DataSource.MusicData
{
    /// <summary>楽曲を保持するコンテナ</summary>
    internal interface IMusicContainer
    {
        /// <summary>楽曲の追加</summary>
        void AddMusicData(IMusicData item);

        /// <summary>楽曲の削除</summary>
        void RemoveMusicData(IMusicData item);
    }
}
