// Stand-in for the Windows host: the menu and keyboard-name functions of the Win32 API unit
// Borland.Vcl.Units.Windows that the menu code calls. No job of the program opens a window, so
// there are no native menus here: creating one gives no handle, and the other window and menu
// functions return the plain "nothing happened" value.
namespace Borland.Vcl
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// What InsertMenuItem / GetMenuItemInfo / SetMenuItemInfo read or write about one item.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct tagMENUITEMINFO
	{
		public uint cbSize;
		public uint fMask;
		public uint fType;
		public uint fState;
		public uint wID;
		public IntPtr hSubMenu;
		public IntPtr hbmpChecked;
		public IntPtr hbmpUnchecked;
		public IntPtr dwItemData;
		public IntPtr dwTypeData;
		public uint cch;
		public IntPtr hbmpItem;
	}
}

namespace Borland.Vcl.Units
{
	using System;
	using System.Text;
	using Borland.Delphi;

	public sealed partial class Windows
	{
		public static IntPtr CreateMenu() => IntPtr.Zero;

		public static IntPtr CreatePopupMenu() => IntPtr.Zero;

		public static bool DestroyMenu(IntPtr hMenu) => false;

		public static bool DrawMenuBar(IntPtr hWnd) => false;

		public static int GetMenuItemCount(IntPtr hMenu) => 0;

		/// <summary>
		/// uint.MaxValue (0xFFFFFFFF) is the "no such item" answer.
		/// </summary>
		public static uint GetMenuItemID(IntPtr hMenu, int nPos) => uint.MaxValue;

		/// <summary>
		/// uint.MaxValue (0xFFFFFFFF) is the "no such item" answer.
		/// </summary>
		public static uint GetMenuState(IntPtr hMenu, uint uId, uint uFlags) => uint.MaxValue;

		public static int GetMenuString(IntPtr hMenu, uint uIDItem, StringBuilder lpString, int nMaxCount, uint uFlag) => 0;

		public static IntPtr GetSubMenu(IntPtr hMenu, int nPos) => IntPtr.Zero;

		public static LongBool GetMenuItemInfo(IntPtr hMenu, uint uItem, LongBool fByPosition, ref tagMENUITEMINFO lpmii) => (LongBool)0;

		public static LongBool SetMenuItemInfo(IntPtr hMenu, uint uItem, LongBool fByPosition, ref tagMENUITEMINFO lpmii) => (LongBool)0;

		public static LongBool InsertMenuItem(IntPtr hMenu, uint uItem, LongBool fByPosition, ref tagMENUITEMINFO lpmii) => (LongBool)0;

		public static bool InsertMenu(IntPtr hMenu, uint uPosition, uint uFlags, IntPtr uIDNewItem, string lpNewItem) => false;

		public static bool RemoveMenu(IntPtr hMenu, uint uPosition, uint uFlags) => false;

		/// <summary>
		/// uint.MaxValue (0xFFFFFFFF) is the "no such item" answer.
		/// </summary>
		public static uint CheckMenuItem(IntPtr hMenu, uint uIDCheckItem, uint uCheck) => uint.MaxValue;

		public static bool EnableMenuItem(IntPtr hMenu, uint uIDEnableItem, uint uEnable) => false;

		public static bool TrackPopupMenu(IntPtr hMenu, uint uFlags, int x, int y, int nReserved, IntPtr hWnd, IntPtr prcRect) => false;

		public static IntPtr LoadBitmap(IntPtr hInstance, int lpBitmapName) => IntPtr.Zero;

		public static int DrawText(IntPtr hDC, string lpString, int nCount, ref TRect lpRect, uint uFormat) => 0;

		/// <summary>
		/// With no keyboard layout there is no scan code, so 0.
		/// </summary>
		public static uint MapVirtualKey(uint uCode, uint uMapType) => 0;

		public static int GetKeyNameText(int lParam, StringBuilder lpString, int nSize) => 0;
	}
}
