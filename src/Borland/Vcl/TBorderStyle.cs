using System;

namespace Borland.Vcl
{
	/// <summary>
	/// The frame of a control: the first two values of TFormBorderStyle, with the same ordinals.
	/// </summary>
	public enum TBorderStyle
	{
		bsNone,
		bsSingle
	}
}
