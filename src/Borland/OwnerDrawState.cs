/*
 * Lists the owner-draw states of an item, numbered consecutively from 0 to 12.
 */
namespace Borland {
	namespace Vcl {
		public enum OwnerDrawState : uint {
			odSelected,
			odGrayed,
			odDisabled,
			odChecked,
			odFocused,
			odDefault,
			odHotLight,
			odInactive,
			odNoAccel,
			odNoFocusRect,
			odReserved1,
			odReserved2,
			odComboBoxEdit
		}
	}
}
