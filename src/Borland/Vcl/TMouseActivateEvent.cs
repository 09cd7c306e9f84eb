using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// WM_MOUSEACTIVATE handler; MouseActivate is the answer, HitTest the hit-test code of the click.
	/// </summary>
	public delegate void TMouseActivateEvent(object Sender, TMouseButton Button, TShiftState Shift, int X, int Y, int HitTest, ref TMouseActivate MouseActivate);
}
