/*
 * Converts a variant value, held as a plain object, into one of a fixed set of .NET and
 * Delphi-style target types, and raises the variant error exceptions. Each numeric, boolean,
 * string and date conversion starts from a zero or empty result, reads the source type code once
 * with VarType, and switches on it to pick an exact unboxing plus a per-type rule. Any exception
 * in that switch is passed to UnhandledConversionException with the source code and the target
 * code. How VT_NULL and booleans behave depends on shared static settings that the static
 * constructor initialises. The narrow integer conversions reuse the wider ToInt32 and ToUInt32 and
 * then range-check the result.
 */
using System;
using System.Runtime.InteropServices;
using Borland.Vcl.Units;
using Borland.Delphi;
using Borland.Delphi.Units;
using static Borland.Delphi.Helpers.VariantHelper;
using Variant = System.Object;
using static Borland.Vcl.Units.Variants;
using static Borland.Vcl.Units.SysConst;
namespace Borland.Vcl
{
    public partial class VariantHelper
    {
        /// <summary>
        /// Each case unboxes with As&lt;T&gt; for the exact type the code names and formats it.
        /// VT_EMPTY and a non-strict VT_NULL both leave the initial empty string. Single and Double
        /// use general format with 15 digits of precision. A failing formatter goes to the handler
        /// below with VT_UNICODE as the target.
        /// </summary>
        public static string ToString([In, Variant] object AObject)
        {
            var Result = "";
            try
            {
                switch (VarType(AObject))
                {
                    case VT_EMPTY:
                        break;
                    case VT_NULL:
                        // NullStrictConvert is true after the static constructor runs, so by
                        // default a null source raises a cast error aimed at VT_UNICODE. When a
                        // caller turns it off, null converts to the empty string.
                        if (NullStrictConvert) VarTypeNullCastError(VT_UNICODE);
                        break;
                    case VT_I2:
                        Result = Convert.ToString(AObject.As<Int16>());
                        break;
                    case VT_I4:
                        Result = Convert.ToString(AObject.As<Int32>());
                        break;
                    case VT_R4:
                        Result = Borland.Vcl.Units.SysUtils.FloatToStrF(AObject.As<Single>(), TFloatFormat.ffGeneral, 15, 0);
                        break;
                    case VT_R8:
                        Result = Borland.Vcl.Units.SysUtils.FloatToStrF(AObject.As<Double>(), TFloatFormat.ffGeneral, 15, 0);
                        break;
                    case VT_CURRENCY:
                        Result = Borland.Vcl.Units.SysUtils.CurrToStrF(AObject.As<Currency>(), TFloatFormat.ffGeneral, 0);
                        break;
                    case VT_DATE:
                        Result = Borland.Vcl.Units.SysUtils.DateTimeToStr(AObject.As<TDateTime>());
                        break;
                    case VT_UNICODE:
                        Result = AObject.As<System.String>();
                        break;
                    case VT_BOOLEAN:
                        // BoolToStr is called with its second argument set to true. The case rule
                        // below is then applied to that text, and it changes only the letter case.
                        Result = Borland.Vcl.Units.SysUtils.BoolToStr(AObject.As<Boolean>(), true);
                        switch (BooleanToStringRule)
                        {
                            case TBooleanToStringRule.bsrLower:
                                // The IsNullOrEmpty guard keeps ToLower from being called on a
                                // null. ToLower and ToUpper without arguments follow the current
                                // culture's casing rules.
                                Result = string.IsNullOrEmpty(Result) ? "" : Result.ToLower();
                                break;
                            case TBooleanToStringRule.bsrUpper:
                                Result = string.IsNullOrEmpty(Result) ? "" : Result.ToUpper();
                                break;
                        }
                        break;
                    // A nested variant is not unwrapped through VarType again. Convert.ToString
                    // formats the boxed value directly, just as the default case does.
                    case VT_VARIANT:
                        Result = Convert.ToString(AObject);
                        break;
                    case VT_DECIMAL:
                        Result = AObject.As<Decimal>().ToString();
                        break;
                    case VT_I1:
                        Result = Convert.ToString(AObject.As<SByte>());
                        break;
                    case VT_UI1:
                        Result = Convert.ToString(AObject.As<Byte>());
                        break;
                    case VT_UI2:
                        Result = Convert.ToString(AObject.As<UInt16>());
                        break;
                    case VT_UI4:
                        Result = Convert.ToString(AObject.As<UInt32>());
                        break;
                    case VT_I8:
                        Result = Convert.ToString(AObject.As<Int64>());
                        break;
                    case VT_UI8:
                        Result = Convert.ToString(AObject.As<UInt64>());
                        break;
                    case VT_UNICODECHAR:
                        Result = AObject.As<Char>().ToString();
                        break;

                    // VT_DATE_TIME holds a System.DateTime, unlike VT_DATE which holds a
                    // TDateTime. It is formatted through the DateTimeToStr overload that takes a
                    // System.DateTime.
                    case VT_DATE_TIME:
                        Result = Borland.Vcl.Units.SysUtils.DateTimeToStr(AObject.As<System.DateTime>());
                        break;

                    default:
                        Result = Convert.ToString(AObject);
                        break;
                }
            }
            catch (Exception E)
            {
                // If the handler returns instead of throwing, Result still holds its value at the
                // failure point. Every case assigns in a single statement, so that value is the
                // empty string.
                UnhandledConversionException(E, VarType(AObject), VT_UNICODE);
            }
            return Result;
        }

