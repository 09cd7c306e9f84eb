namespace Borland.Vcl
{
	using System;
	using Borland.Delphi;
	using Borland.Vcl.Units;

	/// <summary>
	/// The canvas of a TBitmap: a memory device context with the bitmap (and its palette)
	/// selected into it, made on first drawing and listed in Graphics.BitmapCanvasList so that
	/// Graphics.DeselectBitmap and FreeMemoryContexts can take the bitmap out again.
	/// </summary>
	[TUnitName("Borland.Vcl.Graphics")]
	public class TBitmapCanvas : TCanvas
	{
		internal TBitmap FBitmap;
		internal IntPtr FOldBitmap;
		internal IntPtr FOldPalette;

		public TBitmapCanvas(TBitmap ABitmap)
			: base()
		{
			FBitmap = ABitmap;
		}

		public override void Dispose()
		{
			FreeContext();
			base.Dispose();
		}

		/// <summary>
		/// Puts back what the context held before, then deletes the context.
		/// </summary>
		public void FreeContext()
		{
			if (FHandle != IntPtr.Zero)
			{
				Lock();
				try
				{
					if (FOldBitmap != IntPtr.Zero)
						Windows.SelectObject(FHandle, FOldBitmap);
					if (FOldPalette != IntPtr.Zero)
						Windows.SelectPalette(FHandle, FOldPalette, true);
					IntPtr H = FHandle;
					Handle = IntPtr.Zero;
					Windows.DeleteDC(H);
					Graphics.BitmapCanvasList.Remove(this);
				}
				finally
				{
					Unlock();
				}
			}
		}

		protected internal override void CreateHandle()
		{
			if (FBitmap != null)
			{
				Lock();
				try
				{
					FBitmap.HandleNeeded();
					// A bitmap can be selected into one context only.
					Graphics.DeselectBitmap(FBitmap.FImage.FHandle);
					Graphics.DeselectBitmap(FBitmap.FImage.FMaskHandle);
					FBitmap.PaletteNeeded();
					IntPtr H = Windows.CreateCompatibleDC(IntPtr.Zero);
					if (H == IntPtr.Zero)
						Graphics.GDIError();
					if (FBitmap.FImage.FHandle != IntPtr.Zero)
						FOldBitmap = Windows.SelectObject(H, FBitmap.FImage.FHandle);
					else
						FOldBitmap = IntPtr.Zero;
					if (FBitmap.FImage.FPalette != IntPtr.Zero)
					{
						FOldPalette = Windows.SelectPalette(H, FBitmap.FImage.FPalette, true);
						Windows.RealizePalette(H);
					}
					else
						FOldPalette = IntPtr.Zero;
					Handle = H;
					Graphics.BitmapCanvasList.Add(this);
				}
				finally
				{
					Unlock();
				}
			}
		}
	}
}
