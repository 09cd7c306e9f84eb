using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// Result of a modal form; 0 keeps the form showing, any other value closes it.
	/// </summary>
	public enum TModalResult : int
	{
		MinValue = int.MinValue,
		MaxValue = int.MaxValue
	}
}
