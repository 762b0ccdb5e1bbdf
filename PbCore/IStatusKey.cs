namespace PbCore
{
	/// <summary>
	/// ステータスキーに使われるインターフェース
	/// </summary>
	public interface IStatusKey
	{
		/// <summary>
		/// GuidKey
		/// </summary>
		string Guid { get; }
	}
}
