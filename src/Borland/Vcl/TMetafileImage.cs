namespace Borland.Vcl
{
	using System;
	using System.Threading;
	using Borland.Vcl.Units;

	/// <summary>
	/// The picture behind one or more TMetafiles: the enhanced-metafile handle, its size in
	/// hundredths of a millimetre (or in units per inch when FInch is set), the pixel size kept
	/// while there is no handle, and the palette built from it. Metafiles share it by reference
	/// count; the last Release deletes the handle and the palette.
	/// </summary>
	[Borland.Delphi.TUnitName("Borland.Vcl.Graphics")]
	public class TMetafileImage
	{
		internal int FRefCount;
		internal IntPtr FHandle;
		internal int FWidth;
		internal int FHeight;
		internal IntPtr FPalette;
		internal ushort FInch;
		internal int FTempWidth;
		internal int FTempHeight;

		public TMetafileImage()
		{
		}

		public void Reference()
		{
			Interlocked.Increment(ref FRefCount);
		}

		public void Release()
		{
			if (Interlocked.Decrement(ref FRefCount) == 0)
			{
				if (FHandle != IntPtr.Zero)
					Windows.DeleteEnhMetaFile(FHandle);
				Graphics.InternalDeletePalette(FPalette);
				FHandle = IntPtr.Zero;
				FPalette = IntPtr.Zero;
			}
		}
	}
}