        /// <summary>
        /// Numbers, dates and currency are true when non-zero. Text and single characters are
        /// parsed by StrToBoolean. Empty is false.
        /// </summary>
        public static bool ToBoolean([In, Variant] object AObject)
        {
            // The false start value is returned for VT_EMPTY, for a non-strict VT_NULL, and
            // whenever the handler below returns without throwing.
            var Result = false;
            try
            {
                switch (VarType(AObject))
                {
                    case VT_EMPTY:
                        Result = false;
                        break;
                    case VT_NULL:
                        if (NullStrictConvert) VarTypeNullCastError(VT_BOOLEAN);
                        break;
                    case VT_I2:
                        Result = AObject.As<Int16>() != 0;
                        break;
                    case VT_I4:
                        Result = AObject.As<Int32>() != 0;
                        break;
                    case VT_R4:
                        // Floating sources are compared with != 0. NaN is not equal to zero, so
                        // NaN gives true, while -0.0 equals zero and gives false.
                        Result = AObject.As<Single>() != 0;
                        break;
                    case VT_R8:
                        Result = AObject.As<Double>() != 0;
                        break;
                    case VT_CURRENCY:
                        Result = AObject.As<Currency>() != 0;
                        break;
                    case VT_DATE:
                        Result = AObject.As<TDateTime>() != 0;
                        break;
                    case VT_UNICODE:
                        Result = StrToBoolean(AObject.As<System.String>());
                        break;
                    case VT_BOOLEAN:
                        Result = AObject.As<System.Boolean>();
                        break;
                    case VT_VARIANT:
                        Result = Convert.ToBoolean(AObject);
                        break;
                    case VT_DECIMAL:
                        Result = AObject.As<decimal>() != 0;
                        break;
                    case VT_I1:
                        Result = AObject.As<SByte>() != 0;
                        break;
                    case VT_UI1:
                        Result = AObject.As<Byte>() != 0;
                        break;
                    case VT_UI2:
                        Result = AObject.As<UInt16>() != 0;
                        break;
                    case VT_UI4:
                        Result = AObject.As<UInt32>() != 0;
                        break;
                    case VT_I8:
                        Result = AObject.As<Int64>() != 0;
                        break;
                    case VT_UI8:
                        Result = AObject.As<UInt64>() != 0;
                        break;
                    case VT_UNICODECHAR:
                        // A single character is wrapped in a one-character string, so it follows
                        // exactly the same StrToBoolean rules as text.
                        Result = StrToBoolean(AObject.As<System.Char>().ToString());
                        break;

                    case VT_DATE_TIME:
                        // The System.DateTime is reduced to its OLE automation number first.
                        // default(DateTime) returns 0 from ToOADate and so gives false.
                        Result = AObject.As<System.DateTime>().ToOADate() != 0;
                        break;
                    default:
                        Result = Convert.ToBoolean(AObject);
                        break;
                }
            }
            catch (Exception E)
            {
                UnhandledConversionException(E, VarType(AObject), VT_BOOLEAN);
            }
            return Result;
        }

