/*
 * Wraps a Windows common-controls image list handle as a VCL component that holds fixed-size
 * images with optional masks. The native list is created lazily the first time Handle is read or
 * an image is added. Count, Draw and Replace check HandleAllocated instead, and report zero or do
 * nothing when no handle exists. Inserting and moving rebuild the whole list through a temporary
 * copy, re-adding the images around the new one. Every mutation ends in Change, which notifies
 * registered TChangeLink clients and OnChange unless BeginUpdate has raised the update depth.
 * Streaming writes the native list format through a stream adapter and reads either that format or
 * an older tiled-bitmap layout.
 */
namespace Borland.Vcl
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Drawing;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Security.Permissions;
    using Borland.Delphi;
    using Borland.Delphi.Units;
    using Borland.Vcl;
    using Borland.Vcl.Units;

    [TUnitName("Borland.Vcl.ImgList"), RootDesignerSerializer("", "", false)]
    public class TCustomImageList : Component, IDisposable, IComponentHost, IPersistentNamed
    {
        /// <summary>
        /// Image height in pixels. CheckImage rejects any image shorter than this, and Initialize
        /// limits it to 1 through 0x8000.
        /// </summary>
        internal int FHeight;
        /// <summary>
        /// Image width in pixels. Like FHeight, it is fixed into the native list at creation, and
        /// SetNewDimensions reads it back from a handle.
        /// </summary>
        internal int FWidth;
        /// <summary>
        /// Initial size and growth step passed to ImageList_Create and to resource loading. It has
        /// no effect on a handle that already exists.
        /// </summary>
        internal int FAllocBy;
        /// <summary>
        /// The frame DefineProperties shares with DoWrite: the filer being used.
        /// </summary>
        [StructLayout(LayoutKind.Auto)]
        private struct DefinePropertiesFrame
        {
            public TFiler Filer;
        }

        /// <summary>
        /// Wrapper around the native image list handle. It is compared against IntPtr.Zero to mean
        /// "no handle", and it carries the ShareImages flag set by SetShareImages.
        /// </summary>
        internal TImageListHandle FHandle;
        internal TDrawingStyle FDrawingStyle;
        internal bool FMasked;
        internal bool FShareImages;
        internal TImageType FImageType;
        /// <summary>
        /// Background colour kept while no handle exists. Once a handle exists, SetBkColor writes
        /// to the native list instead, and CreateImageList copies this value into a new handle
        /// unless it is clNone.
        /// </summary>
        internal TColor FBkColor;
        internal TColor FBlendColor;
        /// <summary>
        /// Registered TChangeLink clients that Change notifies. Dispose sets it to null, after
        /// which RegisterChanges no longer adds links.
        /// </summary>
        internal TList FClients;
        /// <summary>
        /// Blank bitmap of the current size, filled black by InitBitmap. Its handle stands in for a
        /// null image or mask when adding or replacing.
        /// </summary>
        internal TBitmap FBitmap;
        /// <summary>
        /// Monochrome scratch bitmap for disabled drawing, created lazily by DoDraw. InitBitmap
        /// frees it so it is rebuilt at the new size.
        /// </summary>
        internal TBitmap FMonoBitmap;
        /// <summary>
        /// Set by every Change call and cleared by EndUpdate just before it re-raises Change.
        /// </summary>
        internal bool FChanged;
        /// <summary>
        /// Nesting depth of BeginUpdate. While it is above zero, Change records the change but
        /// notifies nobody.
        /// </summary>
        internal int FUpdateCount;
        internal TNotifyEvent FOnChange;
        protected internal bool Disposed_;

        internal void BeginUpdate()
        {
            this.FUpdateCount++;
        }

        /// <summary>
        /// Lowers the update depth without going below zero and re-raises a pending change. With
        /// two nested BeginUpdate calls the depth is 2. The inner EndUpdate drops it to 1, clears
        /// FChanged and calls Change, which only sets FChanged again because the depth is still
        /// positive. The outer EndUpdate drops it to 0, and this time Change notifies clients and
        /// OnChange.
        /// </summary>
        internal void EndUpdate()
        {
            if (this.FUpdateCount > 0)
            {
                this.FUpdateCount--;
            }
            if (this.FChanged)
            {
                this.FChanged = false;
                this.Change();
            }
        }

        /// <summary>
        /// Rebuilds the fallback bitmap at the current Width and Height from a screen-compatible
        /// device context and fills it black. The screen DC is released in the finally block even
        /// if bitmap creation fails.
        /// </summary>
        internal void InitBitmap()
        {
            TBitmap bitmap;
            IntPtr hHandle = Borland.Vcl.Units.Windows.GetDC(IntPtr.Zero);
            try
            {
                bitmap = this.FBitmap;
                bitmap.Handle = Borland.Vcl.Units.Windows.CreateCompatibleBitmap(hHandle, this.Width, this.Height);
                bitmap.Canvas.Brush.Color = TColor.clBlack;
                bitmap.Canvas.FillRect(Borland.Vcl.Units.Types.Rect(0, 0, bitmap.Width, bitmap.Height));
            }
            finally
            {
                Borland.Vcl.Units.Windows.ReleaseDC(IntPtr.Zero, hHandle);
            }
            // The disabled-drawing scratch bitmap still has the old size, so it is discarded;
            // DoDraw recreates it on demand.
            if (this.FMonoBitmap != null)
            {
                this.FMonoBitmap.Free();
                this.FMonoBitmap = null;
            }
        }

        /// <summary>
        /// Only smaller images are rejected: a 16x16 list accepts a 32x16 bitmap but throws for a
        /// 15x16 one. A null image passes, because callers substitute the blank FBitmap for it.
        /// </summary>
        internal void CheckImage(TGraphic Image)
        {
            if (Image != null)
            {
                if ((Image.Height < this.FHeight) || (Image.Width < this.FWidth))
                {
                    throw new EInvalidOperation(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.Consts), "Borland.Vcl.Consts:SInvalidImageSize"));
                }
            }
        }

        /// <summary>
        /// Appends images from another native list handle by drawing each image twice, once plainly
        /// into a colour bitmap and once with flag 0x10 into a monochrome bitmap, then adding that
        /// pair. Index -1 copies every image. Any other value copies only that index, and an index
        /// outside the source copies nothing.
        /// </summary>
        internal void CopyImages([THandle] IntPtr Value, [Optional, DefaultParameterValue(-1)] int Index)
        {
            int num;
            int num2;
            TBitmap bitmap;
            TBitmap bitmap2;
            TRect rect = Borland.Vcl.Units.Types.Rect(0, 0, this.Width, this.Height);
            // The update bracket folds the one Change per added image into a single notification
            // at EndUpdate.
            this.BeginUpdate();
            try
            {
                bitmap = new TBitmap();
                try
                {
                    bitmap.Height = this.FHeight;
                    bitmap.Width = this.FWidth;
                    bitmap2 = new TBitmap();
                    try
                    {
                        bitmap2.Monochrome = true;
                        bitmap2.Height = this.FHeight;
                        bitmap2.Width = this.FWidth;
                        int num3 = 0;
                        // The bounds are inclusive. With three source images num2 starts at 2,
                        // becomes the exclusive limit 3 below, and num runs 0, 1, 2. An empty
                        // source gives -1, so the loop body never runs.
                        num2 = Borland.Vcl.Units.CommCtrl.ImageList_GetImageCount(Value) - 1;
                        num = num3;
                        if (num2 >= num)
                        {
                            num2++;
                            do
                            {
                                if ((Index == -1) || (Index == num))
                                {
                                    TCanvas canvas = bitmap.Canvas;
                                    // Each scratch bitmap is cleared before drawing so no pixels
                                    // from the previous image remain.
                                    canvas.FillRect(rect);
                                    Borland.Vcl.Units.CommCtrl.ImageList_Draw(Value, num, canvas.Handle, 0, 0, 0);
                                    TCanvas canvas2 = bitmap2.Canvas;
                                    canvas2.FillRect(rect);
                                    Borland.Vcl.Units.CommCtrl.ImageList_Draw(Value, num, canvas2.Handle, 0, 0, 0x10);
                                    this.Add(bitmap, bitmap2);
                                }
                                num++;
                            }
                            while (num != num2);
                        }
                    }
                    finally
                    {
                        bitmap2.Free();
                    }
                }
                finally
                {
                    bitmap.Free();
                }
            }
            finally
            {
                this.EndUpdate();
            }
        }

        /// <summary>
        /// Creates the native list at the current size, with flags formed from 254 and the Masks
        /// table entry chosen by Masked. AllocBy is used for both the initial and the growth
        /// allocation.
        /// </summary>
        internal void CreateImageList()
        {
            this.FHandle.Handle = Borland.Vcl.Units.CommCtrl.ImageList_Create(this.Width, this.Height, (uint) (254 | ImgList.Masks[this.Masked ? 1 : 0]), this.AllocBy, this.AllocBy);
            if (!this.HandleAllocated())
            {
                throw new EInvalidOperation(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.Consts), "Borland.Vcl.Consts:SInvalidImageList"));
            }
            // The handle now exists, so the BkColor setter passes the stored colour to the native
            // list and raises Change.
            if (this.FBkColor != TColor.clNone)
            {
                this.BkColor = this.FBkColor;
            }
        }

        /// <summary>
        /// Compares two lists by content. A null list or differing counts give false, and two empty
        /// lists give true. Otherwise both lists are serialized with WriteData into memory streams,
        /// which are then compared.
        /// </summary>
        internal bool Equal(TCustomImageList IL)
        {
            if ((IL == null) || (this.Count != IL.Count))
            {
                return false;
            }
            if ((this.Count == 0) && (IL.Count == 0))
            {
                return true;
            }
            TMemoryStream S = new TMemoryStream();
            try
            {
                this.WriteData(S);
                TMemoryStream stream = new TMemoryStream();
                try
                {
                    IL.WriteData(stream);
                    return ImageListsEqual(S, stream);
                }
                finally
                {
                    stream.Free();
                }
            }
            finally
            {
                S.Free();
            }
        }

        /// <summary>
        /// The size check comes first, so the byte-by-byte pass in StreamBytesEqual runs only for
        /// streams of equal length.
        /// </summary>
        private static bool ImageListsEqual(TMemoryStream S1, TMemoryStream S2)
        {
            bool flag;
            if ((S1.Size != S2.Size) || !StreamBytesEqual(S1, S2))
            {
                flag = false;
            }
            else
            {
                flag = true;
            }
            return flag;
        }

        /// <summary>
        /// Rewinds both streams and compares one byte at a time. It returns false at the first
        /// mismatch or if S2 runs out first, and returns true once S1 is exhausted.
        /// </summary>
        private static bool StreamBytesEqual(TMemoryStream S1, TMemoryStream S2)
        {
            byte b1 = 0;
            byte b2 = 0;
            S1.Position = 0L;
            S2.Position = 0L;
            while (S1.Read(ref b1, 1) == 1)
            {
                if ((S2.Read(ref b2, 1) != 1) || (b1 != b2))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The native list is destroyed only when ShareImages is false; a shared handle is just
        /// forgotten. In every case the stored handle becomes zero and Change fires, even when
        /// there was no handle.
        /// </summary>
        internal void FreeHandle()
        {
            if (this.HandleAllocated() && !this.ShareImages)
            {
                Borland.Vcl.Units.CommCtrl.ImageList_Destroy(this.Handle);
            }
            this.FHandle.Handle = IntPtr.Zero;
            this.Change();
        }

        /// <summary>
        /// Reports zero without creating a handle, so checking Count on a fresh list does not
        /// allocate one.
        /// </summary>
        internal int GetCount()
        {
            if (this.HandleAllocated())
            {
                return Borland.Vcl.Units.CommCtrl.ImageList_GetImageCount(this.Handle);
            }
            return 0;
        }

        /// <summary>
        /// Returns the given bitmap handle, or the blank FBitmap handle when it is zero. AddMasked
        /// relies on this when a transparent-colour copy yields no mask handle.
        /// </summary>
        [return: THandle]
        internal IntPtr GetBitmapHandle([THandle] IntPtr Bitmap)
        {
            if (!Bitmap.Equals(IntPtr.Zero))
            {
                return Bitmap;
            }
            return this.FBitmap.Handle;
        }

        /// <summary>
        /// Reads the live colour from the native list when a handle exists; otherwise returns the
        /// colour saved for the next CreateImageList.
        /// </summary>
        internal TColor GetBkColor()
        {
            if (this.HandleAllocated())
            {
                return Borland.Vcl.Units.ImgList.GetColor(Borland.Vcl.Units.CommCtrl.ImageList_GetBkColor(this.Handle));
            }
            return this.FBkColor;
        }

        /// <summary>
        /// Reading Handle creates the native list on demand, so code that only tests for a handle
        /// uses HandleAllocated instead.
        /// </summary>
        [return: THandle]
        internal IntPtr GetHandle()
        {
            this.HandleNeeded();
            return (IntPtr) this.FHandle;
        }

        /// <summary>
        /// Produces a device-dependent bitmap handle for the native list. A DDB image is used as
        /// is. Any other image is copied into the caller-owned ImageDDB and converted, so the
        /// caller frees ImageDDB after the native call. A null image yields the blank FBitmap.
        /// </summary>
        [return: THandle]
        internal IntPtr GetImageHandle(TBitmap Image, TBitmap ImageDDB)
        {
            this.CheckImage(Image);
            if (Image != null)
            {
                if (Image.HandleType == TBitmapHandleType.bmDDB)
                {
                    return Image.Handle;
                }
                ImageDDB.Assign(Image);
                ImageDDB.HandleType = TBitmapHandleType.bmDDB;
                return ImageDDB.Handle;
            }
            return this.FBitmap.Handle;
        }

        /// <summary>
        /// Inserts at Index by rebuilding. The current images are copied into a temporary list and
        /// this list is cleared. Images 0 to Index-1 are re-added, then the new image, then the
        /// rest. For three images and Index 1 the result is old 0, new, old 1, old 2; an Index
        /// equal to Count appends.
        /// </summary>
        internal void InsertImage(int Index, TBitmap Image, TBitmap Mask, TColor MaskColor)
        {
            this.BeginUpdate();
            try
            {
                TBitmap bitmap;
                TBitmap bitmap2 = new TBitmap();
                try
                {
                    bitmap2.Height = this.FHeight;
                    bitmap2.Width = this.FWidth;
                    bitmap = new TBitmap();
                    try
                    {
                        bitmap.Monochrome = true;
                        bitmap.Height = this.FHeight;
                        bitmap.Width = this.FWidth;
                        // The 5 by 5 size is only a placeholder, because Assign below gives the
                        // copy this list's dimensions from its handle.
                        TCustomImageList list = new TCustomImageList(5, 5, TCustomImageList.TCreateSizeTag.Default);
                        try
                        {
                            list.Assign(this);
                            this.Clear();
                            // Checked against the saved copy, since this list has just been
                            // cleared.
                            if (Index > list.Count)
                            {
                                throw new EInvalidOperation(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.Consts), "Borland.Vcl.Consts:SImageIndexError"));
                            }
                            int num = 0;
                            int num2 = Index - 1;
                            int num3 = num;
                            if (num2 >= num3)
                            {
                                num2++;
                                do
                                {
                                    list.GetImages(num3, bitmap2, bitmap);
                                    this.Add(bitmap2, bitmap);
                                    num3++;
                                }
                                while (num3 != num2);
                            }
                            // A MaskColor of -1 selects the explicit Mask. Insert passes -1, while
                            // InsertMasked passes a real colour and a null mask.
                            if (MaskColor != (TColor) (-1))
                            {
                                this.AddMasked(Image, MaskColor);
                            }
                            else
                            {
                                this.Add(Image, Mask);
                            }
                            int num4 = Index;
                            int num5 = list.Count - 1;
                            num3 = num4;
                            if (num5 >= num3)
                            {
                                num5++;
                                do
                                {
                                    list.GetImages(num3, bitmap2, bitmap);
                                    this.Add(bitmap2, bitmap);
                                    num3++;
                                }
                                while (num3 != num5);
                            }
                        }
                        finally
                        {
                            list.Free();
                        }
                    }
                    finally
                    {
                        bitmap.Free();
                    }
                }
                finally
                {
                    bitmap2.Free();
                }
            }
            finally
            {
                this.EndUpdate();
            }
        }

        /// <summary>
        /// Without a handle the colour is only stored. With a handle it goes straight to the native
        /// list and FBkColor is left unchanged. Change fires in both cases.
        /// </summary>
        internal void SetBkColor(TColor Value)
        {
            if (this.HandleAllocated())
            {
                Borland.Vcl.Units.CommCtrl.ImageList_SetBkColor((IntPtr) this.FHandle, Borland.Vcl.Units.ImgList.GetRGBColor(Value));
            }
            else
            {
                this.FBkColor = Value;
            }
            this.Change();
        }

        /// <summary>
        /// Raises Change only when the style actually differs.
        /// </summary>
        internal void SetDrawingStyle(TDrawingStyle Value)
        {
            if (Value != this.DrawingStyle)
            {
                this.FDrawingStyle = Value;
                this.Change();
            }
        }

        /// <summary>
        /// Drops the current handle, destroying it unless shared, and adopts Value, taking Width
        /// and Height from it. A zero Value leaves the list without a handle, so the next Handle
        /// access creates a fresh empty list.
        /// </summary>
        internal void SetHandle([THandle] IntPtr Value)
        {
            this.FreeHandle();
            if (!Value.Equals(IntPtr.Zero))
            {
                this.SetNewDimensions(Value);
                this.FHandle.Handle = Value;
                this.Change();
            }
        }

        /// <summary>
        /// A real change of height empties the list. If a handle exists its native icon size is
        /// updated, then all images are removed and the blank bitmap is rebuilt at the new size.
        /// Setting the current height again does nothing.
        /// </summary>
        internal void SetHeight(int Value)
        {
            if (Value != this.Height)
            {
                this.FHeight = Value;
                if (this.HandleAllocated())
                {
                    Borland.Vcl.Units.CommCtrl.ImageList_SetIconSize((IntPtr) this.FHandle, this.Width, this.Height);
                }
                this.Clear();
                this.InitBitmap();
                this.Change();
            }
        }

        /// <summary>
        /// Reads the icon size of the given native list into FWidth and FHeight and rebuilds the
        /// blank bitmap to match. The setters are bypassed, so no images are cleared and no Change
        /// is raised here.
        /// </summary>
        internal void SetNewDimensions([THandle] IntPtr Value)
        {
            int num;
            int nCX = this.Width;
            num = this.Height;
            Borland.Vcl.Units.CommCtrl.ImageList_GetIconSize(Value, out nCX, out num);
            this.FWidth = nCX;
            this.FHeight = num;
            this.InitBitmap();
        }

        /// <summary>
        /// Keeps the field and the handle wrapper in step; FreeHandle reads ShareImages when
        /// deciding whether to destroy the handle.
        /// </summary>
        internal void SetShareImages(bool Value)
        {
            if (Value != this.FShareImages)
            {
                this.FShareImages = Value;
                this.FHandle.ShareImages = Value;
            }
        }

        /// <summary>
        /// Mirrors SetHeight: a real change of width updates the native size, clears all images and
        /// rebuilds the blank bitmap.
        /// </summary>
        internal void SetWidth(int Value)
        {
            if (Value != this.Width)
            {
                this.FWidth = Value;
                if (this.HandleAllocated())
                {
                    Borland.Vcl.Units.CommCtrl.ImageList_SetIconSize((IntPtr) this.FHandle, this.Width, this.Height);
                }
                this.Clear();
                this.InitBitmap();
                this.Change();
            }
        }

        /// <summary>
        /// Reads the older layout: a byte length for the image bitmap, an image count, the image
        /// bitmap, then the mask bitmap. Both bitmaps hold a grid of Width by Height tiles, read
        /// row by row until the count runs out. With 16x16 images, a 64x32 bitmap and a count of 6,
        /// tiles (0,0) to (3,0) are added, then (0,1) and (1,1).
        /// </summary>
        internal void ReadD2Stream(TStream Stream)
        {
            int num;
            int num2;
            TBitmap bitmap;
            TBitmap bitmap2;
            TBitmap bitmap3;
            TBitmap bitmap4;
            int num3;
            int num4 = default(int);
            Stream.ReadBuffer(ref num4, 4);
            int num5 = default(int);
            Stream.ReadBuffer(ref num5, 4);
            bitmap3 = new TBitmap();
            try
            {
                num3 = (int) Stream.Position;
                bitmap3.LoadFromStream(Stream);
                // Seeking by the stored length puts the stream at the mask bitmap regardless of
                // how many bytes LoadFromStream consumed.
                Stream.Position = num3 + num4;
                bitmap4 = new TBitmap();
                try
                {
                    bitmap4.LoadFromStream(Stream);
                    bitmap2 = new TBitmap();
                    bitmap2.Width = this.Width;
                    bitmap2.Height = this.Height;
                    bitmap = new TBitmap();
                    bitmap.Monochrome = true;
                    bitmap.Width = this.Width;
                    bitmap.Height = this.Height;
                    TRect rect = Borland.Vcl.Units.Types.Rect(0, 0, this.Width, this.Height);
                    this.BeginUpdate();
                    try
                    {
                        int num6 = 0;
                        // Number of tile rows in the image bitmap. Integer division ignores a
                        // partial row of pixels at the bottom.
                        int num7 = (bitmap3.Height / this.Height) - 1;
                        num = num6;
                        if (num7 >= num)
                        {
                            num7++;
                            do
                            {
                                // The count check appears in both loops. The inner break ends the
                                // current row, and this one stops further rows once every image
                                // has been added.
                                if (num5 == 0)
                                {
                                    break;
                                }
                                int num8 = 0;
                                num2 = (bitmap3.Width / this.Width) - 1;
                                num6 = num8;
                                if (num2 >= num6)
                                {
                                    num2++;
                                    do
                                    {
                                        if (num5 == 0)
                                        {
                                            break;
                                        }
                                        // Source rectangle for tile column num6 and row num. Both
                                        // bitmaps are cut at the same place, so each image stays
                                        // paired with its mask.
                                        bitmap2.Canvas.CopyRect(rect, bitmap3.Canvas, Borland.Vcl.Units.Types.Bounds(num6 * this.Width, num * this.Height, this.Width, this.Height));
                                        bitmap.Canvas.CopyRect(rect, bitmap4.Canvas, Borland.Vcl.Units.Types.Bounds(num6 * this.Width, num * this.Height, this.Width, this.Height));
                                        this.Add(bitmap2, bitmap);
                                        num5--;
                                        num6++;
                                    }
                                    while (num6 != num2);
                                }
                                num++;
                            }
                            while (num != num7);
                        }
                    }
                    finally
                    {
                        bitmap2.Free();
                        bitmap.Free();
                        this.EndUpdate();
                    }
                }
                finally
                {
                    bitmap4.Free();
                }
            }
            finally
            {
                bitmap3.Free();
            }
        }

        /// <summary>
        /// Reads the native image list format through a stream adapter that leaves ownership of
        /// Stream with the caller. If that read yields no handle, the whole stream is copied into
        /// memory. If the byte at offset 0x12 equals 1, it is OR-ed with the byte at offset 0x38,
        /// and the read is retried from the patched copy.
        /// </summary>
        internal void ReadD3Stream(TStream Stream)
        {
            TMemoryStream stream;
            {
                TStreamAdapter stream2 = new TStreamAdapter(Stream, TStreamOwnership.soReference);
                try
                {
                    this.Handle = Borland.Vcl.Units.CommCtrl.ImageList_Read(stream2);
                }
                finally
                {
                    stream2.Free();
                }
            }
            bool flag;
            byte num = 0;
            byte num2 = 0;
            if (!this.HandleAllocated())
            {
                flag = false;
                stream = new TMemoryStream();
                try
                {
                    Stream.Position = 0L;
                    stream.LoadFromStream(Stream);
                    stream.Position = 0x12L;
                    if ((stream.Read(ref num, 1) == 1) && (num == 1))
                    {
                        stream.Position = 0x38L;
                        if (stream.Read(ref num2, 1) == 1)
                        {
                            num = (byte) (num | num2);
                            stream.Position = 0x12L;
                            // flag is true only when the patched byte was written back, so the
                            // retry happens only after a successful patch.
                            flag = stream.Write((int) num, 1) == 1;
                        }
                    }
                    if (flag)
                    {
                        stream.Position = 0L;
                        {
                            TStreamAdapter stream3 = new TStreamAdapter(stream, TStreamOwnership.soReference);
                            try
                            {
                                this.Handle = Borland.Vcl.Units.CommCtrl.ImageList_Read(stream3);
                            }
                            finally
                            {
                                stream3.Free();
                            }
                        }
                    }
                }
                finally
                {
                    stream.Free();
                }
                // Both attempts produced no handle, so the failure is raised as a stream read
                // error.
                if (!this.HandleAllocated())
                {
                    throw EStreamError.CreateRes(EReadError.MetaEReadError.Instance, Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.Consts), "Borland.Vcl.Consts:SImageReadFail"));
                }
            }
        }

        /// <summary>
        /// Maps each TLoadResources flag to a bit in num and loads a temporary native list, by Name
        /// when it is non-empty and by the numeric ResID otherwise. The loaded images are appended
        /// here through CopyImages and the temporary list is destroyed. A false result means
        /// nothing was loaded and this list is unchanged.
        /// </summary>
        internal bool InternalGetInstRes([THandle] IntPtr Instance, TResType ResType, string Name, uint ResID, int Width, TLoadResources LoadFlags, TColor MaskColor)
        {
            int num = 0;
            if ((LoadFlags & TLoadResources.lrDefaultColor) != 0)
            {
                num |= 0;
            }
            if ((LoadFlags & TLoadResources.lrDefaultSize) != 0)
            {
                num |= 0x40;
            }
            if ((LoadFlags & TLoadResources.lrFromFile) != 0)
            {
                num |= 0x10;
            }
            if ((LoadFlags & TLoadResources.lrMap3DColors) != 0)
            {
                num |= 0x1000;
            }
            if ((LoadFlags & TLoadResources.lrTransparent) != 0)
            {
                num |= 0x20;
            }
            if ((LoadFlags & TLoadResources.lrMonoChrome) != 0)
            {
                num |= 1;
            }
            IntPtr hInst;
            if (!string.IsNullOrEmpty(Name))
            {
                // ResMap translates the resource type enum, indexed by its ordinal, into the
                // native type code.
                hInst = Borland.Vcl.Units.CommCtrl.ImageList_LoadImage(Instance, Name, Width, this.AllocBy, (uint) ((int) MaskColor), (uint) ImgList.ResMap[(byte) ResType], (uint) num);
            }
            else
            {
                hInst = Borland.Vcl.Units.CommCtrl.ImageList_LoadImage(Instance, ResID, Width, this.AllocBy, (uint) ((int) MaskColor), (uint) ImgList.ResMap[(byte) ResType], (uint) num);
            }
            if (hInst.Equals(IntPtr.Zero))
            {
                return false;
            }
            // This appends rather than replaces: images already in the list stay ahead of the
            // loaded ones.
            this.CopyImages(hInst, -1);
            Borland.Vcl.Units.CommCtrl.ImageList_Destroy(hInst);
            return true;
        }

        /// <summary>
        /// Pushes this list's settings and images into another image list, the reverse of Assign;
        /// any other destination goes to the persistent helper. The destination is cleared, sized
        /// from this list's handle and given a handle if it lacks one. AddImages then fills it.
        /// </summary>
        protected internal virtual void AssignTo(MarshalByRefObject Dest)
        {
            if (Dest is TCustomImageList)
            {
                TCustomImageList list = Dest as TCustomImageList;
                list.Masked = this.Masked;
                list.ImageType = this.ImageType;
                list.DrawingStyle = this.DrawingStyle;
                list.ShareImages = this.ShareImages;
                list.BlendColor = this.BlendColor;
                list.Clear();
                // Reading Handle here creates this list's native handle if it did not exist yet.
                list.SetNewDimensions(this.Handle);
                if (!list.HandleAllocated())
                {
                    list.HandleNeeded();
                }
                else
                {
                    Borland.Vcl.Units.CommCtrl.ImageList_SetIconSize(list.Handle, list.Width, list.Height);
                }
                list.BkColor = Borland.Vcl.Units.ImgList.GetColor(Borland.Vcl.Units.CommCtrl.ImageList_GetBkColor(this.Handle));
                list.AddImages(this);
            }
            else
            {
                TPersistentHelper.AssignTo(this, Dest);
            }
        }

        void IPersistentNamed.AssignTo(MarshalByRefObject Dest)
        {
            this.AssignTo(Dest);
        }

        /// <summary>
        /// Always marks a change. Notification happens only at update depth zero: first each
        /// registered change link in list order, then OnChange with this list as sender.
        /// </summary>
        protected internal virtual void Change()
        {
            int num;
            this.FChanged = true;
            if (this.FUpdateCount <= 0)
            {
                if (this.FClients != null)
                {
                    int num2 = 0;
                    num = this.FClients.Count - 1;
                    int num3 = num2;
                    if (num >= num3)
                    {
                        num++;
                        do
                        {
                            (this.FClients[num3] as TChangeLink).Change();
                            num3++;
                        }
                        while (num3 != num);
                    }
                }
                if (this.FOnChange != null)
                {
                    this.FOnChange(this);
                }
            }
        }

        /// <summary>
        /// Registers the image data as the binary property "Bitmap", read by ReadData and written
        /// by WriteData. DoWrite decides whether it is written at all.
        /// </summary>
        protected internal virtual void DefineProperties(TFiler Filer)
        {
            DefinePropertiesFrame y;
            y.Filer = Filer;
            TComponentHelper.DefineProperties(this, y.Filer);
            y.Filer.DefineBinaryProperty("Bitmap", new TStreamProc(this.ReadData), new TStreamProc(this.WriteData), DoWrite(this, ref y));
        }

        void IPersistentNamed.DefineProperties(TFiler Filer)
        {
            this.DefineProperties(Filer);
        }

        /// <summary>
        /// With no ancestor, data is written only when there is at least one image. With an
        /// ancestor, writing is skipped only when the ancestor is an image list whose serialized
        /// contents match this one, so identical inherited images are not stored again.
        /// </summary>
        private static bool DoWrite([In] TCustomImageList Self, [In] ref DefinePropertiesFrame y)
        {
            if (y.Filer.Ancestor == null)
            {
                return (Self.Count > 0);
            }
            bool flag;
            if ((y.Filer.Ancestor is TCustomImageList) && Self.Equal(y.Filer.Ancestor as TCustomImageList))
            {
                flag = false;
            }
            else
            {
                flag = true;
            }
            return flag;
        }

        /// <summary>
        /// Draws nothing when there is no handle. Enabled images are drawn by ImageList_DrawEx with
        /// the given style bits and the background and blend colours converted to RGB.
        /// </summary>
        protected internal virtual void DoDraw(int Index, TCanvas Canvas, int X, int Y, uint Style, [Optional, DefaultParameterValue(true)] bool Enabled)
        {
            if (this.HandleAllocated())
            {
                if (Enabled)
                {
                    Borland.Vcl.Units.CommCtrl.ImageList_DrawEx(this.Handle, Index, Canvas.Handle, X, Y, 0, 0, Borland.Vcl.Units.ImgList.GetRGBColor(this.BkColor), Borland.Vcl.Units.ImgList.GetRGBColor(this.BlendColor), Style);
                }
                else
                {
                    // Disabled drawing renders the image onto a white monochrome scratch bitmap,
                    // then blits that onto the target twice. The first blit uses the
                    // button-highlight brush one pixel right and down, and the second uses the
                    // button-shadow brush at X, Y, so the shadow pass lands on top.
                    TBitmap bitmap;
                    if (this.FMonoBitmap == null)
                    {
                        this.FMonoBitmap = new TBitmap();
                        bitmap = this.FMonoBitmap;
                        bitmap.Monochrome = true;
                        bitmap.Width = this.Width;
                        bitmap.Height = this.Height;
                    }
                    this.FMonoBitmap.Canvas.Brush.Color = TColor.clWhite;
                    this.FMonoBitmap.Canvas.FillRect(Borland.Vcl.Units.Types.Rect(0, 0, this.Width, this.Height));
                    Borland.Vcl.Units.CommCtrl.ImageList_DrawEx(this.Handle, Index, this.FMonoBitmap.Canvas.Handle, 0, 0, 0, 0, 0xffffffff, 0, 0);
                    TRect rect = Borland.Vcl.Units.Types.Rect(X, Y, X + this.Width, Y + this.Height);
                    IntPtr hDC = this.FMonoBitmap.Canvas.Handle;
                    Canvas.Brush.Color = TColor.clBtnHighlight;
                    IntPtr dc = Canvas.Handle;
                    Borland.Vcl.Units.Windows.SetTextColor(dc, 0xffffff);
                    Borland.Vcl.Units.Windows.SetBkColor(dc, 0);
                    Borland.Vcl.Units.Windows.BitBlt(dc, X + 1, Y + 1, this.Width, this.Height, hDC, 0, 0, 0xe20746);
                    Canvas.Brush.Color = TColor.clBtnShadow;
                    dc = Canvas.Handle;
                    Borland.Vcl.Units.Windows.SetTextColor(dc, 0xffffff);
                    Borland.Vcl.Units.Windows.SetBkColor(dc, 0);
                    Borland.Vcl.Units.Windows.BitBlt(dc, X, Y, this.Width, this.Height, hDC, 0, 0, 0xe20746);
                }
            }
        }

        /// <summary>
        /// Renders image Index and its mask variant into two caller-supplied bitmaps, each cleared
        /// to white first; the caller sizes them. Reading Handle creates an empty native list if
        /// none exists.
        /// </summary>
        protected internal void GetImages(int Index, TBitmap Image, TBitmap Mask)
        {
            TCanvas canvas;
            TCanvas canvas2;
            TRect rect = Borland.Vcl.Units.Types.Rect(0, 0, this.Width, this.Height);
            canvas = Image.Canvas;
            canvas.Brush.Color = TColor.clWhite;
            canvas.FillRect(rect);
            Borland.Vcl.Units.CommCtrl.ImageList_Draw(this.Handle, Index, canvas.Handle, 0, 0, 0);
            canvas2 = Mask.Canvas;
            canvas2.Brush.Color = TColor.clWhite;
            canvas2.FillRect(rect);
            Borland.Vcl.Units.CommCtrl.ImageList_Draw(this.Handle, Index, canvas2.Handle, 0, 0, 0x10);
        }

        /// <summary>
        /// Creates the native list only when no handle is held; an existing handle is kept.
        /// </summary>
        protected internal void HandleNeeded()
        {
            if (this.FHandle == IntPtr.Zero)
            {
                this.CreateImageList();
            }
        }

        /// <summary>
        /// Both constructors call this after setting FWidth and FHeight. It validates the size
        /// (height 1 to 0x8000, width at least 1) and sets the defaults: four-image allocation,
        /// masked, normal style, image type, no background or blend colour. It then builds the
        /// blank bitmap. A 0 by 16 size throws before any bitmap is made.
        /// </summary>
        protected internal virtual void Initialize()
        {
            this.FClients = new TList();
            if (((this.Height < 1) || (this.Height > 0x8000)) || (this.Width < 1))
            {
                throw new EInvalidOperation(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.Consts), "Borland.Vcl.Consts:SInvalidImageSize"));
            }
            this.AllocBy = 4;
            this.Masked = true;
            this.DrawingStyle = TDrawingStyle.dsNormal;
            this.ImageType = TImageType.itImage;
            this.FBkColor = TColor.clNone;
            this.FBlendColor = TColor.clNone;
            this.FBitmap = new TBitmap();
            this.InitBitmap();
        }

        /// <summary>
        /// Loads streamed image data, dropping any current handle first. The first two 32-bit words
        /// are peeked and the position is restored. If the words differ and the low two bytes of
        /// the first word are 0x49 and 0x4C, the native format is read; otherwise the older tiled
        /// layout is read.
        /// </summary>
        protected internal virtual void ReadData(TStream Stream)
        {
            byte num;
            byte num3;
            this.FreeHandle();
            int num2 = (int) Stream.Position;
            int num4 = default(int);
            Stream.Read(ref num4, 4);
            int num5 = default(int);
            Stream.Read(ref num5, 4);
            num = (byte) (num4 & 0xff);
            num3 = (byte) (num4 >> 8);
            Stream.Position = num2;
            if ((num4 != num5) && (num == 0x49) && (num3 == 0x4c))
            {
                this.ReadD3Stream(Stream);
            }
            else
            {
                this.ReadD2Stream(Stream);
            }
            // When themes are off, the image count is set again to its current value through
            // ImageList_SetImageCount.
            if (!Borland.Vcl.Units.Themes.ThemeServices().ThemesEnabled)
            {
                Borland.Vcl.Units.CommCtrl.ImageList_SetImageCount(this.Handle, (uint) Borland.Vcl.Units.CommCtrl.ImageList_GetImageCount(this.Handle));
            }
        }

        /// <summary>
        /// Writes the native image list format through a stream adapter. The comctl32 file version
        /// is looked up once and cached. At or above 0x60000 the ImageList_WriteEx entry point is
        /// bound and then preferred; otherwise ImageList_Write is used.
        /// </summary>
        protected internal virtual void WriteData(TStream Stream)
        {
            TStreamAdapter adapter;
            // A cached value of 0 means the version has not been looked up yet, so a version query
            // that returns 0 is repeated on every write.
            if (Borland.Vcl.Units.ImgList.CachedComCtrlVer == 0)
            {
                Borland.Vcl.Units.ImgList.CachedComCtrlVer = Borland.Vcl.Units.SysUtils.GetFileVersion("comctl32.dll");
                if (Borland.Vcl.Units.ImgList.CachedComCtrlVer >= 0x60000)
                {
                    IntPtr hInst = Borland.Vcl.Units.Windows.GetModuleHandle("comctl32.dll");
                    if (!hInst.Equals(IntPtr.Zero))
                    {
                        object imageListWriteExProc = Borland.Vcl.Units.ImgList.ImageListWriteExProc;
                        Borland.Vcl.Units.WinUtils.BindProcAddress(ref imageListWriteExProc, typeof(TImageListWriteExProc), hInst, "ImageList_WriteEx");
                        Borland.Vcl.Units.ImgList.ImageListWriteExProc = imageListWriteExProc as TImageListWriteExProc;
                    }
                }
            }
            {
                adapter = new TStreamAdapter(Stream, TStreamOwnership.soReference);
                try
                {
                    if (Borland.Vcl.Units.ImgList.ImageListWriteExProc != null)
                    {
                        // The two entry points report failure differently, nonzero from the
                        // extended call and zero from the plain one. Each failure becomes a stream
                        // write error.
                        if (Borland.Vcl.Units.ImgList.ImageListWriteExProc(this.Handle, 1, adapter) != 0)
                        {
                            throw EStreamError.CreateRes(EWriteError.MetaEWriteError.Instance, Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.Consts), "Borland.Vcl.Consts:SImageWriteFail"));
                        }
                    }
                    else if (Borland.Vcl.Units.CommCtrl.ImageList_Write(this.Handle, adapter) == 0)
                    {
                        throw EStreamError.CreateRes(EWriteError.MetaEWriteError.Instance, Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.Consts), "Borland.Vcl.Consts:SImageWriteFail"));
                    }
                }
                finally
                {
                    adapter.Free();
                }
            }
        }

        /// <summary>
        /// Constructor for a 16 by 16 list owned by AOwner. The dimensions are stored before
        /// Initialize because it validates them and sizes the blank bitmap from them.
        /// </summary>
        public TCustomImageList(Component AOwner)
        {
            TComponentHelper.Create(this, AOwner);
            this.FHandle = new TImageListHandle();
            this.FWidth = 0x10;
            this.FHeight = 0x10;
            this.Initialize();
        }

        /// <summary>
        /// Sizing constructor with no owner. The TCreateSizeTag parameter only separates this
        /// overload; InsertImage and InsertIcon use it for their temporary copies.
        /// </summary>
        [TIdentifier("CreateSize")]
        public TCustomImageList(int AWidth, int AHeight, [In, Optional, DefaultParameterValue(TCustomImageList.TCreateSizeTag.Default)] TCustomImageList.TCreateSizeTag Dummy)
        {
            TComponentHelper.Create(this, null);
            this.FHandle = new TImageListHandle();
            this.FWidth = AWidth;
            this.FHeight = AHeight;
            this.Initialize();
        }

        /// <summary>
        /// Runs once, guarded by Disposed_. Change links are detached from the last one back before
        /// FreeHandle runs, so its Change reaches only OnChange. FreeHandle still skips destroying
        /// a shared handle. The client list is then freed and set to null, so later RegisterChanges
        /// calls do not add to it.
        /// </summary>
        public virtual void Dispose()
        {
            if (!(this.Disposed_))
            {
                while ((this.FClients.Count > 0))
                {
                    this.UnRegisterChanges(this.FClients.Last() as TChangeLink);
                }
                this.FBitmap.Free();
                this.FreeHandle();
                GC.SuppressFinalize(this.FHandle);
                this.FClients.Free();
                this.FClients = null;
                if (this.FMonoBitmap != null)
                {
                    this.FMonoBitmap.Free();
                }
                base.Dispose();
                this.Disposed_ = true;
            }
        }

        /// <summary>
        /// Copies another image list: its settings, its size taken from its handle, its background
        /// and blend colours, then all its images. A null source only drops the handle. Other
        /// source types go to the persistent helper.
        /// </summary>
        public virtual void Assign(MarshalByRefObject Source)
        {
            if (Source == null)
            {
                this.FreeHandle();
            }
            else if (Source is TCustomImageList)
            {
                // Cleared before resizing, because SetNewDimensions itself does not remove images.
                this.Clear();
                TCustomImageList list = Source as TCustomImageList;
                this.Masked = list.Masked;
                this.ImageType = list.ImageType;
                this.DrawingStyle = list.DrawingStyle;
                this.ShareImages = list.ShareImages;
                // Reading list.Handle creates the source's native list if it had none, so even an
                // empty source yields a size.
                this.SetNewDimensions(list.Handle);
                if (!this.HandleAllocated())
                {
                    this.HandleNeeded();
                }
                else
                {
                    Borland.Vcl.Units.CommCtrl.ImageList_SetIconSize(this.Handle, this.Width, this.Height);
                }
                this.BkColor = Borland.Vcl.Units.ImgList.GetColor(Borland.Vcl.Units.CommCtrl.ImageList_GetBkColor(list.Handle));
                this.BlendColor = list.BlendColor;
                this.AddImages(list);
            }
            else
            {
                TPersistentHelper.Assign(this, Source);
            }
        }

        /// <summary>
        /// Returns the index of the new image as reported by ImageList_Add. Both conversion bitmaps
        /// exist only around the native call, and a null Image or Mask is replaced by the blank
        /// bitmap through GetImageHandle.
        /// </summary>
        public int Add(TBitmap Image, TBitmap Mask)
        {
            TBitmap bitmap = new TBitmap();
            TBitmap bitmap2;
            int hIml;
            try
            {
                bitmap2 = new TBitmap();
                try
                {
                    this.HandleNeeded();
                    hIml = Borland.Vcl.Units.CommCtrl.ImageList_Add((IntPtr) this.FHandle, this.GetImageHandle(Image, bitmap), this.GetImageHandle(Mask, bitmap2));
                }
                finally
                {
                    bitmap2.Free();
                }
            }
            finally
            {
                bitmap.Free();
            }
            this.Change();
            return hIml;
        }

        /// <summary>
        /// A null icon adds a blank image through Add, which also raises Change, so that path
        /// notifies twice. A real icon is size-checked and added directly.
        /// </summary>
        public int AddIcon(TIcon Image)
        {
            int num;
            if (Image == null)
            {
                num = this.Add(null, null);
            }
            else
            {
                this.CheckImage(Image);
                num = Borland.Vcl.Units.CommCtrl.ImageList_AddIcon(this.Handle, Image.Handle);
            }
            this.Change();
            return num;
        }

        /// <summary>
        /// Returns the index the first copied image will take, which is Count before copying, or -1
        /// when Value is null. An Index outside Value's range still returns Count but copies
        /// nothing.
        /// </summary>
        public int AddImage(TCustomImageList Value, int Index)
        {
            int num;
            if (Value != null)
            {
                num = this.Count;
                this.CopyImages(Value.Handle, Index);
            }
            else
            {
                num = -1;
            }
            return num;
        }

        public void AddImages(TCustomImageList Value)
        {
            if (Value != null)
            {
                this.CopyImages(Value.Handle, -1);
            }
        }

        /// <summary>
        /// Adds the image with a mask derived from a transparent colour. When Masked is set and
        /// MaskColor is not -1, a copy of the image with that TransparentColor supplies the mask
        /// handle, falling back to the blank bitmap if it has none. Otherwise the image goes in
        /// with no mask.
        /// </summary>
        public int AddMasked(TBitmap Image, TColor MaskColor)
        {
            TBitmap bitmap = new TBitmap();
            TBitmap bitmap2;
            int hIml;
            try
            {
                if (this.Masked && (MaskColor != (TColor) (-1)))
                {
                    bitmap2 = new TBitmap();
                    try
                    {
                        bitmap2.Assign(Image);
                        bitmap2.TransparentColor = MaskColor;
                        this.HandleNeeded();
                        hIml = Borland.Vcl.Units.CommCtrl.ImageList_Add((IntPtr) this.FHandle, this.GetImageHandle(Image, bitmap), this.GetBitmapHandle(bitmap2.MaskHandle));
                    }
                    finally
                    {
                        bitmap2.Free();
                    }
                }
                else
                {
                    hIml = Borland.Vcl.Units.CommCtrl.ImageList_Add(this.Handle, this.GetImageHandle(Image, bitmap), IntPtr.Zero);
                }
            }
            finally
            {
                bitmap.Free();
            }
            this.Change();
            return hIml;
        }

        /// <summary>
        /// Passes -1, which ImageList_Remove treats as removing every image. Without a handle this
        /// only raises Change.
        /// </summary>
        public void Clear()
        {
            this.Delete(-1);
        }

        /// <summary>
        /// Rejects any Index at or beyond Count. Without a handle Count is 0, so any index of 0 or
        /// more throws, while -1 passes through to a plain Change.
        /// </summary>
        public void Delete(int Index)
        {
            if (Index >= this.Count)
            {
                throw new EInvalidOperation(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.Consts), "Borland.Vcl.Consts:SImageIndexError"));
            }
            if (this.HandleAllocated())
            {
                Borland.Vcl.Units.CommCtrl.ImageList_Remove(this.Handle, Index);
            }
            this.Change();
        }

        /// <summary>
        /// Uses the list's own DrawingStyle and ImageType.
        /// </summary>
        public void Draw(TCanvas Canvas, int X, int Y, int Index, [Optional, DefaultParameterValue(true)] bool Enabled)
        {
            this.Draw(Canvas, X, Y, Index, this.DrawingStyle, this.ImageType, Enabled);
        }

        /// <summary>
        /// The style word ORs the DrawingStyles and Images table entries selected by the two enum
        /// ordinals. Nothing is drawn without a handle.
        /// </summary>
        public void Draw(TCanvas Canvas, int X, int Y, int Index, TDrawingStyle ADrawingStyle, TImageType AImageType, [Optional, DefaultParameterValue(true)] bool Enabled)
        {
            if (this.HandleAllocated())
            {
                this.DoDraw(Index, Canvas, X, Y, (uint) (Borland.Vcl.Units.ImgList.DrawingStyles[(byte) ADrawingStyle] | Borland.Vcl.Units.ImgList.Images[(byte) AImageType]), Enabled);
            }
        }

        /// <summary>
        /// Unlike Draw, this overload uses dsNormal and itImage rather than the list's own
        /// settings.
        /// </summary>
        public void DrawOverlay(TCanvas Canvas, int X, int Y, int ImageIndex, TOverlay Overlay, [Optional, DefaultParameterValue(true)] bool Enabled)
        {
            this.DrawOverlay(Canvas, X, Y, ImageIndex, Overlay, TDrawingStyle.dsNormal, TImageType.itImage, Enabled);
        }

        /// <summary>
        /// The overlay enum is shifted up by one before it becomes an overlay mask, and only bits 8
        /// through 11 of that mask are merged into the style.
        /// </summary>
        public void DrawOverlay(TCanvas Canvas, int X, int Y, int ImageIndex, TOverlay Overlay, TDrawingStyle ADrawingStyle, TImageType AImageType, [Optional, DefaultParameterValue(true)] bool Enabled)
        {
            if (this.HandleAllocated())
            {
                int num = Borland.Vcl.Units.CommCtrl.IndexToOverlayMask(((byte) Overlay) + 1);
                this.DoDraw(ImageIndex, Canvas, X, Y, (uint) (Borland.Vcl.Units.ImgList.DrawingStyles[(byte) ADrawingStyle] | Borland.Vcl.Units.ImgList.Images[(byte) AImageType] | (num & 0xf00)), Enabled);
            }
        }

        /// <summary>
        /// Loads from Name with the lrFromFile flag, at the list's current width, against the main
        /// instance.
        /// </summary>
        [FileIOPermission(SecurityAction.LinkDemand, Unrestricted=true)]
        public bool FileLoad(TResType ResType, [In] string Name, TColor MaskColor)
        {
            return this.GetResource(ResType, Name, this.Width, TLoadResources.lrFromFile, MaskColor);
        }

        /// <summary>
        /// Returns false without touching Image unless Image is non-null, a handle exists and Index
        /// lies within 0 to Count-1. On success Image is resized to the list size and the image is
        /// drawn enabled in the list's own style.
        /// </summary>
        public bool GetBitmap(int Index, TBitmap Image)
        {
            int num;
            if (((Image != null) && this.HandleAllocated()) && ((Index > -1) && (Index < this.Count)))
            {
                num = 1;
            }
            else
            {
                num = 0;
            }
            bool flag = num != 0;
            if (flag)
            {
                Image.Height = this.FHeight;
                Image.Width = this.FWidth;
                this.Draw(Image.Canvas, 0, 0, Index, true);
            }
            return flag;
        }

        /// <summary>
        /// The base list reports the origin; subclasses may override it.
        /// </summary>
        public virtual TPoint GetHotSpot()
        {
            return Borland.Vcl.Units.Types.Point(0, 0);
        }

        public void GetIcon(int Index, TIcon Image)
        {
            this.GetIcon(Index, Image, this.DrawingStyle, this.ImageType);
        }

        /// <summary>
        /// Does nothing for a null icon or when no handle exists. Style bits are built as in Draw.
        /// </summary>
        public void GetIcon(int Index, TIcon Image, TDrawingStyle ADrawingStyle, TImageType AImageType)
        {
            if ((Image != null) && this.HandleAllocated())
            {
                Image.Handle = Borland.Vcl.Units.CommCtrl.ImageList_GetIcon(this.Handle, Index, (uint) (Borland.Vcl.Units.ImgList.DrawingStyles[(byte) ADrawingStyle] | Borland.Vcl.Units.ImgList.Images[(byte) AImageType]));
            }
        }

        /// <summary>
        /// Returns the bitmap handle from the image information of image 0, or zero when the list
        /// is empty or the query fails.
        /// </summary>
        [return: THandle]
        public IntPtr GetImageBitmap()
        {
            IntPtr ptr;
            _IMAGEINFO imageinfo;
            if ((this.Count > 0) && (Borland.Vcl.Units.CommCtrl.ImageList_GetImageInfo(this.Handle, 0, out imageinfo) != 0))
            {
                ptr = imageinfo.hbmImage;
                Borland.Vcl.Units.Windows.DeleteObject(imageinfo.hbmMask);
            }
            else
            {
                ptr = IntPtr.Zero;
            }
            return ptr;
        }

        /// <summary>
        /// Makes the same query as GetImageBitmap but returns the mask bitmap handle.
        /// </summary>
        [return: THandle]
        public IntPtr GetMaskBitmap()
        {
            IntPtr ptr;
            _IMAGEINFO imageinfo;
            if ((this.Count > 0) && (Borland.Vcl.Units.CommCtrl.ImageList_GetImageInfo(this.Handle, 0, out imageinfo) != 0))
            {
                ptr = imageinfo.hbmMask;
                Borland.Vcl.Units.Windows.DeleteObject(imageinfo.hbmImage);
            }
            else
            {
                ptr = IntPtr.Zero;
            }
            return ptr;
        }

        /// <summary>
        /// Loads through GetInstRes from the application's main instance.
        /// </summary>
        public bool GetResource(TResType ResType, [In] string Name, int Width, TLoadResources LoadFlags, TColor MaskColor)
        {
            return this.GetInstRes(Borland.Vcl.Units.WinUtils.MainInstance(), ResType, Name, Width, LoadFlags, MaskColor);
        }

        public bool GetInstRes([THandle] IntPtr Instance, TResType ResType, [In] string Name, int Width, TLoadResources LoadFlags, TColor MaskColor)
        {
            // Passes ResID 0; the non-empty Name selects loading by name.
            return this.InternalGetInstRes(Instance, ResType, Name, 0, Width, LoadFlags, MaskColor);
        }

        public bool GetInstRes([THandle] IntPtr Instance, TResType ResType, uint ResID, int Width, TLoadResources LoadFlags, TColor MaskColor)
        {
            // Passes an empty name, which InternalGetInstRes takes as loading by ResID.
            return this.InternalGetInstRes(Instance, ResType, "", ResID, Width, LoadFlags, MaskColor);
        }

        /// <summary>
        /// Compares the wrapper with IntPtr.Zero and never creates a handle.
        /// </summary>
        public bool HandleAllocated()
        {
            return (this.FHandle != IntPtr.Zero);
        }

        public void Insert(int Index, TBitmap Image, TBitmap Mask)
        {
            // A mask colour of -1 selects the explicit-mask path in InsertImage.
            this.InsertImage(Index, Image, Mask, (TColor) (-1));
        }

        /// <summary>
        /// Rebuilds the list like InsertImage, but passes every existing image through a TIcon with
        /// GetIcon and AddIcon. With Index 0 the new icon comes first and all old images follow it;
        /// an Index above the old Count throws.
        /// </summary>
        public void InsertIcon(int Index, TIcon Image)
        {
            TIcon icon = null;
            int num;
            TCustomImageList list = null;
            this.BeginUpdate();
            try
            {
                // Placeholder size; Assign resizes the copy to this list's dimensions.
                list = new TCustomImageList(5, 5, TCustomImageList.TCreateSizeTag.Default);
                list.Assign(this);
                this.Clear();
                if (Index > list.Count)
                {
                    throw new EInvalidOperation(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.Consts), "Borland.Vcl.Consts:SImageIndexError"));
                }
                icon = new TIcon();
                int num2 = 0;
                int num3 = Index - 1;
                num = num2;
                if (num3 >= num)
                {
                    num3++;
                    do
                    {
                        list.GetIcon(num, icon);
                        this.AddIcon(icon);
                        num++;
                    }
                    while (num != num3);
                }
                this.AddIcon(Image);
                int num4 = Index;
                int num5 = list.Count - 1;
                num = num4;
                if (num5 >= num)
                {
                    num5++;
                    do
                    {
                        list.GetIcon(num, icon);
                        this.AddIcon(icon);
                        num++;
                    }
                    while (num != num5);
                }
            }
            finally
            {
                this.EndUpdate();
                // The icon is still null if the index check threw before it was created.
                if (icon != null)
                {
                    icon.Free();
                }
                list.Free();
            }
        }

        public void InsertMasked(int Index, TBitmap Image, TColor MaskColor)
        {
            this.InsertImage(Index, Image, null, MaskColor);
        }

        /// <summary>
        /// Copies the image and mask out, deletes the original, then inserts the copy at NewIndex,
        /// which counts positions after the deletion. Moving index 0 to 2 in A, B, C gives B, C, A.
        /// </summary>
        public void Move(int CurIndex, int NewIndex)
        {
            if (CurIndex != NewIndex)
            {
                TBitmap bitmap = new TBitmap();
                try
                {
                    bitmap.Height = this.FHeight;
                    bitmap.Width = this.FWidth;
                    TBitmap bitmap2 = new TBitmap();
                    try
                    {
                        bitmap2.Height = this.FHeight;
                        bitmap2.Width = this.FWidth;
                        this.GetImages(CurIndex, bitmap, bitmap2);
                        this.Delete(CurIndex);
                        this.Insert(NewIndex, bitmap, bitmap2);
                    }
                    finally
                    {
                        bitmap2.Free();
                    }
                }
                finally
                {
                    bitmap.Free();
                }
            }
        }

        /// <summary>
        /// Marks ImageIndex as overlay slot Overlay+1 in the native list. Returns false without a
        /// handle or when the native call fails.
        /// </summary>
        public bool Overlay(int ImageIndex, TOverlay Overlay)
        {
            if (this.HandleAllocated())
            {
                return (Borland.Vcl.Units.CommCtrl.ImageList_SetOverlayImage(this.Handle, ImageIndex, ((byte) Overlay) + 1) != 0);
            }
            return false;
        }

        /// <summary>
        /// Sets the link's sender even when the client list is gone after Dispose; in that case the
        /// link is not added.
        /// </summary>
        public void RegisterChanges(TChangeLink Value)
        {
            Value.Sender = this;
            if (this.FClients != null)
            {
                this.FClients.Add(Value);
            }
        }

        /// <summary>
        /// When HInstance equals the main instance, loads only from there. Otherwise each loaded
        /// assembly is tried in order through the instance handle of its first module, stopping at
        /// the first one that yields images. Returns false if none does or if no assemblies are
        /// listed.
        /// </summary>
        public bool ResourceLoad(TResType ResType, [In] string Name, TColor MaskColor)
        {
            Assembly[] ass;
            bool flag = false;
            if (((IntPtr) Borland.Vcl.Units.WinUtils.HInstance()) == Borland.Vcl.Units.WinUtils.MainInstance())
            {
                flag = this.GetInstRes(Borland.Vcl.Units.WinUtils.MainInstance(), ResType, Name, this.Width, default(TLoadResources), MaskColor);
                return flag;
            }
            ass = AppDomain.CurrentDomain.GetAssemblies();
            int s = 0;
            int num3 = ((ass != null) ? ass.Length : 0) - 1;
            int hInst = s;
            if (num3 >= hInst)
            {
                num3 += 1;
                do
                {
                    IntPtr ptr = Marshal.GetHINSTANCE(ass[hInst].GetModules()[0]);
                    flag = this.GetInstRes(ptr, ResType, Name, this.Width, default(TLoadResources), MaskColor);
                    if (flag)
                    {
                        break;
                    }
                    hInst += 1;
                }
                while (hInst != num3);
            }
            return flag;
        }

        public bool ResInstLoad([THandle] IntPtr Instance, TResType ResType, [In] string Name, TColor MaskColor)
        {
            // Loads from the given module instance at the list's width with no load flags.
            return this.GetInstRes(Instance, ResType, Name, this.Width, default(TLoadResources), MaskColor);
        }

        /// <summary>
        /// Swaps image Index for the given pair when a handle exists, throwing if the native
        /// replace fails. Without a handle nothing is replaced, but Change still fires.
        /// </summary>
        public void Replace(int Index, TBitmap Image, TBitmap Mask)
        {
            TBitmap bitmap = new TBitmap();
            try
            {
                TBitmap bitmap2 = new TBitmap();
                try
                {
                    if (this.HandleAllocated() && (Borland.Vcl.Units.CommCtrl.ImageList_Replace(this.Handle, Index, this.GetImageHandle(Image, bitmap), this.GetImageHandle(Mask, bitmap2)) == 0))
                    {
                        throw new EInvalidOperation(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.Consts), "Borland.Vcl.Consts:SReplaceImage"));
                    }
                }
                finally
                {
                    bitmap2.Free();
                }
            }
            finally
            {
                bitmap.Free();
            }
            this.Change();
        }

        /// <summary>
        /// A null icon replaces the image with blanks through Replace. A real icon is size-checked,
        /// and ImageList_ReplaceIcon returns -1 on failure.
        /// </summary>
        public void ReplaceIcon(int Index, TIcon Image)
        {
            if (this.HandleAllocated())
            {
                if (Image == null)
                {
                    this.Replace(Index, null, null);
                }
                else
                {
                    this.CheckImage(Image);
                    if (Borland.Vcl.Units.CommCtrl.ImageList_ReplaceIcon(this.Handle, Index, Image.Handle) == -1)
                    {
                        throw new EInvalidOperation(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.Consts), "Borland.Vcl.Consts:SReplaceImage"));
                    }
                }
            }
            this.Change();
        }

        /// <summary>
        /// Appends NewImage with AddMasked at a temporary index num and draws that entry and its
        /// mask variant back into bitmaps. Image Index is then replaced with them, and the
        /// temporary entry is deleted. The delete sits in a finally block, so the extra image is
        /// removed even if the replace throws.
        /// </summary>
        public void ReplaceMasked(int Index, TBitmap NewImage, TColor MaskColor)
        {
            if (this.HandleAllocated())
            {
                int num;
                this.CheckImage(NewImage);
                TBitmap bitmap2;
                num = this.AddMasked(NewImage, MaskColor);
                if (num == -1)
                {
                    throw new EInvalidOperation(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.Consts), "Borland.Vcl.Consts:SReplaceImage"));
                }
                try
                {
                    TBitmap bitmap = new TBitmap();
                    try
                    {
                        bitmap.Height = this.FHeight;
                        bitmap.Width = this.FWidth;
                        bitmap2 = new TBitmap();
                        try
                        {
                            bitmap2.Monochrome = true;
                            bitmap2.Height = this.FHeight;
                            bitmap2.Width = this.FWidth;
                            Borland.Vcl.Units.CommCtrl.ImageList_Draw(this.Handle, num, bitmap.Canvas.Handle, 0, 0, 0);
                            Borland.Vcl.Units.CommCtrl.ImageList_Draw(this.Handle, num, bitmap2.Canvas.Handle, 0, 0, 0x10);
                            if (Borland.Vcl.Units.CommCtrl.ImageList_Replace(this.Handle, Index, bitmap.Handle, bitmap2.Handle) == 0)
                            {
                                throw new EInvalidOperation(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.Consts), "Borland.Vcl.Consts:SReplaceImage"));
                            }
                        }
                        finally
                        {
                            bitmap2.Free();
                        }
                    }
                    finally
                    {
                        bitmap.Free();
                    }
                }
                finally
                {
                    this.Delete(num);
                }
            }
            this.Change();
        }

        /// <summary>
        /// Removes only the first matching link and clears its sender. An unregistered link leaves
        /// the list unchanged.
        /// </summary>
        public void UnRegisterChanges(TChangeLink Value)
        {
            int num;
            if (this.FClients != null)
            {
                int num2 = 0;
                num = this.FClients.Count - 1;
                int num3 = num2;
                if (num >= num3)
                {
                    num++;
                    do
                    {
                        if (this.FClients[num3] as TChangeLink == Value)
                        {
                            Value.Sender = null;
                            this.FClients.Delete(num3);
                            break;
                        }
                        num3++;
                    }
                    while (num3 != num);
                }
            }
        }

        /// <summary>
        /// Native image count, or zero without a handle; reading it never creates a handle.
        /// </summary>
        [Browsable(false)]
        public int Count
        {
            get
            {
                return this.GetCount();
            }
        }

        /// <summary>
        /// The getter creates the handle on demand. The setter releases the current one, unless
        /// shared, and adopts the new one.
        /// </summary>
        [Browsable(false), THandle]
        public IntPtr Handle
        {
            [return: THandle]
            get
            {
                return this.GetHandle();
            }
            [param: THandle]
            set
            {
                this.SetHandle(value);
            }
        }

        /// <summary>
        /// Plain field: changing it after the handle exists has no effect until a new handle is
        /// created or resources are loaded.
        /// </summary>
        [Browsable(false)]
        public int AllocBy
        {
            get
            {
                return this.FAllocBy;
            }
            set
            {
                this.FAllocBy = value;
            }
        }

        /// <summary>
        /// Plain field with no Change. DoDraw reads it at draw time.
        /// </summary>
        [Browsable(false)]
        public TColor BlendColor
        {
            get
            {
                return this.FBlendColor;
            }
            set
            {
                this.FBlendColor = value;
            }
        }

        /// <summary>
        /// Routed through GetBkColor and SetBkColor, so it reads the native colour once a handle
        /// exists.
        /// </summary>
        [Browsable(false)]
        public TColor BkColor
        {
            get
            {
                return this.GetBkColor();
            }
            set
            {
                this.SetBkColor(value);
            }
        }

        [Browsable(false)]
        public TDrawingStyle DrawingStyle
        {
            get
            {
                return this.FDrawingStyle;
            }
            set
            {
                this.SetDrawingStyle(value);
            }
        }

        [Browsable(false)]
        public int Height
        {
            get
            {
                return this.FHeight;
            }
            set
            {
                this.SetHeight(value);
            }
        }

        /// <summary>
        /// Stored without raising Change. Draw and GetIcon overloads without an explicit type read
        /// it.
        /// </summary>
        [Browsable(false)]
        public TImageType ImageType
        {
            get
            {
                return this.FImageType;
            }
            set
            {
                this.FImageType = value;
            }
        }

        /// <summary>
        /// Only CreateImageList and AddMasked read this, so changing it does not alter an existing
        /// handle and raises no Change.
        /// </summary>
        [Browsable(false)]
        public bool Masked
        {
            get
            {
                return this.FMasked;
            }
            set
            {
                this.FMasked = value;
            }
        }

        [Browsable(false)]
        public bool ShareImages
        {
            get
            {
                return this.FShareImages;
            }
            set
            {
                this.SetShareImages(value);
            }
        }

        [Browsable(false)]
        public int Width
        {
            get
            {
                return this.FWidth;
            }
            set
            {
                this.SetWidth(value);
            }
        }

        /// <summary>
        /// The handler accessors are synchronized on the instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnChange()
        {
            return this.FOnChange;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnChange(TNotifyEvent Value)
        {
            this.FOnChange = Value;
        }

        /// <summary>
        /// The event holds a single handler: add replaces any previous handler, and remove clears
        /// it only when the same handler is passed.
        /// </summary>
        [Browsable(false)]
        public event TNotifyEvent OnChange
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.set_OnChange(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                if (this.FOnChange == value)
                {
                    this.set_OnChange(null);
                }
            }
        }

        /// <summary>
        /// The component members below forward to TComponentHelper. Each explicit interface member
        /// calls the matching virtual protected member, so overrides in subclasses also serve the
        /// interface.
        /// </summary>
        [return: TComponentName]
        protected internal string GetName()
        {
            return TComponentHelper.GetName(this);
        }

        [return: TComponentName]
        public string get_Name()
        {
            return this.GetName();
        }

        protected internal virtual void SetName([In, TComponentName] string NewName)
        {
            TComponentHelper.SetName(this, NewName);
        }

        void IComponentHost.SetName(string NewName)
        {
            this.SetName(NewName);
        }

        public void set_Name([In, TComponentName] string NewName)
        {
            this.SetName(NewName);
        }

        public bool stored_Name()
        {
            return TComponentHelper.stored_Name(this);
        }

        [return: Variant]
        protected internal object GetTag()
        {
            return TComponentHelper.GetTag(this);
        }

        /// <summary>
        /// Tag is kept by the component helper, not by a field of this class.
        /// </summary>
        [Browsable(true), Variant]
        public object Tag
        {
            [return: Variant]
            get
            {
                return this.GetTag();
            }
            [param: Variant]
            set
            {
                this.SetTag(value);
            }
        }

        protected internal void SetTag([Variant] object Value)
        {
            TComponentHelper.SetTag(this, Value);
        }

        protected internal void ChangeName([In, TComponentName] string NewName)
        {
            TComponentHelper.ChangeName(this, NewName);
        }

        protected internal virtual void GetChildren(TGetChildProc Proc, Component Root)
        {
            TComponentHelper.GetChildren(this, Proc, Root);
        }

        void IComponentHost.GetChildren(TGetChildProc Proc, Component Root)
        {
            this.GetChildren(Proc, Root);
        }

        protected internal virtual Component GetChildOwner()
        {
            return TComponentHelper.GetChildOwner(this);
        }

        Component IComponentHost.GetChildOwner()
        {
            return this.GetChildOwner();
        }

        protected internal virtual Component GetChildParent()
        {
            return TComponentHelper.GetChildParent(this);
        }

        Component IComponentHost.GetChildParent()
        {
            return this.GetChildParent();
        }

        protected internal virtual MarshalByRefObject GetOwner()
        {
            return TComponentHelper.GetOwner(this);
        }

        MarshalByRefObject IPersistentNamed.GetOwner()
        {
            return this.GetOwner();
        }

        protected internal TComponentSite GetSiteObject()
        {
            return TComponentHelper.GetSiteObject(this);
        }

        protected internal void HandleDisposed(object Sender, EventArgs Args)
        {
            TComponentHelper.HandleDisposed(this, Sender, Args);
        }

        protected internal virtual void Loaded()
        {
            TComponentHelper.Loaded(this);
        }

        void IComponentHost.Loaded()
        {
            this.Loaded();
        }

        protected internal virtual void Notification(Component AComponent, TOperation Operation)
        {
            TComponentHelper.Notification(this, AComponent, Operation);
        }

        void IComponentHost.Notification(Component AComponent, TOperation Operation)
        {
            this.Notification(AComponent, Operation);
        }

        protected internal virtual void PaletteCreated()
        {
            TComponentHelper.PaletteCreated(this);
        }

        void IComponentHost.PaletteCreated()
        {
            this.PaletteCreated();
        }

        protected internal virtual void ReadState(TReader Reader)
        {
            TComponentHelper.ReadState(this, Reader);
        }

        void IComponentHost.ReadState(TReader Reader)
        {
            this.ReadState(Reader);
        }

        protected internal void SetAncestor(bool Value)
        {
            TComponentHelper.SetAncestor(this, Value);
        }

        protected internal void SetDesigning(bool Value, [Optional, DefaultParameterValue(true)] bool SetChildren)
        {
            TComponentHelper.SetDesigning(this, Value, SetChildren);
        }

        protected internal void SetInline(bool Value)
        {
            TComponentHelper.SetInline(this, Value);
        }

        protected internal void SetDesignInstance(bool Value)
        {
            TComponentHelper.SetDesignInstance(this, Value);
        }

        protected internal virtual void SetChildOrder(Component Child, int Order)
        {
            TComponentHelper.SetChildOrder(this, Child, Order);
        }

        void IComponentHost.SetChildOrder(Component Child, int Order)
        {
            this.SetChildOrder(Child, Order);
        }

        protected internal virtual void Updating()
        {
            TComponentHelper.Updating(this);
        }

        void IComponentHost.Updating()
        {
            this.Updating();
        }

        protected internal virtual void Updated()
        {
            TComponentHelper.Updated(this);
        }

        void IComponentHost.Updated()
        {
            this.Updated();
        }

        protected internal virtual void ValidateRename(Component AComponent, [In] string CurName, [In] string NewName)
        {
            TComponentHelper.ValidateRename(this, AComponent, CurName, NewName);
        }

        void IComponentHost.ValidateRename(Component AComponent, string CurName, string NewName)
        {
            this.ValidateRename(AComponent, CurName, NewName);
        }

        protected internal virtual void ValidateContainer(Component AComponent)
        {
            TComponentHelper.ValidateContainer(this, AComponent);
        }

        void IComponentHost.ValidateContainer(Component AComponent)
        {
            this.ValidateContainer(AComponent);
        }

        protected internal virtual void ValidateInsert(Component AComponent)
        {
            TComponentHelper.ValidateInsert(this, AComponent);
        }

        void IComponentHost.ValidateInsert(Component AComponent)
        {
            this.ValidateInsert(AComponent);
        }

        protected internal virtual void WriteState(TWriter Writer)
        {
            TComponentHelper.WriteState(this, Writer);
        }

        void IComponentHost.WriteState(TWriter Writer)
        {
            this.WriteState(Writer);
        }

        /// <summary>
        /// Public component operations forward to TComponentHelper with this list as the component.
        /// </summary>
        public void DestroyComponents()
        {
            TComponentHelper.DestroyComponents(this);
        }

        public void Destroying()
        {
            TComponentHelper.Destroying(this);
        }

        public virtual bool ExecuteAction(TBasicAction Action)
        {
            return TComponentHelper.ExecuteAction(this, Action);
        }

        public Component FindComponent([In] string AName)
        {
            return TComponentHelper.FindComponent(this, AName);
        }

        public void FreeNotification(Component AComponent)
        {
            TComponentHelper.FreeNotification(this, AComponent);
        }

        public void RemoveFreeNotification(Component AComponent)
        {
            TComponentHelper.RemoveFreeNotification(this, AComponent);
        }

        public TComponentEnumerator GetEnumerator()
        {
            return TComponentHelper.GetEnumerator(this);
        }

        public virtual Component GetParentComponent()
        {
            return TComponentHelper.GetParentComponent(this);
        }

        public virtual string GetNamePath()
        {
            return TComponentHelper.GetNamePath(this);
        }

        public virtual bool HasParent()
        {
            return TComponentHelper.HasParent(this);
        }

        public void InsertComponent(Component AComponent)
        {
            TComponentHelper.InsertComponent(this, AComponent);
        }

        public void RemoveComponent(Component AComponent)
        {
            TComponentHelper.RemoveComponent(this, AComponent);
        }

        public virtual void SetParentComponent(Component Value)
        {
            TComponentHelper.SetParentComponent(this, Value);
        }

        public void SetSubComponent(bool IsSubComponent)
        {
            TComponentHelper.SetSubComponent(this, IsSubComponent);
        }

        public virtual bool UpdateAction(TBasicAction Action)
        {
            return TComponentHelper.UpdateAction(this, Action);
        }

        public bool IsImplementorOf([In, IInterface] object I)
        {
            return TComponentHelper.IsImplementorOf(this, I);
        }

        public bool ReferenceInterface([In, IInterface] object I, TOperation Operation)
        {
            return TComponentHelper.ReferenceInterface(this, I, Operation);
        }

        public static void ChangeComponentName(Component Instance, [In] string NewName)
        {
            TComponentHelper.ChangeComponentName(Instance, NewName);
        }

        public static void SetComponentParent(Component Instance, Component Parent)
        {
            TComponentHelper.SetComponentParent(Instance, Parent);
        }

        public virtual IDesignerNotify GetRootDesigner()
        {
            return TPersistentHelper.GetRootDesigner(this);
        }

        /// <summary>
        /// Free and the class-reference members forward to TObjectHelper. The static class methods
        /// take a TCustomImageListClass as their Self.
        /// </summary>
        public void Free()
        {
            TObjectHelper.Free(this);
        }

        [return: TAliasType(typeof(ClassReference))]
        public ClassReference ClassType()
        {
            return TObjectHelper.ClassType(this);
        }

        [TMethod(4)]
        public static string ClassName(TCustomImageListClass Self)
        {
            return TObjectHelper.ClassName(Self);
        }

        [TMethod(4)]
        public static bool ClassNameIs(TCustomImageListClass Self, [In] string Name)
        {
            return TObjectHelper.ClassNameIs(Self, Name);
        }

        [TMethod(4)]
        [return: TAliasType(typeof(ClassReference))]
        public static ClassReference ClassParent(TCustomImageListClass Self)
        {
            return TObjectHelper.ClassParent(Self);
        }

        [TMethod(4)]
        public static Type ClassInfo(TCustomImageListClass Self)
        {
            return TObjectHelper.ClassInfo(Self);
        }

        [TMethod(4)]
        public static bool InheritsFrom(TCustomImageListClass Self, ClassReference AClass)
        {
            return TObjectHelper.InheritsFrom(Self, AClass);
        }

        [TMethod(4)]
        public static MemberInfo MethodAddress(TCustomImageListClass Self, [In] string AName)
        {
            return TObjectHelper.MethodAddress(Self, AName);
        }

        [TMethod(4)]
        public static string MethodName(TCustomImageListClass Self, MemberInfo ACode)
        {
            return TObjectHelper.MethodName(Self, ACode);
        }

        public object FieldAddress([In] string AName)
        {
            return TObjectHelper.FieldAddress(this, AName);
        }

        public void Dispatch(ref object Message)
        {
            TObjectHelper.Dispatch(this, ref Message);
        }

        /// <summary>
        /// Runs the type initializer of the ImgList unit type, whose static tables and cached entry
        /// point this class reads, before any instance is used.
        /// </summary>
        static TCustomImageList()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ImgList).TypeHandle);
        }

        /// <summary>
        /// Class reference for TCustomImageList. Its single Instance is built in the static
        /// constructor, and Create and CreateSize build lists through the two constructors.
        /// </summary>
        [ComVisible(false), CLSCompliant(false)]
        public class TCustomImageListClass : ClassReference
        {
            public static TCustomImageListClass Instance;

            public TCustomImageListClass()
            {
                this.FInstanceTypeHandle = typeof(TCustomImageList).TypeHandle;
            }

            public virtual object Create(Component AOwner)
            {
                return new TCustomImageList(AOwner);
            }

            public virtual object CreateSize(int AWidth, int AHeight, [In, Optional, DefaultParameterValue(TCustomImageList.TCreateSizeTag.Default)] TCustomImageList.TCreateSizeTag Dummy)
            {
                return new TCustomImageList(AWidth, AHeight, Dummy);
            }

            protected internal virtual void UpdateRegistry(bool Register, [In] string ClassID, [In] string ProgID)
            {
                TComponentHelper.UpdateRegistry(this, Register, ClassID, ProgID);
            }

            /// <summary>
            /// Also forces TCustomImageList's own type initializer, so the ImgList tables are ready
            /// before the factory is used.
            /// </summary>
            static TCustomImageListClass()
            {
                TCustomImageListClass.Instance = new TCustomImageListClass();
                RuntimeHelpers.RunClassConstructor(typeof(TCustomImageList).TypeHandle);
            }
        }

        /// <summary>
        /// Single-valued tag used only to select the sizing constructor.
        /// </summary>
        public enum TCreateSizeTag : byte
        {
            Default = 0
        }
    }
}
