using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// A margin or padding in pixels.
	/// </summary>
	public enum TMarginSize : int
	{
		MinValue = 0,
		MaxValue = int.MaxValue
	}
}
