/*
 * Holds process-wide slots for the shared error handler and error arguments;
 * MusicDataFacade.ReleaseResource disposes both and sets them back to null.
 */
namespace Qualeno.MusicAccessFacade
{
    class GlobalObjects
    {
        /// <summary>
        /// エラー通知ハンドラーのグローバルインスタンス
        /// </summary>
        public static ErrorNotifyHandler g_MusicHandler = null;

        /// <summary>
        /// エラー通知情報のグローバルインスタンス
        /// </summary>
        public static ErrorEventArgs g_MusicParam = null;
    }
}
