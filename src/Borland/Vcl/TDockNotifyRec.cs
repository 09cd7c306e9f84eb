using System;
using System.Runtime.InteropServices;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// What CM_DOCKNOTIFICATION tells a dock host about a docked client: the message the client
	/// got and its parameters.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct TDockNotifyRec
	{
		public uint ClientMsg;
		public IntPtr MsgWParam;
		public IntPtr MsgLParam;
	}
}
