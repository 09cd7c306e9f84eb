using System;
using System.Runtime.InteropServices;

namespace Borland.Vcl
{
	/// <summary>
	/// What a destroyed popup form was, sent to its owner window with CM_POPUPHWNDDESTROY: the
	/// ID the application gave the popup, the popup's window, and whether it was shown as a popup.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct TPopupFormInfo
	{
		public int PopupID;
		public IntPtr PopupWnd;
		public bool IsPopup;
	}
}
