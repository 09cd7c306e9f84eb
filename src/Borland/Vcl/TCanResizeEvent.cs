using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// Asked before a resize; the handler may change the new size or veto it with Resize = false.
	/// </summary>
	public delegate void TCanResizeEvent(object Sender, ref int NewWidth, ref int NewHeight, ref bool Resize);
}
