using System;
using System.Collections;
using System.Collections.Generic;

using Qualeno.HelperFacade;

namespace PbCore
{
	/// <summary>
	/// ISamuraiDataList
	/// </summary>
    public interface ISamuraiDataList : IEnumerable<ISamuraiData>
	{
		/// <summary>
		/// アイテム
		/// </summary>
		/// <param name="index">配列位置</param>
		/// <returns>サムライデータ　アイテム</returns>
		ISamuraiData this[int index]
		{
			// The index runs from 0 to Count - 1.
			get;
		}

		/// <summary>
		/// アイテム
		/// </summary>
        /// <param name="type">サムライデータ　型</param>
		/// <returns>サムライデータ　アイテム</returns>
		ISamuraiData this[SamuraiDataType type]
		{
			// Yields one ISamuraiData per SamuraiDataType. This interface does not define what it
			// returns when Add has inserted two items of the same type.
			get;
		}

		/// <summary>
		/// 追加
		/// </summary>
        /// <param name="type">サムライデータ　型</param>
        /// <param name="materialType">素材の型</param>
        void Add(SamuraiDataType type, Material_type materialType);

		/// <summary>
		/// 追加
		/// </summary>
        /// <param name="item">サムライデータ</param>
        void Add(ISamuraiData item);

		/// <summary>
		/// 削除
		/// </summary>
		/// <param name="index">配列位置</param>
		void RemoveAt(Int32 index);

		/// <summary>
		/// 削除
		/// </summary>
        /// <param name="type">サムライデータ　型</param>
        void Remove(SamuraiDataType type);

		/// <summary>
		/// 削除
		/// </summary>
        /// <param name="item">サムライデータ　アイテム</param>
        void Remove(ISamuraiData item);

		/// <summary>
		/// 全部削除
		/// </summary>
		void Clear();

		/// <summary>
		/// 現在件数
		/// </summary>
		int Count
		{
			// Items can be removed by index, by type or by instance, and each form changes Count.
			get;
		}
	}
}
