/*
 * Holds disk-related helpers for export: a P/Invoke declaration of the Win32 GetDiskFreeSpaceEx
 * call, and a string check that tells whether a path is a UNC network path. The constructor is
 * private, so the class is used only through its static members. The file-size suffix constants
 * and the UNC and directory constants are string and length values kept for path and size
 * handling.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Interop;
using System.Runtime.InteropServices;

namespace Briradex.Export
{
    /// <summary>
    /// DiskInfoManagerクラス.
    /// </summary>
    /// <remarks>
    /// ディスク情報を管理するクラス
    /// </remarks>
    public class DiskInfoManager
    {
        #region 定数

        /// <summary>
        /// Unit suffix strings for showing file sizes in gigabytes, megabytes and kilobytes.
        /// </summary>
        private const String EXP_GENERAL_FILE_SIZE_GB = "GB";
        private const String EXP_GENERAL_FILE_SIZE_MB = "MB";
        private const String EXP_GENERAL_FILE_SIZE_KB = "KB";

        #endregion

        #region 定数定義(UNCファイル確認用)

        /// <summary>
        /// UNCパスのプレフィックス(前贅文字)長
        /// </summary>
        private const int UNC_PREFIX_LENGTH = 2;
        /// <summary>
        /// UNCパスのプレフィックス文字
        /// </summary>
        private const String UNC_PREFIX = "\\\\";

        /// <summary>
        /// ディレクトリ名のサフィックス(後贅文字)長
        /// </summary>
        private const int DIRECTORY_SUFFIX_LENGTH = 2;
        /// <summary>
        /// ディレクトリ名のサフィックス文字
        /// </summary>
        private const String DIRECTORY_SUFFIX = "\\";

        /// <summary>
        /// ディレクトリ確認時に使用するファイル名称
        /// </summary>
        private const String CHECK_FILE_SUFFIX = "CheckFileSuffix";
        #endregion

        /// <summary>
        /// 指定したパスを含むディスク上の空き領域を取得する
        /// </summary>
        /// <param name="directoryName">パスを含んだファイル名</param>
        /// <param name="freeBytesForUser">取得できるバイト数</param>
        /// <param name="totalBytes">ディスクの総バイト数</param>
        /// <param name="freeBytes">ディスクの空きバイト数</param>
        /// <returns></returns>
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern Boolean GetDiskFreeSpaceEx(
            string directoryName,
            out long freeBytesForUser,
            out long totalBytes,
            out long freeBytes);

        /// <summary>
        /// コンストラクタ
        /// </summary>
        private DiskInfoManager()
        {
        }

        /// <summary>
        /// UNCパスであるかどうかを判定する
        /// </summary>
        /// <param name="path"></param>
        /// <returns>ネットワークパスの場合、true</returns>
        public static Boolean IsUncPath(String path)
        {
            // Compares the first UNC_PREFIX_LENGTH characters with two backslashes, so
            // "\\server\share" gives true, while "C:\work" and a one-character "\" give false. The
            // length check runs first so Substring cannot go out of range, and an empty string
            // returns false. A null path throws NullReferenceException on the Length access.
            return ((path.Length >= UNC_PREFIX_LENGTH && path.Substring(0, UNC_PREFIX_LENGTH) == UNC_PREFIX) ? true : false);
        }
    }
}
