using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// Called when a control is docked onto the site.
	/// </summary>
	public delegate void TDockDropEvent(object Sender, TDragDockObject Source, int X, int Y);
}
