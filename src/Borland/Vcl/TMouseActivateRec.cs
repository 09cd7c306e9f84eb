using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// What CM_MOUSEACTIVATE carries: the click position relative to the control, the hit-test
	/// code, the button and shift state, and the top-level window being activated.
	/// </summary>
	public struct TMouseActivateRec
	{
		public TPoint MousePos;
		public int HitTest;
		public TMouseButton Button;
		public TShiftState ShiftState;
		public IntPtr TopLevel;
	}
}
