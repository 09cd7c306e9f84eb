/*
 * List item states fill 2 to 6; each remaining part from 7 to 10 has one value.
 */
namespace Borland.Vcl {
	public enum TThemedListview : byte {
		tlListviewDontCare = 0,
		tlListviewRoot = 1,
		tlListItemNormal = 2,
		tlListItemHot = 3,
		tlListItemSelected = 4,
		tlListItemDisabled = 5,
		tlListItemSelectedNotFocus = 6,
		tlListGroup = 7,
		tlListDetail = 8,
		tlListSortDetail = 9,
		tlEmptyText = 10
	}
}
