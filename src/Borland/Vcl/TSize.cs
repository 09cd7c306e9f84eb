/*
 * Holds a width and height pair, with ExtentX and ExtentY as alternative names for the same two
 * fields, plus helpers to build, compare and print it.
 */
namespace Borland.Vcl
{
    using System;
    using System.Runtime.InteropServices;    
    using Borland.Vcl.Units;
    

    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct TSize
    {
        public Int32 Width;
        public Int32 ExtentX
        {
            get
            {
                return Width;
            }

            set
            {
                Width = value;
            }
            
        }

        public Int32 Height;
        public Int32 ExtentY
        {
            get
            {
                return Height;
            }
        
            set
            {
                Height = value;
            }

        }

        public static TSize Create([In]Int32 AW, [In]Int32 AH) { TSize resultValue; resultValue.Width = AW; resultValue.Height = AH;  return resultValue; }
        /// <summary>
        /// Empty unless at least one dimension is positive, so (0,5) is not empty while (-3,0) and
        /// (0,0) are.
        /// </summary>
        public bool IsEmpty() { return !((Width > 0) || (Height > 0)); }
        public bool Equals([In]Int32 AW, [In]Int32 AH) { return (Width == AW) && (Height == AH); }
        /// <summary>
        /// These overloads compare the fields directly and do not override Object.Equals, so boxed
        /// comparisons and hashing keep the default struct behavior.
        /// </summary>
        public bool Equals([In]TSize Value) { return Equals(Value.Width, Value.Height); }
        public override string ToString()
        {
            // Produces text such as {Width=3,Height=4}.
            return "{Width=" + Width.ToString() + ",Height=" + Height.ToString() + "}";
        }
        public static TSize Empty() { return TSize.Create(0, 0); }
    }
}
