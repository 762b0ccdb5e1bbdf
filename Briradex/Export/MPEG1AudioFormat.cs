/*
 * Holds a single value, STANDER, equal to zero, which is also the default.
 */
namespace Briradex.Export {
	internal enum MPEG1AudioFormat {
		STANDER = 0,
	}
}
