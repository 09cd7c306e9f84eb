using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// Called when Source is dropped on the control at X, Y.
	/// </summary>
	public delegate void TDragDropEvent(object Sender, object Source, int X, int Y);
}
