using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// Mouse wheel up or down handler, called when OnMouseWheel did not handle the wheel.
	/// </summary>
	public delegate void TMouseWheelUpDownEvent(object Sender, TShiftState Shift, TPoint MousePos, ref bool Handled);
}
