using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// Set of OwnerDrawState: the states an owner-drawn item is painted in.
	/// </summary>
	[Serializable]
	[Flags]
	[TSetElementType(typeof(OwnerDrawState))]
	public enum TOwnerDrawState : ushort
	{
		odNone = 0,
		odSelected = 1 << 0,
		odGrayed = 1 << 1,
		odDisabled = 1 << 2,
		odChecked = 1 << 3,
		odFocused = 1 << 4,
		odDefault = 1 << 5,
		odHotLight = 1 << 6,
		odInactive = 1 << 7,
		odNoAccel = 1 << 8,
		odNoFocusRect = 1 << 9,
		odReserved1 = 1 << 10,
		odReserved2 = 1 << 11,
		odComboBoxEdit = 1 << 12
	}
}
