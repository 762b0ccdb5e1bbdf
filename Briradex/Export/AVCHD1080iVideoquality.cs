/*
 * Fourteen video quality options numbered 0 to 13, with AUTO at 11 before both _720 entries.
 */
namespace Briradex.Export {
	internal enum AVCHD1080iVideoquality {
		HP24 = 0,
		HP16,
		HP14,
		HP9,
		HP7,
		HP5,
		MP15,
		MP12,
		MP9,
		MP7,
		MP5,
		AUTO,
		HP9_720,
		HP6_720,
	}
}
