using System;

namespace PbCore
{
	/// <summary>
	/// ISamuraiMelodyMark
	/// </summary>
	public interface ISamuraiMelodyMark
	{
		/// <summary>
		/// StartPoint
		/// </summary>
        UInt64 StartPoint
        {
            // StartPoint is the only member. ISamuraiMelodyMarkList adds and removes marks by it.
            get;
        }
	}
}
