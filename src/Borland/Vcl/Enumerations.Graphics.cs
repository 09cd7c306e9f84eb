/*
 * Declares value types for the graphics and theming code: detail enumerations of themed parts and
 * their states, small mode enumerations, window-procedure delegates, colours, and font, pen,
 * brush, canvas, text-format, bitmap and progress types. Most are byte enumerations whose ordinals
 * are positions that other code indexes tables by, as several summaries state, so inserting or
 * reordering members shifts every later ordinal. The [Flags] types hold a set as one bit per
 * member; where a matching single-value enumeration exists, its ordinal n gives bit 1 << n.
 */
namespace Borland.Vcl {
	/// <summary>
	/// Each TThemed detail enumeration starts with DontCare 0 and Root 1, so the element's own
	/// parts and states begin at 2.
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
	/// Thumb ordinals come in runs of five states (Normal, Hot, Pressed, Focused, Disabled)
	/// starting at 4, 9, 14, 19, 24 and 29; for example ttbThumbLeftFocused 27 gives (27 - 4) mod 5
	/// = 3, the fourth state, Focused.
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
	/// <summary>
	/// Item states occupy 2 to 6, followed by the closed and opened glyphs and the branch line.
	/// </summary>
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
	/// Caption parts come in runs of three (Active, Inactive, Disabled) from 2 to 19, and frame
	/// parts come in pairs (Active, Inactive) from 20 to 31.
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
		/// <summary>
		/// Buttons and scroll parts come in runs of four from 32 to 95, so (ordinal - 32) mod 4
		/// gives Normal 0, Hot 1, Pushed 2, Disabled 3; for example twCloseButtonDisabled 55 gives
		/// 23 mod 4 = 3.
		/// </summary>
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
		/// <summary>
		/// twDialog and the sizing templates after it stand alone, outside the state runs.
		/// </summary>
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
	/// Message is passed by ref, so any change a hook makes to it reaches the caller.
	/// </summary>
	public delegate bool TWindowHook(ref TMessage Message);
	public enum TWindowState : byte {
		wsNormal = 0,
		wsMinimized = 1,
		wsMaximized = 2
	}
	/// <summary>
	/// The signature of a window-procedure method; the message travels by ref, so its changes are
	/// visible to whoever dispatched it.
	/// </summary>
	public delegate void TWndMethod(ref TMessage Message);

