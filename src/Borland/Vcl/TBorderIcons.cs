using System;

namespace Borland.Vcl
{
	/// <summary>
	/// Set of the title-bar icons a form shows (Delphi set of TBorderIcon as a bit mask).
	/// </summary>
	[Flags]
	public enum TBorderIcons
	{
		None = 0,
		biSystemMenu = 1 << 0,
		biMinimize = 1 << 1,
		biMaximize = 1 << 2,
		biHelp = 1 << 3
	}
}