        /// <summary>
        /// Integer sources widen implicitly and exactly. Floating, date and text sources go through
        /// constructors or parsers that can throw, and those exceptions go to the handler with
        /// VT_DECIMAL as the target.
        /// </summary>
        public static decimal ToDecimal([In, Variant] object AObject)
        {
            var Result = (decimal)0;
            try
            {
                switch (VarType(AObject))
                {
                    case VT_EMPTY:
                        Result = 0;
                        break;
                    case VT_NULL:
                        if (NullStrictConvert) VarTypeNullCastError(VT_DECIMAL);
                        break;
                    case VT_I2:
                        Result = AObject.As<Int16>();
                        break;
                    case VT_I4:
                        Result = AObject.As<Int32>();
                        break;
                    case VT_R4:
                        // new Decimal(float) throws OverflowException for NaN, for infinity, or
                        // for a magnitude beyond the range of decimal. The catch below receives
                        // it.
                        Result = new Decimal(AObject.As<Single>());
                        break;
                    case VT_R8:
                        Result = new Decimal(AObject.As<Double>());
                        break;
                    case VT_CURRENCY:
                        Result = AObject.As<Currency>();
                        break;
                    case VT_DATE:
                        // The TDateTime is cast to double before the decimal constructor, so the
                        // date keeps only its double form and precision.
                        Result = new Decimal((double)AObject.As<TDateTime>());
                        break;
                    case VT_UNICODE:
                        Result = StrToDecimal(AObject.As<System.String>());
                        break;
                    case VT_BOOLEAN:
                        // The number that true becomes is decided by BooleanAsInteger, not here.
                        // False and true therefore need not map to 0 and 1.
                        Result = BooleanAsInteger(AObject.As<Boolean>());
                        break;
                    case VT_VARIANT:
                        Result = Convert.ToDecimal(AObject);
                        break;
                    case VT_DECIMAL:
                        Result = AObject.As<Decimal>();
                        break;
                    case VT_I1:
                        Result = AObject.As<SByte>();
                        break;
                    case VT_UI1:
                        Result = AObject.As<Byte>();
                        break;
                    case VT_UI2:
                        Result = AObject.As<UInt16>();
                        break;
                    case VT_UI4:
                        Result = AObject.As<UInt32>();
                        break;
                    case VT_I8:
                        Result = AObject.As<Int64>();
                        break;
                    case VT_UI8:
                        Result = AObject.As<UInt64>();
                        break;
                    case VT_UNICODECHAR:
                        // A character is parsed as one-character text, so '7' gives 7 and a
                        // non-digit character fails in StrToDecimal.
                        Result = StrToDecimal(AObject.As<System.Char>().ToString());
                        break;
                    case VT_DATE_TIME:
                        Result = (decimal)AObject.As<System.DateTime>().ToOADate();
                        break;
                    default:
                        Result = Convert.ToDecimal(AObject);
                        break;
                }
            }
            catch (Exception E)
            {
                UnhandledConversionException(E, VarType(AObject), VT_DECIMAL);
            }
            return Result;
        }

        /// <summary>
        /// Reuses ToInt32 and then checks the range -128 to 127. For example, 200 passes ToInt32
        /// but fails the check. The OverflowException thrown here is reported with VT_I1 as the
        /// target.
        /// </summary>
        public static SByte ToSByte([In, Variant] object AObject)
        {
            SByte Result = default;
            try
            {
                // Failures inside ToInt32 are first handled by that method's own logic. Anything
                // that escapes it is caught again below.
                var intValue = ToInt32(AObject);
                if (intValue < SByte.MinValue || intValue > SByte.MaxValue) throw new OverflowException();
                Result = (SByte)intValue;
            }
            catch (Exception E)
            {
                UnhandledConversionException(E, VarType(AObject), VT_I1);
                // The reset makes a handler that returns instead of throwing produce 0. Without
                // it, the value would depend on where the failure happened.
                Result = 0;
            }
            return Result;
        }

        /// <summary>
        /// Reuses ToUInt32, so negative sources already fail there with VT_UI4 as the target.
        /// Anything ToUInt32's handler lets escape is caught again here. For example, 256 passes
        /// ToUInt32, exceeds 255 and is reported with VT_UI1.
        /// </summary>
        public static Byte ToByte([In, Variant] object AObject)
        {
            Byte Result = default;
            try
            {
                var uintValue = ToUInt32(AObject);
                if (uintValue > Byte.MaxValue) throw new OverflowException();
                Result = (Byte)uintValue;
            }
            catch (Exception E)
            {
                UnhandledConversionException(E, VarType(AObject), VT_UI1);
                Result = 0;
            }
            return Result;
        }

        /// <summary>
        /// Follows the same pattern as ToByte, with a limit of 65535. For example, 70000 passes
        /// ToUInt32 but throws here and is reported with VT_UI2.
        /// </summary>
        public static UInt16 ToUInt16([In, Variant] object AObject)
        {
            UInt16 Result = default;
            try
            {
                var uintValue = ToUInt32(AObject);
                if (uintValue > UInt16.MaxValue) throw new OverflowException();
                Result = (UInt16)uintValue;
            }
            catch (Exception E)
            {
                UnhandledConversionException(E, VarType(AObject), VT_UI2);
                Result = 0;
            }
            return Result;
        }

