using System;

namespace Borland.Vcl
{
	/// <summary>
	/// A popup form of another window recorded by a form: the popup's ID and the window that
	/// owns it, so the owner can be told when the form's handle is recreated.
	/// </summary>
	public struct TPopupWnd
	{
		public int ID;
		public IntPtr ControlWnd;
	}
}
