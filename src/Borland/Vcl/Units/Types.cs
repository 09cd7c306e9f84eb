namespace Borland.Vcl.Units
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Types unit: building and testing TRect, TPoint and TSmallPoint values. Right and Bottom
    /// are exclusive edges, as in TRect.
    /// </summary>
    public sealed class Types
    {
        public static TRect Rect(int ALeft, int ATop, int ARight, int ABottom)
        {
            return TRect.Create(ALeft, ATop, ARight, ABottom);
        }

        public static TPoint Point(int AX, int AY)
        {
            return TPoint.Create(AX, AY);
        }

        public static TRect Bounds(int ALeft, int ATop, int AWidth, int AHeight)
        {
            return TRect.Bounds(ALeft, ATop, AWidth, AHeight);
        }

        /// <summary>
        /// Splits a packed screen position: the low word is X and the high word is Y, each a
        /// signed 16-bit value.
        /// </summary>
        public static TSmallPoint SmallPoint(uint XY)
        {
            TSmallPoint Result;
            Result.X = unchecked((short)(XY & 0xFFFF));
            Result.Y = unchecked((short)(XY >> 16));
            return Result;
        }

        /// <summary>
        /// Moves the rectangle by DX, DY without changing its size. Always true.
        /// </summary>
        public static bool OffsetRect(ref TRect Rect, int DX, int DY)
        {
            Rect.Left += DX;
            Rect.Right += DX;
            Rect.Top += DY;
            Rect.Bottom += DY;
            return true;
        }

        /// <summary>
        /// The test is half-open: a point on the right or bottom edge is outside.
        /// </summary>
        public static bool PtInRect([In] TRect Rect, [In] TPoint P)
        {
            return (P.X >= Rect.Left) && (P.X < Rect.Right) && (P.Y >= Rect.Top) && (P.Y < Rect.Bottom);
        }

        /// <summary>
        /// Rect gets the common part of R1 and R2; when they do not overlap it is set to
        /// (0,0,0,0) and the result is false.
        /// </summary>
        public static bool IntersectRect(out TRect Rect, [In] TRect R1, [In] TRect R2)
        {
            Rect = R1;
            if (R2.Left > R1.Left) Rect.Left = R2.Left;
            if (R2.Top > R1.Top) Rect.Top = R2.Top;
            if (R2.Right < R1.Right) Rect.Right = R2.Right;
            if (R2.Bottom < R1.Bottom) Rect.Bottom = R2.Bottom;
            bool Result = !IsRectEmpty(Rect);
            if (!Result)
                Rect = TRect.Empty();
            return Result;
        }

        /// <summary>
        /// A rectangle with no width or no height (or a negative one) is empty.
        /// </summary>
        public static bool IsRectEmpty([In] TRect Rect)
        {
            return (Rect.Right <= Rect.Left) || (Rect.Bottom <= Rect.Top);
        }
    }
}
