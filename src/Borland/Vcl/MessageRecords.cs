using System;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl.Units;

namespace Borland.Vcl
{
	// The message records of the Messages unit. Each reads its fields out of the TMessage it was
	// made from (the cracker's OriginalMessage), so writing a field changes that message. Records
	// behind a pointer in LParam are copied out of and back into the memory it points to.

	/// <summary>
	/// A message whose LParam holds a point: XPos in the low word, YPos in the high word, both signed.
	/// </summary>
	[TUnitName("Borland.Vcl.Messages")]
	public class TWMPosition : TWMNoParams
	{
		[System.ComponentModel.Browsable(false)]
		public Int16 XPos
		{
			get
			{
				return GetLParamLoSmall();
			}
			[param: In]
			set
			{
				SetLParamLoSmall(value);
			}
		}

		[System.ComponentModel.Browsable(false)]
		public Int16 YPos
		{
			get
			{
				return GetLParamHiSmall();
			}
			[param: In]
			set
			{
				SetLParamHiSmall(value);
			}
		}

		/// <summary>
		/// The point as one record; X and Y are the signed low and high words of LParam.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public TSmallPoint Pos
		{
			get
			{
				return new TSmallPoint { X = GetLParamLoSmall(), Y = GetLParamHiSmall() };
			}
			[param: In]
			set
			{
				SetLParamLoSmall(value.X);
				SetLParamHiSmall(value.Y);
			}
		}

		public TWMPosition()
		{
		}

		public TWMPosition(TMessage Message) : base(Message)
		{
		}

		/// <summary>
		/// Reads Message as a TWMPosition: the record is made over the same TMessage, so what is written
		/// through it lands in Message.
		/// </summary>
		public static explicit operator TWMPosition(TMessage Message)
		{
			return new TWMPosition(Message);
		}
	}

	/// <summary>
	/// A mouse message: the key and button state (MK_*) in WParam, the cursor point in LParam.
	/// </summary>
	[TUnitName("Borland.Vcl.Messages")]
	public class TWMMouse : TWMPosition
	{
		[System.ComponentModel.Browsable(false)]
		public IntPtr Keys
		{
			get
			{
				return GetWParam();
			}
			[param: In]
			set
			{
				SetWParam(value);
			}
		}

		public TWMMouse()
		{
		}

		public TWMMouse(TMessage Message) : base(Message)
		{
		}

		/// <summary>
		/// Reads Message as a TWMMouse: the record is made over the same TMessage, so what is written
		/// through it lands in Message.
		/// </summary>
		public static explicit operator TWMMouse(TMessage Message)
		{
			return new TWMMouse(Message);
		}
	}

	/// <summary>
	/// WM_CONTEXTMENU: the window clicked in WParam, the screen point in LParam (-1, -1 for the keyboard).
	/// </summary>
	[TUnitName("Borland.Vcl.Messages")]
	public class TWMContextMenu : TWMPosition
	{
		public TWMContextMenu()
		{
		}

		public TWMContextMenu(TMessage Message) : base(Message)
		{
		}
	}

	/// <summary>
	/// A keyboard message (WM_KEYDOWN, WM_CHAR, CM_DIALOGKEY, ...): the virtual key or character code in the low word of WParam; repeat count, scan code and flags in LParam (bit 29: Alt held).
	/// </summary>
	[TUnitName("Borland.Vcl.Messages")]
	public class TWMKey : TWMNoParams
	{
		[System.ComponentModel.Browsable(false)]
		public UInt16 CharCode
		{
			get
			{
				return GetWParamLo();
			}
			[param: In]
			set
			{
				SetWParamLo(value);
			}
		}

		[System.ComponentModel.Browsable(false)]
		public IntPtr KeyData
		{
			get
			{
				return GetLParam();
			}
			[param: In]
			set
			{
				SetLParam(value);
			}
		}

		public TWMKey()
		{
		}

		public TWMKey(TMessage Message) : base(Message)
		{
		}
	}

	/// <summary>
	/// WM_HSCROLL / WM_VSCROLL: the scroll request (SB_*) in the low word of WParam, the thumb position in the high word, the scroll bar control in LParam (0 for the window's own bar).
	/// </summary>
	[TUnitName("Borland.Vcl.Messages")]
	public class TWMScroll : TWMNoParams
	{
		[System.ComponentModel.Browsable(false)]
		public Int16 ScrollCode
		{
			get
			{
				return GetWParamLoSmall();
			}
			[param: In]
			set
			{
				SetWParamLoSmall(value);
			}
		}

