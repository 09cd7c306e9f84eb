using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// Asked while a control is dragged over the dock site; Accept says whether it may dock.
	/// </summary>
	public delegate void TDockOverEvent(object Sender, TDragDockObject Source, int X, int Y, TDragState State, ref bool Accept);
}
