namespace PbCore
{
	/// <summary>
	/// LoadProjectEndEvent EVENT DELEGATE
	/// </summary>
	/// <param name="e"></param>
	public delegate void LoadProjectEndEventHandler(LoadProjectEndEventArgs e);
}
