using System;
using System.Collections.Generic;


namespace PbCore
{
    /// <summary>
    /// IFormateValueList
    /// </summary>
    public interface IFormateValueList : IEnumerable<IFormateValue>
    {
        /// <summary>
        /// Add
        /// </summary>
        /// <param name="option">ヘルパー処理への拡張ヘルプオプション</param>
        /// <returns>ヘルパー処理への拡張ヘルプ値</returns>
        IFormateValue Add(FormateOption option);

        /// <summary>
        /// Add
        /// </summary>
        /// <param name="value">ヘルパー処理への拡張ヘルプ値</param>
        void Add(IFormateValue value);

        /// <summary>
        /// Remove
        /// </summary>
        /// <param name="option">ヘルパー処理への拡張ヘルプオプション</param>
        void Remove(FormateOption option);

        /// <summary>
        /// Remove
        /// </summary>
        /// <param name="value">ヘルパー処理への拡張ヘルプ値</param>
        void Remove(IFormateValue value);

        /// <summary>
        /// RemoveAt
        /// </summary>
        /// <param name="index">配列位置</param>
        void RemoveAt(Int32 index);

        /// <summary>
        /// Clear
        /// </summary>
        void Clear();

        /// <summary>
        /// instance indexer
        /// </summary>
        /// <param name="index">配列位置</param>
        /// <returns>ヘルパー処理への拡張ヘルプ値</returns>
        IFormateValue this[int index]
        {
            // The index runs from 0 to Count - 1, as also used by RemoveAt.
            get;
        }

        /// <summary>
        /// Count
        /// </summary>
        int Count
        {
            // Remove(FormateOption) and Select(FormateOption) work by option. Because ThumbPoint
            // (0x11) contains ThumbStepTime (0x1), results depend on whether implementations
            // compare by equality or by bits.
            get;
        }

        /// <summary>
        /// Select
        /// </summary>
        /// <param name="option">ヘルパー処理への拡張ヘルプオプション</param>
        /// <returns>ヘルパー処理への拡張ヘルプバリュー</returns>
        IFormateValueList Select(FormateOption option);
    }
}
