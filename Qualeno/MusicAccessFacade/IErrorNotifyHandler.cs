namespace Qualeno.MusicAccessFacade
{
    /// <summary>
    /// エラー情報受信
    /// </summary>
    public interface IErrorNotifyHandler
    {
        /// <summary>
        /// エラー受信イベント
        /// </summary>
        event ErrorHandler OnErrorHandler;
    }
}
