namespace Qualeno.MusicAccessFacade
{
    /// <summary>
    /// 音楽データアクセスのエラーコード
    /// </summary>
    public enum ErrorId
    {
        /// <summary>コンテンツDBを開けない (DB側のコード)</summary>
        POOL_ERROR_NULLPOINTER = unchecked((int)0x80044100),
        /// <summary>チャンネルデータを取得できない (DB側のコード)</summary>
        POOL_ERROR_PARAM_OVERFLOW = unchecked((int)0x80044101),
        /// <summary>接続先が見つからない (DB側のコード)</summary>
        POOL_ERROR_NOEXISTOBJECT = unchecked((int)0x80044102),
        /// <summary>データがない (DB側のコード)</summary>
        POOL_ERROR_NOEXISTFILE = unchecked((int)0x80044103),

        /// <summary>不明なエラー</summary>
        POOL_USER_ERROR_UNKNOWN = -5,
        /// <summary>楽曲データの取得に失敗</summary>
        POOL_USER_ERROR_MUSIC_GET = -4,
        /// <summary>楽曲サービスへの接続に失敗</summary>
        POOL_USER_ERROR_MUSIC_CONNECTSERV = -3,
        /// <summary>チャンネルデータの取得に失敗</summary>
        POOL_USER_ERROR_SYSCONTROL_GET = -2,
        /// <summary>コンテンツDBのオープンに失敗</summary>
        POOL_USER_ERROR_SYSCONTROL_FAIL = -1,
    }
}
