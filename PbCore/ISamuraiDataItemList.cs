using System;
using System.Collections;
using System.Collections.Generic;


namespace PbCore
{
	/// <summary>
	/// ISamuraiDataItemList
	/// </summary>
    public interface ISamuraiDataItemList : IEnumerable<ISamuraiDataItem>
	{
		/// <summary>
		/// 追加
		/// </summary>
		/// <param name="item">サムライデータ　アイテム</param>
        void Add(ISamuraiDataItem item);

		/// <summary>
		/// REMOVE
		/// </summary>
        /// <param name="item">サムライデータ　アイテム</param>
        void Remove(ISamuraiDataItem item);

		/// <summary>
		/// REMOVE
		/// </summary>
		/// <param name="index">配列位置</param>
		void RemoveAt(Int32 index);

		/// <summary>
		/// CLEAR
		/// </summary>
		void Clear();

		/// <summary>
		/// インデックス
		/// </summary>
		/// <param name="index">配列位置</param>
		/// <returns>格納値</returns>
        ISamuraiDataItem this[int index]
		{
			// The index runs from 0 to Count - 1. With no setter, items change only through Add,
			// Remove, RemoveAt and Clear.
			get;
		}

		/// <summary>
		/// 現在件数
		/// </summary>
		int Count
		{
			get;
		}
	}
}
