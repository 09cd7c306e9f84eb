using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// Numeric help topic id; 0 means none.
	/// </summary>
	public enum THelpContext : int
	{
		MinValue = -int.MaxValue,
		MaxValue = int.MaxValue
	}
}
