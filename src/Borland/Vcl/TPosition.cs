using System;

namespace Borland.Vcl
{
	/// <summary>
	/// Where a form is placed when it is shown, and whether its designed size is kept.
	/// </summary>
	public enum TPosition
	{
		poDesigned,
		poDefault,
		poDefaultPosOnly,
		poDefaultSizeOnly,
		poScreenCenter,
		poDesktopCenter,
		poMainFormCenter,
		poOwnerFormCenter
	}
}
