/*
 * Compares two variant values by ordering and converts strings to numbers for those comparisons.
 * Each comparison tries one type, and if conversion or comparison throws, it retries with a wider
 * or looser type. For greater-than the order is Int to Int64 to Decimal to Double to String, and
 * unsigned values go UInt to UInt64 to Decimal. Less-than-or-equal goes from the 32-bit to the
 * 64-bit form and then to IsLessThanOrEqualDecimal. While a fallback runs, the caught exception is
 * published in System.CurrentException and then cleared. The Str* helpers parse text by trying
 * float or integer forms, then a date, then a boolean, in a fixed order.
 */
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl.Units;
using System;
using System.Runtime.InteropServices;

namespace Borland.Vcl
{
	public partial class VariantHelper : TClassHelperBase
	{
		/// <summary>
		/// Compares as Int64; if either conversion or the comparison throws, it retries through
		/// IsLessThanOrEqualDecimal.
		/// </summary>
		private static bool LessThanOrEqualInt64([Variant] [In] object ALeft, [Variant] [In] object ARight)
		{
			bool result;
			try
			{
				result = ToInt64(ALeft) <= ToInt64(ARight);
			}
			catch (Exception obj)
			{
				// Non-Exception throws arrive wrapped in RuntimeWrappedException; unwrapping them
				// means CurrentException holds the object that was actually thrown.
				object wrappedException = (obj is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)obj).WrappedException : obj;
				// CurrentException exposes the caught exception while the fallback runs and is
				// reset to null once the fallback returns; if the fallback itself throws, the
				// reset line is not reached.
				Borland.Delphi.Units.System.CurrentException = wrappedException;
				result = IsLessThanOrEqualDecimal(ALeft, ARight);
				Borland.Delphi.Units.System.CurrentException = null;
			}
			return result;
		}

