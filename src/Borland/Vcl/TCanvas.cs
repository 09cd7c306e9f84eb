/*
 * Wraps a Windows device-context handle for drawing with a font, pen and brush. Most drawing
 * methods raise OnChanging, call RequiredState so the handle exists and the objects they need are
 * selected into it, make the matching GDI call, then raise OnChange. State holds one valid bit per
 * resource: RequiredState sets the bits it realizes, while the font, pen and brush change handlers
 * and DeselectHandles clear them, so a changed object is reselected on the next draw. In this
 * class CreateHandle does nothing, so a canvas with no handle set through SetHandle makes
 * RequiredState throw. Lock, TryLock, Unlock and the synchronized event accessors all use this
 * object's monitor.
 */
namespace Borland.Vcl
{
   using System;
   using Borland.Delphi;
   using Borland.Vcl.Units;
   
   [Borland.Delphi.TUnitName("Borland.Vcl.Graphics")]
   public partial class TCanvas : MarshalByRefObject, IDisposable, Borland.Vcl.IPersistentNamed
   {
      /// <summary>
      /// Device-context handle that all drawing goes to; zero means none is attached, which is all
      /// HandleAllocated tests.
      /// </summary>
      internal IntPtr FHandle;
      /// <summary>
      /// Bit set recording whether the handle is present and whether the font, pen and brush are
      /// selected into it. RequiredState acts only on bits missing here, so a bit left set by
      /// mistake would skip reselection.
      /// </summary>
      internal TCanvasState State;
      internal TFont FFont;
      internal TPen FPen;
      internal TBrush FBrush;
      /// <summary>
      /// Pen position saved when the handle is detached, because it can only be read from a live
      /// context; SetHandle moves the next context to it.
      /// </summary>
      internal TPoint FPenPos;
      /// <summary>
      /// Raster operation that CopyRect passes to StretchBlt.
      /// </summary>
      internal int FCopyMode;
      internal TNotifyEvent FOnChange;
      internal TNotifyEvent FOnChanging;
      /// <summary>
      /// Extra ExtTextOut options used by TextOut and TextRect; bit 128 also makes
      /// GetCanvasOrientation check the window origin.
      /// </summary>
      internal int FTextFlags;
      
      /// <summary>
      /// Set by Dispose so that a second call does nothing.
      /// </summary>
      protected internal bool Disposed_;
      
      /// <summary>
      /// A solid brush sets the background to its own colour with one background mode; any other
      /// style uses the bitwise complement of the colour with the other mode. Reached only through
      /// RequiredState when the brush bit is missing.
      /// </summary>
      internal void CreateBrush()
      {
         Windows.UnrealizeObject(Brush.Handle);
         Windows.SelectObject(FHandle, Brush.Handle);
         if (Brush.Style == TBrushStyle.bsSolid)
         {
            Windows.SetBkColor(FHandle, (uint) Borland.Vcl.Units.Graphics.ColorToRGB(Brush.Color));
            Windows.SetBkMode(FHandle, 2);
         }
         else
         {
            Windows.SetBkColor(FHandle, (uint) (~Borland.Vcl.Units.Graphics.ColorToRGB(Brush.Color)));
            Windows.SetBkMode(FHandle, 1);
         }
      }
      
      /// <summary>
      /// Selects the font and sets the text colour to the font colour after ColorToRGB.
      /// </summary>
      internal void CreateFont()
      {
         Windows.SelectObject(FHandle, Font.GetHandle());
         Windows.SetTextColor(FHandle, (uint) Borland.Vcl.Units.Graphics.ColorToRGB(Font.Color));
      }
      
      /// <summary>
      /// The mix mode comes from PenModes indexed by the pen mode ordinal, so the table order must
      /// follow TPenMode.
      /// </summary>
      internal void CreatePen()
      {
         Windows.SelectObject(FHandle, Pen.GetHandle());
         Windows.SetROP2(FHandle, TCanvas.PenModes[(int) Pen.Mode]);
      }
      
      /// <summary>
      /// Puts the stock pen, brush and font back into the context and clears the three valid bits,
      /// so none of this canvas's objects stays selected. The test is true when at least one of the
      /// three bits is set; a State holding only the handle bit is unchanged by the mask, and
      /// nothing is done.
      /// </summary>
      internal void DeselectHandles()
      {
         if (FHandle != (IntPtr) 0)
            if ((State & (~(TCanvasState.csFontValid | TCanvasState.csPenValid | TCanvasState.csBrushValid))) != 
               State)
            {
               Windows.SelectObject(FHandle, Borland.Vcl.Units.Graphics.StockPen);
               Windows.SelectObject(FHandle, Borland.Vcl.Units.Graphics.StockBrush);
               Windows.SelectObject(FHandle, Borland.Vcl.Units.Graphics.StockFont);
               State = State & ~ (TCanvasState.csFontValid | TCanvasState.csPenValid | TCanvasState.csBrushValid);
            }
      }
      
