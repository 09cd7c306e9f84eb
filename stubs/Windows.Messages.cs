// Stand-in for the Windows host: the window, message, module and memory functions of the Win32 API
// unit Borland.Vcl.Units.Windows that the message and Win32 DLL units call, and the records those
// units hand to their DLL imports. There are no windows and no native libraries here: window and
// message functions return the plain "nothing happened" value, LoadLibrary finds no library and
// GetProcAddress no entry point. Global memory blocks are real blocks of unmanaged memory, so data
// written through GlobalLock can be read back.
namespace Borland.Vcl
{
	using System;
	using System.Runtime.InteropServices;
	using Borland.Delphi;

	/// <summary>
	/// Widths of the four window borders, as DwmExtendFrameIntoClientArea and GetThemeMargins use
	/// them; -1 on every side stands for "sheet of glass".
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct _MARGINS
	{
		public int cxLeftWidth;
		public int cxRightWidth;
		public int cyTopHeight;
		public int cyBottomHeight;
	}

	/// <summary>
	/// Which size GetThemePartSize reports: the smallest, the part's own, or the size it is drawn at.
	/// </summary>
	public enum THEMESIZE
	{
		TS_MIN,
		TS_TRUE,
		TS_DRAW
	}

	/// <summary>
	/// Options of DrawThemeTextEx. dwSize holds the record size and dwFlags says which of the other
	/// fields count. The text callback is kept as a raw pointer so that sizeof works on the record.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct DTTOPTS
	{
		public uint dwSize;
		public uint dwFlags;
		public uint crText;
		public uint crBorder;
		public uint crShadow;
		public int iTextShadowType;
		public TPoint ptShadowOffset;
		public int iBorderSize;
		public int iFontPropId;
		public int iColorPropId;
		public int iStateId;
		public int fApplyOverlay;
		public int iGlowSize;
		public IntPtr pfnDrawTextCallback;
		public IntPtr lParam;
	}

	/// <summary>
	/// A shell file operation (copy, move, delete, rename) in the packed layout of a 32-bit
	/// process; pFrom and pTo are lists of names each ended by #0, the list ended by a second #0.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Auto)]
	public struct _SHFILEOPSTRUCT
	{
		public IntPtr Wnd;
		public uint wFunc;
		public string pFrom;
		public string pTo;
		public ushort fFlags;
		public LongBool fAnyOperationsAborted;
		public IntPtr hNameMappings;
		public string lpszProgressTitle;
	}

	/// <summary>
	/// The same shell file operation in the naturally aligned layout of a 64-bit process.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
	public struct _SHFILEOPSTRUCT64
	{
		public IntPtr Wnd;
		public uint wFunc;
		public string pFrom;
		public string pTo;
		public ushort fFlags;
		public LongBool fAnyOperationsAborted;
		public IntPtr hNameMappings;
		public string lpszProgressTitle;
	}

	/// <summary>
	/// A notification-area icon for Shell_NotifyIcon: the window that gets its messages, its id,
	/// which fields count (uFlags), the callback message, the icon and the tip text.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
	public struct _NOTIFYICONDATA
	{
		public uint cbSize;
		public IntPtr Wnd;
		public uint uID;
		public uint uFlags;
		public uint uCallbackMessage;
		public IntPtr hIcon;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
		public string szTip;
	}

	/// <summary>
	/// How the process was started, as GetStartupInfo fills it; wShowWindow counts only when
	/// dwFlags holds STARTF_USESHOWWINDOW.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
	public struct _STARTUPINFO
	{
		public uint cb;
		public string lpReserved;
		public string lpDesktop;
		public string lpTitle;
		public uint dwX;
		public uint dwY;
		public uint dwXSize;
		public uint dwYSize;
		public uint dwXCountChars;
		public uint dwYCountChars;
		public uint dwFillAttribute;
		public uint dwFlags;
		public ushort wShowWindow;
		public ushort cbReserved2;
		public IntPtr lpReserved2;
		public IntPtr hStdInput;
		public IntPtr hStdOutput;
		public IntPtr hStdError;
	}

