using System;

namespace Borland.Vcl
{
	/// <summary>
	/// How a form picks the window it stays above: not at all, the active form, or PopupParent.
	/// </summary>
	public enum TPopupMode
	{
		pmNone,
		pmAuto,
		pmExplicit
	}
}
