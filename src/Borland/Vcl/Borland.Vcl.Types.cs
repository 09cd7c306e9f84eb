/*
 * Integer geometry value types: TPoint, TRect with left and top edges inclusive and right and
 * bottom exclusive, and TSmallPoint with 16-bit coordinates. Sequential layout with Pack = 1 fixes
 * the field order with no padding between fields. TRect's operations return new rectangles built
 * through Create and never normalize an inverted rectangle; only the TopLeft and BottomRight
 * setters change a rectangle in place.
 */
using System.Runtime.InteropServices;

namespace Borland.Vcl
{
    #region Types
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TPoint
    {
        /// <summary>X</summary>
        public int X;
        /// <summary>Y</summary>
        public int Y;
        /// <summary>Create()</summary>
        public static TPoint Create([In] int AX, [In] int AY)
        {
            // Fields are assigned directly with no constructor; C# allows returning Result once
            // both fields are set.
            TPoint Result;
            Result.X = AX;
            Result.Y = AY;
            return Result;
        }

        /// <summary>Empty()</summary>
        public static TPoint Empty()
        {
            return Create(0, 0);
        }

        /// <summary>ToString()</summary>
        /// Func result: String
        public override string ToString()
        {
            // For example X 3 and Y -4 give {X=3,Y=-4}.
            return ("{X=" + X.ToString() + ",Y=" + Y.ToString() + "}");
        }

        /// <summary>Left()</summary>
        /// Func result: Integer
        public int Left()
        {
            return X;
        }

        /// <summary>Top()</summary>
        /// Func result: Integer
        public int Top()
        {
            return Y;
        }

        /// <summary>IsEmpty()</summary>
        /// Func result: Boolean
        public bool IsEmpty()
        {
            // Only the origin counts as empty, and IsInvalid is true only for (-1,-1), so most
            // points are neither.
            return ((X == 0) && (Y == 0));
        }

        /// <summary>IsInvalid()</summary>
        /// Func result: Boolean
        public bool IsInvalid()
        {
            return ((X == -1) && (Y == -1));
        }

        /// <summary>Equals()</summary>
        /// Func result: Boolean
        public bool Equals([In] int AX, [In] int AY)
        {
            return (X == AX) && (Y == AY);
        }

        /// <summary>Equals()</summary>
        /// Func result: Boolean
        public bool Equals([In] TPoint Value)
        {
            return (X == Value.X) && (Y == Value.Y);
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TRect
    {
        /// <summary>Left</summary>
        public int Left;
        /// <summary>Top</summary>
        public int Top;
        /// <summary>Right</summary>
        public int Right;
        /// <summary>Bottom</summary>
        public int Bottom;
        /// <summary>IfThen()</summary>
        /// Func result: Integer
        static int IfThen([In] bool ATest, [In] int ATrue, [In] int AFalse)
        {
            // Plain conditional used by GetIntersect and GetUnion to take the larger or smaller of
            // two edges.
            if (ATest)
                return ATrue;
            else
                return AFalse;
        }

        /// <summary>Create()</summary>
        /// Func result: TRect
        public static TRect Create([In] int ALeft, [In] int ATop, [In] int ARight, [In] int ABottom)
        {
            TRect Result;
            Result.Left = ALeft;
            Result.Top = ATop;
            Result.Right = ARight;
            Result.Bottom = ABottom;
            return Result;
        }

        /// <summary>Create()</summary>
        /// Func result: TRect
        public static TRect Create([In] TPoint ATopLeft, [In] TPoint ABottomRight)
        {
            return Create(ATopLeft.X, ATopLeft.Y, ABottomRight.X, ABottomRight.Y);
        }

        /// <summary>Create()</summary>
        /// Func result: TRect
        public static TRect Create([In] TPoint ATopLeft, [In] TSize ASize)
        {
            // Size is added to the corner: corner (10,20) with width 30 and height 40 gives
            // (10,20,40,60).
            return Create(ATopLeft.X, ATopLeft.Y, ATopLeft.X + ASize.Width, ATopLeft.Y + ASize.Height);
        }

        /// <summary>Bounds()</summary>
        /// Func result: TRect
        public static TRect Bounds([In] int ALeft, [In] int ATop, [In] int AWidth, [In] int AHeight)
        {
            return Create(ALeft, ATop, ALeft + AWidth, ATop + AHeight);
        }

        /// <summary>Empty()</summary>
        /// Func result: TRect
        public static TRect Empty()
        {
            return Create(0, 0, 0, 0);
        }

        /// <summary>ToString()</summary>
        public override string ToString()
        {
            // Reports position and size, not the right and bottom edges: Create(10,20,40,60)
            // prints {X=10,Y=20,Width=30,Height=40}.
            return "{X=" + Left.ToString() + ",Y=" + Top.ToString() + ",Width=" + GetWidth().ToString() + ",Height=" + GetHeight().ToString() + "}";
        }

        //Property 'TopLeft'
        /// The Top-Left corner of the rectangle<br />
        public TPoint TopLeft
        {
            get
            {
                return TPoint.Create(Left, Top);
            }
            [param: In]
            set
            {
                // Moves only the top-left edges while Right and Bottom stay, so width and height
                // change: (0,0,10,10) with TopLeft set to (4,4) becomes (4,4,10,10).
                Left = value.X;
                Top = value.Y;
            }
        }

        //Property 'BottomRight'
        /// The Bottom-Right corner of the rectangle<br />
        public TPoint BottomRight
        {
            get
            {
                return TPoint.Create(Right, Bottom);
            }
            [param: In]
            set
            {
                // Likewise moves only Right and Bottom, keeping the top-left corner.
                Right = value.X;
                Bottom = value.Y;
            }
        }

        /// <summary>GetWidth()</summary>
        /// Func result: Integer
        public int GetWidth()
        {
            // No normalization: an inverted rectangle gives a negative width.
            return Right - Left;
        }

        /// <summary>GetHeight()</summary>
        /// Func result: Integer
        public int GetHeight()
        {
            return Bottom - Top;
        }

        /// <summary>GetSize()</summary>
        /// Func result: TSize
        public TSize GetSize()
        {
            return TSize.Create(GetWidth(), GetHeight());
        }

        /// <summary>GetCenterPoint()</summary>
        /// Func result: TPoint
        public TPoint GetCenterPoint()
        {
            // Integer division truncates toward zero: Left 0 and width 5 give a center X of 2.
            return TPoint.Create(GetWidth() / 2 + Left, GetHeight() / 2 + Top);
        }

        /// <summary>IsEmpty()</summary>
        /// Func result: Boolean
        public bool IsEmpty()
        {
            // Zero or negative width or height counts as empty, so (0,0,10,0) is empty.
            return (Right <= Left) || (Bottom <= Top);
        }

        /// <summary>Equals()</summary>
        /// Func result: Boolean
        public bool Equals([In] TRect Value)
        {
            return ((Left == Value.Left) && (Top == Value.Top) && (Right == Value.Right) && (Bottom == Value.Bottom));
        }

        /// <summary>Equals()</summary>
        /// Func result: Boolean
        public bool Equals([In] TSize Value)
        {
            // Compares size only, ignoring position.
            return Value.Equals(GetSize());
        }

        /// <summary>Contains()</summary>
        /// Func result: Boolean
        public bool Contains([In] int X, [In] int Y)
        {
            // Half-open test: in (0,0,10,10) the point (9,9) is inside but (10,10) and (10,5) are
            // not.
            return (X >= Left) && (Y >= Top) && (X < Right) && (Y < Bottom);
        }

        /// <summary>Contains()</summary>
        /// Func result: Boolean
        public bool Contains([In] TPoint Value)
        {
            return Contains(Value.X, Value.Y);
        }

        /// <summary>Contains()</summary>
        /// Func result: Boolean
        public bool Contains([In] TRect Value)
        {
            // Edges compare inclusively here, so a rectangle contains itself.
            return (Value.Left >= Left) && (Value.Top >= Top) && (Value.Right <= Right) && (Value.Bottom <= Bottom);
        }

        /// <summary>Intersects()</summary>
        /// Func result: Boolean
        public bool Intersects([In] TRect Other)
        {
            // Strict comparisons mean rectangles that only share an edge, such as (0,0,10,10) and
            // (10,0,20,10), do not intersect.
            return (Left < Other.Right) && (Right > Other.Left) && (Top < Other.Bottom) && (Bottom > Other.Top);
        }

        /// <summary>GetIntersect()</summary>
        /// Func result: TRect
        public TRect GetIntersect([In] TRect Other)
        {
            // Takes the larger left and top and the smaller right and bottom: (0,0,10,10) with
            // (5,5,20,20) gives (5,5,10,10); disjoint inputs give an inverted or empty rectangle.
            return Create(IfThen((Other.Left > Left), Other.Left, Left), IfThen((Other.Top > Top), Other.Top, Top), IfThen((Other.Right < Right), Other.Right, Right), IfThen((Other.Bottom < Bottom), Other.Bottom, Bottom));
        }

        /// <summary>GetIntersect()</summary>
        /// Func result: Boolean
        public bool GetIntersect([In] TRect Other, out TRect AResult)
        {
            AResult = GetIntersect(Other);
            // Any empty or inverted result is replaced by Empty() and reported as false.
            bool Result = !AResult.IsEmpty();
            if (!Result)
                AResult = Empty();
            return Result;
        }

        /// <summary>GetUnion()</summary>
        /// Func result: TRect
        public TRect GetUnion([In] TRect Other)
        {
            // An empty Other leaves this rectangle unchanged; otherwise the smaller left and top
            // and larger right and bottom are taken, so (0,0,10,10) with (5,5,20,20) gives
            // (0,0,20,20).
            if (Other.IsEmpty())
                return this;
            else
                return Create(IfThen((Other.Left < Left), Other.Left, Left), IfThen((Other.Top < Top), Other.Top, Top), IfThen((Other.Right > Right), Other.Right, Right), IfThen((Other.Bottom > Bottom), Other.Bottom, Bottom));
        }

        /// <summary>GetUnion()</summary>
        /// Func result: Boolean
        public bool GetUnion([In] TRect Other, out TRect AResult)
        {
            AResult = GetUnion(Other);
            // False only when the union itself is empty, which then becomes Empty().
            bool Result = !AResult.IsEmpty();
            if (!Result)
                AResult = Empty();
            return Result;
        }

        /// <summary>GetOffset()</summary>
        /// Func result: TRect
        public TRect GetOffset([In] int X, [In] int Y)
        {
            // Shifts every edge by the same amount, so the size is kept.
            return Create(Left + X, Top + Y, Right + X, Bottom + Y);
        }

        /// <summary>GetOffset()</summary>
        /// Func result: TRect
        public TRect GetOffset([In] TPoint Value)
        {
            return GetOffset(Value.X, Value.Y);
        }

        /// <summary>GetInflate()</summary>
        /// Func result: TRect
        public TRect GetInflate([In] int DeltaWidth, [In] int DeltaHeight)
        {
            // Each side moves outward by the delta, so width grows by twice DeltaWidth:
            // (10,10,20,20) inflated by 2 and 3 becomes (8,7,22,23); negative deltas shrink it.
            return Create(Left - DeltaWidth, Top - DeltaHeight, Right + DeltaWidth, Bottom + DeltaHeight);
        }

        /// <summary>GetInflate()</summary>
        /// Func result: TRect
        public TRect GetInflate([In] TPoint Delta)
        {
            // The point's X and Y serve as width and height deltas.
            return GetInflate(Delta.X, Delta.Y);
        }
    }

    /// <summary>
    /// A point with 16-bit coordinates, as packed into a message position.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TSmallPoint
    {
        /// <summary>
        /// Each coordinate ranges from -32768 to 32767; with two shorts the struct occupies four
        /// bytes.
        /// </summary>
        public short X;
        public short Y;
    }
    #endregion
}