        /// <summary>
        /// Every signed or floating case rejects negatives and values above 4294967295 before
        /// casting. Unchecked casts in C# would silently wrap those values instead of failing.
        /// </summary>
        public static UInt32 ToUInt32([In, Variant] object AObject)
        {
            var Result = (UInt32)0;
            try
            {
                switch (VarType(AObject))
                {
                    case VT_EMPTY:
                        Result = 0;
                        break;
                    case VT_NULL:
                        if (NullStrictConvert) VarTypeNullCastError(VT_UI4);
                        break;
                    case VT_I2:
                        var shortValue = AObject.As<Int16>();
                        // The check must come before the cast. Unchecked, (UInt32)(short)-1 wraps
                        // to 4294967295 instead of failing.
                        if (shortValue < 0) throw new OverflowException();
                        Result = (UInt32)shortValue;
                        break;
                    case VT_I4:
                        var intValue = AObject.As<Int32>();
                        if (intValue < 0) throw new OverflowException();
                        Result = (UInt32)intValue;
                        break;
                    case VT_R4:
                        // Math.Round with no mode rounds halves to even, so 2.5 gives 2 and 3.5
                        // gives 4. The checked cast throws OverflowException for NaN or for values
                        // outside the long range. The long is then range-checked, so 4294967295.6
                        // rounds to 4294967296 and is rejected.
                        var floatValue = checked((long)Math.Round(AObject.As<Single>()));
                        if (floatValue < 0 || floatValue > UInt32.MaxValue) throw new OverflowException();
                        Result = (UInt32)floatValue;
                        break;
                    case VT_R8:
                        var doubleValue = checked((long)Math.Round(AObject.As<Double>()));
                        if (doubleValue < 0 || doubleValue > UInt32.MaxValue) throw new OverflowException();
                        Result = (UInt32)doubleValue;
                        break;
                    case VT_CURRENCY:
                        // Rounding is done by Currency's own op_Round. Only its result is
                        // range-checked here.
                        var currencyValue = Currency.op_Round(AObject.As<Currency>());
                        if (currencyValue < 0 || currencyValue > UInt32.MaxValue) throw new OverflowException();
                        Result = (UInt32)currencyValue;
                        break;
                    case VT_DATE:
                        // TDateTime's op_Round result is widened to long so that the same 0 to
                        // 4294967295 check applies.
                        var dateValue = (long)TDateTime.op_Round(AObject.As<TDateTime>());
                        if (dateValue < 0 || dateValue > UInt32.MaxValue) throw new OverflowException();
                        Result = (UInt32)dateValue;
                        break;
                    case VT_UNICODE:
                        Result = StrToCardinal(AObject.As<String>());
                        break;
                    case VT_BOOLEAN:
                        // Math.Abs turns a negative ordinal into a positive one, so -1 becomes 1.
                        var boolValue = Math.Abs(BooleanAsInteger(AObject.As<Boolean>()));
                        if (boolValue < 0) throw new OverflowException();
                        Result = (UInt32)boolValue;
                        break;
                    case VT_VARIANT:
                        Result = Convert.ToUInt32(AObject);
                        break;
                    case VT_DECIMAL:
                        // Decimal.ToUInt32 truncates toward zero instead of rounding, unlike the
                        // floating cases. 1.9m gives 1 and -0.5m gives 0. It throws
                        // OverflowException outside the UInt32 range.
                        Result = Decimal.ToUInt32(AObject.As<Decimal>());
                        break;
                    case VT_I1:
                        sbyte shortSValue = AObject.As<SByte>();
                        if (shortSValue < 0) throw new OverflowException();
                        Result = (UInt32)shortSValue;
                        break;
                    case VT_UI1:
                        Result = AObject.As<Byte>();
                        break;
                    case VT_UI2:
                        Result = AObject.As<UInt16>();
                        break;
                    case VT_UI4:
                        Result = AObject.As<UInt32>();
                        break;
                    case VT_I8:
                        long longValue = AObject.As<Int64>();
                        // Negatives are rejected first, so the (ulong) cast only sees non-negative
                        // values. For those values the cast is exact.
                        if (longValue < 0 || (ulong)longValue > UInt32.MaxValue) throw new OverflowException();
                        Result = (UInt32)longValue;
                        break;
                    case VT_UI8:
                        // Convert.ToUInt32(ulong) throws OverflowException for anything above
                        // 4294967295.
                        Result = Convert.ToUInt32(AObject.As<UInt64>());
                        break;
                    case VT_UNICODECHAR:
                        Result = StrToCardinal(AObject.As<Char>().ToString());
                        break;
                    case VT_DATE_TIME:
                        // The DateTime becomes its OLE automation number and is rounded half to
                        // even. A value of 2.5 gives 2.
                        var dotValue = checked((long)Math.Round(AObject.As<System.DateTime>().ToOADate()));
                        if (dotValue < 0 || dotValue > UInt32.MaxValue) throw new OverflowException();
                        Result = (UInt32)dotValue;
                        break;
                    default:
                        Result = Convert.ToUInt32(AObject);
                        break;
                }
            }
            catch (Exception E)
            {
                UnhandledConversionException(E, VarType(AObject), VT_UI4);
            }
            return Result;
        }

