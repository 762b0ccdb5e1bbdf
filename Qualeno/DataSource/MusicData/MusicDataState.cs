namespace Qualeno.DataSource.MusicData
{
    /// <summary>音楽データの処理状態</summary>
    internal enum MusicDataState : int
    {
        /// <summary>処理前</summary>
        BEFORE_PROCESSING = 0,
        /// <summary>処理中</summary>
        PROCESSING = 1,
        /// <summary>処理後</summary>
        AFTER_PROCESSING = 2,
    }
}