      /// <summary>
      /// Left-to-right unless bit 128 of the text flags is set and the window origin's X is
      /// nonzero. Reading Handle goes through GetHandle, so this also raises OnChanging and
      /// realizes the font, pen and brush.
      /// </summary>
      internal TCanvasOrientation GetCanvasOrientation()
      {
         TCanvasOrientation result = TCanvasOrientation.coLeftToRight;
         if ((FTextFlags & 128) != 0)
         {
            TPoint Points;
            Windows.GetWindowOrgEx(Handle, out Points);
            if (Points.X != 0)
               result = TCanvasOrientation.coRightToLeft;
         }
         return result;
      }
      
      /// <summary>
      /// Needs only the handle; GetClipBox writes the bounds straight into result.
      /// </summary>
      internal TRect GetClipRect()
      {
         RequiredState(TCanvasState.csHandleValid);
         TRect result;
         Windows.GetClipBox(FHandle, out result);
         return result;
      }
      
      /// <summary>
      /// Reading Handle counts as a coming change: OnChanging fires and all four state bits are
      /// made valid, so a caller drawing directly on the handle finds this canvas's current font,
      /// pen and brush selected.
      /// </summary>
      [return: Borland.Vcl.THandle()]
      internal IntPtr GetHandle()
      {
         Changing();
         RequiredState(TCanvasState.csHandleValid | TCanvasState.csFontValid | TCanvasState.csPenValid | TCanvasState.csBrushValid);
         return FHandle;
      }
      
      /// <summary>
      /// Reads the position from the live context, not from FPenPos, which only holds it while no
      /// handle is attached.
      /// </summary>
      internal TPoint GetPenPos()
      {
         RequiredState(TCanvasState.csHandleValid);
         TPoint result;
         Windows.GetCurrentPositionEx(FHandle, out result);
         return result;
      }
      
      /// <summary>
      /// The value from GetPixel is cast straight to TColor with no conversion.
      /// </summary>
      internal TColor GetPixel(int X, int Y)
      {
         RequiredState(TCanvasState.csHandleValid);
         return (TColor) (int) Windows.GetPixel(FHandle, X, Y);
      }
      
      /// <summary>
      /// Copies Value's properties into the canvas's own brush; the instance wired to BrushChanged
      /// in the constructor is kept, and Value stays with the caller.
      /// </summary>
      internal void SetBrush(TBrush Value)
      {
         FBrush.Assign(Value);
      }
      
      /// <summary>
      /// As with SetBrush, the canvas keeps its own font wired to FontChanged.
      /// </summary>
      internal void SetFont(TFont Value)
      {
         FFont.Assign(Value);
      }
      
      /// <summary>
      /// The R2_* raster operation of each TPenMode, by ordinal.
      /// </summary>
      internal static readonly int[] PenModes = new int[] {
         1, 16, 11, 6, 13, 4, 14, 5, 12, 3, 15, 2, 9, 8, 7, 10 };
      
      /// <summary>
      /// FLOODFILLSURFACE for fsSurface and FLOODFILLBORDER for fsBorder.
      /// </summary>
      internal static readonly uint[] FillStyles = new uint[] { 1, 0 };
      
      /// <summary>
      /// The DT_* flag of each TTextFormats member, by ordinal.
      /// </summary>
      internal static readonly int[] cTextFormats = new int[] {
         0x8, 0x400, 0x1, 0x2000, 0x8000, 0x4000, 0x40, 0x200, 0x0,
         0x10000, 0x100, 0x800, 0x2, 0x20000, 0x20, 0x0, 0x4, 0x10 };
      
      /// <summary>
      /// A changed font, pen or brush is deselected (the stock object takes its place) and its
      /// valid bit cleared, so the next drawing call selects the new one.
      /// </summary>
      internal void FontChanged(object AFont)
      {
         // Acts only while the font is selected; when the bit is already clear the next
         // RequiredState picks up the new font anyway.
         if ((State & TCanvasState.csFontValid) != 0)
         {
            State = State & ~TCanvasState.csFontValid;
            Windows.SelectObject(FHandle, Borland.Vcl.Units.Graphics.StockFont);
         }
      }
      
      internal void PenChanged(object APen)
      {
         if ((State & TCanvasState.csPenValid) != 0)
         {
            State = State & ~TCanvasState.csPenValid;
            Windows.SelectObject(FHandle, Borland.Vcl.Units.Graphics.StockPen);
         }
      }
      
      internal void BrushChanged(object ABrush)
      {
         if ((State & TCanvasState.csBrushValid) != 0)
         {
            State = State & ~TCanvasState.csBrushValid;
            Windows.SelectObject(FHandle, Borland.Vcl.Units.Graphics.StockBrush);
         }
      }
      
      /// <summary>
      /// Leaving a context deselects this canvas's objects and keeps the pen position, which is
      /// moved to again in the next context.
      /// </summary>
      internal void SetHandle([Borland.Vcl.THandle()] IntPtr Value)
      {
         // Passing the current handle again does nothing, so objects are not needlessly
         // deselected.
         if (FHandle != Value)
         {
            if (FHandle != (IntPtr) 0)
            {
               // Order matters: objects are deselected and the pen position read while FHandle and
               // the handle bit are still set, so the RequiredState inside GetPenPos has nothing
               // to do and does not call CreateHandle.
               DeselectHandles();
               FPenPos = GetPenPos();
               FHandle = (IntPtr) 0;
               State = State & ~TCanvasState.csHandleValid;
            }
            if (Value != (IntPtr) 0)
            {
               // The handle bit is set before SetPenPos because MoveTo calls RequiredState, which
               // would otherwise call CreateHandle. The font, pen and brush bits stay clear, so
               // those objects are selected into the new context on the first draw.
               State = State | TCanvasState.csHandleValid;
               FHandle = Value;
               SetPenPos(FPenPos);
            }
         }
      }
      
