/*
 * Holds a Windows enhanced metafile for drawing and persistence, keeping the handle, the size and
 * a cached palette in a TMetafileImage that several TMetafile objects can share by reference
 * count. Assign shares an image, and the setters of Inch, MMWidth, MMHeight and Handle call
 * UniqueImage first, so a copy is made before the write while others hold the image. The size is
 * kept in 0.01 mm (FWidth, FHeight) and turned into pixels either by the screen's pixels per inch,
 * when Inch is set, or by the device sizes in the metafile header. Before a handle exists, pixel
 * sizes wait in FTempWidth and FTempHeight. Streams hold a raw enhanced metafile or a placeable
 * Windows metafile, chosen by Enhanced on write and by the header on read, and component data adds
 * a 4-byte count in front.
 */
namespace Borland.Vcl
{
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Imaging;
	using Borland.Delphi;
	using Borland.Vcl;

	[Borland.Delphi.TUnitName("Borland.Vcl.Graphics")]
	public partial class TMetafile: TGraphic, System.IDisposable
	{
		/// <summary>
		/// Asks for the description length first with a null buffer, then reads the text; returns
		/// "" when there is no image, no handle or no description.
		/// </summary>
		internal string GetAuthor()
		{
			int Size;
			System.Text.StringBuilder Buffer;
			string Result = "";
			if ((this.FImage == null) || this.FImage.FHandle == System.IntPtr.Zero) {
			}
			else {
				Size = (int) Borland.Vcl.Units.Windows.GetEnhMetaFileDescription(this.FImage.FHandle, 0, (System.Text.StringBuilder) null);
				if (Size > 0) {
					Buffer = new System.Text.StringBuilder(Size);
					Borland.Vcl.Units.Windows.GetEnhMetaFileDescription(this.FImage.FHandle, (uint) Size, Buffer);
					Result = Buffer.ToString();
				}
			}
			return Result;
		}
		
		/// <summary>
		/// Returns the text between the first and second null characters of the description. Sizes
		/// count characters, so the byte buffer is scaled by the platform character size. Example:
		/// "App\0Pic\0\0": Pos gives 4 (1-based), PosEx from 5 gives 8, Len is 7, and Substring(4,
		/// 3) gives "Pic". Without a second null, Len is -1 and the result stays "".
		/// </summary>
		internal string GetDesc()
		{
			int Size;
			int P;
			int Len;
			string Result = "";
			string Buffer;
			byte[] Bytes;
			if ((this.FImage == null) || this.FImage.FHandle == System.IntPtr.Zero) {
			}
			else {
				Size = (int) Borland.Vcl.Units.Windows.GetEnhMetaFileDescription(this.FImage.FHandle, 0, (System.Text.StringBuilder) null);
				if (Size > 0) {
					Bytes = new byte[Size * System.Runtime.InteropServices.Marshal.SystemDefaultCharSize];
					Borland.Vcl.Units.Windows.GetEnhMetaFileDescription(this.FImage.FHandle, (uint) Size, Bytes);
					Buffer = Borland.Delphi.Units.System.PlatformStringOf(Bytes);
					P = Borland.Delphi.Units.System.Pos("\u0000", Buffer);
					if (P > 0) {
						Len = Borland.Vcl.Units.StrUtils.PosEx("\u0000", Buffer, P + 1) - 1;
						if (Len > 0) {
							Result = Buffer.Substring(P, Len - P);
						}
					}
				}
			}
			return Result;
		}
		
		/// <summary>
		/// Zero when there is no image; the handle still belongs to the image.
		/// </summary>
		[return: THandle()]
		internal nint GetHandle()
		{
			if (!(this.FImage == null)) {
				return this.FImage.FHandle;
			}
			else {
				return System.IntPtr.Zero;
			}
		}
		
		/// <summary>
		/// 0 means sizes convert through the metafile header rather than the screen.
		/// </summary>
		internal ushort GetInch()
		{
			ushort Result = 0;
			if (!(this.FImage == null)) {
				Result = this.FImage.FInch;
			}
			return Result;
		}
		
		/// <summary>
		/// Reading the size creates an image when there is none.
		/// </summary>
		internal int GetMMHeight()
		{
			if (this.FImage == null) {
				this.NewImage();
			}
			return this.FImage.FHeight;
		}
		
		internal int GetMMWidth()
		{
			if (this.FImage == null) {
				this.NewImage();
			}
			return this.FImage.FWidth;
		}
		
		/// <summary>
		/// Gives up this object's reference to the current image, which other holders keep, and
		/// starts a fresh image with no handle. ReadEMFStream, ReadWMFStream,
		/// LoadFromClipboardFormat and Clear build on this.
		/// </summary>
		internal void NewImage()
		{
			this.FImage.Release();
			this.FImage = new TMetafileImage();
			this.FImage.Reference();
		}
		