		[System.ComponentModel.Browsable(false)]
		public Int16 Pos
		{
			get
			{
				return GetWParamHiSmall();
			}
			[param: In]
			set
			{
				SetWParamHiSmall(value);
			}
		}

		[System.ComponentModel.Browsable(false)]
		public IntPtr ScrollBar
		{
			get
			{
				return GetLParam();
			}
			[param: In]
			set
			{
				SetLParam(value);
			}
		}

		public TWMScroll()
		{
		}

		public TWMScroll(TMessage Message) : base(Message)
		{
		}
	}

	/// <summary>
	/// WM_WINDOWPOSCHANGING / WM_WINDOWPOSCHANGED: LParam points to the window's new place; writing WindowPos copies the record back there, so the sender sees the change.
	/// </summary>
	[TUnitName("Borland.Vcl.Messages")]
	public class TWMWindowPosMsg : TWMNoParams
	{
		[System.ComponentModel.Browsable(false)]
		public tagWINDOWPOS WindowPos
		{
			get
			{
				return (tagWINDOWPOS)Marshal.PtrToStructure(GetLParam(), typeof(tagWINDOWPOS));
			}
			[param: In]
			set
			{
				Marshal.StructureToPtr(value, GetLParam(), false);
			}
		}

		public TWMWindowPosMsg()
		{
		}

		public TWMWindowPosMsg(TMessage Message) : base(Message)
		{
		}
	}

	/// <summary>
	/// WM_SYSCOMMAND: the command (SC_*, its low four bits used by the system) in WParam; for SC_KEYMENU the character typed in the low word of LParam.
	/// </summary>
	[TUnitName("Borland.Vcl.Messages")]
	public class TWMSysCommand : TWMNoParams
	{
		[System.ComponentModel.Browsable(false)]
		public IntPtr CmdType
		{
			get
			{
				return GetWParam();
			}
			[param: In]
			set
			{
				SetWParam(value);
			}
		}

		[System.ComponentModel.Browsable(false)]
		public UInt16 Key
		{
			get
			{
				return GetLParamLo();
			}
			[param: In]
			set
			{
				SetLParamLo(value);
			}
		}

		public TWMSysCommand()
		{
		}

		public TWMSysCommand(TMessage Message) : base(Message)
		{
		}
	}

	/// <summary>
	/// WM_PAINT: the device context to paint on in WParam; 0 means the window paints through BeginPaint itself.
	/// </summary>
	[TUnitName("Borland.Vcl.Messages")]
	public class TWMPaint : TWMNoParams
	{
		[System.ComponentModel.Browsable(false)]
		public IntPtr DC
		{
			get
			{
				return GetWParamHDC();
			}
			[param: In]
			set
			{
				SetWParamHDC(value);
			}
		}

		public TWMPaint()
		{
		}

		public TWMPaint(TMessage Message) : base(Message)
		{
		}
	}

	/// <summary>
	/// WM_ERASEBKGND: the device context in WParam.
	/// </summary>
	[TUnitName("Borland.Vcl.Messages")]
	public class TWMEraseBkgnd : TWMNoParams
	{
		[System.ComponentModel.Browsable(false)]
		public IntPtr DC
		{
			get
			{
				return GetWParamHDC();
			}
			[param: In]
			set
			{
				SetWParamHDC(value);
			}
		}

		public TWMEraseBkgnd()
		{
		}

		public TWMEraseBkgnd(TMessage Message) : base(Message)
		{
		}

		/// <summary>
		/// Reads Message as a TWMEraseBkgnd: the record is made over the same TMessage, so what is written
		/// through it lands in Message.
		/// </summary>
		public static explicit operator TWMEraseBkgnd(TMessage Message)
		{
			return new TWMEraseBkgnd(Message);
		}
	}

	/// <summary>
	/// WM_PRINT / WM_PRINTCLIENT: the device context in WParam, the PRF_* drawing options in LParam (PRF_CHECKVISIBLE = 1).
	/// </summary>
	[TUnitName("Borland.Vcl.Messages")]
	public class TWMPrint : TWMNoParams
	{
		[System.ComponentModel.Browsable(false)]
		public IntPtr DC
		{
			get
			{
				return GetWParamHDC();
			}
			[param: In]
			set
			{
				SetWParamHDC(value);
			}
		}

