using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// Mouse button down/up handler; X and Y are client coordinates.
	/// </summary>
	public delegate void TMouseEvent(object Sender, TMouseButton Button, TShiftState Shift, int X, int Y);
}
