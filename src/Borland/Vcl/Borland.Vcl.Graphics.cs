/*
 * Keeps a GDI bitmap's pixels, palette, mask and loaded bytes in a reference-counted TBitmapImage,
 * which Assign lets several TBitmap objects share. Reads use the shared image. Code that writes
 * pixels first goes through Changing or FreeImage, which give this bitmap its own copy. Each
 * replacement of the image goes through NewImage under Graphics.BitmapImageLock. An image can hold
 * a device-dependent handle, a DIB section, or both; DIBNeeded, PaletteNeeded and MaskHandleNeeded
 * create the missing parts on demand. Streams are read and written through System.Drawing, and
 * loaded bytes are kept so they can be written back unchanged until the pixels change.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl.Units;

namespace Borland.Vcl
{
	using Windows = Borland.Vcl.Units.Windows;

	[Borland.Delphi.TUnitName("Borland.Vcl.Graphics")]
	public partial class TBitmap : Borland.Vcl.TGraphic, IDisposable
	{
		/// <summary>
		/// The image this bitmap reads and draws. Other TBitmap objects may hold the same one after
		/// Assign, so code that writes to it calls Changing or FreeImage first, and code that
		/// replaces it goes through NewImage.
		/// </summary>
		internal TBitmapImage FImage;
		
		/// <summary>
		/// Created on first use by GetCanvas. FreeContext releases its device context before a
		/// handle is copied, replaced or deleted.
		/// </summary>
		internal TCanvas FCanvas;
		
		/// <summary>
		/// When true, PaletteNeeded makes no palette. PaletteNeeded also sets it when it finds no
		/// palette to make.
		/// </summary>
		internal bool FIgnorePalette;
		
		/// <summary>
		/// Cleared by Changed, so any pixel change makes MaskHandleNeeded rebuild the mask.
		/// </summary>
		internal bool FMaskBitsValid;
		
		/// <summary>
		/// Cleared by NewImage, so a replaced image gets a new mask. SetMaskHandle and
		/// MaskHandleNeeded set it together with FMaskBitsValid.
		/// </summary>
		internal bool FMaskValid;
		
		/// <summary>
		/// clDefault means automatic mode, in which GetTransparentColor picks the colour from the
		/// pixels.
		/// </summary>
		internal TColor FTransparentColor;
		
		internal TTransparentMode FTransparentMode;
		
		/// <summary>
		/// Lets Dispose run its release steps at most once.
		/// </summary>
		protected internal bool Disposed_;
		
		internal void Changing(object Sender)
		{
			// Runs before pixels are written: canvas OnChanging, GetHandle, GetScanline,
			// ReleaseHandle and ReleasePalette all call it. FreeImage gives this bitmap an
			// unshared image. Dropping FSaveStream makes later writes encode the current pixels
			// rather than the bytes first loaded.
			FreeImage();
			FImage.FDIB.dsBmih.biClrUsed = 0;
			FImage.FDIB.dsBmih.biClrImportant = 0;
			{
				object _obj = FImage.FSaveStream;
				SysUtils.FreeAndNil(ref _obj);
				FImage.FSaveStream = (TMemoryStream)_obj;
			}
		}
		
		internal void CopyImage([THandle] IntPtr AHandle, [THandle] IntPtr APalette, tagDIBSECTION DIB)
		{
			// Builds a new unshared image from the given handle, palette and description and
			// leaves the source handles alone. The canvas context is released before the copy
			// reads the handle.
			DIB.MakeUnique();
			FreeContext();
			IntPtr local1 = IntPtr.Zero;
			IntPtr local2 = IntPtr.Zero;
			try
			{
				// The shared 16-colour system palette is used as it is; any other palette is
				// copied so the new image holds its own.
				if (APalette == Graphics.SystemPalette16.Handle)
				{
					local2 = APalette;
				}
				else
				{
					local2 = Graphics.CopyPalette(APalette);
				}
				local1 = Graphics.CopyBitmap(AHandle, APalette, local2, ref DIB, FCanvas);
				NewImage(local1, local2, DIB, FImage.FImageFormat, null);
			}
			catch (Exception E)
			{
				// Records the unwrapped exception as the current one, deletes the palette and
				// bitmap made so far, then rethrows.
				System.Object iExceptObject = E;
				if (E is RuntimeWrappedException) iExceptObject = ((RuntimeWrappedException)E).WrappedException;
				Borland.Delphi.Units.System.CurrentException = iExceptObject;

				Graphics.InternalDeletePalette(local2);
				if (local1 != IntPtr.Zero)
					Windows.DeleteObject(local1);
				throw ;
			}
		}
		
		internal void FreeContext()
		{
			if (FCanvas != null)
				((TBitmapCanvas)FCanvas).FreeContext();
		}
		
		internal TCanvas GetCanvas()
		{
			// FCanvas is checked again after HandleNeeded, which can reload a dormant image from
			// its saved stream.
			if (FCanvas == null)
			{
				HandleNeeded();
				if (FCanvas == null)
				{
					// The canvas reports edits through Changing before and Changed after. This
					// keeps copy-on-write and the mask flags in step with canvas drawing.
					FCanvas = new TBitmapCanvas(this);
					FCanvas.set_OnChange(Changed);
					FCanvas.set_OnChanging(Changing);
				}
			}
			TCanvas _result = FCanvas;
			return _result;
		}
		
		[return: THandle]
		internal virtual IntPtr GetHandle()
		{
			// The caller may draw on the returned handle, so Changing first unshares the image and
			// drops the saved bytes.
			FreeContext();
			HandleNeeded();
			Changing(this);
			return FImage.FHandle;
		}
		
		internal TBitmapHandleType GetHandleType()
		{
			// A separate FHandle means bmDDB. Otherwise a DIB handle means bmDIB, and with no
			// handles at all biSize decides: 0 gives bmDDB, any other value bmDIB. For example,
			// FHandle zero with FDIBHandle set gives bmDIB.
			TBitmapImage i = FImage;
			if (i.FHandle == IntPtr.Zero || i.FHandle == i.FDIBHandle)
				if (i.FDIBHandle == IntPtr.Zero)
					if (i.FDIB.dsBmih.biSize == 0)
						return TBitmapHandleType.bmDDB;
					else
						return TBitmapHandleType.bmDIB;
				else
					return TBitmapHandleType.bmDIB;
			else
				return TBitmapHandleType.bmDDB;
		}
		
		[return: THandle]
		internal virtual IntPtr GetMaskHandle()
		{
			// Builds or rebuilds the mask first if either mask flag is cleared.
			MaskHandleNeeded();
			return FImage.FMaskHandle;
		}
		
		internal unsafe bool GetMonochrome()
		{
			// Reads the bitmap header in place. Only 1 plane at 1 bit per pixel counts as
			// monochrome.
			fixed (tagBITMAP* i = &(FImage.FDIB.dsBm))
				return (*i).bmPlanes == 1 && (*i).bmBitsPixel == 1;
		}
		
		internal TColor GetTransparentColor()
		{
			TColor i;
			// With clDefault, a monochrome bitmap uses a fixed colour and any other bitmap uses
			// the pixel at x 0, y Height - 1 (the bottom-left corner), read through the canvas.
			if (FTransparentColor == TColor.clDefault)
			{
				if (Monochrome)
				{
					i = (TColor)16777215;
				}
				else
				{
					i = Canvas[0, Height - 1];
				}
			}
			else
			{
				i = (TColor)Graphics.ColorToRGB(FTransparentColor);
			}
			// The same flag bit is added to the result in both the automatic and the fixed case.
			i |= (TColor)33554432;
			return i;
		}
		
		internal void ReadStream(TStream Stream, int Size)
		{
			tagDIBSECTION DIB = default(tagDIBSECTION);
			DIB.__Initialize__();
			FreeContext();
			// Size 0 gives an empty image with no handles.
			if (Size == 0)
				NewImage(IntPtr.Zero, IntPtr.Zero, DIB, null, null);
			else
			{
				// ReadDIB seeks to Stream.Size - ImageSize, so the image bytes must end the
				// stream. At position 0 the stream is read directly; otherwise exactly Size bytes
				// are copied into a memory stream first. For example, a 100-byte stream at
				// position 4 with Size 96 is copied, and ReadDIB then seeks the copy to 96 - 96 =
				// 0.
				if (Stream.Position == 0)
					ReadDIB(Stream, (uint)Size);
				else
				{
					TMemoryStream iMS = new TMemoryStream();
					iMS.SetSize(Size);
					iMS.CopyFrom(Stream, Size);
					iMS.Position = 0;
					ReadDIB(iMS, (uint)Size);
				}
			}
		}
		
		internal void SetHandle([THandle] IntPtr Value)
		{
			TBitmapImage i;
			tagDIBSECTION DIB = default(tagDIBSECTION);
			DIB.__Initialize__();
			i = FImage;
			// The bitmap takes Value as its handle; passing the current handle again does nothing.
			// The description comes from GetObject, and a zero Value keeps the blank description.
			if (i.FHandle != Value)
			{
				FreeContext();
				if (Value != IntPtr.Zero)
					Windows.GetObject(Value, Marshal.SizeOf(DIB.GetType()), out DIB);
				IntPtr iPalette;
				// An unshared image hands its palette to the new image and clears its own field. A
				// shared image keeps its palette, so the new image gets a copy, or the shared
				// system palette itself.
				if (i.FRefCount == 1)
				{
					iPalette = i.FPalette;
					i.FPalette = IntPtr.Zero;
				}
				else
				{
					if (i.FPalette == Graphics.SystemPalette16.Handle)
						iPalette = Graphics.SystemPalette16.Handle;
					else
						iPalette = Graphics.CopyPalette(i.FPalette);
				}
				try
				{
					NewImage(Value, iPalette, DIB, null, null);
				}
				catch (Exception E)
				{
					System.Object iExceptObject = E;
					if (E is RuntimeWrappedException) iExceptObject = ((RuntimeWrappedException)E).WrappedException;
					Borland.Delphi.Units.System.CurrentException = iExceptObject;

					// The palette is deleted only on failure; on success the new image holds it.
					Graphics.InternalDeletePalette(iPalette);
					throw ;
				}
				Changed(this);
			}
		}
		
		internal virtual unsafe void SetHandleType(TBitmapHandleType Value)
		{
			TBitmapImage i;
			bool iCopyPalette;
			tagDIBSECTION iDIB = default(tagDIBSECTION);
			iDIB.__Initialize__();
			// Nothing happens when the type already matches.
			if (Value != GetHandleType())
			{
				i = FImage;
				// With no handles, only the biSize marker is set, and GetHandleType reads it: 0
				// for bmDDB, the header size for bmDIB.
				if (i.FHandle == IntPtr.Zero && i.FDIBHandle == IntPtr.Zero)
				{
					if (Value == TBitmapHandleType.bmDDB)
						i.FDIB.dsBmih.biSize = 0;
					else
						i.FDIB.dsBmih.biSize = (uint)sizeof(tagBITMAPINFOHEADER);
				}
				else
				{
					IntPtr iBitmap;
					IntPtr iPalette;
					if (Value == TBitmapHandleType.bmDIB)
					{
						// A DIB section is already the handle in use.
						if (i.FDIBHandle != IntPtr.Zero && i.FDIBHandle == i.FHandle)
						{
							return;
						}
						FreeContext();
						PaletteNeeded();
						DIBNeeded();
						// If the image is unshared, the DIB section and palette move into a new
						// image and the device-dependent handle is left behind. If it is shared,
						// CopyImage makes a private copy.
						if (i.FRefCount == 1)
						{
							iBitmap = i.FDIBHandle;
							i.FDIBHandle = IntPtr.Zero;
							iPalette = i.FPalette;
							i.FPalette = IntPtr.Zero;
							NewImage(iBitmap, iPalette, i.FDIB, i.FImageFormat, null);
						}
						else
						{
							CopyImage(i.FDIBHandle, i.FPalette, i.FDIB);
						}
					}
					else
					{
						// A separate device-dependent handle already exists.
						if (i.FHandle != IntPtr.Zero && i.FHandle != i.FDIBHandle)
						{
							return;
						}
						FreeContext();
						PaletteNeeded();
						iDIB = i.FDIB;
						iDIB.MakeUnique();
						// Setting biSize to 0 on the copied description makes CopyBitmap produce a
						// device-dependent bitmap.
						iDIB.dsBmih.biSize = 0;
						// A shared image gets a copied palette and a whole new image. An unshared
						// one keeps its palette and DIB section, and the new handle becomes
						// FHandle beside FDIBHandle, which GetHandleType then reports as bmDDB.
						iCopyPalette = i.FRefCount != 1;
						if (iCopyPalette) 
							iPalette = Graphics.CopyPalette(i.FPalette);
						else
							iPalette = i.FPalette;
						iBitmap = Graphics.CopyBitmap(i.FDIBHandle, i.FPalette, iPalette, ref iDIB, null);
						if (iCopyPalette) 
							NewImage(iBitmap, iPalette, iDIB, i.FImageFormat, null);
						else
							i.FHandle = iBitmap;
					}
					Changed(this);
				}
			}
		}
		
		internal void SetMaskHandle([THandle] IntPtr Value)
		{
			TBitmapImage i = FImage;
			// Takes the given handle as the mask and marks both flags valid, so MaskHandleNeeded
			// keeps it until the image or its pixels change.
			if (i.FMaskHandle != Value)
			{
				i.FMaskHandle = Value;
				FMaskValid = true;
				FMaskBitsValid = true;
			}
		}
		
		internal void SetTransparentColor(TColor Value)
		{
			if (Value != FTransparentColor)
			{
				// clDefault switches to automatic picking; any other colour makes the mode fixed.
				if (Value == TColor.clDefault)
					FTransparentMode = TTransparentMode.tmAuto;
				else
					FTransparentMode = TTransparentMode.tmFixed;
				FTransparentColor = (TColor)Value;
				// The mask handle lives in the image, so a shared image is copied first. The mask
				// rebuilt for this colour then goes into this bitmap's own image.
				if (FImage.FRefCount > 1)
				{
					TBitmapImage i = FImage;
					HandleNeeded();
					CopyImage(i.FHandle, i.FPalette, i.FDIB);
				}
				Changed(this);
			}
		}
		
		internal void SetTransparentMode(TTransparentMode Value)
		{
			if (Value != FTransparentMode)
			{
				// Switching to tmFixed keeps the colour now in effect as the fixed colour,
				// including one picked from the pixels.
				if (Value == TTransparentMode.tmAuto)
					SetTransparentColor(TColor.clDefault);
				else
					SetTransparentColor(GetTransparentColor());
			}
		}
		
		internal bool TransparentColorStored()
		{
			// Only a fixed colour is stored with the properties.
			bool _result = FTransparentMode == TTransparentMode.tmFixed;
			return _result;
		}
		
		internal void WriteStream(TStream Stream, bool WriteSize)
		{
			TMemoryStream SaveStream;
			int Size;
			// Bytes kept from the last load are written unchanged. With WriteSize, a 4-byte length
			// comes first, which matches what ReadData reads.
			if (FImage.FSaveStream != null)
			{
				Size = (int)FImage.FSaveStream.Size;
				if (WriteSize)
				 {
					Stream.WriteBuffer(Size, 4);
				}
				Stream.Write(FImage.FSaveStream.Memory, (int)FImage.FSaveStream.Size);
			}
			else
			{
				// Otherwise the pixels are encoded from the DIB section, made here if needed, in
				// the remembered format, or BMP when none is set. An empty bitmap writes nothing,
				// not even the length.
				DIBNeeded();
				if (FImage.FDIBHandle != IntPtr.Zero)
				{
					System.Drawing.Imaging.ImageFormat FImageFormat;
					System.Drawing.Bitmap Bitmap = System.Drawing.Image.FromHbitmap(FImage.FDIBHandle);
					if (FImage.FImageFormat == null)
					{
						FImageFormat = System.Drawing.Imaging.ImageFormat.Bmp;
					}
					else
					{
						FImageFormat = FImage.FImageFormat;
					}
					// The length has to be written before the bytes, so the image is encoded into
					// a memory stream first.
					if (WriteSize)
					{
						SaveStream = new TMemoryStream();
						Bitmap.Save((System.IO.Stream)(TStream)SaveStream, FImageFormat);
						Size = (int)SaveStream.Size;
						Stream.WriteBuffer(Size, 4);
						Stream.Write(SaveStream.Memory, (int)SaveStream.Size);
					}
					else
					{
						Bitmap.Save((System.IO.Stream)Stream, FImageFormat);
					}
				}
			}
		}
		
		internal System.Drawing.Imaging.ImageFormat GetImageFormat()
		{
			System.Drawing.Imaging.ImageFormat _result = FImage.FImageFormat;
			return _result;
		}
		
		internal unsafe IntPtr GetScanline(int Row)
		{
			// Changing unshares the image, because the caller may write through the returned
			// pointer.
			Changing(this);
			fixed (tagBITMAP* i = &(FImage.FDIB.dsBm))
			{
				// Row must lie in 0 .. bmHeight - 1.
				if (Row < 0 || Row >= (*i).bmHeight)
					Graphics.InvalidOperation(Borland.Delphi.Units.System.LoadTypeResString(typeof(Consts), "Borland.Vcl.Consts:SScanLine"));
				DIBNeeded();
				// Flushing lets pending GDI drawing reach the bits before the caller touches them.
				Windows.GdiFlush();
				// Rows are stored bottom-up, so row 0 is last in memory. With bmHeight 10, row 0
				// becomes 9 and the address is bmBits plus 9 row strides, each from
				// BytesPerScanline.
				Row = (*i).bmHeight - Row - 1;
				return new IntPtr((FImage.FDIB.dsBm.bmBits.ToInt64() + (Row * Graphics.BytesPerScanline((*i).bmWidth, (*i).bmBitsPixel, 32))));
			}
		}
		
		internal void ReadDIB(TStream Stream, uint ImageSize)
		{
			TMemoryStream iMS;
			System.Drawing.Bitmap Bitmap;
			System.Drawing.Imaging.ImageFormat iImageFormat;
			IntPtr iBitmap = default(IntPtr), iPalette = default(IntPtr);
			tagDIBSECTION DIB = default(tagDIBSECTION);
			DIB.__Initialize__();
			// System.Drawing decodes the stream. InternalLoadFromBitmap gives the handle, palette
			// and description, and the format comes from RawFormat before the managed bitmap is
			// disposed.
			Bitmap = System.Drawing.Image.FromStream((System.IO.Stream)Stream) as System.Drawing.Bitmap;
			InternalLoadFromBitmap(Bitmap, ref iBitmap, ref iPalette, ref DIB);
			iImageFormat = Bitmap.RawFormat;
			Bitmap.Dispose();
			iMS = new TMemoryStream();
			// The last ImageSize bytes are then copied into a memory stream kept as FSaveStream,
			// so WriteStream can write them back exactly as read.
			Stream.Position = Stream.Size - ImageSize;
			iMS.SetSize((long)ImageSize);
			iMS.CopyFrom(Stream, (long)ImageSize);
			NewImage(iBitmap, iPalette, DIB, iImageFormat, iMS);
			Changed(this);
		}
		
		internal void SetImageFormat(System.Drawing.Imaging.ImageFormat Value)
		{
			TBitmapImage i = FImage;
			// A new format drops the saved bytes, so the next write encodes in that format.
			if (!object.Equals(Value, i.FImageFormat))
			{
				i.FImageFormat = Value;
				{
					object _obj = FImage.FSaveStream;
					SysUtils.FreeAndNil(ref _obj);
					FImage.FSaveStream = (TMemoryStream)_obj;
				}
			}
		}
		
		protected internal override void Changed(object Sender)
		{
			// Any change marks the mask bits stale before observers are told.
			FMaskBitsValid = false;
			base.Changed(Sender);
		}
		
		protected internal override void Draw(TCanvas ACanvas, [In]TRect Rect)
		{
			TBitmapImage i = FImage;
			// The target's handle must be valid before its palette and capabilities are used. The
			// bitmap's palette is selected and realised there, and the finally block restores the
			// old one.
			ACanvas.RequiredState(TCanvasState.csHandleValid | TCanvasState.csFontValid | TCanvasState.csPenValid | TCanvasState.csBrushValid);
			PaletteNeeded();
			IntPtr iOldPalette = IntPtr.Zero;
			bool iRestorePalette = false;
			if (i.FPalette != IntPtr.Zero)
			{
				iOldPalette = Windows.SelectPalette(ACanvas.FHandle, i.FPalette, (Borland.Delphi.LongBool)(-1));
				Windows.RealizePalette(ACanvas.FHandle);
				iRestorePalette = true;
			}
			// Device depth is bits per pixel times planes. Halftoning is used when the target has
			// at most 8 bits and fewer than the bitmap. For example, an 8-bit target with a 24-bit
			// bitmap halftones, while a 32-bit target does not.
			int iColorBits = Windows.GetDeviceCaps(ACanvas.FHandle, 12) * Windows.GetDeviceCaps(ACanvas.FHandle, 14);
			bool iHalftone = iColorBits <= 8 && iColorBits < i.FDIB.dsBm.bmBitsPixel * i.FDIB.dsBm.bmPlanes;
			if (iHalftone)
			{
				TPoint iBrushOrg;
				// The brush origin is read before the stretch mode changes and written back after.
				Windows.GetBrushOrgEx(ACanvas.FHandle, out iBrushOrg);
				Windows.SetStretchBltMode(ACanvas.FHandle, 4);
				Windows.SetBrushOrgEx(ACanvas.FHandle, iBrushOrg.X, iBrushOrg.Y, out iBrushOrg);
			}
			else
			{
				// Monochrome bitmaps keep the target's current stretch mode.
				if (!Monochrome)
					Windows.SetStretchBltMode(ACanvas.Handle, 3);
			}
			try
			{
				// The mask is made before this canvas's handle is required, because
				// MaskHandleNeeded calls FreeContext, which would release that context again.
				if (Transparent)
					MaskHandleNeeded();
				Canvas.RequiredState(TCanvasState.csHandleValid | TCanvasState.csFontValid | TCanvasState.csPenValid | TCanvasState.csBrushValid);
				if (Transparent)
				{
					IntPtr iMaskDC = IntPtr.Zero;
					IntPtr iSaveBitmap = IntPtr.Zero;
					try
					{
						iMaskDC = (IntPtr)Graphics.GDICheck((int)Windows.CreateCompatibleDC(IntPtr.Zero));
						iSaveBitmap = Windows.SelectObject(iMaskDC, i.FMaskHandle);
						// The whole bitmap is stretched into Rect, with a temporary memory DC
						// holding the mask. The finally block reselects that DC's old bitmap and
						// deletes the DC.
						Graphics.TransparentStretchBlt(ACanvas.FHandle, Rect.Left, Rect.Top, Rect.Right - Rect.Left, Rect.Bottom - Rect.Top, Canvas.FHandle, 0, 0, i.FDIB.dsBm.bmWidth, i.FDIB.dsBm.bmHeight, iMaskDC, 0, 0);
					}
					finally
					{
						if (iSaveBitmap != IntPtr.Zero)
							Windows.SelectObject(iMaskDC, iSaveBitmap);
						if (iMaskDC != IntPtr.Zero)
							Windows.DeleteDC(iMaskDC);
					}
				}
				else
				{
					// The target canvas's CopyMode serves as the raster operation.
					Windows.StretchBlt(ACanvas.FHandle, Rect.Left, Rect.Top, Rect.Right - Rect.Left, Rect.Bottom - Rect.Top, Canvas.FHandle, 0, 0, i.FDIB.dsBm.bmWidth, i.FDIB.dsBm.bmHeight, (uint)ACanvas.CopyMode);
				}
			}
			finally
			{
				if (iRestorePalette)
					Windows.SelectPalette(ACanvas.FHandle, iOldPalette, (Borland.Delphi.LongBool)(-1));
			}
		}
		
		protected internal override bool GetEmpty()
		{
			TBitmapImage i = FImage;
			// A dormant bitmap, which holds only saved bytes, is not empty.
			bool _result = i.FHandle == IntPtr.Zero && i.FDIBHandle == IntPtr.Zero && i.FSaveStream == null;
			return _result;
		}
		
		protected internal override int GetHeight()
		{
			// bmHeight is negative for a top-down bitmap, so its magnitude is reported.
			return Math.Abs(FImage.FDIB.dsBm.bmHeight);
		}
		
		[return: THandle]
		protected internal override IntPtr GetPalette()
		{
			// The palette is made on first request.
			PaletteNeeded();
			return FImage.FPalette;
		}
		
		protected internal override int GetWidth()
		{
			return FImage.FDIB.dsBm.bmWidth;
		}
		
		protected internal void HandleNeeded()
		{
			// A dormant image (no handles, saved bytes present) is rebuilt from its stream.
			// OnChange is cleared during the reload so the reload raises no change event, and the
			// finally block restores it even if the load throws.
			if (FImage.FHandle == IntPtr.Zero && FImage.FDIBHandle == IntPtr.Zero && FImage.FSaveStream != null)
			{
				FImage.FSaveStream.Position = 0;
				TNotifyEvent iOnChange = get_OnChange();
				try
				{
					set_OnChange(null);
					LoadFromStream(FImage.FSaveStream);
				}
				finally
				{
					set_OnChange(iOnChange);
				}
			}
			TBitmapImage i = FImage;
			// When only a DIB section exists, it also serves as FHandle.
			if (i.FHandle == IntPtr.Zero)
				i.FHandle = i.FDIBHandle;
		}
		
		protected internal void MaskHandleNeeded()
		{
			// The mask is rebuilt when the image was replaced or its pixels changed. The old mask
			// is deselected from any DC before it is deleted.
			if (!FMaskValid || !FMaskBitsValid)
			{
				TBitmapImage i = FImage;
				if (i.FMaskHandle != IntPtr.Zero)
				{
					Graphics.DeselectBitmap(i.FMaskHandle);
					Windows.DeleteObject(i.FMaskHandle);
					i.FMaskHandle = IntPtr.Zero;
				}
				FreeContext();
				HandleNeeded();
				// FImage is read again because HandleNeeded may have replaced it with a reloaded
				// image.
				i = FImage;
				i.FMaskHandle = Graphics.CopyBitmapAsMask(i.FHandle, i.FPalette, (uint)(int)GetTransparentColor());
				FMaskValid = true;
				FMaskBitsValid = true;
			}
		}
		
		protected internal void PaletteNeeded()
		{
			TBitmapImage i = FImage;
			// Runs only when palettes are not ignored, none exists yet, and a DIB section is there
			// to read colours from.
			if (!FIgnorePalette && i.FPalette == IntPtr.Zero && i.FDIBHandle != IntPtr.Zero)
			{
				// The DIB section is deselected from any DC before its colour table is read.
				if (i.FHandle == i.FDIBHandle)
					Graphics.DeselectBitmap(i.FDIBHandle);
				// Asks for up to 1 << biBitCount entries, for example 256 for an 8-bit DIB.
				i.FPalette = Graphics.PaletteFromDIBColorTable(i.FDIBHandle, new uint[0], 1 << i.FDIB.dsBmih.biBitCount);
				// With no colour table, a halftone palette is made when the screen depth is below
				// the bitmap's, for example 16 bits against 24; FHalftone stays set once true. If
				// there is still no palette, IgnorePalette is set so later calls skip this work.
				if (i.FPalette == IntPtr.Zero)
				{
					IntPtr iDC = (IntPtr)Graphics.GDICheck((int)Windows.GetDC(IntPtr.Zero));
					i.FHalftone = i.FHalftone || Windows.GetDeviceCaps(iDC, 12) * Windows.GetDeviceCaps(iDC, 14) < i.FDIB.dsBm.bmBitsPixel * i.FDIB.dsBm.bmPlanes;
					if (i.FHalftone)
						i.FPalette = Windows.CreateHalftonePalette(iDC);
					Windows.ReleaseDC(IntPtr.Zero, iDC);
					if (i.FPalette == IntPtr.Zero)
						IgnorePalette = true;
				}
			}
		}
		
		protected internal override void ReadData(TStream Stream)
		{
			int Size = 0;
			// Reads the 4-byte length that WriteData writes, then that many image bytes.
			Stream.Read(ref Size, 4);
			ReadStream(Stream, Size);
		}
		
		protected internal override void SetHeight(int Value)
		{
			// Keeps the current width. SetSize does nothing when neither dimension changes.
			SetSize(FImage.FDIB.dsBm.bmWidth, Value);
		}
		
		protected internal override void SetPalette([THandle] IntPtr Value)
		{
			TBitmapImage i;
			IntPtr iBitmap;
			tagDIBSECTION DIB = default(tagDIBSECTION);
			DIB.__Initialize__();
			// Clearing the palette of an unshared image just deletes it. Otherwise the pixels are
			// copied into a new image that uses Value, and the copy is deleted if building that
			// image fails.
			if (FImage.FPalette != Value)
			{
				i = FImage;
				if (Value == IntPtr.Zero && i.FRefCount == 1)
				{
					Graphics.InternalDeletePalette(i.FPalette);
					i.FPalette = IntPtr.Zero;
				}
				else
				{
					FreeContext();
					HandleNeeded();
					DIB = i.FDIB;
					DIB.MakeUnique();
					iBitmap = Graphics.CopyBitmap(i.FHandle, i.FPalette, Value, ref DIB, null);
					try
					{
						NewImage(iBitmap, Value, DIB, null, null);
					}
					catch (Exception E)
					{
						System.Object iExceptObject = E;
						if (E is RuntimeWrappedException) iExceptObject = ((RuntimeWrappedException)E).WrappedException;
						Borland.Delphi.Units.System.CurrentException = iExceptObject;

						Windows.DeleteObject(iBitmap);
						throw ;
					}
				}
				// The DIB section's colour table is updated to Value before observers are told.
				Graphics.UpdateDIBColorTable(FImage.FDIBHandle, Value, FImage.FDIB);
				PaletteModified = true;
				Changed(this);
			}
		}
		
		protected internal override void SetWidth(int Value)
		{
			SetSize(Value, FImage.FDIB.dsBm.bmHeight);
		}
		
		protected internal override void WriteData(TStream Stream)
		{
			WriteStream(Stream, true);
		}
		
		public TBitmap() : base()
		{
			// clDefault starts the bitmap in automatic transparency. Reference takes this bitmap's
			// reference on its fresh image.
			FTransparentColor = TColor.clDefault;
			FImage = new TBitmapImage();
			FImage.Reference();
			if (Graphics.DDBsOnly)
				HandleType = TBitmapHandleType.bmDDB;
		}
		
		public virtual void Dispose()
		{
			// Releases only this bitmap's reference on the image, which other TBitmap objects may
			// still hold.
			if (!Disposed_)
			{
				FreeContext();
				FImage.Release();
				FCanvas.Free();
				Disposed_ = true;
			}
		}
		
		public override void Assign(MarshalByRefObject Source)
		{
			tagDIBSECTION DIB = default(tagDIBSECTION);
			DIB.__Initialize__();
			IntPtr iBitmap = default(IntPtr), iPalette = default(IntPtr);
			// A TBitmap source shares its image and transparency settings instead of copying
			// pixels. A null source empties this bitmap.
			if (Source == null || Source is TBitmap)
			{
				FreeContext();
				System.Threading.Monitor.Enter(Graphics.BitmapImageLock);
				try
				{
					// The source's image is referenced before ours is released. Assigning a bitmap
					// to itself, or to one sharing its image, therefore never drops the count to
					// zero in between. Both steps run under BitmapImageLock, as in NewImage.
					if (Source != null)
					{
						((TBitmap)Source).FImage.Reference();
						FImage.Release();
						FImage = ((TBitmap)Source).FImage;
						FTransparent = ((TBitmap)Source).FTransparent;
						FTransparentColor = ((TBitmap)Source).FTransparentColor;
						FTransparentMode = ((TBitmap)Source).FTransparentMode;
					}
					else
					{
						NewImage(IntPtr.Zero, IntPtr.Zero, DIB, null, null);
					}
				}
				finally
				{
					System.Threading.Monitor.Exit(Graphics.BitmapImageLock);
				}
				// PaletteModified records whether a palette now exists; reading Palette may create
				// one.
				PaletteModified = Palette != IntPtr.Zero;
				Changed(this);
			}
			else
			{
				// A System.Drawing.Bitmap is loaded as new pixels; other sources go to the base
				// class.
				if (Source is System.Drawing.Bitmap)
				{
					FreeContext();
					InternalLoadFromBitmap((System.Drawing.Bitmap)Source, ref iBitmap, ref iPalette, ref DIB);
					NewImage(iBitmap, iPalette, DIB, ((System.Drawing.Bitmap)Source).RawFormat, null);
					PaletteModified = Palette != IntPtr.Zero;
					Changed(this);
				}
				else
				{
					base.Assign(Source);
				}
			}
		}
		
		public void Dormant()
		{
			TMemoryStream FStream;
			tagDIBSECTION DIB = default(tagDIBSECTION);
			DIB.__Initialize__();
			FStream = new TMemoryStream();
			// Saves the encoded image, then replaces it with one that holds no handles, only those
			// bytes and the description with its bits pointer cleared, so width and height stay
			// readable. The canvas is freed, and HandleNeeded rebuilds the handles on next use.
			SaveToStream(FStream);
			FStream.Size = FStream.Size;
			DIB = FImage.FDIB;
			DIB.MakeUnique();
			DIB.dsBm.bmBits = IntPtr.Zero;
			FreeContext();
			{
				object _obj = FCanvas;
				SysUtils.FreeAndNil(ref _obj);
				FCanvas = (TCanvas)_obj;
			}
			NewImage(IntPtr.Zero, IntPtr.Zero, DIB, FImage.FImageFormat, FStream);
		}
		
		public void FreeImage()
		{
			TBitmapImage i = FImage;
			// A shared image is copied so this bitmap gets its own; a halftone palette is not
			// passed to the copy.
			if (i.FRefCount > 1)
			{
				HandleNeeded();
				IntPtr iPalette;
				if (i.FHalftone)
					iPalette = IntPtr.Zero;
				else
					iPalette = i.FPalette;
				CopyImage(i.FHandle, iPalette, i.FDIB);
			}
			else
			{
				// For an unshared image with a separate device-dependent handle, the DIB section
				// is deleted because the handle about to change holds the pixels. A failed delete
				// raises GDIError.
				if (i.FHandle != IntPtr.Zero && i.FHandle != i.FDIBHandle)
				{
					if (i.FDIBHandle != IntPtr.Zero)
						if ((int)Windows.DeleteObject(i.FDIBHandle) == 0)
							Graphics.GDIError();
					i.FDIBHandle = IntPtr.Zero;
					i.FDIB.dsBm.bmBits = IntPtr.Zero;
				}
			}
		}
		
		public bool HandleAllocated()
		{
			// Creates nothing, so a dormant bitmap reports false.
			bool _result = FImage != null && FImage.FHandle != IntPtr.Zero;
			return _result;
		}
		
		[System.Security.Permissions.UIPermission(System.Security.Permissions.SecurityAction.LinkDemand, Clipboard=System.Security.Permissions.UIPermissionClipboard.AllClipboard)]
		public override void LoadFromClipboardFormat(ushort AFormat, [THandle] IntPtr AData, [THandle] IntPtr APalette)
		{
			tagDIBSECTION DIB = default(tagDIBSECTION);
			DIB.__Initialize__();
			// Only format 2 with a non-zero handle is accepted; anything else raises
			// InvalidGraphic.
			if (AFormat != 2 || AData == IntPtr.Zero)
				Graphics.InvalidGraphic(Borland.Delphi.Units.System.LoadTypeResString(typeof(Consts), "Borland.Vcl.Consts:SUnknownClipboardFormat"));
			FreeContext();
			Windows.GetObject(AData, Marshal.SizeOf(DIB.GetType()), out DIB);
			// No bits means a device-dependent bitmap, marked by biSize 0. CopyImage copies, so
			// the given handle stays with the caller.
			if (DIB.dsBm.bmBits == IntPtr.Zero) 
				DIB.dsBmih.biSize = 0;
			CopyImage(AData, APalette, DIB);
			PaletteModified = Palette != IntPtr.Zero;
			Changed(this);
		}
		
		public override void LoadFromStream(TStream Stream)
		{
			// Loads everything from the current position to the end of the stream.
			ReadStream(Stream, (int)(Stream.Size - Stream.Position));
		}
		
		public void Mask(TColor TransparentColor)
		{
			IntPtr MaskHandle, Palette;
			tagDIBSECTION DIB = default(tagDIBSECTION);
			DIB.__Initialize__();
			MaskHandle = IntPtr.Zero;
			Palette = IntPtr.Zero;
			try
			{
				// Replaces the image with the mask that CopyBitmapAsMask builds for
				// TransparentColor. The old palette is copied into the new image, or shared if it
				// is the system palette.
				FreeContext();
				HandleNeeded();
				MaskHandle = Graphics.CopyBitmapAsMask(FImage.FHandle, FImage.FPalette, (uint)Graphics.ColorToRGB(TransparentColor));
				Windows.GetObject(MaskHandle, Marshal.SizeOf(DIB.GetType()), out DIB);
				if (FImage.FPalette == Graphics.SystemPalette16.Handle)
					Palette = FImage.FPalette;
				else
					Palette = Graphics.CopyPalette(FImage.FPalette);
				NewImage(MaskHandle, Palette, DIB, null, null);
			}
			catch (Exception E)
			{
				System.Object iExceptObject = E;
				if (E is RuntimeWrappedException) iExceptObject = ((RuntimeWrappedException)E).WrappedException;
				Borland.Delphi.Units.System.CurrentException = iExceptObject;

				// On failure the palette and mask made so far are deleted before rethrowing.
				Graphics.InternalDeletePalette(Palette);
				if (MaskHandle != IntPtr.Zero)
					Windows.DeleteObject(MaskHandle);
				throw ;
			}
			Changed(this);
		}
		
		[return: THandle]
		public IntPtr ReleaseHandle()
		{
			// The caller becomes owner of the returned handle. The image is unshared first, then
			// the handle is cleared from it, along with the DIB fields if the handle was the DIB
			// section.
			HandleNeeded();
			Changing(this);
			TBitmapImage i = FImage;
			IntPtr _result = i.FHandle;
			if (i.FHandle == i.FDIBHandle)
			{
				i.FDIBHandle = IntPtr.Zero;
				i.FDIB.dsBm.bmBits = IntPtr.Zero;
			}
			i.FHandle = IntPtr.Zero;
			return _result;
		}
		
		[return: THandle]
		public IntPtr ReleaseMaskHandle()
		{
			// Builds the mask if needed, then forgets it so the caller owns it.
			IntPtr _result = GetMaskHandle();
			FImage.FMaskHandle = IntPtr.Zero;
			return _result;
		}
		
		[return: THandle]
		public IntPtr ReleasePalette()
		{
			// Reloads a dormant image and unshares it, then hands the palette to the caller.
			HandleNeeded();
			Changing(this);
			IntPtr _result = FImage.FPalette;
			FImage.FPalette = IntPtr.Zero;
			return _result;
		}
		
		public override void SaveToClipboardFormat(ref ushort Format, [THandle] ref IntPtr Data, [THandle] ref IntPtr APalette)
		{
			TBitmapImage i;
			tagDIBSECTION DIB = default(tagDIBSECTION);
			DIB.__Initialize__();
			// Always reports format 2. Data gets a device-dependent copy (biSize 0, no bits) and
			// APalette a copy of the palette, so the caller owns both. If copying the palette
			// throws, the bitmap copy is deleted.
			Format = 2;
			HandleNeeded();
			i = FImage;
			DIB = i.FDIB;
			DIB.MakeUnique();
			DIB.dsBmih.biSize = 0;
			DIB.dsBm.bmBits = IntPtr.Zero;
			Data = Graphics.CopyBitmap(i.FHandle, i.FPalette, i.FPalette, ref DIB, FCanvas);
			try
			{
				APalette = Graphics.CopyPalette(FImage.FPalette);
			}
			catch (Exception E)
			{
				System.Object iExceptObject = E;
				if (E is RuntimeWrappedException) iExceptObject = ((RuntimeWrappedException)E).WrappedException;
				Borland.Delphi.Units.System.CurrentException = iExceptObject;

				Windows.DeleteObject(Data);
				throw ;
			}
		}
		
		public override void SaveToStream(TStream Stream)
		{
			// Writes no length prefix, unlike WriteData.
			WriteStream(Stream, false);
		}
		
		public override void SetSize(int AWidth, int AHeight)
		{
			TBitmapImage i;
			tagDIBSECTION DIB = default(tagDIBSECTION);
			DIB.__Initialize__();
			i = FImage;
			// Nothing happens when width and height both match. Otherwise CopyImage builds a new
			// unshared image of the new size from the current handle.
			if (i.FDIB.dsBm.bmWidth != AWidth || i.FDIB.dsBm.bmHeight != AHeight)
			{
				HandleNeeded();
				DIB = i.FDIB;
				DIB.MakeUnique();
				DIB.dsBm.bmWidth = AWidth;
				DIB.dsBm.bmHeight = AHeight;
				DIB.dsBmih.biWidth = AWidth;
				DIB.dsBmih.biHeight = AHeight;
				CopyImage(i.FHandle, i.FPalette, DIB);
				Changed(this);
			}
		}
		
		public override int GetHashCode()
		{
			// Combines the base hash with the image's and, when present, the canvas's, each
			// shifted by a different amount.
			int _result = base.GetHashCode() ^ FImage.GetHashCode() << 1;
			if (FCanvas != null)
				_result = _result ^ (FCanvas.GetHashCode() << 2);
			return _result;
		}
		
		public void LoadFromBitmap(System.Drawing.Bitmap Bitmap)
		{
			tagDIBSECTION DIB = default(tagDIBSECTION);
			DIB.__Initialize__();
			IntPtr iBitmap = default(IntPtr), iPalette = default(IntPtr);
			InternalLoadFromBitmap(Bitmap, ref iBitmap, ref iPalette, ref DIB);
			// The new image remembers the source's format, so a later save uses it.
			NewImage(iBitmap, iPalette, DIB, Bitmap.RawFormat, null);
			Changed(this);
		}
		
		public void LoadFromResourceName([In]string ResName, [In]string BaseName, Assembly ResourceAssembly, [DefaultParameterValue(null)]System.Globalization.CultureInfo Culture)
		{
			System.Resources.ResourceManager iResManager = new System.Resources.ResourceManager(BaseName, ResourceAssembly);
			// A resource that is not a Bitmap gives null here, and LoadFromBitmap then throws when
			// it calls GetHbitmap on it.
			LoadFromBitmap(iResManager.GetObject(ResName, Culture) as System.Drawing.Bitmap);
		}
		
		public void LoadFromResourceName([In]string ResName, [In]string BaseName, Assembly ResourceAssembly, Type ResourceSet, [DefaultParameterValue(null)]System.Globalization.CultureInfo Culture)
		{
			System.Resources.ResourceManager iResManager = new System.Resources.ResourceManager(BaseName, ResourceAssembly, ResourceSet);
			LoadFromBitmap(iResManager.GetObject(ResName, Culture) as System.Drawing.Bitmap);
		}
		
		public void LoadFromResourceName([In]string ResName, Type AType, [DefaultParameterValue(null)] System.Globalization.CultureInfo Culture)
		{
			System.Resources.ResourceManager iResManager = new System.Resources.ResourceManager(AType);
			LoadFromBitmap(iResManager.GetObject(ResName, Culture) as System.Drawing.Bitmap);
		}
		
		public void LoadFromResourceName([THandle] IntPtr Instance, [In]string ResName)
		{
			tagDIBSECTION DIB = default(tagDIBSECTION);
			DIB.__Initialize__();
			// Loads the resource as a DIB section at its own size and with no palette. Its
			// description comes from GetObject, and NewImage records the handle as the DIB section
			// because the bits are set.
			IntPtr Bitmap = Windows.LoadImage(Instance, ResName, (uint)Windows.IMAGE_BITMAP, 0, 0, (uint)(Windows.LR_CREATEDIBSECTION | Windows.LR_DEFAULTSIZE));
			Windows.GetObject(Bitmap, Marshal.SizeOf(DIB.GetType()), out DIB);
			NewImage(Bitmap, IntPtr.Zero, DIB, null, null);
			Changed(this);
		}
		
		public void LoadFromResourceID([THandle] IntPtr Instance, int ResID)
		{
			tagDIBSECTION DIB = default(tagDIBSECTION);
			DIB.__Initialize__();
			// Same as loading by name, but the resource is found by its numeric ID.
			IntPtr Bitmap = Windows.LoadImage(Instance, ResID, (uint)Windows.IMAGE_BITMAP, 0, 0, (uint)(Windows.LR_CREATEDIBSECTION | Windows.LR_DEFAULTSIZE));
			Windows.GetObject(Bitmap, Marshal.SizeOf(DIB.GetType()), out DIB);
			NewImage(Bitmap, IntPtr.Zero, DIB, null, null);
			Changed(this);
		}
		
		/// <summary>
		/// Replaces the image by a new, unshared one made of the given handle, palette, description,
		/// format and saved bytes. A handle whose description has bits is a DIB section and is
		/// also kept as FDIBHandle. The old image is released under the global lock, so handles
		/// moved out of it must be cleared there first.
		/// </summary>
		internal void NewImage([THandle] IntPtr NewHandle, [THandle] IntPtr NewPalette, tagDIBSECTION NewDIB, System.Drawing.Imaging.ImageFormat NewImageFormat, TMemoryStream NewSaveStream)
		{
			TBitmapImage Image = new TBitmapImage();
			Image.FDIB = NewDIB;
			Image.FDIB.MakeUnique();
			Image.FHandle = NewHandle;
			if (NewHandle != IntPtr.Zero && NewDIB.dsBm.bmBits != IntPtr.Zero)
				Image.FDIBHandle = NewHandle;
			Image.FPalette = NewPalette;
			Image.FImageFormat = NewImageFormat;
			Image.FSaveStream = NewSaveStream;
			System.Threading.Monitor.Enter(Graphics.BitmapImageLock);
			try
			{
				FImage.Release();
				FImage = Image;
				FImage.Reference();
			}
			finally
			{
				System.Threading.Monitor.Exit(Graphics.BitmapImageLock);
			}
			// The mask belonged to the old image, so it must be rebuilt for this one.
			FMaskValid = false;
		}
		
		/// <summary>
		/// Makes sure a DIB section holds the pixels: a device-dependent bitmap is copied into a
		/// new DIB section of its size and depth, kept beside it as FDIBHandle.
		/// </summary>
		internal unsafe void DIBNeeded()
		{
			TBitmapImage i = FImage;
			// Nothing to do when there is no handle or a DIB section already exists.
			if (i.FHandle == IntPtr.Zero || i.FDIBHandle != IntPtr.Zero)
				return;
			PaletteNeeded();
			tagDIBSECTION DIB = i.FDIB;
			DIB.MakeUnique();
			// A description taken from a device-dependent bitmap has no info header, so one is
			// filled from the bitmap fields. For example, 800 by 600 at 32 bits and 1 plane gives
			// biBitCount 32.
			if (DIB.dsBmih.biSize == 0)
			{
				DIB.dsBmih.biSize = (uint)sizeof(tagBITMAPINFOHEADER);
				DIB.dsBmih.biWidth = DIB.dsBm.bmWidth;
				DIB.dsBmih.biHeight = DIB.dsBm.bmHeight;
				DIB.dsBmih.biPlanes = 1;
				DIB.dsBmih.biBitCount = (ushort)(DIB.dsBm.bmBitsPixel * DIB.dsBm.bmPlanes);
			}
			FreeContext();
			i.FDIBHandle = Graphics.CopyBitmap(i.FHandle, i.FPalette, i.FPalette, ref DIB, null);
			// The description of the new DIB section, as CopyBitmap filled it, replaces the old
			// one.
			i.FDIB = DIB;
		}
		
		/// <summary>
		/// Takes the pixels of a .NET bitmap as a new bitmap handle, described in DIB. An indexed
		/// bitmap also gives a palette of its colours; other bitmaps leave APalette zero.
		/// </summary>
		internal void InternalLoadFromBitmap(System.Drawing.Bitmap Bitmap, [THandle] ref IntPtr ABitmap, [THandle] ref IntPtr APalette, ref tagDIBSECTION DIB)
		{
			ABitmap = Bitmap.GetHbitmap();
			APalette = IntPtr.Zero;
			try
			{
				Windows.GetObject(ABitmap, Marshal.SizeOf(DIB.GetType()), out DIB);
				System.Drawing.Color[] Entries = Bitmap.Palette != null ? Bitmap.Palette.Entries : null;
				if (Entries != null && Entries.Length > 0)
				{
					TMaxLogPalette Pal = default(TMaxLogPalette);
					Pal.__Initialize__();
					Pal.palVersion = 0x300;
					// At most 256 entries are taken. For example, R 0x10, G 0x20, B 0x30 packs to
					// 0x302010.
					Pal.palNumEntries = (ushort)Math.Min(Entries.Length, 256);
					// PALETTEENTRY order: red in the low byte, then green, then blue.
					for (int n = 0; n < Pal.palNumEntries; n++)
						Pal.palPalEntry[n] = (uint)(Entries[n].R | (Entries[n].G << 8) | (Entries[n].B << 16));
					APalette = Windows.CreatePalette(ref Pal);
				}
			}
			catch
			{
				// On failure the handle made so far is deleted and zeroed before rethrowing.
				if (ABitmap != IntPtr.Zero)
					Windows.DeleteObject(ABitmap);
				ABitmap = IntPtr.Zero;
				throw;
			}
		}
		
		/// <summary>
		/// Converts the image to 1 bit per pixel, or back to the screen's depth, as a
		/// device-dependent bitmap.
		/// </summary>
		internal void SetMonochrome(bool Value)
		{
			if (Value != Monochrome)
			{
				HandleNeeded();
				tagDIBSECTION DIB = FImage.FDIB;
				DIB.MakeUnique();
				// biSize 0 and no bits make CopyImage build a device-dependent bitmap.
				DIB.dsBmih.biSize = 0;
				DIB.dsBm.bmBits = IntPtr.Zero;
				DIB.dsBm.bmPlanes = 1;
				if (Value)
					DIB.dsBm.bmBitsPixel = 1;
				else
				{
					IntPtr DC = Windows.GetDC(IntPtr.Zero);
					// 12 is BITSPIXEL and 14 is PLANES.
					DIB.dsBm.bmBitsPixel = (ushort)(Windows.GetDeviceCaps(DC, 12) * Windows.GetDeviceCaps(DC, 14));
					Windows.ReleaseDC(IntPtr.Zero, DC);
				}
				CopyImage(FImage.FHandle, FImage.FPalette, DIB);
				Changed(this);
			}
		}
		
		/// <summary>
		/// A device-dependent bitmap is pfDevice. A DIB section gives its depth; at 16 bits, BI_RGB
		/// (0) is 5-5-5 (pf15bit) and bit fields with a 6-bit green mask are 5-6-5 (pf16bit). Any
		/// other layout is pfCustom.
		/// </summary>
		internal TPixelFormat GetPixelFormat()
		{
			TPixelFormat Result = TPixelFormat.pfCustom;
			// A device-dependent bitmap has no DIB header to read.
			if (HandleType == TBitmapHandleType.bmDDB)
				return TPixelFormat.pfDevice;
			tagBITMAPINFOHEADER Header = FImage.FDIB.dsBmih;
			switch (Header.biBitCount)
			{
				case 1:
					Result = TPixelFormat.pf1bit;
					break;
				case 4:
					Result = TPixelFormat.pf4bit;
					break;
				case 8:
					Result = TPixelFormat.pf8bit;
					break;
				case 16:
					if (Header.biCompression == 0)
						Result = TPixelFormat.pf15bit;
					else if (Header.biCompression == 3 && FImage.FDIB.dsBitfields != null && FImage.FDIB.dsBitfields[1] == 0x7E0)
						Result = TPixelFormat.pf16bit;
					break;
				case 24:
					Result = TPixelFormat.pf24bit;
					break;
				case 32:
					// 32 bits counts only with compression 0; a bit-field layout stays pfCustom.
					if (Header.biCompression == 0)
						Result = TPixelFormat.pf32bit;
					break;
			}
			return Result;
		}
		
		/// <summary>
		/// pfDevice makes a device-dependent bitmap; the other formats copy the pixels into a DIB
		/// section of that depth. pfCustom cannot be asked for.
		/// </summary>
		internal unsafe void SetPixelFormat(TPixelFormat Value)
		{
			// Nothing happens when the format already matches.
			if (Value == GetPixelFormat())
				return;
			if (Value == TPixelFormat.pfDevice)
			{
				HandleType = TBitmapHandleType.bmDDB;
				return;
			}
			if (Value == TPixelFormat.pfCustom)
				Graphics.InvalidGraphic(Borland.Delphi.Units.System.LoadTypeResString(typeof(Consts), "Borland.Vcl.Consts:SInvalidPixelFormat"));
			// The table is indexed by the ordinal of Value, so its order must follow TPixelFormat.
			ushort[] BitCounts = new ushort[] { 0, 1, 4, 8, 16, 16, 24, 32 };
			tagDIBSECTION DIB = FImage.FDIB;
			DIB.MakeUnique();
			DIB.dsBmih.biSize = (uint)sizeof(tagBITMAPINFOHEADER);
			DIB.dsBmih.biWidth = DIB.dsBm.bmWidth;
			DIB.dsBmih.biHeight = DIB.dsBm.bmHeight;
			DIB.dsBmih.biPlanes = 1;
			DIB.dsBmih.biBitCount = BitCounts[(int)Value];
			DIB.dsBmih.biClrUsed = 0;
			DIB.dsBmih.biClrImportant = 0;
			DIB.dsBmih.biSizeImage = 0;
			// The masks are cleared for every format except pf16bit.
			DIB.dsBitfields[0] = 0;
			DIB.dsBitfields[1] = 0;
			DIB.dsBitfields[2] = 0;
			if (Value == TPixelFormat.pf16bit)
			{
				// BI_BITFIELDS with the 5-6-5 masks.
				DIB.dsBmih.biCompression = 3;
				DIB.dsBitfields[0] = 0xF800;
				DIB.dsBitfields[1] = 0x7E0;
				DIB.dsBitfields[2] = 0x1F;
			}
			else
				DIB.dsBmih.biCompression = 0;
			DIB.dsBm.bmPlanes = 1;
			DIB.dsBm.bmBitsPixel = DIB.dsBmih.biBitCount;
			// HandleNeeded reloads a dormant image before its pixels are copied.
			HandleNeeded();
			CopyImage(FImage.FHandle, FImage.FPalette, DIB);
			Changed(this);
		}
		
		[Browsable(false)]
		public TCanvas Canvas
		{
			get { return GetCanvas(); }
		}
		
		[Browsable(false)]
		[THandle]
		public IntPtr Handle
		{
			[return: THandle]
			 get { return GetHandle(); }
			[param: THandle]
			 set { SetHandle(value); }
		}
		
		[Browsable(false)]
		public TBitmapHandleType HandleType
		{
			get { return GetHandleType(); }
			set { SetHandleType(value); }
		}
		
		[Browsable(false)]
		public bool IgnorePalette
		{
			get { return FIgnorePalette; }
			set { FIgnorePalette = value; }
		}
		
		[Browsable(false)]
		[THandle]
		public IntPtr MaskHandle
		{
			[return: THandle]
			 get { return GetMaskHandle(); }
			[param: THandle]
			 set { SetMaskHandle(value); }
		}
		
		[Browsable(false)]
		public bool Monochrome
		{
			get { return GetMonochrome(); }
			set { SetMonochrome(value); }
		}
		
		[Browsable(false)]
		public TPixelFormat PixelFormat
		{
			get { return GetPixelFormat(); }
			set { SetPixelFormat(value); }
		}
		
		public TColor TransparentColor
		{
			get { return GetTransparentColor(); }
			set { SetTransparentColor(value); }
		}

		public bool		 stored_TransparentColor()
		{
			return TransparentColorStored();
		}
		
		[Browsable(false)]
		public TTransparentMode TransparentMode
		{
			get { return FTransparentMode; }
			set { SetTransparentMode(value); }
		}
		
		[IndexerName("ScanLine")]
		[Browsable(false)]
		public IntPtr this[int Row]
		{
			get { return GetScanline(Row); }
		}
		
		[Browsable(false)]
		public System.Drawing.Imaging.ImageFormat ImageFormat
		{
			get { return GetImageFormat(); }
			set { SetImageFormat(value); }
		}
		
		[ComVisible(false), CLSCompliant(false)]
		public class MetaTBitmap : TGraphic.GraphicClass
		{
			
			/// <summary>
			/// The single class-reference object, created by the static constructor.
			/// </summary>
			public static TBitmap.MetaTBitmap BitmapInstance;
			
			
			/// <summary>
			/// Creating the class-reference object also runs TBitmap's static constructor.
			/// </summary>
			static MetaTBitmap()
			{
				BitmapInstance = new TBitmap.MetaTBitmap();
				RuntimeHelpers.RunClassConstructor(typeof(TBitmap).TypeHandle);
			}
			public MetaTBitmap() : base()
			{
				FInstanceTypeHandle = typeof(TBitmap).TypeHandle;
				FClassParent = TGraphic.GraphicClass.Instance;
			}
			/// <summary>
			/// Makes a new TBitmap for code that holds this class reference rather than the type.
			/// </summary>
			public override System.Object CreateInstance()
			{
				return new TBitmap();
			}
		}
		
		static TBitmap()
		{
			// Graphics' static state is set up before any TBitmap uses it.
			RuntimeHelpers.RunClassConstructor(typeof(Graphics).TypeHandle);
		}
	}
}
