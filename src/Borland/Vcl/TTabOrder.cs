using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// Position of a windowed control in its parent's tab order; -1 means not in the list.
	/// </summary>
	public enum TTabOrder : short
	{
		MinValue = -1,
		MaxValue = 32767
	}
}
