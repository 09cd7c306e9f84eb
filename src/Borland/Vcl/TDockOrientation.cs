using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// How docked controls in a zone are laid out relative to each other.
	/// </summary>
	public enum TDockOrientation : byte
	{
		doNoOrient,
		doHorizontal,
		doVertical
	}
}