		/// <summary>
		/// UniqueImage comes before the write so objects sharing the image keep their Inch, and
		/// Changed fires only on a real change. A nonzero Inch makes Width and Height scale by the
		/// screen's pixels per inch.
		/// </summary>
		internal void SetInch(ushort Value)
		{
			if (this.FImage == null) {
				this.NewImage();
			}
			if (this.FImage.FInch != Value) {
				this.UniqueImage();
				this.FImage.FInch = Value;
				this.Changed(this);
			}
		}
		
		/// <summary>
		/// The pending pixel height is cleared on every call, even when the value is unchanged and
		/// no event fires.
		/// </summary>
		internal void SetMMHeight(int Value)
		{
			if (this.FImage == null) {
				this.NewImage();
			}
			this.FImage.FTempHeight = 0;
			if (this.FImage.FHeight != Value) {
				this.UniqueImage();
				this.FImage.FHeight = Value;
				this.Changed(this);
			}
		}
		
		/// <summary>
		/// Width twin of SetMMHeight; FTempWidth is cleared on every call.
		/// </summary>
		internal void SetMMWidth(int Value)
		{
			if (this.FImage == null) {
				this.NewImage();
			}
			this.FImage.FTempWidth = 0;
			if (this.FImage.FWidth != Value) {
				this.UniqueImage();
				this.FImage.FWidth = Value;
				this.Changed(this);
			}
		}
		
		/// <summary>
		/// Copy-on-write: with more than one reference, the handle is duplicated in memory with
		/// CopyEnhMetaFile and the sizes are copied, then this object moves to the copy. The cached
		/// palette handle is not carried over. With one reference the image is already private and
		/// nothing happens.
		/// </summary>
		internal void UniqueImage()
		{
			TMetafileImage Temp;
			if (this.FImage == null) {
				this.NewImage();
			}
			else if (this.FImage.FRefCount > 1) {
				Temp = new TMetafileImage();
				if (this.FImage.FHandle != System.IntPtr.Zero) {
					Temp.FHandle = Borland.Vcl.Units.Windows.CopyEnhMetaFile(this.FImage.FHandle, System.IntPtr.Zero);
				}
				Temp.FHeight = this.FImage.FHeight;
				Temp.FWidth = this.FImage.FWidth;
				Temp.FInch = this.FImage.FInch;
				Temp.FTempWidth = this.FImage.FTempWidth;
				Temp.FTempHeight = this.FImage.FTempHeight;
				this.FImage.Release();
				this.FImage = Temp;
				this.FImage.Reference();
			}
		}
		
		/// <summary>
		/// Only a missing image counts as empty; an image with no handle, as left by the
		/// constructor or Clear, is not empty.
		/// </summary>
		protected internal override bool GetEmpty()
		{
			return this.FImage == null;
		}
		
		/// <summary>
		/// Three cases. With Inch 0 and no handle, the pending FTempHeight is returned. With Inch 0
		/// and a handle, FHeight in 0.01 mm is scaled by the header's device pixels per device
		/// millimetre. With Inch set, it is scaled by ScreenLogPixels per 2540. Example: FHeight
		/// 2540 (one inch) at 96 pixels per inch gives 96.
		/// </summary>
		protected internal override int GetHeight()
		{
			TMetafileImage Image;
			tagENHMETAHEADER Info = default(tagENHMETAHEADER);
			if (this.FImage == null) {
				this.NewImage();
			}
			Image = this.FImage;
			if (Image.FInch == 0) {
				if (Image.FHandle == System.IntPtr.Zero) {
					return Image.FTempHeight;
				}
				else {
					Borland.Vcl.Units.Windows.GetEnhMetaFileHeader(Image.FHandle, (uint) System.Runtime.InteropServices.Marshal.SizeOf(Info), out Info);
					return Borland.Vcl.Units.Windows.MulDiv(Image.FHeight, Info.szlDevice.cy, Info.szlMillimeters.cy * 100);
				}
			}
			else {
				return Borland.Vcl.Units.Windows.MulDiv(Image.FHeight, Borland.Vcl.Units.Graphics.ScreenLogPixels, 2540);
			}
		}
		
		/// <summary>
		/// Built once from the metafile's palette entries and cached in the image. Returns zero
		/// when there is no handle or the metafile has no entries. The first call to
		/// GetEnhMetaFilePaletteEntries only counts the entries.
		/// </summary>
		[return: THandle()]
		protected internal override nint GetPalette()
		{
			TMaxLogPalette Entries = default(TMaxLogPalette);
			Entries.__Initialize__();
			int Count;
			nint Result = System.IntPtr.Zero;
			if (((this.FImage == null) || this.FImage.FHandle == System.IntPtr.Zero)) {
			}
			else {
				if (this.FImage.FPalette == System.IntPtr.Zero) {
					Count = (int) Borland.Vcl.Units.Windows.GetEnhMetaFilePaletteEntries(this.FImage.FHandle, 0, System.IntPtr.Zero);
					if (Count == 0) {
						return Result;
					}
					if (Count > 256) {
						Count = Count & 255;
					}
					Borland.Vcl.Units.Graphics.InternalDeletePalette(this.FImage.FPalette);
					Entries.palVersion = 768;
					Entries.palNumEntries = ((ushort) Count);
					Borland.Vcl.Units.Windows.GetEnhMetaFilePaletteEntries(this.FImage.FHandle, (uint) Count, Entries.palPalEntry);
					this.FImage.FPalette = Borland.Vcl.Units.Windows.CreatePalette(ref Entries);
				}
				Result = this.FImage.FPalette;
			}
			return Result;
		}
		
