// Stand-in for the Windows host, GDI part (see Windows.cs): device contexts, pens, brushes,
// fonts, bitmaps, palettes, metafiles and the drawing calls. This machine has no display and no
// GDI, so no object is ever created or drawn: every function returns the plain "nothing
// happened" value (a zero handle, 0, false, an all-zero record). Only MulDiv, which is plain
// arithmetic, computes its result.
namespace Borland.Vcl
{
	using System;
	using System.Runtime.InteropServices;

	[StructLayout(LayoutKind.Sequential)]
	public struct tagBITMAP
	{
		public int bmType;
		public int bmWidth;
		public int bmHeight;
		public int bmWidthBytes;
		public ushort bmPlanes;
		public ushort bmBitsPixel;
		public IntPtr bmBits;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct tagBITMAPINFOHEADER
	{
		public uint biSize;
		public int biWidth;
		public int biHeight;
		public ushort biPlanes;
		public ushort biBitCount;
		public uint biCompression;
		public uint biSizeImage;
		public int biXPelsPerMeter;
		public int biYPelsPerMeter;
		public uint biClrUsed;
		public uint biClrImportant;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct tagRGBQUAD
	{
		public byte rgbBlue;
		public byte rgbGreen;
		public byte rgbRed;
		public byte rgbReserved;
	}

	/// <summary>
	/// What GetObject reports for a DIB section. dsBitfields is an array, so a copy of the record
	/// shares it until MakeUnique gives the copy its own.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct tagDIBSECTION
	{
		public tagBITMAP dsBm;
		public tagBITMAPINFOHEADER dsBmih;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		public uint[] dsBitfields;
		public IntPtr dshSection;
		public uint dsOffset;

		public void __Initialize__()
		{
			dsBitfields = new uint[3];
		}

		public void MakeUnique()
		{
			if (dsBitfields != null)
				dsBitfields = (uint[])dsBitfields.Clone();
			else
				dsBitfields = new uint[3];
		}
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct tagSIZE
	{
		public int cx;
		public int cy;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct _SMALL_RECT
	{
		public short Left;
		public short Top;
		public short Right;
		public short Bottom;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct tagENHMETAHEADER
	{
		public uint iType;
		public uint nSize;
		public TRect rclBounds;
		public TRect rclFrame;
		public uint dSignature;
		public uint nVersion;
		public uint nBytes;
		public uint nRecords;
		public ushort nHandles;
		public ushort sReserved;
		public uint nDescription;
		public uint offDescription;
		public uint nPalEntries;
		public tagSIZE szlDevice;
		public tagSIZE szlMillimeters;
	}

	/// <summary>
	/// A logical palette of up to 256 entries (PALETTEENTRY values as uint).
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct TMaxLogPalette
	{
		public ushort palVersion;
		public ushort palNumEntries;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
		public uint[] palPalEntry;

		public void __Initialize__()
		{
			palPalEntry = new uint[256];
		}
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct tagLOGPEN
	{
		public uint lopnStyle;
		public TPoint lopnWidth;
		public uint lopnColor;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct tagEXTLOGPEN
	{
		public uint elpPenStyle;
		public uint elpWidth;
		public uint elpBrushStyle;
		public uint elpColor;
		public IntPtr elpHatch;
		public uint elpNumEntries;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
		public uint[] elpStyleEntry;

		/// <summary>
		/// Gives the style-entry array its one slot when it has none yet.
		/// </summary>
		public void __Initialize__()
		{
			if (elpStyleEntry == null)
				elpStyleEntry = new uint[1];
		}
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct tagLOGBRUSH
	{
		public uint lbStyle;
		public uint lbColor;
		public IntPtr lbHatch;
	}

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
	public struct tagLOGFONT
	{
		public int lfHeight;
		public int lfWidth;
		public int lfEscapement;
		public int lfOrientation;
		public int lfWeight;
		public byte lfItalic;
		public byte lfUnderline;
		public byte lfStrikeOut;
		public byte lfCharSet;
		public byte lfOutPrecision;
		public byte lfClipPrecision;
		public byte lfQuality;
		public byte lfPitchAndFamily;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
		public string lfFaceName;
	}

	/// <summary>
	/// A Windows metafile on the clipboard: its mapping mode, its size (in 0.01 mm for the
	/// isotropic and anisotropic modes) and the metafile handle.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct tagMETAFILEPICT
	{
		public int mm;
		public int xExt;
		public int yExt;
		public IntPtr hMF;
	}

	/// <summary>
	/// Holds only height, ascent, descent and character set, unlike the Windows TEXTMETRIC, which
	/// has many more fields, several of them between tmDescent and tmCharSet.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct tagTEXTMETRIC
	{
		public int tmHeight;
		public int tmAscent;
		public int tmDescent;
		public byte tmCharSet;
	}
}

namespace Borland.Vcl.Units
{
	using System;
	using System.Text;
	using Borland.Delphi;
	using Borland.Vcl;

	public sealed partial class Windows
	{
		public const int IMAGE_BITMAP = 0;
		public const int LR_DEFAULTSIZE = 0x40;
		public const int LR_CREATEDIBSECTION = 0x2000;

		/// <summary>
		/// Number * Numerator / Denominator with a 64-bit intermediate, rounded half away from
		/// zero; -1 when Denominator is 0 or the result does not fit in an int.
		/// </summary>
		public static int MulDiv(int nNumber, int nNumerator, int nDenominator)
		{
			if (nDenominator == 0)
				return -1;
			long Product = (long)nNumber * nNumerator;
			long Remainder;
			long Result = Math.DivRem(Product, nDenominator, out Remainder);
			if (2 * Math.Abs(Remainder) >= Math.Abs((long)nDenominator))
				Result += ((Product < 0) != (nDenominator < 0)) ? -1 : 1;
			if (Result > int.MaxValue || Result < int.MinValue)
				return -1;
			return (int)Result;
		}

		// Device contexts
		public static IntPtr GetDC(IntPtr hWnd) { return IntPtr.Zero; }
		/// <summary>
		/// Releases nothing and returns 0, where Windows returns 1 when it releases the context.
		/// </summary>
		public static int ReleaseDC(IntPtr hWnd, IntPtr hDC) { return 0; }
		public static IntPtr CreateCompatibleDC(IntPtr hdc) { return IntPtr.Zero; }
		public static LongBool DeleteDC(IntPtr hdc) { return (LongBool)0; }
		/// <summary>
		/// Every index reads 0 here, where Windows reports the device's value, such as its pixels
		/// per logical inch.
		/// </summary>
		public static int GetDeviceCaps(IntPtr hdc, int nIndex) { return 0; }
		public static LongBool GdiFlush() { return (LongBool)0; }

		// Objects
		public static IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj) { return IntPtr.Zero; }
		public static LongBool DeleteObject(IntPtr hObject) { return (LongBool)0; }
		/// <summary>
		/// Even a stock object such as the white brush comes back as handle 0; on Windows stock
		/// objects always exist.
		/// </summary>
		public static IntPtr GetStockObject(int fnObject) { return IntPtr.Zero; }
		public static LongBool UnrealizeObject(IntPtr hgdiobj) { return (LongBool)0; }
		/// <summary>
		/// Each overload copies nothing and returns 0 bytes, so typed records come back all zero,
		/// with only fresh empty arrays where a record has one; Windows fills the buffer with the
		/// object's description.
		/// </summary>
		public static int GetObject(IntPtr hgdiobj, int cbBuffer, IntPtr lpvObject) { return 0; }
		public static int GetObject(IntPtr hgdiobj, int cbBuffer, out int lpvObject) { lpvObject = 0; return 0; }
		public static int GetObject(IntPtr hgdiobj, int cbBuffer, out tagDIBSECTION lpvObject) { lpvObject = default(tagDIBSECTION); lpvObject.__Initialize__(); return 0; }
		public static int GetObject(IntPtr hgdiobj, int cbBuffer, out tagLOGPEN lpvObject) { lpvObject = default(tagLOGPEN); return 0; }
		public static int GetObject(IntPtr hgdiobj, int cbBuffer, out tagEXTLOGPEN lpvObject) { lpvObject = default(tagEXTLOGPEN); lpvObject.__Initialize__(); return 0; }
		public static int GetObject(IntPtr hgdiobj, int cbBuffer, out tagLOGBRUSH lpvObject) { lpvObject = default(tagLOGBRUSH); return 0; }
		public static int GetObject(IntPtr hgdiobj, int cbBuffer, out tagLOGFONT lpvObject) { lpvObject = default(tagLOGFONT); return 0; }
		/// <summary>
		/// No font, pen or brush is made, so each of these returns handle 0 where Windows returns a
		/// new object.
		/// </summary>
		public static IntPtr CreateFontIndirect(ref tagLOGFONT lplf) { return IntPtr.Zero; }
		public static IntPtr CreatePen(int fnPenStyle, int nWidth, uint crColor) { return IntPtr.Zero; }
		public static IntPtr CreateSolidBrush(uint crColor) { return IntPtr.Zero; }
		public static IntPtr CreateHatchBrush(int fnStyle, uint clrref) { return IntPtr.Zero; }
		public static IntPtr CreatePatternBrush(IntPtr hbmp) { return IntPtr.Zero; }
		public static LongBool GetTextMetrics(IntPtr hdc, out tagTEXTMETRIC lptm) { lptm = default(tagTEXTMETRIC); return (LongBool)0; }
		/// <summary>
		/// The size comes back 0 by 0 and the call fails, where Windows gives the string's extent
		/// in the selected font.
		/// </summary>
		public static LongBool GetTextExtentPoint32(IntPtr hdc, string lpString, int c, out TSize lpSize) { lpSize = default(TSize); return (LongBool)0; }
		public static IntPtr LoadIcon(IntPtr hInstance, int lpIconName) { return IntPtr.Zero; }
		public static IntPtr LoadImage(IntPtr hinst, string lpszName, uint uType, int cxDesired, int cyDesired, uint fuLoad) { return IntPtr.Zero; }
		public static IntPtr LoadImage(IntPtr hinst, int lpszName, uint uType, int cxDesired, int cyDesired, uint fuLoad) { return IntPtr.Zero; }
		public static LongBool DestroyIcon(IntPtr hIcon) { return (LongBool)0; }
		public static LongBool DrawIcon(IntPtr hDC, int X, int Y, IntPtr hIcon) { return (LongBool)0; }
		public static LongBool DrawIconEx(IntPtr hdc, int xLeft, int yTop, IntPtr hIcon, int cxWidth, int cyWidth, uint istepIfAniCur, IntPtr hbrFlickerFreeDraw, uint diFlags) { return (LongBool)0; }

		/// <summary>
		/// With no display there are no system colours; every one reads as black.
		/// </summary>
		public static uint GetSysColor(int nIndex) { return 0; }

		// Colours and modes
		public static uint SetBkColor(IntPtr hdc, uint crColor) { return 0; }
		/// <summary>
		/// These return 0 whatever was set before, where Windows returns the previous colour or
		/// mode.
		/// </summary>
		public static uint SetTextColor(IntPtr hdc, uint crColor) { return 0; }
		public static int SetBkMode(IntPtr hdc, int iBkMode) { return 0; }
		public static int SetROP2(IntPtr hdc, int fnDrawMode) { return 0; }
		public static int SetStretchBltMode(IntPtr hdc, int iStretchMode) { return 0; }
		public static LongBool GetBrushOrgEx(IntPtr hdc, out TPoint lppt) { lppt = default(TPoint); return (LongBool)0; }
		public static LongBool SetBrushOrgEx(IntPtr hdc, int nXOrg, int nYOrg, out TPoint lppt) { lppt = default(TPoint); return (LongBool)0; }
		public static LongBool GetWindowOrgEx(IntPtr hdc, out TPoint lpPoint) { lpPoint = default(TPoint); return (LongBool)0; }
		public static LongBool GetCurrentPositionEx(IntPtr hdc, out TPoint lpPoint) { lpPoint = default(TPoint); return (LongBool)0; }
		public static int GetClipBox(IntPtr hdc, out TRect lprc) { lprc = default(TRect); return 0; }

		// Palettes
		public static IntPtr SelectPalette(IntPtr hdc, IntPtr hpal, bool bForceBackground) { return IntPtr.Zero; }
		public static IntPtr SelectPalette(IntPtr hdc, IntPtr hpal, LongBool bForceBackground) { return IntPtr.Zero; }
		public static uint RealizePalette(IntPtr hdc) { return 0; }
		public static IntPtr CreatePalette(ref TMaxLogPalette lplgpl) { return IntPtr.Zero; }
		public static IntPtr CreateHalftonePalette(IntPtr hdc) { return IntPtr.Zero; }
		public static uint GetPaletteEntries(IntPtr hpal, uint iStartIndex, uint nEntries, uint[] lppe) { return 0; }
		public static uint GetSystemPaletteEntries(IntPtr hdc, uint iStartIndex, uint nEntries, uint[] lppe) { return 0; }

		// Bitmaps
		public static IntPtr CreateCompatibleBitmap(IntPtr hdc, int nWidth, int nHeight) { return IntPtr.Zero; }
		public static IntPtr CreateDIBSection(IntPtr hdc, IntPtr pbmi, uint iUsage, out IntPtr ppvBits, IntPtr hSection, uint dwOffset) { ppvBits = IntPtr.Zero; return IntPtr.Zero; }
		public static int GetDIBits(IntPtr hdc, IntPtr hbmp, uint uStartScan, uint cScanLines, byte[] lpvBits, IntPtr lpbi, uint uUsage) { return 0; }
		public static uint GetDIBColorTable(IntPtr hdc, uint uStartIndex, uint cEntries, uint[] pColors) { return 0; }
		public static uint SetDIBColorTable(IntPtr hdc, uint uStartIndex, uint cEntries, uint[] pColors) { return 0; }
		public static LongBool StretchBlt(IntPtr hdcDest, int nXOriginDest, int nYOriginDest, int nWidthDest, int nHeightDest, IntPtr hdcSrc, int nXOriginSrc, int nYOriginSrc, int nWidthSrc, int nHeightSrc, uint dwRop) { return (LongBool)0; }
		public static LongBool BitBlt(IntPtr hdcDest, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, uint dwRop) { return (LongBool)0; }
		public static LongBool PatBlt(IntPtr hdc, int nXLeft, int nYLeft, int nWidth, int nHeight, uint dwRop) { return (LongBool)0; }
		public static IntPtr CreateBitmap(int nWidth, int nHeight, uint cPlanes, uint cBitsPerPel, IntPtr lpvBits) { return IntPtr.Zero; }
		public static LongBool MaskBlt(IntPtr hdcDest, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, IntPtr hbmMask, int xMask, int yMask, uint dwRop) { return (LongBool)0; }
		/// <summary>
		/// Every pixel reads as 0 (black), where Windows returns CLR_INVALID for a point outside
		/// the clipping region.
		/// </summary>
		public static uint GetPixel(IntPtr hdc, int nXPos, int nYPos) { return 0; }
		public static uint SetPixel(IntPtr hdc, int X, int Y, uint crColor) { return 0; }

		// Drawing
		public static LongBool MoveToEx(IntPtr hdc, int X, int Y, IntPtr lpPoint) { return (LongBool)0; }
		public static LongBool LineTo(IntPtr hdc, int nXEnd, int nYEnd) { return (LongBool)0; }
		public static LongBool Arc(IntPtr hdc, int X1, int Y1, int X2, int Y2, int X3, int Y3, int X4, int Y4) { return (LongBool)0; }
		public static LongBool Chord(IntPtr hdc, int X1, int Y1, int X2, int Y2, int X3, int Y3, int X4, int Y4) { return (LongBool)0; }
		public static LongBool Pie(IntPtr hdc, int X1, int Y1, int X2, int Y2, int X3, int Y3, int X4, int Y4) { return (LongBool)0; }
		public static LongBool Ellipse(IntPtr hdc, int X1, int Y1, int X2, int Y2) { return (LongBool)0; }
		public static LongBool Rectangle(IntPtr hdc, int X1, int Y1, int X2, int Y2) { return (LongBool)0; }
		public static LongBool RoundRect(IntPtr hdc, int X1, int Y1, int X2, int Y2, int X3, int Y3) { return (LongBool)0; }
		public static LongBool Polygon(IntPtr hdc, TPoint[] lpPoints, int nCount) { return (LongBool)0; }
		public static LongBool Polyline(IntPtr hdc, TPoint[] lppt, int cPoints) { return (LongBool)0; }
		public static LongBool PolyBezier(IntPtr hdc, TPoint[] lppt, uint cPoints) { return (LongBool)0; }
		public static LongBool PolyBezierTo(IntPtr hdc, TPoint[] lppt, uint cCount) { return (LongBool)0; }
		public static LongBool ExtFloodFill(IntPtr hdc, int nXStart, int nYStart, uint crColor, uint fuFillType) { return (LongBool)0; }
		public static int FillRect(IntPtr hDC, ref TRect lprc, IntPtr hbr) { return 0; }
		public static int FrameRect(IntPtr hDC, ref TRect lprc, IntPtr hbr) { return 0; }
		public static LongBool DrawFocusRect(IntPtr hDC, ref TRect lprc) { return (LongBool)0; }
		public static LongBool ExtTextOut(IntPtr hdc, int X, int Y, int fuOptions, IntPtr lprc, string lpString, int cbCount, int[] lpDx) { return (LongBool)0; }
		public static LongBool ExtTextOut(IntPtr hdc, int X, int Y, int fuOptions, ref TRect lprc, string lpString, int cbCount, int[] lpDx) { return (LongBool)0; }
		/// <summary>
		/// Returns height 0 and leaves lprc as it was, even with DT_CALCRECT, which on Windows
		/// writes the measured rectangle back into lprc.
		/// </summary>
		public static int DrawTextEx(IntPtr hdc, string lpchText, int cchText, ref TRect lprc, uint dwDTFormat, IntPtr lpDTParams) { return 0; }
		public static int DrawTextEx(IntPtr hdc, StringBuilder lpchText, int cchText, ref TRect lprc, uint dwDTFormat, IntPtr lpDTParams) { return 0; }

		// Enhanced metafiles
		public static uint GetEnhMetaFileHeader(IntPtr hemf, uint cbBuffer, out tagENHMETAHEADER lpemh) { lpemh = default(tagENHMETAHEADER); return 0; }
		public static uint GetEnhMetaFileDescription(IntPtr hemf, uint cchBuffer, StringBuilder lpszDescription) { return 0; }
		public static uint GetEnhMetaFileDescription(IntPtr hemf, uint cchBuffer, byte[] lpszDescription) { return 0; }
		public static uint GetEnhMetaFilePaletteEntries(IntPtr hemf, uint cEntries, IntPtr lppe) { return 0; }
		public static uint GetEnhMetaFilePaletteEntries(IntPtr hemf, uint cEntries, uint[] lppe) { return 0; }
		public static uint GetEnhMetaFileBits(IntPtr hemf, uint cbBuffer, IntPtr lpbBuffer) { return 0; }
		public static uint GetEnhMetaFileBits(IntPtr hemf, uint cbBuffer, byte[] lpbBuffer) { return 0; }
		public static IntPtr SetEnhMetaFileBits(uint cbBuffer, byte[] lpData) { return IntPtr.Zero; }
		public static IntPtr SetWinMetaFileBits(uint cbBuffer, byte[] lpbBuffer, IntPtr hdcRef, IntPtr lpmfp) { return IntPtr.Zero; }
		public static uint GetWinMetaFileBits(IntPtr hemf, uint cbBuffer, byte[] lpbBuffer, int fnMapMode, IntPtr hdcRef) { return 0; }
		public static uint GetMetaFileBitsEx(IntPtr hmf, uint nSize, byte[] lpvData) { return 0; }
		public static IntPtr CopyEnhMetaFile(IntPtr hemfSrc, IntPtr lpszFile) { return IntPtr.Zero; }
		public static LongBool DeleteEnhMetaFile(IntPtr hemf) { return (LongBool)0; }
		public static LongBool PlayEnhMetaFile(IntPtr hdc, IntPtr hemf, ref TRect lpRect) { return (LongBool)0; }
	}
}
