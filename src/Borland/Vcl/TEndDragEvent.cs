using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// Called when a drag ends; Target is null when the drag was cancelled or not accepted.
	/// </summary>
	public delegate void TEndDragEvent(object Sender, object Target, int X, int Y);
}
