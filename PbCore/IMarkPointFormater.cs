using System;

namespace PbCore
{
    /// <summary>
    /// IMarkPointFormater
    /// </summary>
	public interface IMarkPointFormater
	{
        /// <summary>
        /// フォーマッタポイント
        /// </summary>
        /// <param name="point">ポイントに</param>
        /// <returns>フォーマット後ポイント</returns>
		UInt64 FormatePoint(UInt64 point);
	}
}
