using System;

namespace Borland.Vcl
{
	/// <summary>
	/// Lets the application supply another window handle (main form or active form).
	/// </summary>
	public delegate void TGetHandleEvent(ref IntPtr Handle);
}
