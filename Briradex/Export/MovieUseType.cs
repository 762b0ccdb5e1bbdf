/*
 * Internal HD, SD and WEB list numbered 0 to 2, matching MovieOutputFor's values.
 */
namespace Briradex.Export {
	internal enum MovieUseType {
		HD = 0,
		SD,
		WEB
	}
}
