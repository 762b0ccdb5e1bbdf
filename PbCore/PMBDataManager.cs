/*
 * Keeps one process-wide list of PMBDataItem entries that callers fill with Add and query with
 * FindItem. The instance is created on the first Instance call and the list on the first Add, each
 * raising a static flag. ReleaseResource drops the list and the instance and clears both flags, so
 * the next Instance call starts empty.
 */
using System;
using System.Collections.Generic;

namespace PbCore
{
    public sealed class PMBDataManager
    {
        /// <summary>
        /// Cached single instance; set to null by ReleaseResource.
        /// </summary>
        private static PMBDataManager m_PMBDataManager;
        /// <summary>
        /// True from the first Instance call until ReleaseResource.
        /// </summary>
        private static bool m_IsHasInstance;
        /// <summary>
        /// True once any item has been added, until ReleaseResource.
        /// </summary>
        private static bool m_IsHasData;
        private List<PMBDataItem> m_PMBData;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        private PMBDataManager()
        {

        }

        /// <summary>
        /// PMBDataManagerのインスタンスを取得
        /// </summary>
        /// <returns></returns>
        public static PMBDataManager Instance()
        {
            if (null == m_PMBDataManager)
            {
                m_IsHasInstance = true;
                m_PMBDataManager = new PMBDataManager();
            }

            return m_PMBDataManager;
        }

        /// <summary>
        /// インスタンスがあるかどうか
        /// </summary>
        public static bool IsHasInstance
        {
            get
            {
                return m_IsHasInstance;
            }
        }

        /// <summary>
        /// PBXMLファイルに情報がロードされているかどうか
        /// </summary>
        public static bool IsHasData
        {
            get
            {
                return m_IsHasData;
            }
        }

        /// <summary>
        /// 追加
        /// </summary>
        /// <param name="item"></param>
        public void Add(PMBDataItem item)
        {
            // The first Add creates the list and marks that data exists.
            if (null == m_PMBData)
            {
                m_IsHasData = true;
                m_PMBData = new List<PMBDataItem>();
            }

            m_PMBData.Add(item);
        }

        /// <summary>
        /// 検索
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public PMBDataItem FindItem(string filePath)
        {
            // Returns null for a null or empty path and before any Add.
            if (string.IsNullOrEmpty(filePath) || null == m_PMBData)
            {
                return null;
            }

            PMBDataItem foundItem = null;
            for (int i = 0; i < m_PMBData.Count; ++i)
            {
                // Matches the item's Files ignoring case; the first match wins, so later
                // duplicates are never returned.
                if (m_PMBData[i].Files.Equals(filePath, StringComparison.OrdinalIgnoreCase))
                {
                    foundItem = m_PMBData[i];
                    break;
                }
            }

            return foundItem;
        }

        /// <summary>
        /// アプリケーション終了をした時にリソースを解放する
        /// </summary>
        public void ReleaseResource()
        {
            if (null != m_PMBData)
            {
                m_PMBData.Clear();
                m_PMBData = null;
            }

            // Drops the cached instance, so callers holding the old reference keep an object whose
            // list is gone.
            m_PMBDataManager = null;

            m_IsHasInstance = false;
            m_IsHasData = false;
        }
    }
}
