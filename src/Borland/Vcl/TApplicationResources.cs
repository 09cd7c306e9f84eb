using System;

namespace Borland.Vcl
{
	/// <summary>
	/// The window handles of the application: the application window (Application.Handle) and
	/// the window that receives the popup control messages (Application.PopupControlWnd).
	/// Zero means no such window.
	/// </summary>
	public class TApplicationResources
	{
		internal IntPtr FHandle;
		internal IntPtr FPopupControlWnd;

		/// <summary>
		/// Drops both handles; the windows themselves belong to whoever created them.
		/// </summary>
		public void Free()
		{
			FHandle = IntPtr.Zero;
			FPopupControlWnd = IntPtr.Zero;
		}
	}
}
