using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// What a CM_DRAG message carries: the screen position, the drag object, the target found so
	/// far and whether the drag is a dock drag.
	/// </summary>
	[TUnitName("Borland.Vcl.Controls")]
	public class TDragRec
	{
		public TPoint Pos;
		public TDragObject Source;
		public object Target;
		public bool Docking;
	}
}