		[System.ComponentModel.Browsable(false)]
		public IntPtr Flags
		{
			get
			{
				return GetLParam();
			}
			[param: In]
			set
			{
				SetLParam(value);
			}
		}

		public TWMPrint()
		{
		}

		public TWMPrint(TMessage Message) : base(Message)
		{
		}
	}

	/// <summary>
	/// WM_CHARTOITEM / WM_VKEYTOITEM: the key and caret position in WParam, the list box in LParam.
	/// </summary>
	[TUnitName("Borland.Vcl.Messages")]
	public class TWMCharToItem : TWMNoParams
	{
		[System.ComponentModel.Browsable(false)]
		public IntPtr ListBox
		{
			get
			{
				return GetLParamHWND();
			}
			[param: In]
			set
			{
				SetLParamHWND(value);
			}
		}

		public TWMCharToItem()
		{
		}

		public TWMCharToItem(TMessage Message) : base(Message)
		{
		}
	}

	/// <summary>
	/// WM_MOUSEACTIVATE: the top-level parent of the window clicked in WParam; the hit-test code in the low word and the mouse message in the high word of LParam.
	/// </summary>
	[TUnitName("Borland.Vcl.Messages")]
	public class TWMMouseActivate : TWMNoParams
	{
		[System.ComponentModel.Browsable(false)]
		public IntPtr TopLevel
		{
			get
			{
				return GetWParamHWND();
			}
			[param: In]
			set
			{
				SetWParamHWND(value);
			}
		}

		[System.ComponentModel.Browsable(false)]
		public Int16 HitTestCode
		{
			get
			{
				return GetLParamLoSmall();
			}
			[param: In]
			set
			{
				SetLParamLoSmall(value);
			}
		}

		[System.ComponentModel.Browsable(false)]
		public UInt16 MouseMsg
		{
			get
			{
				return GetLParamHi();
			}
			[param: In]
			set
			{
				SetLParamHi(value);
			}
		}

		public TWMMouseActivate()
		{
		}

		public TWMMouseActivate(TMessage Message) : base(Message)
		{
		}
	}

	/// <summary>
	/// WM_MEASUREITEM: the control id in WParam (0 for a menu); LParam points to the record the owner fills with the item's size.
	/// </summary>
	[TUnitName("Borland.Vcl.Messages")]
	public class TWMMeasureItem : TWMNoParams
	{
		[System.ComponentModel.Browsable(false)]
		public IntPtr IDCtl
		{
			get
			{
				return GetWParam();
			}
			[param: In]
			set
			{
				SetWParam(value);
			}
		}

		[System.ComponentModel.Browsable(false)]
		public tagMEASUREITEMSTRUCT MeasureItemStruct
		{
			get
			{
				return (tagMEASUREITEMSTRUCT)Marshal.PtrToStructure(GetLParam(), typeof(tagMEASUREITEMSTRUCT));
			}
			[param: In]
			set
			{
				Marshal.StructureToPtr(value, GetLParam(), false);
			}
		}

		public TWMMeasureItem()
		{
		}

		public TWMMeasureItem(TMessage Message) : base(Message)
		{
		}
	}

	/// <summary>
	/// WM_DRAWITEM: the control id in WParam (0 for a menu); LParam points to what to draw and where.
	/// </summary>
	[TUnitName("Borland.Vcl.Messages")]
	public class TWMDrawItem : TWMNoParams
	{
		[System.ComponentModel.Browsable(false)]
		public tagDRAWITEMSTRUCT DrawItemStruct
		{
			get
			{
				return (tagDRAWITEMSTRUCT)Marshal.PtrToStructure(GetLParam(), typeof(tagDRAWITEMSTRUCT));
			}
		}

		public TWMDrawItem()
		{
		}

		public TWMDrawItem(TMessage Message) : base(Message)
		{
		}
	}

	/// <summary>
	/// WM_DELETEITEM: the control id in WParam; LParam points to the item being removed.
	/// </summary>
	[TUnitName("Borland.Vcl.Messages")]
	public class TWMDeleteItem : TWMNoParams
	{
		[System.ComponentModel.Browsable(false)]
		public tagDELETEITEMSTRUCT DeleteItemStruct
		{
			get
			{
				return (tagDELETEITEMSTRUCT)Marshal.PtrToStructure(GetLParam(), typeof(tagDELETEITEMSTRUCT));
			}
		}

