using System;

namespace Borland.Vcl
{
	/// <summary>
	/// Raised when a form closes; the handler may change what happens to the form.
	/// </summary>
	public delegate void TCloseEvent(object Sender, ref TCloseAction Action);
}