        /// <summary>
        /// Integer sources widen exactly. Floating and DateTime sources round half to even under a
        /// checked cast. Decimal truncates. Overflow from any of these reaches the handler with
        /// VT_I8 as the target.
        /// </summary>
        public static Int64 ToInt64([In, Variant] object AObject)
        {
            var Result = (long)0;
            try
            {
                switch (VarType(AObject))
                {
                    case VT_EMPTY:
                        Result = 0;
                        break;
                    case VT_NULL:
                        if (NullStrictConvert) VarTypeNullCastError(VT_I8);
                        break;
                    case VT_I2:
                        Result = AObject.As<Int16>();
                        break;
                    case VT_I4:
                        Result = AObject.As<Int32>();
                        break;
                    case VT_R4:
                        // The checked conversion throws OverflowException for NaN, for infinity,
                        // or for a rounded value outside the long range.
                        Result = checked((long)Math.Round(AObject.As<Single>()));
                        break;
                    case VT_R8:
                        Result = checked((long)Math.Round(AObject.As<Double>()));
                        break;
                    case VT_CURRENCY:
                        Result = Currency.op_Round(AObject.As<Currency>());
                        break;
                    case VT_DATE:
                        Result = TDateTime.op_Round(AObject.As<TDateTime>());
                        break;
                    case VT_UNICODE:
                        Result = StrToInt64(AObject.As<String>());
                        break;
                    case VT_BOOLEAN:
                        Result = BooleanAsInteger(AObject.As<Boolean>());
                        break;
                    case VT_VARIANT:
                        Result = Convert.ToInt64(AObject);
                        break;
                    case VT_DECIMAL:
                        // Decimal.ToInt64 truncates, so -2.7m gives -2. The same value as a Double
                        // goes through Math.Round and gives -3.
                        Result = Decimal.ToInt64(AObject.As<Decimal>());
                        break;
                    case VT_I1:
                        Result = AObject.As<SByte>();
                        break;
                    case VT_UI1:
                        Result = AObject.As<Byte>();
                        break;
                    case VT_UI2:
                        Result = AObject.As<UInt16>();
                        break;
                    case VT_UI4:
                        Result = AObject.As<UInt32>();
                        break;
                    case VT_I8:
                        Result = AObject.As<Int64>();
                        break;
                    case VT_UI8:
                        // Convert.ToInt64(ulong) throws OverflowException at 2^63 and above,
                        // because those values exceed long.MaxValue.
                        Result = Convert.ToInt64(AObject.As<UInt64>());
                        break;
                    case VT_UNICODECHAR:
                        Result = StrToInt64(AObject.As<Char>().ToString());
                        break;
                    case VT_DATE_TIME:
                        Result = checked((long)Math.Round(AObject.As<System.DateTime>().ToOADate()));
                        break;
                    default:
                        Result = Convert.ToInt64(AObject);
                        break;
                }
            }
            catch (Exception E)
            {
                UnhandledConversionException(E, VarType(AObject), VT_I8);
            }
            return Result;
        }

        /// <summary>
        /// Signed integer sources go through Convert.ToUInt64, which throws OverflowException for
        /// any negative value. Floating, currency, date and DateTime sources are rounded by
        /// RoundToUInt64.
        /// </summary>
        public static UInt64 ToUInt64([In, Variant] object AObject)
        {
            var Result = (ulong)0;
            try
            {
                switch (VarType(AObject))
                {
                    case VT_EMPTY:
                        Result = 0;
                        break;
                    case VT_NULL:
                        if (NullStrictConvert) VarTypeNullCastError(VT_UI8);
                        break;
                    case VT_I2:
                        // For example, a short -1 makes Convert.ToUInt64 throw. That exception is
                        // reported with VT_UI8 as the target.
                        Result = Convert.ToUInt64(AObject.As<Int16>());
                        break;
                    case VT_I4:
                        Result = Convert.ToUInt64(AObject.As<Int32>());
                        break;
                    case VT_R4:
                        Result = RoundToUInt64(AObject.As<Single>());
                        break;
                    case VT_R8:
                        Result = RoundToUInt64(AObject.As<Double>());
                        break;
                    case VT_CURRENCY:
                        // Currency and TDateTime are cast to double before rounding, so they pass
                        // through double precision.
                        Result = RoundToUInt64((double)AObject.As<Currency>());
                        break;
                    case VT_DATE:
                        Result = RoundToUInt64((double)AObject.As<TDateTime>());
                        break;
                    case VT_UNICODE:
                        Result = StrToUInt64(AObject.As<String>());
                        break;
                    case VT_BOOLEAN:
                        long boolValue = Math.Abs(BooleanAsInteger(AObject.As<Boolean>()));
                        if (boolValue < 0) throw new OverflowException();
                        Result = (UInt64)boolValue;
                        break;
                    case VT_VARIANT:
                        Result = Convert.ToUInt64(AObject);
                        break;
                    case VT_DECIMAL:
                        // Decimal.ToUInt64 truncates toward zero. It throws OverflowException for
                        // values of -1 or below, and for values above UInt64.MaxValue.
                        Result = Decimal.ToUInt64(AObject.As<Decimal>());
                        break;
                    case VT_I1:
                        Result = Convert.ToUInt64(AObject.As<SByte>());
                        break;
                    case VT_UI1:
                        Result = AObject.As<Byte>();
                        break;
                    case VT_UI2:
                        Result = AObject.As<UInt16>();
                        break;
                    case VT_UI4:
                        Result = AObject.As<UInt32>();
                        break;
                    case VT_I8:
                        // Convert.ToUInt64(long) throws OverflowException for negative values,
                        // which matches the rule for the smaller signed types.
                        Result = Convert.ToUInt64(AObject.As<Int64>());
                        break;
                    case VT_UI8:
                        Result = AObject.As<UInt64>();
                        break;
                    case VT_UNICODECHAR:
                        Result = StrToUInt64(AObject.As<Char>().ToString());
                        break;
                    case VT_DATE_TIME:
                        Result = RoundToUInt64(AObject.As<System.DateTime>().ToOADate());
                        break;
                    default:
                        Result = Convert.ToUInt64(AObject);
                        break;
                }
            }
            catch (Exception E)
            {
                UnhandledConversionException(E, VarType(AObject), VT_UI8);
            }
            return Result;
        }

