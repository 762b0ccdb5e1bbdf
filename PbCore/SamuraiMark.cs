/*
 * Holds a point value and a thumbnail path, both set only by the constructor and exposed
 * read-only.
 */
namespace PbCore
{
    /// <summary>
    /// サムライのマークを表すクラス
    /// </summary>
    public class SamuraiMark : ISamuraiMark
    {

        private ulong m_point;
        /// <summary>
        /// ポイントを取得する。
        /// </summary>
        public ulong  Point
        {
	        get { return m_point; }
        }

        private string m_thumbnailPath = string.Empty;
        /// <summary>
        /// サムネイルのファイルパスを取得する。
        /// </summary>
        public string ThumbnailPath
        {
	        get { return m_thumbnailPath; }
        }

        /// <summary>
        /// No checks; a null path replaces the empty-string default as given.
        /// </summary>
        public SamuraiMark(ulong point, string thumbnailPath)
        {
            m_point = point;
            m_thumbnailPath = thumbnailPath;
        }
    }
}