      /// <summary>
      /// As with SetBrush, the canvas keeps its own pen wired to PenChanged.
      /// </summary>
      internal void SetPen(TPen Value)
      {
         FPen.Assign(Value);
      }
      
      internal void SetPenPos(TPoint Value)
      {
         // Moves the live context's position, so setting PenPos without a handle goes through
         // CreateHandle and throws if no handle results.
         MoveTo(Value.X, Value.Y);
      }
      
      internal void SetPixel(int X, int Y, TColor Value)
      {
         // The colour goes through ColorToRGB before SetPixel, unlike GetPixel's raw cast.
         Changing();
         RequiredState(TCanvasState.csHandleValid | TCanvasState.csPenValid);
         Windows.SetPixel(FHandle, X, Y, (uint) Borland.Vcl.Units.Graphics.ColorToRGB(Value));
         Changed();
      }
      
      /// <summary>
      /// Called after each drawing change; only one handler is stored, so at most one is called.
      /// </summary>
      protected internal virtual void Changed()
      {
         if (FOnChange != null)
            FOnChange(this);
      }
      
      protected internal virtual void Changing()
      {
         if (FOnChanging != null)
            FOnChanging(this);
      }
      
      /// <summary>
      /// Hook for subclasses that can obtain a handle themselves; here it does nothing, so
      /// RequiredState throws when no handle has been set.
      /// </summary>
      protected internal virtual void CreateHandle()
      {
      }
      
      /// <summary>
      /// Realizes only the requested resources that State lacks, then marks them valid. Example:
      /// State holds the handle and pen bits and ReqState asks for handle, pen and brush;
      /// NeededState is then just the brush bit, so only CreateBrush runs and State gains that bit.
      /// </summary>
      protected internal void RequiredState(TCanvasState ReqState)
      {
         TCanvasState NeededState = ReqState & (~(State));
         if (NeededState != (TCanvasState) 0)
         {
            // The handle is handled first because CreateFont, CreatePen and CreateBrush all select
            // into FHandle; if it is still zero after CreateHandle, EInvalidOperation is thrown
            // before any bit is set.
            if ((NeededState & TCanvasState.csHandleValid) != 0)
            {
               CreateHandle();
               if (FHandle == (IntPtr) 0)
                  throw EInvalidOperation.CreateRes(EInvalidOperation.MetaEInvalidOperation.Instance, 
                     Borland.Delphi.Units.System.LoadTypeResString(typeof (Borland.Vcl.Units.Consts), "Borland.Vcl.Consts:SNoCanvasHandle"));
            }
            if ((NeededState & TCanvasState.csFontValid) != 0)
               CreateFont();
            if ((NeededState & TCanvasState.csPenValid) != 0)
               CreatePen();
            if ((NeededState & TCanvasState.csBrushValid) != 0)
               CreateBrush();
            State = State | NeededState;
         }
      }
      
      /// <summary>
      /// Each of font, pen and brush gets its change handler and this canvas as OwnerLock, so
      /// editing them clears the matching valid bit. State starts at zero, with no handle and
      /// nothing selected. The canvas joins the shared CanvasList, and Dispose takes it out again.
      /// </summary>
      public TCanvas()
      {
         TPersistentHelper.Create(this);
         FFont = new TFont();
         FFont.set_OnChange(FontChanged);
         FFont.OwnerLock = this;
         FPen = new TPen();
         FPen.set_OnChange(PenChanged);
         FPen.OwnerLock = this;
         FBrush = new TBrush();
         FBrush.set_OnChange(BrushChanged);
         FBrush.OwnerLock = this;
         FCopyMode = 13369376;
         State = (TCanvasState) 0;
         Borland.Vcl.Units.Graphics.CanvasList.Add(this);
      }
      
      /// <summary>
      /// Leaves CanvasList and detaches the handle through SetHandle, which deselects this canvas's
      /// objects; the handle itself is not deleted here.
      /// </summary>
      public virtual void Dispose()
      {
         if (!Disposed_)
         {
            Borland.Vcl.Units.Graphics.CanvasList.Remove(this);
            SetHandle((IntPtr) 0);
            Disposed_ = true;
         }
      }
      
      public void Arc(int X1, int Y1, int X2, int Y2, int X3, int Y3, int X4, int Y4)
      {
         // The same sequence is used by Chord, Ellipse, Pie, Rectangle, RoundRect, LineTo and the
         // poly methods: OnChanging, RequiredState for handle, pen and brush, the GDI call, then
         // OnChange. If RequiredState throws, OnChange is not raised.
         Changing();
         RequiredState(TCanvasState.csHandleValid | TCanvasState.csPenValid | TCanvasState.csBrushValid);
         Windows.Arc(FHandle, X1, Y1, X2, Y2, X3, Y3, X4, Y4);
         Changed();
      }
      
