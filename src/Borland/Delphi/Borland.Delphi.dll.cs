/*
 * Wraps a DateTime value so it can be used as a day-count number, with the whole-day part and the
 * day fraction held as an OLE Automation double. Conversions to and from doubles, integers,
 * strings and objects, arithmetic operators and the IConvertible members all pass through
 * ToOADate/FromOADate or the DateTime field. Encoding goes through TryEncodeDateTime, which checks
 * every component first. Decoding narrows each DateTime component to UInt16 behind a range check.
 * EConvertError, its class reference, the TDate/TTime aliases and the Int32 subrange attribute
 * support those conversions. Each static constructor first forces the Units.System class
 * constructor to run.
 */
namespace Borland.Delphi {
	using System;
	using System.ComponentModel;
	using System.Globalization;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	/// <summary>
	/// The struct has one DateTime instance field, so its layout is that DateTime. Any two
	/// instances compare by its ticks.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	public struct TDateTime : IFormattable, IComparable, IConvertible {
		/// <summary>
		/// The only instance state. Every operator and conversion reads or replaces this field and
		/// never changes it in place.
		/// </summary>
		private DateTime FValue;
		/// <summary>
		/// Lower bound returned by MinValue: the start of year 100, the smallest year
		/// TryEncodeDateTime accepts.
		/// </summary>
		private static DateTime FMinValue;
		/// <summary>
		/// Upper bound returned by MaxValue: the last millisecond of year 9999, the largest year
		/// TryEncodeDateTime accepts.
		/// </summary>
		private static DateTime FMaxValue;

		static TDateTime() {
			// Forces the static initialisation of Units.System before any member here can call its
			// range-error, convert-error or resource helpers.
			RuntimeHelpers.RunClassConstructor( typeof( Borland.Delphi.Units.System ).TypeHandle );
			FMinValue = new DateTime(100, 1, 1, 0, 0, 0, 0);
			FMaxValue = new DateTime(9999, 12, 31, 23, 59, 59, 999);
		}

		/// <summary>
		/// Used by the arithmetic operators to turn a NaN or infinite double result into an
		/// OverflowException instead of returning it.
		/// </summary>
		private static Boolean IsFinite(Double AValue) {
			return !Double.IsNaN(AValue) && !Double.IsInfinity(AValue);
		}

		/// <summary>
		/// Reads AValue as an OLE Automation day count. For example, 2.5 is two days after day
		/// zero, at noon.
		/// </summary>
		public TDateTime([In] Double AValue) {
			FValue = DateTime.FromOADate(AValue);
		}

		/// <summary>
		/// A whole day count with no time part, so the result is at midnight.
		/// </summary>
		public TDateTime([In] Int32 ADays) {
			FValue = DateTime.FromOADate((Double)ADays);
		}

		/// <summary>
		/// Passes the components straight to DateTime without the 100..9999 year limit that
		/// EncodeDateTime applies.
		/// </summary>
		public TDateTime([In] Int32 AYear, [In] Int32 AMonth, [In] Int32 ADay, [In] Int32 AHour, [In] Int32 AMinute, [In] Int32 ASecond, [In] Int32 AMilliSecond) {
			FValue = new DateTime(AYear, AMonth, ADay, AHour, AMinute, ASecond, AMilliSecond);
		}
		/// <summary>
		/// Formats with the current culture's default pattern.
		/// </summary>
		public override String ToString() {

			return FValue.ToString();
		}

		/// <summary>
		/// All three Parse overloads delegate to DateTime.Parse, so unparseable text raises its
		/// FormatException.
		/// </summary>
		public static TDateTime Parse([In] String AValue) {
			TDateTime result;

			result.FValue = DateTime.Parse(AValue);
			return result;
		}

		public static TDateTime Parse([In] String AValue, IFormatProvider AProvider) {
			TDateTime result;

			result.FValue = DateTime.Parse(AValue, AProvider);
			return result;
		}

		public static TDateTime Parse([In] String AValue, IFormatProvider AProvider, DateTimeStyles AStyle) {
			TDateTime result;

			result.FValue = DateTime.Parse(AValue, AProvider, AStyle);
			return result;
		}

		public Int32 Year() {
			return FValue.Year;
		}

		public Int32 Month() {
			return FValue.Month;
		}

		public Int32 Day() {
			return FValue.Day;
		}

		public Int32 Hour() {
			return FValue.Hour;
		}

		public Int32 Minute() {
			return FValue.Minute;
		}

		public Int32 Second() {
			return FValue.Second;
		}

		public Int32 MilliSecond() {
			return FValue.Millisecond;
		}

		public Int32 DayOfYear() {
			return FValue.DayOfYear;
		}

		/// <summary>
		/// DateTime numbers Sunday as 0, so adding 1 yields 1 for Sunday through 7 for Saturday.
		/// </summary>
		public Int32 DayOfWeek() {
			return checked((Int32)(FValue.DayOfWeek + 1));
		}