		/// <summary>
		/// Width twin of GetHeight, using the cx fields and FTempWidth.
		/// </summary>
		protected internal override int GetWidth()
		{
			TMetafileImage Image;
			tagENHMETAHEADER Info = default(tagENHMETAHEADER);
			if (this.FImage == null) {
				this.NewImage();
			}
			Image = this.FImage;
			if (Image.FInch == 0) {
				if (Image.FHandle == System.IntPtr.Zero) {
					return Image.FTempWidth;
				}
				else {
					Borland.Vcl.Units.Windows.GetEnhMetaFileHeader(Image.FHandle, (uint) System.Runtime.InteropServices.Marshal.SizeOf(Info), out Info);
					return Borland.Vcl.Units.Windows.MulDiv(Image.FWidth, Info.szlDevice.cx, Info.szlMillimeters.cx * 100);
				}
			}
			else {
				return Borland.Vcl.Units.Windows.MulDiv(Image.FWidth, Borland.Vcl.Units.Graphics.ScreenLogPixels, 2540);
			}
		}
		
		/// <summary>
		/// When a palette exists, it is selected and realized for the canvas before playback and
		/// the previous palette is restored afterwards. The target rectangle shrinks by one on the
		/// right and bottom: (0, 0, 100, 50) plays into (0, 0, 99, 49). With no image, nothing is
		/// drawn.
		/// </summary>
		protected internal override void Draw(TCanvas ACanvas, [System.Runtime.InteropServices.In()] TRect Rect)
		{
			nint PalTemp;
			nint SavePal;
			TRect R;
			if (this.FImage != null) {
				PalTemp = this.Palette;
				SavePal = System.IntPtr.Zero;
				if (PalTemp != System.IntPtr.Zero) {
					SavePal = Borland.Vcl.Units.Windows.SelectPalette(ACanvas.Handle, PalTemp, (Borland.Delphi.LongBool) (-1));
					Borland.Vcl.Units.Windows.RealizePalette(ACanvas.Handle);
				}
				R = Rect;
				R.Right = R.Right - 1;
				R.Bottom = R.Bottom - 1;
				Borland.Vcl.Units.Windows.PlayEnhMetaFile(ACanvas.Handle, this.FImage.FHandle, ref R);
				if (PalTemp != System.IntPtr.Zero) {
					Borland.Vcl.Units.Windows.SelectPalette(ACanvas.Handle, SavePal, (Borland.Delphi.LongBool) (-1));
				}
			}
		}
		
		/// <summary>
		/// Component data starts with a 4-byte count that includes itself, so 4 or less means no
		/// picture and the metafile is reset by Assign(null). Otherwise the header decides: an
		/// enhanced metafile takes its length from its own header, and a Windows metafile gets Size
		/// - 4 bytes. Example: a count of 104 passes 100 bytes on.
		/// </summary>
		protected internal override void ReadData(TStream Stream)
		{
			int Size = 0;
			Stream.Read(ref Size, 4);
			if (Size <= 4) {
				this.Assign(null);
			}
			else if (this.TestEMF(Stream)) {
				this.ReadEMFStream(Stream);
			}
			else {
				this.ReadWMFStream(Stream, Size - 4);
			}
			// Reading Palette here builds and caches the palette for the new image.
			this.PaletteModified = this.Palette != System.IntPtr.Zero;
			this.Changed(this);
		}
		
		/// <summary>
		/// Inverse of GetHeight. With a handle or an Inch, the pixel value is turned into 0.01 mm
		/// and stored through MMHeight, which copies a shared image and fires Changed. With Inch 0
		/// and no handle, the value goes straight into FTempHeight of the current image, with
		/// neither a copy nor Changed. Example: 96 pixels with Inch set at 96 per inch gives
		/// MMHeight 2540.
		/// </summary>
		protected internal override void SetHeight(int Value)
		{
			TMetafileImage Image;
			tagENHMETAHEADER Info = default(tagENHMETAHEADER);
			if (this.FImage == null) {
				this.NewImage();
			}
			Image = this.FImage;
			if (Image.FInch == 0) {
				if (Image.FHandle == System.IntPtr.Zero) {
					Image.FTempHeight = Value;
				}
				else {
					Borland.Vcl.Units.Windows.GetEnhMetaFileHeader(Image.FHandle, (uint) System.Runtime.InteropServices.Marshal.SizeOf(Info), out Info);
					this.MMHeight = Borland.Vcl.Units.Windows.MulDiv(Value, Info.szlMillimeters.cy * 100, Info.szlDevice.cy);
				}
			}
			else {
				this.MMHeight = Borland.Vcl.Units.Windows.MulDiv(Value, 2540, Borland.Vcl.Units.Graphics.ScreenLogPixels);
			}
		}
		