        /// <summary>
        /// A boxed char is returned as it is. Any other source is turned into text by ToString, and
        /// the first character of that text is taken.
        /// </summary>
        public static System.Char ToChar([In, Variant] object AObject)
        {
            // The fallback takes the first character of the text, not a character code. An Int32
            // of 65 gives "65" and then '6'. An empty source gives "", and indexing it throws
            // IndexOutOfRangeException. There is no try block here, so that exception is not
            // passed to UnhandledConversionException.
            return ((AObject as System.Char?) == null) ? ToString(AObject)[0] : (System.Char)AObject;
        }

        /// <summary>
        /// Starts from a zero Currency and assigns each unboxed value. The conversion into Currency
        /// is done by Currency's own operators. VT_VARIANT and the default case both go through
        /// Convert.ToDecimal.
        /// </summary>
        public static Currency ToCurrency([In, Variant] object AObject)
        {
            // Scratch value used only by the VT_UI8 case.
            double floatSValue = default;

            var Result = (Currency)0;
            try
            {
                switch (VarType(AObject))
                {
                    case VT_EMPTY:
                        break;
                    case VT_NULL:
                        if (NullStrictConvert) VarTypeNullCastError(VT_CURRENCY);
                        break;
                    case VT_I2:
                        Result = AObject.As<Int16>();
                        break;
                    case VT_I4:
                        Result = AObject.As<Int32>();
                        break;
                    case VT_R4:
                        // A Single is first turned into a Decimal. That constructor throws
                        // OverflowException for NaN or infinity, and the handler below receives
                        // it.
                        Result = new Decimal(AObject.As<Single>());
                        break;
                    case VT_R8:
                        Result = AObject.As<Double>();
                        break;
                    case VT_CURRENCY:
                        Result = AObject.As<Currency>();
                        break;
                    case VT_DATE:
                        Result = (double)AObject.As<TDateTime>();
                        break;
                    case VT_UNICODE:
                        Result = StrToCurrency(AObject.As<System.String>());
                        break;
                    case VT_BOOLEAN:
                        Result = BooleanAsInteger(AObject.As<Boolean>());
                        break;
                    case VT_VARIANT:
                        Result = Convert.ToDecimal(AObject);
                        break;

                    case VT_DECIMAL:
                        Result = AObject.As<Decimal>();
                        break;
                    case VT_I1:
                        Result = AObject.As<SByte>();
                        break;
                    case VT_UI1:
                        Result = AObject.As<Byte>();
                        break;
                    case VT_UI2:
                        Result = AObject.As<UInt16>();
                        break;
                    case VT_UI4:
                        Result = AObject.As<UInt32>();
                        break;
                    case VT_I8:
                        Result = AObject.As<Int64>();
                        break;
                    case VT_UI8:
                        // A UInt64 passes through double, so values above 2^53 lose precision. For
                        // example, 9007199254740993 becomes 9007199254740992.
                        floatSValue = (double)AObject.As<UInt64>();
                        if (double.IsInfinity(floatSValue)) throw new OverflowException();
                        Result = floatSValue;
                        break;
                    case VT_UNICODECHAR:
                        Result = StrToCurrency(AObject.As<System.Char>().ToString());
                        break;
                    case VT_DATE_TIME:
                        Result = (Currency)AObject.As<System.DateTime>().ToOADate();
                        break;
                    default:
                        Result = Convert.ToDecimal(AObject);
                        break;
                }
            }
            catch (Exception E)
            {
                UnhandledConversionException(E, VarType(AObject), VT_CURRENCY);
            }
            return Result;
        }

