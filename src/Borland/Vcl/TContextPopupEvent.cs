using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// Called before the context menu shows; MousePos is in client coordinates, (-1, -1) for the keyboard.
	/// </summary>
	public delegate void TContextPopupEvent(object Sender, TPoint MousePos, ref bool Handled);
}
