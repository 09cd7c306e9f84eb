namespace Borland.Vcl
{
    using Borland.Delphi;
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Stream over a byte array. FSize is the logical length of the data and can be smaller than
    /// FMemory; FPosition may be moved past FSize, and reads there return nothing. Growing the
    /// array is left to descendants (TMemoryStream).
    /// </summary>
    [TUnitName("Borland.Vcl.Classes")]
    public abstract class TCustomMemoryStream : TStream
    {
        internal byte[] FMemory;
        internal long FSize;
        internal long FPosition;

        /// <summary>
        /// Copies up to Count bytes from the current position into Buffer at Offset and moves the
        /// position past them. Returns 0 at or after the end, or for a negative position or count.
        /// </summary>
        public override int Read(ref byte[] Buffer, int Offset, int Count)
        {
            if ((FPosition >= 0) && (Count >= 0))
            {
                long Result = FSize - FPosition;
                if (Result > 0)
                {
                    if (Result > Count)
                    {
                        Result = Count;
                    }
                    Array.Copy(FMemory, FPosition, Buffer, Offset, Result);
                    FPosition += Result;
                    return (int)Result;
                }
            }
            return 0;
        }

        /// <summary>
        /// Only moves the position; it is not clamped, so seeking past the end is allowed and a
        /// later write there fills the gap with zeros.
        /// </summary>
        public override long Seek([In] long Offset, TSeekOrigin Origin)
        {
            switch (Origin)
            {
                case TSeekOrigin.soBeginning:
                    FPosition = Offset;
                    break;
                case TSeekOrigin.soCurrent:
                    FPosition += Offset;
                    break;
                case TSeekOrigin.soEnd:
                    FPosition = FSize + Offset;
                    break;
            }
            return FPosition;
        }

        /// <summary>
        /// The underlying buffer; it can be longer than Size, and only the first Size bytes are
        /// data.
        /// </summary>
        [Browsable(false)]
        public byte[] Memory
        {
            get { return FMemory; }
        }

        /// <summary>
        /// Forces the unit's class constructor to run before this type is used.
        /// </summary>
        static TCustomMemoryStream()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
        }

        public TCustomMemoryStream()
        {
        }

        [ComVisible(false), CLSCompliant(false)]
        public class CustomMemoryStreamFactory : TStream.MetaTStream
        {
            public static new CustomMemoryStreamFactory Instance;

            public CustomMemoryStreamFactory()
            {
                FInstanceTypeHandle = typeof(TCustomMemoryStream).TypeHandle;
                FClassParent = TStream.MetaTStream.Instance;
            }

            static CustomMemoryStreamFactory()
            {
                Instance = new TCustomMemoryStream.CustomMemoryStreamFactory();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TCustomMemoryStream).TypeHandle);
            }
        }
    }
}
