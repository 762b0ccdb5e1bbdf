namespace PbCore
{
	/// <summary>
	/// LoadProjectBeginEvent EVENT DELEGATE
	/// </summary>
	/// <param name="e"></param>
	public delegate void LoadProjectBeginEventHandler(LoadProjectBeginEventArgs e);
}
