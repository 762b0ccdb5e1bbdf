/*
 * Declares a file-size-to-string conversion whose body returns null for any size.
 */
using PbResource;

namespace PbCore
{
    /// <summary>
    /// ファイルサイズ換算
    /// </summary>
    public class FileSizeConverter
    {
        public static string FileSizeConvetToString(long size)
        {
            return null;
        }
    }


}
