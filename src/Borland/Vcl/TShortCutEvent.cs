using System;

namespace Borland.Vcl
{
	/// <summary>
	/// OnShortCut of a form or the application: Handled claims the key.
	/// </summary>
	public delegate void TShortCutEvent(ref TWMKey Msg, ref bool Handled);
}
