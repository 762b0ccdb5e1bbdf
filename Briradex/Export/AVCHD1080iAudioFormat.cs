/*
 * Three audio format options, STANDER, FIVEDOTONE and AUTO, numbered 0 to 2.
 */
namespace Briradex.Export {
	internal enum AVCHD1080iAudioFormat {
		STANDER = 0,
		FIVEDOTONE,
		AUTO
	}
}
