namespace Borland.Vcl {
	/// <summary>
	/// Part ordinals run contiguously from DontCare at 0 and Root at 1; inserting a member shifts
	/// every later value.
	/// </summary>
	public enum TThemedToolTip : byte {
		tttToolTipDontCare = 0,
		tttToolTipRoot = 1,
		tttStandardNormal = 2,
		tttStandardLink = 3,
		tttStandardTitleNormal = 4,
		tttStandardTitleLink = 5,
		tttBaloonNormal = 6,
		tttBaloonLink = 7,
		tttBaloonTitleNormal = 8,
		tttBaloonTitleLink = 9,
		tttCloseNormal = 10,
		tttCloseHot = 11,
		tttClosePressed = 12
	}
	/// <summary>
	/// Thumb states come in groups of five (Normal, Hot, Pressed, Focused, Disabled) per
	/// orientation, so a state offset is the same within each group, e.g. Bottom Normal 9 plus 2
	/// gives Bottom Pressed 11.
	/// </summary>
	public enum TThemedTrackBar : byte {
		ttbTrackBarDontCare = 0,
		ttbTrackBarRoot = 1,
		ttbTrack = 2,
		ttbTrackVert = 3,
		ttbThumbNormal = 4,
		ttbThumbHot = 5,
		ttbThumbPressed = 6,
		ttbThumbFocused = 7,
		ttbThumbDisabled = 8,
		ttbThumbBottomNormal = 9,
		ttbThumbBottomHot = 10,
		ttbThumbBottomPressed = 11,
		ttbThumbBottomFocused = 12,
		ttbThumbBottomDisabled = 13,
		ttbThumbTopNormal = 14,
		ttbThumbTopHot = 15,
		ttbThumbTopPressed = 16,
		ttbThumbTopFocused = 17,
		ttbThumbTopDisabled = 18,
		ttbThumbVertNormal = 19,
		ttbThumbVertHot = 20,
		ttbThumbVertPressed = 21,
		ttbThumbVertFocused = 22,
		ttbThumbVertDisabled = 23,
		ttbThumbLeftNormal = 24,
		ttbThumbLeftHot = 25,
		ttbThumbLeftPressed = 26,
		ttbThumbLeftFocused = 27,
		ttbThumbLeftDisabled = 28,
		ttbThumbRightNormal = 29,
		ttbThumbRightHot = 30,
		ttbThumbRightPressed = 31,
		ttbThumbRightFocused = 32,
		ttbThumbRightDisabled = 33,
		ttbThumbTics = 34,
		ttbThumbTicsVert = 35
	}
	public enum TThemedTrayNotify : byte {
		ttnTrayNotifyDontCare = 0,
		ttnTrayNotifyRoot = 1,
		ttnBackground = 2,
		ttnAnimBackground = 3
	}
	public enum TThemedTreeview : byte {
		ttTreeviewDontCare = 0,
		ttTreeviewRoot = 1,
		ttItemNormal = 2,
		ttItemHot = 3,
		ttItemSelected = 4,
		ttItemDisabled = 5,
		ttItemSelectedNotFocus = 6,
		ttGlyphClosed = 7,
		ttGlyphOpened = 8,
		ttBranch = 9
	}
	/// <summary>
	/// Button parts come in groups of four (Normal, Hot, Pushed, Disabled); Close Normal at 52 plus
	/// 3 gives Close Disabled at 55.
	/// </summary>
	public enum TThemedWindow : byte {
		twWindowDontCare = 0,
		twWindowRoot = 1,
		twCaptionActive = 2,
		twCaptionInactive = 3,
		twCaptionDisabled = 4,
		twSmallCaptionActive = 5,
		twSmallCaptionInactive = 6,
		twSmallCaptionDisabled = 7,
		twMinCaptionActive = 8,
		twMinCaptionInactive = 9,
		twMinCaptionDisabled = 10,
		twSmallMinCaptionActive = 11,
		twSmallMinCaptionInactive = 12,
		twSmallMinCaptionDisabled = 13,
		twMaxCaptionActive = 14,
		twMaxCaptionInactive = 15,
		twMaxCaptionDisabled = 16,
		twSmallMaxCaptionActive = 17,
		twSmallMaxCaptionInactive = 18,
		twSmallMaxCaptionDisabled = 19,
		twFrameLeftActive = 20,
		twFrameLeftInactive = 21,
		twFrameRightActive = 22,
		twFrameRightInactive = 23,
		twFrameBottomActive = 24,
		twFrameBottomInactive = 25,
		twSmallFrameLeftActive = 26,
		twSmallFrameLeftInactive = 27,
		twSmallFrameRightActive = 28,
		twSmallFrameRightInactive = 29,
		twSmallFrameBottomActive = 30,
		twSmallFrameBottomInactive = 31,
		twSysButtonNormal = 32,
		twSysButtonHot = 33,
		twSysButtonPushed = 34,
		twSysButtonDisabled = 35,
		twMDISysButtonNormal = 36,
		twMDISysButtonHot = 37,
		twMDISysButtonPushed = 38,
		twMDISysButtonDisabled = 39,
		twMinButtonNormal = 40,
		twMinButtonHot = 41,
		twMinButtonPushed = 42,
		twMinButtonDisabled = 43,
		twMDIMinButtonNormal = 44,
		twMDIMinButtonHot = 45,
		twMDIMinButtonPushed = 46,
		twMDIMinButtonDisabled = 47,
		twMaxButtonNormal = 48,
		twMaxButtonHot = 49,
		twMaxButtonPushed = 50,
		twMaxButtonDisabled = 51,
		twCloseButtonNormal = 52,
		twCloseButtonHot = 53,
		twCloseButtonPushed = 54,
		twCloseButtonDisabled = 55,
		twSmallCloseButtonNormal = 56,
		twSmallCloseButtonHot = 57,
		twSmallCloseButtonPushed = 58,
		twSmallCloseButtonDisabled = 59,
		twMDICloseButtonNormal = 60,
		twMDICloseButtonHot = 61,
		twMDICloseButtonPushed = 62,
		twMDICloseButtonDisabled = 63,
		twRestoreButtonNormal = 64,
		twRestoreButtonHot = 65,
		twRestoreButtonPushed = 66,
		twRestoreButtonDisabled = 67,
		twMDIRestoreButtonNormal = 68,
		twMDIRestoreButtonHot = 69,
		twMDIRestoreButtonPushed = 70,
		twMDIRestoreButtonDisabled = 71,
		twHelpButtonNormal = 72,
		twHelpButtonHot = 73,
		twHelpButtonPushed = 74,
		twHelpButtonDisabled = 75,
		twMDIHelpButtonNormal = 76,
		twMDIHelpButtonHot = 77,
		twMDIHelpButtonPushed = 78,
		twMDIHelpButtonDisabled = 79,
		twHorzScrollNormal = 80,
		twHorzScrollHot = 81,
		twHorzScrollPushed = 82,
		twHorzScrollDisabled = 83,
		twHorzThumbNormal = 84,
		twHorzThumbHot = 85,
		twHorzThumbPushed = 86,
		twHorzThumbDisabled = 87,
		twVertScrollNormal = 88,
		twVertScrollHot = 89,
		twVertScrollPushed = 90,
		twVertScrollDisabled = 91,
		twVertThumbNormal = 92,
		twVertThumbHot = 93,
		twVertThumbPushed = 94,
		twVertThumbDisabled = 95,
		twDialog = 96,
		twCaptionSizingTemplate = 97,
		twSmallCaptionSizingTemplate = 98,
		twFrameLeftSizingTemplate = 99,
		twSmallFrameLeftSizingTemplate = 100,
		twFrameRightSizingTemplate = 101,
		twSmallFrameRightSizingTemplate = 102,
		twFrameBottomSizingTemplate = 103,
		twSmallFrameBottomSizingTemplate = 104
	}
	public enum TTileMode : byte {
		tbHorizontal = 0,
		tbVertical = 1
	}
	public enum TTimerMode : byte {
		tmShow = 0,
		tmHide = 1
	}
	public enum TTrackButton : byte {
		tbRightButton = 0,
		tbLeftButton = 1
	}
	public enum TTransparentMode : byte {
		tmAuto = 0,
		tmFixed = 1
	}
	/// <summary>
	/// Returning true reports the message as handled by the hook.
	/// </summary>
	public delegate bool TWindowHook(ref TMessage Message);
	public enum TWindowState : byte {
		wsNormal = 0,
		wsMinimized = 1,
		wsMaximized = 2
	}
	public delegate void TWndMethod(ref TMessage Message);

}
