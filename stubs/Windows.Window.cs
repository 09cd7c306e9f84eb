// Stand-in for the Windows host (see Windows.cs), window part: the window, input, focus, cursor,
// paint, timer, hook, thread and keyboard-layout functions of user32/kernel32. This machine has
// no display, no windows and no message-driven threads, so these return the plain "nothing
// happened" value (a zero handle, 0, false, an all-zero record). The arithmetic ones (SetRect,
// AdjustWindowRectEx) compute, and the ids of the current process and thread are the real ones.
namespace Borland.Vcl
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Where a window sits when shown normally, and how it is shown (SW_*).
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct tagWINDOWPLACEMENT
	{
		public uint length;
		public uint showCmd;
		public TRect rcNormalPosition;
	}

	/// <summary>
	/// What BeginPaint hands to EndPaint. No caller reads its fields; only the reserved bytes,
	/// which __Initialize__ allocates, are kept.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct tagPAINTSTRUCT
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
		public byte[] rgbReserved;

		public void __Initialize__()
		{
			rgbReserved = new byte[32];
		}
	}

	/// <summary>
	/// Sizes and fonts of the non-client parts of windows (SPI_GETNONCLIENTMETRICS).
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct tagNONCLIENTMETRICS
	{
		public uint cbSize;
		public int iMenuWidth;
		public int iMenuHeight;
		public tagLOGFONT lfMenuFont;
		public tagLOGFONT lfStatusFont;
	}

	/// <summary>
	/// Whether windows animate when minimized and restored (SPI_GET/SETANIMATION).
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct tagANIMATIONINFO
	{
		public uint cbSize;
		public int iMinAnimate;
	}

	/// <summary>
	/// Which mouse events (TME_LEAVE, TME_HOVER...) TrackMouseEvent should post to a window.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct tagTRACKMOUSEEVENT
	{
		public uint cbSize;
		public uint dwFlags;
		public IntPtr hwndTrack;
		public uint dwHoverTime;
	}

	/// <summary>
	/// What CreateWindowEx passes to a new MDI client window: the menu the child windows are
	/// listed in and the id of the first child.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct tagCLIENTCREATESTRUCT
	{
		public IntPtr hWindowMenu;
		public uint idFirstChild;
	}
}

namespace Borland.Vcl.Units
{
	using System;
	using System.Text;
	using Borland.Delphi;
	using Borland.Vcl;

	/// <summary>Called for each window EnumWindows/EnumThreadWindows/EnumChildWindows find; 0 stops.</summary>
	public delegate LongBool TFNWndEnumProc(IntPtr hWnd, IntPtr lParam);

	/// <summary>Called on each WM_TIMER of a timer SetTimer started.</summary>
	public delegate void TFNTimerProc(IntPtr hWnd, uint uMsg, IntPtr idEvent, uint dwTime);

	/// <summary>The body of a thread CreateThread starts; the result is the thread's exit code.</summary>
	public delegate uint TFNThreadStartRoutine(IntPtr lpThreadParameter);

	/// <summary>A hook procedure SetWindowsHookEx installs.</summary>
	public delegate IntPtr TFNHookProc(int nCode, IntPtr wParam, IntPtr lParam);

	/// <summary>Called for each font EnumFontFamiliesEx finds; 0 stops.</summary>
	public delegate int TFNFontEnumProc(ref tagLOGFONT lpelfe, ref tagTEXTMETRIC lpntme, uint FontType, IntPtr lParam);

	public sealed partial class Windows
	{
		#region Windows

		public static LongBool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags) { return (LongBool)0; }

		public static LongBool ShowWindow(IntPtr hWnd, int nCmdShow) { return (LongBool)0; }

		public static LongBool IsWindow(IntPtr hWnd) { return (LongBool)0; }

		public static LongBool IsWindowVisible(IntPtr hWnd) { return (LongBool)0; }

		public static LongBool IsWindowEnabled(IntPtr hWnd) { return (LongBool)0; }

		public static LongBool EnableWindow(IntPtr hWnd, LongBool bEnable) { return (LongBool)0; }

		public static LongBool EnableWindow(IntPtr hWnd, bool bEnable) { return (LongBool)0; }

		public static LongBool IsIconic(IntPtr hWnd) { return (LongBool)0; }

		public static LongBool IsZoomed(IntPtr hWnd) { return (LongBool)0; }

		public static LongBool IsChild(IntPtr hWndParent, IntPtr hWnd) { return (LongBool)0; }

		public static IntPtr GetParent(IntPtr hWnd) { return IntPtr.Zero; }

