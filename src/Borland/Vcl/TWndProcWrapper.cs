using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	using Windows = Borland.Vcl.Units.Windows;

	/// <summary>
	/// Holds a raw window procedure address so it can be used as a TFNWndProc
	/// (Controls.IntPtrToWndProc): WndProc passes every message on to that procedure.
	/// </summary>
	[TUnitName("Borland.Vcl.Controls")]
	public class TWndProcWrapper
	{
		internal IntPtr FWndProc;

		public TWndProcWrapper(IntPtr AWndProc)
		{
			FWndProc = AWndProc;
		}

		[return: THandle]
		public IntPtr WndProc([THandle] IntPtr hWnd, uint Msg, [THandle] IntPtr wParam, [THandle] IntPtr lParam)
		{
			return Windows.CallWindowProc(FWndProc, hWnd, Msg, wParam, lParam);
		}
	}
}
