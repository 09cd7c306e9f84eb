namespace Borland.Vcl
{
	using System;
	using System.Threading;
	using Borland.Vcl.Units;

	/// <summary>
	/// The image behind one or more TBitmaps: the active handle (a DDB, or the DIB section
	/// itself), the DIB section and its description, the palette, the mask, and the encoded bytes
	/// the image was read from. Bitmaps share it by reference count (Reference and Release under
	/// Graphics.BitmapImageLock); the last Release deletes every handle.
	/// </summary>
	[Borland.Delphi.TUnitName("Borland.Vcl.Graphics")]
	public class TBitmapImage
	{
		internal int FRefCount;
		internal IntPtr FHandle;
		internal IntPtr FMaskHandle;
		internal IntPtr FPalette;
		internal IntPtr FDIBHandle;
		internal tagDIBSECTION FDIB;
		internal TMemoryStream FSaveStream;
		internal bool FHalftone;
		internal System.Drawing.Imaging.ImageFormat FImageFormat;

		public TBitmapImage()
		{
			FDIB.__Initialize__();
		}

		public void Reference()
		{
			Monitor.Enter(Graphics.BitmapImageLock);
			try
			{
				FRefCount++;
			}
			finally
			{
				Monitor.Exit(Graphics.BitmapImageLock);
			}
		}

		public void Release()
		{
			Monitor.Enter(Graphics.BitmapImageLock);
			try
			{
				FRefCount--;
				if (FRefCount == 0)
					FreeHandle();
			}
			finally
			{
				Monitor.Exit(Graphics.BitmapImageLock);
			}
		}

		/// <summary>
		/// Deletes the handles, deselecting each from any bitmap canvas first. The DIB section is
		/// deleted separately only when it is not the active handle.
		/// </summary>
		internal void FreeHandle()
		{
			if (FHandle != IntPtr.Zero && FHandle != FDIBHandle)
			{
				Graphics.DeselectBitmap(FHandle);
				Windows.DeleteObject(FHandle);
			}
			if (FMaskHandle != IntPtr.Zero)
			{
				Graphics.DeselectBitmap(FMaskHandle);
				Windows.DeleteObject(FMaskHandle);
			}
			if (FDIBHandle != IntPtr.Zero)
			{
				Graphics.DeselectBitmap(FDIBHandle);
				Windows.DeleteObject(FDIBHandle);
			}
			Graphics.InternalDeletePalette(FPalette);
			FHandle = IntPtr.Zero;
			FMaskHandle = IntPtr.Zero;
			FDIBHandle = IntPtr.Zero;
			FPalette = IntPtr.Zero;
			if (FSaveStream != null)
			{
				FSaveStream.Free();
				FSaveStream = null;
			}
		}

		public override int GetHashCode()
		{
			return FHandle.GetHashCode() ^ (FDIBHandle.GetHashCode() << 1) ^ (FPalette.GetHashCode() << 2) ^ (FDIB.dsBm.bmWidth << 3) ^ (FDIB.dsBm.bmHeight << 4);
		}
	}
}