		/// <summary>
		/// Empty, so Transparent keeps the value the constructor set.
		/// </summary>
		protected internal override void SetTransparent(bool Value)
		{
		}
		
		/// <summary>
		/// Width twin of SetHeight, using MMWidth, the cx fields and FTempWidth.
		/// </summary>
		protected internal override void SetWidth(int Value)
		{
			TMetafileImage Image;
			tagENHMETAHEADER Info = default(tagENHMETAHEADER);
			if (this.FImage == null) {
				this.NewImage();
			}
			Image = this.FImage;
			if (Image.FInch == 0) {
				if (Image.FHandle == System.IntPtr.Zero) {
					Image.FTempWidth = Value;
				}
				else {
					Borland.Vcl.Units.Windows.GetEnhMetaFileHeader(Image.FHandle, (uint) System.Runtime.InteropServices.Marshal.SizeOf(Info), out Info);
					this.MMWidth = Borland.Vcl.Units.Windows.MulDiv(Value, Info.szlMillimeters.cx * 100, Info.szlDevice.cx);
				}
			}
			else {
				this.MMWidth = Borland.Vcl.Units.Windows.MulDiv(Value, 2540, Borland.Vcl.Units.Graphics.ScreenLogPixels);
			}
		}
		
		/// <summary>
		/// Peeks at the header without moving the stream: it reads the header, seeks back, then
		/// checks the record type and signature. Returns false unless more bytes remain than the
		/// header holds; Test stays zeroed in that case.
		/// </summary>
		protected internal unsafe bool TestEMF(TStream Stream)
		{
			int Size;
			int StreamRemain;
			Size = sizeof(tagENHMETAHEADER);
			byte[] Buffer;
			tagENHMETAHEADER Test = default(tagENHMETAHEADER);
			bool Result;
			StreamRemain = (int) (Stream.Size - Stream.Position);
			if (StreamRemain > Size) {
				Buffer = new byte[Size];
				Stream.Read(ref Buffer, Size);
				Stream.Seek(-Size, TSeekOrigin.soCurrent);
				Test = (tagENHMETAHEADER) Borland.Vcl.Units.WinUtils.BytesToStructure(Buffer, typeof(tagENHMETAHEADER));
			}
			Result = (StreamRemain > sizeof(tagENHMETAHEADER)) && Test.iType == 1u && Test.dSignature == 1179469088u;
			return Result;
		}
		
		/// <summary>
		/// Writes a 4-byte placeholder and remembers where it starts, then writes the picture. It
		/// goes back to fill in the byte count from the placeholder to the end of the stream, and
		/// returns to the end. Example: a placeholder at 10 and 100 bytes of picture leave a
		/// 114-byte stream, so 104 is written, the count ReadData expects. With no image, nothing
		/// is written, not even the count.
		/// </summary>
		protected internal override void WriteData(TStream Stream)
		{
			int Count;
			if (!(this.FImage == null)) {
				Count = 0;
				Stream.Write(Count, 4);
				Count = (int) (Stream.Position - 4);
				if (this.Enhanced) {
					this.WriteEMFStream(Stream);
				}
				else {
					this.WriteWMFStream(Stream);
				}
				Stream.Seek(Count, TSeekOrigin.soBeginning);
				Count = (int) (Stream.Size - Count);
				Stream.Write(Count, 4);
				Stream.Seek(0, TSeekOrigin.soEnd);
			}
		}
		
		/// <summary>
		/// Queries the size first, then copies the bits; a zero count writes nothing.
		/// </summary>
		protected internal void WriteEMFStream(TStream Stream)
		{
			int Count;
			byte[] Buffer;
			if (this.FImage != null) {
				Count = (int) Borland.Vcl.Units.Windows.GetEnhMetaFileBits(this.FImage.FHandle, 0, System.IntPtr.Zero);
				if (Count != 0) {
					Buffer = new byte[Count];
					Borland.Vcl.Units.Windows.GetEnhMetaFileBits(this.FImage.FHandle, (uint) Count, Buffer);
					Stream.WriteBuffer(Buffer, Count);
				}
			}
		}
		