      /// <summary>
      /// Copies Source from Bitmap into Dest, leaving out pixels of Color through a mask, and does
      /// nothing for a null bitmap. Both canvases stay locked for the whole copy; the nested
      /// finally blocks release the mask, the bitmap's lock and this lock in reverse order even
      /// when drawing throws, and OnChange is raised only on success.
      /// </summary>
      public void BrushCopy(TRect Dest, TBitmap Bitmap, TRect Source, TColor Color)
      {
         if (Bitmap != null)
         {
            Lock();
            try
            {
               Changing();
               RequiredState(TCanvasState.csHandleValid | TCanvasState.csBrushValid);
               Bitmap.Canvas.Lock();
               try
               {
                  TBitmap bmAndBack = null;
                  int DestWidth = Dest.Right - Dest.Left;
                  int DestHeight = Dest.Bottom - Dest.Top;
                  int h = 0;
                  int w = 0;
                  w = Source.Right - Source.Left;
                  h = Source.Bottom - Source.Top;
                  uint clrBack = 0;
                  uint clrText = 0;
                  IntPtr MaskDC, OldMaskObject;
                  // When Color is already the bitmap's transparent colour, its existing mask is
                  // selected into a new memory DC; otherwise a copy of the bitmap is masked on
                  // Color and its canvas DC serves as the mask, with nothing to restore.
                  if (Bitmap.TransparentColor == Color)
                  {
                     bmAndBack = null;
                     OldMaskObject = Bitmap.MaskHandle;
                     MaskDC = Windows.CreateCompatibleDC(IntPtr.Zero);
                     // SelectObject returns the object it replaced, so from here OldMaskObject
                     // holds the memory DC's original object rather than the mask.
                     OldMaskObject = Windows.SelectObject(MaskDC, OldMaskObject);
                  }
                  else
                  {
                     bmAndBack = new TBitmap();
                     bmAndBack.Assign(Bitmap);
                     bmAndBack.Mask(Color);
                     bmAndBack.Canvas.RequiredState(TCanvasState.csHandleValid);
                     MaskDC = bmAndBack.Canvas.FHandle;
                     OldMaskObject = (IntPtr) 0;
                  }
                  try
                  {
                     Bitmap.Canvas.RequiredState(TCanvasState.csHandleValid);
                     // A clear brush leaves the background in place through TransparentStretchBlt.
                     // Any other brush first copies the bitmap, then combines the mask over it
                     // with the text and background colours set for the duration and restored
                     // afterwards.
                     if (Brush.Style == TBrushStyle.bsClear)
                        Borland.Vcl.Units.Graphics.TransparentStretchBlt(FHandle, Dest.Left, Dest.Top, DestWidth, DestHeight, Bitmap.Canvas.FHandle, Source.Left, 
                           Source.Top, w, h, MaskDC, Source.Left, Source.Top);
                     else
                     {
                        Windows.StretchBlt(FHandle, Dest.Left, Dest.Top, DestWidth, DestHeight, Bitmap.Canvas.FHandle, Source.Left, Source.Top, w, h, 
                           13369376);
                        clrText = Windows.SetTextColor(FHandle, 0);
                        clrBack = Windows.SetBkColor(FHandle, 16777215);
                        Windows.StretchBlt(FHandle, Dest.Left, Dest.Top, DestWidth, DestHeight, MaskDC, Source.Left, Source.Top, w, h, 
                           14812998);
                        Windows.SetTextColor(FHandle, clrText);
                        Windows.SetBkColor(FHandle, clrBack);
                     }
                  }
                  finally
                  {
                     // Cleanup matches the branch chosen above: the masked copy is freed, or the
                     // original object is reselected into the memory DC before that DC is deleted.
                     if (bmAndBack != null)
                        bmAndBack.Free();
                     else
                     {
                        if (OldMaskObject != (IntPtr) 0)
                           Windows.SelectObject(MaskDC, OldMaskObject);
                        Windows.DeleteDC(MaskDC);
                     }
                  }
               }
               finally
               {
                  Bitmap.Canvas.Unlock();
               }
               Changed();
            }
            finally
            {
               Unlock();
            }
         }
      }
      
      public void Chord(int X1, int Y1, int X2, int Y2, int X3, int Y3, int X4, int Y4)
      {
         Changing();
         RequiredState(TCanvasState.csHandleValid | TCanvasState.csPenValid | TCanvasState.csBrushValid);
         Windows.Chord(FHandle, X1, Y1, X2, Y2, X3, Y3, X4, Y4);
         Changed();
      }
      
