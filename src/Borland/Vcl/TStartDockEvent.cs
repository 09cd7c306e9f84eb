using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// Called when a dock drag starts; the handler may supply its own dock object.
	/// </summary>
	public delegate void TStartDockEvent(object Sender, ref TDragDockObject DragObject);
}
