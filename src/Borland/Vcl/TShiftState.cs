using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// Set of ShiftState: the shift keys and mouse buttons held during a key or mouse event.
	/// </summary>
	[Serializable]
	[Flags]
	[TSetElementType(typeof(ShiftState))]
	public enum TShiftState : byte
	{
		ssShift = 0x1,
		ssAlt = 0x2,
		ssCtrl = 0x4,
		ssLeft = 0x8,
		ssRight = 0x10,
		ssMiddle = 0x20,
		ssDouble = 0x40
	}
}