      /// <summary>
      /// Stretches Source from the other canvas into Dest using CopyMode. Example: Dest
      /// (0,0,100,50) and Source (0,0,50,25) draw a 50x25 area at 100x50, doubling both sides. The
      /// source canvas needs a handle and also gets its brush selected.
      /// </summary>
      public void CopyRect(TRect Dest, TCanvas Canvas, TRect Source)
      {
         Changing();
         RequiredState(TCanvasState.csHandleValid | TCanvasState.csFontValid | TCanvasState.csBrushValid);
         Canvas.RequiredState(TCanvasState.csHandleValid | TCanvasState.csBrushValid);
         Windows.StretchBlt(FHandle, Dest.Left, Dest.Top, Dest.Right - Dest.Left, Dest.Bottom - Dest.Top, Canvas.FHandle, Source.Left, Source.Top, 
            Source.Right - Source.Left, Source.Bottom - Source.Top, (uint) CopyMode);
         Changed();
      }
      
      /// <summary>
      /// Does nothing for a null or empty graphic. Background and text colours come from the brush
      /// and font, but only the handle is realized. The graphic keeps its own size: X 5, Y 7 and a
      /// 20x10 graphic give the rectangle (5,7,25,17).
      /// </summary>
      public void Draw(int X, int Y, TGraphic Graphic)
      {
         if ((Graphic != null) && (! Graphic.Empty))
         {
            Changing();
            RequiredState(TCanvasState.csHandleValid);
            Windows.SetBkColor(FHandle, (uint) Borland.Vcl.Units.Graphics.ColorToRGB(FBrush.Color));
            Windows.SetTextColor(FHandle, (uint) Borland.Vcl.Units.Graphics.ColorToRGB(FFont.Color));
            Graphic.Draw(this, Borland.Vcl.Units.Types.Rect(X, Y, X + Graphic.Width, Y + Graphic.Height));
            Changed();
         }
      }
      
      public void DrawFocusRect(TRect Rect)
      {
         Changing();
         RequiredState(TCanvasState.csHandleValid | TCanvasState.csBrushValid);
         Windows.DrawFocusRect(FHandle, ref Rect);
         Changed();
      }
      
      public void Ellipse(int X1, int Y1, int X2, int Y2)
      {
         Changing();
         RequiredState(TCanvasState.csHandleValid | TCanvasState.csPenValid | TCanvasState.csBrushValid);
         Windows.Ellipse(FHandle, X1, Y1, X2, Y2);
         Changed();
      }
      
      public void Ellipse(TRect Rect)
      {
         Ellipse(Rect.Left, Rect.Top, Rect.Right, Rect.Bottom);
      }
      
      /// <summary>
      /// The brush handle is also passed directly to FillRect as the fill.
      /// </summary>
      public void FillRect(TRect Rect)
      {
         Changing();
         RequiredState(TCanvasState.csHandleValid | TCanvasState.csBrushValid);
         Windows.FillRect(FHandle, ref Rect, Brush.GetHandle());
         Changed();
      }
      
      public void FloodFill(int X, int Y, TColor Color, TFillStyle FillStyle)
      {
         Changing();
         RequiredState(TCanvasState.csHandleValid | TCanvasState.csBrushValid);
         // The fill mode comes from FillStyles indexed by the TFillStyle ordinal.
         Windows.ExtFloodFill(FHandle, X, Y, (uint) Color, TCanvas.FillStyles[(int) FillStyle]);
         Changed();
      }
      
      public void FrameRect(TRect Rect)
      {
         Changing();
         RequiredState(TCanvasState.csHandleValid | TCanvasState.csBrushValid);
         Windows.FrameRect(FHandle, ref Rect, Brush.GetHandle());
         Changed();
      }
      
      public bool HandleAllocated()
      {
         return FHandle != (IntPtr) 0;
      }
      
      public void LineTo(int X, int Y)
      {
         Changing();
         RequiredState(TCanvasState.csHandleValid | TCanvasState.csPenValid | TCanvasState.csBrushValid);
         Windows.LineTo(FHandle, X, Y);
         Changed();
      }
      
      /// <summary>
      /// Enters this object's monitor, the same one the synchronized event accessors use. Each Lock
      /// needs a matching Unlock on the same thread, as BrushCopy does in finally blocks.
      /// </summary>
      public void Lock()
      {
         System.Threading.Monitor.Enter(this);
      }
      
      /// <summary>
      /// Unlike the drawing methods, raises neither OnChanging nor OnChange and needs only the
      /// handle.
      /// </summary>
      public void MoveTo(int X, int Y)
      {
         RequiredState(TCanvasState.csHandleValid);
         Windows.MoveToEx(FHandle, X, Y, (IntPtr) 0);
      }
      
      public void Pie(int X1, int Y1, int X2, int Y2, int X3, int Y3, int X4, int Y4)
      {
         Changing();
         RequiredState(TCanvasState.csHandleValid | TCanvasState.csPenValid | TCanvasState.csBrushValid);
         Windows.Pie(FHandle, X1, Y1, X2, Y2, X3, Y3, X4, Y4);
         Changed();
      }
      
      public void Polygon(params TPoint[] Points)
      {
         Changing();
         RequiredState(TCanvasState.csHandleValid | TCanvasState.csPenValid | TCanvasState.csBrushValid);
         // The point count is the array length, or zero for a null array.
         Windows.Polygon(FHandle, Points, (Points != null ? Points.Length : 0) - 1 + 1);
         Changed();
      }
      
