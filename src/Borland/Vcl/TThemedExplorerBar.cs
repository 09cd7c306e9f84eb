/*
 * After DontCare 0 and Root 1, each header part is a run of Normal, Hot and Pressed: background
 * 2–4, close 5–7, pin 8–10, selected pin 11–13, then the menu 14–16.
 */
namespace Borland.Vcl {
	public enum TThemedExplorerBar : byte {
		tebExplorerBarDontCare = 0,
		tebExplorerBarRoot = 1,
		tebHeaderBackgroundNormal = 2,
		tebHeaderBackgroundHot = 3,
		tebHeaderBackgroundPressed = 4,
		tebHeaderCloseNormal = 5,
		tebHeaderCloseHot = 6,
		tebHeaderClosePressed = 7,
		tebHeaderPinNormal = 8,
		tebHeaderPinHot = 9,
		tebHeaderPinPressed = 10,
		tebHeaderPinSelectedNormal = 11,
		tebHeaderPinSelectedHot = 12,
		tebHeaderPinSelectedPressed = 13,
		tebIEBarMenuNormal = 14,
		tebIEBarMenuHot = 15,
		tebIEBarMenuPressed = 16,
		tebNormalGroupBackground = 17,
		tebNormalGroupCollapseNormal = 18,
		tebNormalGroupCollapseHot = 19,
		tebNormalGroupCollapsePressed = 20,
		tebNormalGroupExpandNormal = 21,
		tebNormalGroupExpandHot = 22,
		tebNormalGroupExpandPressed = 23,
		tebNormalGroupHead = 24,
		/// <summary>
		/// The special group repeats the normal group's layout 8 values higher, with Special in
		/// place of Normal as first state: normal collapse 18 maps to special collapse 26, normal
		/// head 24 to special head 32.
		/// </summary>
		tebSpecialGroupBackground = 25,
		tebSpecialGroupCollapseSpecial = 26,
		tebSpecialGroupCollapseHot = 27,
		tebSpecialGroupCollapsePressed = 28,
		tebSpecialGroupExpandSpecial = 29,
		tebSpecialGroupExpandHot = 30,
		tebSpecialGroupExpandPressed = 31,
		tebSpecialGroupHead = 32
	}
}
