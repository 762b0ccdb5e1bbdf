/*
 * Holds a settable file name with its MaterialAddedExceptionOption reason code.
 */
namespace PbCore
{
	public interface IMaterialAddedException
	{
		string FileName
		{
			get;
			set;
		}

		MaterialAddedExceptionOption Option
		{
			get;
			set;
		}
	}
}