      public void Polyline(params TPoint[] Points)
      {
         Changing();
         RequiredState(TCanvasState.csHandleValid | TCanvasState.csPenValid | TCanvasState.csBrushValid);
         Windows.Polyline(FHandle, Points, (Points != null ? Points.Length : 0) - 1 + 1);
         Changed();
      }
      
      public void PolyBezier(params TPoint[] Points)
      {
         Changing();
         RequiredState(TCanvasState.csHandleValid | TCanvasState.csPenValid | TCanvasState.csBrushValid);
         Windows.PolyBezier(FHandle, Points, (uint) ((Points != null ? Points.Length : 0) - 1 + 1));
         Changed();
      }
      
      public void PolyBezierTo(params TPoint[] Points)
      {
         Changing();
         RequiredState(TCanvasState.csHandleValid | TCanvasState.csPenValid | TCanvasState.csBrushValid);
         Windows.PolyBezierTo(FHandle, Points, (uint) ((Points != null ? Points.Length : 0) - 1 + 1));
         Changed();
      }
      
      public void Rectangle(int X1, int Y1, int X2, int Y2)
      {
         Changing();
         RequiredState(TCanvasState.csHandleValid | TCanvasState.csPenValid | TCanvasState.csBrushValid);
         Windows.Rectangle(FHandle, X1, Y1, X2, Y2);
         Changed();
      }
      
      public void Rectangle(TRect Rect)
      {
         Rectangle(Rect.Left, Rect.Top, Rect.Right, Rect.Bottom);
      }
      
      /// <summary>
      /// Deselects the font, pen and brush so the next drawing call selects them again.
      /// </summary>
      public void Refresh()
      {
         DeselectHandles();
      }
      
      public void RoundRect(int X1, int Y1, int X2, int Y2, int X3, int Y3)
      {
         Changing();
         RequiredState(TCanvasState.csHandleValid | TCanvasState.csPenValid | TCanvasState.csBrushValid);
         Windows.RoundRect(FHandle, X1, Y1, X2, Y2, X3, Y3);
         Changed();
      }
      
      public void StretchDraw(TRect Rect, TGraphic Graphic)
      {
         // Does nothing for null; otherwise all four state bits are made valid and the graphic
         // draws itself into Rect.
         if (Graphic != null)
         {
            Changing();
            RequiredState(TCanvasState.csHandleValid | TCanvasState.csFontValid | TCanvasState.csPenValid | TCanvasState.csBrushValid);
            Graphic.Draw(this, Rect);
            Changed();
         }
      }
      
      /// <summary>
      /// Measures with the selected font; a null Text passes a length of zero.
      /// </summary>
      public TSize TextExtent(string Text)
      {
         RequiredState(TCanvasState.csHandleValid | TCanvasState.csFontValid);
         TSize result = new TSize();
         result.Width = 0;
         result.Height = 0;
         Windows.GetTextExtentPoint32(FHandle, Text, Text?.Length ?? 0, out result);
         return result;
      }
      
      public int TextHeight(string Text)
      {
         return TextExtent(Text).Height;
      }
      
      /// <summary>
      /// Draws with FTextFlags and moves the pen to the end of the text. In right-to-left
      /// orientation X is first shifted by the text width plus one: X 10 with a width of 40 becomes
      /// 51, and the pen ends at 91.
      /// </summary>
      public void TextOut(int X, int Y, string Text)
      {
         Changing();
         RequiredState(TCanvasState.csHandleValid | TCanvasState.csFontValid | TCanvasState.csBrushValid);
         if (CanvasOrientation == TCanvasOrientation.coRightToLeft)
            X = X + TextWidth(Text) + 1;
         Windows.ExtTextOut(FHandle, X, Y, FTextFlags, (IntPtr) 0, Text, Text?.Length ?? 0, (int[]) null);
         MoveTo(X + TextWidth(Text), Y);
         Changed();
      }
      
      public void TextRect(ref TRect Rect, ref string Text, [System.Runtime.InteropServices.DefaultParameterValue((TTextFormat) 0)] TTextFormat TextFormat)
      {
         // Format is built by OR-ing the cTextFormats entry at each ordinal set in TextFormat,
         // from tfBottom up to 17; for example ordinals 2 and 3 give 0x1 | 0x2000 = 0x2001. Only
         // ordinals below 32 are tested. Changing and Changed are not called here, but reading
         // Handle realizes the context and raises OnChanging.
         TTextFormats TF = default(TTextFormats);
         int Format = 0;
         TF = TTextFormats.tfBottom;
         do
         {
            if (((byte) TF < 32) ? (((uint) TextFormat & ((uint) 1 << (byte) TF)) != 0) : false)
               Format = Format | TCanvas.cTextFormats[(int) TF];
            TF = TF + 1;
         }
         while ((int) TF != 18);
         // With tfModifyString the text goes through a StringBuilder with four spare characters of
         // capacity, so DrawTextEx can write a changed string into it; that string is returned
         // through Text. Rect is passed by ref, so the call can update it as well.
         if ((TextFormat & TTextFormat.tfModifyString) != 0)
         {
            string Temp = Text;
            System.Text.StringBuilder TempStrBuilder =
               new System.Text.StringBuilder(Temp, (Temp?.Length ?? 0) + 4);
            string Temp_2 = Text;
            Windows.DrawTextEx(Handle, 
               TempStrBuilder, 
               Temp_2?.Length ?? 0, 
               ref Rect, (uint) Format, (IntPtr) 0);
            Text = TempStrBuilder.ToString();
         }
         else
         {
            string Temp_3 = Text;
            Windows.DrawTextEx(Handle, 
               Text, 
               Temp_3?.Length ?? 0, 
               ref Rect, (uint) Format, (IntPtr) 0);
         }
      }
      