		/// <summary>
		/// Keeps only the clock part, re-encoded on day zero through EncodeTime. The result's OA
		/// value is therefore just the fraction, for example 0.5 at noon.
		/// </summary>
		public TDateTime Time() {
			Int32 LHour = FValue.Hour;
			if ((UInt32)LHour > 65535u) {
				throw (Exception)Borland.Delphi.Units.System.CreateRangeError();
			}
			Int32 LMinute = FValue.Minute;
			if ((UInt32)LMinute > 65535u) {
				throw (Exception)Borland.Delphi.Units.System.CreateRangeError();
			}
			Int32 LSecond = FValue.Second;
			if ((UInt32)LSecond > 65535u) {
				throw (Exception)Borland.Delphi.Units.System.CreateRangeError();
			}
			Int32 LMilliSecond = FValue.Millisecond;
			if ((UInt32)LMilliSecond > 65535u) {
				throw (Exception)Borland.Delphi.Units.System.CreateRangeError();
			}
			return TDateTime.EncodeTime((UInt16)LHour, (UInt16)LMinute, (UInt16)LSecond, (UInt16)LMilliSecond);
		}

		/// <summary>
		/// Midnight of the same day, converted from DateTime through the implicit operator.
		/// </summary>
		public TDateTime Date() {
			return FValue.Date;
		}

		public static Boolean IsLeapYear(UInt16 AYear) {
			return DateTime.IsLeapYear((Int32)AYear);
		}

		/// <summary>
		/// DateTime.DaysInMonth throws ArgumentOutOfRangeException for a month outside 1..12, so
		/// callers must check the month first.
		/// </summary>
		public static UInt16 DaysInMonth(UInt16 AYear, UInt16 AMonth) {
			Int32 result = DateTime.DaysInMonth((Int32)AYear, (Int32)AMonth);
			if ((UInt32)result > 65535u) {
				throw (Exception)Borland.Delphi.Units.System.CreateRangeError();
			}
			return (UInt16)result;
		}

		public static TDateTime Now() {
			TDateTime result;
			
			result.FValue = DateTime.Now;
			return result;
		}

		/// <summary>
		/// TheDate and TheTime each read the clock through Now and then strip the time or the date.
		/// </summary>
		public static TDateTime TheDate() {
			return Now().Date();
		}

		public static TDateTime TheTime() {
			return Now().Time();
		}

		/// <summary>
		/// Current year narrowed to UInt16. Any value above 65535 would raise the range error.
		/// </summary>
		public static UInt16 TheYear() {
			TDateTime LNow;
			Int32 result;

			LNow = Now();
			result = LNow.Year();
			if ((UInt32)result > 65535u) {
				throw (Exception)Borland.Delphi.Units.System.CreateRangeError();
			}
			return (UInt16)result;
		}

		/// <summary>
		/// Drops the day of week and the leap-year result of the five-output overload.
		/// </summary>
		public static void DecodeDate([In] TDateTime AValue, [Out] out UInt16 AYear, [Out] out UInt16 AMonth, [Out] out UInt16 ADay) {
			UInt16 LDayOfWeek;

			DecodeDate(AValue, out AYear, out AMonth, out ADay, out LDayOfWeek);
		}

		/// <summary>
		/// Returns whether the year is a leap year rather than a success flag. When the year is
		/// outside 100..9999, every output is zero and the result is false.
		/// </summary>
		public static Boolean DecodeDate([In] TDateTime AValue, [Out] out UInt16 AYear, [Out] out UInt16 AMonth, [Out] out UInt16 ADay, [Out] out UInt16 ADOW) {
			Int32 LYear;
			Int32 LMonth;
			Int32 LDay;
			Int32 LDayOfWeek;

			LYear = AValue.Year();
			if ((UInt32)LYear > 65535u) {
				throw (Exception)Borland.Delphi.Units.System.CreateRangeError();
			}
			AYear = (UInt16)LYear;
			// Years 1..99, which DateTime allows, fall into this branch.
			if (AYear < 100 || AYear > 9999) {
				AYear = 0;
				AMonth = 0;
				ADay = 0;
				ADOW = 0;
				return false;
			} else {
				LMonth = AValue.Month();
				if ((UInt32)LMonth > 65535u) {
					throw (Exception)Borland.Delphi.Units.System.CreateRangeError();
				}
				AMonth = (UInt16)LMonth;
				LDay = AValue.Day();
				if ((UInt32)LDay > 65535u) {
					throw (Exception)Borland.Delphi.Units.System.CreateRangeError();
				}
				ADay = (UInt16)LDay;
				LDayOfWeek = AValue.DayOfWeek();
				if ((UInt32)LDayOfWeek > 65535u) {
					throw (Exception)Borland.Delphi.Units.System.CreateRangeError();
				}
				ADOW = (UInt16)LDayOfWeek;
				return IsLeapYear(AYear);
			}
		}

