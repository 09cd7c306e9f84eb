using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// Mouse move handler; X and Y are client coordinates.
	/// </summary>
	public delegate void TMouseMoveEvent(object Sender, TShiftState Shift, int X, int Y);
}