      public void TextRect(TRect Rect, int X, int Y, string Text)
      {
         Changing();
         RequiredState(TCanvasState.csHandleValid | TCanvasState.csFontValid | TCanvasState.csBrushValid);
         // Options start from 4 plus the text flags, and 2 is added unless the brush is clear;
         // drawing is clipped to Rect. The right-to-left shift is the same as in TextOut: text
         // width plus one.
         int Options = 4 | FTextFlags;
         if (Brush.Style != TBrushStyle.bsClear)
            Options = Options | 2;
         if ((FTextFlags & 128) != 0 && CanvasOrientation == TCanvasOrientation.coRightToLeft)
            X = X + TextWidth(Text) + 1;
         Windows.ExtTextOut(FHandle, X, Y, Options, ref Rect, Text, Text?.Length ?? 0, (int[]) null);
         Changed();
      }
      
      public int TextWidth(string Text)
      {
         return TextExtent(Text).Width;
      }
      
      /// <summary>
      /// Returns false at once instead of waiting while another thread holds the lock; a true
      /// result must be paired with Unlock.
      /// </summary>
      public bool TryLock()
      {
         return System.Threading.Monitor.TryEnter(this);
      }
      
      public void Unlock()
      {
         // Monitor.Exit throws SynchronizationLockException when the calling thread does not hold
         // the lock.
         System.Threading.Monitor.Exit(this);
      }
      
      [System.ComponentModel.Browsable(false)]
      public TRect ClipRect
      {
         get
         {
            return GetClipRect();
         }
      }
      
      [System.ComponentModel.Browsable(false)]
      [Borland.Vcl.THandle()]
      public IntPtr Handle
      {
         [return: Borland.Vcl.THandle()]
         get
         {
            return GetHandle();
         }
         [param: Borland.Vcl.THandle()]
         set
         {
            SetHandle(value);
         }
      }
      
      [System.ComponentModel.Browsable(false)]
      public TCanvasOrientation CanvasOrientation
      {
         get
         {
            return GetCanvasOrientation();
         }
      }
      
      [System.ComponentModel.Browsable(false)]
      public TPoint PenPos
      {
         get
         {
            return GetPenPos();
         }
         set
         {
            SetPenPos(value);
         }
      }
      
      /// <summary>
      /// Exposed to other .NET languages as an indexer named Pixels; each read or write is a
      /// separate GDI call, and writing raises OnChanging and OnChange.
      /// </summary>
      [System.Runtime.CompilerServices.IndexerName("Pixels")]
      [System.ComponentModel.Browsable(false)]
      public TColor this[int X, int Y]
      {
         get
         {
            return GetPixel(X, Y);
         }
         set
         {
            SetPixel(X, Y, value);
         }
      }
      
      /// <summary>
      /// Stored without clearing any state bit; it takes effect on the next TextOut or TextRect and
      /// changes what CanvasOrientation returns.
      /// </summary>
      [System.ComponentModel.Browsable(false)]
      public int TextFlags
      {
         get
         {
            return FTextFlags;
         }
         set
         {
            FTextFlags = value;
         }
      }
      
      /// <summary>
      /// Synchronized instance methods lock this object, the same monitor as Lock, so these
      /// accessors wait while another thread holds the canvas.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      public TNotifyEvent get_OnChange()
      {
         return FOnChange;
      }
      
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      public void set_OnChange(TNotifyEvent Value)
      {
         FOnChange = Value;
      }
      
      /// <summary>
      /// Holds a single handler: adding replaces the current one, and removing clears it only when
      /// the given delegate is the current one.
      /// </summary>
      [System.ComponentModel.Browsable(false)]
      public event TNotifyEvent OnChange
      {
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
         add
         {
            set_OnChange(value);
         }
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
         remove
         {
            if (FOnChange == value)
               set_OnChange(null);
         }
      }
      
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      public TNotifyEvent get_OnChanging()
      {
         return FOnChanging;
      }
      
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      public void set_OnChanging(TNotifyEvent Value)
      {
         FOnChanging = Value;
      }
      
      /// <summary>
      /// Same single-handler rules as OnChange; raised before each drawing change.
      /// </summary>
      [System.ComponentModel.Browsable(false)]
      public event TNotifyEvent OnChanging
      {
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
         add
         {
            set_OnChanging(value);
         }
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
         remove
         {
            if (FOnChanging == value)
               set_OnChanging(null);
         }
      }
      