		public TWMDeleteItem()
		{
		}

		public TWMDeleteItem(TMessage Message) : base(Message)
		{
		}
	}

	/// <summary>
	/// WM_COMPAREITEM: the control id in WParam; LParam points to the two items to compare.
	/// </summary>
	[TUnitName("Borland.Vcl.Messages")]
	public class TWMCompareItem : TWMNoParams
	{
		[System.ComponentModel.Browsable(false)]
		public tagCOMPAREITEMSTRUCT CompareItemStruct
		{
			get
			{
				return (tagCOMPAREITEMSTRUCT)Marshal.PtrToStructure(GetLParam(), typeof(tagCOMPAREITEMSTRUCT));
			}
		}

		public TWMCompareItem()
		{
		}

		public TWMCompareItem(TMessage Message) : base(Message)
		{
		}
	}

	/// <summary>
	/// WM_MENUCHAR: the character typed in the low word of WParam, the menu in LParam.
	/// </summary>
	[TUnitName("Borland.Vcl.Messages")]
	public class TWMMenuChar : TWMNoParams
	{
		[System.ComponentModel.Browsable(false)]
		public Char User
		{
			get
			{
				return (Char)GetWParamLo();
			}
			[param: In]
			set
			{
				SetWParamLo(value);
			}
		}

		[System.ComponentModel.Browsable(false)]
		public IntPtr Menu
		{
			get
			{
				return GetLParamHMENU();
			}
			[param: In]
			set
			{
				SetLParamHMENU(value);
			}
		}

		public TWMMenuChar()
		{
		}

		public TWMMenuChar(TMessage Message) : base(Message)
		{
		}
	}

	/// <summary>
	/// WM_COMMAND: the menu item or control id in the low word of WParam, the notification code in the high word, the control in LParam (0 for a menu or accelerator).
	/// </summary>
	[TUnitName("Borland.Vcl.Messages")]
	public class TWMCommand : TWMNoParams
	{
		[System.ComponentModel.Browsable(false)]
		public UInt16 ItemID
		{
			get
			{
				return GetWParamLo();
			}
			[param: In]
			set
			{
				SetWParamLo(value);
			}
		}

		[System.ComponentModel.Browsable(false)]
		public IntPtr Ctl
		{
			get
			{
				return GetLParamHWND();
			}
			[param: In]
			set
			{
				SetLParamHWND(value);
			}
		}

		public TWMCommand()
		{
		}

		public TWMCommand(TMessage Message) : base(Message)
		{
		}
	}

	/// <summary>
	/// WM_SHOWWINDOW: whether the window is shown in WParam; why (0 for ShowWindow, SW_PARENTCLOSING, ...) in LParam.
	/// </summary>
	[TUnitName("Borland.Vcl.Messages")]
	public class TWMShowWindow : TWMNoParams
	{
		[System.ComponentModel.Browsable(false)]
		public IntPtr Status
		{
			get
			{
				return GetLParam();
			}
			[param: In]
			set
			{
				SetLParam(value);
			}
		}

		public TWMShowWindow()
		{
		}

		public TWMShowWindow(TMessage Message) : base(Message)
		{
		}
	}

	/// <summary>
	/// WM_SETTINGCHANGE: the SPI_* setting changed in WParam; LParam points to the name of the section or policy changed.
	/// </summary>
	[TUnitName("Borland.Vcl.Messages")]
	public class TWMSettingChange : TWMNoParams
	{
		[System.ComponentModel.Browsable(false)]
		public IntPtr Flag
		{
			get
			{
				return GetWParam();
			}
			[param: In]
			set
			{
				SetWParam(value);
			}
		}

		[System.ComponentModel.Browsable(false)]
		public String Section
		{
			get
			{
				return GetLParamLPSTR();
			}
		}

		public TWMSettingChange()
		{
		}

		public TWMSettingChange(TMessage Message) : base(Message)
		{
		}
	}

	/// <summary>
	/// WM_WININICHANGE: LParam points to the name of the section changed.
	/// </summary>
	[TUnitName("Borland.Vcl.Messages")]
	public class TWMWinIniChange : TWMNoParams
	{
		public TWMWinIniChange()
		{
		}

		public TWMWinIniChange(TMessage Message) : base(Message)
		{
		}
	}

