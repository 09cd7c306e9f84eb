/*
 * Shared GDI state and helpers behind the graphics classes. They cover colour and charset name
 * tables, default font, pen and brush data, and reading existing pen, brush and font handles back
 * into those records. They also convert between logical palettes and DIB colour tables, size and
 * read DIBs, copy bitmaps, build masks and do transparent blits. The static constructor fills the
 * name tables, forces the class constructors of the units this code calls, then runs
 * InitializeGraphics, which sets the shared handles, managers and canvas lists in a fixed order.
 * Canvases reach each other through the CanvasList and BitmapCanvasList thread lists, which
 * PaletteChanged, FreeMemoryContexts and DeselectBitmap lock while they walk them.
 */
using System;
using System.Collections;
using Microsoft.Win32;
using System.Text;
using System.Drawing.Imaging;
using System.IO;
using System.Drawing;
using Borland.Delphi;
using Borland.Delphi.Units;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Borland.Vcl.Units
{
    public sealed partial class Graphics
    {
        /// <summary>
        /// Filled by InitDefFontData. GetHandleFontData starts each result from a clone of it, and
        /// IsDefaultFont compares against it by charset and name only.
        /// </summary>
        public static TFontData DefFontData;
        public static bool DDBsOnly = false;
        /// <summary>
        /// Read once from the screen DC in InitScreenLogPixels; InitDefFontData scales the default
        /// 8-point height by it.
        /// </summary>
        internal static int ScreenLogPixels;
        /// <summary>
        /// These stock and icon handles are fetched once in InitializeGraphics and are never
        /// deleted here.
        /// </summary>
        internal static IntPtr StockPen;
        internal static IntPtr StockBrush;
        internal static IntPtr StockFont;
        internal static IntPtr StockIcon;
        internal static object BitmapImageLock;
        /// <summary>
        /// Shared 16-colour palette built from SystemPaletteEntries. InternalDeletePalette refuses
        /// to delete its handle, and TransparentStretchBlt and SystemPaletteOverride read it.
        /// </summary>
        internal static TResHandleWrapper SystemPalette16;
        /// <summary>
        /// One cache each for fonts, pens and brushes. PaletteChanged clears the system-colour
        /// handles of the pen and brush managers but leaves the font manager alone.
        /// </summary>
        internal static TResourceManager FontManager;
        internal static TResourceManager PenManager;
        internal static TResourceManager BrushManager;
        /// <summary>
        /// Every canvas that PaletteChanged must lock and deselect. BitmapCanvasList holds only the
        /// bitmap canvases that FreeMemoryContexts and DeselectBitmap visit.
        /// </summary>
        internal static TThreadList CanvasList;
        /// <summary>
        /// Name tables used in both directions by the Ident/Color and Ident/Charset converters; the
        /// static constructor fills them.
        /// </summary>
        internal static readonly TIdentMapEntry[] Colors;
        internal static readonly TIdentMapEntry[] FontCharsets;
        /// <summary>
        /// Indexed by the pen style number a GDI pen reports. GetHandlePenData uses the LOGPEN
        /// style directly and the low four bits of an extended pen style, so entry 0 is psSolid and
        /// entry 5 is psClear.
        /// </summary>
        internal static readonly TPenStyle[] TPenStylesMap = new[] {
            TPenStyle.psSolid,
            TPenStyle.psDash,
            TPenStyle.psDot,
            TPenStyle.psDashDot,
            TPenStyle.psDashDotDot,
            TPenStyle.psClear,
            TPenStyle.psInsideFrame,
            TPenStyle.psUserStyle,
            TPenStyle.psAlternate
         };
        /// <summary>
        /// Created lazily by GetClipboardFormats; FileFormats is created the same way by
        /// GetFileFormats.
        /// </summary>
        internal static TClipboardFormats ClipboardFormats = null;
        internal static TFileFormatsList FileFormats = null;
        internal static TThreadList BitmapCanvasList = null;

        /// <summary>
        /// The 16 colours of SystemPalette16. They equal, in the same order, the first 16 values of
        /// the Colors table, and CreateSystemPalette may replace some of them with the device's own
        /// entries.
        /// </summary>
        internal static readonly TColor[] SystemPaletteEntries = new[] {
            (TColor)0,
            (TColor)128,
            (TColor)32768,
            (TColor)32896,
            (TColor)8388608,
            (TColor)8388736,
            (TColor)8421376,
            (TColor)8421504,
            (TColor)12632256,
            (TColor)255,
            (TColor)65280,
            (TColor)65535,
            (TColor)16711680,
            (TColor)16711935,
            (TColor)16776960,
            (TColor)16777215
        };
        internal static TPatternManager PatternManager;

        /// <summary>
        /// Runs once per type. The tables must exist before InitializeGraphics registers the
        /// converters that read them.
        /// </summary>
        static Graphics()
        {
            // Positive values are plain RGB colours with red in the low byte, as in clRed = 255.
            // Negative values carry a system colour index in the low byte that ColorToRGB
            // resolves. clDefault and clNone are the two large positive values.
            Colors = new TIdentMapEntry[52] {new TIdentMapEntry{Value=0, Name="clBlack"}, new TIdentMapEntry {Value=128, Name="clMaroon"}, new TIdentMapEntry{Value=32768, Name="clGreen"}, new TIdentMapEntry{Value=32896, Name="clOlive"}, new TIdentMapEntry{Value=8388608, Name="clNavy"}, new TIdentMapEntry {Value=8388736, Name="clPurple"}, new TIdentMapEntry {Value=8421376, Name="clTeal"}, new TIdentMapEntry {Value=8421504, Name="clGray"}, new TIdentMapEntry {Value=12632256, Name="clSilver"}, new TIdentMapEntry {Value=255, Name="clRed"}, new TIdentMapEntry {Value=65280, Name="clLime"}, new TIdentMapEntry {Value=65535, Name="clYellow"}, new TIdentMapEntry {Value=16711680, Name="clBlue"}, new TIdentMapEntry {Value=16711935, Name="clFuchsia"}, new TIdentMapEntry {Value=16776960, Name="clAqua"}, new TIdentMapEntry {Value=16777215, Name="clWhite"}, new TIdentMapEntry {Value=12639424, Name="clMoneyGreen"}, new TIdentMapEntry {Value=15780518, Name="clSkyBlue"}, new TIdentMapEntry {Value=15793151, Name="clCream"}, new TIdentMapEntry {Value=10789024, Name="clMedGray"}, new TIdentMapEntry {Value=-16777206, Name="clActiveBorder"}, new TIdentMapEntry {Value=-16777214, Name="clActiveCaption"}, new TIdentMapEntry {Value=-16777204, Name="clAppWorkSpace"}, new TIdentMapEntry {Value=-16777215, Name="clBackground"}, new TIdentMapEntry {Value=-16777201, Name="clBtnFace"}, new TIdentMapEntry {Value=-16777196, Name="clBtnHighlight"}, new TIdentMapEntry {Value=-16777200, Name="clBtnShadow"}, new TIdentMapEntry {Value=-16777198, Name="clBtnText"}, new TIdentMapEntry {Value=-16777207, Name="clCaptionText"}, new TIdentMapEntry {Value=536870912, Name="clDefault"}, new TIdentMapEntry {Value=-16777189, Name="clGradientActiveCaption"}, new TIdentMapEntry {Value=-16777188, Name="clGradientInactiveCaption"}, new TIdentMapEntry {Value=-16777199, Name="clGrayText"}, new TIdentMapEntry {Value=-16777203, Name="clHighlight"}, new TIdentMapEntry {Value=-16777202, Name="clHighlightText"}, new TIdentMapEntry {Value=-16777190, Name="clHotLight"}, new TIdentMapEntry {Value=-16777205, Name="clInactiveBorder"}, new TIdentMapEntry {Value=-16777213, Name="clInactiveCaption"}, new TIdentMapEntry {Value=-16777197, Name="clInactiveCaptionText"}, new TIdentMapEntry {Value=-16777192, Name="clInfoBk"}, new TIdentMapEntry {Value=-16777193, Name="clInfoText"}, new TIdentMapEntry {Value=-16777212, Name="clMenu"}, new TIdentMapEntry {Value=-16777186, Name="clMenuBar"}, new TIdentMapEntry {Value=-16777187, Name="clMenuHighlight"}, new TIdentMapEntry {Value=-16777209, Name="clMenuText"}, new TIdentMapEntry {Value=536870911, Name="clNone"}, new TIdentMapEntry {Value=-16777216, Name="clScrollBar"}, new TIdentMapEntry {Value=-16777195, Name="cl3DDkShadow"}, new TIdentMapEntry {Value=-16777194, Name="cl3DLight"}, new TIdentMapEntry {Value=-16777211, Name="clWindow"}, new TIdentMapEntry {Value=-16777210, Name="clWindowFrame"}, new TIdentMapEntry {Value=-16777208, Name="clWindowText"}};
            // Values match the lfCharSet numbers that GetHandleFontData copies into
            // TFontData.Charset.
            FontCharsets = new TIdentMapEntry[18] {new TIdentMapEntry {Value=0, Name="ANSI_CHARSET"}, 
            new TIdentMapEntry {Value = 1, Name = "DEFAULT_CHARSET"}, 
            new TIdentMapEntry {Value = 2, Name = "SYMBOL_CHARSET"}, 
            new TIdentMapEntry {Value = 77, Name = "MAC_CHARSET"}, 
            new TIdentMapEntry {Value = 128, Name = "SHIFTJIS_CHARSET"}, 
            new TIdentMapEntry {Value = 129, Name = "HANGEUL_CHARSET"}, 
            new TIdentMapEntry {Value = 130, Name = "JOHAB_CHARSET"}, 
            new TIdentMapEntry {Value = 134, Name = "GB2312_CHARSET"}, 
            new TIdentMapEntry {Value = 136, Name = "CHINESEBIG5_CHARSET"}, 
            new TIdentMapEntry {Value = 161, Name = "GREEK_CHARSET"}, 
            new TIdentMapEntry {Value = 162, Name = "TURKISH_CHARSET"}, 
            new TIdentMapEntry {Value = 177, Name = "HEBREW_CHARSET"}, 
            new TIdentMapEntry {Value = 178, Name = "ARABIC_CHARSET"}, 
            new TIdentMapEntry {Value = 186, Name = "BALTIC_CHARSET"}, 
            new TIdentMapEntry {Value = 204, Name = "RUSSIAN_CHARSET"}, 
            new TIdentMapEntry {Value = 222, Name = "THAI_CHARSET"}, 
            new TIdentMapEntry {Value = 238, Name = "EASTEUROPE_CHARSET"}, 
            new TIdentMapEntry {Value = 255, Name = "OEM_CHARSET"}};
            // Forces the static constructors of the units used below, so their state is set up
            // before InitializeGraphics calls into them; a constructor that has already run is not
            // run again.
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Windows).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(SysUtils).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Classes).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Types).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(WinUtils).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(StrUtils).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Consts).TypeHandle);
            // Last, because it registers converters over the Colors and FontCharsets tables filled
            // just above.
            InitializeGraphics();
        }

        /// <summary>
        /// A zero handle is ignored, and so is the shared SystemPalette16 handle, so callers may
        /// pass it without destroying the palette everyone shares. While SystemPalette16 is null,
        /// nothing is deleted.
        /// </summary>
        internal static void InternalDeletePalette(IntPtr Pal)
        {
            if ((Pal != IntPtr.Zero) && (SystemPalette16 != null) && (Pal != SystemPalette16.Handle))
                Windows.DeleteObject(Pal);
        }

        /// <summary>
        /// True only when the first Size bytes of both arrays are equal; it stops at the first
        /// differing byte. A Size of zero or less never enters the loop and returns false.
        /// </summary>
        internal static bool CompareMem(byte[] P1, byte[] P2, int Size)
        {
            int I;
            bool Result = false;
            int _default = 0;
            var _to = (Size - 1);
            I = _default;
            // _to is raised by one so the do-while stops after index Size - 1, the inclusive upper
            // bound of the for-loop it stands for.
            if (_to >= I)
            {
                _to++;
                do
                {
                    Result = (P1[I] == P2[I]);
                    if (!Result)
                    {
                        break;
                    }
                    I++;
                }
                while (!(I == _to));
            }
            return Result;
        }

        /// <summary>
        /// The manager is locked for the whole walk so no entry is added or removed while its
        /// handles are deleted.
        /// </summary>
        internal static void ReleaseSystemColorHandles(TResourceManager ResMan)
        {
            ResMan.Lock();
            try
            {
                foreach (DictionaryEntry iEnum1861 in ResMan.Resources)
                {
                    TPaletteColoredData Data;
                    Data = (TPaletteColoredData)ResMan.Resources.GetAtomicValueFromEntry(iEnum1861);
                    // Only negative colours are touched, the form ColorToRGB turns into a
                    // GetSysColor lookup. Entries holding a plain RGB colour keep their GDI
                    // object.
                    if ((Data != null) && (Data.Handle != IntPtr.Zero) && ((int)(Data.Color) < 0))
                    {
                        Windows.DeleteObject(Data.Handle);
                        // The data object stays in the manager with its handle cleared, so the
                        // next user builds a new GDI object.
                        Data.ClearHandle();
                    }
                }
            }
            finally
            {
                ResMan.Unlock();
            }
        }

        /// <summary>
        /// Locks every registered canvas and makes each drop its selected GDI objects. It then
        /// deletes the pen and brush handles built from system colours, and finally unlocks exactly
        /// the canvases it locked.
        /// </summary>
        public static void PaletteChanged()
        {
            int i;
            TList CanvasList;
            i = 0;
            CanvasList = Graphics.CanvasList.LockList();
            try
            {
                for (; i < CanvasList.Count; )
                {
                    TCanvas Canvas;
                    Canvas = (TCanvas)CanvasList[i];
                    // i is advanced only after Lock returns. If Lock throws on canvas i, the
                    // finally block unlocks canvases 0 to i - 1 and never one that was not locked.
                    Canvas.Lock();
                    i++;
                    Canvas.DeselectHandles();
                }

                // Canvases are deselected first so that no DC still has these pens or brushes
                // selected when their handles are deleted.
                ReleaseSystemColorHandles(PenManager);
                ReleaseSystemColorHandles(BrushManager);
            }
            finally
            {
                // Unlocks indexes 0 through i - 1 in rising order. With i = 0, _for is -1, the
                // loop is skipped and only the list lock is released.
                int _downTo;
                int _for;
                _downTo = 0;
                int _for1;
                _for = i - 1;
                _for1 = _downTo;
                if (_for >= _for1)
                {
                    _for++;
                    do
                    {
                        (CanvasList[_for1] as TCanvas).Unlock();
                        _for1++;
                    }
                    while (!(_for1 == _for));
                }

                // The thread list is released last, after every canvas lock taken under it.
                Graphics.CanvasList.UnlockList();
            }
        }

        /// <summary>
        /// Negative colours are system colours: the low byte is the index passed to GetSysColor.
        /// For example, clBtnFace is -16777201, which is 0xFF00000F, so index 15 is looked up.
        /// Other values are returned unchanged as RGB.
        /// </summary>
        public static int ColorToRGB(TColor Color)
        {
            if ((int)Color < 0)
                return (int)Windows.GetSysColor((int)Color & 0xFF);
            else
                return (int)Color;
        }

        /// <summary>
        /// These four converters are the functions InitializeGraphics registers with Classes for
        /// TColor and TFontCharset. The bool result is whatever the Classes lookup reports for the
        /// given table.
        /// </summary>
        public static bool ColorToIdent(int Color, ref string Ident)
        {
            return Classes.IntToIdent(Color, ref Ident, Colors);
        }

        public static bool IdentToColor([In] string Ident, ref int Color)
        {
            return Classes.IdentToInt(Ident, ref Color, Colors);
        }

        public static bool CharsetToIdent(int Charset, ref string Ident)
        {
            return Classes.IntToIdent(Charset, ref Ident, FontCharsets);
        }

        public static bool IdentToCharset([In] string Ident, ref int Charset)
        {
            return Classes.IdentToInt(Ident, ref Charset, FontCharsets);
        }

        /// <summary>
        /// Height, style and pitch are ignored; only charset and name decide.
        /// </summary>
        internal static bool IsDefaultFont([In] TFontData FontData)
        {
            return ((DefFontData.Charset == FontData.Charset) && (Borland.Delphi.Units.System.CompareStrings(DefFontData.Name, FontData.Name) == 0));
        }

        /// <summary>
        /// Fallback for GetHandlePenData: black, width 1, solid, with no handle.
        /// </summary>
        internal static TPenData DefPenData()
        {
            TPenData Result = new TPenData();
            Result.Color = (TColor)(0);
            Result.Width = 1;
            Result.Style = TPenStyle.psSolid;
            return Result;
        }

        /// <summary>
        /// Describes an existing pen by asking GDI for its record size first. A size equal to
        /// LOGPEN means a plain pen; anything else is treated as an extended pen. On a zero handle
        /// or a failed read the defaults from DefPenData come back without a handle.
        /// </summary>
        internal static TPenData GetHandlePenData(IntPtr Pen)
        {
            TPenData Result;
            int Size;
            int Size2;
            tagLOGPEN Border;
            tagEXTLOGPEN Border2 = default;
            Border2.__Initialize__();
            Result = DefPenData();
            if (Pen != IntPtr.Zero)
            {
                // With a zero buffer size and pointer, GetObject only reports how many bytes the
                // pen's record needs.
                Size = Windows.GetObject(Pen, 0, IntPtr.Zero);
                // A plain pen: style, width taken from the X part of lopnWidth, colour, and the
                // handle are copied.
                if (Size == Marshal.SizeOf(typeof(tagLOGPEN)))
                {
                    if (Windows.GetObject(Pen, Marshal.SizeOf(typeof(tagLOGPEN)), out Border) != 0)
                    {
                        Result.Style = TPenStylesMap[(int)Border.lopnStyle];
                        Result.Width = Border.lopnWidth.X;
                        Result.Color = (TColor)(int)Border.lopnColor;
                        Result.PenHandle = Pen;
                    }
                }
                else
                {
                    Size2 = Marshal.SizeOf(typeof(tagEXTLOGPEN));
                    // Size2 - 4 admits an extended record one 4-byte slot shorter than the
                    // marshalled struct; records smaller than that are left at the defaults.
                    if (Size >= Size2 - 4)
                    {
                        // A record longer than the struct does not fit it, so the whole record is
                        // read into unmanaged memory first and only the struct's leading part is
                        // marshalled out.
                        if (Size > Size2)
                        {
                            IntPtr Source;
                            Source = Marshal.AllocHGlobal(Size);
                            try
                            {
                                if (Windows.GetObject(Pen, Size, Source) != 0)
                                {
                                    Border2 = (tagEXTLOGPEN)Marshal.PtrToStructure(Source, typeof(tagEXTLOGPEN));
                                    Border2.__Initialize__();
                                    // Only the low four bits of the extended style select the
                                    // TPenStylesMap entry; higher bits are ignored.
                                    Result.Style = TPenStylesMap[(int)Border2.elpPenStyle & 0xF];
                                    Result.Width = (int)Border2.elpWidth;
                                    Result.Color = (TColor)(int)Border2.elpColor;
                                    Result.PenHandle = Pen;
                                }
                            }
                            finally
                            {
                                Marshal.FreeHGlobal(Source);
                            }
                        }
                        else if (Windows.GetObject(Pen, Marshal.SizeOf(typeof(tagEXTLOGPEN)), out Border2) != 0)
                        {
                            Result.Style = TPenStylesMap[(int)Border2.elpPenStyle & 0xF];
                            Result.Width = (int)Border2.elpWidth;
                            Result.Color = (TColor)(int)Border2.elpColor;
                            Result.PenHandle = Pen;
                        }
                    }
                }
            }

            return Result;
        }

        /// <summary>
        /// Fallback for GetHandleBrushData: solid white (the clWhite value) with no bitmap and no
        /// handle.
        /// </summary>
        internal static TBrushData DefBrushData()
        {
            TBrushData Result = new TBrushData();
            Result.Color = (TColor)(16777215);
            Result.Style = TBrushStyle.bsSolid;
            return Result;
        }

        /// <summary>
        /// Starts from the default brush and overwrites it only when GetObject can read a LOGBRUSH
        /// from the handle. Colour and handle are set for every readable brush.
        /// </summary>
        internal static TBrushData GetHandleBrushData(IntPtr Brush)
        {
            TBrushData Result = DefBrushData();
            tagLOGBRUSH Border;
            if ((Brush != IntPtr.Zero) && (Windows.GetObject(Brush, Marshal.SizeOf(typeof(tagLOGBRUSH)), out Border) != 0))
            {
                // Style 0 maps to bsSolid and 1 to bsClear. Style 3 keeps bsSolid but wraps
                // lbHatch as the handle of a new TBitmap.
                switch ((byte)Border.lbStyle)
                {
                    case 0:
                        Result.Style = TBrushStyle.bsSolid;
                        break;
                    case 1:
                        Result.Style = TBrushStyle.bsClear;
                        break;
                    // Result comes from DefBrushData, so Bitmap is null here and a new TBitmap is
                    // always made.
                    case 3:
                        if (Result.Bitmap == null)
                            Result.Bitmap = new TBitmap();
                        Result.Bitmap.Handle = Border.lbHatch;
                        break;
                    // Every other style number takes its TBrushStyle from lbHatch offset by 2, so
                    // an lbHatch of 0 gives style value 2.
                    default:
                        Result.Style = (TBrushStyle)(byte)((long)Border.lbHatch + 2);
                        break;
                }

                Result.Color = (TColor)(int)Border.lbColor;
                Result.BrushHandle = Brush;
            }

            return Result;
        }

        internal static void InvalidOperation([In] string Str)
        {
            throw new EInvalidGraphicOperation(Str);
        }

        internal static void InvalidGraphic([In] string Str)
        {
            throw new EInvalidGraphic(Str);
        }

        /// <summary>
        /// Each of these helpers always throws. Callers such as InitializeBitmapInfoHeader use them
        /// where control must not go on.
        /// </summary>
        internal static void InvalidBitmap()
        {
            InvalidGraphic(Borland.Delphi.Units.System.LoadTypeResString(typeof(Consts), "Borland.Vcl.Consts:SInvalidBitmap"));
        }

        internal static void InvalidIcon()
        {
            InvalidGraphic(Borland.Delphi.Units.System.LoadTypeResString(typeof(Consts), "Borland.Vcl.Consts:SInvalidIcon"));
        }

        internal static void InvalidMetafile()
        {
            InvalidGraphic(Borland.Delphi.Units.System.LoadTypeResString(typeof(Consts), "Borland.Vcl.Consts:SInvalidMetafile"));
        }

        internal static void OutOfResources()
        {
            throw new EOutOfResources(Borland.Delphi.Units.System.LoadTypeResString(typeof(Consts), "Borland.Vcl.Consts:SOutOfResources"));
        }

        /// <summary>
        /// Always throws. When GetLastError is nonzero and FormatMessage can render it into the
        /// 256-character buffer, that system text becomes the message; otherwise OutOfResources
        /// throws the generic resource string.
        /// </summary>
        internal static void GDIError()
        {
            int LastError;
            StringBuilder Buffer = new StringBuilder(256);
            LastError = Borland.Delphi.Units.System.GetLastError();
            // FormatMessage returns the number of characters written, so zero means no text was
            // produced and the generic message is used.
            if ((LastError != 0) && (Windows.FormatMessage(4096, IntPtr.Zero, (uint)LastError, 1024, Buffer, 256, IntPtr.Zero) != 0))
                throw new EOutOfResources(Buffer.ToString());
            OutOfResources();
        }

        /// <summary>
        /// Lets a GDI call be wrapped inline: zero raises through GDIError, and any other value
        /// passes through, as the handle casts in TransparentStretchBlt show.
        /// </summary>
        internal static int GDICheck(int Value)
        {
            if (Value == 0)
                GDIError();
            return Value;
        }

        /// <summary>
        /// Alignment is in bits. The bit length is rounded up to it, then turned into bytes.
        /// Example: 10 pixels at 24 bits with Alignment 32 gives (240 + 31) &amp; ~31 = 256 bits,
        /// which is 32 bytes. The mask rounds up correctly only when Alignment is a power of two.
        /// </summary>
        public static int BytesPerScanline(int PixelsPerScanline, int BitsPerPixel, int Alignment)
        {
            Alignment--;
            // Alignment was lowered by one above, so it now serves both as the round-up addend
            // and, inverted, as the mask.
            int Result = (PixelsPerScanline * BitsPerPixel + Alignment ) & ~Alignment;
            Result /= 8;
            return Result;
        }

        /// <summary>
        /// Draws the source onto the destination where the mask allows and leaves the destination
        /// visible elsewhere. Result is never set to false; a failed GDICheck raises instead.
        /// </summary>
        public static bool TransparentStretchBlt(IntPtr DstDC, int DstX, int DstY, int DstW, int DstH, IntPtr SrcDC, int SrcX, int SrcY, int SrcW, int SrcH, IntPtr MaskDC, int MaskX, int MaskY)
        {
            uint textColor;
            uint bkColor;
            bool Result = true;
            IntPtr MonoBitmap;
            IntPtr MemBitmap;
            // Direct path, used only when SysUtils.Win32Platform is 2 and the sizes match exactly:
            // one MaskBlt, with no intermediate bitmap.
            if ((SysUtils.Win32Platform == 2) && (SrcW == DstW) && (SrcH == DstH))
            {
                // SelectObject returns the bitmap it replaces. Putting a 1x1 bitmap into MaskDC
                // therefore hands back MaskDC's current bitmap, the mask, as MemBitmap, because
                // MaskBlt wants a mask bitmap rather than a DC.
                MemBitmap = (IntPtr)GDICheck((int)Windows.CreateCompatibleBitmap(SrcDC, 1, 1));
                MemBitmap = Windows.SelectObject(MaskDC, MemBitmap);
                try
                {
                    Windows.MaskBlt(DstDC, DstX, DstY, DstW, DstH, SrcDC,
                      SrcX, SrcY, MemBitmap, MaskX, MaskY, 0xCCAA0029);
                }
                finally
                {
                    // Swapping back returns the mask to MaskDC and yields the temporary 1x1
                    // bitmap, which is the one deleted.
                    MemBitmap = Windows.SelectObject(MaskDC, MemBitmap);
                    Windows.DeleteObject(MemBitmap);
                }
            }
            else
            {
                IntPtr OldBitmap;
                IntPtr Pal = IntPtr.Zero;
                // MonoBitmap is a memory DC, despite its name. The bitmap selected into it is
                // compatible with the source DC and has the source's size, so the combining
                // happens at source resolution before it is stretched onto the destination.
                MonoBitmap = (IntPtr)GDICheck((int)Windows.CreateCompatibleDC(IntPtr.Zero));
                try
                {
                    MemBitmap = (IntPtr)GDICheck((int)Windows.CreateCompatibleBitmap(SrcDC, SrcW, SrcH));
                    OldBitmap = Windows.SelectObject(MonoBitmap, MemBitmap);
                    // Selecting SystemPalette16 and then reselecting what came back only probes
                    // which palette SrcDC holds, leaving SrcDC as it was.
                    Pal = Windows.SelectPalette(SrcDC, SystemPalette16.Handle, false);
                    Windows.SelectPalette(SrcDC, Pal, false);
                    if (Pal != IntPtr.Zero)
                    {
                        // The memory DC gets the source's palette when the source has one and
                        // SystemPalette16 otherwise. Pal then holds the memory DC's previous
                        // palette, which the finally block puts back.
                        Pal = Windows.SelectPalette(MonoBitmap, Pal, true);
                    }
                    else
                    {
                        Pal = Windows.SelectPalette(MonoBitmap, SystemPalette16.Handle, true);
                    }

                    Windows.RealizePalette(MonoBitmap);
                    // copy the mask bitmap into monochrome bitmap
                    Windows.StretchBlt(MonoBitmap, 0, 0, SrcW, SrcH, MaskDC, MaskX, MaskY, SrcW, SrcH, 0x00CC0020);
                    // The second pass combines the source pixels with the mask already copied into
                    // the memory bitmap, so the memory bitmap holds the prepared source before
                    // anything touches the destination.
                    Windows.StretchBlt(MonoBitmap, 0, 0, SrcW, SrcH, SrcDC, SrcX, SrcY, SrcW, SrcH, 0x00440328);
                    // The destination's text and background colours are forced to black and white
                    // for the two stretches below, then restored from textColor and bkColor.
                    textColor = Windows.SetTextColor(DstDC, 0x00000000);
                    bkColor = Windows.SetBkColor(DstDC, 0x00FFFFFF);
                    // mask out the places where the bitmap will be placed
                    Windows.StretchBlt(DstDC, DstX, DstY, DstW, DstH, MaskDC, MaskX, MaskY, SrcW, SrcH, 0x008800C6);
                    // XOR the bitmap with the background on the destination DC
                    Windows.StretchBlt(DstDC, DstX, DstY, DstW, DstH, MonoBitmap, 0, 0, SrcW, SrcH, 0x00660046);
                    // Restored before cleanup so the caller's DC keeps its own colours; this runs
                    // only when the drawing steps complete.
                    Windows.SetTextColor(DstDC, textColor);
                    Windows.SetBkColor(DstDC, bkColor);
                    if (OldBitmap != IntPtr.Zero)
                    {
                        Windows.SelectObject(MonoBitmap, OldBitmap);
                    }

                    Windows.DeleteObject(MemBitmap);
                }
                finally
                {
                    if (Pal != IntPtr.Zero)
                    {
                        Windows.SelectPalette(MonoBitmap, Pal, false);
                    }

                    Windows.DeleteDC(MonoBitmap);
                }
            }

            // Result is true on every path that returns.
            return Result;
        }

        /// <summary>
        /// Swaps bytes 0 and 2 of each of the first Count entries and keeps bytes 1 and 3. This
        /// converts between the palette-entry layout, with red in the low byte, and the DIB
        /// colour-table layout, with blue in the low byte. Example: 0x00112233 becomes 0x00332211.
        /// </summary>
        internal static void ByteSwapColors(ref uint[] Colors, int Count)
        {
            int i;
            uint Temp;
            int _default = 0;
            var _to = (Count - 1);
            i = _default;
            if (_to >= i)
            {
                _to++;
                do
                {
                    Temp = Colors[i];
                    // The first term moves byte 2 down, the second keeps byte 1, and the third
                    // moves byte 0 up while keeping byte 3.
                    Colors[i] = (byte)(Temp >> 16) | (((uint)(ushort)Temp >> 8) << 8) | (((byte)Temp | ((Temp >> 16) >> 8 << 8)) << 16);
                    i++;
                }
                while (!(i == _to));
            }
        }

        /// <summary>
        /// Builds a 16-entry logical palette. Entries must hold at least 16 colours; they are
        /// copied as they stand, since TColor already has red in the low byte like a palette entry.
        /// When the screen reports a palette size of 16 or more, the ends are replaced by the
        /// device's own entries.
        /// </summary>
        internal static IntPtr CreateSystemPalette([In] params TColor[] Entries)
        {
            int i;
            int PaletteSize;
            IntPtr DC;
            TMaxLogPalette Pal = default;
            Pal.__Initialize__();
            // 0x300 is the version value every logical palette built in this code carries.
            Pal.palVersion = 0x300;
            Pal.palNumEntries = 16;
            i = 0;
            do
            {
                // Only the first 16 Entries are read, regardless of how many are passed.
                Pal.palPalEntry[i] = (uint)(int)Entries[i];
                i++;
            }
            while (!(i == 16));
            DC = Windows.GetDC(IntPtr.Zero);
            uint[] PalEntryArray = default;
            try
            {
                // With a reported size below 16, the palette keeps the 16 given colours unchanged.
                PaletteSize = Windows.GetDeviceCaps(DC, 104);
                if (PaletteSize >= 16)
                {
                    uint[] tmpArray = PalEntryArray;
                    System.Array.Resize(ref tmpArray, 8);
                    PalEntryArray = tmpArray;
                    Windows.GetSystemPaletteEntries(DC, 0, 8, PalEntryArray);
                    Array.Copy(PalEntryArray, Pal.palPalEntry, 8);
                    // 12632256 is the clSilver value, 0xC0C0C0, which reads the same in either
                    // byte order. When the device's entry 7 has that value, the upper half is
                    // rebuilt differently.
                    if (Pal.palPalEntry[7] == 12632256L)
                    {
                        // With PaletteSize 256: device entries 249 to 255 fill slots 9 to 15,
                        // entry 248 fills slot 7, and device entry 7 (the silver one) moves to
                        // slot 8.
                        Windows.GetSystemPaletteEntries(DC, (uint)(PaletteSize - 7), 7, PalEntryArray);
                        Array.Copy(PalEntryArray, 0, Pal.palPalEntry, Pal.palNumEntries - 7, 7);
                        uint[] tmpArray2 = PalEntryArray;
                        System.Array.Resize(ref tmpArray2, 1);
                        PalEntryArray = tmpArray2;
                        Windows.GetSystemPaletteEntries(DC, (uint)(PaletteSize - 8), 1, PalEntryArray);
                        Pal.palPalEntry[7] = PalEntryArray[0];
                        Windows.GetSystemPaletteEntries(DC, 7, 1, PalEntryArray);
                        Pal.palPalEntry[8] = PalEntryArray[0];
                    }
                    else
                    {
                        // Otherwise the last 8 device entries fill slots 8 to 15; with PaletteSize
                        // 256, that is entries 248 to 255.
                        Windows.GetSystemPaletteEntries(DC, (uint)(PaletteSize - 8), 8, PalEntryArray);
                        Array.Copy(PalEntryArray, 0, Pal.palPalEntry, Pal.palNumEntries - 8, 8);
                    }
                }
            }
            finally
            {
                Windows.ReleaseDC(IntPtr.Zero, DC);
            }

            // The caller owns the new palette handle.
            return Windows.CreatePalette(ref Pal);
        }

        /// <summary>
        /// Replaces the first 8 and the last 8 entries of Pal with SystemPalette16's 16 entries,
        /// already in palette byte order. It returns false, leaving Pal untouched, when
        /// SystemPalette16 has no handle or the screen reports a palette size below 16.
        /// SystemPalette here holds the screen DC.
        /// </summary>
        internal static bool SystemPaletteOverride(ref TMaxLogPalette Pal)
        {
            bool Result = false;
            int PaletteSize;
            IntPtr SystemPalette;
            uint[] PalEntries = default;
            // SystemPalette16 must already exist: InitScreenLogPixels creates it, and it is
            // dereferenced without a null check.
            if (SystemPalette16.Handle != IntPtr.Zero)
            {
                SystemPalette = Windows.GetDC(IntPtr.Zero);
                try
                {
                    PaletteSize = Windows.GetDeviceCaps(SystemPalette, 104);
                    if (PaletteSize >= 16)
                    {
                        uint[] tmpArray = PalEntries;
                        System.Array.Resize(ref tmpArray, 8);
                        PalEntries = tmpArray;
                        Windows.GetPaletteEntries(SystemPalette16.Handle, 0, 8, PalEntries);
                        // Pal.palNumEntries - 8 is the start of the upper half; for the 16-entry
                        // palettes PaletteFromDIBColorTable passes, that is slot 8.
                        Array.Copy(PalEntries, Pal.palPalEntry, 8);
                        Windows.GetPaletteEntries(SystemPalette16.Handle, 8, 8, PalEntries);
                        Array.Copy(PalEntries, 0, Pal.palPalEntry, Pal.palNumEntries - 8, 8);
                        Result = true;
                    }
                }
                finally
                {
                    Windows.ReleaseDC(IntPtr.Zero, SystemPalette);
                }
            }

            return Result;
        }

        /// <summary>
        /// Builds a logical palette from a DIB's colour table, read from the DIB section when
        /// DIBHandle is set and from ColorTable otherwise. It returns zero when there are no
        /// entries. The caller owns a nonzero result.
        /// </summary>
        internal static IntPtr PaletteFromDIBColorTable(IntPtr DIBHandle, [In] uint[] ColorTable, int ColorCount)
        {
            int i;
            IntPtr Pal;
            IntPtr MemDC;
            IntPtr OldBitmap;
            TMaxLogPalette Pal2 = default;
            Pal2.__Initialize__();
            Pal = IntPtr.Zero;
            Pal2.palVersion = 0x300;
            // The DIB must be selected into a DC for GetDIBColorTable, which returns how many of
            // up to 256 entries it copied.
            if (DIBHandle != IntPtr.Zero)
            {
                MemDC = Windows.CreateCompatibleDC(IntPtr.Zero);
                OldBitmap = Windows.SelectObject(MemDC, DIBHandle);
                Pal2.palNumEntries = (ushort)Windows.GetDIBColorTable(MemDC, 0, 256, Pal2.palPalEntry);
                Windows.SelectObject(MemDC, OldBitmap);
                Windows.DeleteDC(MemDC);
            }
            else
            {
                // The count is taken from ColorCount even when ColorTable is null or empty; the
                // entries are then left as they were initialised.
                Pal2.palNumEntries = (ushort)ColorCount;
                if ((ColorTable != null ? ColorTable.Length : 0) > 0)
                {
                    int _default = 0;
                    var _to = (ColorCount - 1);
                    i = _default;
                    if (_to >= i)
                    {
                        _to++;
                        do
                        {
                            Pal2.palPalEntry[i] = ColorTable[i];
                            i++;
                        }
                        while (!(i == _to));
                    }
                }
            }

            // With no entries, no palette is created and zero is returned.
            if (Pal2.palNumEntries != 0)
            {
                // A 16-entry table is replaced by the system 16 colours when SystemPaletteOverride
                // succeeds; those are already in palette order, so no swap is done. Any other
                // table is swapped from colour-table order to palette order.
                if ((Pal2.palNumEntries != 16) || (!SystemPaletteOverride(ref Pal2)))
                    ByteSwapColors(ref Pal2.palPalEntry, Pal2.palNumEntries);
                Pal = Windows.CreatePalette(ref Pal2);
            }

            return Pal;
        }

        /// <summary>
        /// Copies up to ColorTable.Length entries of Pal into ColorTable in DIB colour-table byte
        /// order and returns how many were copied. It returns 0 for a zero handle, an unreadable
        /// palette or an empty one, leaving ColorTable untouched.
        /// </summary>
        internal static int PaletteToDIBColorTable(IntPtr Pal, ref uint[] ColorTable)
        {
            int NumColors = 0; ;
            // Reading an int-sized record from a palette handle gives its entry count.
            if (Pal == IntPtr.Zero || Windows.GetObject(Pal, Marshal.SizeOf(typeof(int)), out NumColors) == 0 || (NumColors == 0))
            {
            }
            else
            {
                // Clamped to the array length. A 256-entry palette read into a 16-slot array
                // copies 16 and returns 16.
                if (NumColors > ((ColorTable != null ? ColorTable.Length : 0) - 1 + 1))
                {
                    NumColors = ((ColorTable != null ? ColorTable.Length : 0) - 1 + 1);
                }

                Windows.GetPaletteEntries(Pal, 0, (uint)NumColors, ColorTable);
                ByteSwapColors(ref ColorTable, NumColors);
            }

            return NumColors;
        }

        /// <summary>
        /// XORs the 16-bit words of a placeable-metafile header: both halves of Key, Handle, the
        /// four Box coordinates, Inch, and both halves of Reserved. With every field zero except
        /// Inch = 96, the result is 96.
        /// </summary>
        internal static unsafe ushort ComputeAldusChecksum(ref TMetafileHeader WMF)
        {
            ushort Result = 0;
            fixed (_SMALL_RECT* pBorder = &WMF.Box)
            {
                // The casts to ushort keep only the low 16 bits; the high halves of the 32-bit
                // fields are folded in separately by shifting right 16.
                Result = (ushort)(Result ^ (ushort)WMF.Key);
                uint Temp = (uint)WMF.Key;
                ushort Temp32 = (ushort)(Temp >> 16);
                Result = (ushort)(Result ^ Temp32);
                Result = (ushort)(Result ^ (ushort)WMF.Handle);
                Result = (ushort)(Result ^ (ushort)((*pBorder).Left));
                Result = (ushort)(Result ^ (ushort)((*pBorder).Top));
                Result = (ushort)(Result ^ (ushort)((*pBorder).Right));
                Result = (ushort)(Result ^ (ushort)((*pBorder).Bottom));
                Result = (ushort)(Result ^ WMF.Inch);
                Result = (ushort)(Result ^ (ushort)WMF.Reserved);
                uint Temp2 = (uint)WMF.Reserved;
                ushort Temp322 = (ushort)(Temp2 >> 16);
                Result = (ushort)(Result ^ Temp322);
            }

            return Result;
        }

        /// <summary>
        /// Reports the buffer sizes a GetDIB-style read of Bitmap needs, using the same Colors rule
        /// as InitializeBitmapInfoHeader so both agree on the header.
        /// </summary>
        internal static unsafe void InternalGetDIBSizes(IntPtr Bitmap, ref uint InfoHeaderSize, ref uint ImageSize, int Colors)
        {
            tagBITMAPINFOHEADER BI = default;
            InitializeBitmapInfoHeader(Bitmap, ref BI, Colors);
            // Above 8 bits per pixel there is no colour table. Otherwise the table holds
            // 2^biBitCount four-byte entries, or biClrUsed entries when that is set. Example: 8
            // bits with biClrUsed 0 gives 40 + 4 × 256 = 1064 bytes.
            if (BI.biBitCount > 8)
            {
                InfoHeaderSize = (uint)sizeof(tagBITMAPINFOHEADER);
                // When the low two bits of biCompression are set, 12 more bytes are added: room
                // for three 4-byte masks, the three dsBitfields that FixupBitFields fills under
                // the same test.
                if ((BI.biCompression & 3) != 0)
                    InfoHeaderSize = InfoHeaderSize + 12;
            }
            else if (BI.biClrUsed == 0)
                InfoHeaderSize = (uint)sizeof(tagBITMAPINFOHEADER) + (uint)sizeof(tagRGBQUAD) * (1U << (int)BI.biBitCount);
            else
                InfoHeaderSize = (uint)sizeof(tagBITMAPINFOHEADER) + (uint)sizeof(tagRGBQUAD) * BI.biClrUsed;
            // InitializeBitmapInfoHeader fills biSizeImage when GDI left it at zero, so this is
            // the byte count of all rows.
            ImageSize = (uint)BI.biSizeImage;
        }

        /// <summary>
        /// Sizes for the bitmap's own depth; Colors 0 keeps it.
        /// </summary>
        public static void GetDIBSizes(IntPtr Bitmap, ref uint InfoHeaderSize, ref uint ImageSize)
        {
            InternalGetDIBSizes(Bitmap, ref InfoHeaderSize, ref ImageSize, 0);
        }

        /// <summary>
        /// Fills the BITMAPINFO at BitmapInfoPtr and the Bits array with all rows of Bitmap. The
        /// memory and array must be at least the sizes InternalGetDIBSizes reports for the same
        /// Colors, since GetDIBits writes the colour table and pixels into them. Returns whether
        /// GetDIBits succeeded.
        /// </summary>
        internal static bool InternalGetDIB(IntPtr Bitmap, IntPtr Palette, IntPtr BitmapInfoPtr, ref byte[] Bits, int Colors)
        {
            IntPtr OldPal;
            IntPtr MemDC;
            // Whatever header the caller left there is read, then overwritten from the bitmap
            // itself by InitializeBitmapInfoHeader.
            tagBITMAPINFOHEADER Info = (tagBITMAPINFOHEADER)Marshal.PtrToStructure(BitmapInfoPtr, typeof(tagBITMAPINFOHEADER));
            InitializeBitmapInfoHeader(Bitmap, ref Info, Colors);
            OldPal = IntPtr.Zero;
            MemDC = Windows.CreateCompatibleDC(IntPtr.Zero);
            try
            {
                if (Palette != IntPtr.Zero)
                {
                    OldPal = Windows.SelectPalette(MemDC, Palette, false);
                    Windows.RealizePalette(MemDC);
                }

                // The header is written back before GetDIBits, because GetDIBits takes the
                // requested format from the memory at BitmapInfoPtr.
                Marshal.StructureToPtr(Info, BitmapInfoPtr, true);
                // Reads every row from 0 to biHeight. Any palette selected above was realised
                // first, so the colour table matches it.
                return Windows.GetDIBits(MemDC, Bitmap, 0, (uint)Info.biHeight, Bits, BitmapInfoPtr, 0) != 0;
            }
            finally
            {
                if (OldPal != IntPtr.Zero)
                    Windows.SelectPalette(MemDC, OldPal, false);
                Windows.DeleteDC(MemDC);
            }
        }

        /// <summary>
        /// Reads at the bitmap's own depth; buffers sized by GetDIBSizes fit.
        /// </summary>
        public static bool GetDIB(IntPtr Bitmap, IntPtr Palette, IntPtr BitmapInfo, ref byte[] Bits)
        {
            return InternalGetDIB(Bitmap, Palette, BitmapInfo, ref Bits, 0);
        }

        /// <summary>
        /// Peeks at the 16-bit value stored after the first 16-bit word of the stream and leaves
        /// the position where it was. Read as a little-endian uint, that value is the high half.
        /// </summary>
        internal static ushort GetStoredIconType(TStream Stream)
        {
            int IconAttrSize = 4;
            ushort Result;
            uint IconAttr = default;
            // ReadBuffer reads all 4 bytes or throws, so a stream shorter than 4 bytes raises
            // rather than returning a value.
            Stream.ReadBuffer(ref IconAttr, IconAttrSize);
            Result = (ushort)(IconAttr >> 16);
            // Seeks back by the bytes read, so the caller reads the header again from its start.
            Stream.Seek(0 - IconAttrSize, TSeekOrigin.soCurrent);
            return Result;
        }

        /// <summary>
        /// Created on first call and reused afterwards; GetClipboardFormats follows the same
        /// pattern.
        /// </summary>
        internal static TFileFormatsList GetFileFormats()
        {
            if (FileFormats == null)
                FileFormats = new TFileFormatsList();
            return FileFormats;
        }

        internal static TClipboardFormats GetClipboardFormats()
        {
            if (ClipboardFormats == null)
                ClipboardFormats = new TClipboardFormats();
            return Graphics.ClipboardFormats;
        }

        /// <summary>
        /// Releases the DCs of bitmap canvases that nobody is using. A canvas whose TryLock fails
        /// is in use on another thread and keeps its context.
        /// </summary>
        public static void FreeMemoryContexts()
        {
            int i;
            TBitmapCanvas Canvas;
            TList CanvasList;
            CanvasList = BitmapCanvasList.LockList();
            try
            {
                for (i = (CanvasList.Count - 1); i >= 0; i--)
                {
                    Canvas = CanvasList[i] as TBitmapCanvas;
                    // The lock is held only around FreeContext, and the finally block releases it
                    // even if FreeContext throws.
                    if (Canvas.TryLock())
                    {
                        try
                        {
                            Canvas.FreeContext();
                        }
                        finally
                        {
                            Canvas.Unlock();
                        }
                    }
                }
            }
            finally
            {
                BitmapCanvasList.UnlockList();
            }
        }

        /// <summary>
        /// Frees the context of every bitmap canvas whose image handle is AHandle, so the bitmap is
        /// no longer selected into their DC. A bitmap can be selected into only one DC at a time,
        /// and CopyBitmap and CopyBitmapAsMask select it into their own. Unlike FreeMemoryContexts,
        /// canvases are not locked first.
        /// </summary>
        internal static void DeselectBitmap(IntPtr AHandle)
        {
            TBitmapCanvas Canvas;
            int i;
            TList CanvasList;
            if (AHandle != IntPtr.Zero)
            {
                CanvasList = BitmapCanvasList.LockList();
                try
                {
                    for (i = (CanvasList.Count - 1); i >= 0; i--)
                    {
                        Canvas = CanvasList[i] as TBitmapCanvas;
                        // Canvases without a bitmap are skipped.
                        if (Canvas.FBitmap != null && Canvas.FBitmap.FImage.FHandle == AHandle)
                            Canvas.FreeContext();
                    }
                }
                finally
                {
                    BitmapCanvasList.UnlockList();
                }
            }
        }

        /// <summary>
        /// Copies Pal into the colour table of a DIB section of 8 bits per pixel or fewer. Deeper
        /// DIBs, a zero handle and an empty palette change nothing.
        /// </summary>
        internal static void UpdateDIBColorTable(IntPtr DIBHandle, IntPtr Pal, [In] tagDIBSECTION DIB)
        {
            int NumColors;
            IntPtr DC;
            IntPtr MemDC;
            IntPtr OldBitmap;
            uint[] PalEntries = new uint[256];
            if ((DIBHandle != IntPtr.Zero) && (DIB.dsBmih.biBitCount <= 8))
            {
                // The entries come back already swapped into colour-table byte order, at most 256
                // of them.
                NumColors = PaletteToDIBColorTable(Pal, ref PalEntries);
                if (NumColors != 0)
                {
                    DC = Windows.GetDC(IntPtr.Zero);
                    MemDC = Windows.CreateCompatibleDC(DC);
                    OldBitmap = Windows.SelectObject(MemDC, DIBHandle);
                    try
                    {
                        // SetDIBColorTable works on the DIB selected into a DC, hence the
                        // temporary memory DC, which the finally block restores and deletes.
                        Windows.SetDIBColorTable(MemDC, 0, (uint)NumColors, PalEntries);
                    }
                    finally
                    {
                        Windows.SelectObject(MemDC, OldBitmap);
                        Windows.DeleteDC(MemDC);
                        Windows.ReleaseDC(IntPtr.Zero, DC);
                    }
                }
            }
        }

        /// <summary>
        /// Fills in default masks when the DIB reports bit-field compression but the red mask is
        /// zero. At 16 bits they are 0xF800, 0x07E0 and 0x001F (5-6-5 bits); at 32 bits they are
        /// 0xFF0000, 0xFF00 and 0xFF. Any other depth is left unchanged.
        /// </summary>
        internal static void FixupBitFields(ref tagDIBSECTION DIB)
        {
            // Only the first mask is tested; when it is nonzero, all three are kept as they are.
            if (((DIB.dsBmih.biCompression & 3) != 0) && (DIB.dsBitfields[0] == 0))
                if (DIB.dsBmih.biBitCount == 16)
                {
                    DIB.dsBitfields[0] = 63488;
                    DIB.dsBitfields[1] = 2016;
                    DIB.dsBitfields[2] = 31;
                }
                else if (DIB.dsBmih.biBitCount == 32)
                {
                    DIB.dsBitfields[0] = 16711680;
                    DIB.dsBitfields[1] = 65280;
                    DIB.dsBitfields[2] = 255;
                }
        }

        /// <summary>
        /// Makes a new palette with the same entries. Zero comes back for a zero handle or an empty
        /// or unreadable palette. The caller owns the copy.
        /// </summary>
        public static IntPtr CopyPalette(IntPtr Palette)
        {
            IntPtr Result;
            int Count;
            TMaxLogPalette PaletteEntries = default;
            PaletteEntries.__Initialize__();
            Result = IntPtr.Zero;
            if (Palette != IntPtr.Zero)
            {
                Count = 0;
                // Reading an int-sized record from the palette gives its entry count, as in
                // PaletteToDIBColorTable.
                if ((Windows.GetObject(Palette, Marshal.SizeOf(typeof(int)), out Count) != 0) && (Count != 0))
                {
                    PaletteEntries.palVersion = 0x300;
                    PaletteEntries.palNumEntries = (ushort)Count;
                    Windows.GetPaletteEntries(Palette, 0, (uint)Count, PaletteEntries.palPalEntry);
                    // Entries are copied without byte swapping, since both sides use palette
                    // order.
                    Result = Windows.CreatePalette(ref PaletteEntries);
                }
            }

            return Result;
        }

        /// <summary>
        /// Sets ScreenLogPixels and SystemPalette16. Both must exist before InitDefFontData and
        /// anything that builds palettes or blits transparently.
        /// </summary>
        internal static void InitScreenLogPixels()
        {
            IntPtr DC;
            DC = Windows.GetDC(IntPtr.Zero);
            try
            {
                // The screen DC is released in finally even if the query throws.
                ScreenLogPixels = Windows.GetDeviceCaps(DC, 90);
            }
            finally
            {
                Windows.ReleaseDC(IntPtr.Zero, DC);
            }

            SystemPalette16 = new TResHandleWrapper();
            // Built from the 16 SystemPaletteEntries, possibly with device entries swapped in by
            // CreateSystemPalette.
            SystemPalette16.Handle = CreateSystemPalette(SystemPaletteEntries);
        }

        /// <summary>
        /// Charset of the stock font on the screen DC, falling back to 1, the value FontCharsets
        /// names DEFAULT_CHARSET, when the DC, the selection or the text metrics fail. StockFont
        /// must already be set.
        /// </summary>
        public static TFontCharset GetDefFontCharSet()
        {
            TFontCharset Result = (TFontCharset)1;
            IntPtr ScreenDC;
            ScreenDC = Windows.GetDC(IntPtr.Zero);
            if (ScreenDC != IntPtr.Zero)
            {
                tagTEXTMETRIC TM;
                // Both calls must succeed before tmCharSet is trusted; a zero from either keeps
                // the fallback.
                if ((Windows.SelectObject(ScreenDC, StockFont) != IntPtr.Zero) && ((int)Windows.GetTextMetrics(ScreenDC, out TM) != 0))
                    Result = (TFontCharset)(TM.tmCharSet);
                Windows.ReleaseDC(IntPtr.Zero, ScreenDC);
            }

            return Result;
        }

        /// <summary>
        /// Asserts read access only to the font-substitutes key that InitDefFontData opens.
        /// </summary>
        [System.Security.Permissions.RegistryPermission(System.Security.Permissions.SecurityAction.Assert, Read = "HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion\\FontSubstitutes\\")]
        internal static void InitDefFontData()
        {
            string FontName = null;
            DefFontData = new TFontData();
            DefFontData.Pitch = TFontPitch.fpDefault;
            DefFontData.Charset = (TFontCharset)1;
            // A SysUtils.Win32Platform of 1 with a screen charset of 128, which FontCharsets names
            // SHIFTJIS_CHARSET, first picks Tahoma.
            if ((SysUtils.Win32Platform == 1) && (GetDefFontCharSet() == (TFontCharset)128))
                FontName = "Tahoma";
            // When the key exists, its "MS Shell Dlg 2" value replaces any name chosen so far,
            // including Tahoma; a missing or non-string value gives null.
            RegistryKey Key = Microsoft.Win32.Registry.LocalMachine?.OpenSubKey("SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion\\FontSubstitutes", false);
            if (Key != null)
                FontName = Key.GetValue("MS Shell Dlg 2") as string;
            // Only a name that compares unequal to "" is kept; otherwise the default name is used.
            if (Borland.Delphi.Units.System.CompareStrings(FontName, "") != 0)
                DefFontData.Name = FontName;
            else
                DefFontData.Name = "MS Sans Serif";
            // An 8-point height at 72 points per inch, negative as GDI reads a character height.
            // With ScreenLogPixels 96, MulDiv(8, 96, 72) rounds 10.67 up to 11, giving -11.
            DefFontData.Height = -Windows.MulDiv(8, ScreenLogPixels, 72);
            DefFontData.Orientation = 0;
        }

        /// <summary>
        /// Both colours are resolved through ColorToRGB first, so system colours reach the pattern
        /// manager as their current RGB values. The result is null until InitializeGraphics has
        /// created the manager.
        /// </summary>
        public static TBitmap AllocPatternBitmap(TColor BkColor, TColor FgColor)
        {
            if (PatternManager != null)
                return PatternManager.AllocPattern((uint)ColorToRGB(BkColor), (uint)ColorToRGB(FgColor)).Bitmap;
            else
                return null;
        }

        /// <summary>
        /// The settings of an existing font handle; a handle the host cannot describe gives the
        /// default font. The result holds the handle, so it is not created again.
        /// </summary>
        internal static TFontData GetHandleFontData(IntPtr Font)
        {
            // Cloned so the changes below never reach DefFontData. On a zero handle or a failed
            // read, the copy comes back unchanged and without a handle.
            TFontData Result = DefFontData.Clone();
            tagLOGFONT LogFont;
            // Style is rebuilt from zero, so no style of the default font leaks into a readable
            // handle's data.
            if ((Font != IntPtr.Zero) && (Windows.GetObject(Font, Marshal.SizeOf(typeof(tagLOGFONT)), out LogFont) != 0))
            {
                Result.Height = LogFont.lfHeight;
                Result.Style = (TFontStyles)0;
                // 700 is FW_BOLD; anything at least that heavy counts as bold.
                if (LogFont.lfWeight >= 700)
                    Result.Style |= TFontStyles.fsBold;
                if (LogFont.lfItalic != 0)
                    Result.Style |= TFontStyles.fsItalic;
                if (LogFont.lfUnderline != 0)
                    Result.Style |= TFontStyles.fsUnderline;
                if (LogFont.lfStrikeOut != 0)
                    Result.Style |= TFontStyles.fsStrikeOut;
                Result.Charset = (TFontCharset)LogFont.lfCharSet;
                Result.Name = LogFont.lfFaceName;
                // The low bits of lfPitchAndFamily are the pitch: 2 variable, 1 fixed.
                switch (LogFont.lfPitchAndFamily & 0xF)
                {
                    case 2:
                        Result.Pitch = TFontPitch.fpVariable;
                        break;
                    case 1:
                        Result.Pitch = TFontPitch.fpFixed;
                        break;
                    default:
                        Result.Pitch = TFontPitch.fpDefault;
                        break;
                }
                Result.Orientation = LogFont.lfOrientation;
                Result.FontHandle = Font;
            }
            return Result;
        }

        /// <summary>
        /// Fills BI with the DIB header that describes Bitmap. Colors, when it is 2 to 256, asks
        /// for a colour table of that many entries at 1, 4 or 8 bits per pixel; otherwise the
        /// bitmap's own depth is kept. A handle the host does not know is an invalid bitmap.
        /// </summary>
        internal static void InitializeBitmapInfoHeader(IntPtr Bitmap, ref tagBITMAPINFOHEADER BI, int Colors)
        {
            tagDIBSECTION DS;
            // GetObject returns the number of bytes it filled. Zero means the handle is not a
            // bitmap, and InvalidBitmap throws, so nothing below runs.
            int Bytes = Windows.GetObject(Bitmap, Marshal.SizeOf(typeof(tagDIBSECTION)), out DS);
            if (Bytes == 0)
                InvalidBitmap();
            // Only a DIB section reports a header of its own; a DDB gets one built from its size.
            if ((Bytes >= Marshal.SizeOf(typeof(tagBITMAP)) + Marshal.SizeOf(typeof(tagBITMAPINFOHEADER))) && (DS.dsBmih.biSize >= (uint)Marshal.SizeOf(typeof(tagBITMAPINFOHEADER))))
                BI = DS.dsBmih;
            else
            {
                BI = default(tagBITMAPINFOHEADER);
                BI.biSize = (uint)Marshal.SizeOf(typeof(tagBITMAPINFOHEADER));
                BI.biWidth = DS.dsBm.bmWidth;
                BI.biHeight = DS.dsBm.bmHeight;
            }
            // Examples: Colors 2 gives 1 bit per pixel and keeps biClrUsed; Colors 16 gives 4 bits
            // with 16 entries used; Colors 200 gives 8 bits with 200 used. Any other value, 0
            // included, keeps planes × bits of the bitmap.
            if (Colors == 2)
                BI.biBitCount = 1;
            else if ((Colors >= 3) && (Colors <= 16))
            {
                BI.biBitCount = 4;
                BI.biClrUsed = (uint)Colors;
            }
            else if ((Colors >= 17) && (Colors <= 256))
            {
                BI.biBitCount = 8;
                BI.biClrUsed = (uint)Colors;
            }
            else
                BI.biBitCount = (ushort)(DS.dsBm.bmBitsPixel * DS.dsBm.bmPlanes);
            BI.biPlanes = 1;
            // biClrImportant may not exceed biClrUsed after the changes above. A biClrUsed of 0
            // therefore forces it to 0.
            if (BI.biClrImportant > BI.biClrUsed)
                BI.biClrImportant = BI.biClrUsed;
            // Example: 10 pixels wide at 24 bits is 32 bytes per row, so a height of -5 gives 160
            // bytes. The absolute value covers top-down bitmaps, whose height is negative.
            if (BI.biSizeImage == 0)
                BI.biSizeImage = (uint)(BytesPerScanline(BI.biWidth, BI.biBitCount, 32) * Math.Abs(BI.biHeight));
        }

        /// <summary>
        /// Makes a new bitmap of the size and kind DIB describes (a DIB section when
        /// DIB.dsBmih.biSize is set, otherwise a device-dependent or monochrome bitmap), draws the
        /// pixels of Handle into it through NewPalette, and describes the result in DIB. The
        /// source is read through Canvas when the bitmap is selected into it. An empty size gives
        /// no bitmap.
        /// </summary>
        internal static IntPtr CopyBitmap(IntPtr Handle, IntPtr OldPalette, IntPtr NewPalette, ref tagDIBSECTION DIB, TCanvas Canvas)
        {
            IntPtr Result = IntPtr.Zero;
            int Width = DIB.dsBm.bmWidth;
            int Height = Math.Abs(DIB.dsBm.bmHeight);
            if ((Width == 0) || (Height == 0))
                return Result;
            // Frees any canvas DC holding Handle so it can be selected into OldImageDC below.
            DeselectBitmap(Handle);
            IntPtr ScreenDC = Windows.GetDC(IntPtr.Zero);
            if (ScreenDC == IntPtr.Zero)
                GDIError();
            IntPtr NewImageDC = IntPtr.Zero;
            try
            {
                NewImageDC = Windows.CreateCompatibleDC(ScreenDC);
                if (NewImageDC == IntPtr.Zero)
                    GDIError();
                if (DIB.dsBmih.biSize != 0)
                {
                    // BITMAPINFO: the header followed by up to 256 colour-table entries.
                    int HeaderSize = Marshal.SizeOf(typeof(tagBITMAPINFOHEADER));
                    IntPtr Info = Marshal.AllocHGlobal(HeaderSize + 256 * 4);
                    try
                    {
                        tagBITMAPINFOHEADER Header = DIB.dsBmih;
                        // The header is rebuilt from the size fields of the DIB record; zero
                        // planes or depth fall back to 1 and to the bitmap's own planes × bits.
                        Header.biSize = (uint)HeaderSize;
                        Header.biWidth = DIB.dsBm.bmWidth;
                        Header.biHeight = DIB.dsBm.bmHeight;
                        if (Header.biPlanes == 0)
                            Header.biPlanes = 1;
                        if (Header.biBitCount == 0)
                            Header.biBitCount = (ushort)(DIB.dsBm.bmBitsPixel * DIB.dsBm.bmPlanes);
                        // Cleared so the size copied from the source is not reused for the new
                        // section.
                        Header.biSizeImage = 0;
                        uint[] ColorTable = new uint[256];
                        if (Header.biBitCount <= 8)
                        {
                            // At 8 bits or fewer the colour table comes from NewPalette in
                            // colour-table byte order, and biClrUsed becomes its count. With no
                            // palette entries the table stays zero and biClrUsed keeps the copied
                            // value.
                            int Count = PaletteToDIBColorTable(NewPalette, ref ColorTable);
                            if (Count != 0)
                                Header.biClrUsed = (uint)Count;
                        }
                        Marshal.StructureToPtr(Header, Info, false);
                        // Marshal.Copy has no uint[] overload, so the table is written through an
                        // int[] copy with the same bits.
                        int[] Table = new int[256];
                        for (int i = 0; i < 256; i++)
                            Table[i] = (int)ColorTable[i];
                        Marshal.Copy(Table, 0, Info + HeaderSize, 256);
                        IntPtr Bits;
                        // The pixel pointer in Bits is not used here; the pixels are drawn through
                        // a DC below.
                        Result = Windows.CreateDIBSection(ScreenDC, Info, 0, out Bits, IntPtr.Zero, 0);
                    }
                    finally
                    {
                        Marshal.FreeHGlobal(Info);
                    }
                }
                else if ((DIB.dsBm.bmPlanes == 1) && (DIB.dsBm.bmBitsPixel == 1))
                    Result = Windows.CreateBitmap(Width, Height, 1, 1, IntPtr.Zero);
                else
                    Result = Windows.CreateCompatibleBitmap(ScreenDC, Width, Height);
                if (Result == IntPtr.Zero)
                    GDIError();
                // The palette is selected and realised before any drawing, so the copied pixels
                // map to NewPalette's colours.
                IntPtr OldBitmap = Windows.SelectObject(NewImageDC, Result);
                IntPtr OldNewPalette = IntPtr.Zero;
                try
                {
                    if (NewPalette != IntPtr.Zero)
                    {
                        OldNewPalette = Windows.SelectPalette(NewImageDC, NewPalette, false);
                        Windows.RealizePalette(NewImageDC);
                    }
                    // 0x00FF0062 is WHITENESS: what the source does not cover stays white.
                    Windows.PatBlt(NewImageDC, 0, 0, Width, Height, 0x00FF0062);
                    if (Handle != IntPtr.Zero)
                    {
                        if ((Canvas != null) && (Canvas.FHandle != IntPtr.Zero))
                            // 0x00CC0020 is SRCCOPY.
                            Windows.BitBlt(NewImageDC, 0, 0, Width, Height, Canvas.FHandle, 0, 0, 0x00CC0020);
                        else
                        {
                            // Without a usable canvas DC, Handle is selected into a DC of its own
                            // with OldPalette realised, so the source colours are read as they
                            // were drawn.
                            IntPtr OldImageDC = Windows.CreateCompatibleDC(ScreenDC);
                            if (OldImageDC == IntPtr.Zero)
                                GDIError();
                            IntPtr OldSource = Windows.SelectObject(OldImageDC, Handle);
                            IntPtr OldOldPalette = IntPtr.Zero;
                            try
                            {
                                if (OldPalette != IntPtr.Zero)
                                {
                                    // The source palette is selected as a background palette, and
                                    // restored the same way in finally.
                                    OldOldPalette = Windows.SelectPalette(OldImageDC, OldPalette, true);
                                    Windows.RealizePalette(OldImageDC);
                                }
                                Windows.BitBlt(NewImageDC, 0, 0, Width, Height, OldImageDC, 0, 0, 0x00CC0020);
                            }
                            finally
                            {
                                if (OldOldPalette != IntPtr.Zero)
                                    Windows.SelectPalette(OldImageDC, OldOldPalette, true);
                                Windows.SelectObject(OldImageDC, OldSource);
                                Windows.DeleteDC(OldImageDC);
                            }
                        }
                    }
                }
                finally
                {
                    if (OldNewPalette != IntPtr.Zero)
                        Windows.SelectPalette(NewImageDC, OldNewPalette, true);
                    // The new bitmap is deselected so the caller can select it elsewhere.
                    // NewImageDC itself is deleted by the outer finally.
                    Windows.SelectObject(NewImageDC, OldBitmap);
                }
                // The record now describes the copy.
                Windows.GetObject(Result, Marshal.SizeOf(typeof(tagDIBSECTION)), out DIB);
            }
            finally
            {
                if (NewImageDC != IntPtr.Zero)
                    Windows.DeleteDC(NewImageDC);
                Windows.ReleaseDC(IntPtr.Zero, ScreenDC);
            }
            return Result;
        }

        /// <summary>
        /// A monochrome bitmap of the size of Handle: white where the pixel has TransparentColor,
        /// black elsewhere (a colour-to-monochrome copy maps the background colour to white).
        /// </summary>
        internal static IntPtr CopyBitmapAsMask(IntPtr Handle, IntPtr Palette, uint TransparentColor)
        {
            IntPtr Result = IntPtr.Zero;
            tagDIBSECTION DIB;
            // A zero or unreadable handle gives zero, not an exception.
            if ((Handle == IntPtr.Zero) || (Windows.GetObject(Handle, Marshal.SizeOf(typeof(tagDIBSECTION)), out DIB) == 0))
                return Result;
            int Width = DIB.dsBm.bmWidth;
            int Height = Math.Abs(DIB.dsBm.bmHeight);
            // Handle is deselected from any canvas DC so SourceDC can select it.
            DeselectBitmap(Handle);
            IntPtr ScreenDC = Windows.GetDC(IntPtr.Zero);
            if (ScreenDC == IntPtr.Zero)
                GDIError();
            IntPtr MaskDC = IntPtr.Zero;
            IntPtr SourceDC = IntPtr.Zero;
            try
            {
                MaskDC = Windows.CreateCompatibleDC(ScreenDC);
                if (MaskDC == IntPtr.Zero)
                    GDIError();
                Result = Windows.CreateBitmap(Width, Height, 1, 1, IntPtr.Zero);
                if (Result == IntPtr.Zero)
                    GDIError();
                IntPtr OldMask = Windows.SelectObject(MaskDC, Result);
                SourceDC = Windows.CreateCompatibleDC(ScreenDC);
                if (SourceDC == IntPtr.Zero)
                    GDIError();
                IntPtr OldSource = Windows.SelectObject(SourceDC, Handle);
                IntPtr OldPalette = IntPtr.Zero;
                try
                {
                    if (Palette != IntPtr.Zero)
                    {
                        OldPalette = Windows.SelectPalette(SourceDC, Palette, false);
                        Windows.RealizePalette(SourceDC);
                    }
                    // In a colour-to-monochrome copy, GDI compares each source pixel with the
                    // source DC's background colour. Setting it to TransparentColor after the
                    // palette is realised makes exactly those pixels white in the mask.
                    Windows.SetBkColor(SourceDC, TransparentColor);
                    // The mask DC holds a new 1-bit bitmap of the source's size, so this plain
                    // copy is the colour-to-monochrome conversion.
                    Windows.BitBlt(MaskDC, 0, 0, Width, Height, SourceDC, 0, 0, 0x00CC0020);
                }
                finally
                {
                    if (OldPalette != IntPtr.Zero)
                        Windows.SelectPalette(SourceDC, OldPalette, false);
                    Windows.SelectObject(SourceDC, OldSource);
                    Windows.SelectObject(MaskDC, OldMask);
                }
            }
            finally
            {
                if (SourceDC != IntPtr.Zero)
                    Windows.DeleteDC(SourceDC);
                if (MaskDC != IntPtr.Zero)
                    Windows.DeleteDC(MaskDC);
                Windows.ReleaseDC(IntPtr.Zero, ScreenDC);
            }
            return Result;
        }

        /// <summary>
        /// Sets every piece of shared state in an order the pieces depend on. The static
        /// constructor calls it once; a second call replaces the managers and lists with new empty
        /// ones.
        /// </summary>
        public static void InitializeGraphics()
        {
            // First, because InitDefFontData derives the default height from ScreenLogPixels.
            InitScreenLogPixels();
            BitmapImageLock = new object();
            // The stock font must be fetched before InitDefFontData, whose GetDefFontCharSet
            // selects StockFont into the screen DC.
            StockPen = Windows.GetStockObject(7);
            StockBrush = Windows.GetStockObject(5);
            StockFont = Windows.GetStockObject(13);
            StockIcon = Windows.LoadIcon(IntPtr.Zero, 32512);
            // Runs before any manager exists, so DefFontData is ready when fonts are first built.
            InitDefFontData();
            FontManager = new TResourceManager();
            PenManager = new TResourceManager();
            BrushManager = new TResourceManager();
            PatternManager = new TPatternManager();
            BitmapCanvasList = new TThreadList();
            CanvasList = new TThreadList();
            // Registers the name converters, so Classes can turn names such as clRed or
            // ANSI_CHARSET into TColor and TFontCharset values and back.
            Classes.RegisterIntegerConsts(typeof(TColor), new TIdentToInt(IdentToColor), new TIntToIdent(ColorToIdent));
            Classes.RegisterIntegerConsts(typeof(TFontCharset), new TIdentToInt(IdentToCharset), new TIntToIdent(CharsetToIdent));
        }
    }
}