      /// <summary>
      /// Setting copies into the existing brush rather than replacing it, so handlers and OwnerLock
      /// stay attached.
      /// </summary>
      [System.ComponentModel.Browsable(true)]
      public TBrush Brush
      {
         get
         {
            return FBrush;
         }
         set
         {
            SetBrush(value);
         }
      }
      
      [System.ComponentModel.DefaultValue(13369376)]
      [System.ComponentModel.Browsable(true)]
      public int CopyMode
      {
         get
         {
            return FCopyMode;
         }
         set
         {
            FCopyMode = value;
         }
      }
      
      [System.ComponentModel.Browsable(true)]
      public TFont Font
      {
         get
         {
            return FFont;
         }
         set
         {
            SetFont(value);
         }
      }
      
      [System.ComponentModel.Browsable(true)]
      public TPen Pen
      {
         get
         {
            return FPen;
         }
         set
         {
            SetPen(value);
         }
      }
      
      /// <summary>
      /// The protected virtual forms let subclasses override persistence; the explicit interface
      /// members only forward to them.
      /// </summary>
      protected internal virtual void AssignTo(MarshalByRefObject Dest)
      {
         TPersistentHelper.AssignTo(this, Dest);
      }

      void Borland.Vcl.IPersistentNamed.AssignTo(MarshalByRefObject Dest)
      {
         AssignTo(Dest);
      }
      
      protected internal virtual void DefineProperties(TFiler Filer)
      {
         TPersistentHelper.DefineProperties(this, Filer);
      }

      void Borland.Vcl.IPersistentNamed.DefineProperties(TFiler Filer)
      {
         DefineProperties(Filer);
      }
      
      protected internal virtual MarshalByRefObject GetOwner()
      {
         return TPersistentHelper.GetOwner(this);
      }

      MarshalByRefObject Borland.Vcl.IPersistentNamed.GetOwner()
      {
         return GetOwner();
      }
      
      public virtual void Assign(MarshalByRefObject Source)
      {
         TPersistentHelper.Assign(this, Source);
      }
      
      public virtual string GetNamePath()
      {
         return TPersistentHelper.GetNamePath(this);
      }
      
      public virtual IDesignerNotify GetRootDesigner()
      {
         return TPersistentHelper.GetRootDesigner(this);
      }
      
      public void Free()
      {
         TObjectHelper.Free(this);
      }
      
      [return: TAliasType(typeof (Borland.Delphi.TClass))]
      public Borland.Delphi.ClassReference ClassType()
      {
         return TObjectHelper.ClassType(this);
      }
      
      [TMethodAttribute(4u)]
      public static string ClassName(MetaTCanvas Self)
      {
         return TObjectHelper.ClassName(Self);
      }
      
      [TMethodAttribute(4u)]
      public static bool ClassNameIs(MetaTCanvas Self, string Name)
      {
         return TObjectHelper.ClassNameIs(Self, Name);
      }
      
      [TMethodAttribute(4u)]
      [return: TAliasType(typeof (Borland.Delphi.TClass))]
      public static Borland.Delphi.ClassReference ClassParent(MetaTCanvas Self)
      {
         return TObjectHelper.ClassParent(Self);
      }
      
      [TMethodAttribute(4u)]
      public static Type ClassInfo(MetaTCanvas Self)
      {
         return TObjectHelper.ClassInfo(Self);
      }
      
      [TMethodAttribute(4u)]
      public static bool InheritsFrom(MetaTCanvas Self, Borland.Delphi.ClassReference AClass)
      {
         return TObjectHelper.InheritsFrom(Self, AClass);
      }
      
      [TMethodAttribute(4u)]
      public static System.Reflection.MemberInfo MethodAddress(MetaTCanvas Self, string AName)
      {
         return TObjectHelper.MethodAddress(Self, AName);
      }
      
      [TMethodAttribute(4u)]
      public static string MethodName(MetaTCanvas Self, System.Reflection.MemberInfo ACode)
      {
         return TObjectHelper.MethodName(Self, ACode);
      }
      
      public object FieldAddress(string AName)
      {
         return TObjectHelper.FieldAddress(this, AName);
      }
      
      public void Dispatch(ref object Message)
      {
         TObjectHelper.Dispatch(this, ref Message);
      }
      
      static TCanvas()
      {
         // Runs the Graphics unit's static constructor first, because instances use its CanvasList
         // and stock objects.
         System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof (Borland.Vcl.Units.Graphics).TypeHandle);
      }
      
      [CLSCompliant(false)]
      [System.Runtime.InteropServices.ComVisible(false)]
      public class MetaTCanvas : Borland.Delphi.ClassReference
      {
         /// <summary>
         /// Set by the static constructor, which then also runs TCanvas's static constructor.
         /// </summary>
         public static MetaTCanvas Instance;
         
         public MetaTCanvas()
         {
            FInstanceTypeHandle = typeof (TCanvas).TypeHandle;
         }
         
         static MetaTCanvas()
         {
            Instance = new TCanvas.MetaTCanvas();
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof (TCanvas).TypeHandle);
         }
         
         /// <summary>
         /// Creates a plain TCanvas through the public constructor, which registers it in
         /// CanvasList.
         /// </summary>
         public virtual object CreateInstance()
         {
            return new TCanvas();
         }
      }
   }
}
