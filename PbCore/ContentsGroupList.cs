/*
 * Reads the slide show's music file paths from its root Dict by walking the contentslist array,
 * then each group's files array, and takes the main item of each entry. Along the way it checks
 * each entry for an IsUserDefined3D key whose value is true and registers those 3D paths with
 * PMBDataManager, after releasing that manager's earlier resources. The path list is returned only
 * when at least one group had a non-empty files array; otherwise the result is null.
 */
using System;
using System.Xml;
using System.Collections;

namespace PbCore
{
    /// <summary>
    /// スライドショーの音楽リスト系を取得するクラスです。
    /// </summary>
    internal class ContentsGroupList : IPlayList
    {
        private const string KEY_IS3D = "IsUserDefined3D";
        private const string BOOL_TRUE = "true";

        /// <summary>
        /// Dictオブジェクトが入っています。
        /// </summary>
        private Dict m_rootDict;

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        /// <param name="rootDict">スライドショー設定のルートのDictオブジェクトです。</param>
        internal ContentsGroupList(Dict rootDict)
        {
            m_rootDict = rootDict;
        }

        #region
        /// <summary>
        /// スライドショーにある音楽のパスをリストで返却します。
        /// </summary>
        /// <returns>音楽のパスが入っているリストです。</returns>
        public ArrayList ReadFiles()
        {
            // Only the first value entry of the root Dict is read, and it must be a DictValueEntry
            // holding the contentslist array.
            DictValueEntry obj = (DictValueEntry)m_rootDict.ValueList[0];
            string[] keys = { "contentslist" };
            DictArray o = new DictArray(obj.NODE, keys);
            ArrayList files = new ArrayList();
            bool hasFiles = false;

            o.Analyze();
            if (0 < o.Count)
            {
                // Earlier resources are released as soon as any group exists, even if no group
                // later turns out to have files.
                if (PMBDataManager.IsHasInstance)
                {
                    PMBDataManager.Instance().ReleaseResource();
                }

                for (int i = 0; i < o.Count; i++)
                {
                    Dict contentsdict = (Dict)o[i];
                    // Array / Dict / files をパスに登録する
                    obj = (DictValueEntry)contentsdict.ValueList[0];
                    // The same keys array is reused to look up each group's files array.
                    keys[0] = "files";
                    DictArray filesArray = new DictArray(obj.NODE, keys);
                    filesArray.Analyze();
                    if (0 < filesArray.Count)
                    {
                        for (int j = 0; j < filesArray.Count; j++)
                        {
                            string musicPath = string.Empty;
                            bool b3D = false;

                            Dict userDict = (Dict)filesArray[j];
                            obj = (DictValueEntry)userDict.ValueList[0];
                            // Entries with an empty value or no node add nothing to the list and
                            // leave musicPath empty, so they are never registered.
                            if (!obj.IsEmpty && obj.NODE != null)
                            {
                                FilesArray myfiles = new FilesArray(obj.NODE);
                                myfiles.Analyze();
                                files.Add(myfiles.GetMainItem());
                                musicPath = myfiles.GetMainItem();
                                myfiles.Clear();
                                myfiles = null;
                            }

                            // 3D情報(IsUserDefined3D)を取得する
                            XmlNode xn = userDict.AnalyzeNode;
                            XmlNodeList xnl = xn.ChildNodes;
                            // Child nodes alternate key and value, so the loop steps by two over
                            // the keys; a matching key's value is the next node, whose element
                            // name is true or false rather than its text.
                            for (int k = 0; k < xnl.Count; k += 2)
                            {
                                if (xnl[k].InnerText.Equals(KEY_IS3D, StringComparison.OrdinalIgnoreCase))
                                {
                                    // Any value other than true stops the scan with b3D left
                                    // false.
                                    if (!xnl[++k].Name.Equals(BOOL_TRUE, StringComparison.OrdinalIgnoreCase))
                                    {
                                        break;
                                    }

                                    b3D = true;
                                    break;
                                }
                            }
                            // PMBDataManager へ登録する
                            if (!string.IsNullOrEmpty(musicPath))
                            {
                                // Only 3D entries are registered; for example, a group with two
                                // paths where only the second has IsUserDefined3D set to true adds
                                // both paths to the list but only one PMBDataItem.
                                if (b3D)
                                {
                                    PMBDataManager.Instance().Add(new PMBDataItem(musicPath, b3D));
                                }
                            }
                        }
                        // Set for any group whose files array is non-empty, even if none of its
                        // entries yields a path.
                        hasFiles = true;
                    }
                }
            }
            // Gives null rather than an empty list when contentslist is empty or no group had
            // files.
            return hasFiles ? files : null;
        }
        #endregion
    }
}
