namespace PbCore
{
	/// <summary>
	///  ImportMaterialFinished事件　代理
	/// </summary>
	/// <param name="e"></param>
	public delegate void ImportMaterialFinishedEventHandler(ImportMaterialFinishedEventArgs e);
}
