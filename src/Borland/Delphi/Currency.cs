/*
 * Stores a money amount as one Int64 count of ten-thousandths, so 12.34 is held as 123400, the
 * same raw form that Decimal.ToOACurrency and Decimal.FromOACurrency use. Values come in through
 * the constructors, Parse, TryParse, FromObject, FromBytes and the implicit conversions, and each
 * of them reduces the input to that scaled integer. Arithmetic, comparison and the IConvertible
 * methods then work on the raw value and divide by the shared scale of 10000 on the way out.
 * Integer arithmetic runs checked, so overflow throws OverflowException. Failed conversions from
 * Double are passed to the Delphi runtime's OverflowError, with CurrentException set only while
 * that call runs.
 */
namespace Borland.Delphi
{
    using System;
    using System.Globalization;    
    using System.Runtime.InteropServices;


    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct Currency : IFormattable, IComparable, IConvertible
    {
        /// <summary>
        /// Raw amount times 10000; every operator and conversion reads and writes only this field.
        /// </summary>
        private Int64 FValue;
        private static Int64 FMinValue;
        private static Int64 FMaxValue;
        private static Int64 FScale;
        /// <summary>
        /// MinValue and MaxValue span the whole Int64 range, so MaxValue() is 922337203685477.5807
        /// and MinValue() is -922337203685477.5808.
        /// </summary>
        static Currency()
        {
            FMinValue = Int64.MinValue; FMaxValue = Int64.MaxValue; FScale = 10000;
        }
        // Constructor
        public Currency([In]Double Value) : this()
        {
            try
            {
                // Scales before rounding, so 1.23456 becomes 12345.6 and rounds to 12346. A
                // product outside Int64 makes the checked cast throw OverflowException, and so do
                // NaN and infinities.
                FValue = checked((Int64)(Math.Round(Value * FScale)));
            }
            catch (Exception E)
            {
                // CurrentException holds the caught exception only while OverflowError runs with
                // the out-of-range message, and is cleared afterwards.
                Borland.Delphi.Units.System.CurrentException = E;
                Borland.Delphi.Units.System.OverflowError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Delphi.Units.System), "Borland.Delphi.System:SCurrencyOutOfRangeError"));
                Borland.Delphi.Units.System.CurrentException = null;
            }
        }
        public Currency([In]Decimal Value)
        {
            FValue = Decimal.ToOACurrency(Value); 
        }

        // Formatting
        public override String ToString()
        {
            return ToString(GeneralFormatString(),null);
        }

        /// <summary>
        /// Returns the format that ToString() and ToString(IFormatProvider) pass on: up to four
        /// decimals with trailing zeros dropped, so 1.5000 prints as 1.5 and 3 prints as 3.
        /// </summary>
        public String GeneralFormatString()
        {
            if ((FValue == 0))
                return "0";
            else
                return "0.####";
        }

        // Parsing 
        public static Currency Parse([In]String AValue) { Currency resultValue; resultValue.FValue = Decimal.ToOACurrency(Decimal.Parse(AValue)); return resultValue; }
        /// <summary>
        /// Each Parse overload parses a Decimal with the given style and provider and then scales
        /// it into the raw form. A malformed string throws from Decimal.Parse, and an out-of-range
        /// amount throws from ToOACurrency.
        /// </summary>
        public static Currency Parse([In]String AValue, IFormatProvider AProvider) { Currency resultValue; resultValue.FValue = Decimal.ToOACurrency(Decimal.Parse(AValue, AProvider)); return resultValue; }
        public static Currency Parse([In]String AValue, NumberStyles AStyle) { Currency resultValue; resultValue.FValue = Decimal.ToOACurrency(Decimal.Parse(AValue, AStyle)); return resultValue; }
        public static Currency Parse([In]String AValue, NumberStyles AStyle, IFormatProvider AProvider) { Currency resultValue; resultValue.FValue = Decimal.ToOACurrency(Decimal.Parse(AValue, AStyle, AProvider)); return resultValue; }
        /// <summary>
        /// Catches any parse or range failure and returns false, with AResult left at zero from the
        /// default assignment.
        /// </summary>
        public static bool TryParse([In]String AValue, NumberStyles AStyle, IFormatProvider AProvider, out Currency AResult)
        {
            bool resultValue;
            AResult = default(Currency);
            try
            {
                AResult.FValue = Decimal.ToOACurrency(Decimal.Parse(AValue, AStyle, AProvider));
                resultValue = true;
            }
            catch (Exception E)
            {
                Borland.Delphi.Units.System.CurrentException = E;                
                resultValue = false;
                Borland.Delphi.Units.System.CurrentException = null;
            }
            return resultValue;
        }

        public static Currency MinValue()
        {            
            Currency resultValue;
            resultValue.FValue = FMinValue;
            return resultValue;
        }
        public static Currency MaxValue()
        {
            Currency resultValue;
            resultValue.FValue = FMaxValue;
            return resultValue;
        }
        public static Currency FromOACurrency([In]Int64 Value) { Currency resultValue; resultValue.FValue = Value; return resultValue; }
        public Int64 ToOACurrency()
        {
            return FValue;
        }
        /// <summary>
        /// Reads the first eight bytes in BitConverter's machine byte order, the inverse of
        /// ToBytes; any further bytes are ignored.
        /// </summary>
        public static Currency FromBytes([In]Byte[] AValue)
        {
            Currency resultValue;
            resultValue.FValue = BitConverter.ToInt64(AValue, 0);
            return resultValue;
        }
        public static Byte[] ToBytes([In]Currency Value) { return BitConverter.GetBytes(Value.FValue); }
        /// <summary>
        /// Tests types in order. Null gives zero, a Currency is copied, a Decimal is converted,
        /// true becomes -1 (raw -10000) and false becomes zero. Anything else is parsed from its
        /// Convert.ToString text, falling back to Convert.ToDecimal if parsing throws.
        /// </summary>
        public static Currency FromObject(Object AObject)
        {
            Currency resultValue;
            if(AObject ==null)
                resultValue.FValue = 0;
            else
            if(AObject is Currency)
                resultValue.FValue = ((Currency)AObject).FValue;
            else
            if(AObject is Decimal)
                resultValue.FValue = Decimal.ToOACurrency((Decimal)AObject);
            else
            if(AObject is System.Boolean)
                if((System.Boolean)AObject)
                    resultValue.FValue = 0 - FScale;
                else
                    resultValue.FValue = 0;
            else
                try
                {
                    resultValue = Parse(Convert.ToString(AObject));
                }
                catch (Exception E)
                {
                    Borland.Delphi.Units.System.CurrentException = E;
                    resultValue.FValue = Decimal.ToOACurrency(Convert.ToDecimal(AObject));
                    Borland.Delphi.Units.System.CurrentException = null;
                }
            return resultValue;
        }

        // Conversion
        public static Int64 op_Trunc([In]Currency Value)
        {
            // Integer division truncates toward zero, so -1.5 (raw -15000) gives -1.
            return Value.FValue / FScale;
        }
        public static Int64 op_Round([In]Currency Value)
        {
            // Math.Round on a Double rounds halves to even, so 2.5 gives 2 and 3.5 gives 4.
            return ((Int64)(Math.Round((Double)Value.FValue / (Double)FScale)));
        }

        // Arithmetic operators
        public static Currency operator - ([In]Currency Value)
        {
            Currency resultValue;
            resultValue.FValue = checked(0 - Value.FValue);
            return resultValue;
        }
        public static Currency operator + ([In]Currency Value)
        {
            Currency resultValue;
            resultValue.FValue = Value.FValue;
            return resultValue;
        }
        public static Currency operator ++ ([In]Currency Value)
        {
            Currency resultValue;
            resultValue.FValue = checked(Value.FValue + FScale);
            return resultValue;
        }
        public static Currency operator -- ([In]Currency Value)
        {
            Currency resultValue;
            resultValue.FValue = checked(Value.FValue - FScale);
            return resultValue;
        }
        public static Currency operator + ([In]Currency Left, [In]Currency Right)
        {
            Currency resultValue;
            resultValue.FValue = checked(Left.FValue + Right.FValue);
            return resultValue;
        }
        public static Currency operator - ([In]Currency Left, [In]Currency Right)
        {
            Currency resultValue;
            resultValue.FValue = checked(Left.FValue - Right.FValue);
            return resultValue;
        }
        public static Currency operator * ([In]Currency Left, [In]Currency Right)
        {
            Currency resultValue;
            // Both raw values carry the scale, so the product is divided by 10000 once. For
            // example, 2.5 times 3 is 25000 times 30000, which is 750000000, then 75000, which is
            // 7.5. The checked multiply throws when the raw product, before dividing, exceeds
            // Int64.
            resultValue.FValue = checked(Left.FValue * Right.FValue) / FScale;
            return resultValue;
        }
        public static Double operator / ([In]Currency Left, [In]Currency Right)
        {
            Double resultValue;
            // The scales cancel, so the result is a plain Double ratio. Dividing by zero gives
            // infinity or NaN, and either one becomes an OverflowException.
            resultValue = (Double)Left.FValue / (Double)Right.FValue;
            if (Double.IsInfinity(resultValue) || Double.IsNaN(resultValue))
                throw new OverflowException();
            return resultValue;
        }
        public static Double operator % ([In]Currency Left, [In]Currency Right)
        {
            Double resultValue;
            // The remainder of the raw values keeps the scale, so dividing by 10000 gives the
            // remainder as an amount. For example, 7.5 % 2 is 75000 % 20000, which is 15000,
            // giving 1.5. A zero Right throws DivideByZeroException from the Int64 remainder.
            resultValue = (Double)((Left.FValue % Right.FValue))/(Double)FScale;
            return resultValue;
        }

        public static bool operator == ([In]Currency Left, [In]Currency Right)
        {
            return Left.FValue == Right.FValue;
        }
        public static bool operator != ([In]Currency Left, [In]Currency Right)
        {
            return Left.FValue != Right.FValue;
        }
        public static bool operator < ([In]Currency Left, [In]Currency Right)
        {
            return Left.FValue < Right.FValue;
        }
        public static bool operator <= ([In]Currency Left, [In]Currency Right)
        {
            return Left.FValue <= Right.FValue;
        }
        public static bool operator > ([In]Currency Left, [In]Currency Right)
        {
            return Left.FValue > Right.FValue;
        }
        public static bool operator >= ([In]Currency Left, [In]Currency Right)
        {
            return Left.FValue >= Right.FValue;
        }
        public static implicit operator Currency([In]Int32 Value)
        {
            Currency resultValue;
            // The Int32 is widened to Int64 before multiplying, so 5 becomes 50000 without Int32
            // overflow. In the Int64 overload, inputs beyond about 922 trillion in magnitude
            // overflow and throw.
            resultValue.FValue = checked(Value * FScale);
            return resultValue;
        }
        public static implicit operator Currency([In]Int64 Value)
        {
            Currency resultValue;
            resultValue.FValue = checked(Value * FScale);
            return resultValue;
        }
        public static implicit operator Currency([In]Double Value)
        {
            Currency resultValue = default(Currency);
            Int32 OACurrencyScale = 10000;
            try
            {
                // Multiplies in Decimal before converting back to Double and rounding. A Double
                // too large for Decimal, or NaN, throws from the Decimal cast and lands in the
                // catch below.
                resultValue.FValue = checked((Int64)(Math.Round((Double)((Decimal)Value * (Decimal)((Int16)OACurrencyScale)))));
            }
            catch (Exception E)
            {
                Borland.Delphi.Units.System.CurrentException = E;
                Borland.Delphi.Units.System.OverflowError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Delphi.Units.System), "Borland.Delphi.System:SCurrencyOutOfRangeError"));
                Borland.Delphi.Units.System.CurrentException = null;
            }
            return resultValue;
        }
        [return: Extended]
        public static implicit operator Double([In]Currency Value)
        {
            Double resultValue;
            // Dividing by the scale returns the amount, so raw 123400 gives 12.34. Raw values
            // beyond 2^53 lose precision in the Double.
            resultValue = (Double)Value.FValue/(Double)FScale;
            return resultValue;
        }
        public static implicit operator Currency([In]Decimal Value)
        {
            Currency resultValue;
            resultValue.FValue = Decimal.ToOACurrency(Value);
            return resultValue;
        }
        public static implicit operator Decimal([In]Currency Value) { return Decimal.FromOACurrency(Value.FValue); }
        // Conversion
        public String ToString(String AFormat, IFormatProvider AProvider)
        {
            // Formats through Decimal, so the four implied decimals are exact before AFormat
            // applies.
            return Decimal.FromOACurrency(FValue).ToString(AFormat, AProvider);
        }
        // Comparable
        public Int32 CompareTo(Object AValue)
        {
            Currency LValue;
            // Other arguments go through Convert.ToDecimal, so numbers and numeric strings compare
            // by value and null compares as zero. The result is from this instance's side: it is 1
            // when this is larger.
            if(AValue is Currency)
                LValue = (Currency) AValue;
            else
                LValue = Currency.FromOACurrency(Decimal.ToOACurrency(Convert.ToDecimal(AValue)));
            if(LValue > this)
                return -1;
            else
            if(LValue < this)
                return 1;
            else
                return 0;
        }
        // Conversion
        public TypeCode GetTypeCode()
        {
            return TypeCode.Object;
        }
        public Int16 ToInt16(IFormatProvider AProvider)
        {
            Int64 LValue;
            LValue = FValue / FScale;
            // Adding 32768 shifts the valid range -32768..32767 onto 0..65535. Anything below the
            // range wraps to a huge unsigned number, so one comparison rejects both ends; for
            // example, -32769 becomes 2^64-1.
            if(unchecked((UInt64)((LValue + 32768))) >= 65536)
                throw (Exception)Borland.Delphi.Units.System.CreateRangeError();
            return (Int16) LValue;
        }
        public Int32 ToInt32(IFormatProvider AProvider)
        {
            Int64 LValue;
            LValue = FValue / FScale;
            // Same shift-and-compare check as ToInt16, applied to the Int32 range.
            if(unchecked((UInt64)((LValue + 2147483648))) >= 4294967296)
                throw (Exception)Borland.Delphi.Units.System.CreateRangeError();
            return (Int32) LValue;
        }
        public Single ToSingle(IFormatProvider AProvider)
        {
            Single resultValue;
            resultValue = (Single)((Double)FValue/(Double)FScale);
            return resultValue;
        }
        public Double ToDouble(IFormatProvider AProvider)
        {
            Double resultValue;
            resultValue = (Double)FValue/(Double)FScale;
            return resultValue;
        }
        public DateTime ToDateTime(IFormatProvider AProvider)
        {
            // Reads the amount as an OLE Automation date: whole days plus a fractional time of
            // day.
            return DateTime.FromOADate(ToDouble(AProvider));
        }
        public bool ToBoolean(IFormatProvider AProvider)
        {
            // Any nonzero amount, even 0.0001, is true.
            return FValue != 0;
        }
        public Decimal ToDecimal(IFormatProvider AProvider)
        {
            return Decimal.FromOACurrency(FValue);
        }
        public SByte ToSByte(IFormatProvider AProvider)
        {
            Int64 LValue;
            LValue = FValue / FScale;
            // Same shift-and-compare check, applied to the range -128..127.
            if(unchecked((UInt64)((LValue + 128))) >= 256)
                throw (Exception)Borland.Delphi.Units.System.CreateRangeError();
            return (SByte)(LValue);
        }
        public Byte ToByte(IFormatProvider AProvider)
        {
            Int64 LValue;
            LValue = FValue / FScale;
            // Casting a negative value to UInt64 makes it huge, so this single test rejects both
            // negatives and values above 255; ToUInt16 and ToUInt32 use the same check.
            if(unchecked((UInt64)(LValue)) >= 256)
                throw (Exception)Borland.Delphi.Units.System.CreateRangeError();
            return (Byte)(LValue);
        }
        public UInt16 ToUInt16(IFormatProvider AProvider)
        {
            Int64 LValue; 
            LValue = FValue / FScale;
            if(unchecked((UInt64)(LValue)) >= 65536)
                throw (Exception)Borland.Delphi.Units.System.CreateRangeError();
            return (UInt16)(LValue);
        }
        public UInt32 ToUInt32(IFormatProvider AProvider)
        {
            Int64 LValue;
            LValue = FValue / FScale;
            if(unchecked((UInt64)(LValue)) >= 4294967296)
                throw (Exception)Borland.Delphi.Units.System.CreateRangeError();
            return (UInt32)(LValue);
        }
        public Int64 ToInt64(IFormatProvider AProvider)
        {
            // Dividing by 10000 always shrinks the raw value, so this cannot overflow; it
            // truncates toward zero.
            return FValue/FScale;
        }
        public UInt64	ToUInt64(IFormatProvider AProvider)
        {
            Int64 LValue;
            LValue = FValue / FScale;
            if(LValue < 0)
                throw (Exception)Borland.Delphi.Units.System.CreateRangeError();
            return (UInt64)(LValue);
        }
        public String ToString(IFormatProvider AProvider)
        {
            return ToString(GeneralFormatString(),AProvider);
        }
        public Char ToChar(IFormatProvider AProvider)
        {
            // Takes the first character of the general-format text, such as '1' for 12.5 or '-'
            // for a negative amount.
            return ToString(AProvider)[1-1];
        }
        public Object ToType(Type AType, IFormatProvider AProvider)
        {
            if(Object.Equals(AType,typeof(Currency)))
                return this;
            else
            {
                // A null AType yields TypeCode.Empty and therefore null. Other targets receive the
                // amount as a Double, so Convert.ChangeType applies its own rounding and range
                // rules.
                TypeCode ATypeCode = Type.GetTypeCode(AType);
                if(ATypeCode == TypeCode.Empty)
                    return null;
                else
                    return Convert.ChangeType(((Double) FValue/FScale),AType, AProvider);
            }
        }
    }
}
