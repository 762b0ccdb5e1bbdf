/*
 * Reason codes under [Flags] yet sequential: Missing | Existed equals OverSize, 3.
 */
using System;

namespace PbCore
{
	[Flags]
	public enum MaterialAddedExceptionOption : int
	{
		UnKnown,
		Missing,
		Existed,
		OverSize
	}
}
