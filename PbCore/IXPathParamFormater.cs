using System;

namespace PbCore
{
	/// <summary>
	/// IXPathParamFormater
	/// </summary>
	public interface IXPathParamFormater
	{
		/// <summary>
		/// ヘルパー処理への拡張ヘルプList
		/// </summary>
		IFormateValueList FormateValueList
		{
			// This is a get-only list. Change its entries through its own Add, Remove and Clear
			// methods.
			get;
		}
        /// <summary>
        /// 拡張ヘルパー処理に使われるXPATHを取得する
        /// </summary>
        String GetXPathParam();
	}
}
