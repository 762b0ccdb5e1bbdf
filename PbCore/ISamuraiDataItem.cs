namespace PbCore
{
    /// <summary>
    /// ISamuraiDataItem
    /// </summary>
	public interface ISamuraiDataItem
	{
        /// <summary>
        /// Type
        /// </summary>
        SamuraiDataItemType Type
        {
            // ISamuraiScene derives from this interface. Type is read-only.
            get;
        }
	}
}
