using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// Set of ControlState, one bit per element ordinal; 0 is the empty set.
	/// </summary>
	[Serializable]
	[Flags]
	[TSetElementType(typeof(ControlState))]
	public enum TControlState : ushort
	{
		csLButtonDown = 0x1,
		csClicked = 0x2,
		csPalette = 0x4,
		csReadingState = 0x8,
		csAlignmentNeeded = 0x10,
		csFocusing = 0x20,
		csCreating = 0x40,
		csPaintCopy = 0x80,
		csCustomPaint = 0x100,
		csDestroyingHandle = 0x200,
		csDocking = 0x400,
		csDesignerHide = 0x800,
		csPanning = 0x1000,
		csRecreating = 0x2000,
		csAligning = 0x4000
	}
}
