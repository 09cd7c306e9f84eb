// Stand-in for the Windows host's multi-monitor API (the unit Borland.Vcl.Units.MultiMon), which
// this machine does not have. Only the functions and records the code calls are written. No job
// of the program opens a window, so the screen functions return the plain "nothing happened"
// value: no monitor handle, no metrics, no monitors enumerated.
namespace Borland.Vcl
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// Size, full rectangle and work area of one display monitor, and whether it is the primary
	/// one (dwFlags bit 1).
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct tagMONITORINFO
	{
		public uint cbSize;
		public TRect rcMonitor;
		public TRect rcWork;
		public uint dwFlags;
	}

	/// <summary>
	/// Called once per monitor by EnumDisplayMonitors; returning false stops the enumeration.
	/// </summary>
	public delegate bool MONITORENUMPROC(System.IntPtr hm, System.IntPtr dc, ref TRect r, System.IntPtr Data);
}

namespace Borland.Vcl.Units
{
	using System;
	using Borland.Delphi;

	public sealed class MultiMon
	{
		public const uint MONITORINFOF_PRIMARY = 1;

		public static int GetSystemMetrics(int nIndex)
		{
			return Windows.GetSystemMetrics(nIndex);
		}

		public static IntPtr MonitorFromWindow(IntPtr hWnd, uint dwFlags)
		{
			return IntPtr.Zero;
		}

		public static IntPtr MonitorFromPoint(TPoint ptScreenCoords, uint dwFlags)
		{
			return IntPtr.Zero;
		}

		public static IntPtr MonitorFromRect(TRect lprcScreenCoords, uint dwFlags)
		{
			return IntPtr.Zero;
		}

		public static LongBool GetMonitorInfo(IntPtr hMonitor, ref tagMONITORINFO lpMonitorInfo)
		{
			return (LongBool)0;
		}

		public static LongBool EnumDisplayMonitors(IntPtr hdc, IntPtr lprcClip, MONITORENUMPROC lpfnEnum, IntPtr dwData)
		{
			return (LongBool)0;
		}
	}
}
