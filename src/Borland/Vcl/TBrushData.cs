/*
 * Holds the state of one brush (native handle, colour, pattern bitmap and style) as a record
 * compared by content, so records with the same bitmap, colour and style are equal and hash alike.
 * A nested metaclass singleton creates instances and points to the parent class's metaclass.
 * Static constructors run the Graphics unit's class constructor before either type is first used.
 */
namespace Borland.Vcl
{
    using Borland.Delphi;
    using Borland.Vcl.Units;
    using System;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Borland.Delphi.TUnitName("Borland.Vcl.Graphics")]
    public class TBrushData : TPaletteColoredData
    {
        /// <summary>
        /// Left out of Equals and GetHashCode, so records that differ only in handle still match;
        /// ClearHandle sets it to zero.
        /// </summary>
        public IntPtr BrushHandle;
        public TColor Color;
        public TBitmap Bitmap;
        public TBrushStyle Style;

        static TBrushData()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Graphics).TypeHandle);
        }

        public TBrushData()
        {
        }

        protected internal override TColor GetColor()
        {
            return Color;
        }

        protected internal override void ClearHandle()
        {
            BrushHandle = IntPtr.Zero;
        }

        public TBrushData Clone()
        {
            return (TBrushData)base.Clone();
        }

        [return: THandle]
        protected internal override IntPtr GetHandle()
        {
            return BrushHandle;
        }

        public override int GetHashCode()
        {
            int hash = 0;
            if (Bitmap != null)
                hash = Bitmap.GetHashCode();
            // Colour and style are shifted by different amounts before the XOR, e.g. Color 3 and
            // Style 1 give 6 ^ 4 = 2 rather than cancelling.
            hash = hash ^ ((int)Color << 1) ^ ((int)Style << 2);
            return hash;
        }

        public override bool Equals(object Value)
        {
            TBrushData other = Value as TBrushData;
            if (other == null)
                return false;
            // object.Equals treats two null bitmaps as equal.
            return object.Equals(Bitmap, other.Bitmap) && Color == other.Color && Style == other.Style;
        }

        [ComVisible(false), CLSCompliant(false)]
        public class TBrushDataClass : TPaletteColoredData.PaletteColoredDataMetaClass
        {
            public static TBrushData.TBrushDataClass Instance;

            public TBrushDataClass()
            {
                FInstanceTypeHandle = typeof(TBrushData).TypeHandle;
                FClassParent = TPaletteColoredData.PaletteColoredDataMetaClass.Instance;
            }

            static TBrushDataClass()
            {
                Instance = new TBrushData.TBrushDataClass();
                // Also runs TBrushData's static constructor, so the Graphics unit is set up once
                // the metaclass exists.
                RuntimeHelpers.RunClassConstructor(typeof(TBrushData).TypeHandle);
            }

            public virtual object CreateInstance()
            {
                return new TBrushData();
            }
        }
    }
}
