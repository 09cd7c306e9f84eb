using System;

namespace Borland.Vcl
{
	/// <summary>
	/// User32's SetLayeredWindowAttributes, bound at start-up when the system has it: the
	/// window, its transparent colour key, its alpha value and which of the two to use.
	/// </summary>
	public delegate bool TSetLayeredWindowAttributes(IntPtr Hwnd, uint crKey, byte bAlpha, uint dwFlags);
}