	/// <summary>
	/// A registered window class as GetClassInfo reads it back: the window procedure comes back
	/// as a raw address, not as a delegate.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
	public struct TWndClassInfo
	{
		public uint style;
		public IntPtr lpfnWndProc;
		public int cbClsExtra;
		public int cbWndExtra;
		public IntPtr hInstance;
		public IntPtr hIcon;
		public IntPtr hCursor;
		public IntPtr hbrBackground;
		public string lpszMenuName;
		public string lpszClassName;
	}

	/// <summary>
	/// A message taken from the thread's queue: the window it is for, the message and its two
	/// parameters, when it was posted and where the cursor was then.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct tagMSG
	{
		public IntPtr hwnd;
		public uint message;
		public IntPtr wParam;
		public IntPtr lParam;
		public uint time;
		public TPoint pt;
	}

	/// <summary>
	/// A window's new place, as WM_WINDOWPOSCHANGING/-CHANGED point to it; flags holds the SWP_*
	/// bits (SWP_NOSIZE = 1, SWP_NOMOVE = 2, ...).
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct tagWINDOWPOS
	{
		public IntPtr hwnd;
		public IntPtr hwndInsertAfter;
		public int x;
		public int y;
		public int cx;
		public int cy;
		public uint flags;
	}

	/// <summary>
	/// What WM_NCCALCSIZE points to: the proposed window rectangle first, then the old window and
	/// client rectangles; the first one written back becomes the client area.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct tagNCCALCSIZE_PARAMS
	{
		public TRect rgrc0;
		public TRect rgrc1;
		public TRect rgrc2;
		public IntPtr lppos;
	}

	/// <summary>
	/// What an owner-drawn control or menu item needs to be drawn (WM_DRAWITEM): the kind of
	/// control (ODT_MENU = 1, ...), the item, the ODS_* state bits, the device context and the
	/// rectangle.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct tagDRAWITEMSTRUCT
	{
		public uint CtlType;
		public uint CtlID;
		public uint itemID;
		public uint itemAction;
		public uint itemState;
		public IntPtr hwndItem;
		public IntPtr hDC;
		public TRect rcItem;
		public IntPtr itemData;
	}

	/// <summary>
	/// The item an owner-drawn control or menu asks the size of (WM_MEASUREITEM); the owner writes
	/// itemWidth and itemHeight.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct tagMEASUREITEMSTRUCT
	{
		public uint CtlType;
		public uint CtlID;
		public uint itemID;
		public uint itemWidth;
		public uint itemHeight;
		public IntPtr itemData;
	}

	/// <summary>
	/// The item an owner-drawn list or combo box removes (WM_DELETEITEM).
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct tagDELETEITEMSTRUCT
	{
		public uint CtlType;
		public uint CtlID;
		public uint itemID;
		public IntPtr hwndItem;
		public IntPtr itemData;
	}

	/// <summary>
	/// The two items a sorted owner-drawn list or combo box compares (WM_COMPAREITEM).
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct tagCOMPAREITEMSTRUCT
	{
		public uint CtlType;
		public uint CtlID;
		public IntPtr hwndItem;
		public uint itemID1;
		public IntPtr itemData1;
		public uint itemID2;
		public IntPtr itemData2;
		public uint dwLocaleId;
	}

	/// <summary>
	/// The header every WM_NOTIFY record starts with: the control that sent it, its id, and the
	/// notification code.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct tagNMHDR
	{
		public IntPtr hwndFrom;
		public UIntPtr idFrom;
		public int code;
	}

	/// <summary>
	/// What help was asked for (WM_HELP): a control (HELPINFO_WINDOW = 1) or a menu item
	/// (HELPINFO_MENUITEM = 2), its id and handle, and where the mouse was.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct tagHELPINFO
	{
		public uint cbSize;
		public int iContextType;
		public int iCtrlId;
		public IntPtr hItemHandle;
		public UIntPtr dwContextId;
		public TPoint MousePos;
	}
}

