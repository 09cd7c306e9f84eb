using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// Width in pixels of a bevel, at least 1.
	/// </summary>
	public enum TBevelWidth : int
	{
		MinValue = 1,
		MaxValue = int.MaxValue
	}
}