	/// <summary>
	/// WM_PARENTNOTIFY: the event (WM_CREATE = 1, WM_DESTROY = 2, a button press, ...) in the low word of WParam; for create and destroy the child window in LParam.
	/// </summary>
	[TUnitName("Borland.Vcl.Messages")]
	public class TWMParentNotify : TWMNoParams
	{
		[System.ComponentModel.Browsable(false)]
		public UInt16 Event
		{
			get
			{
				return GetWParamLo();
			}
			[param: In]
			set
			{
				SetWParamLo(value);
			}
		}

		[System.ComponentModel.Browsable(false)]
		public IntPtr ChildWnd
		{
			get
			{
				return GetLParamHWND();
			}
			[param: In]
			set
			{
				SetLParamHWND(value);
			}
		}

		public TWMParentNotify()
		{
		}

		public TWMParentNotify(TMessage Message) : base(Message)
		{
		}
	}

	/// <summary>
	/// WM_NOTIFY: the control id in WParam; LParam points to the notification header.
	/// </summary>
	[TUnitName("Borland.Vcl.Messages")]
	public class TWMNotify : TWMNoParams
	{
		[System.ComponentModel.Browsable(false)]
		public tagNMHDR NMHdr
		{
			get
			{
				return (tagNMHDR)Marshal.PtrToStructure(GetLParam(), typeof(tagNMHDR));
			}
		}

		public TWMNotify()
		{
		}

		public TWMNotify(TMessage Message) : base(Message)
		{
		}
	}

	/// <summary>
	/// WM_NCPAINT: the update region of the frame in WParam (1 means the whole window).
	/// </summary>
	[TUnitName("Borland.Vcl.Messages")]
	public class TWMNCPaint : TWMNoParams
	{
		[System.ComponentModel.Browsable(false)]
		public IntPtr RGN
		{
			get
			{
				return GetWParamHRGN();
			}
			[param: In]
			set
			{
				SetWParamHRGN(value);
			}
		}

		public TWMNCPaint()
		{
		}

		public TWMNCPaint(TMessage Message) : base(Message)
		{
		}
	}

	/// <summary>
	/// WM_SETFOCUS: the window that lost the focus in WParam.
	/// </summary>
	[TUnitName("Borland.Vcl.Messages")]
	public class TWMSetFocus : TWMNoParams
	{
		public TWMSetFocus()
		{
		}

		public TWMSetFocus(TMessage Message) : base(Message)
		{
		}
	}

	/// <summary>
	/// WM_KILLFOCUS: the window that gets the focus in WParam.
	/// </summary>
	[TUnitName("Borland.Vcl.Messages")]
	public class TWMKillFocus : TWMNoParams
	{
		public TWMKillFocus()
		{
		}

		public TWMKillFocus(TMessage Message) : base(Message)
		{
		}
	}

	/// <summary>
	/// WM_SETCURSOR: the window under the cursor in WParam; the hit-test code (HTERROR = -2, HTCLIENT = 1, ...) in the low word and the mouse message in the high word of LParam.
	/// </summary>
	[TUnitName("Borland.Vcl.Messages")]
	public class TWMSetCursor : TWMNoParams
	{
		[System.ComponentModel.Browsable(false)]
		public IntPtr CursorWnd
		{
			get
			{
				return GetWParamHWND();
			}
			[param: In]
			set
			{
				SetWParamHWND(value);
			}
		}

		[System.ComponentModel.Browsable(false)]
		public Int16 HitTest
		{
			get
			{
				return GetLParamLoSmall();
			}
			[param: In]
			set
			{
				SetLParamLoSmall(value);
			}
		}

		[System.ComponentModel.Browsable(false)]
		public UInt16 MouseMsg
		{
			get
			{
				return GetLParamHi();
			}
			[param: In]
			set
			{
				SetLParamHi(value);
			}
		}

		public TWMSetCursor()
		{
		}

		public TWMSetCursor(TMessage Message) : base(Message)
		{
		}
	}

	/// <summary>
	/// A non-client mouse message (WM_NCLBUTTONDOWN, ...): the hit-test code (HTCAPTION = 2, ...) in WParam, the screen point in LParam.
	/// </summary>
	[TUnitName("Borland.Vcl.Messages")]
	public class TWMNCHitMessage : TWMPosition
	{
		[System.ComponentModel.Browsable(false)]
		public IntPtr HitTest
		{
			get
			{
				return GetWParam();
			}
			[param: In]
			set
			{
				SetWParam(value);
			}
		}

		public TWMNCHitMessage()
		{
		}