        /// <summary>
        /// Numeric sources are assigned to TDateTime as plain numbers. Text and characters are
        /// parsed as numbers by StrToVariantFloat and then cast. Only the default case uses
        /// Convert.ToDateTime.
        /// </summary>
        public static TDateTime ToTDateTime([In, Variant] object AObject)
        {
            double floatSValue = default;

            var Result = (TDateTime)0;
            try
            {
                switch (VarType(AObject))
                {
                    case VT_EMPTY:
                        break;
                    case VT_NULL:
                        if (NullStrictConvert) VarTypeNullCastError(VT_R8);
                        break;
                    case VT_I2:
                        Result = AObject.As<Int16>();
                        break;
                    case VT_I4:
                        Result = AObject.As<Int32>();
                        break;
                    case VT_R4:
                        Result = (double)AObject.As<Single>();
                        break;
                    case VT_R8:
                        Result = AObject.As<Double>();
                        break;
                    case VT_CURRENCY:
                        Result = (double)AObject.As<Currency>();
                        break;
                    case VT_DATE:
                        Result = AObject.As<TDateTime>();
                        break;
                    case VT_UNICODE:
                        // Text is read with StrToVariantFloat and the resulting number is cast to
                        // TDateTime. It is not passed to Convert.ToDateTime.
                        Result = (TDateTime)StrToVariantFloat(AObject.As<String>());
                        break;
                    case VT_BOOLEAN:
                        Result = BooleanAsInteger(AObject.As<Boolean>());
                        break;
                    case VT_VARIANT:
                        Result = Convert.ToDouble(AObject);
                        break;

                    case VT_DECIMAL:
                        Result = Decimal.ToDouble(AObject.As<Decimal>());
                        break;
                    case VT_I1:
                        Result = AObject.As<SByte>();
                        break;
                    case VT_UI1:
                        Result = AObject.As<Byte>();
                        break;
                    case VT_UI2:
                        Result = AObject.As<UInt16>();
                        break;
                    case VT_UI4:
                        Result = AObject.As<UInt32>();
                        break;
                    case VT_I8:
                        Result = AObject.As<Int64>();
                        break;
                    case VT_UI8:
                        // Same path as the UInt64 case in ToCurrency. Values above 2^53 are
                        // rounded by the double conversion.
                        floatSValue = (double)AObject.As<UInt64>();
                        if (double.IsInfinity(floatSValue)) throw new OverflowException();
                        Result = floatSValue;
                        break;
                    case VT_UNICODECHAR:
                        Result = (TDateTime)StrToVariantFloat(AObject.As<System.Char>().ToString());
                        break;
                    case VT_DATE_TIME:
                        // A System.DateTime is assigned directly. How it becomes a TDateTime is
                        // left to TDateTime's conversion.
                        Result = AObject.As<System.DateTime>();
                        break;
                    default:
                        Result = Convert.ToDateTime(AObject);
                        break;
                }
            }
            catch (Exception E)
            {
                UnhandledConversionException(E, VarType(AObject), VT_DATE);
            }
            return Result;
        }

        /// <summary>
        /// Only a variant whose type code is exactly VT_UI1 combined with VT_ARRAY is accepted.
        /// There is no try block, so an exception from VarTypeCastError reaches the caller
        /// directly.
        /// </summary>
        public static Byte[] ToBytes([In, Variant] object AObject)
        {
            Byte[] Result = default;
            // The check needs both flags together. An array of another element type, or a single
            // byte, takes the error branch.
            if (VarType(AObject) == (VT_UI1 | VT_ARRAY))
                Result = AObject as Byte[];
            else
                VarTypeCastError(VarType(AObject), VT_UI1 | VT_ARRAY);
            // Result is null if the error branch returns instead of throwing. It is also null when
            // the object passes the type check but is not actually a Byte[], because the as cast
            // yields null.
            return Result;
        }

        /// <summary>
        /// Sets the shared static defaults once per type initialisation. Because these are static
        /// settings, a caller that changes them later affects every conversion in this class.
        /// </summary>
        static VariantHelper()
        {
            // NullStrictOperations, NullEqualityRule and NullMagnitudeRule are not read in this
            // code. They are only given their starting values here.
            NullStrictOperations = false;
            NullEqualityRule = TNullCompareRule.ncrLoose;
            NullMagnitudeRule = TNullCompareRule.ncrLoose;
            NullAsStringValue = "";
            // With this true, each VT_NULL case above calls VarTypeNullCastError instead of
            // returning the zero or empty result.
            NullStrictConvert = true;
            // bsrAsIs matches neither case in ToString's rule switch. Boolean text is therefore
            // left exactly as BoolToStr returns it.
            BooleanToStringRule = TBooleanToStringRule.bsrAsIs;
            // BooleanTrueAsOrdinalValue and LastCustomVarType both start at -1, and
            // CustomVarTypeLocker starts as a new synchronizer. None of these three is read by the
            // conversions here.
            BooleanTrueAsOrdinalValue = -1;
            LastCustomVarType = -1;
            CustomVarTypeLocker = new TMultiReadExclusiveWriteSynchronizer();
        }

        /// <summary>
        /// The overloads below each load a format string by key from the SysConst resources with
        /// LoadTypeResString, fill it, and throw. The no-argument forms pass the loaded text
        /// unformatted.
        /// </summary>
        public static void VarInvalidOpError() =>
            throw new EVariantInvalidOpError(Borland.Delphi.Units.System.LoadTypeResString(typeof(SysConst), "Borland.Vcl.SysConst:SInvalidVarOp"));

