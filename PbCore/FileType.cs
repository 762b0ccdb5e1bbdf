using System;
using PbResource;

namespace PbCore
{
	/// <summary>
	///  FileType 列挙
	/// </summary>
	[Flags]
	public enum FileType : int
	{
		/// <summary>
		///  素材
		/// </summary>
		Material,
		/// <summary>
		///  音声
		/// </summary>
		Music,
		/// <summary>
		///  プロジェクトファイル
		/// </summary>
		ProjectFile = 2,
		/// <summary>
		///  テンプレート
		/// </summary>
		TemplateFile,
		/// <summary>
		///  カテゴリファイル
		/// </summary>
		CategoryFile,
		/// <summary>
		///  PMB
		/// </summary>
		PMBFile,
		/// <summary>
		/// 真っ黒素材
		/// </summary>
		BlackMaterialFile,
		/// <summary>
		///  LastProject
		/// </summary>
		TempProjectFile
	}
}
