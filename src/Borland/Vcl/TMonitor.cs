using System;
using Borland.Delphi;
using Borland.Vcl.Units;

namespace Borland.Vcl
{
	/// <summary>
	/// One display monitor, as enumerated by TScreen. Every figure is read from the monitor's
	/// information each time it is asked for.
	/// </summary>
	[TUnitName("Borland.Vcl.Forms")]
	public class TMonitor
	{
		internal IntPtr FHandle;
		internal int FMonitorNum;

		/// <summary>
		/// The monitor's rectangle, work area and primary flag; all zero when the host knows no
		/// such monitor.
		/// </summary>
		internal tagMONITORINFO GetInfo()
		{
			tagMONITORINFO MonInfo = default(tagMONITORINFO);
			MonInfo.cbSize = (uint)System.Runtime.InteropServices.Marshal.SizeOf(typeof(tagMONITORINFO));
			MultiMon.GetMonitorInfo(FHandle, ref MonInfo);
			return MonInfo;
		}

		public IntPtr Handle
		{
			get { return FHandle; }
		}

		public int MonitorNum
		{
			get { return FMonitorNum; }
		}

		public int Left
		{
			get { return BoundsRect.Left; }
		}

		public int Top
		{
			get { return BoundsRect.Top; }
		}

		public int Width
		{
			get { TRect R = BoundsRect; return R.Right - R.Left; }
		}

		public int Height
		{
			get { TRect R = BoundsRect; return R.Bottom - R.Top; }
		}

		public TRect BoundsRect
		{
			get { return GetInfo().rcMonitor; }
		}

		public TRect WorkareaRect
		{
			get { return GetInfo().rcWork; }
		}

		public bool Primary
		{
			get { return (GetInfo().dwFlags & MultiMon.MONITORINFOF_PRIMARY) != 0; }
		}

		public void Free() => TObjectHelper.Free(this);
	}
}
