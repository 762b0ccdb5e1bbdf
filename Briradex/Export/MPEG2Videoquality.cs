/*
 * Six choices; EIGHTMBPS and FOUREMBPS follow THREEEMBPS at 3 and 4, and AUTO is 5.
 */
namespace Briradex.Export {
	internal enum MPEG2Videoquality {
		NINEMBPS = 0,
		SIXMBPS,
		THREEEMBPS,
		EIGHTMBPS,
		FOUREMBPS,
		AUTO
	}
}
