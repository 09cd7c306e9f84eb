using System;

namespace Borland.Vcl
{
	/// <summary>
	/// The monitor a form appears on when its position does not name one.
	/// </summary>
	public enum TDefaultMonitor
	{
		dmDesktop,
		dmPrimary,
		dmMainForm,
		dmActiveForm
	}
}
