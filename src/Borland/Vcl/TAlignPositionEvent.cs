using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// Places an alCustom child: the handler sets the new bounds and may shrink AlignRect.
	/// </summary>
	public delegate void TAlignPositionEvent(TWinControl Sender, TControl Control, ref int NewLeft, ref int NewTop, ref int NewWidth, ref int NewHeight, ref TRect AlignRect, TAlignInfo AlignInfo);
}
