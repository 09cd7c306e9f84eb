using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// Width in pixels of the border inside a windowed control's edge.
	/// </summary>
	public enum TBorderWidth : int
	{
		MinValue = 0,
		MaxValue = int.MaxValue
	}
}
