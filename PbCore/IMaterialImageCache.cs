using System.Collections.Generic;

using Qualeno.DataSource.ProjectData;

namespace PbCore
{
    /// <summary>
    /// IMaterialImageCache
    /// </summary>
	public interface IMaterialImageCache : IEnumerable<KeyValuePair<IMaterialAdvanceBase, IThumbnailImage>>
	{
        /// <summary>
        /// イメージインデクサ
        /// </summary>
        /// <param name="material">素材情報</param>
        /// <returns>キャッシュイメージ</returns>
		IThumbnailImage this[IMaterialAdvanceBase material]
		{
			// Looks up by material key. The second indexer looks up by position 0 to Count - 1 and
			// returns the key with its image.
			get;
		}

        /// <summary>
        /// イメージインデクサ
        /// </summary>
        /// <param name="index">配列位置</param>
        /// <returns>キャッシュイメージ</returns>
        KeyValuePair<IMaterialAdvanceBase, IThumbnailImage> this[int index]
        {
            get;
        }

        /// <summary>
        /// 最大件数
        /// </summary>
        int MaxCount
        {
            // MaxCount is a read-only limit beside Count. This interface does not say what Add
            // does once Count reaches MaxCount.
            get;
        }

        /// <summary>
        /// 現在件数
        /// </summary>
        int Count
        {
            get;
        }

        /// <summary>
        /// キャッシュに追加する
        /// </summary>
        /// <param name="key">素材情報</param>
        /// <param name="value">キャッシュイメージ</param>
        void Add(IMaterialAdvanceBase key, IThumbnailImage value);

        /// <summary>
        /// キャッシュから削除する
        /// </summary>
        /// <param name="key">素材情報</param>
        void Remove(IMaterialAdvanceBase key);

        /// <summary>
        /// 指定位置にキャッシュから削除する
        /// </summary>
        /// <param name="index">配列位置</param>
        void RemoveAt(int index);

        /// <summary>
        /// キャッシュをクリアする
        /// </summary>
		void Clear();
	}
}
