/*
 * Splits a full path into its file name, name without extension, folder and extension using string
 * searches only. It looks for the last Path.DirectorySeparatorChar or the last dot and never
 * touches the file system. Null or empty input returns an empty string from every method.
 */
using System;
using System.IO;

namespace PbCore
{
    public class ShortFileNameConverter
    {
        /// <summary>
        /// 全ファイル名から短いファイル名を抽出
        /// </summary>
        public static string GetShortFileName(string FullName)
        {
            if (String.IsNullOrEmpty(FullName))
            {
                return string.Empty;
            }
            else if (0 <= FullName.LastIndexOf(Path.DirectorySeparatorChar))
            { 
                // "C:\a\b.txt" gives "b.txt". Only Path.DirectorySeparatorChar is matched, so on
                // Windows "a/b.txt" has no match and is returned unchanged by the next line.
                return FullName.Substring(FullName.LastIndexOf(Path.DirectorySeparatorChar) + 1); 
            }
            return FullName;
        }

        /// <summary>
        /// 全ファイル名から短い拡張子なしのファイル名を抽出
        /// </summary>
        public static string GetShortFileNameWithoutExtension(string FullName)
        {
            string fileName = GetShortFileName(FullName);
            // The text is cut at the last dot of the short name: "b.tar.gz" gives "b.tar",
            // ".hidden" gives an empty string, and a name with no dot is returned as it is.
            if (String.IsNullOrEmpty(fileName))
            {
                return string.Empty;
            }
            else if (0 <= fileName.LastIndexOf(".")) { return fileName.Substring(0, fileName.LastIndexOf(".")); }
            return fileName;
        }

        /// <summary>
        /// 全ファイル名からファイルパス抽出
        /// </summary>
        public static string GetFilePath(string FullFileName)
        {
            if (!string.IsNullOrEmpty(FullFileName) && 0 <= FullFileName.LastIndexOf(Path.DirectorySeparatorChar))
            {
                // "C:\a\b.txt" gives "C:\a" without the trailing separator. A name with no
                // separator gives an empty string.
                return FullFileName.Substring(0, FullFileName.LastIndexOf(Path.DirectorySeparatorChar));
            }
            return string.Empty;
        }

        /// <summary>
        /// ファイル名から拡張子を取得
        /// </summary>
        /// <param name="fullFileName">ファイル名</param>
        /// <returns>拡張子</returns>
        public static string GetFileExtension(string fullFileName)
        {
            if (!string.IsNullOrEmpty(fullFileName))
            {
                // The extension keeps its dot, so "b.txt" gives ".txt". A name with no dot gives
                // an empty string.
                return 0 <= fullFileName.LastIndexOf('.') ? fullFileName.Substring(fullFileName.LastIndexOf('.')) : string.Empty;
            }

            return string.Empty;
        }
    }
}
