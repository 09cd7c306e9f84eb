using System;

namespace Borland.Vcl
{
	/// <summary>
	/// Which of the two scroll bars of a scrolling control.
	/// </summary>
	public enum TScrollBarKind
	{
		sbHorizontal,
		sbVertical
	}
}
