using System;
using System.Collections.Generic;


namespace PbCore
{
    /// <summary>
    /// ISamuraiMarkList
    /// </summary>
    public interface ISamuraiMarkList : IEnumerable<ISamuraiMark>
    {
        /// <summary>
        /// アイテム
        /// </summary>
        /// <param name="index">配列位置</param>
        /// <returns>マーカー　アイテム</returns>
        ISamuraiMark this[int index]
        {
            // An int argument selects this overload. Pass a UInt64, such as 5UL or a uint
            // variable, to look a mark up by point instead.
            get;
        }

        /// <summary>
        /// アイテム
        /// </summary>
        /// <param name="point">ポイント</param>
        /// <returns>マーカー　アイテム</returns>
        ISamuraiMark this[UInt64 point]
        {
            // Lookup is by point value, not by position.
            get;
        }

        /// <summary>
        /// IMarkPointFormater
        /// </summary>
        IMarkPointFormater PointFormater
        {
            // The formatter maps a point to another UInt64. Whether Add or lookups apply it is
            // left to the implementation.
            get;
            set;
        }

        /// <summary>
        /// 追加
        /// </summary>
        /// <param name="point">ポイント</param>
        /// <param name="thumbnailPath">サムネイル　ファイルの名</param>
        void Add(UInt64 point, String thumbnailPath);

        /// <summary>
        /// 追加
        /// </summary>
        /// <param name="mark">マーカー　アイテム</param>
        void Add(ISamuraiMark mark);

        /// <summary>
        /// 削除
        /// </summary>
        /// <param name="point">ポイント</param>
        void Remove(UInt64 point);

        /// <summary>
        /// 削除
        /// </summary>
        /// <param name="mark">マーカー　アイテム</param>
        void Remove(ISamuraiMark mark);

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
