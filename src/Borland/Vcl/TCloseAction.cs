using System;

namespace Borland.Vcl
{
	/// <summary>
	/// What happens to a form when it closes: nothing, hidden, freed or minimized.
	/// </summary>
	public enum TCloseAction
	{
		caNone,
		caHide,
		caFree,
		caMinimize
	}
}
