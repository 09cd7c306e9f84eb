using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// Set of FormStoredProperty: the bounds parts and the font still to be scaled when a form is loaded at another pixels-per-inch.
	/// </summary>
	[Serializable]
	[Flags]
	[TSetElementType(typeof(FormStoredProperty))]
	public enum TScalingFlags : byte
	{
		sfLeft = 0x1,
		sfTop = 0x2,
		sfWidth = 0x4,
		sfHeight = 0x8,
		sfFont = 0x10,
		sfDesignSize = 0x20
	}
}
