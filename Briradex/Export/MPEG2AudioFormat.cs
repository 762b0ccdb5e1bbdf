/*
 * STANDER is 0, FIVEDOTONE 1 and AUTO 2, the same numbering as AVCHD1080iAudioFormat.
 */
namespace Briradex.Export {
	internal enum MPEG2AudioFormat {
		STANDER = 0,
		FIVEDOTONE,
		AUTO
	}
}
