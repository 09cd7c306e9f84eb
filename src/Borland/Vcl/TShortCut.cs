using System;

namespace Borland.Vcl
{
	/// <summary>
	/// A menu shortcut packed into 16 bits: the key code in the low byte, and Shift (8192), Ctrl
	/// (16384) and Alt (32768) in the top three bits. 0 means no shortcut.
	/// </summary>
	public enum TShortCut : ushort
	{
	}
}
