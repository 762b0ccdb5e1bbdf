/*
 * Adds the paths of material files found under the given folders to MaterialList. The list is
 * never cleared, so repeated calls accumulate and the same path can appear twice. The level
 * chooses direct children only or the whole folder tree. Paths that are not existing folders are
 * skipped.
 */
using System.Collections;
using System.IO;

namespace PbCore
{
    /// <summary>
    /// フォルダ配下の素材ファイルを探すクラス
    /// </summary>
    public class FileFinder
    {
        #region フィールド

        /// <summary>
        /// 見つかった素材ファイルのパス
        /// </summary>
        private ArrayList m_MaterialList = new ArrayList();

        #endregion

        #region プロパティ

        /// <summary>
        /// 見つかった素材ファイルのパス（string）のリスト
        /// </summary>
        public ArrayList MaterialList
        {
            get { return m_MaterialList; }
        }

        #endregion

        #region 公開メソッド

        /// <summary>
        /// フォルダ配下の素材ファイルを探して MaterialList に加える
        /// </summary>
        /// <param name="paths">フォルダのパス</param>
        /// <param name="level">First: フォルダ直下のみ、AfterFist: サブフォルダも</param>
        public void FoundFile(string[] paths, DirectoryLevel level)
        {
            // Only First maps to the top folder. Every other level searches all subfolders.
            SearchOption option = (DirectoryLevel.First == level) ? SearchOption.TopDirectoryOnly : SearchOption.AllDirectories;

            foreach (string path in paths)
            {
                if (!Directory.Exists(path))
                {
                    // File paths and missing folders are passed over rather than letting GetFiles
                    // throw.
                    continue;
                }

                // Every file is listed and then filtered by extension. A subfolder that cannot be
                // read makes GetFiles throw, which ends the whole call.
                foreach (string file in Directory.GetFiles(path, "*", option))
                {
                    if (FileChecker.CheckFile(file, FileType.Material))
                    {
                        // Paths keep the order of the folders given, then the order GetFiles
                        // returns.
                        m_MaterialList.Add(file);
                    }
                }
            }
        }

        #endregion
    }
}
