namespace Qualeno.MusicAccessFacade
{
    /// <summary>
    /// エラー受信イベントハンドラー
    /// </summary>
    public delegate void ErrorHandler(object sender, IErrorEventArgs param);
}