		/// <summary>
		/// Each component is narrowed to UInt16 after a range check. The date part of AValue is
		/// ignored.
		/// </summary>
		public static void DecodeTime([In] TDateTime AValue, [Out] out UInt16 AHour, [Out] out UInt16 AMinute, [Out] out UInt16 ASecond, [Out] out UInt16 AMilliSecond) {
			Int32 LHour;
			Int32 LMinute;
			Int32 LSecond;
			Int32 LMilliSecond;

			LHour = AValue.Hour();
			if ((UInt32)LHour > 65535u) {
				throw (Exception)Borland.Delphi.Units.System.CreateRangeError();
			}
			AHour = (UInt16)LHour;
			LMinute = AValue.Minute();
			if ((UInt32)LMinute > 65535u) {
				throw (Exception)Borland.Delphi.Units.System.CreateRangeError();
			}
			AMinute = (UInt16)LMinute;
			LSecond = AValue.Second();
			if ((UInt32)LSecond > 65535u) {
				throw (Exception)Borland.Delphi.Units.System.CreateRangeError();
			}
			ASecond = (UInt16)LSecond;
			LMilliSecond = AValue.MilliSecond();
			if ((UInt32)LMilliSecond > 65535u) {
				throw (Exception)Borland.Delphi.Units.System.CreateRangeError();
			}
			AMilliSecond = (UInt16)LMilliSecond;
		}

		/// <summary>
		/// Decodes the date part and then the time part. For years below 100 the date outputs are
		/// zero, but the time outputs are still filled.
		/// </summary>
		public static void DecodeDateTime([In] TDateTime AValue, [Out] out UInt16 AYear, [Out] out UInt16 AMonth, [Out] out UInt16 ADay, [Out] out UInt16 AHour, [Out] out UInt16 AMinute, [Out] out UInt16 ASecond, [Out] out UInt16 AMilliSecond) {

			DecodeDate(AValue, out AYear, out AMonth, out ADay);
			DecodeTime(AValue, out AHour, out AMinute, out ASecond, out AMilliSecond);
		}