		public TWMNCHitMessage(TMessage Message) : base(Message)
		{
		}
	}

	/// <summary>
	/// WM_NCCREATE: LParam points to the creation parameters.
	/// </summary>
	[TUnitName("Borland.Vcl.Messages")]
	public class TWMNCCreate : TWMNoParams
	{
		public TWMNCCreate()
		{
		}

		public TWMNCCreate(TMessage Message) : base(Message)
		{
		}
	}

	/// <summary>
	/// WM_MDIACTIVATE as a child gets it: the child being deactivated in WParam, the child being activated in LParam.
	/// </summary>
	[TUnitName("Borland.Vcl.Messages")]
	public class TWMMDIActivate : TWMNoParams
	{
		[System.ComponentModel.Browsable(false)]
		public IntPtr ActiveWnd
		{
			get
			{
				return GetLParamHWND();
			}
			[param: In]
			set
			{
				SetLParamHWND(value);
			}
		}

		public TWMMDIActivate()
		{
		}

		public TWMMDIActivate(TMessage Message) : base(Message)
		{
		}
	}

	/// <summary>
	/// WM_HELP: LParam points to what help was asked for.
	/// </summary>
	[TUnitName("Borland.Vcl.Messages")]
	public class TWMHelp : TWMNoParams
	{
		[System.ComponentModel.Browsable(false)]
		public tagHELPINFO HelpInfo
		{
			get
			{
				return (tagHELPINFO)Marshal.PtrToStructure(GetLParam(), typeof(tagHELPINFO));
			}
		}

		public TWMHelp()
		{
		}

		public TWMHelp(TMessage Message) : base(Message)
		{
		}
	}

	/// <summary>
	/// WM_ENDSESSION: whether the session is ending, in WParam.
	/// </summary>
	[TUnitName("Borland.Vcl.Messages")]
	public class TWMEndSession : TWMNoParams
	{
		[System.ComponentModel.Browsable(false)]
		public LongBool EndSession
		{
			get
			{
				return GetWParamBool();
			}
			[param: In]
			set
			{
				SetWParamBool(value);
			}
		}

		public TWMEndSession()
		{
		}

		public TWMEndSession(TMessage Message) : base(Message)
		{
		}

		/// <summary>
		/// Reads Message as a TWMEndSession: the record is made over the same TMessage, so what is written
		/// through it lands in Message.
		/// </summary>
		public static explicit operator TWMEndSession(TMessage Message)
		{
			return new TWMEndSession(Message);
		}
	}

	/// <summary>
	/// WM_QUERYENDSESSION: a nonzero Result lets the session end.
	/// </summary>
	[TUnitName("Borland.Vcl.Messages")]
	public class TWMQueryEndSession : TWMNoParams
	{
		public TWMQueryEndSession()
		{
		}

		public TWMQueryEndSession(TMessage Message) : base(Message)
		{
		}
	}

	/// <summary>
	/// WM_ENABLE: whether the window is now enabled, in WParam.
	/// </summary>
	[TUnitName("Borland.Vcl.Messages")]
	public class TWMEnable : TWMNoParams
	{
		[System.ComponentModel.Browsable(false)]
		public LongBool Enabled
		{
			get
			{
				return GetWParamBool();
			}
			[param: In]
			set
			{
				SetWParamBool(value);
			}
		}

		public TWMEnable()
		{
		}

		public TWMEnable(TMessage Message) : base(Message)
		{
		}

		/// <summary>
		/// Reads Message as a TWMEnable: the record is made over the same TMessage, so what is written
		/// through it lands in Message.
		/// </summary>
		public static explicit operator TWMEnable(TMessage Message)
		{
			return new TWMEnable(Message);
		}
	}

	/// <summary>
	/// WM_ACTIVATEAPP: whether the application is being activated, in WParam; the other application's thread in LParam.
	/// </summary>
	[TUnitName("Borland.Vcl.Messages")]
	public class TWMActivateApp : TWMNoParams
	{
		[System.ComponentModel.Browsable(false)]
		public LongBool Active
		{
			get
			{
				return GetWParamBool();
			}
			[param: In]
			set
			{
				SetWParamBool(value);
			}
		}

		public TWMActivateApp()
		{
		}

		public TWMActivateApp(TMessage Message) : base(Message)
		{
		}

