using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// dmAutomatic starts a drag when the left button goes down on the control; dmManual leaves it to BeginDrag.
	/// </summary>
	public enum TDragMode : byte
	{
		dmManual,
		dmAutomatic
	}
}
