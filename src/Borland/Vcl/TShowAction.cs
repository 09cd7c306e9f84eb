using System;

namespace Borland.Vcl
{
	/// <summary>
	/// What ShowWindow-style requests do to the application window.
	/// </summary>
	public enum TShowAction
	{
		saIgnore,
		saRestore,
		saMinimize,
		saMaximize
	}
}
