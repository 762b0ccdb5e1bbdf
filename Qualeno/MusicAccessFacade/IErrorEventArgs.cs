namespace Qualeno.MusicAccessFacade
{
    /// <summary>
    /// エラー情報
    /// </summary>
    public interface IErrorEventArgs
    {
        /// <summary>
        /// エラーコード
        /// </summary>
        uint ErrorId { get; }

        /// <summary>
        /// エラー情報を格納した文字列
        /// </summary>
        string What { get; }
    }
}
