/*
 * Recognises the five lowercase keyword strings held in m_keyList. Each input is lowered with
 * ToLower before comparing, so "Path" and "PATH" both match "path". IsUseable tests against the
 * whole list, while each Is... helper tests against one fixed index, so the array order is part of
 * the contract.
 */
using System;

namespace PbCore
{
    /// <summary>
    /// 关键字格式管理器，
    /// 共同点：所有的结构节点都包括有关键字，因此可以自动遍历关键字
    /// 不同点：所有的关键字后的数据集差别很大
    /// </summary>
    internal static class KeyFormater
    {
        /// <summary>
        /// 关键字列表
        /// </summary>
        private static readonly string[] m_keyList ={"folderlist", "path",  "contentsgrouplist", "contentslist", "files"};

        /// <summary>
        /// Holds the same text as m_keyList[1]. FILE and CONTENTS likewise repeat entries 4 and 3,
        /// so they must change together with the list.
        /// </summary>
        internal const string PATH = "path";

        internal const string FILE = "files";
        internal const string CONTENTS = "contentslist";

        /// <summary>
        /// 判断输入关键字是否可以使用
        /// </summary>
        internal static bool IsUseable(string key)
        {
            return IsValid(m_keyList, key);
        }
        /// <summary>
        /// 判断是否为FolderList（文件夹列表）关键字
        /// </summary>
        internal static bool IsFolderList(string key)
        {
            if (string.IsNullOrEmpty(key) == false)
            {
                // Index 0 is "folderlist". Inserting or reordering list entries changes which
                // keyword each helper accepts.
                if (key.ToLower() == m_keyList[0])
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 判断是否为ContentsGroupList关键字
        /// </summary>
        internal static bool IsContentsGroupList(string key)
        {
            if (string.IsNullOrEmpty(key) == false)
            {
                if (key.ToLower() == m_keyList[2])
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 判断是否为文件夹名称关键字
        /// </summary>
        internal static bool IsPath(string key)
        {
            if (string.IsNullOrEmpty(key) == false)
            {
                if (key.ToLower() == m_keyList[1])
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 判断是否为文件列表关键字
        /// </summary>
        internal static bool IsFile(string key)
        {
            if (string.IsNullOrEmpty(key) == false)
            {
                if (key.ToLower() == m_keyList[4])
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 判断是否存在于集合中的关键字
        /// </summary>
        internal static bool IsValid(string[] keys, string key)
        {
            // A null or empty key returns false without touching keys. Entries are compared as
            // stored, so an entry must already be lowercase to be matchable. Example:
            // IsValid(m_keyList, "Files") lowers the key to "files", which matches index 4, so it
            // returns true.
            if (string.IsNullOrEmpty(key) == false)
            {
                for (int i = 0; i < keys.Length; i++)
                {
                    if (key.ToLower() == keys[i])
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
