using System;
using System.IO;

namespace PbCore
{
    /// <summary>
    /// ファイルの種類を拡張子で判定するクラス
    /// </summary>
    public static class FileChecker
    {
        #region 定数

        /// <summary>
        /// 素材ファイル（動画・静止画）の拡張子（OpenFileDialogManager の素材フィルターと同じ）
        /// </summary>
        private static readonly string[] MATERIAL_EXTENSIONS = { ".mpg", ".mpeg", ".m2ts", ".mmv", ".m2t", ".mp4", ".avi", ".wmv", ".bmp", ".jpg", ".jpeg", ".png", ".tif", ".tiff", ".arw", ".sr2", ".srf" };

        /// <summary>
        /// 音楽ファイルの拡張子（OpenFileDialogManager の音楽フィルターと同じ）
        /// </summary>
        private static readonly string[] MUSIC_EXTENSIONS = { ".oma", ".aa3", ".wav", ".mp3", ".ac3", ".m4a", ".wma" };

        /// <summary>
        /// プロジェクトファイルの拡張子
        /// </summary>
        private const string PROJECT_EXTENSION = ".vmp";

        #endregion

        #region 公開メソッド

        /// <summary>
        /// ファイルが指定の種類かどうかを判定する
        /// </summary>
        /// <param name="fileName">ファイル名</param>
        /// <param name="type">ファイルの種類</param>
        /// <returns>指定の種類なら true</returns>
        public static bool CheckFile(string fileName, FileType type)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return false;
            }

            string extension = Path.GetExtension(fileName).ToLower();

            switch (type)
            {
                case FileType.Material:
                    return 0 <= Array.IndexOf(MATERIAL_EXTENSIONS, extension);
                case FileType.Music:
                    return 0 <= Array.IndexOf(MUSIC_EXTENSIONS, extension);
                case FileType.ProjectFile:
                    return PROJECT_EXTENSION == extension;
            }

            return false;
        }

        #endregion
    }
}
