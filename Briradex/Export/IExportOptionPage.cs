namespace Briradex.Export {
	/// <summary>
	/// A page has three steps: initialize, prepare with a bool result, and the 3D-to-2D check.
	/// </summary>
	public interface IExportOptionPage {
		/// <summary>
		///     初期化処理
		/// </summary>
		void InitExportOptionPage ();

		bool PrepareExport ();

		/// <summary>
		/// 変換するとき、3Dから2Dに変換の条件の確認する
		/// </summary>
		void CheckBox3DTo2DWaring ();
	}
}
