using System;
using System.Collections.Generic;


namespace PbCore
{
	/// <summary>
	/// ISamuraiMelodyMarkList
	/// </summary>
    public interface ISamuraiMelodyMarkList : IEnumerable<ISamuraiMelodyMark>
	{
		/// <summary>
		/// アイテム
		/// </summary>
		/// <param name="index">配列位置</param>
		/// <returns>マーカー　アイテム</returns>
		ISamuraiMelodyMark this[int index]
		{
			// There is only a positional indexer, so marks are found by index 0 to Count - 1. Add
			// and Remove take a UInt64 start point instead.
			get;
		}

		/// <summary>
		/// 追加
		/// </summary>
		/// <param name="startPoint">ポイント</param>
        void Add(UInt64 startPoint);

		/// <summary>
		/// 追加
		/// </summary>
		/// <param name="mark">マーカー　アイテム</param>
        void Add(ISamuraiMelodyMark mark);

		/// <summary>
		/// 削除
		/// </summary>
		/// <param name="startPoint">ポイント</param>
        void Remove(UInt64 startPoint);

		/// <summary>
		/// 削除
		/// </summary>
		/// <param name="mark">マーカー　アイテム</param>
        void Remove(ISamuraiMelodyMark mark);

		/// <summary>
		/// 削除
		/// </summary>
		/// <param name="index">配列位置</param>
		void RemoveAt(Int32 index);

		/// <summary>
		/// 全部削除
		/// </summary>
		void Clear();

		/// <summary>
		/// 現在件数
		/// </summary>
		int Count
		{
			get;
		}
	}
}
