using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// Asked for a dock site's influence rectangle and whether DockClient may dock there.
	/// </summary>
	public delegate void TGetSiteInfoEvent(object Sender, TControl DockClient, ref TRect InfluenceRect, TPoint MousePos, ref bool CanDock);
}
