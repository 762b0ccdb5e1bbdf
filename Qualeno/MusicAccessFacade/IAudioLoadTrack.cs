using System;
using Qualeno.DataSource.MusicData;

namespace Qualeno.MusicAccessFacade
{
    /// <summary>
    /// 楽曲読み込みの経過を受け取るトラック
    /// </summary>
    public interface IAudioLoadTrack
    {
        /// <summary>
        /// 読み込みイベント (開始・読み込み中・終了)
        /// </summary>
        AudioLoadHandler LoadEvent { get; }

        /// <summary>
        /// 読み込み待ちのイベントハンドル
        /// </summary>
        IntPtr WaitEvent { get; }
    }
}
