using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// Asked while something is dragged over the control; Accept says whether a drop here is taken.
	/// </summary>
	public delegate void TDragOverEvent(object Sender, object Source, int X, int Y, TDragState State, ref bool Accept);
}
