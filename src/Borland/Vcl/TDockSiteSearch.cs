using System;
using System.Runtime.InteropServices;

namespace Borland.Vcl
{
	/// <summary>
	/// What Controls.FindDockSite carries while it asks each registered dock site in turn: the
	/// control being docked, the mouse position, the site being tried and whether it takes it.
	/// </summary>
	[StructLayout(LayoutKind.Auto)]
	public struct TDockSiteSearch
	{
		public TControl Client;
		public TPoint MousePos;
		public TWinControl Site;
		public bool CanDock;
	}
}
