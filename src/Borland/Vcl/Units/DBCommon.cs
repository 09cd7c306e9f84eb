using Borland;
using Borland.Delphi;

namespace Borland.Vcl.Units
{
    using System;
    using System.Runtime.InteropServices;
    
    public sealed class DBCommon
    {

        internal static readonly TCANOperator[] ReverseOperator = new TCANOperator[]{TCANOperator.coEQ, TCANOperator.coNE, TCANOperator.coLT, TCANOperator.coGT, TCANOperator.coLE, TCANOperator.coGE};

        internal static readonly ushort BoolFalse = 0;

        internal static readonly TCANOperator[] LogicalOperators = new TCANOperator[]{TCANOperator.coEQ, TCANOperator.coNE, TCANOperator.coGE, TCANOperator.coLE, TCANOperator.coGT, TCANOperator.coLT};

        internal static readonly TCANOperator[] ArithOperators = new TCANOperator[]{TCANOperator.coADD, TCANOperator.coSUB, TCANOperator.coMUL, TCANOperator.coDIV};

        static DBCommon()
        {
            Initialization();
        }

        /// <summary>
        /// Copies Len bytes one at a time through Marshal; Len of zero gives Last = -1 and copies
        /// nothing.
        /// </summary>
        public static void CopyBuffer(nint Source, nint Dest, uint Len)
        {
            int I;
            int Last = (int)(Len - 1u);
            for (I = 0; I <= Last; I++)
                Marshal.WriteByte(Dest, I, Marshal.ReadByte(Source, I));
        }

        /// <summary>
        /// Fills Size bytes at Buffer with Value; a size of zero or less writes nothing.
        /// </summary>
        public static void InitializeBuffer(nint Buffer, int Size, byte Value)
        {
            int I;
            for (I = 0; I <= Size - 1; I++)
                Marshal.WriteByte(Buffer, I, Value);
        }

        public static void Initialization()
        {
        }
        private sealed class TypeAliases
        {
            private TCANOperator TCANOperator;
        }

    }
}
