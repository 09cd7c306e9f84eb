using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// Answer to WM_MOUSEACTIVATE: whether a click activates the window and whether the click is passed on.
	/// </summary>
	public enum TMouseActivate : byte
	{
		maDefault,
		maActivate,
		maActivateAndEat,
		maNoActivate,
		maNoActivateAndEat
	}
}
