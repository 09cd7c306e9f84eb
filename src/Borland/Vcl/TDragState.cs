using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// Where a drag stands relative to the control asked by DragOver.
	/// </summary>
	public enum TDragState : byte
	{
		dsDragEnter,
		dsDragLeave,
		dsDragMove
	}
}
