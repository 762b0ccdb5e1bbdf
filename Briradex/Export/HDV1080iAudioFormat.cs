/*
 * Holds a single value, STANDER, equal to zero, which is also the default.
 */
namespace Briradex.Export {
	internal enum HDV1080iAudioFormat {
		STANDER = 0,
	}
}
