using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// A size limit in pixels; 0 means no limit.
	/// </summary>
	public enum TConstraintSize : int
	{
		MinValue = 0,
		MaxValue = int.MaxValue
	}
}
