/*
 * Builds a material list from the folder paths held in a root dictionary. The first value entry is
 * parsed as a DictArray of dicts keyed by "path", and the text of each path is collected.
 * FileFinder then searches those paths at the first directory level.
 */
using System;
using System.Collections;

namespace PbCore
{
    /// <summary>
    /// フォルダリスト取得クラス
    /// </summary>
    internal class FolderList : IPlayList
    {
        private Dict m_rootDict;

        /// <summary>
        /// フォルダリスト作成クラス生成
        /// </summary>
        internal FolderList(Dict rootDict)
        {
            m_rootDict = rootDict;
        }

        /// <summary>
        /// フォルダリスト作成
        /// </summary>
        public ArrayList ReadFiles()
        {
            // Expects the root dict's first value entry to hold the array node, and casts it to
            // DictValueEntry.
            DictValueEntry arrayEntry = (DictValueEntry)m_rootDict.ValueList[0];
            string[] key = { "path" };
            DictArray pathArray = new DictArray(arrayEntry.NODE, key);

            pathArray.Analyze();
            if (0 < pathArray.Count)
            {
                string[] paths = new string[pathArray.Count];
                for (int n = 0; n < pathArray.Count; n++)
                {
                    Dict pathDict = pathArray[n];
                    // The text of each dict's first value entry is taken as that folder's path.
                    paths[n] = ((DictValueEntry)pathDict.ValueList[0]).NODE.InnerText;
                };
                //ここから配下のマテリアルリストを作成
                FileFinder fileFinder = new FileFinder();
                fileFinder.FoundFile(paths, DirectoryLevel.First);
                return fileFinder.MaterialList;
            }
            // Returns null rather than an empty list when no path entries are found, so callers
            // must check for null.
            return null;
        }
    }
}
