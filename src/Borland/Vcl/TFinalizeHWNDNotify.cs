using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// Called with the window handle when a THwndWrapper lets its window go.
	/// </summary>
	public delegate void TFinalizeHWNDNotify(IntPtr Handle);
}
