using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// Mouse wheel handler; MousePos is in screen coordinates, setting Handled stops the default handling.
	/// </summary>
	public delegate void TMouseWheelEvent(object Sender, TShiftState Shift, int WheelDelta, TPoint MousePos, ref bool Handled);
}
