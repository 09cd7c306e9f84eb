using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// An edge of a control that gets a bevel.
	/// </summary>
	public enum TBevelEdge : byte
	{
		beLeft,
		beTop,
		beRight,
		beBottom
	}

	/// <summary>
	/// Set of TBevelEdge, one bit per edge.
	/// </summary>
	[Serializable]
	[Flags]
	[TSetElementType(typeof(TBevelEdge))]
	public enum TBevelEdges : byte
	{
		beLeft = 0x1,
		beTop = 0x2,
		beRight = 0x4,
		beBottom = 0x8
	}
}
