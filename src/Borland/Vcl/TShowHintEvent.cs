using System;

namespace Borland.Vcl
{
	/// <summary>
	/// Application.OnShowHint: may change the hint text and its settings, or veto the hint.
	/// </summary>
	public delegate void TShowHintEvent(ref string HintStr, ref bool CanShow, ref THintInfo HintInfo);
}
