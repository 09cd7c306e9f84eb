using System;

namespace Borland.Vcl
{
	/// <summary>
	/// OnHelp of a form or the application: returns true when it handled the request, and may
	/// clear CallHelp so that the help system is not called.
	/// </summary>
	public delegate bool THelpEvent(ushort Command, object Data, ref bool CallHelp);
}