namespace Borland.Vcl.Units
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.InteropServices;
	using Borland.Delphi;
	using Borland.Vcl;

	/// <summary>
	/// Window styles (WS_*) and extended window styles (WS_EX_*).
	/// </summary>
	public static class WS
	{
		public const uint WS_POPUP = 0x80000000u;
		public const uint WS_EX_TOOLWINDOW = 0x00000080u;
	}

	/// <summary>
	/// Indexes of the window values GetWindowLong/SetWindowLong read and write.
	/// </summary>
	public static class GWL
	{
		public const int GWL_WNDPROC = -4;
	}

	/// <summary>
	/// Show states of ShowWindow.
	/// </summary>
	public static class SW
	{
		public const int SW_SHOWDEFAULT = 10;
	}

	/// <summary>
	/// Flags of _STARTUPINFO.dwFlags saying which of its fields count.
	/// </summary>
	public static class STARTF
	{
		public const uint STARTF_USESHOWWINDOW = 0x00000001u;
	}

	public sealed partial class Windows
	{
		#region Windows and messages

		/// <summary>
		/// No window gets the message; the result is 0.
		/// </summary>
		public static IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam)
		{
			return IntPtr.Zero;
		}

		/// <summary>
		/// No message queue takes the message; the result is FALSE.
		/// </summary>
		public static LongBool PostMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam)
		{
			return (LongBool)0;
		}

		/// <summary>
		/// The thread's message queue is always empty here: no message is taken (FALSE) and the
		/// record comes back empty.
		/// </summary>
		public static LongBool PeekMessage(out tagMSG lpMsg, IntPtr hWnd, uint wMsgFilterMin, uint wMsgFilterMax, uint wRemoveMsg)
		{
			lpMsg = default(tagMSG);
			return (LongBool)0;
		}

		/// <summary>
		/// No character message is made from the key message; the result is FALSE.
		/// </summary>
		public static LongBool TranslateMessage(ref tagMSG lpMsg)
		{
			return (LongBool)0;
		}

		/// <summary>
		/// There is no window procedure to hand the message to; the result is 0.
		/// </summary>
		public static IntPtr DispatchMessage(ref tagMSG lpMsg)
		{
			return IntPtr.Zero;
		}

		/// <summary>
		/// There is no dialog window to take the message; it is not handled (FALSE).
		/// </summary>
		public static LongBool IsDialogMessage(IntPtr hDlg, ref tagMSG lpMsg)
		{
			return (LongBool)0;
		}

		/// <summary>
		/// There is no message queue to post WM_QUIT to; nothing happens.
		/// </summary>
		public static void PostQuitMessage(int nExitCode)
		{
		}

		/// <summary>
		/// The cursor position of the last message taken from the queue: none was, so 0 (x and y
		/// both 0).
		/// </summary>
		public static uint GetMessagePos()
		{
			return 0;
		}

		/// <summary>
		/// The default window procedure: with no window behind the handle every message gives 0.
		/// Its shape is that of TFNWndProc, so it can stand as a window procedure.
		/// </summary>
		public static IntPtr DefWindowProc(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam)
		{
			return IntPtr.Zero;
		}

		/// <summary>
		/// No window class is registered here, so the class is never found (FALSE) and the record
		/// comes back empty.
		/// </summary>
		public static LongBool GetClassInfo(IntPtr hInstance, string lpClassName, out TWndClassInfo lpWndClass)
		{
			lpWndClass = default(TWndClassInfo);
			return (LongBool)0;
		}

		/// <summary>
		/// Registers nothing; the class atom is 0.
		/// </summary>
		public static ushort RegisterClass(ref tagWNDCLASS lpWndClass)
		{
			return 0;
		}

		/// <summary>
		/// Creates no window; the handle is 0.
		/// </summary>
		public static IntPtr CreateWindowEx(uint dwExStyle, string lpClassName, string lpWindowName, uint dwStyle, int X, int Y, int nWidth, int nHeight, IntPtr hWndParent, IntPtr hMenu, IntPtr hInstance, IntPtr lpParam)
		{
			return IntPtr.Zero;
		}

		/// <summary>
		/// Installs no window procedure; the previous one reads as 0.
		/// </summary>
		public static IntPtr SetWindowLong(IntPtr hWnd, int nIndex, TFNWndProc dwNewLong)
		{
			return IntPtr.Zero;
		}

		/// <summary>
		/// There is no window to destroy; the result is FALSE.
		/// </summary>
		public static LongBool DestroyWindow(IntPtr hWnd)
		{
			return (LongBool)0;
		}

		#endregion

		#region Modules

		/// <summary>
		/// No native library can be loaded here; the module handle is 0.
		/// </summary>
		public static IntPtr LoadLibrary(string lpLibFileName)
		{
			return IntPtr.Zero;
		}

		/// <summary>
		/// No library was loaded, so none is freed; the result is FALSE.
		/// </summary>
		public static LongBool FreeLibrary(IntPtr hLibModule)
		{
			return (LongBool)0;
		}

		/// <summary>
		/// No module exports anything here; the address is 0.
		/// </summary>
		public static IntPtr GetProcAddress(IntPtr hModule, string lpProcName)
		{
			return IntPtr.Zero;
		}

		#endregion

		#region Global memory

		private const uint GMEM_ZEROINIT = 0x0040;

		/// <summary>
		/// Sizes of the blocks GlobalAlloc handed out and GlobalFree has not freed yet, by handle.
		/// </summary>
		private static readonly Dictionary<IntPtr, uint> GlobalBlocks = new Dictionary<IntPtr, uint>();

		/// <summary>
		/// Takes a block of unmanaged memory of dwBytes bytes (at least one), cleared when uFlags
		/// holds GMEM_ZEROINIT. The handle is the block's address; 0 when no memory is left.
		/// </summary>
		public static IntPtr GlobalAlloc(uint uFlags, uint dwBytes)
		{
			IntPtr Block;
			try
			{
				Block = Marshal.AllocHGlobal((IntPtr)Math.Max(dwBytes, 1u));
			}
			catch (OutOfMemoryException)
			{
				SetLastError(8);
				return IntPtr.Zero;
			}
			if ((uFlags & GMEM_ZEROINIT) != 0)
			{
				unsafe
				{
					new Span<byte>((void*)Block, (int)dwBytes).Clear();
				}
			}
			lock (GlobalBlocks)
			{
				GlobalBlocks[Block] = dwBytes;
			}
			return Block;
		}

		/// <summary>
		/// The address of the block's first byte: blocks never move here, so it is the handle
		/// itself; 0 for a handle GlobalAlloc did not give out.
		/// </summary>
		public static IntPtr GlobalLock(IntPtr hMem)
		{
			lock (GlobalBlocks)
			{
				if (GlobalBlocks.ContainsKey(hMem))
					return hMem;
			}
			SetLastError(ERROR_INVALID_HANDLE);
			return IntPtr.Zero;
		}

		/// <summary>
		/// Blocks are not counted as locked here, so the block is always left unlocked: FALSE.
		/// </summary>
		public static LongBool GlobalUnlock(IntPtr hMem)
		{
			return (LongBool)0;
		}

		/// <summary>
		/// The size the block was asked for; 0 for a handle GlobalAlloc did not give out.
		/// </summary>
		public static uint GlobalSize(IntPtr hMem)
		{
			lock (GlobalBlocks)
			{
				if (GlobalBlocks.TryGetValue(hMem, out uint Size))
					return Size;
			}
			return 0;
		}

		/// <summary>
		/// Gives the block back. Returns 0 on success and the handle itself when it was not a
		/// block GlobalAlloc gave out.
		/// </summary>
		public static IntPtr GlobalFree(IntPtr hMem)
		{
			lock (GlobalBlocks)
			{
				if (!GlobalBlocks.Remove(hMem))
				{
					SetLastError(ERROR_INVALID_HANDLE);
					return hMem;
				}
			}
			Marshal.FreeHGlobal(hMem);
			return IntPtr.Zero;
		}

		#endregion
	}
}
