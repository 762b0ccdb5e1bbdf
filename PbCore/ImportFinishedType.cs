using System;

namespace PbCore
{
	/// <summary>
	/// ImportFinishedType 列挙
	/// </summary>
	[Flags]
	public enum ImportFinishedType : int
	{
		/// <summary>
		/// 何も素材がロードしなかった
		/// </summary>
		NoFileImport,
		/// <summary>
		/// エラー報告
		/// </summary>
		RaiseError,
		/// <summary>
		/// 通常の終了
		/// </summary>
		Normal,
		/// <summary>
		/// まだ知らない
		/// </summary>
		UnKnown
	}



}
