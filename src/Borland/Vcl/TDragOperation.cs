using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// The kind of drag in progress (ActiveDrag): none, a plain drag or a dock drag.
	/// </summary>
	public enum TDragOperation : byte
	{
		dopNone,
		dopDrag,
		dopDock
	}
}
