using System;
using Borland.Vcl;

namespace Borland.Vcl.Units
{
	/// <summary>
	/// Lets an object's message method stand as a window procedure: each call is packed into a
	/// TMessage, handed to the method, and the message's Result goes back to the caller.
	/// </summary>
	internal class WndProcHandler
	{
		private readonly TWndMethod FMethod;

		public WndProcHandler(TWndMethod Method)
		{
			FMethod = Method;
		}

		public IntPtr WndProc(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam)
		{
			TMessage Message = new TMessage(Msg, wParam, lParam);
			FMethod(ref Message);
			return Message.Result;
		}
	}
}
