using System;

namespace Borland.Vcl
{
	/// <summary>
	/// Application.OnIdle: Done left true lets the application wait for the next message.
	/// </summary>
	public delegate void TIdleEvent(object Sender, ref bool Done);
}
