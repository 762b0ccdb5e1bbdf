namespace Qualeno.DataSource.MusicData
{
    /// <summary>
    /// 検索条件のタイプを表す列挙
    /// </summary>
    public enum SearchConditionType
    {
        /// <summary>
        /// チャンネル名による検索
        /// </summary>
        SearchByChannel,
        /// <summary>
        /// アーティス名による検索
        /// </summary>
        SearchByArtist,
        /// <summary>
        /// アルバム名による検索
        /// </summary>
        SearchByAlbum,
        /// <summary>
        /// タイトル名もしくは曲名による検索
        /// </summary>
        SearchByMusicname,
        /// <summary>
        /// ファイル名による検索
        /// </summary>
        SearchByFilename,
        /// <summary>
        /// 登録日時による検索
        /// </summary>
        SearchByRegisteredDateTime,
        /// <summary>
        /// 全フィールドを適用して検索する
        /// </summary>
        SearchByAll,
    }
}