        public static void VarInvalidOpError([In] int ASourceType)
        {
            // VarTypeAsText turns the numeric type code into its text name before formatting. The
            // message therefore shows the name rather than the code.
            throw EVariantInvalidOpError.CreateFmt(Borland.Delphi.Units.System.LoadTypeResString(typeof(SysConst), "Borland.Vcl.SysConst:SVariantInvalidOpOn1"),
                    new[] { VarTypeAsText(ASourceType) });
        }

        public static void VarInvalidOpError([In] int ASourceType, [In] int ADestType)
        {
            // The source code fills the first placeholder and the destination code fills the
            // second, both converted to text by VarTypeAsText.
            throw EVariantInvalidOpError.CreateFmt(Borland.Delphi.Units.System.LoadTypeResString(typeof(SysConst), "Borland.Vcl.SysConst:SVariantInvalidOpOn2"), new[]
            {
                VarTypeAsText(ASourceType),
                VarTypeAsText(ADestType)
            });
        }

        public static void VarInvalidOpError([In] string AOperation, [In] int ASourceType)
        {
            // The operation name is inserted unchanged, ahead of the source type name.
            throw EVariantInvalidOpError.CreateFmt(Borland.Delphi.Units.System.LoadTypeResString(typeof(SysConst), "Borland.Vcl.SysConst:SVariantInvalidOpXOn1"), new[]
            {
                AOperation,
                VarTypeAsText(ASourceType)
            });
        }

        public static void VarInvalidOpError([In] string AOperation, [In] int ASourceType, [In] int ADestType)
        {
            throw EVariantInvalidOpError.CreateFmt(Borland.Delphi.Units.System.LoadTypeResString(typeof(SysConst), "Borland.Vcl.SysConst:SVariantInvalidOpXOn2"), new[]
            {
                AOperation,
                VarTypeAsText(ASourceType),
                VarTypeAsText(ADestType)
            });
        }

        public static void VarInvalidNullOpError([In] string AOperation)
        {
            // Only the operation name fills the format string, because a null operation has no
            // source type to report.
            throw EVariantInvalidNullOpError.CreateFmt(Borland.Delphi.Units.System.LoadTypeResString(typeof(SysConst), "Borland.Vcl.SysConst:SInvalidVarNullOp"),
                new[] { AOperation });
        }

        public static void VarInvalidInvokeError([In] string AMethod, [In] int ASourceType)
        {
            // The method name comes first, followed by the source type name.
            throw EVariantInvalidInvokeError.CreateFmt(Borland.Delphi.Units.System.LoadTypeResString(typeof(SysConst), "Borland.Vcl.SysConst:SVariantInvalidInvoke"), new[]
            {
                AMethod,
                VarTypeAsText(ASourceType)
            });
        }

        public static void VarInvalidInvokeError([In] string AMethod, [In] int ASourceType, [In] int ADestType)
        {
            // Loads the same resource key as the two-argument overload. It passes the destination
            // type name as an extra third argument.
            throw EVariantInvalidInvokeError.CreateFmt(Borland.Delphi.Units.System.LoadTypeResString(typeof(SysConst), "Borland.Vcl.SysConst:SVariantInvalidInvoke"), new[]
            {
                AMethod,
                VarTypeAsText(ASourceType),
                VarTypeAsText(ADestType)
            });
        }

        public static void VarInvalidArgError() =>
            throw new EVariantInvalidArgError(Borland.Delphi.Units.System.LoadTypeResString(typeof(SysConst), "Borland.Vcl.SysConst:SVarInvalid"));

        public static void VarInvalidVarTypeError([In] int ASourceType)
        {
            // The raw integer code is boxed into an object array, not converted with
            // VarTypeAsText. The message therefore shows the number itself.
            throw EVariantInvalidVarTypeError.CreateFmt(Borland.Delphi.Units.System.LoadTypeResString(typeof(SysConst), "Borland.Vcl.SysConst:SVariantInvalidVarType"),
                new object[] { ASourceType });
        }

        public static void VarTypeCastError() =>
            throw new EVariantTypeCastError(Borland.Delphi.Units.System.LoadTypeResString(typeof(SysConst), "Borland.Vcl.SysConst:SInvalidVarCast"));

        /// <summary>
        /// Only the source type name is reported. ToBytes calls VarTypeCastError with both the
        /// source and the target code.
        /// </summary>
        public static void VarTypeCastError([In] int ASourceType)
        {
            throw EVariantTypeCastError.CreateFmt(Borland.Delphi.Units.System.LoadTypeResString(typeof(SysConst), "Borland.Vcl.SysConst:SVariantTypeCastOn"),
                    new[] { VarTypeAsText(ASourceType) });
        }
    }
}
