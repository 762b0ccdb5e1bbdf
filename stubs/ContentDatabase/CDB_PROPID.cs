// Stand-in for the property ids of the native "Vep" content database (the music library behind
// Qualeno.MusicAccessFacade): which property of a content a tagCDB_PROPERTY holds.

/// <summary>コンテンツのプロパティID</summary>
public enum CDB_PROPID : uint
{
    /// <summary>曲名 (bstrVal)</summary>
    Title = 1,
    /// <summary>アーティスト (bstrVal)</summary>
    Artist = 2,
    /// <summary>アルバム (bstrVal)</summary>
    Album = 3,
    /// <summary>ファイルのフルパス (bstrVal)</summary>
    FilePath = 4,
    /// <summary>トラック番号 (ullVal)</summary>
    TrackNumber = 5,
    /// <summary>長さ、ミリ秒 (ullVal)</summary>
    Duration = 6,
    /// <summary>AudioCodecType (ullVal)</summary>
    Codec = 7,
    /// <summary>チャンネルのビット列、下位32ビット=MCC、上位32ビット=APP (ullVal)</summary>
    ChannelBit = 8,
}