		/// <summary>
		/// Validation happens in TryEncodeDate. On failure the SDateEncodeError resource text goes
		/// to ConvertError, and the zeroed default is what remains in result.
		/// </summary>
		public static TDateTime EncodeDate(UInt16 AYear, UInt16 AMonth, UInt16 ADay) {
			TDateTime result;

			if (!TryEncodeDate(AYear, AMonth, ADay, out result)) {
				Borland.Delphi.Units.System.ConvertError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Delphi.Units.System), "Borland.Delphi.System:SDateEncodeError"));
			}
			return result;
		}

		/// <summary>
		/// Same pattern as EncodeDate, using the STimeEncodeError resource text.
		/// </summary>
		public static TDateTime EncodeTime(UInt16 AHour, UInt16 AMinute, UInt16 ASecond, UInt16 AMilliSecond) {
			TDateTime result;

			if (!TryEncodeTime(AHour, AMinute, ASecond, AMilliSecond, out result)) {
				Borland.Delphi.Units.System.ConvertError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Delphi.Units.System), "Borland.Delphi.System:STimeEncodeError"));
			}
			return result;
		}

		/// <summary>
		/// Same pattern, using the SDateTimeEncodeError resource text.
		/// </summary>
		public static TDateTime EncodeDateTime([In] UInt16 AYear, [In] UInt16 AMonth, [In] UInt16 ADay, [In] UInt16 AHour, [In] UInt16 AMinute, [In] UInt16 ASecond, [In] UInt16 AMilliSecond) {
			TDateTime result;

			if (!TryEncodeDateTime(AYear, AMonth, ADay, AHour, AMinute, ASecond, AMilliSecond, out result)) {
				Borland.Delphi.Units.System.ConvertError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Delphi.Units.System), "Borland.Delphi.System:SDateTimeEncodeError"));
			}
			return result;
		}

		/// <summary>
		/// A date alone is the date at midnight.
		/// </summary>
		public static Boolean TryEncodeDate(UInt16 AYear, UInt16 AMonth, UInt16 ADay, [Out] out TDateTime ADate) {

			return TryEncodeDateTime(AYear, AMonth, ADay, 0, 0, 0, 0, out ADate);
		}

		/// <summary>
		/// Anchors the time on the OLE Automation day zero, so the encoded double holds only the
		/// day fraction. For example, 6:00 gives 0.25.
		/// </summary>
		public static Boolean TryEncodeTime(UInt16 AHour, UInt16 AMinute, UInt16 ASecond, UInt16 AMilliSecond, [Out] out TDateTime ATime) {

			return TryEncodeDateTime(1899, 12, 30, AHour, AMinute, ASecond, AMilliSecond, out ATime);
		}

		/// <summary>
		/// Central validator that every Encode and Replace method reaches.
		/// </summary>
		public static Boolean TryEncodeDateTime([In] UInt16 AYear, [In] UInt16 AMonth, [In] UInt16 ADay, [In] UInt16 AHour, [In] UInt16 AMinute, [In] UInt16 ASecond, [In] UInt16 AMilliSecond, [Out] out TDateTime AValue) {
			Boolean result;

			// Order matters. The year and month checks short-circuit before DaysInMonth is called,
			// so an invalid month returns false instead of letting DaysInMonth throw. For example,
			// February in a non-leap year has 28 days, so day 29 gives false.
			result = !(AYear < 100 || AYear > 9999 || AMonth < 1 || AMonth > 12 || ADay < 1 || ADay > DaysInMonth(AYear, AMonth) || AHour > 23 || AMinute > 59 || ASecond > 59 || AMilliSecond > 999);
			if (result) {
				AValue.FValue = new DateTime((Int32)AYear, (Int32)AMonth, (Int32)ADay, (Int32)AHour, (Int32)AMinute, (Int32)ASecond, (Int32)AMilliSecond);
			} else {
				// On failure the output is the default struct, whose DateTime is
				// DateTime.MinValue.
				AValue = default(TDateTime);
			}
			return result;
		}

		/// <summary>
		/// Keeps this value's time of day and swaps in the given date. An invalid date reaches
		/// EncodeDateTime's error path.
		/// </summary>
		public TDateTime ReplaceDate(UInt16 AYear, UInt16 AMonth, UInt16 ADay) {
			UInt16 LHour;
			UInt16 LMinute;
			UInt16 LSecond;
			UInt16 LMilliSecond;

			DecodeTime(this, out LHour, out LMinute, out LSecond, out LMilliSecond);
			return EncodeDateTime(AYear, AMonth, ADay, LHour, LMinute, LSecond, LMilliSecond);
		}

		/// <summary>
		/// Takes the date part of ADate. A year below 100 decodes as zeros, which then fail
		/// validation in EncodeDateTime.
		/// </summary>
		public TDateTime ReplaceDate([In] TDateTime ADate) {
			UInt16 LYear;
			UInt16 LMonth;
			UInt16 LDay;

			DecodeDate(ADate, out LYear, out LMonth, out LDay);
			return ReplaceDate(LYear, LMonth, LDay);
		}

		/// <summary>
		/// Keeps this value's date and swaps in the given time.
		/// </summary>
		public TDateTime ReplaceTime(UInt16 AHour, UInt16 AMinute, UInt16 ASecond, UInt16 AMilliSecond) {
			UInt16 LYear;
			UInt16 LMonth;
			UInt16 LDay;

			DecodeDate(this, out LYear, out LMonth, out LDay);
			return EncodeDateTime(LYear, LMonth, LDay, AHour, AMinute, ASecond, AMilliSecond);
		}

		/// <summary>
		/// Takes the clock part of ATime and ignores its date.
		/// </summary>
		public TDateTime ReplaceTime([In] TDateTime ATime) {
			UInt16 LHour;
			UInt16 LMinute;
			UInt16 LSecond;
			UInt16 LMilliSecond;

			DecodeTime(ATime, out LHour, out LMinute, out LSecond, out LMilliSecond);
			return ReplaceTime(LHour, LMinute, LSecond, LMilliSecond);
		}

		/// <summary>
		/// DateTime.AddMonths clamps the day to the end of the target month. For example, day 31
		/// plus one month into a 30-day month lands on day 30. Negative counts move backwards.
		/// </summary>
		public TDateTime AddMonth([DefaultParameterValue(1)] Int32 AMonths) {
			TDateTime result;

			result.FValue = FValue.AddMonths(AMonths);
			return result;
		}

		public static TDateTime MinValue() {
			TDateTime result;

			result.FValue = FMinValue;
			return result;
		}

		public static TDateTime MaxValue() {
			TDateTime result;

			result.FValue = FMaxValue;
			return result;
		}

		/// <summary>
		/// DateTime.FromOADate throws ArgumentException when the value is outside its supported
		/// range. In a negative value the fraction still counts forward, so -1.25 is the day before
		/// day zero at 6:00.
		/// </summary>
		public static TDateTime FromOADate([In] Double AValue) {
			TDateTime result;

			result.FValue = DateTime.FromOADate(AValue);
			return result;
		}

		public Double ToOADate() {

			return FValue.ToOADate();
		}

		/// <summary>
		/// Reads the first eight bytes of AValue as a double in machine byte order, then treats it
		/// as an OA day count. ToBytes produces the matching array.
		/// </summary>
		public static TDateTime FromBytes([In] Byte[] AValue) {

			return TDateTime.FromOADate(BitConverter.ToDouble(AValue, 0));
		}

		public static Byte[] ToBytes([In] TDateTime AValue) {

			return BitConverter.GetBytes(AValue.ToOADate());
		}

		public static TDateTime FromObject(Object AObject) {
			TDateTime result;

			if (AObject is TDateTime) {
				result.FValue = ((TDateTime)AObject).FValue;
			} else {
				if (AObject is DateTime) {
					result = (TDateTime)((DateTime)AObject);
				} else {
					if (AObject is Double) {
						result = TDateTime.FromOADate((Double)AObject);
					} else {
						// True maps to OA -1, the day before day zero. False maps to day zero
						// itself.
						if (AObject is Boolean) {
							if ((Boolean)AObject) {
								result.FValue = (DateTime)TDateTime.FromOADate(-1);
							} else {
								result.FValue = (DateTime)TDateTime.FromOADate(0);
							}
						} else {
							try{
								result = TDateTime.FromOADate(Convert.ToDouble(AObject));
							} catch(Exception E) {
								// A non-Exception throw arrives wrapped, so the inner object is
								// unwrapped and published through Units.System.CurrentException
								// while the fallback runs.
								Object LocalException = E is RuntimeWrappedException ? ((RuntimeWrappedException)E).WrappedException : E;
								Borland.Delphi.Units.System.CurrentException = LocalException;
								// If this parse also fails, its exception leaves the method and
								// CurrentException is not cleared.
								result = Parse(Convert.ToString(AObject));
								Borland.Delphi.Units.System.CurrentException = null;
							}
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Whole days of the OA value, as computed by Units.System.Trunc.
		/// </summary>
		[SpecialName]
		public static Int64 op_Trunc([In] TDateTime AValue) {

			return Borland.Delphi.Units.System.Trunc(AValue.ToOADate());
		}

		/// <summary>
		/// Math.Round rounds halves to even, so 2.5 gives 2 and 3.5 gives 4. The checked cast
		/// throws on Int64 overflow.
		/// </summary>
		[SpecialName]
		public static Int64 op_Round([In] TDateTime AValue) {

			return checked((Int64)(Math.Round(AValue.ToOADate())));
		}

		/// <summary>
		/// Unary minus and the TDateTime-by-TDateTime operators return plain doubles of the OA
		/// values. A NaN or infinity becomes an OverflowException.
		/// </summary>
		public static Double operator-([In] TDateTime AValue) {
			Double result;

			if (!IsFinite(result = -AValue.ToOADate())) {
				throw new OverflowException();
			}
			return result;
		}

		public static Double operator+([In] TDateTime AValue) {

			return AValue.ToOADate();
		}

		public static Double operator+([In] TDateTime Left, [In] TDateTime Right) {
			Double result;

			if (!IsFinite(result = Left.ToOADate() + Right.ToOADate())) {
				throw new OverflowException();
			}
			return result;
		}

		/// <summary>
		/// Adding a double, Int32 or TimeSpan shifts the DateTime by that many days and returns a
		/// TDateTime. TimeSpan.FromDays and DateTime addition throw when the result leaves their
		/// ranges.
		/// </summary>
		public static TDateTime operator+([In] TDateTime Left, [In] Double Right) {
			TDateTime result;

			result.FValue = Left.FValue + TimeSpan.FromDays(Right);
			return result;
		}

		public static TDateTime operator+([In] Double Left, [In] TDateTime Right) {
			TDateTime result;

			result.FValue = Right.FValue.Add(TimeSpan.FromDays(Left));
			return result;
		}

		public static TDateTime operator+([In] TDateTime Left, [In] TimeSpan Right) {
			TDateTime result;

			result.FValue = Left.FValue + Right;
			return result;
		}

		public static TDateTime operator+([In] TimeSpan Left, [In] TDateTime Right) {
			TDateTime result;

			result.FValue = Right.FValue + Left;
			return result;
		}

		public static TDateTime operator+([In] TDateTime Left, Int32 Right) {
			TDateTime result;

			result.FValue = Left.FValue + TimeSpan.FromDays((Double)Right);
			return result;
		}

		public static TDateTime operator+([In] Int32 Left, TDateTime Right) {
			TDateTime result;

			result.FValue = Right.FValue.Add(TimeSpan.FromDays((Double)Left));
			return result;
		}

		/// <summary>
		/// The difference of two dates is a double day count. For example, noon minus midnight of
		/// the same day gives 0.5.
		/// </summary>
		public static Double operator-([In] TDateTime Left, [In] TDateTime Right) {
			Double result;

			if (!IsFinite(result = Left.ToOADate() - Right.ToOADate())) {
				throw new OverflowException();
			}
			return result;
		}

		public static TDateTime operator-([In] TDateTime Left, [In] Double Right) {
			TDateTime result;

			result.FValue = Left.FValue - TimeSpan.FromDays(Right);
			return result;
		}

		/// <summary>
		/// Unlike the other subtractions, this one works on OA doubles and converts the finite
		/// difference back through FromOADate.
		/// </summary>
		public static TDateTime operator-([In] Double Left, [In] TDateTime Right) {
			TDateTime result;
			Double LDifference;

			result.FValue = (TDateTime)(IsFinite(LDifference = Left - (Double)Right) ? LDifference : throw new OverflowException());
			return result;
		}

		public static TDateTime operator-([In] TDateTime Left, [In] TimeSpan Right) {
			TDateTime result;

			result.FValue = Left.FValue - Right;
			return result;
		}

		public static TDateTime operator-([In] TDateTime Left, Int32 Right) {
			TDateTime result;

			result.FValue = Left.FValue - TimeSpan.FromDays((Double)Right);
			return result;
		}

		/// <summary>
		/// Multiplication and division act on the raw OA values. Dividing by day zero gives
		/// infinity or NaN, which becomes an OverflowException.
		/// </summary>
		public static Double operator*([In] TDateTime Left, [In] TDateTime Right) {
			Double result;

			if (!IsFinite(result = Left.ToOADate() * Right.ToOADate())) {
				throw new OverflowException();
			}
			return result;
		}

		public static Double operator*([In] TDateTime Left, [In] Double Right) {
			Double result;

			if (!IsFinite(result = Left.ToOADate() * Right)) {
				throw new OverflowException();
			}
			return result;
		}

		public static Double operator*([In] TDateTime Left, Int32 Right) {
			Double result;

			if (!IsFinite(result = Left.ToOADate() * (Double)Right)) {
				throw new OverflowException();
			}
			return result;
		}

		public static Double operator/([In] TDateTime Left, [In] TDateTime Right) {
			Double result;

			if (!IsFinite(result = Left.ToOADate() / Right.ToOADate())) {
				throw new OverflowException();
			}
			return result;
		}

		public static Double operator/([In] TDateTime Left, [In] Double Right) {
			Double result;

			if (!IsFinite(result = Left.ToOADate() / Right)) {
				throw new OverflowException();
			}
			return result;
		}

		public static Double operator/([In] TDateTime Left, Int32 Right) {
			Double result;

			if (!IsFinite(result = Left.ToOADate() / (Double)Right)) {
				throw new OverflowException();
			}
			return result;
		}

		/// <summary>
		/// Equality and ordering compare DateTime ticks only.
		/// </summary>
		public static Boolean operator==([In] TDateTime Left, [In] TDateTime Right) {

			return Left.FValue == Right.FValue;
		}

		public static Boolean operator!=([In] TDateTime Left, [In] TDateTime Right) {

			return Left.FValue != Right.FValue;
		}

		public static Boolean operator<([In] TDateTime Left, [In] TDateTime Right) {

			return Left.FValue < Right.FValue;
		}

		public static Boolean operator<=([In] TDateTime Left, [In] TDateTime Right) {

			return Left.FValue <= Right.FValue;
		}

		public static Boolean operator>([In] TDateTime Left, [In] TDateTime Right) {

			return Left.FValue > Right.FValue;
		}

		public static Boolean operator>=([In] TDateTime Left, [In] TDateTime Right) {

			return Left.FValue >= Right.FValue;
		}

		public static implicit operator TDateTime (Int32 AValue) {
			return TDateTime.FromOADate(AValue);
		}

		/// <summary>
		/// The Int64 is converted to a double day count before FromOADate.
		/// </summary>
		public static implicit operator TDateTime (Int64 AValue) {
			Double LValue;

			return TDateTime.FromOADate(IsFinite(LValue = (Double)AValue) ? LValue : throw new OverflowException());
		}

		public static implicit operator TDateTime ([Extended] Double AValue) {
			return TDateTime.FromOADate(AValue);
		}

		[return: Extended]
		public static implicit operator Double (TDateTime AValue) {
			return AValue.ToOADate();
		}

		/// <summary>
		/// The DateTime conversions in both directions copy the field with no range check, so years
		/// below 100 survive them.
		/// </summary>
		public static implicit operator TDateTime (DateTime aValue) {
			TDateTime result;

			result.FValue = aValue;
			return result;
		}

		public static implicit operator DateTime (TDateTime AValue) {
			return AValue.FValue;
		}

		public string ToString(string AFormat, IFormatProvider AProvider) {
			return FValue.ToString(AFormat, AProvider);
		}

		/// <summary>
		/// Both DateTime cases compare ticks directly. Any other object is first tried with
		/// Convert.ToDateTime and then as an OA double.
		/// </summary>
		public int CompareTo(object AValue) {
			Int32 result;

			if (AValue is TDateTime) {
				result = FValue.CompareTo(((TDateTime)AValue).FValue);
			} else {
				if (AValue is DateTime) {
					result = FValue.CompareTo(AValue);
				} else {
					try{
						try{
							result = FValue.CompareTo(Convert.ToDateTime(AValue));
						} catch(Exception E) {
							Object LocalException = E is RuntimeWrappedException ? ((RuntimeWrappedException)E).WrappedException : E;
							Borland.Delphi.Units.System.CurrentException = LocalException;
							// Runs when Convert.ToDateTime rejects the value, for example a
							// Double, which Convert.ToDateTime does not accept. The number is then
							// read as OA days.
							result = FValue.CompareTo(DateTime.FromOADate(Convert.ToDouble(AValue)));
							Borland.Delphi.Units.System.CurrentException = null;
						}
					} catch(Exception E) {
						Object LLocalException = E is RuntimeWrappedException ? ((RuntimeWrappedException)E).WrappedException : E;
						Borland.Delphi.Units.System.CurrentException = LLocalException;
						// Reached when both conversions fail. The value is reported through
						// ConvertError with the SObjectToDateError text, and result is set to 0 if
						// that call returns.
						Borland.Delphi.Units.System.ConvertError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Delphi.Units.System), "Borland.Delphi.System:SObjectToDateError"));
						result = 0;
						Borland.Delphi.Units.System.CurrentException = null;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Reporting Object keeps Convert from treating the value as a built-in primitive and
		/// routes it through these IConvertible members.
		/// </summary>
		public System.TypeCode GetTypeCode() {

			return TypeCode.Object;
		}

		/// <summary>
		/// The narrowing conversions truncate the OA value to whole days and then range-check it.
		/// </summary>
		public Int16 ToInt16(IFormatProvider AProvider) {
			Int64 LValue;

			LValue = Borland.Delphi.Units.System.Trunc(ToOADate());
			// The offset makes one unsigned test cover both bounds. For example, -32768 maps to 0,
			// 32767 maps to 65535, and -32769 maps to 2^64-1, which is rejected.
			if (unchecked((UInt64)(LValue + 32768)) > 65535ul) {
				throw (Exception)Borland.Delphi.Units.System.CreateRangeError();
			}
			return (Int16)LValue;
		}

		public Int32 ToInt32(IFormatProvider AProvider) {
			Int64 LValue;

			LValue = Borland.Delphi.Units.System.Trunc(ToOADate());
			// Same offset trick for Int32, mapping -2^31..2^31-1 onto 0..2^32-1.
			if (unchecked((UInt64)(LValue + 2147483648)) > 4294967295ul) {
				throw (Exception)Borland.Delphi.Units.System.CreateRangeError();
			}
			return (Int32)LValue;
		}

		/// <summary>
		/// Narrowing to Single can overflow to infinity, and that case is turned into an
		/// OverflowException.
		/// </summary>
		public Single ToSingle(IFormatProvider AProvider) {
			Single result;

			if (!IsFinite(result = (Single)ToOADate())) {
				throw new OverflowException();
			}
			return result;
		}

		public Double ToDouble(IFormatProvider AProvider) {

			return ToOADate();
		}

		public DateTime ToDateTime(IFormatProvider AProvider) {

			return (DateTime)this;
		}

		/// <summary>
		/// Only day zero, OA value 0, converts to false.
		/// </summary>
		public Boolean ToBoolean(IFormatProvider AProvider) {

			return !(ToOADate() == 0);
		}

		public Decimal ToDecimal(IFormatProvider AProvider) {

			return Convert.ToDecimal(ToOADate());
		}

		public SByte ToSByte(IFormatProvider AProvider) {
			Int64 LValue;

			LValue = Borland.Delphi.Units.System.Trunc(ToOADate());
			// The offset maps -128..127 onto 0..255.
			if (unchecked((UInt64)(LValue + 128)) > 255ul) {
				throw (Exception)Borland.Delphi.Units.System.CreateRangeError();
			}
			return (SByte)LValue;
		}

		public Byte ToByte(IFormatProvider AProvider) {
			Int64 LValue;

			LValue = Borland.Delphi.Units.System.Trunc(ToOADate());
			// A negative day count becomes a huge unsigned value, so it fails this test rather
			// than wrapping.
			if (unchecked((UInt64)LValue) > 255ul) {
				throw (Exception)Borland.Delphi.Units.System.CreateRangeError();
			}
			return (Byte)LValue;
		}

		public UInt16 ToUInt16(IFormatProvider AProvider) {
			Int64 LValue;

			LValue = Borland.Delphi.Units.System.Trunc(ToOADate());
			if (unchecked((UInt64)LValue) > 65535ul) {
				throw (Exception)Borland.Delphi.Units.System.CreateRangeError();
			}
			return (UInt16)LValue;
		}

		public UInt32 ToUInt32(IFormatProvider AProvider) {
			Int64 LValue;

			LValue = Borland.Delphi.Units.System.Trunc(ToOADate());
			if (unchecked((UInt64)LValue) > 4294967295ul) {
				throw (Exception)Borland.Delphi.Units.System.CreateRangeError();
			}
			return (UInt32)LValue;
		}

		public Int64 ToInt64(IFormatProvider AProvider) {

			return Borland.Delphi.Units.System.Trunc(ToOADate());
		}

		/// <summary>
		/// Unlike the other integer conversions, Convert.ToUInt64 rounds halves to even instead of
		/// truncating. It throws its own OverflowException for negative values.
		/// </summary>
		public UInt64 ToUInt64(IFormatProvider AProvider) {

			return Convert.ToUInt64(ToOADate());
		}

		public string ToString(IFormatProvider AProvider) {

			return FValue.ToString(AProvider);
		}

		/// <summary>
		/// First character of the culture-formatted text.
		/// </summary>
		public Char ToChar(IFormatProvider AProvider) {

			return ToString(AProvider)[1 - 1];
		}

		/// <summary>
		/// Returns this value itself when the target is TDateTime. Otherwise it defers to
		/// DateTime's IConvertible.
		/// </summary>
		public Object ToType(Type AType, IFormatProvider AProvider) {
			Object result;
			TypeCode LTypeCode;

			if (Equals(AType, typeof(TDateTime))) {
				result = this;
			} else {
				LTypeCode = Type.GetTypeCode(AType);
				// Type.GetTypeCode returns Empty for a null type, and that case yields day zero.
				if (LTypeCode == TypeCode.Empty) {
					result = FromOADate(0);
				} else {
					result = ((IConvertible)FValue).ToType(AType, AProvider);
				}
			}
			return result;
		}
	}
	/// <summary>
	/// Exception type for failed conversions, with a nested class reference that builds instances.
	/// </summary>
	[TUnitName("Borland.Delphi.System")]
	public class EConvertError : Exception {
		static EConvertError() {
			RuntimeHelpers.RunClassConstructor( typeof( Borland.Delphi.Units.System ).TypeHandle );
		}

		public EConvertError() : base() {
		}

		public EConvertError(String message) : base(message) {
		}

		public EConvertError(String message, Exception innerException) : base(message, innerException) {
		}

		/// <summary>
		/// Class-reference object for EConvertError. It records the exception's type handle and
		/// exposes constructors as virtual Create methods.
		/// </summary>
		[ComVisible(false)]
		[CLSCompliant(false)]
		public class MetaEConvertError : ClassReference {
			/// <summary>
			/// Shared instance, built when the class is first used.
			/// </summary>
			public static MetaEConvertError Instance = new MetaEConvertError();

			public MetaEConvertError() {
				this.FInstanceTypeHandle = typeof(EConvertError).TypeHandle;
			}
			/// <summary>
			/// Makes sure EConvertError's own static constructor, and through it Units.System's,
			/// has run before any instance is created.
			/// </summary>
			static MetaEConvertError() {
				RuntimeHelpers.RunClassConstructor( typeof( EConvertError ).TypeHandle );
			}

			public virtual Object Create() {

				return new EConvertError();
			}

			public virtual Object Create(String message) {

				return new EConvertError(message);
			}

			public virtual Object Create(String message, Exception innerException) {

				return new EConvertError(message, innerException);
			}
		}
	}
	/// <summary>
	/// TDate and TTime are marker types tagged with TAlias for TDateTime. GetImplType reports
	/// TDateTime as the type that implements them.
	/// </summary>
	[TAlias(typeof(TDateTime))]
	public class TDate : TUniqueTypeModifier {
		public static Type GetImplType() {
			return typeof(TDateTime);
		}

		public TDate() : base() {
		}
	}
	[TAlias(typeof(TDateTime))]
	public class TTime : TUniqueTypeModifier {
		public static Type GetImplType() {
			return typeof(TDateTime);
		}

		public TTime() : base() {
		}
	}

	/// <summary>
	/// Attribute for enums that records an Int32 minimum, maximum and base type. The three values
	/// are fixed at construction and exposed read-only.
	/// </summary>
	[AttributeUsage(AttributeTargets.Enum), TUnitName("Borland.Delphi.System")]
	public class TInt32SubrangeAttribute : TSubrangeAttribute {
		private Int32 FMinValue;
		private Int32 FMaxValue;
		private Type FBaseType;
		public TInt32SubrangeAttribute(Int32 AMinValue, Int32 AMaxValue, Type ABaseType) {
			FMinValue = AMinValue;
			FMaxValue = AMaxValue;
			FBaseType = ABaseType;
		}

		[Browsable(false)]
		public Int32 MinValue {
			get {
				return FMinValue;
			}
		}

		[Browsable(false)]
		public Int32 MaxValue {
			get {
				return FMaxValue;
			}
		}

		[Browsable(false)]
		public Type BaseType {
			get {
				return FBaseType;
			}
		}

		static TInt32SubrangeAttribute() {
			RuntimeHelpers.RunClassConstructor( typeof( Borland.Delphi.Units.System ).TypeHandle );
		}

		/// <summary>
		/// Factory reference for the subrange attribute, linked into the parent factory chain.
		/// </summary>
		[ComVisible(false)]
		[CLSCompliant(false)]
		public class MetaTInt32SubrangeAttribute : TSubrangeAttribute.SubrangeAttributeFactory {
			/// <summary>
			/// The new modifier hides the parent factory's Instance field, so each class keeps its
			/// own singleton.
			/// </summary>
			public new static MetaTInt32SubrangeAttribute Instance = new MetaTInt32SubrangeAttribute();

			public MetaTInt32SubrangeAttribute() {
				this.FInstanceTypeHandle = typeof(TInt32SubrangeAttribute).TypeHandle;
				// Links this reference to the parent factory's singleton, which becomes its parent
				// class reference.
				this.FClassParent = TSubrangeAttribute.SubrangeAttributeFactory.Instance;
			}
			static MetaTInt32SubrangeAttribute() {
				RuntimeHelpers.RunClassConstructor( typeof( TInt32SubrangeAttribute ).TypeHandle );
			}

			public virtual Object Create(Int32 AMinValue, Int32 AMaxValue, Type ABaseType) {

				return new TInt32SubrangeAttribute(AMinValue, AMaxValue, ABaseType);
			}
		}
	}
}
