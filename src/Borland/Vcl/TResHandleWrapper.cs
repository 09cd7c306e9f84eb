namespace Borland.Vcl
{
	using System;
	using Borland.Vcl.Units;

	/// <summary>
	/// Owns one GDI object handle (the shared 16-colour system palette) and deletes it when the
	/// wrapper is disposed or collected.
	/// </summary>
	[Borland.Delphi.TUnitName("Borland.Vcl.Graphics")]
	public class TResHandleWrapper : IDisposable
	{
		internal IntPtr FHandle;

		public IntPtr Handle
		{
			get { return FHandle; }
			set { FHandle = value; }
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool Disposing)
		{
			if (FHandle != IntPtr.Zero)
			{
				Windows.DeleteObject(FHandle);
				FHandle = IntPtr.Zero;
			}
		}

		~TResHandleWrapper()
		{
			Dispose(false);
		}
	}
}
