using System;

namespace Borland.Vcl
{
	/// <summary>
	/// Application.OnException: gets the sender and the exception that nobody handled.
	/// </summary>
	public delegate void TExceptionEvent(object Sender, Exception E);
}
