using System;

namespace Borland.Vcl
{
	/// <summary>
	/// What the MonitorFrom methods of TScreen return when no monitor holds the point, rectangle
	/// or window: the nearest monitor, none, or the primary one.
	/// </summary>
	public enum TMonitorDefaultTo
	{
		mdNearest,
		mdNull,
		mdPrimary
	}
}
