using PbResource;

namespace PbCore
{
	/// <summary>
	///  DialogResultMenu列挙
	/// </summary>

	public enum DialogResultMenu : int
	{
		/// <summary>
		///  未設定
		/// </summary>
		None = -1,

		/// <summary>
		///  Ｙｅｓのみ
		/// </summary>
		Yes = 0,
		/// <summary>
		///  Ｙｅｓ―　Ｎｏ
		/// </summary>
		YesNo,
		/// <summary>
		///  Ｙｅｓ―　Ｎｏ–　Cancel
		/// </summary>
		YesNoCancel,

		/// <summary>
		///  OKのみ
		/// </summary>
		OK = 0,

		/// <summary>
		///  ＯＫ―　Cancel
		/// </summary>
		OKCancel,
	}
}
