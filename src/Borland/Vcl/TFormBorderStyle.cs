using System;

namespace Borland.Vcl
{
	/// <summary>
	/// The frame of a form: none, fixed, sizeable, dialog or tool window.
	/// </summary>
	public enum TFormBorderStyle
	{
		bsNone,
		bsSingle,
		bsSizeable,
		bsDialog,
		bsToolWindow,
		bsSizeToolWin
	}
}
