/*
 * Drop-down button states Normal, Hot, Pressed and Disabled run contiguously from 2 to 5.
 */
namespace Borland.Vcl {
	public enum TThemedComboBox : byte {
		tcComboBoxDontCare = 0,
		tcComboBoxRoot = 1,
		tcDropDownButtonNormal = 2,
		tcDropDownButtonHot = 3,
		tcDropDownButtonPressed = 4,
		tcDropDownButtonDisabled = 5
	}
}
