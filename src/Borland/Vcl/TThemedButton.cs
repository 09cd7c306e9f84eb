namespace Borland.Vcl {
	/// <summary>
	/// Push button, radio button, check box and group box states each form one contiguous run in
	/// the order of the theme's states, since GetElementDetails takes State as the offset from the
	/// first value of the run plus one.
	/// </summary>
	public enum TThemedButton : byte {
		tbButtonDontCare = 0,
		tbButtonRoot = 1,
		tbPushButtonNormal = 2,
		tbPushButtonHot = 3,
		tbPushButtonPressed = 4,
		tbPushButtonDisabled = 5,
		tbPushButtonDefaulted = 6,
		tbRadioButtonUncheckedNormal = 7,
		tbRadioButtonUncheckedHot = 8,
		tbRadioButtonUncheckedPressed = 9,
		tbRadioButtonUncheckedDisabled = 10,
		tbRadioButtonCheckedNormal = 11,
		tbRadioButtonCheckedHot = 12,
		tbRadioButtonCheckedPressed = 13,
		tbRadioButtonCheckedDisabled = 14,
		tbCheckBoxUncheckedNormal = 15,
		tbCheckBoxUncheckedHot = 16,
		tbCheckBoxUncheckedPressed = 17,
		tbCheckBoxUncheckedDisabled = 18,
		tbCheckBoxCheckedNormal = 19,
		tbCheckBoxCheckedHot = 20,
		tbCheckBoxCheckedPressed = 21,
		tbCheckBoxCheckedDisabled = 22,
		tbCheckBoxMixedNormal = 23,
		tbCheckBoxMixedHot = 24,
		tbCheckBoxMixedPressed = 25,
		tbCheckBoxMixedDisabled = 26,
		tbGroupBoxNormal = 27,
		tbGroupBoxDisabled = 28,
		tbUserButton = 29
	}
}
