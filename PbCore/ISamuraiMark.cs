using System;

namespace PbCore
{
	/// <summary>
	/// ISamuraiMark
	/// </summary>
	public interface ISamuraiMark
	{
		/// <summary>
		/// ポイント
		/// </summary>
        UInt64 Point
        {
            // Point is unsigned and read-only. ISamuraiMarkList can look a mark up by it.
            get;
        }

		/// <summary>
		/// サムネイルPath
		/// </summary>
        string ThumbnailPath
        {
            get;
        }
	}
}
