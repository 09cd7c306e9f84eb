/*
 * Header items come in three runs of Normal, Hot and Pressed (plain 2–4, Left 5–7, Right 8–10);
 * the sort arrows take 11 and 12.
 */
namespace Borland.Vcl {
	public enum TThemedHeader : byte {
		thHeaderDontCare = 0,
		thHeaderRoot = 1,
		thHeaderItemNormal = 2,
		thHeaderItemHot = 3,
		thHeaderItemPressed = 4,
		thHeaderItemLeftNormal = 5,
		thHeaderItemLeftHot = 6,
		thHeaderItemLeftPressed = 7,
		thHeaderItemRightNormal = 8,
		thHeaderItemRightHot = 9,
		thHeaderItemRightPressed = 10,
		thHeaderSortArrowSortedUp = 11,
		thHeaderSortArrowSortedDown = 12
	}
}
