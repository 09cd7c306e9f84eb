using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// Style of the bevel drawn in the non-client area; bkNone draws none.
	/// </summary>
	public enum TBevelKind : byte
	{
		bkNone,
		bkTile,
		bkSoft,
		bkFlat
	}
}
