using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// Whether dragging the control drags it as data (dkDrag) or docks it (dkDock).
	/// </summary>
	public enum TDragKind : byte
	{
		dkDrag,
		dkDock
	}
}
