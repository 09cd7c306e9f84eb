/*
 * Wraps Delphi-style byte strings as .NET value types. AnsiString keeps a byte array and sends its
 * comparisons, concatenation, indexing and conversions to and from text through helpers of
 * Borland.Delphi.Units.System. ShortString only stores bytes and leaves text conversion and
 * formatting to the same class. TShortStringAttribute holds one byte for struct types, and its
 * nested metaclass builds attributes through a virtual Create. Each type's static constructor runs
 * the System unit's class constructor first, so that class is initialized before its helpers are
 * called.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Borland.Delphi
{
    /// <summary>
    /// Data is the struct's only field, so a default AnsiString has Data null; every operator hands
    /// that array to a unit helper, which decides how null is treated.
    /// </summary>
    [StructLayout(LayoutKind.Auto)]
    public struct AnsiString : IFormattable, IComparable, IConvertible
    {
        /// <summary>
        /// The byte[] constructor and the byte[] conversion store the caller's array without
        /// copying, so later writes to that array show through the string.
        /// </summary>
        public byte[] Data;

        public AnsiString(byte[] AData) => Data = AData;

        public override string ToString() => Borland.Delphi.Units.System.AnsiBytesToString(Data);

        [IndexerName("Chars")]
        public AnsiChar this[int At]
        {
            // Indexing is 1-based as in Delphi: s[1] reads Data[0]. An index of 0 or past the end
            // raises IndexOutOfRangeException from the array.
            get => (AnsiChar)Data[At - 1];
            // Data is passed by ref, so SetAnsiChar can replace the array. Since AnsiString is a
            // value type, only this copy of the string sees the change.
            set => Borland.Delphi.Units.System.SetAnsiChar(ref Data, At, value);
        }

        public int Length() => Borland.Delphi.Units.System.BytesLength(Data);

        /// <summary>
        /// result is declared without new. C# allows this because assigning the only field fully
        /// initializes the struct.
        /// </summary>
        public static AnsiString operator +(AnsiString Left, AnsiString Right)
        {
            AnsiString result;
            result.Data = Borland.Delphi.Units.System.ConcatBytes(Left.Data, Right.Data);
            return result;
        }

        /// <summary>
        /// Equality and ordering all come from the sign of CompareBytes on the two arrays, the same
        /// test CompareTo uses, so the operators and CompareTo agree.
        /// </summary>
        public static bool operator ==(AnsiString Left, AnsiString Right) => Borland.Delphi.Units.System.CompareBytes(Left.Data, Right.Data) == 0;

        public static bool operator !=(AnsiString Left, AnsiString Right) => Borland.Delphi.Units.System.CompareBytes(Left.Data, Right.Data) != 0;

        public static bool operator <(AnsiString Left, AnsiString Right) => Borland.Delphi.Units.System.CompareBytes(Left.Data, Right.Data) < 0;

        public static bool operator <=(AnsiString Left, AnsiString Right) => Borland.Delphi.Units.System.CompareBytes(Left.Data, Right.Data) <= 0;

        public static bool operator >(AnsiString Left, AnsiString Right) => Borland.Delphi.Units.System.CompareBytes(Left.Data, Right.Data) > 0;

        public static bool operator >=(AnsiString Left, AnsiString Right) => Borland.Delphi.Units.System.CompareBytes(Left.Data, Right.Data) >= 0;

        /// <summary>
        /// Conversions from string, char and AnsiChar build a fresh Data array through a unit
        /// helper, unlike the byte[] conversion below, which wraps the given array as is.
        /// </summary>
        public static implicit operator AnsiString(string Value)
        {
            AnsiString result;
            result.Data = Borland.Delphi.Units.System.StringToBytes(Value);
            return result;
        }

        public static implicit operator AnsiString(char Value)
        {
            AnsiString result;
            result.Data = Borland.Delphi.Units.System.CharToBytes(Value);
            return result;
        }

        public static implicit operator AnsiString(AnsiChar Value)
        {
            AnsiString result;
            result.Data = Borland.Delphi.Units.System.AnsiCharToBytes(Value);
            return result;
        }

        public static implicit operator AnsiString(byte[] Value)
        {
            AnsiString result;
            result.Data = Value;
            return result;
        }

        /// <summary>
        /// Converting to string uses AnsiBytesToString, the same helper ToString uses.
        /// </summary>
        public static implicit operator string(AnsiString Value) => Borland.Delphi.Units.System.AnsiBytesToString(Value.Data);

        public static implicit operator byte[](AnsiString Value) => Value.Data;

        /// <summary>
        /// A null format returns the plain text. Otherwise AFormat is a composite format with the
        /// text as {0}, e.g. "[{0}]" on "ab" gives "[ab]".
        /// </summary>
        public string ToString(string AFormat, IFormatProvider AProvider)
        {
            string result = ToString();
            if (AFormat != null)
            {
                result = string.Format(AProvider, AFormat, new object[] { result });
            }
            return result;
        }

        /// <summary>
        /// Only another AnsiString is compared. Any other object, null included, goes to
        /// InvalidCastError with a resource message, and the 0 below is reached only if that call
        /// returns.
        /// </summary>
        public int CompareTo(object AValue)
        {
            if (AValue is AnsiString)
                return Borland.Delphi.Units.System.CompareBytes(Data, ((AnsiString)AValue).Data);

            Borland.Delphi.Units.System.InvalidCastError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Delphi.Units.System), "Borland.Delphi.System:SInvalidCastString"));
            return 0;
        }

        public TypeCode GetTypeCode() => TypeCode.Object;

        /// <summary>
        /// Every To* conversion parses the text from ToString(AProvider) with the matching Convert
        /// method, so parsing rules and exceptions are those of Convert on a string.
        /// </summary>
        public short ToInt16(IFormatProvider AProvider) => Convert.ToInt16(ToString(AProvider));

        public int ToInt32(IFormatProvider AProvider) => Convert.ToInt32(ToString(AProvider));

        public float ToSingle(IFormatProvider AProvider) => Convert.ToSingle(ToString(AProvider));

        public double ToDouble(IFormatProvider AProvider) => Convert.ToDouble(ToString(AProvider));

        public DateTime ToDateTime(IFormatProvider AProvider) => Convert.ToDateTime(ToString(AProvider));

        public bool ToBoolean(IFormatProvider AProvider) => Convert.ToBoolean(ToString(AProvider));

        public decimal ToDecimal(IFormatProvider AProvider) => Convert.ToDecimal(ToString(AProvider));

        public sbyte ToSByte(IFormatProvider AProvider) => Convert.ToSByte(ToString(AProvider));

        public byte ToByte(IFormatProvider AProvider) => Convert.ToByte(ToString(AProvider));

        public ushort ToUInt16(IFormatProvider AProvider) => Convert.ToUInt16(ToString(AProvider));

        public uint ToUInt32(IFormatProvider AProvider) => Convert.ToUInt32(ToString(AProvider));

        public long ToInt64(IFormatProvider AProvider) => Convert.ToInt64(ToString(AProvider));

        public ulong ToUInt64(IFormatProvider AProvider) => Convert.ToUInt64(ToString(AProvider));

        /// <summary>
        /// string.ToString(IFormatProvider) returns the same text, so this gives the same result as
        /// ToString().
        /// </summary>
        public string ToString(IFormatProvider AProvider) => ToString().ToString(AProvider);

        public char ToChar(IFormatProvider AProvider) => Convert.ToChar(ToString(AProvider));

        /// <summary>
        /// Convert.ChangeType receives the text, so target types that a string cannot be changed
        /// into throw there.
        /// </summary>
        public object ToType(Type AType, IFormatProvider AProvider) => Convert.ChangeType(ToString(AProvider), AType, AProvider);

        static AnsiString() => RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
    }

    /// <summary>
    /// Holds only a byte array. Text and formatting come from ShortStringToString and
    /// FormatShortString; unlike AnsiString it defines no comparison or concatenation operators.
    /// </summary>
    [StructLayout(LayoutKind.Auto)]
    public struct ShortString : IFormattable
    {
        public byte[] Data;

        /// <summary>
        /// The constructor and the byte[] conversion keep the caller's array without copying.
        /// </summary>
        public ShortString(byte[] Value) => Data = Value;

        public static implicit operator ShortString(byte[] Value)
        {
            ShortString result;
            result.Data = Value;
            return result;
        }

        public static implicit operator byte[](ShortString Value) => Value.Data;

        public override string ToString() => Borland.Delphi.Units.System.ShortStringToString(Data);

        public string ToString(string AFormat, IFormatProvider AProvider) => Borland.Delphi.Units.System.FormatShortString(Data, AFormat, AProvider);
    }

    /// <summary>
    /// Stores one byte, given at construction and read back through Size, and may be applied only
    /// to structs.
    /// </summary>
    [TUnitName("Borland.Delphi.System")]
    [AttributeUsage(AttributeTargets.Struct)]
    public class TShortStringAttribute : Attribute
    {
        private byte FSize;

        public TShortStringAttribute(byte Size) => FSize = Size;

        /// <summary>
        /// Browsable(false) hides Size from property browsers; it has no setter, so the value is
        /// fixed once the attribute is built.
        /// </summary>
        [Browsable(false)]
        public byte Size
        {
            get => FSize;
        }

        static TShortStringAttribute() => RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);

        /// <summary>
        /// The metaclass's static constructor creates Instance once and then runs the attribute's
        /// class constructor. Create(Size) builds a new attribute through a class reference.
        /// </summary>
        [CLSCompliant(false)]
        [ComVisible(false)]
        public class TShortStringAttributeMeta : ClassReference
        {
            public static TShortStringAttribute.TShortStringAttributeMeta Instance;

            public TShortStringAttributeMeta() => FInstanceTypeHandle = typeof(TShortStringAttribute).TypeHandle;

            static TShortStringAttributeMeta()
            {
                Instance = new TShortStringAttribute.TShortStringAttributeMeta();
                RuntimeHelpers.RunClassConstructor(typeof(TShortStringAttribute).TypeHandle);
            }

            public virtual object Create(byte Size) => new TShortStringAttribute(Size);
        }
    }
}
