using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// Hint handler of an action: it may change the hint text, and sets CanShow to false to keep
	/// the hint from showing.
	/// </summary>
	public delegate void THintEvent(ref string HintStr, ref bool CanShow);
}
