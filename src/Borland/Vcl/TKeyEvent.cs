using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// Key down/up handler; Key is the virtual key code and may be changed or cleared to 0 to eat the key.
	/// </summary>
	public delegate void TKeyEvent(object Sender, ref ushort Key, TShiftState Shift);
}