		/// <summary>
		/// Reads an enhanced metafile that starts at the current position; its header gives the
		/// byte count. The frame in the header (0.01 mm) becomes the size.
		/// </summary>
		protected internal unsafe void ReadEMFStream(TStream Stream)
		{
			int Size = sizeof(tagENHMETAHEADER);
			byte[] HeaderBytes = new byte[Size];
			Stream.Read(ref HeaderBytes, Size);
			// The seek back lets the next read take the header too, because nBytes covers the
			// whole metafile including its header.
			Stream.Seek(-Size, TSeekOrigin.soCurrent);
			tagENHMETAHEADER Header = (tagENHMETAHEADER) Borland.Vcl.Units.WinUtils.BytesToStructure(HeaderBytes, typeof(tagENHMETAHEADER));
			int Length = (int) Header.nBytes;
			byte[] Buffer = new byte[Length];
			Stream.Read(ref Buffer, Length);
			nint Handle = Borland.Vcl.Units.Windows.SetEnhMetaFileBits((uint) Length, Buffer);
			if (Handle == System.IntPtr.Zero) {
				Borland.Vcl.Units.Graphics.InvalidMetafile();
			}
			// The handle goes into a fresh image, so no other holder's image is touched; FInch 0
			// sends later size conversions through the header's device sizes.
			this.NewImage();
			this.FImage.FHandle = Handle;
			this.FImage.FWidth = Header.rclFrame.Right - Header.rclFrame.Left;
			this.FImage.FHeight = Header.rclFrame.Bottom - Header.rclFrame.Top;
			this.FImage.FInch = 0;
			this.FEnhanced = true;
		}
		
		/// <summary>
		/// Reads Length bytes of a placeable Windows metafile: the 22-byte header (key and
		/// checksum checked), then the metafile records. The box in the header, in 1/Inch inch,
		/// becomes the size in 0.01 mm.
		/// </summary>
		protected internal unsafe void ReadWMFStream(TStream Stream, int Length)
		{
			TMetafileHeader WMF;
			int Size = sizeof(TMetafileHeader);
			if (Length < Size) {
				Borland.Vcl.Units.Graphics.InvalidMetafile();
			}
			byte[] HeaderBytes = new byte[Size];
			Stream.Read(ref HeaderBytes, Size);
			WMF = (TMetafileHeader) Borland.Vcl.Units.WinUtils.BytesToStructure(HeaderBytes, typeof(TMetafileHeader));
			// Inch must be nonzero because it is the divisor below, and the stored checksum must
			// match the one recomputed from the header.
			if (WMF.Key != TMetafileHeader.AldusKey || WMF.Inch == 0 || Borland.Vcl.Units.Graphics.ComputeAldusChecksum(ref WMF) != WMF.CheckSum) {
				Borland.Vcl.Units.Graphics.InvalidMetafile();
			}
			byte[] Bits = new byte[Length - Size];
			Stream.Read(ref Bits, Length - Size);
			// SetWinMetaFileBits turns the Windows metafile into an enhanced metafile handle, so
			// the image holds an enhanced handle either way. FEnhanced false records that saves
			// should write a Windows metafile again.
			nint Handle = Borland.Vcl.Units.Windows.SetWinMetaFileBits((uint) Bits.Length, Bits, System.IntPtr.Zero, System.IntPtr.Zero);
			if (Handle == System.IntPtr.Zero) {
				Borland.Vcl.Units.Graphics.InvalidMetafile();
			}
			this.NewImage();
			this.FImage.FHandle = Handle;
			// Example: a box 1440 units wide at Inch 1440 is one inch, so FWidth becomes 2540.
			this.FImage.FWidth = Borland.Vcl.Units.Windows.MulDiv(WMF.Box.Right - WMF.Box.Left, 2540, WMF.Inch);
			this.FImage.FHeight = Borland.Vcl.Units.Windows.MulDiv(WMF.Box.Bottom - WMF.Box.Top, 2540, WMF.Inch);
			this.FImage.FInch = WMF.Inch;
			this.FEnhanced = false;
		}
		
		/// <summary>
		/// Writes the picture as a placeable Windows metafile. Without an Inch of its own, the box
		/// is given in 0.01 mm (2540 to the inch).
		/// </summary>
		protected internal void WriteWMFStream(TStream Stream)
		{
			TMetafileHeader WMF = default(TMetafileHeader);
			byte[] Bits;
			int Length;
			if (this.FImage == null) {
				return;
			}
			WMF.Key = TMetafileHeader.AldusKey;
			// Left and Top stay 0 from the default, so the box starts at the origin. Example:
			// FWidth 2540 with Inch 0 gives Inch 2540 and Right 2540; with Inch 96 it gives Right
			// 96.
			WMF.Inch = (this.FImage.FInch != 0) ? this.FImage.FInch : (ushort) 2540;
			WMF.Box.Right = (short) Borland.Vcl.Units.Windows.MulDiv(this.FImage.FWidth, WMF.Inch, 2540);
			WMF.Box.Bottom = (short) Borland.Vcl.Units.Windows.MulDiv(this.FImage.FHeight, WMF.Inch, 2540);
			// Computed last so it covers Key, Inch and Box as set above.
			WMF.CheckSum = Borland.Vcl.Units.Graphics.ComputeAldusChecksum(ref WMF);
			// 8 is MM_ANISOTROPIC. The first call only asks for the size.
			Length = (int) Borland.Vcl.Units.Windows.GetWinMetaFileBits(this.FImage.FHandle, 0, null, 8, System.IntPtr.Zero);
			Bits = new byte[Length];
			if (Length != 0) {
				Borland.Vcl.Units.Windows.GetWinMetaFileBits(this.FImage.FHandle, (uint) Length, Bits, 8, System.IntPtr.Zero);
			}
			// When the size query gave 0, only the header is written.
			byte[] HeaderBytes = Borland.Vcl.Units.WinUtils.StructureToBytes(WMF);
			Stream.WriteBuffer(HeaderBytes, HeaderBytes.Length);
			if (Length != 0) {
				Stream.WriteBuffer(Bits, Length);
			}
		}
		
