/*
 * Process-wide static fields; CFileOpenManager fills them when the handler is null.
 */
namespace Qualeno.FileSelect
{
    class GlobalObjects
    {
        public static ErrorNotifyHandler g_MusicHandler = null;
        public static ErrorEventArgs g_MusicParam = null;

    }
}
