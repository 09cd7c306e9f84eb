/*
 * Mostly single-valued parts; only the more-programs arrow (4–6) and the log-off buttons (12–14)
 * have Normal, Hot, Pressed runs, each right after its panel part.
 */
namespace Borland.Vcl {
	public enum TThemedStartPanel : byte {
		tspStartPanelDontCare = 0,
		tspStartPanelRoot = 1,
		tspUserPane = 2,
		tspMorePrograms = 3,
		tspMoreProgramsArrowNormal = 4,
		tspMoreProgramsArrowHot = 5,
		tspMoreProgramsArrowPressed = 6,
		tspProgList = 7,
		tspProgListSeparator = 8,
		tspPlacesList = 9,
		tspPlacesListSeparator = 10,
		tspLogOff = 11,
		tspLogOffButtonsNormal = 12,
		tspLogOffButtonsHot = 13,
		tspLogOffButtonsPressed = 14,
		tspUserPicture = 15,
		tspPreview = 16
	}
}
