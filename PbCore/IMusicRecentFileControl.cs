namespace PbCore
{

    /// <summary>
    /// IMusicRecentFileControl
    /// </summary>
    public interface IMusicRecentFileControl
    {
        /// <summary>
        /// Initialize
        /// </summary>
        void Initialize();

        /// <summary>
        /// 最近使用したりリストファイルの読み込みオブジェクトを取得する
        /// </summary>
        IMusicRecentFileReader GetMusicRecentFileReader();

        /// <summary>
        /// 最近使用したりリストファイルの書き込みオブジェクトを取得する
        /// </summary>
        IMusicRecentFileWriter GetIMusicRecentFileWriter();
    }
}
