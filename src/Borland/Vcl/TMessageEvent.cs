using System;

namespace Borland.Vcl
{
	/// <summary>
	/// Application.OnMessage: sees each queued message first; Handled stops its dispatch.
	/// </summary>
	public delegate void TMessageEvent(ref tagMSG Msg, ref bool Handled);
}
