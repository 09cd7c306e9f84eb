using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	using Windows = Borland.Vcl.Units.Windows;

	/// <summary>
	/// State of the walk over the thread's windows (top of the Z order first) that decides
	/// whether a window lies above a dock target under the mouse: ClientWnd is the dragged
	/// client's own window, TargetWnd the target's top-level window. When the walk meets a
	/// visible window other than ClientWnd that holds MousePos before it reaches TargetWnd, that
	/// window becomes CurrentWnd and Found is set.
	/// </summary>
	[TUnitName("Borland.Vcl.Controls")]
	public class TTargetWindowSearch
	{
		public IntPtr ClientWnd;
		public IntPtr TargetWnd;
		public IntPtr CurrentWnd;
		public TPoint MousePos;
		public bool Found;

		/// <summary>
		/// EnumThreadWindows callback: returns false (stop) at TargetWnd or at the first covering
		/// window, true to go on.
		/// </summary>
		public LongBool IsBeforeTargetWindow(IntPtr Window, IntPtr Data)
		{
			if (Window == TargetWnd) return (LongBool)0;
			if (Window != ClientWnd && (int)Windows.IsWindowVisible(Window) != 0)
			{
				TRect R;
				Windows.GetWindowRect(Window, out R);
				if (Borland.Vcl.Units.Types.PtInRect(R, MousePos))
				{
					CurrentWnd = Window;
					Found = true;
					return (LongBool)0;
				}
			}
			return (LongBool)(-1);
		}
	}
}
