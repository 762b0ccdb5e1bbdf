using System;


namespace PbCore
{
    /// <summary>
    /// IMusicRecentFileWriter
    /// </summary>
    public interface IMusicRecentFileWriter
    {
        /// <summary>
        /// 書き込める件数を取得する
        /// </summary>
        /// <param name="maxCount">最大件数</param>
        int GetCanWriteCount(int maxCount);

        /// <summary>
        /// Write 最近使用した音声ファイル
        /// </summary>
        /// <param name="MusicRecentFile"></param>
        /// <param name="location"></param>
        void Write(String MusicRecentFile, int location);

        /// <summary>
        /// Takes two location ints and a count cap, compare GetCanWriteCount(maxCount). No return
        /// value reports how many entries were written.
        /// </summary>
        void LoopWrite(int firstLocation, int lastLoaction, int maxWriteCount);
    }
}