		public static IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent) { return IntPtr.Zero; }

		public static IntPtr GetWindow(IntPtr hWnd, uint uCmd) { return IntPtr.Zero; }

		public static IntPtr GetDesktopWindow() { return IntPtr.Zero; }

		public static IntPtr GetLastActivePopup(IntPtr hWnd) { return IntPtr.Zero; }

		public static IntPtr WindowFromPoint(TPoint Point) { return IntPtr.Zero; }

		public static LongBool ShowOwnedPopups(IntPtr hWnd, LongBool fShow) { return (LongBool)0; }

		public static LongBool SetWindowText(IntPtr hWnd, string lpString) { return (LongBool)0; }

		public static int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount) { return 0; }

		public static LongBool GetWindowPlacement(IntPtr hWnd, out tagWINDOWPLACEMENT lpwndpl)
		{
			lpwndpl = default(tagWINDOWPLACEMENT);
			return (LongBool)0;
		}

		public static LongBool SetWindowPlacement(IntPtr hWnd, ref tagWINDOWPLACEMENT lpwndpl) { return (LongBool)0; }

		public static LongBool GetClientRect(IntPtr hWnd, out TRect lpRect)
		{
			lpRect = default(TRect);
			return (LongBool)0;
		}

		public static LongBool ClientToScreen(IntPtr hWnd, ref TPoint lpPoint) { return (LongBool)0; }

		public static LongBool ScreenToClient(IntPtr hWnd, ref TPoint lpPoint) { return (LongBool)0; }

		public static int MapWindowPoints(IntPtr hWndFrom, IntPtr hWndTo, ref TRect lpPoints, uint cPoints) { return 0; }

		public static LongBool ScrollWindow(IntPtr hWnd, int XAmount, int YAmount, IntPtr lpRect, IntPtr lpClipRect) { return (LongBool)0; }

		public static LongBool UpdateWindow(IntPtr hWnd) { return (LongBool)0; }
		public static LongBool WaitMessage() { return (LongBool)0; }

		public static LongBool RedrawWindow(IntPtr hWnd, IntPtr lprcUpdate, IntPtr hrgnUpdate, uint flags) { return (LongBool)0; }

		public static LongBool InvalidateRect(IntPtr hWnd, IntPtr lpRect, LongBool bErase) { return (LongBool)0; }

		public static LongBool InvalidateRect(IntPtr hWnd, IntPtr lpRect, int bErase) { return (LongBool)0; }

		public static LongBool InvalidateRect(IntPtr hWnd, IntPtr lpRect, bool bErase) { return (LongBool)0; }

		public static LongBool InvalidateRect(IntPtr hWnd, ref TRect lpRect, bool bErase) { return (LongBool)0; }

		public static LongBool InvalidateRect(IntPtr hWnd, ref TRect lpRect, int bErase) { return (LongBool)0; }

		public static IntPtr BeginPaint(IntPtr hWnd, out tagPAINTSTRUCT lpPaint)
		{
			lpPaint = default(tagPAINTSTRUCT);
			return IntPtr.Zero;
		}

		public static LongBool EndPaint(IntPtr hWnd, ref tagPAINTSTRUCT lpPaint) { return (LongBool)0; }

		public static IntPtr GetDCEx(IntPtr hWnd, IntPtr hrgnClip, uint flags) { return IntPtr.Zero; }

		public static IntPtr GetMenu(IntPtr hWnd) { return IntPtr.Zero; }

		public static LongBool SetMenu(IntPtr hWnd, IntPtr hMenu) { return (LongBool)0; }

		public static IntPtr GetSystemMenu(IntPtr hWnd, int bRevert) { return IntPtr.Zero; }

		public static LongBool DeleteMenu(IntPtr hMenu, uint uPosition, uint uFlags) { return (LongBool)0; }

		public static int GetClassLong(IntPtr hWnd, int nIndex) { return 0; }

		public static uint SetClassLong(IntPtr hWnd, int nIndex, IntPtr dwNewLong) { return 0; }

		public static IntPtr SetWindowLong(IntPtr hWnd, int nIndex, IntPtr dwNewLong) { return IntPtr.Zero; }

		public static IntPtr SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong) { return IntPtr.Zero; }

		/// <summary>
		/// Creates no MDI client window; the handle is 0.
		/// </summary>
		public static IntPtr CreateWindowEx(uint dwExStyle, string lpClassName, string lpWindowName, uint dwStyle, int X, int Y, int nWidth, int nHeight, IntPtr hWndParent, IntPtr hMenu, IntPtr hInstance, ref tagCLIENTCREATESTRUCT lpParam)
		{
			return IntPtr.Zero;
		}

		public static IntPtr CallWindowProc(TFNWndProc lpPrevWndFunc, IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam) { return IntPtr.Zero; }

		public static IntPtr CallWindowProc(IntPtr lpPrevWndFunc, IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam) { return IntPtr.Zero; }

		public static IntPtr DefFrameProc(IntPtr hWnd, IntPtr hWndMDIClient, uint uMsg, IntPtr wParam, IntPtr lParam) { return IntPtr.Zero; }

		public static IntPtr DefMDIChildProc(IntPtr hWnd, uint uMsg, IntPtr wParam, IntPtr lParam) { return IntPtr.Zero; }

		public static LongBool TranslateMDISysAccel(IntPtr hWndClient, ref tagMSG lpMsg) { return (LongBool)0; }

		/// <summary>
		/// Grows the client rectangle by the frame, caption and menu the styles give a window,
		/// sized by the system metrics.
		/// </summary>
		public static LongBool AdjustWindowRectEx(ref TRect lpRect, uint dwStyle, int bMenu, uint dwExStyle)
		{
			int cx = 0, cy = 0;
			if ((dwStyle & 0x00040000u) != 0)
			{
				cx = GetSystemMetrics(32);
				cy = GetSystemMetrics(33);
			}
			else if ((dwStyle & 0x00400000u) != 0)
			{
				cx = GetSystemMetrics(7);
				cy = GetSystemMetrics(8);
			}
			else if ((dwStyle & 0x00800000u) != 0)
			{
				cx = GetSystemMetrics(5);
				cy = GetSystemMetrics(6);
			}
			if ((dwExStyle & 0x00000200u) != 0)
			{
				cx += GetSystemMetrics(45);
				cy += GetSystemMetrics(46);
			}
			lpRect.Left -= cx;
			lpRect.Right += cx;
			lpRect.Top -= cy;
			lpRect.Bottom += cy;
			if ((dwStyle & 0x00C00000u) == 0x00C00000u)
				lpRect.Top -= GetSystemMetrics((dwExStyle & 0x00000080u) != 0 ? 51 : 4);
			if (bMenu != 0)
				lpRect.Top -= GetSystemMetrics(15);
			return (LongBool)(-1);
		}

		public static LongBool SetRect(out TRect lprc, int xLeft, int yTop, int xRight, int yBottom)
		{
			lprc.Left = xLeft;
			lprc.Top = yTop;
			lprc.Right = xRight;
			lprc.Bottom = yBottom;
			return (LongBool)(-1);
		}

		public static LongBool EnumWindows(TFNWndEnumProc lpEnumFunc, IntPtr lParam) { return (LongBool)0; }

		public static LongBool EnumThreadWindows(uint dwThreadId, TFNWndEnumProc lpfn, IntPtr lParam) { return (LongBool)0; }

		public static LongBool EnumChildWindows(IntPtr hWndParent, TFNWndEnumProc lpEnumFunc, IntPtr lParam) { return (LongBool)0; }

		public static uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId)
		{
			lpdwProcessId = 0;
			return 0;
		}

		public static uint GetWindowThreadProcessId(IntPtr hWnd, IntPtr lpdwProcessId) { return 0; }

		#endregion

		#region Focus, activation, input and cursor

		public static IntPtr GetFocus() { return IntPtr.Zero; }

		public static IntPtr SetFocus(IntPtr hWnd) { return IntPtr.Zero; }

		public static IntPtr GetActiveWindow() { return IntPtr.Zero; }

		public static IntPtr SetActiveWindow(IntPtr hWnd) { return IntPtr.Zero; }

		public static IntPtr GetForegroundWindow() { return IntPtr.Zero; }

		public static LongBool SetForegroundWindow(IntPtr hWnd) { return (LongBool)0; }

		public static IntPtr GetCapture() { return IntPtr.Zero; }

		public static IntPtr SetCapture(IntPtr hWnd) { return IntPtr.Zero; }

		public static LongBool ReleaseCapture() { return (LongBool)0; }

		public static short GetKeyState(int nVirtKey) { return 0; }

		/// <summary>
		/// No key is down: the 256 key states stay as they are (all up when fresh).
		/// </summary>
		public static LongBool GetKeyboardState(byte[] lpKeyState) { return (LongBool)0; }

		public static LongBool GetCursorPos(out TPoint lpPoint)
		{
			lpPoint = default(TPoint);
			return (LongBool)0;
		}

		public static IntPtr GetCursor() { return IntPtr.Zero; }

		public static IntPtr SetCursor(IntPtr hCursor) { return IntPtr.Zero; }

		public static IntPtr LoadCursor(IntPtr hInstance, int lpCursorName) { return IntPtr.Zero; }

		public static LongBool DestroyCursor(IntPtr hCursor) { return (LongBool)0; }

		public static LongBool TrackMouseEvent(ref tagTRACKMOUSEEVENT lpEventTrack) { return (LongBool)0; }

		public static LongBool SystemParametersInfo(uint uiAction, uint uiParam, ref TRect pvParam, uint fWinIni) { return (LongBool)0; }

		public static LongBool SystemParametersInfo(uint uiAction, uint uiParam, ref tagLOGFONT pvParam, uint fWinIni) { return (LongBool)0; }

		public static LongBool SystemParametersInfo(uint uiAction, uint uiParam, ref tagNONCLIENTMETRICS pvParam, uint fWinIni) { return (LongBool)0; }

		public static LongBool SystemParametersInfo(uint uiAction, uint uiParam, ref tagANIMATIONINFO pvParam, uint fWinIni) { return (LongBool)0; }

		#endregion

		#region Keyboard layouts

		public static IntPtr GetKeyboardLayout(uint idThread) { return IntPtr.Zero; }

		public static int GetKeyboardLayoutList(int nBuff, IntPtr[] lpList) { return 0; }

		public static IntPtr LoadKeyboardLayout(string pwszKLID, uint Flags) { return IntPtr.Zero; }

		public static IntPtr ActivateKeyboardLayout(IntPtr hkl, uint Flags) { return IntPtr.Zero; }

		#endregion

		#region Device contexts

		public static int SaveDC(IntPtr hdc) { return 0; }

		public static LongBool RestoreDC(IntPtr hdc, int nSavedDC) { return (LongBool)0; }

		public static int IntersectClipRect(IntPtr hdc, int nLeftRect, int nTopRect, int nRightRect, int nBottomRect) { return 0; }

		public static LongBool SetWindowOrgEx(IntPtr hdc, int X, int Y, IntPtr lpPoint) { return (LongBool)0; }

		public static LongBool SetViewportOrgEx(IntPtr hdc, int X, int Y, IntPtr lpPoint) { return (LongBool)0; }

		public static int GetRgnBox(IntPtr hrgn, out TRect lprc)
		{
			lprc = default(TRect);
			return 0;
		}

		public static LongBool DrawEdge(IntPtr hdc, ref TRect qrc, uint edge, uint grfFlags) { return (LongBool)0; }

		public static int EnumFontFamiliesEx(IntPtr hdc, ref tagLOGFONT lpLogfont, TFNFontEnumProc lpEnumFontFamExProc, IntPtr lParam, uint dwFlags) { return 0; }

		#endregion

		#region Timers, hooks, threads and the process

		public static IntPtr SetTimer(IntPtr hWnd, IntPtr nIDEvent, uint uElapse, TFNTimerProc lpTimerFunc) { return IntPtr.Zero; }

		public static LongBool KillTimer(IntPtr hWnd, IntPtr uIDEvent) { return (LongBool)0; }

		public static IntPtr SetWindowsHookEx(int idHook, TFNHookProc lpfn, IntPtr hMod, uint dwThreadId) { return IntPtr.Zero; }

		public static LongBool UnhookWindowsHookEx(IntPtr hhk) { return (LongBool)0; }

		public static IntPtr CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, IntPtr lParam) { return IntPtr.Zero; }

		/// <summary>
		/// Starts no thread; the handle and the id are 0.
		/// </summary>
		public static IntPtr CreateThread(IntPtr lpThreadAttributes, uint dwStackSize, TFNThreadStartRoutine lpStartAddress, IntPtr lpParameter, uint dwCreationFlags, out uint lpThreadId)
		{
			lpThreadId = 0;
			return IntPtr.Zero;
		}

		public static LongBool CloseHandle(IntPtr hObject) { return (LongBool)0; }

		public static LongBool SetEvent(IntPtr hEvent) { return (LongBool)0; }

		/// <summary>
		/// Nothing is waited for: the answer is WAIT_OBJECT_0 (0) at once.
		/// </summary>
		public static uint WaitForSingleObject(IntPtr hHandle, uint dwMilliseconds) { return 0; }

		/// <summary>
		/// The id of the calling managed thread.
		/// </summary>
		public static uint GetCurrentThreadId() { return (uint)Environment.CurrentManagedThreadId; }

		public static uint GetCurrentProcessId() { return (uint)Environment.ProcessId; }

		public static IntPtr GetModuleHandle(string lpModuleName) { return IntPtr.Zero; }

		public static uint SetErrorMode(uint uMode) { return 0; }

		public static LongBool SetThreadLocale(uint Locale) { return (LongBool)0; }

		/// <summary>
		/// The host's version the way Windows packs it: major version in the low byte, minor in
		/// the next.
		/// </summary>
		public static uint GetVersion()
		{
			Version v = Environment.OSVersion.Version;
			return (uint)(v.Major & 0xFF) | ((uint)(v.Minor & 0xFF) << 8);
		}

		#endregion
	}
}
