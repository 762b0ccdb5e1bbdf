using System.Collections;


namespace PbCore
{
    /// <summary>
    /// IPlayList
    /// </summary>
    public interface IPlayList
    {
        /// <summary>
        /// プレイリストファイルの読み込み
        /// </summary>
        ArrayList ReadFiles();
    }
}
