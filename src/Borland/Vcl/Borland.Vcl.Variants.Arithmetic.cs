/*
 * Implements arithmetic, negation, NOT and cast operations on variant values as fallback chains,
 * plus conversions to AnsiString, WordBool and LongBool and indexed access to the wrapped
 * FInstance. Each operation first tries the narrowest typed form. Any exception moves it to the
 * next wider form: Int32 to Int64 to Decimal to Double, or UInt32 to UInt64 to Decimal to Double.
 * The Double step is the end of the chain; it passes the failure to UnhandledOperationException
 * and yields Unassigned. While each fallback runs, the caught object sits in
 * Borland.Delphi.Units.System.CurrentException, which is reset to null afterwards. CheckFinite
 * turns NaN and infinity into OverflowException so that floating-point results can also trigger a
 * fallback.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Delphi.Units;

namespace Borland.Vcl
{
	public partial class VariantHelper : TClassHelperBase
	{
		/// <summary>
		/// Converts to text with VariantHelper.ToString, then turns that string into the byte form
		/// that AnsiString keeps in its Data field.
		/// </summary>
		[TMethod(32u)]
		public static AnsiString ToAnsiString([In][Variant] object AValue)
		{
			AnsiString result;
			result.Data = Borland.Delphi.Units.System.StringToBytes(VariantHelper.ToString(AValue));
			return result;
		}

		/// <summary>
		/// A true value becomes -1, with every bit of the 16-bit value set, and false becomes 0.
		/// For example, true gives BooleanAsInteger-free 1, which is negated to -1 and cast to
		/// short.
		/// </summary>
		[TMethod(32u)]
		public static WordBool ToWordBool([In][Variant] object AValue)
		{
			return (WordBool)(short)(-(VariantHelper.ToBoolean(AValue) ? 1 : 0));
		}

		/// <summary>
		/// Same mapping as ToWordBool but 32 bits wide: true gives -1 and false gives 0.
		/// </summary>
		[TMethod(32u)]
		public static LongBool ToLongBool([In][Variant] object AValue)
		{
			return (LongBool)(-(VariantHelper.ToBoolean(AValue) ? 1 : 0));
		}

		public VariantHelper()
		{
		}

		/// <summary>
		/// Forwards the index array and value to the static set_Items, acting on the wrapped
		/// FInstance rather than on this helper object.
		/// </summary>
		[TMethod(129u)]
		public void SetItemAt([In] int[] AIndices, [In][Variant] object AValue)
		{
			VariantHelper.set_Items(this.FInstance, AIndices, AValue);
		}

		/// <summary>
		/// Reads from the wrapped FInstance through get_Items. Because the indices are params,
		/// callers can pass them one by one.
		/// </summary>
		[TMethod(129u)]
		[return: Variant]
		public object GetItemAt([In] params int[] AIndices)
		{
			return VariantHelper.get_Items(this.FInstance, AIndices);
		}

		/// <summary>
		/// Converts in two steps: first to string, then from string to the target system type. A
		/// value that is already a string goes to VarTypeCastError instead, because a second pass
		/// through string would not change it. Unassigned is the result if that call returns.
		/// </summary>
		[return: Variant]
		private static object CastViaString([In][Variant] object AValue, [In] Type ASystemType)
		{
			object result;
			if (AValue is string)
			{
				VariantHelper.VarTypeCastError(VariantHelper.VarType(AValue), VariantHelper.VarType(ASystemType));
				result = VariantHelper.Unassigned();
			}
			else
			{
				// The conversion runs without the flag that CopyAsSystemType takes as its third
				// argument, in both steps.
				result = VariantHelper.CopyAsSystemType(AValue, typeof(string), false);
				result = VariantHelper.CopyAsSystemType(result, ASystemType, false);
			}
			return result;
		}

		/// <summary>
		/// Casts by way of double, falling back to CastViaString if that fails. A value that is
		/// already a double skips the double step and goes straight to the string route.
		/// </summary>
		[return: Variant]
		private static object CastViaDouble([In][Variant] object AValue, [In] Type ASystemType)
		{
			object result;
			if (AValue is double)
			{
				result = VariantHelper.CastViaString(AValue, ASystemType);
			}
			else
			{
				try
				{
					result = VariantHelper.CopyAsSystemType(AValue, typeof(double), false);
					result = VariantHelper.CopyAsSystemType(result, ASystemType, false);
				}
				catch (Exception ex)
				{
					// A thrown object that is not an Exception arrives wrapped in
					// RuntimeWrappedException. The inner object is what goes into CurrentException.
					object obj = (ex is RuntimeWrappedException) ? ((RuntimeWrappedException)ex).WrappedException : ex;
					// CurrentException holds the caught object while the fallback runs and is set back to null
					// once the fallback returns. Keep this set-then-clear pair around every
					// fallback call.
					Borland.Delphi.Units.System.CurrentException = obj;
					result = VariantHelper.CastViaString(AValue, ASystemType);
					Borland.Delphi.Units.System.CurrentException = null;
				}
			}
			return result;
		}

		/// <summary>
		/// Tries numeric negation as a double first. If the value cannot be read as a number, or
		/// the result is not finite, it negates the value's boolean form instead. If both fail, the
		/// error is reported as a "Negative" operation and Unassigned is returned.
		/// </summary>
		[return: Variant]
		private static object NegateVariant([In][Variant] object AValue)
		{
			object result;
			try
			{
				double num = -VariantHelper.ToDouble(AValue);
				// CheckFinite throws on NaN or infinity, so those results also reach the boolean
				// fallback.
				result = VariantHelper.op_Implicit(VariantHelper.CheckFinite(num));
			}
			catch (Exception ex)
			{
				object obj = (ex is RuntimeWrappedException) ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Borland.Delphi.Units.System.CurrentException = obj;
				try
				{
					// The checked scope covers only the negation of the BooleanAsInteger result.
					// The narrowing cast to byte lies outside it.
					result = VariantHelper.op_Implicit((byte)checked(-VariantHelper.BooleanAsInteger(VariantHelper.ToBoolean(AValue))));
				}
				catch (Exception ex2)
				{
					// The inner failure replaces the outer one in CurrentException, so
					// UnhandledOperationException sees the boolean-conversion error.
					Borland.Delphi.Units.System.CurrentException = ex2;
					Exception e = ex2;
					VariantHelper.UnhandledOperationException(e, "Negative", AValue);
					result = VariantHelper.Unassigned();
					Borland.Delphi.Units.System.CurrentException = null;
				}
				// This reset runs after either inner path, so CurrentException is null again when
				// the method returns.
				Borland.Delphi.Units.System.CurrentException = null;
			}
			return result;
		}

		/// <summary>
		/// Negates through Int64 when the value fits and through double when it is larger than
		/// Int64.MaxValue. For example, an unsigned 9223372036854775808 is larger, so it becomes
		/// the double -9.223372036854775808E18.
		/// </summary>
		[return: Variant]
		private static object NegateNumeric([In][Variant] object AValue)
		{
			object result;
			if (VariantHelper.op_GreaterThan(AValue, VariantHelper.op_Implicit(9223372036854775807L)))
			{
				double num = -VariantHelper.ToDouble(AValue);
				result = VariantHelper.op_Implicit(VariantHelper.CheckFinite(num));
			}
			else
			{
				// With no catch here, a checked overflow goes to the caller. Int64.MinValue is the
				// one value whose negation overflows.
				result = VariantHelper.op_Implicit(checked(-VariantHelper.ToInt64(AValue)));
			}
			return result;
		}

		/// <summary>
		/// Joins the string forms of both operands. Any failure is reported as an "Add" operation
		/// and gives Unassigned.
		/// </summary>
		[return: Variant]
		private static object ConcatStrings([In][Variant] object ALeft, [In][Variant] object ARight)
		{
			object result;
			try
			{
				result = VariantHelper.op_Implicit(string.Concat(VariantHelper.ToString(ALeft), VariantHelper.ToString(ARight)));
			}
			catch (Exception ex)
			{
				Borland.Delphi.Units.System.CurrentException = ex;
				Exception e = ex;
				VariantHelper.UnhandledOperationException(e, "Add", ALeft, ARight);
				result = VariantHelper.Unassigned();
				Borland.Delphi.Units.System.CurrentException = null;
			}
			return result;
		}

		/// <summary>
		/// Last stage of the addition chains. The sum is computed in double. If that fails, or the
		/// sum is not finite, and either operand has VarType code 8 or 22, the operands are
		/// concatenated as strings instead. Otherwise the failure is reported as "Add".
		/// </summary>
		[return: Variant]
		private static object AddVariant([In][Variant] object ALeft, [In][Variant] object ARight)
		{
			object result;
			try
			{
				double num = VariantHelper.ToDouble(ALeft) + VariantHelper.ToDouble(ARight);
				result = VariantHelper.op_Implicit(VariantHelper.CheckFinite(num));
			}
			catch (Exception ex)
			{
				Borland.Delphi.Units.System.CurrentException = ex;
				Exception e = ex;
				int num2 = VariantHelper.VarType(ALeft);
				if (num2 == 8 || num2 == 22 || VariantHelper.VarType(ARight) == 8 || VariantHelper.VarType(ARight) == 22)
				{
					// CurrentException is still set while ConcatStrings runs. It is cleared only
					// after this branch, alongside the reporting branch.
					result = VariantHelper.ConcatStrings(ALeft, ARight);
				}
				else
				{
					VariantHelper.UnhandledOperationException(e, "Add", ALeft, ARight);
					result = VariantHelper.Unassigned();
				}
				Borland.Delphi.Units.System.CurrentException = null;
			}
			return result;
		}

		/// <summary>
		/// Adds in decimal. This keeps exact digits for values outside the Int64 and UInt64 ranges.
		/// On overflow or a failed conversion, it goes on to the double-based AddVariant.
		/// </summary>
		[return: Variant]
		private static object AddDecimal([In][Variant] object ALeft, [In][Variant] object ARight)
		{
			object result;
			try
			{
				result = VariantHelper.ToDecimal(ALeft) + VariantHelper.ToDecimal(ARight);
			}
			catch (Exception ex)
			{
				object obj = (ex is RuntimeWrappedException) ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Borland.Delphi.Units.System.CurrentException = obj;
				result = VariantHelper.AddVariant(ALeft, ARight);
				Borland.Delphi.Units.System.CurrentException = null;
			}
			return result;
		}

		/// <summary>
		/// Checked Int64 addition. For example, 9223372036854775807 + 1 overflows and is redone in
		/// decimal, giving 9223372036854775808.
		/// </summary>
		[return: Variant]
		private static object AddInt64([In][Variant] object ALeft, [In][Variant] object ARight)
		{
			object result;
			try
			{
				// The checked context makes an overflow throw OverflowException instead of
				// wrapping, and that exception is what moves control to the decimal stage.
				result = VariantHelper.op_Implicit(checked(VariantHelper.ToInt64(ALeft) + VariantHelper.ToInt64(ARight)));
			}
			catch (Exception ex)
			{
				object obj = (ex is RuntimeWrappedException) ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Borland.Delphi.Units.System.CurrentException = obj;
				result = VariantHelper.AddDecimal(ALeft, ARight);
				Borland.Delphi.Units.System.CurrentException = null;
			}
			return result;
		}

		/// <summary>
		/// Unsigned 64-bit addition that widens straight to decimal on overflow, because no wider
		/// unsigned integer type exists.
		/// </summary>
		[return: Variant]
		private static object AddUInt64([In][Variant] object ALeft, [In][Variant] object ARight)
		{
			object result;
			try
			{
				result = VariantHelper.op_Implicit(checked(VariantHelper.ToUInt64(ALeft) + VariantHelper.ToUInt64(ARight)));
			}
			catch (Exception ex)
			{
				object obj = (ex is RuntimeWrappedException) ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Borland.Delphi.Units.System.CurrentException = obj;
				result = VariantHelper.AddDecimal(ALeft, ARight);
				Borland.Delphi.Units.System.CurrentException = null;
			}
			return result;
		}

		/// <summary>
		/// Entry of the signed addition chain. For example, 2147483647 + 1 overflows Int32 and is
		/// redone by AddInt64 as 2147483648. A value that ToInt32 cannot convert also moves on to
		/// the next stage.
		/// </summary>
		[return: Variant]
		private static object AddInt32([In][Variant] object ALeft, [In][Variant] object ARight)
		{
			object result;
			try
			{
				result = VariantHelper.op_Implicit(checked(VariantHelper.ToInt32(ALeft) + VariantHelper.ToInt32(ARight)));
			}
			catch (Exception ex)
			{
				object obj = (ex is RuntimeWrappedException) ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Borland.Delphi.Units.System.CurrentException = obj;
				result = VariantHelper.AddInt64(ALeft, ARight);
				Borland.Delphi.Units.System.CurrentException = null;
			}
			return result;
		}

		/// <summary>
		/// Entry of the unsigned addition chain. For example, 4294967295 + 1 overflows UInt32 and
		/// AddUInt64 returns 4294967296.
		/// </summary>
		[return: Variant]
		private static object AddUInt32([In][Variant] object ALeft, [In][Variant] object ARight)
		{
			object result;
			try
			{
				result = VariantHelper.op_Implicit(checked(VariantHelper.ToUInt32(ALeft) + VariantHelper.ToUInt32(ARight)));
			}
			catch (Exception ex)
			{
				object obj = (ex is RuntimeWrappedException) ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Borland.Delphi.Units.System.CurrentException = obj;
				result = VariantHelper.AddUInt64(ALeft, ARight);
				Borland.Delphi.Units.System.CurrentException = null;
			}
			return result;
		}

		/// <summary>
		/// Last stage of the subtraction chains. Unlike AddVariant it has no string fallback, so
		/// any failure, including a non-finite difference, is reported as "Subtract".
		/// </summary>
		[return: Variant]
		private static object SubtractDouble([In][Variant] object ALeft, [In][Variant] object ARight)
		{
			object result;
			try
			{
				double num = VariantHelper.ToDouble(ALeft) - VariantHelper.ToDouble(ARight);
				result = VariantHelper.op_Implicit(VariantHelper.CheckFinite(num));
			}
			catch (Exception ex)
			{
				Borland.Delphi.Units.System.CurrentException = ex;
				Exception e = ex;
				VariantHelper.UnhandledOperationException(e, "Subtract", ALeft, ARight);
				result = VariantHelper.Unassigned();
				Borland.Delphi.Units.System.CurrentException = null;
			}
			return result;
		}

		/// <summary>
		/// Decimal subtraction. This is where unsigned operands that would go below zero get a
		/// signed result.
		/// </summary>
		[return: Variant]
		private static object SubtractDecimal([In][Variant] object ALeft, [In][Variant] object ARight)
		{
			object result;
			try
			{
				result = VariantHelper.ToDecimal(ALeft) - VariantHelper.ToDecimal(ARight);
			}
			catch (Exception ex)
			{
				object obj = (ex is RuntimeWrappedException) ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Borland.Delphi.Units.System.CurrentException = obj;
				result = VariantHelper.SubtractDouble(ALeft, ARight);
				Borland.Delphi.Units.System.CurrentException = null;
			}
			return result;
		}

		/// <summary>
		/// Checked signed subtraction. For example, -9223372036854775808 - 1 overflows and
		/// continues in decimal.
		/// </summary>
		[return: Variant]
		private static object SubtractInt64([In][Variant] object ALeft, [In][Variant] object ARight)
		{
			object result;
			try
			{
				result = VariantHelper.op_Implicit(checked(VariantHelper.ToInt64(ALeft) - VariantHelper.ToInt64(ARight)));
			}
			catch (Exception ex)
			{
				object obj = (ex is RuntimeWrappedException) ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Borland.Delphi.Units.System.CurrentException = obj;
				result = VariantHelper.SubtractDecimal(ALeft, ARight);
				Borland.Delphi.Units.System.CurrentException = null;
			}
			return result;
		}

		/// <summary>
		/// For example, 3 - 5 is below zero for UInt64, so the checked subtraction throws and
		/// SubtractDecimal returns -2.
		/// </summary>
		[return: Variant]
		private static object SubtractUInt64([In][Variant] object ALeft, [In][Variant] object ARight)
		{
			object result;
			try
			{
				result = VariantHelper.op_Implicit(checked(VariantHelper.ToUInt64(ALeft) - VariantHelper.ToUInt64(ARight)));
			}
			catch (Exception ex)
			{
				object obj = (ex is RuntimeWrappedException) ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Borland.Delphi.Units.System.CurrentException = obj;
				result = VariantHelper.SubtractDecimal(ALeft, ARight);
				Borland.Delphi.Units.System.CurrentException = null;
			}
			return result;
		}

		/// <summary>
		/// Entry of the signed subtraction chain. It widens to Int64 when the checked Int32
		/// difference overflows.
		/// </summary>
		[return: Variant]
		private static object SubtractInt32([In][Variant] object ALeft, [In][Variant] object ARight)
		{
			object result;
			try
			{
				result = VariantHelper.op_Implicit(checked(VariantHelper.ToInt32(ALeft) - VariantHelper.ToInt32(ARight)));
			}
			catch (Exception ex)
			{
				object obj = (ex is RuntimeWrappedException) ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Borland.Delphi.Units.System.CurrentException = obj;
				result = VariantHelper.SubtractInt64(ALeft, ARight);
				Borland.Delphi.Units.System.CurrentException = null;
			}
			return result;
		}

		/// <summary>
		/// Entry of the unsigned subtraction chain. 3 - 5 fails here, fails again in
		/// SubtractUInt64, and only the decimal stage returns -2.
		/// </summary>
		[return: Variant]
		private static object SubtractUInt32([In][Variant] object ALeft, [In][Variant] object ARight)
		{
			object result;
			try
			{
				result = VariantHelper.op_Implicit(checked(VariantHelper.ToUInt32(ALeft) - VariantHelper.ToUInt32(ARight)));
			}
			catch (Exception ex)
			{
				object obj = (ex is RuntimeWrappedException) ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Borland.Delphi.Units.System.CurrentException = obj;
				result = VariantHelper.SubtractUInt64(ALeft, ARight);
				Borland.Delphi.Units.System.CurrentException = null;
			}
			return result;
		}

		/// <summary>
		/// Last stage of the multiplication chains. A product too large for double becomes
		/// infinity, which CheckFinite rejects, and the failure is reported as "Multiply".
		/// </summary>
		[return: Variant]
		private static object MultiplyDouble([In][Variant] object ALeft, [In][Variant] object ARight)
		{
			object result;
			try
			{
				double num = VariantHelper.ToDouble(ALeft) * VariantHelper.ToDouble(ARight);
				result = VariantHelper.op_Implicit(VariantHelper.CheckFinite(num));
			}
			catch (Exception ex)
			{
				Borland.Delphi.Units.System.CurrentException = ex;
				Exception e = ex;
				VariantHelper.UnhandledOperationException(e, "Multiply", ALeft, ARight);
				result = VariantHelper.Unassigned();
				Borland.Delphi.Units.System.CurrentException = null;
			}
			return result;
		}

		/// <summary>
		/// Decimal multiplication. It falls back to double when the product is beyond the decimal
		/// range or the operands cannot be read as decimal.
		/// </summary>
		[return: Variant]
		private static object MultiplyDecimal([In][Variant] object ALeft, [In][Variant] object ARight)
		{
			object result;
			try
			{
				result = VariantHelper.ToDecimal(ALeft) * VariantHelper.ToDecimal(ARight);
			}
			catch (Exception ex)
			{
				object obj = (ex is RuntimeWrappedException) ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Borland.Delphi.Units.System.CurrentException = obj;
				result = VariantHelper.MultiplyDouble(ALeft, ARight);
				Borland.Delphi.Units.System.CurrentException = null;
			}
			return result;
		}

		/// <summary>
		/// Checked Int64 product. It widens to decimal on overflow.
		/// </summary>
		[return: Variant]
		private static object MultiplyInt64([In][Variant] object ALeft, [In][Variant] object ARight)
		{
			object result;
			try
			{
				result = VariantHelper.op_Implicit(checked(VariantHelper.ToInt64(ALeft) * VariantHelper.ToInt64(ARight)));
			}
			catch (Exception ex)
			{
				object obj = (ex is RuntimeWrappedException) ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Borland.Delphi.Units.System.CurrentException = obj;
				result = VariantHelper.MultiplyDecimal(ALeft, ARight);
				Borland.Delphi.Units.System.CurrentException = null;
			}
			return result;
		}

		/// <summary>
		/// Checked UInt64 product. It widens to decimal on overflow.
		/// </summary>
		[return: Variant]
		private static object MultiplyUInt64([In][Variant] object ALeft, [In][Variant] object ARight)
		{
			object result;
			try
			{
				result = VariantHelper.op_Implicit(checked(VariantHelper.ToUInt64(ALeft) * VariantHelper.ToUInt64(ARight)));
			}
			catch (Exception ex)
			{
				object obj = (ex is RuntimeWrappedException) ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Borland.Delphi.Units.System.CurrentException = obj;
				result = VariantHelper.MultiplyDecimal(ALeft, ARight);
				Borland.Delphi.Units.System.CurrentException = null;
			}
			return result;
		}

		/// <summary>
		/// Entry of the signed multiplication chain. For example, 65536 * 65536 = 4294967296
		/// overflows Int32 and is returned by MultiplyInt64.
		/// </summary>
		[return: Variant]
		private static object MultiplyInt32([In][Variant] object ALeft, [In][Variant] object ARight)
		{
			object result;
			try
			{
				result = VariantHelper.op_Implicit(checked(VariantHelper.ToInt32(ALeft) * VariantHelper.ToInt32(ARight)));
			}
			catch (Exception ex)
			{
				object obj = (ex is RuntimeWrappedException) ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Borland.Delphi.Units.System.CurrentException = obj;
				result = VariantHelper.MultiplyInt64(ALeft, ARight);
				Borland.Delphi.Units.System.CurrentException = null;
			}
			return result;
		}

		/// <summary>
		/// Entry of the unsigned multiplication chain. It widens to UInt64 on a checked overflow.
		/// </summary>
		[return: Variant]
		private static object MultiplyUInt32([In][Variant] object ALeft, [In][Variant] object ARight)
		{
			object result;
			try
			{
				result = VariantHelper.op_Implicit(checked(VariantHelper.ToUInt32(ALeft) * VariantHelper.ToUInt32(ARight)));
			}
			catch (Exception ex)
			{
				object obj = (ex is RuntimeWrappedException) ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Borland.Delphi.Units.System.CurrentException = obj;
				result = VariantHelper.MultiplyUInt64(ALeft, ARight);
				Borland.Delphi.Units.System.CurrentException = null;
			}
			return result;
		}

		/// <summary>
		/// Last stage of the division chains. Double division by zero gives infinity or NaN rather
		/// than an exception, so the zero divisor is checked first. Any exception raised by
		/// VarDivideByZeroError or CheckFinite is handled by the catch below and reported as
		/// "Divide".
		/// </summary>
		[return: Variant]
		private static object DivideDouble([In][Variant] object ALeft, [In][Variant] object ARight)
		{
			object result;
			try
			{
				double num = VariantHelper.ToDouble(ARight);
				if (num == 0.0)
				{
					VariantHelper.VarDivideByZeroError();
				}
				double num2 = VariantHelper.ToDouble(ALeft) / num;
				result = VariantHelper.op_Implicit(VariantHelper.CheckFinite(num2));
			}
			catch (Exception ex)
			{
				Borland.Delphi.Units.System.CurrentException = ex;
				Exception e = ex;
				VariantHelper.UnhandledOperationException(e, "Divide", ALeft, ARight);
				result = VariantHelper.Unassigned();
				Borland.Delphi.Units.System.CurrentException = null;
			}
			return result;
		}

		/// <summary>
		/// Decimal division throws DivideByZeroException on a zero divisor. Control then reaches
		/// DivideDouble, where the zero check is done. A successful result stays decimal; for
		/// example, 1 / 3 gives 0.3333333333333333333333333333.
		/// </summary>
		[return: Variant]
		private static object DivideDecimal([In][Variant] object ALeft, [In][Variant] object ARight)
		{
			object result;
			try
			{
				result = VariantHelper.ToDecimal(ALeft) / VariantHelper.ToDecimal(ARight);
			}
			catch (Exception ex)
			{
				object obj = (ex is RuntimeWrappedException) ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Borland.Delphi.Units.System.CurrentException = obj;
				result = VariantHelper.DivideDouble(ALeft, ARight);
				Borland.Delphi.Units.System.CurrentException = null;
			}
			return result;
		}

		/// <summary>
		/// Reads both operands as Int64 but divides in double, so the quotient is fractional. For
		/// example, 7 / 2 gives 3.5. A zero divisor gives infinity or NaN, which CheckFinite turns
		/// into an exception that passes control on to DivideDecimal.
		/// </summary>
		[return: Variant]
		private static object DivideInt64([In][Variant] object ALeft, [In][Variant] object ARight)
		{
			object result;
			try
			{
				double num = (double)VariantHelper.ToInt64(ALeft);
				double num2 = VariantHelper.CheckFinite(num);
				double num3 = (double)VariantHelper.ToInt64(ARight);
				double num4 = num2 / VariantHelper.CheckFinite(num3);
				result = VariantHelper.op_Implicit(VariantHelper.CheckFinite(num4));
			}
			catch (Exception ex)
			{
				object obj = (ex is RuntimeWrappedException) ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Borland.Delphi.Units.System.CurrentException = obj;
				result = VariantHelper.DivideDecimal(ALeft, ARight);
				Borland.Delphi.Units.System.CurrentException = null;
			}
			return result;
		}

		/// <summary>
		/// Same as DivideInt64 but reads the operands as UInt64. A failure goes on to
		/// DivideDecimal.
		/// </summary>
		[return: Variant]
		private static object DivideUInt64([In][Variant] object ALeft, [In][Variant] object ARight)
		{
			object result;
			try
			{
				double num = (double)VariantHelper.ToUInt64(ALeft);
				double num2 = VariantHelper.CheckFinite(num);
				double num3 = (double)VariantHelper.ToUInt64(ARight);
				double num4 = num2 / VariantHelper.CheckFinite(num3);
				result = VariantHelper.op_Implicit(VariantHelper.CheckFinite(num4));
			}
			catch (Exception ex)
			{
				object obj = (ex is RuntimeWrappedException) ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Borland.Delphi.Units.System.CurrentException = obj;
				result = VariantHelper.DivideDecimal(ALeft, ARight);
				Borland.Delphi.Units.System.CurrentException = null;
			}
			return result;
		}

		/// <summary>
		/// Entry of the signed division chain; the result is a double. For example, 1 / 0 gives
		/// +infinity here, and CheckFinite throws. DivideInt64 fails the same way, DivideDecimal
		/// throws DivideByZeroException, and DivideDouble finally calls VarDivideByZeroError.
		/// </summary>
		[return: Variant]
		private static object DivideInt32([In][Variant] object ALeft, [In][Variant] object ARight)
		{
			object result;
			try
			{
				double num = (double)VariantHelper.ToInt32(ALeft) / (double)VariantHelper.ToInt32(ARight);
				result = VariantHelper.op_Implicit(VariantHelper.CheckFinite(num));
			}
			catch (Exception ex)
			{
				object obj = (ex is RuntimeWrappedException) ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Borland.Delphi.Units.System.CurrentException = obj;
				result = VariantHelper.DivideInt64(ALeft, ARight);
				Borland.Delphi.Units.System.CurrentException = null;
			}
			return result;
		}

		/// <summary>
		/// Entry of the unsigned division chain. It follows the same route as DivideInt32 but
		/// through DivideUInt64.
		/// </summary>
		[return: Variant]
		private static object DivideUInt32([In][Variant] object ALeft, [In][Variant] object ARight)
		{
			object result;
			try
			{
				double num = (double)VariantHelper.ToUInt32(ALeft) / (double)VariantHelper.ToUInt32(ARight);
				result = VariantHelper.op_Implicit(VariantHelper.CheckFinite(num));
			}
			catch (Exception ex)
			{
				object obj = (ex is RuntimeWrappedException) ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Borland.Delphi.Units.System.CurrentException = obj;
				result = VariantHelper.DivideUInt64(ALeft, ARight);
				Borland.Delphi.Units.System.CurrentException = null;
			}
			return result;
		}

		/// <summary>
		/// Last stage of the integer-division chains. It divides in double and passes the quotient
		/// to Trunc. For example, 7.5 / 2 = 3.75 gives 3. A zero divisor is checked first, as in
		/// DivideDouble, and failures are reported as "IntDivide".
		/// </summary>
		[return: Variant]
		private static object IntegerDivideDouble([In][Variant] object ALeft, [In][Variant] object ARight)
		{
			object result;
			try
			{
				double num = VariantHelper.ToDouble(ARight);
				if (num == 0.0)
				{
					VariantHelper.VarDivideByZeroError();
				}
				result = VariantHelper.op_Implicit(Borland.Delphi.Units.System.Trunc(VariantHelper.ToDouble(ALeft) / num));
			}
			catch (Exception ex)
			{
				Borland.Delphi.Units.System.CurrentException = ex;
				Exception e = ex;
				VariantHelper.UnhandledOperationException(e, "IntDivide", ALeft, ARight);
				result = VariantHelper.Unassigned();
				Borland.Delphi.Units.System.CurrentException = null;
			}
			return result;
		}

		/// <summary>
		/// Math.Truncate on a decimal drops the fraction toward zero, so -7 / 2 = -3.5 gives -3.
		/// The result stays decimal. A zero divisor throws and passes control on to the double
		/// stage.
		/// </summary>
		[return: Variant]
		private static object IntegerDivideDecimal([In][Variant] object ALeft, [In][Variant] object ARight)
		{
			object result;
			try
			{
				result = Math.Truncate(VariantHelper.ToDecimal(ALeft) / VariantHelper.ToDecimal(ARight));
			}
			catch (Exception ex)
			{
				object obj = (ex is RuntimeWrappedException) ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Borland.Delphi.Units.System.CurrentException = obj;
				result = VariantHelper.IntegerDivideDouble(ALeft, ARight);
				Borland.Delphi.Units.System.CurrentException = null;
			}
			return result;
		}

		/// <summary>
		/// Integer division in C# truncates toward zero. A zero divisor throws
		/// DivideByZeroException, and Int64.MinValue / -1 throws OverflowException. In both cases
		/// control goes on to the decimal stage, which returns 9223372036854775808 for the second
		/// case.
		/// </summary>
		[return: Variant]
		private static object IntegerDivideInt64([In][Variant] object ALeft, [In][Variant] object ARight)
		{
			object result;
			try
			{
				result = VariantHelper.op_Implicit(VariantHelper.ToInt64(ALeft) / VariantHelper.ToInt64(ARight));
			}
			catch (Exception ex)
			{
				object obj = (ex is RuntimeWrappedException) ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Borland.Delphi.Units.System.CurrentException = obj;
				result = VariantHelper.IntegerDivideDecimal(ALeft, ARight);
				Borland.Delphi.Units.System.CurrentException = null;
			}
			return result;
		}

		/// <summary>
		/// Unsigned integer division. Only a zero divisor or a failed conversion leads to the
		/// decimal stage.
		/// </summary>
		[return: Variant]
		private static object IntegerDivideUInt64([In][Variant] object ALeft, [In][Variant] object ARight)
		{
			object result;
			try
			{
				result = VariantHelper.op_Implicit(VariantHelper.ToUInt64(ALeft) / VariantHelper.ToUInt64(ARight));
			}
			catch (Exception ex)
			{
				object obj = (ex is RuntimeWrappedException) ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Borland.Delphi.Units.System.CurrentException = obj;
				result = VariantHelper.IntegerDivideDecimal(ALeft, ARight);
				Borland.Delphi.Units.System.CurrentException = null;
			}
			return result;
		}

		/// <summary>
		/// Entry of the signed integer-division chain. For example, -2147483648 / -1 cannot be held
		/// in Int32 and throws, and IntegerDivideInt64 returns 2147483648.
		/// </summary>
		[return: Variant]
		private static object IntegerDivideInt32([In][Variant] object ALeft, [In][Variant] object ARight)
		{
			object result;
			try
			{
				result = VariantHelper.op_Implicit(VariantHelper.ToInt32(ALeft) / VariantHelper.ToInt32(ARight));
			}
			catch (Exception ex)
			{
				object obj = (ex is RuntimeWrappedException) ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Borland.Delphi.Units.System.CurrentException = obj;
				result = VariantHelper.IntegerDivideInt64(ALeft, ARight);
				Borland.Delphi.Units.System.CurrentException = null;
			}
			return result;
		}

		/// <summary>
		/// Entry of the unsigned integer-division chain. It widens to UInt64 when the Int32-sized
		/// step fails.
		/// </summary>
		[return: Variant]
		private static object IntegerDivideUInt32([In][Variant] object ALeft, [In][Variant] object ARight)
		{
			object result;
			try
			{
				result = VariantHelper.op_Implicit(VariantHelper.ToUInt32(ALeft) / VariantHelper.ToUInt32(ARight));
			}
			catch (Exception ex)
			{
				object obj = (ex is RuntimeWrappedException) ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Borland.Delphi.Units.System.CurrentException = obj;
				result = VariantHelper.IntegerDivideUInt64(ALeft, ARight);
				Borland.Delphi.Units.System.CurrentException = null;
			}
			return result;
		}

		/// <summary>
		/// Last stage of the remainder chains. Math.IEEERemainder rounds the quotient to the
		/// nearest integer rather than truncating it, so 5 and 3 give -1 here where the integer and
		/// decimal stages give 2. A zero divisor is checked first because IEEERemainder returns NaN
		/// instead of throwing.
		/// </summary>
		[return: Variant]
		private static object RemainderDouble([In][Variant] object ALeft, [In][Variant] object ARight)
		{
			object result;
			try
			{
				double num = VariantHelper.ToDouble(ARight);
				if (num == 0.0)
				{
					VariantHelper.VarDivideByZeroError();
				}
				result = VariantHelper.op_Implicit(Math.IEEERemainder(VariantHelper.ToDouble(ALeft), num));
			}
			catch (Exception ex)
			{
				Borland.Delphi.Units.System.CurrentException = ex;
				Exception e = ex;
				VariantHelper.UnhandledOperationException(e, "IntDivide", ALeft, ARight);
				result = VariantHelper.Unassigned();
				Borland.Delphi.Units.System.CurrentException = null;
			}
			return result;
		}

		/// <summary>
		/// Decimal remainder takes the sign of the dividend. For example, -7 % 2 gives -1. A zero
		/// divisor throws and passes control on to RemainderDouble.
		/// </summary>
		[return: Variant]
		private static object RemainderDecimal([In][Variant] object ALeft, [In][Variant] object ARight)
		{
			object result;
			try
			{
				result = VariantHelper.ToDecimal(ALeft) % VariantHelper.ToDecimal(ARight);
			}
			catch (Exception ex)
			{
				object obj = (ex is RuntimeWrappedException) ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Borland.Delphi.Units.System.CurrentException = obj;
				result = VariantHelper.RemainderDouble(ALeft, ARight);
				Borland.Delphi.Units.System.CurrentException = null;
			}
			return result;
		}

		/// <summary>
		/// Truncated Int64 remainder. A zero divisor throws DivideByZeroException and passes
		/// control on to the decimal stage.
		/// </summary>
		[return: Variant]
		private static object RemainderInt64([In][Variant] object ALeft, [In][Variant] object ARight)
		{
			object result;
			try
			{
				result = VariantHelper.op_Implicit(VariantHelper.ToInt64(ALeft) % VariantHelper.ToInt64(ARight));
			}
			catch (Exception ex)
			{
				object obj = (ex is RuntimeWrappedException) ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Borland.Delphi.Units.System.CurrentException = obj;
				result = VariantHelper.RemainderDecimal(ALeft, ARight);
				Borland.Delphi.Units.System.CurrentException = null;
			}
			return result;
		}

		/// <summary>
		/// Unsigned 64-bit remainder. It goes to the decimal stage on a zero divisor or a failed
		/// conversion.
		/// </summary>
		[return: Variant]
		private static object RemainderUInt64([In][Variant] object ALeft, [In][Variant] object ARight)
		{
			object result;
			try
			{
				result = VariantHelper.op_Implicit(VariantHelper.ToUInt64(ALeft) % VariantHelper.ToUInt64(ARight));
			}
			catch (Exception ex)
			{
				object obj = (ex is RuntimeWrappedException) ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Borland.Delphi.Units.System.CurrentException = obj;
				result = VariantHelper.RemainderDecimal(ALeft, ARight);
				Borland.Delphi.Units.System.CurrentException = null;
			}
			return result;
		}

		/// <summary>
		/// Entry of the signed remainder chain. It widens to Int64 on any exception.
		/// </summary>
		[return: Variant]
		private static object RemainderInt32([In][Variant] object ALeft, [In][Variant] object ARight)
		{
			object result;
			try
			{
				result = VariantHelper.op_Implicit(VariantHelper.ToInt32(ALeft) % VariantHelper.ToInt32(ARight));
			}
			catch (Exception ex)
			{
				object obj = (ex is RuntimeWrappedException) ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Borland.Delphi.Units.System.CurrentException = obj;
				result = VariantHelper.RemainderInt64(ALeft, ARight);
				Borland.Delphi.Units.System.CurrentException = null;
			}
			return result;
		}

		/// <summary>
		/// Entry of the unsigned remainder chain. It widens to UInt64 on any exception.
		/// </summary>
		[return: Variant]
		private static object RemainderUInt32([In][Variant] object ALeft, [In][Variant] object ARight)
		{
			object result;
			try
			{
				result = VariantHelper.op_Implicit(VariantHelper.ToUInt32(ALeft) % VariantHelper.ToUInt32(ARight));
			}
			catch (Exception ex)
			{
				object obj = (ex is RuntimeWrappedException) ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Borland.Delphi.Units.System.CurrentException = obj;
				result = VariantHelper.RemainderUInt64(ALeft, ARight);
				Borland.Delphi.Units.System.CurrentException = null;
			}
			return result;
		}

		/// <summary>
		/// Negates the value's boolean form. A value that cannot be read as a boolean is reported
		/// as "LogicalNot" and gives Unassigned.
		/// </summary>
		[return: Variant]
		private static object LogicalNot([In][Variant] object AValue)
		{
			object result;
			try
			{
				result = VariantHelper.op_Implicit(!VariantHelper.ToBoolean(AValue));
			}
			catch (Exception ex)
			{
				Borland.Delphi.Units.System.CurrentException = ex;
				Exception e = ex;
				VariantHelper.UnhandledOperationException(e, "LogicalNot", AValue);
				result = VariantHelper.Unassigned();
				Borland.Delphi.Units.System.CurrentException = null;
			}
			return result;
		}

		/// <summary>
		/// Flips all 64 bits of the Int64 form. For example, 5 becomes -6. A value that has no
		/// Int64 form, such as one that fails ToInt64, is treated as a boolean and passed to
		/// LogicalNot.
		/// </summary>
		[return: Variant]
		private static object BitwiseNot([In][Variant] object AValue)
		{
			object result;
			try
			{
				result = VariantHelper.op_Implicit(~VariantHelper.ToInt64(AValue));
			}
			catch (Exception ex)
			{
				object obj = (ex is RuntimeWrappedException) ? ((RuntimeWrappedException)ex).WrappedException : ex;
				Borland.Delphi.Units.System.CurrentException = obj;
				result = VariantHelper.LogicalNot(AValue);
				Borland.Delphi.Units.System.CurrentException = null;
			}
			return result;
		}

		/// <summary>
		/// Returns finite values unchanged and throws OverflowException for NaN or either infinity.
		/// For example, 1e308 * 10 is +infinity and throws here. This is how the double-based
		/// stages take part in the exception-driven fallback.
		/// </summary>
		private static double CheckFinite(double AValue)
		{
			if (double.IsNaN(AValue) || double.IsInfinity(AValue))
			{
				throw new OverflowException();
			}
			return AValue;
		}
	}
}