		/// <summary>
		/// Takes ownership of an enhanced-metafile handle; its header frame (0.01 mm) becomes the
		/// size. A handle the host cannot describe is not a metafile.
		/// </summary>
		internal void SetHandle([THandle()] nint Value)
		{
			tagENHMETAHEADER Header = default(tagENHMETAHEADER);
			if (Value != System.IntPtr.Zero && Borland.Vcl.Units.Windows.GetEnhMetaFileHeader(Value, (uint) System.Runtime.InteropServices.Marshal.SizeOf(Header), out Header) == 0) {
				Borland.Vcl.Units.Graphics.InvalidMetafile();
			}
			// UniqueImage first, so an image shared with other objects keeps its handle. The old
			// handle of the now private image is then deleted and its palette dropped, leaving
			// Value as the image's only handle.
			this.UniqueImage();
			if (this.FImage.FHandle != System.IntPtr.Zero) {
				Borland.Vcl.Units.Windows.DeleteEnhMetaFile(this.FImage.FHandle);
			}
			Borland.Vcl.Units.Graphics.InternalDeletePalette(this.FImage.FPalette);
			this.FImage.FPalette = System.IntPtr.Zero;
			this.FImage.FHandle = Value;
			this.FImage.FTempWidth = 0;
			this.FImage.FTempHeight = 0;
			// A zero Value leaves FWidth and FHeight as they were. Inch is not reset here.
			if (Value != System.IntPtr.Zero) {
				this.FImage.FWidth = Header.rclFrame.Right - Header.rclFrame.Left;
				this.FImage.FHeight = Header.rclFrame.Bottom - Header.rclFrame.Top;
			}
			this.PaletteModified = this.Palette != System.IntPtr.Zero;
			this.Changed(this);
		}
		
