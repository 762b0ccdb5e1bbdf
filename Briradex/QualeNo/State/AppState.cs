/*
 * Application states: -1 for unknown, 0 for closed, then 1 to 8 in sequence ending at preview.
 */
namespace Briradex.QualeNo.State {
	public enum AppState {
		asUnknown = -1,
		asClose = 0,
		asLoadProject = 1,
		asMakeTimeline = 2,
		asMaterial =3 ,
		asSelectTemplate = 4,
		asUpdateTemplate = 5,
		asSelectBGM = 6,
		asUpdateBGM = 7,
		asPreview = 8,
	}
}
