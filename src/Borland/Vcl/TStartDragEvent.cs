using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// Called when a drag starts; the handler may supply its own drag object.
	/// </summary>
	public delegate void TStartDragEvent(object Sender, ref TDragObject DragObject);
}
