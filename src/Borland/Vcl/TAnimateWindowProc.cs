using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// Signature of user32 AnimateWindow, bound at start-up when the host has it.
	/// </summary>
	public delegate bool TAnimateWindowProc(IntPtr hWnd, uint dwTime, uint dwFlags);
}
