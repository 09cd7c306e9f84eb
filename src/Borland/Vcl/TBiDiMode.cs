using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// Reading order and alignment of a control's text.
	/// </summary>
	public enum TBiDiMode : byte
	{
		bdLeftToRight,
		bdRightToLeft,
		bdRightToLeftNoAlign,
		bdRightToLeftReadingOnly
	}
}