		/// <summary>
		/// Reads Message as a TWMActivateApp: the record is made over the same TMessage, so what is written
		/// through it lands in Message.
		/// </summary>
		public static explicit operator TWMActivateApp(TMessage Message)
		{
			return new TWMActivateApp(Message);
		}
	}

	/// <summary>
	/// WM_ACTIVATE: WA_INACTIVE (0), WA_ACTIVE (1) or WA_CLICKACTIVE (2) in the low word of WParam, the other window in LParam.
	/// </summary>
	[TUnitName("Borland.Vcl.Messages")]
	public class TWMActivate : TWMNoParams
	{
		[System.ComponentModel.Browsable(false)]
		public UInt16 Active
		{
			get
			{
				return GetWParamLo();
			}
			[param: In]
			set
			{
				SetWParamLo(value);
			}
		}

		public TWMActivate()
		{
		}

		public TWMActivate(TMessage Message) : base(Message)
		{
		}
	}

	/// <summary>
	/// WM_NEXTDLGCTL: when the low word of LParam is true, WParam is the control to focus; otherwise WParam zero means the next control and nonzero the previous one.
	/// </summary>
	[TUnitName("Borland.Vcl.Messages")]
	public class TWMNextDlgCtl : TWMNoParams
	{
		[System.ComponentModel.Browsable(false)]
		public IntPtr CtlFocus
		{
			get
			{
				return GetWParam();
			}
			[param: In]
			set
			{
				SetWParam(value);
			}
		}

		[System.ComponentModel.Browsable(false)]
		public WordBool Handle
		{
			get
			{
				return GetLParamLoWordBool();
			}
			[param: In]
			set
			{
				SetLParamLoWordBool(value);
			}
		}

		public TWMNextDlgCtl()
		{
		}

		public TWMNextDlgCtl(TMessage Message) : base(Message)
		{
		}
	}

	/// <summary>
	/// WM_NCCALCSIZE: when WParam is true, LParam points to the proposed rectangles, and the first one written back becomes the client area.
	/// </summary>
	[TUnitName("Borland.Vcl.Messages")]
	public class TWMNCCalcSize : TWMNoParams
	{
		[System.ComponentModel.Browsable(false)]
		public tagNCCALCSIZE_PARAMS CalcSize_Params
		{
			get
			{
				return (tagNCCALCSIZE_PARAMS)Marshal.PtrToStructure(GetLParam(), typeof(tagNCCALCSIZE_PARAMS));
			}
			[param: In]
			set
			{
				Marshal.StructureToPtr(value, GetLParam(), false);
			}
		}

		public TWMNCCalcSize()
		{
		}

		public TWMNCCalcSize(TMessage Message) : base(Message)
		{
		}
	}

	/// <summary>
	/// WM_MENUSELECT: the item id (or submenu index) in the low word of WParam, the MF_* flags in the high word (0xFFFF with no menu: the menu closed), the menu in LParam.
	/// </summary>
	[TUnitName("Borland.Vcl.Messages")]
	public class TWMMenuSelect : TWMNoParams
	{
		[System.ComponentModel.Browsable(false)]
		public UInt16 IDItem
		{
			get
			{
				return GetWParamLo();
			}
			[param: In]
			set
			{
				SetWParamLo(value);
			}
		}

		[System.ComponentModel.Browsable(false)]
		public UInt16 MenuFlag
		{
			get
			{
				return GetWParamHi();
			}
			[param: In]
			set
			{
				SetWParamHi(value);
			}
		}

		[System.ComponentModel.Browsable(false)]
		public IntPtr Menu
		{
			get
			{
				return GetLParamHMENU();
			}
			[param: In]
			set
			{
				SetLParamHMENU(value);
			}
		}

		public TWMMenuSelect()
		{
		}

		public TWMMenuSelect(TMessage Message) : base(Message)
		{
		}
	}

	/// <summary>
	/// WM_INITMENUPOPUP: the popup menu about to open in WParam; its position in the low word and whether it is the window menu in the high word of LParam.
	/// </summary>
	[TUnitName("Borland.Vcl.Messages")]
	public class TWMInitMenuPopup : TWMNoParams
	{
		[System.ComponentModel.Browsable(false)]
		public IntPtr MenuPopup
		{
			get
			{
				return GetWParamHMENU();
			}
			[param: In]
			set
			{
				SetWParamHMENU(value);
			}
		}

		public TWMInitMenuPopup()
		{
		}

		public TWMInitMenuPopup(TMessage Message) : base(Message)
		{
		}
	}
}
