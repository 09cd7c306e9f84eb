using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// Input method editor state a windowed control asks for when it gets the focus; imDontCare leaves it as it is.
	/// </summary>
	public enum TImeMode : byte
	{
		imDisable,
		imClose,
		imOpen,
		imDontCare,
		imSAlpha,
		imAlpha,
		imHira,
		imSKata,
		imKata,
		imChinese,
		imSHanguel,
		imHanguel
	}
}
