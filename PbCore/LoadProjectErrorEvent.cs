namespace PbCore
{
    /// <summary>
    /// LoadProjectErrorEvent EVENT DELEGATE
    /// </summary>
    /// <param name="e"></param>
	public delegate void LoadProjectErrorEventHander(LoadProjectErrorEventArgs e);
}
