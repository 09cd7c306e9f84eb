/*
 * Item states Normal, Selected and Demoted take 2 to 4; each later part is a single value.
 */
namespace Borland.Vcl {
	public enum TThemedMenu : byte {
		tmMenuDontCare = 0,
		tmMenuRoot = 1,
		tmMenuItemNormal = 2,
		tmMenuItemSelected = 3,
		tmMenuItemDemoted = 4,
		tmMenuDropDown = 5,
		tmMenuBarItem = 6,
		tmMenuBarDropDown = 7,
		tmChevron = 8,
		tmSeparator = 9
	}
}
