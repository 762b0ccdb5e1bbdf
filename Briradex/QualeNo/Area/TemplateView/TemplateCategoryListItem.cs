/*
 * An item for the template category combo box, pairing a display name with a category number. Both
 * values are set once in the constructor and then exposed read-only, so an item cannot change
 * after it is created.
 */
using System;

namespace Briradex.QualeNo.Area.TemplateView
{
    #region public class TemplateCategoryListItem

    /// <summary>
    /// テンプレート一覧カテゴリコンボボックスに使用するアイテムクラス.
    /// </summary>
    public class TemplateCategoryListItem
    {
        //デフォルトのカテゴリ名を入れておく
        private String m_Name = String.Empty;
        //カテゴリ番号を入れておく
        private Int32 m_CategoryIndex;

        /// <summary>
        /// Internal, so only code in this assembly can create items. The name is stored as given.
        /// </summary>
        internal TemplateCategoryListItem(String name, Int32 categoryIndex)
        {
            m_Name = name;
            m_CategoryIndex = categoryIndex;
        }

        /// <summary>
        /// テンプレート情報のカテゴリの番号
        /// </summary>
        public Int32 CategoryIndex
        {
            get { return this.m_CategoryIndex; }

        }
        /// <summary>
        /// コンボボックスに使用するカテゴリ名
        /// </summary>
        public string CategoryName
        {
            get { return this.m_Name; }
        }

    }

    #endregion
}
