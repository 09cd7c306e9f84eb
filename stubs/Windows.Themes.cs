// Stand-in for the Windows host: the window and painting functions of the Win32 API unit
// Borland.Vcl.Units.Windows that the theme services call when they paint a control's border, and
// the spooler's abort callback type the printer unit hands out. There are no windows here: the
// window and GDI functions return the plain "nothing happened" value (0, a zero handle, false, an
// empty rectangle); InflateRect, plain arithmetic, computes its result.
namespace Borland.Vcl
{
	using System;
	using Borland.Delphi;

	/// <summary>
	/// Called by the spooler while a print job runs; returning false (0) aborts the job.
	/// </summary>
	public delegate LongBool TFNAbortProc(IntPtr Prn, int Error);
}

namespace Borland.Vcl.Units
{
	using System;
	using Borland.Delphi;

	public sealed partial class Windows
	{
		#region Window and painting functions of the theme services

		/// <summary>
		/// No window exists, so no style or other window value is set: 0.
		/// </summary>
		public static int GetWindowLong(IntPtr hWnd, int nIndex)
		{
			return 0;
		}

		/// <summary>
		/// No window exists: an empty rectangle, and false.
		/// </summary>
		public static LongBool GetWindowRect(IntPtr hWnd, out TRect lpRect)
		{
			lpRect = default(TRect);
			SetLastError(ERROR_INVALID_HANDLE);
			return (LongBool)0;
		}

		/// <summary>
		/// No window exists, so there is no device context to give: 0.
		/// </summary>
		public static IntPtr GetWindowDC(IntPtr hWnd)
		{
			return IntPtr.Zero;
		}

		/// <summary>
		/// Widens the rectangle by dx on the left and right and by dy at the top and bottom
		/// (negative values shrink it), e.g. (0,0,10,10) by -2,-2 gives (2,2,8,8).
		/// </summary>
		public static LongBool InflateRect(ref TRect lprc, int dx, int dy)
		{
			lprc.Left -= dx;
			lprc.Top -= dy;
			lprc.Right += dx;
			lprc.Bottom += dy;
			return (LongBool)(-1);
		}

		/// <summary>
		/// No system brushes exist here: 0.
		/// </summary>
		public static IntPtr GetSysColorBrush(int nIndex)
		{
			return IntPtr.Zero;
		}

		/// <summary>
		/// No device context exists, so no clipping region changes: ERROR (0).
		/// </summary>
		public static int ExcludeClipRect(IntPtr hdc, int nLeftRect, int nTopRect, int nRightRect, int nBottomRect)
		{
			return 0;
		}

		#endregion
	}
}
