using System;
using System.Runtime.InteropServices;

namespace Borland.Vcl.Units
{
	/// <summary>
	/// Owns a module handle from LoadLibrary and frees the module when the wrapper is released or
	/// collected. A zero handle (the load failed) counts as invalid and is never freed.
	/// </summary>
	public class TSafeModuleHandle : SafeHandle
	{
		public TSafeModuleHandle(IntPtr AHandle) : base(IntPtr.Zero, true)
		{
			SetHandle(AHandle);
		}

		public override bool IsInvalid => handle == IntPtr.Zero;

		protected override bool ReleaseHandle()
		{
			return (int)Windows.FreeLibrary(handle) != 0;
		}
	}
}
