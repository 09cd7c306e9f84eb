using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// Lets the handler tighten the size limits used for a resize; 0 means no limit.
	/// </summary>
	public delegate void TConstrainedResizeEvent(object Sender, ref int MinWidth, ref int MinHeight, ref int MaxWidth, ref int MaxHeight);
}
