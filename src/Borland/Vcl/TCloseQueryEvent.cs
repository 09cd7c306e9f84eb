using System;

namespace Borland.Vcl
{
	/// <summary>
	/// Asks whether a form may close; the handler clears CanClose to keep it open.
	/// </summary>
	public delegate void TCloseQueryEvent(object Sender, ref bool CanClose);
}