	/// <summary>
	/// One member per themed element class; teToolTip, teTrackBar, teTrayNotify, teTreeview and
	/// teWindow share their names with the detail enumerations above.
	/// </summary>
	public enum TThemedElement : byte {
		teButton = 0,
		teClock = 1,
		teComboBox = 2,
		teEdit = 3,
		teExplorerBar = 4,
		teHeader = 5,
		teListView = 6,
		teMenu = 7,
		tePage = 8,
		teProgress = 9,
		teRebar = 10,
		teScrollBar = 11,
		teSpin = 12,
		teStartPanel = 13,
		teStatus = 14,
		teTab = 15,
		teTaskBand = 16,
		teTaskBar = 17,
		teToolBar = 18,
		teToolTip = 19,
		teTrackBar = 20,
		teTrayNotify = 21,
		teTreeview = 22,
		teWindow = 23
	}
	/// <summary>
	/// A colour: a plain RGB value (0x00BBGGRR), or a negative value whose low byte is a
	/// GetSysColor index (system colours). The named members are the ones of Graphics.Colors.
	/// </summary>
	public enum TColor : int {
		clBlack = 0,
		/// <summary>
		/// RGB values read as 0x00BBGGRR: clMaroon 128 is 0x000080, which is red 0x80 only, and
		/// clBlue 16711680 is 0xFF0000, which is blue 0xFF only.
		/// </summary>
		clMaroon = 128,
		clGreen = 32768,
		clOlive = 32896,
		clNavy = 8388608,
		clPurple = 8388736,
		clTeal = 8421376,
		clGray = 8421504,
		clSilver = 12632256,
		clRed = 255,
		clLime = 65280,
		clYellow = 65535,
		clBlue = 16711680,
		clFuchsia = 16711935,
		clAqua = 16776960,
		clWhite = 16777215,
		/// <summary>
		/// clMoneyGreen 12639424 is 0xC0DCC0: red 0xC0, green 0xDC, blue 0xC0.
		/// </summary>
		clMoneyGreen = 12639424,
		clSkyBlue = 15780518,
		clCream = 15793151,
		clMedGray = 10789024,
		/// <summary>
		/// System colours have the high byte 0xFF, so they are negative as an int; for example
		/// clActiveBorder -16777206 is 0xFF00000A, which is GetSysColor index 10.
		/// </summary>
		clActiveBorder = -16777206,
		clActiveCaption = -16777214,
		clAppWorkSpace = -16777204,
		clBackground = -16777215,
		/// <summary>
		/// clBtnFace -16777201 is 0xFF00000F, which is index 15.
		/// </summary>
		clBtnFace = -16777201,
		clBtnHighlight = -16777196,
		clBtnShadow = -16777200,
		clBtnText = -16777198,
		clCaptionText = -16777207,
		/// <summary>
		/// clDefault 0x20000000 and clNone 0x1FFFFFFF are positive yet above 0xFFFFFF, so they are
		/// neither a plain RGB value nor a system colour.
		/// </summary>
		clDefault = 536870912,
		clGradientActiveCaption = -16777189,
		clGradientInactiveCaption = -16777188,
		clGrayText = -16777199,
		clHighlight = -16777203,
		clHighlightText = -16777202,
		clHotLight = -16777190,
		clInactiveBorder = -16777205,
		clInactiveCaption = -16777213,
		clInactiveCaptionText = -16777197,
		clInfoBk = -16777192,
		clInfoText = -16777193,
		clMenu = -16777212,
		clMenuBar = -16777186,
		clMenuHighlight = -16777187,
		clMenuText = -16777209,
		clNone = 536870911,
		/// <summary>
		/// clScrollBar -16777216 is 0xFF000000, which is system index 0; every other system colour
		/// here lies above it.
		/// </summary>
		clScrollBar = -16777216,
		cl3DDkShadow = -16777195,
		cl3DLight = -16777194,
		clWindow = -16777211,
		clWindowFrame = -16777210,
		clWindowText = -16777208
	}
	/// <summary>
	/// A font character set, 0 to 255 (the Windows charset numbers of Graphics.FontCharsets).
	/// </summary>
	public enum TFontCharset : byte {
		/// <summary>
		/// Only two values are named; any other charset number from 0 to 255 is used by casting a
		/// byte to this type.
		/// </summary>
		ANSI_CHARSET = 0,
		DEFAULT_CHARSET = 1
	}
	public enum TFontPitch : byte {
		fpDefault = 0,
		fpVariable = 1,
		fpFixed = 2
	}
	/// <summary>
	/// Set of font styles, one bit per style ordinal (fsBold 0, fsItalic 1, fsUnderline 2,
	/// fsStrikeOut 3).
	/// </summary>
	[System.Flags]
	public enum TFontStyles : byte {
		/// <summary>
		/// fsNone is the empty set; styles combine by OR, so bold underlined text is fsBold |
		/// fsUnderline = 0x5.
		/// </summary>
		fsNone = 0,
		fsBold = 0x1,
		fsItalic = 0x2,
		fsUnderline = 0x4,
		fsStrikeOut = 0x8
	}
	/// <summary>
	/// The ordinals index Graphics.TPenStylesMap and follow the Windows PS_* dash styles 0 to 8.
	/// </summary>
	public enum TPenStyle : byte {
		psSolid = 0,
		psDash = 1,
		psDot = 2,
		psDashDot = 3,
		psDashDotDot = 4,
		psClear = 5,
		psInsideFrame = 6,
		psUserStyle = 7,
		psAlternate = 8
	}
	/// <summary>
	/// The ordinals index TCanvas.PenModes, which holds the matching R2_* raster operation.
	/// </summary>
	public enum TPenMode : byte {
		/// <summary>
		/// The order matters because TCanvas.PenModes is read at the ordinal, so pmCopy 4 reads the
		/// fifth entry.
		/// </summary>
		pmBlack = 0,
		pmWhite = 1,
		pmNop = 2,
		pmNot = 3,
		pmCopy = 4,
		pmNotCopy = 5,
		pmMergePenNot = 6,
		pmMaskPenNot = 7,
		pmMergeNotPen = 8,
		pmMaskNotPen = 9,
		pmMerge = 10,
		pmNotMerge = 11,
		pmMask = 12,
		pmNotMask = 13,
		pmXor = 14,
		pmNotXor = 15
	}
	/// <summary>
	/// bsSolid and bsClear come first; the hatch styles follow in the order of the Windows
	/// HS_* hatch indexes (so hatch index n is style n + 2).
	/// </summary>
	public enum TBrushStyle : byte {
		bsSolid = 0,
		bsClear = 1,
		/// <summary>
		/// By the n + 2 rule, bsCross 6 is hatch index 4.
		/// </summary>
		bsHorizontal = 2,
		bsVertical = 3,
		bsFDiagonal = 4,
		bsBDiagonal = 5,
		bsCross = 6,
		bsDiagCross = 7
	}
	/// <summary>
	/// Which parts of a canvas are realised in its device context, one bit each.
	/// </summary>
	[System.Flags]
	public enum TCanvasState : byte {
		/// <summary>
		/// csNone is the empty set; csHandleValid | csPenValid = 0x5 marks the handle and pen as
		/// realised but not the font or brush.
		/// </summary>
		csNone = 0,
		csHandleValid = 0x1,
		csFontValid = 0x2,
		csPenValid = 0x4,
		csBrushValid = 0x8
	}
	public enum TCanvasOrientation : byte {
		coLeftToRight = 0,
		coRightToLeft = 1
	}
	/// <summary>
	/// The ordinals index TCanvas.FillStyles (FLOODFILLSURFACE, FLOODFILLBORDER).
	/// </summary>
	public enum TFillStyle : byte {
		fsSurface = 0,
		fsBorder = 1
	}
	/// <summary>
	/// One text-output option; the ordinals index TCanvas.cTextFormats (the DT_* flag of each).
	/// </summary>
	public enum TTextFormats : byte {
		/// <summary>
		/// Each ordinal n matches bit 1 &lt;&lt; n of TTextFormat, so tfWordBreak 17 is 0x20000
		/// there.
		/// </summary>
		tfBottom = 0,
		tfCalcRect = 1,
		tfCenter = 2,
		tfEditControl = 3,
		tfEndEllipsis = 4,
		tfPathEllipsis = 5,
		tfExpandTabs = 6,
		tfExternalLeading = 7,
		tfLeft = 8,
		tfModifyString = 9,
		tfNoClip = 10,
		tfNoPrefix = 11,
		tfRight = 12,
		tfRtlReading = 13,
		tfSingleLine = 14,
		tfTop = 15,
		tfVerticalCenter = 16,
		tfWordBreak = 17
	}
	/// <summary>
	/// Set of TTextFormats, bit n for ordinal n.
	/// </summary>
	[System.Flags]
	public enum TTextFormat : uint {
		/// <summary>
		/// Eighteen members need bits 0 to 17, more than a byte or ushort holds, so the set is a
		/// uint.
		/// </summary>
		tfNone = 0,
		tfBottom = 0x1,
		tfCalcRect = 0x2,
		tfCenter = 0x4,
		tfEditControl = 0x8,
		tfEndEllipsis = 0x10,
		tfPathEllipsis = 0x20,
		tfExpandTabs = 0x40,
		tfExternalLeading = 0x80,
		tfLeft = 0x100,
		tfModifyString = 0x200,
		tfNoClip = 0x400,
		tfNoPrefix = 0x800,
		tfRight = 0x1000,
		tfRtlReading = 0x2000,
		tfSingleLine = 0x4000,
		tfTop = 0x8000,
		tfVerticalCenter = 0x10000,
		tfWordBreak = 0x20000
	}
	public enum TPixelFormat : byte {
		/// <summary>
		/// Ordinals are positions, not bit depths: pf24bit is 6 and pfCustom is 8.
		/// </summary>
		pfDevice = 0,
		pf1bit = 1,
		pf4bit = 2,
		pf8bit = 3,
		pf15bit = 4,
		pf16bit = 5,
		pf24bit = 6,
		pf32bit = 7,
		pfCustom = 8
	}
	public enum TBitmapHandleType : byte {
		bmDIB = 0,
		bmDDB = 1
	}
	public enum TProgressStage : byte {
		psStarting = 0,
		psRunning = 1,
		psEnding = 2
	}
	/// <summary>
	/// Reports loading or drawing progress of a graphic; R is the part ready to show.
	/// </summary>
	public delegate void TProgressEvent(object Sender, TProgressStage Stage, byte PercentDone, bool RedrawNow, TRect R, string Msg);

}
