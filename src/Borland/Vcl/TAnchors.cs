using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// A side of the parent that a control keeps its distance to.
	/// </summary>
	public enum TAnchorKind : byte
	{
		akLeft,
		akTop,
		akRight,
		akBottom
	}

	/// <summary>
	/// Set of TAnchorKind, one bit per side; the default akLeft | akTop keeps the position when the parent grows.
	/// </summary>
	[Serializable]
	[Flags]
	[TSetElementType(typeof(TAnchorKind))]
	public enum TAnchors : byte
	{
		akLeft = 0x1,
		akTop = 0x2,
		akRight = 0x4,
		akBottom = 0x8
	}
}