		private static bool LessThanOrEqualUInt64([Variant] [In] object ALeft, [Variant] [In] object ARight)
		{
			bool result;
			try
			{
				result = ToUInt64(ALeft) <= ToUInt64(ARight);
			}
			catch (Exception obj)
			{
				object wrappedException = (obj is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)obj).WrappedException : obj;
				Borland.Delphi.Units.System.CurrentException = wrappedException;
				result = IsLessThanOrEqualDecimal(ALeft, ARight);
				Borland.Delphi.Units.System.CurrentException = null;
			}
			return result;
		}

		/// <summary>
		/// Signed entry of the less-than-or-equal chain: Int32, then Int64, then the decimal
		/// comparison.
		/// </summary>
		private static bool LessThanOrEqualInt([Variant] [In] object ALeft, [Variant] [In] object ARight)
		{
			bool result;
			try
			{
				result = ToInt32(ALeft) <= ToInt32(ARight);
			}
			catch (Exception obj)
			{
				object wrappedException = (obj is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)obj).WrappedException : obj;
				Borland.Delphi.Units.System.CurrentException = wrappedException;
				// An Int32 failure widens to Int64, so a value that needs 64 bits is still
				// compared numerically.
				result = LessThanOrEqualInt64(ALeft, ARight);
				Borland.Delphi.Units.System.CurrentException = null;
			}
			return result;
		}

		/// <summary>
		/// Unsigned entry of the same chain: UInt32, then UInt64, then the decimal comparison.
		/// </summary>
		private static bool LessThanOrEqualUInt([Variant] [In] object ALeft, [Variant] [In] object ARight)
		{
			bool result;
			try
			{
				result = ToUInt32(ALeft) <= ToUInt32(ARight);
			}
			catch (Exception obj)
			{
				object wrappedException = (obj is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)obj).WrappedException : obj;
				Borland.Delphi.Units.System.CurrentException = wrappedException;
				result = LessThanOrEqualUInt64(ALeft, ARight);
				Borland.Delphi.Units.System.CurrentException = null;
			}
			return result;
		}

		/// <summary>
		/// Final step of the greater-than chains; CompareStrings returns a positive result when
		/// ALeft sorts after ARight.
		/// </summary>
		private static bool GreaterThanString([Variant] [In] object ALeft, [Variant] [In] object ARight)
		{
			bool result;
			try
			{
				result = Borland.Delphi.Units.System.CompareStrings(ToString(ALeft), ToString(ARight)) > 0;
			}
			catch (Exception obj)
			{
				// Unlike the numeric steps, this step does not unwrap the exception and has no
				// further fallback. The exception goes to UnhandledOperationException with the
				// operation name and both operands, and false is returned if that call comes back.
				Borland.Delphi.Units.System.CurrentException = obj;
				Exception exception = obj;
				UnhandledOperationException(exception, "GreaterThan", ALeft, ARight);
				result = false;
				Borland.Delphi.Units.System.CurrentException = null;
			}
			return result;
		}

		/// <summary>
		/// Double comparison; if either value cannot be made a double, the operands are compared as
		/// strings.
		/// </summary>
		private static bool GreaterThanDouble([Variant] [In] object ALeft, [Variant] [In] object ARight)
		{
			bool result;
			try
			{
				result = ToDouble(ALeft) > ToDouble(ARight);
			}
			catch (Exception obj)
			{
				object wrappedException = (obj is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)obj).WrappedException : obj;
				Borland.Delphi.Units.System.CurrentException = wrappedException;
				result = GreaterThanString(ALeft, ARight);
				Borland.Delphi.Units.System.CurrentException = null;
			}
			return result;
		}

		/// <summary>
		/// Both operands are converted before comparing, so a failure in either one moves the whole
		/// comparison on to Double.
		/// </summary>
		private static bool GreaterThanDecimal([Variant] [In] object ALeft, [Variant] [In] object ARight)
		{
			bool result;
			try
			{
				decimal d = ToDecimal(ALeft);
				decimal d2 = ToDecimal(ARight);
				result = d > d2;
			}
			catch (Exception obj)
			{
				object wrappedException = (obj is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)obj).WrappedException : obj;
				Borland.Delphi.Units.System.CurrentException = wrappedException;
				result = GreaterThanDouble(ALeft, ARight);
				Borland.Delphi.Units.System.CurrentException = null;
			}
			return result;
		}

		/// <summary>
		/// Int64 step; it falls back to Decimal, which holds every Int64 value exactly, unlike
		/// Double.
		/// </summary>
		private static bool GreaterThanInt64([Variant] [In] object ALeft, [Variant] [In] object ARight)
		{
			bool result;
			try
			{
				result = ToInt64(ALeft) > ToInt64(ARight);
			}
			catch (Exception obj)
			{
				object wrappedException = (obj is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)obj).WrappedException : obj;
				Borland.Delphi.Units.System.CurrentException = wrappedException;
				result = GreaterThanDecimal(ALeft, ARight);
				Borland.Delphi.Units.System.CurrentException = null;
			}
			return result;
		}

		/// <summary>
		/// The UInt64 step skips the signed Int64 step and goes straight to Decimal, whose range
		/// covers both 64-bit types.
		/// </summary>
		private static bool GreaterThanUInt64([Variant] [In] object ALeft, [Variant] [In] object ARight)
		{
			bool result;
			try
			{
				result = ToUInt64(ALeft) > ToUInt64(ARight);
			}
			catch (Exception obj)
			{
				object wrappedException = (obj is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)obj).WrappedException : obj;
				Borland.Delphi.Units.System.CurrentException = wrappedException;
				result = GreaterThanDecimal(ALeft, ARight);
				Borland.Delphi.Units.System.CurrentException = null;
			}
			return result;
		}

		/// <summary>
		/// Signed entry for greater-than: Int32, Int64, Decimal, Double, then String, each tried
		/// only when the one before throws.
		/// </summary>
		private static bool GreaterThanInt([Variant] [In] object ALeft, [Variant] [In] object ARight)
		{
			bool result;
			try
			{
				result = ToInt32(ALeft) > ToInt32(ARight);
			}
			catch (Exception obj)
			{
				object wrappedException = (obj is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)obj).WrappedException : obj;
				Borland.Delphi.Units.System.CurrentException = wrappedException;
				result = GreaterThanInt64(ALeft, ARight);
				Borland.Delphi.Units.System.CurrentException = null;
			}
			return result;
		}

		/// <summary>
		/// Unsigned entry: UInt32, then UInt64, joining the signed chain at Decimal.
		/// </summary>
		private static bool GreaterThanUInt([Variant] [In] object ALeft, [Variant] [In] object ARight)
		{
			bool result;
			try
			{
				result = ToUInt32(ALeft) > ToUInt32(ARight);
			}
			catch (Exception obj)
			{
				object wrappedException = (obj is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)obj).WrappedException : obj;
				Borland.Delphi.Units.System.CurrentException = wrappedException;
				result = GreaterThanUInt64(ALeft, ARight);
				Borland.Delphi.Units.System.CurrentException = null;
			}
			return result;
		}

		/// <summary>
		/// The greater-than-or-equal chain mirrors the greater-than chain step for step, ending
		/// here with a CompareStrings result of zero or more and the same unhandled-operation path.
		/// </summary>
		private static bool GreaterThanOrEqualString([Variant] [In] object ALeft, [Variant] [In] object ARight)
		{
			bool result;
			try
			{
				result = Borland.Delphi.Units.System.CompareStrings(ToString(ALeft), ToString(ARight)) >= 0;
			}
			catch (Exception obj)
			{
				Borland.Delphi.Units.System.CurrentException = obj;
				Exception exception = obj;
				UnhandledOperationException(exception, "GreaterThanOrEqual", ALeft, ARight);
				result = false;
				Borland.Delphi.Units.System.CurrentException = null;
			}
			return result;
		}

		private static bool GreaterThanOrEqualDouble([Variant] [In] object ALeft, [Variant] [In] object ARight)
		{
			bool result;
			try
			{
				result = ToDouble(ALeft) >= ToDouble(ARight);
			}
			catch (Exception obj)
			{
				object wrappedException = (obj is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)obj).WrappedException : obj;
				Borland.Delphi.Units.System.CurrentException = wrappedException;
				result = GreaterThanOrEqualString(ALeft, ARight);
				Borland.Delphi.Units.System.CurrentException = null;
			}
			return result;
		}

		private static bool GreaterThanOrEqualDecimal([Variant] [In] object ALeft, [Variant] [In] object ARight)
		{
			bool result;
			try
			{
				decimal d = ToDecimal(ALeft);
				decimal d2 = ToDecimal(ARight);
				result = d >= d2;
			}
			catch (Exception obj)
			{
				object wrappedException = (obj is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)obj).WrappedException : obj;
				Borland.Delphi.Units.System.CurrentException = wrappedException;
				result = GreaterThanOrEqualDouble(ALeft, ARight);
				Borland.Delphi.Units.System.CurrentException = null;
			}
			return result;
		}

		private static bool GreaterThanOrEqualInt64([Variant] [In] object ALeft, [Variant] [In] object ARight)
		{
			bool result;
			try
			{
				result = ToInt64(ALeft) >= ToInt64(ARight);
			}
			catch (Exception obj)
			{
				object wrappedException = (obj is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)obj).WrappedException : obj;
				Borland.Delphi.Units.System.CurrentException = wrappedException;
				result = GreaterThanOrEqualDecimal(ALeft, ARight);
				Borland.Delphi.Units.System.CurrentException = null;
			}
			return result;
		}

		private static bool GreaterThanOrEqualUInt64([Variant] [In] object ALeft, [Variant] [In] object ARight)
		{
			bool result;
			try
			{
				result = ToUInt64(ALeft) >= ToUInt64(ARight);
			}
			catch (Exception obj)
			{
				object wrappedException = (obj is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)obj).WrappedException : obj;
				Borland.Delphi.Units.System.CurrentException = wrappedException;
				result = GreaterThanOrEqualDecimal(ALeft, ARight);
				Borland.Delphi.Units.System.CurrentException = null;
			}
			return result;
		}

		private static bool GreaterThanOrEqualInt([Variant] [In] object ALeft, [Variant] [In] object ARight)
		{
			bool result;
			try
			{
				result = ToInt32(ALeft) >= ToInt32(ARight);
			}
			catch (Exception obj)
			{
				object wrappedException = (obj is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)obj).WrappedException : obj;
				Borland.Delphi.Units.System.CurrentException = wrappedException;
				result = GreaterThanOrEqualInt64(ALeft, ARight);
				Borland.Delphi.Units.System.CurrentException = null;
			}
			return result;
		}

		private static bool GreaterThanOrEqualUInt([Variant] [In] object ALeft, [Variant] [In] object ARight)
		{
			bool result;
			try
			{
				result = ToUInt32(ALeft) >= ToUInt32(ARight);
			}
			catch (Exception obj)
			{
				object wrappedException = (obj is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)obj).WrappedException : obj;
				Borland.Delphi.Units.System.CurrentException = wrappedException;
				result = GreaterThanOrEqualUInt64(ALeft, ARight);
				Borland.Delphi.Units.System.CurrentException = null;
			}
			return result;
		}

		/// <summary>
		/// Converts text to a double by trying, in order, a float parse, an Int64 parse, a
		/// TDateTime parse and finally a boolean read through StrToBool; for example, "12.5" stops
		/// at the first step.
		/// </summary>
		private static double StrToFloat([In] string AValue)
		{
			double result;
			if (!SysUtils.TryStrToFloat(AValue, out result))
			{
				long num;
				if (SysUtils.TryStrToInt64(AValue, out num))
				{
					// An integer string that the float parse rejects is still accepted here and
					// widened to a double.
					result = num;
				}
				else
				{
					try
					{
						// A date string yields the TDateTime's numeric value; if parsing throws,
						// the boolean step runs, and any exception from StrToBool leaves this
						// method.
						result = (double)TDateTime.Parse(AValue);
					}
					catch (Exception obj)
					{
						object wrappedException = (obj is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)obj).WrappedException : obj;
						Borland.Delphi.Units.System.CurrentException = wrappedException;
						// Reached only when the date parse throws; the boolean becomes the value
						// BooleanAsInteger returns.
						result = BooleanAsInteger(SysUtils.StrToBool(AValue, true));
						Borland.Delphi.Units.System.CurrentException = null;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Tries a boolean parse first, then an Int64 where any non-zero value is true ("5" gives
		/// true, "0" false), then a date compared with zero. There is no catch, so any exception
		/// from TDateTime.Parse reaches the caller.
		/// </summary>
		private static bool StrToBoolean([In] string AValue)
		{
			bool result;
			if (!SysUtils.TryStrToBool(AValue, out result, false))
			{
				long num;
				if (SysUtils.TryStrToInt64(AValue, out num))
				{
					result = num != 0L;
				}
				else
				{
					result = TDateTime.Parse(AValue) != (TDateTime)0;
				}
			}
			return result;
		}

		/// <summary>
		/// decimal.Parse comes first, so text within decimal's range keeps all its digits; only
		/// when it throws do the float, Int64, date and boolean steps run.
		/// </summary>
		private static decimal StrToDecimal([In] string AValue)
		{
			decimal result;
			try
			{
				result = decimal.Parse(AValue);
			}
			catch (Exception obj)
			{
				object wrappedException = (obj is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)obj).WrappedException : obj;
				Borland.Delphi.Units.System.CurrentException = wrappedException;
				double value;
				if (SysUtils.TryStrToFloat(AValue, out value))
				{
					result = new decimal(value);
				}
				else
				{
					long num;
					if (SysUtils.TryStrToInt64(AValue, out num))
					{
						result = num;
					}
					else
					{
						try
						{
							// A date becomes its numeric TDateTime value, passed through double
							// into decimal.
							result = new decimal((double)TDateTime.Parse(AValue));
						}
						catch (Exception obj2)
						{
							object wrappedException2 = (obj2 is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)obj2).WrappedException : obj2;
							Borland.Delphi.Units.System.CurrentException = wrappedException2;
							result = BooleanAsInteger(SysUtils.StrToBool(AValue, true));
							Borland.Delphi.Units.System.CurrentException = null;
						}
					}
				}
				// Resets the outer CurrentException after whichever fallback produced the result.
				Borland.Delphi.Units.System.CurrentException = null;
			}
			return result;
		}

		/// <summary>
		/// Parses an Int32, or else rounds a float, or else rounds a date, or else reads a boolean.
		/// </summary>
		private static int StrToInteger([In] string AValue)
		{
			int result;
			if (!SysUtils.TryStrToInt(AValue, out result))
			{
				double num;
				if (SysUtils.TryStrToFloat(AValue, out num))
				{
					// Math.Round rounds halves to even, so "2.5" gives 2 and "3.5" gives 4; the
					// checked cast throws OverflowException for values beyond the Int64 range.
					long num2 = checked((long)Math.Round(num));
					// Adding 2^31 shifts the Int32 range onto 0..4294967295, so one unsigned
					// compare rejects both ends. For example, 2147483648 becomes 4294967296 and
					// fails, and -2147483649 becomes -1, which as a ulong is far above the limit.
					if ((ulong)(num2 + 2147483648L) > 4294967295ul)
					{
						throw (Exception)Borland.Delphi.Units.System.@__RaiseOverflowException();
					}
					result = (int)num2;
				}
				else
				{
					try
					{
						long num3 = TDateTime.op_Round(TDateTime.Parse(AValue));
						// The overflow raised here is inside the try, so it is caught below and
						// the string is then read as a boolean; the float branch's overflow
						// instead leaves the method.
						if ((ulong)(num3 + 2147483648L) > 4294967295ul)
						{
							throw (Exception)Borland.Delphi.Units.System.@__RaiseOverflowException();
						}
						result = (int)num3;
					}
					catch (Exception obj)
					{
						object wrappedException = (obj is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)obj).WrappedException : obj;
						Borland.Delphi.Units.System.CurrentException = wrappedException;
						result = BooleanAsInteger(SysUtils.StrToBool(AValue, true));
						Borland.Delphi.Units.System.CurrentException = null;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Unsigned version of StrToInteger, with the same order of attempts.
		/// </summary>
		private static uint StrToCardinal([In] string AValue)
		{
			uint result;
			if (!SysUtils.TryStrToLongWord(AValue, out result))
			{
				double num;
				if (SysUtils.TryStrToFloat(AValue, out num))
				{
					long num2 = checked((long)Math.Round(num));
					// Casting to ulong turns any negative value into one far above 4294967295, so
					// -1 is rejected along with anything above the uint maximum.
					if ((ulong)num2 > 4294967295ul)
					{
						throw (Exception)Borland.Delphi.Units.System.@__RaiseOverflowException();
					}
					result = (uint)num2;
				}
				else
				{
					try
					{
						long num3 = TDateTime.op_Round(TDateTime.Parse(AValue));
						if ((ulong)num3 > 4294967295ul)
						{
							throw (Exception)Borland.Delphi.Units.System.@__RaiseOverflowException();
						}
						result = (uint)num3;
					}
					catch (Exception obj)
					{
						object wrappedException = (obj is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)obj).WrappedException : obj;
						Borland.Delphi.Units.System.CurrentException = wrappedException;
						// Math.Abs keeps the value from the boolean step non-negative before it is
						// cast to uint.
						int num4 = Math.Abs(BooleanAsInteger(SysUtils.StrToBool(AValue, true)));
						if (num4 < 0)
						{
							throw (Exception)Borland.Delphi.Units.System.@__RaiseOverflowException();
						}
						result = (uint)num4;
						Borland.Delphi.Units.System.CurrentException = null;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Tries an Int64 parse, then a rounded float, then a rounded date, then a boolean; the
		/// float branch's checked cast throws OverflowException outside the long range.
		/// </summary>
		private static long StrToInt64([In] string AValue)
		{
			long result;
			if (!SysUtils.TryStrToInt64(AValue, out result))
			{
				double num;
				if (SysUtils.TryStrToFloat(AValue, out num))
				{
					result = checked((long)Math.Round(num));
				}
				else
				{
					try
					{
						result = TDateTime.op_Round(TDateTime.Parse(AValue));
					}
					catch (Exception obj)
					{
						object wrappedException = (obj is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)obj).WrappedException : obj;
						Borland.Delphi.Units.System.CurrentException = wrappedException;
						result = BooleanAsInteger(SysUtils.StrToBool(AValue, true));
						Borland.Delphi.Units.System.CurrentException = null;
					}
				}
			}
			return result;
		}

		private static ulong RoundToUInt64([In] double AValue)
		{
			// Math.Round rounds halves to even, then Convert.ToUInt64 throws OverflowException for
			// results below zero or above UInt64.MaxValue; -0.4 rounds to zero and passes, while
			// -1.0 throws.
			return Convert.ToUInt64(Math.Round(AValue));
		}

		private static ulong StrToUInt64([In] string AValue)
		{
			ulong result;
			if (!SysUtils.TryStrToUInt64(AValue, out result))
			{
				double num;
				if (SysUtils.TryStrToFloat(AValue, out num))
				{
					result = RoundToUInt64(num);
				}
				else
				{
					try
					{
						// An overflow from the rounding here is caught below like a parse failure,
						// sending the string to the boolean step.
						result = RoundToUInt64((double)TDateTime.Parse(AValue));
					}
					catch (Exception obj)
					{
						object wrappedException = (obj is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)obj).WrappedException : obj;
						Borland.Delphi.Units.System.CurrentException = wrappedException;
						// Math.Abs makes the boolean step's value non-negative before it becomes a
						// ulong.
						long num2 = Math.Abs(BooleanAsInteger(SysUtils.StrToBool(AValue, true)));
						if ((ulong)num2 > 9223372036854775807ul)
						{
							throw (Exception)Borland.Delphi.Units.System.@__RaiseOverflowException();
						}
						result = (ulong)num2;
						Borland.Delphi.Units.System.CurrentException = null;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Currency counterpart: TryStrToCurr first, then Int64, then the date's OLE Automation
		/// value, then a boolean.
		/// </summary>
		private static Currency StrToCurrency([In] string AValue)
		{
			Currency result;
			if (!SysUtils.TryStrToCurr(AValue, out result))
			{
				long num;
				if (SysUtils.TryStrToInt64(AValue, out num))
				{
					result = (Currency)num;
				}
				else
				{
					try
					{
						result = (Currency)TDateTime.Parse(AValue).ToOADate();
					}
					catch (Exception obj)
					{
						object wrappedException = (obj is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)obj).WrappedException : obj;
						Borland.Delphi.Units.System.CurrentException = wrappedException;
						result = (Currency)BooleanAsInteger(SysUtils.StrToBool(AValue, true));
						Borland.Delphi.Units.System.CurrentException = null;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Follows the same order of attempts as StrToFloat and gives the same result for the same
		/// input.
		/// </summary>
		private static double StrToVariantFloat([In] string AValue)
		{
			double result;
			if (!SysUtils.TryStrToFloat(AValue, out result))
			{
				long num;
				if (SysUtils.TryStrToInt64(AValue, out num))
				{
					result = num;
				}
				else
				{
					try
					{
						result = (double)TDateTime.Parse(AValue);
					}
					catch (Exception obj)
					{
						object wrappedException = (obj is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)obj).WrappedException : obj;
						Borland.Delphi.Units.System.CurrentException = wrappedException;
						result = BooleanAsInteger(SysUtils.StrToBool(AValue, true));
						Borland.Delphi.Units.System.CurrentException = null;
					}
				}
			}
			return result;
		}
	}
}
