using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// Called for each zone of a dock tree by TDockTree.ForEachAt.
	/// </summary>
	public delegate void TForEachZoneProc(TDockZone Zone);
}
