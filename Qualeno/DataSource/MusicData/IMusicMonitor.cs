namespace Qualeno.DataSource.MusicData
{
    /// <summary>楽曲の更新通知</summary>
    internal interface IMusicMonitor
    {
        /// <summary>楽曲追加の通知</summary>
        void NotifyMusicAdd(IMusicData item);

        /// <summary>楽曲削除の通知</summary>
        void NotifyMusicRemove(IMusicData item);

        /// <summary>楽曲更新の通知</summary>
        void NotifyMusicUpdate(IMusicData item);
    }
}