		/// <summary>
		/// Format 14 (CF_ENHMETAFILE) gives an enhanced-metafile handle, which is copied. Format 3
		/// (CF_METAFILEPICT) gives global memory holding a METAFILEPICT, whose Windows metafile is
		/// converted. Any other format is not a metafile.
		/// </summary>
		public override void LoadFromClipboardFormat(ushort AFormat, [THandle()] nint AData, [THandle()] nint APalette)
		{
			nint Handle = System.IntPtr.Zero;
			if (AFormat == 14 && AData != System.IntPtr.Zero) {
				Handle = Borland.Vcl.Units.Windows.CopyEnhMetaFile(AData, System.IntPtr.Zero);
			}
			else if (AFormat == 3 && AData != System.IntPtr.Zero) {
				// The METAFILEPICT is read only while the memory is locked; the finally block
				// unlocks it even if the copy fails.
				nint Data = Borland.Vcl.Units.Windows.GlobalLock(AData);
				if (Data != System.IntPtr.Zero) {
					try
					{
						tagMETAFILEPICT Pict = (tagMETAFILEPICT) System.Runtime.InteropServices.Marshal.PtrToStructure(Data, typeof(tagMETAFILEPICT));
						int Length = (int) Borland.Vcl.Units.Windows.GetMetaFileBitsEx(Pict.hMF, 0, null);
						if (Length != 0) {
							byte[] Bits = new byte[Length];
							Borland.Vcl.Units.Windows.GetMetaFileBitsEx(Pict.hMF, (uint) Length, Bits);
							// The locked METAFILEPICT is passed along so the conversion can use
							// its mapping mode and extents.
							Handle = Borland.Vcl.Units.Windows.SetWinMetaFileBits((uint) Length, Bits, System.IntPtr.Zero, Data);
						}
					}
					finally
					{
						Borland.Vcl.Units.Windows.GlobalUnlock(AData);
					}
				}
			}
			else {
				Borland.Vcl.Units.Graphics.InvalidGraphic(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.Consts), "Borland.Vcl.Consts:SUnknownClipboardFormat"));
			}
			if (Handle == System.IntPtr.Zero) {
				Borland.Vcl.Units.Graphics.InvalidMetafile();
			}
			// SetHandle then replaces a fresh image with no handle, so no existing handle is
			// deleted.
			this.NewImage();
			this.FEnhanced = true;
			this.SetHandle(Handle);
		}
		
		/// <summary>
		/// Starts enhanced and transparent, with an image created by Assign(null), so a new
		/// metafile has FImage set and Empty is false.
		/// </summary>
		public TMetafile(): base()
		{
			this.FEnhanced = true;
			this.FTransparent = true;
			this.Assign(null);
		}
		
		/// <summary>
		/// Class reference for TMetafile, chained to TGraphic's through FClassParent;
		/// CreateInstance builds a new TMetafile.
		/// </summary>
		[System.CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public class MetafileClass: TGraphic.GraphicClass
		{
			public static TMetafile.MetafileClass Instance5;
			public MetafileClass(): base()
			{
				this.FInstanceTypeHandle = typeof(TMetafile).TypeHandle;
				this.FClassParent = TGraphic.GraphicClass.Instance;
			}
			
			static MetafileClass()
			{
				Instance5 = new TMetafile.MetafileClass();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TMetafile).TypeHandle);
			}
			
			public override object CreateInstance()
			{
				return new TMetafile();
			}
		}
		
		static TMetafile()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Graphics).TypeHandle);
		}
		
		/// <summary>
		/// Releases this object's reference to the image once; later calls do nothing. The field
		/// keeps pointing at the image.
		/// </summary>
		public virtual void Dispose()
		{
			if (!this.Disposed_) {
				this.FImage.Release();
				this.Disposed_ = true;
			}
		}
		
		/// <summary>
		/// Shared image. Each TMetafile holding it counts one reference, taken with Reference and
		/// returned with Release.
		/// </summary>
		internal TMetafileImage FImage;
		
		/// <summary>
		/// Chooses the format SaveToStream and WriteData produce; loading sets it from what was
		/// read.
		/// </summary>
		internal bool FEnhanced;
		
		protected internal bool Disposed_;
		
		/// <summary>
		/// Replaces the image with a fresh one holding no handle. Objects sharing the old image are
		/// unaffected, and no Changed fires.
		/// </summary>
		public void Clear()
		{
			this.NewImage();
		}
		
		public bool HandleAllocated()
		{
			bool Result;
			if ((this.FImage != null) && ! (this.FImage.FHandle == System.IntPtr.Zero)) {
				Result = true;
			}
			else {
				Result = false;
			}
			return Result;
		}
		
		/// <summary>
		/// Reads from the current position; a Windows metafile is assumed to run to the end of the
		/// stream.
		/// </summary>
		public override void LoadFromStream(TStream Stream)
		{
			if (this.TestEMF(Stream)) {
				this.ReadEMFStream(Stream);
			}
			else {
				this.ReadWMFStream(Stream, (int) (Stream.Size - Stream.Position));
			}
			this.PaletteModified = this.Palette != System.IntPtr.Zero;
			this.Changed(this);
		}
		
		/// <summary>
		/// An extension of ".wmf" in any case, such as "Pic.WMF", forces a Windows metafile for
		/// this save; any other extension keeps the current format. Enhanced is restored in
		/// finally, even when the write fails.
		/// </summary>
		public override void SaveToFile([System.Runtime.InteropServices.In()] string Filename)
		{
			bool TempEMFFlag;
			string Ext;
			string LowerExt;
			TempEMFFlag = this.Enhanced;
			try
			{
				Ext = System.IO.Path.GetExtension(Filename);
				if ((Ext != null)) LowerExt = Ext.ToLower();
				else LowerExt = "";
				if (LowerExt == ".wmf") {
					this.Enhanced = false;
				}
				base.SaveToFile(Filename);
			}
			finally
			{
				this.Enhanced = TempEMFFlag;
			}
		}
		
		/// <summary>
		/// Writes the bare picture, without the 4-byte count that WriteData puts in front.
		/// </summary>
		public override void SaveToStream(TStream Stream)
		{
			if (!(this.FImage == null)) {
				if (this.Enhanced) {
					this.WriteEMFStream(Stream);
				}
				else {
					this.WriteWMFStream(Stream);
				}
			}
		}
		
		/// <summary>
		/// Offers format 14 with a fresh copy of the handle, which the receiver owns, and no
		/// palette. With no image, the ref arguments are left as given.
		/// </summary>
		public override void SaveToClipboardFormat(ref ushort AFormat, [THandle()] ref nint AData, [THandle()] ref nint APalette)
		{
			if (!(this.FImage == null)) {
				AFormat = 14;
				APalette = System.IntPtr.Zero;
				AData = Borland.Vcl.Units.Windows.CopyEnhMetaFile(this.FImage.FHandle, System.IntPtr.Zero);
			}
		}
		
		/// <summary>
		/// A TMetafile source is shared, not copied: this object drops its image and takes a
		/// reference to the source's, along with its Enhanced flag. Null gives a fresh enhanced
		/// image. PaletteModified is true only when the palette handle differs from before and is
		/// nonzero; reading Palette builds it for the new image. Other sources go to
		/// TPersistentHelper.
		/// </summary>
		public override void Assign(System.MarshalByRefObject Source)
		{
			nint OldPal;
			bool Value;
			if ((Source == null) || Source is TMetafile) {
				OldPal = System.IntPtr.Zero;
				if (!(this.FImage == null)) {
					OldPal = this.FImage.FPalette;
					this.FImage.Release();
				}
				if (!(Source == null)) {
					this.FImage = (Source as TMetafile).FImage;
					this.FEnhanced = (Source as TMetafile).Enhanced;
				}
				else {
					this.FImage = new TMetafileImage();
					this.FEnhanced = true;
				}
				this.FImage.Reference();
				if (OldPal != this.Palette && this.Palette != System.IntPtr.Zero) {
					Value = true;
				}
				else {
					Value = false;
				}
				this.PaletteModified = Value;
				this.Changed(this);
			}
			else {
				base.Assign(Source);
			}
		}
		
		/// <summary>
		/// Hands the handle to the caller, who then owns it. UniqueImage runs first so other
		/// objects sharing the image keep theirs. The sizes stay, and no Changed fires.
		/// </summary>
		[return: THandle()]
		public nint ReleaseHandle()
		{
			this.UniqueImage();
			nint Result = this.FImage.FHandle;
			this.FImage.FHandle = System.IntPtr.Zero;
			return Result;
		}
		
		/// <summary>
		/// Does what SetWidth and SetHeight do, in one call. With Inch 0 and no handle, both values
		/// go to the pending fields without an event.
		/// </summary>
		public override void SetSize(int AWidth, int AHeight)
		{
			TMetafileImage Image;
			tagENHMETAHEADER Info = default(tagENHMETAHEADER);
			if (this.FImage == null) {
				this.NewImage();
			}
			Image = this.FImage;
			if (Image.FInch == 0) {
				if (Image.FHandle == System.IntPtr.Zero) {
					Image.FTempWidth = AWidth;
					Image.FTempHeight = AHeight;
				}
				else {
					Borland.Vcl.Units.Windows.GetEnhMetaFileHeader(Image.FHandle, (uint) System.Runtime.InteropServices.Marshal.SizeOf(Info), out Info);
					this.MMWidth = Borland.Vcl.Units.Windows.MulDiv(AWidth, Info.szlMillimeters.cx * 100, Info.szlDevice.cx);
					this.MMHeight = Borland.Vcl.Units.Windows.MulDiv(AHeight, Info.szlMillimeters.cy * 100, Info.szlDevice.cy);
				}
			}
			else {
				this.MMWidth = Borland.Vcl.Units.Windows.MulDiv(AWidth, 2540, Borland.Vcl.Units.Graphics.ScreenLogPixels);
				this.MMHeight = Borland.Vcl.Units.Windows.MulDiv(AHeight, 2540, Borland.Vcl.Units.Graphics.ScreenLogPixels);
			}
		}
		
		[System.ComponentModel.Browsable(false)]
		public string CreatedBy
		{
			get
			{
				string Result = this.GetAuthor();
				return Result;
			}
		}
		
		[System.ComponentModel.Browsable(false)]
		public string Description
		{
			get
			{
				string Result = this.GetDesc();
				return Result;
			}
		}
		
		/// <summary>
		/// The setter only switches the save format; it converts nothing and fires no Changed.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public bool Enhanced
		{
			get
			{
				return this.FEnhanced;
			}
			set
			{
				this.FEnhanced = value;
			}
		}
		
		[System.ComponentModel.Browsable(false)]
		[THandle()]
		public nint Handle
		{
			[return: THandle()]
			get
			{
				nint Result = this.GetHandle();
				return Result;
			}
			
			[param: THandle()]
			set
			{
				this.SetHandle(value);
			}
		}
		
		[System.ComponentModel.Browsable(false)]
		public int MMWidth
		{
			get
			{
				int Result = this.GetMMWidth();
				return Result;
			}
			set
			{
				this.SetMMWidth(value);
			}
		}
		
		[System.ComponentModel.Browsable(false)]
		public int MMHeight
		{
			get
			{
				int Result = this.GetMMHeight();
				return Result;
			}
			set
			{
				this.SetMMHeight(value);
			}
		}
		
		/// <summary>
		/// 0 means sizes convert through the metafile header. Any other value makes them convert
		/// through the screen's pixels per inch, and it is written as the placeable header's units
		/// per inch.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public ushort Inch
		{
			get
			{
				ushort Result = this.GetInch();
				return Result;
			}
			set
			{
				this.SetInch(value);
			}
		}
	}
}
