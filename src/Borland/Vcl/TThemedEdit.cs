/*
 * Seven edit text states fill 2 to 8, and the caret follows at 9.
 */
namespace Borland.Vcl {
	public enum TThemedEdit : byte {
		teEditDontCare = 0,
		teEditRoot = 1,
		teEditTextNormal = 2,
		teEditTextHot = 3,
		teEditTextSelected = 4,
		teEditTextDisabled = 5,
		teEditTextFocused = 6,
		teEditTextReadOnly = 7,
		teEditTextAssist = 8,
		teEditCaret = 9
	}
}
