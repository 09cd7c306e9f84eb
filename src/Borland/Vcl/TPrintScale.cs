using System;

namespace Borland.Vcl
{
	/// <summary>
	/// How a printed form is scaled to the page.
	/// </summary>
	public enum TPrintScale
	{
		poNone,
		poProportional,
		poPrintToFit
	}
}
