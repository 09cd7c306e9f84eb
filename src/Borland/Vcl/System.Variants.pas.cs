/*
 * Gives untyped object values Variant-style behaviour: element access for arrays and lists,
 * exceptions carried as values, and the unary and binary operators. Every operator from op_Trunc
 * onward asks FindSimpleType for one category covering its operand or operands. A chain of
 * comparisons then picks the arithmetic: empty and null categories get fixed results, with null
 * depending on NullStrictOperations, and numeric categories convert with the matching To* helper.
 * The object category first looks for a named method through FindClassInvoke or
 * FindBinaryMethodInvoke before any fallback. The date-time branches of addition and subtraction
 * set the shared CurrentException field while computing a replacement result, then clear it.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using static Borland.Delphi.Units.System;

namespace Borland.Vcl
{
	public partial class VariantHelper : TClassHelperBase
	{
		#region Arrays

		/// <summary>
		/// Reads one element of an array-like variant. A System.Array is indexed with all of
		/// AIndices, so their count must match the array's rank. Any other IList accepts exactly
		/// one index. Values that pass IsArray but fit neither shape go to VarInvalidArgError, and
		/// non-arrays go to VarNotAnArrayError.
		/// </summary>
		[TMethod(38u)]
		[return: Variant]
		public static object ArrayGetElement([In][Variant] object AValue, [In] params int[] AIndices)
		{
			// RES starts as Unassigned so that each error branch still has a definite value to
			// return if its reporting call comes back.
			object RES = Unassigned();
			if (IsArray(AValue))
			{
				// The Array test must come before the IList test because every System.Array also
				// implements IList; reversing them would send multidimensional arrays down the
				// single-index path.
				if (AValue is Array)
					RES = (AValue as Array).GetValue(AIndices);
				else if (((AIndices != null ? AIndices.Length : 0) == 1) && AValue is IList)
					RES = ((IList)AValue)[AIndices[0]];
				else
					VarInvalidArgError();
			}
			else
				VarNotAnArrayError();
			return RES;
		}
		
		/// <summary>
		/// Writes one element of an array-like variant using the same shape rules as
		/// ArrayGetElement. For a System.Array, AData first passes through CopyAsSystemType with
		/// the element type taken from SafeGetType(AValue). The IList path stores AData as it is,
		/// with no conversion.
		/// </summary>
		[TMethod(38u)]
		public static void ArrayPutElement([In][Variant] object AValue, [In][Variant] object AData, [In] params int[] AIndices)
		{
			if (IsArray(AValue))
			{
				// The order matters for the same reason as in ArrayGetElement: arrays are also
				// ILists, so this test must run first.
				if (AValue is Array)
					(AValue as Array).SetValue(CopyAsSystemType(AData, SafeGetType(AValue).GetElementType(), true), AIndices);
				else if (((AIndices != null ? AIndices.Length : 0) == 1) && AValue is IList)
					((IList)AValue)[AIndices[0]] = AData;
				else
					VarInvalidArgError();
			}
			else
				VarNotAnArrayError();
		}
		
		/// <summary>
		/// Indexer getter; it forwards the indices unchanged to ArrayGetElement, so all of its
		/// shape checks and error reports apply.
		/// </summary>
		[SpecialName, TMethod(32u)]
		[return: Variant]
		public static object get_Items([Variant] object Self, [In] params int[] AIndices)
		{
			return ArrayGetElement(Self, AIndices);
		}
		
		/// <summary>
		/// The indexer setter receives the value after the indices, but ArrayPutElement takes the
		/// data before them, so the arguments are reordered when forwarded.
		/// </summary>
		[SpecialName, TMethod(32u)]
		public static void set_Items([Variant] object Self, [In] int[] AIndices, [In][Variant] object AValue)
		{
			ArrayPutElement(Self, AValue, AIndices);
		}

		#endregion

		#region Exceptions
		
		/// <summary>
		/// A variant counts as an error exactly when it holds an Exception instance; null is not an
		/// error because the is test is false for null.
		/// </summary>
		[TMethod(38u)]
		public static bool IsError([In][Variant] object AValue)
		{
			return (AValue is Exception);
		}
		
		/// <summary>
		/// AResult is zeroed before the test so callers get a defined code when the value is not an
		/// error. Otherwise the code comes from ExceptionHelper.HResult on the held exception.
		/// </summary>
		[TMethod(38u)]
		public static bool IsError([In][Variant] object AValue, out int AResult)
		{
			AResult = 0;
			bool bRes = IsError(AValue);
			if (bRes)
				AResult = ExceptionHelper.HResult(AValue as Exception);
			return bRes;
		}
		
		/// <summary>
		/// AException is cleared first so it is null on a false result. On a true result it is the
		/// same object the variant holds, because a reference cast makes no copy.
		/// </summary>
		[TMethod(38u)]
		public static bool IsError([In][Variant] object AValue, out Exception AException)
		{
			AException = null;
			bool bRes = IsError(AValue);
			if (bRes)
				AException = (AValue as Exception);
			return bRes;
		}
		
		/// <summary>
		/// Turns an HRESULT into a variant. Marshal.ThrowExceptionForHR throws only for failure
		/// codes, which are negative; for a success code such as 0 it returns, and the result stays
		/// Unassigned. For a failure code, the thrown exception object itself becomes the value,
		/// which IsError then recognises.
		/// </summary>
		[TMethod(38u)]
		[return: Variant]
		public static object FromErrorCode([In] int AResult)
		{
			object RES = Unassigned();
			try
			{
				// The call is used only to obtain the exception object that matches the code; the
				// throw is always caught just below.
				Marshal.ThrowExceptionForHR(AResult);
			}
			catch (Exception e)
			{
				// The caught exception is stored as the value and is not rethrown. CurrentException is set only
				// for the duration of the assignment.
				CurrentException = e;
				Exception AValue = e;
				RES = AValue;
				CurrentException = null;
			}
			return RES;
		}
		
		/// <summary>
		/// Wraps an exception as a variant simply by returning it, which is the form IsError tests
		/// for. A null argument comes back as null, which IsError does not treat as an error.
		/// </summary>
		[TMethod(38u)]
		[return: Variant]
		public static object FromException([In] Exception AException)
		{
			return AException;
		}
		
		/// <summary>
		/// Converts a variant back to an exception through the out overload of IsError, so RES is
		/// already null on the failure path.
		/// </summary>
		[TMethod(38u)]
		public static Exception ToException([In][Variant] object AValue)
		{
			Exception RES;
			if (!VariantHelper.IsError(AValue, out RES))
			{
				// A non-error value is reported as a failed cast from the value's VarType to the
				// target code 10. RES is set to null in case the reporting call returns.
				VariantHelper.VarTypeCastError(VariantHelper.VarType(AValue), 10);
				RES = null;
			}
			return RES;
		}

		#endregion

		#region Binary Operators
		
		/// <summary>
		/// Adds one through op_Addition, so the result type follows the same category rules as any
		/// addition. The sbyte 1 is wrapped by op_Implicit first so it enters as a variant operand.
		/// </summary>
		[SpecialName, TMethod(32u)]
		[return: Variant]
		public static object op_Increment([In][Variant] object AValue)
		{
			return op_Addition(AValue, op_Implicit((sbyte)1));
		}
		
		/// <summary>
		/// Subtracts one through op_Subtraction, using the same wrapped sbyte 1 as op_Increment.
		/// </summary>
		[SpecialName, TMethod(32u)]
		[return: Variant]
		public static object op_Decrement([In][Variant] object AValue)
		{
			return op_Subtraction(AValue, op_Implicit((sbyte)1));
		}
		
		[SpecialName, TMethod(32u)]
		[return: Variant]
		public static object op_Trunc([In][Variant] object AValue)
		{
			object RES;
			int AType;
			// AType receives the operand's type code, which is used here only in the error report.
			TSimpleType LSimpleType = VariantHelper.FindSimpleType(AValue, out AType);
			if (LSimpleType == TSimpleType.stErr)
			{
				// An operand category FindSimpleType cannot handle is reported under the name
				// Trunc; RES is assigned afterwards only to keep it definitely assigned.
				VariantHelper.VarInvalidOpError("Trunc", AType);
				RES = VariantHelper.Unassigned();
			}
			else
			{
				// The two range tests below rely on the declaration order of TSimpleType; whatever
				// members lie between the bounds take that branch, so reordering the enum changes
				// the results.
				if (LSimpleType == TSimpleType.stEmp)
					RES = AValue;
				else if (LSimpleType == TSimpleType.stNul)
				{
					// In strict mode, null is an error; otherwise a null input passes through
					// unchanged instead of becoming Unassigned.
					if (NullStrictOperations)
					{
						VariantHelper.VarInvalidNullOpError("Trunc");
						RES = VariantHelper.Unassigned();
					}
					else
					{
						RES = AValue;
					}
				}
				else if ((TSimpleType.stBoo <= LSimpleType) && (LSimpleType <= TSimpleType.stU64))
					RES = AValue;
				else if (LSimpleType == TSimpleType.stDec)
					RES = Decimal.Truncate(VariantHelper.ToDecimal(AValue));
				else if ((TSimpleType.stDtm <= LSimpleType) && (LSimpleType <= TSimpleType.stStr))
					RES = op_Implicit(Trunc(VariantHelper.ToDouble(AValue)));
				else if (LSimpleType == TSimpleType.stObj)
				{
					object ARES;
					object[] funcParams = { AValue };
					// The object is passed as the only argument to a method named Truncate. If
					// none is found, the failure is reported through VarInvalidInvokeError rather
					// than falling back to a numeric result.
					if (!VariantHelper.FindClassInvoke(AValue, new string[] { "Truncate" }, funcParams, out ARES))
					{
						VariantHelper.VarInvalidInvokeError("Trunc", VariantHelper.VarType(AValue));
						ARES = VariantHelper.Unassigned();
					}
					RES = ARES;
				}
				else {
					RES = VariantHelper.Unassigned();
				}
			}
			return RES;
		}
		
		/// <summary>
		/// Rounds to a whole number. Decimal.Round and Math.Round both round halves to the nearest
		/// even value, so 2.5 becomes 2 and 3.5 becomes 4. The double result is converted to Int64
		/// in a checked context, so NaN, or a value beyond the Int64 range, raises
		/// OverflowException instead of wrapping.
		/// </summary>
		[SpecialName, TMethod(32u)]
		[return: Variant]
		public static object op_Round([In][Variant] object AValue)
		{
			object RES;
			int AType;
			TSimpleType LSimpleType = VariantHelper.FindSimpleType(AValue, out AType);
			if (LSimpleType == TSimpleType.stErr)
			{
				// Reported under the name Round, mirroring op_Trunc's error path.
				VariantHelper.VarInvalidOpError("Round", AType);
				RES = VariantHelper.Unassigned();
			}
			else
			{
				if (LSimpleType == TSimpleType.stEmp)
					RES = AValue;
				else if (LSimpleType == TSimpleType.stNul)
				{
					if (NullStrictOperations)
					{
						VariantHelper.VarInvalidNullOpError("Round");
						RES = VariantHelper.Unassigned();
					}
					else
					{
						RES = AValue;
					}
				}
				else if ((TSimpleType.stBoo <= LSimpleType) && (LSimpleType <= TSimpleType.stU64))
					RES = AValue;
				else if (LSimpleType == TSimpleType.stDec)
					RES = Decimal.Round(VariantHelper.ToDecimal(AValue));
				else if ((TSimpleType.stDtm <= LSimpleType) && (LSimpleType <= TSimpleType.stStr))
					RES = op_Implicit(checked((Int64)Math.Round(VariantHelper.ToDouble(AValue))));
				else if (LSimpleType == TSimpleType.stObj)
				{
					object ARES;
					object[] funcParams = { AValue };
					// As in op_Trunc, a missing Round method is an error here, with no numeric
					// fallback.
					if (!VariantHelper.FindClassInvoke(AValue, new string[] { "Round" }, funcParams, out ARES))
					{
						VariantHelper.VarInvalidInvokeError("Round", VariantHelper.VarType(AValue));
						ARES = VariantHelper.Unassigned();
					}
					RES = ARES;
				}
				else 
				    RES = VariantHelper.Unassigned();
			}
			return RES;
		}
		
		/// <summary>
		/// Negates a variant. Empty becomes byte 0. Unsigned categories are widened to Int64 before
		/// negation, so uint 5 gives long -5 instead of wrapping. I32 and I64 negate in a checked
		/// context, so negating int.MinValue throws OverflowException. Strings, and objects without
		/// op_UnaryNegation, go through NegateVariant.
		/// </summary>
		[SpecialName, TMethod(32u)]
		[return: Variant]
		public static object op_UnaryNegation([In][Variant] object AValue)
		{
			object RES;
			int AType;
			TSimpleType LSimpleType = VariantHelper.FindSimpleType(AValue, out AType);
			if (LSimpleType == TSimpleType.stErr)
			{
				VariantHelper.VarInvalidOpError("Negative", AType);
				RES = VariantHelper.Unassigned();
			}
			else
			{
				// Empty is treated as zero, so the result is a byte 0 rather than Unassigned.
				if (LSimpleType == TSimpleType.stEmp)
					RES = op_Implicit((byte)0);
				else if ((LSimpleType == TSimpleType.stU32) || (LSimpleType == TSimpleType.stU64))
					RES = -VariantHelper.ToInt64(AValue);
				else if (LSimpleType == TSimpleType.stNul)
				{
					if (NullStrictOperations)
					{
						VariantHelper.VarInvalidNullOpError("Negative");
						RES = VariantHelper.Unassigned();
					}
					else
					{
						RES = Null();
					}
				}
				else if (LSimpleType == TSimpleType.stBoo)
					RES = op_Implicit((byte)(-VariantHelper.BooleanAsInteger(VariantHelper.ToBoolean(AValue))));
				else if (LSimpleType == TSimpleType.stI32)
					RES = checked(-VariantHelper.ToInt32(AValue));
				else if (LSimpleType == TSimpleType.stI64)
					RES = checked(-VariantHelper.ToInt64(AValue));
				else if (LSimpleType == TSimpleType.stDec)
					RES = -VariantHelper.ToDecimal(AValue);
				else if ((LSimpleType == TSimpleType.stDtm) || (LSimpleType == TSimpleType.stDbl))
				{
					// Negation only flips the sign, so the result is infinite or NaN exactly when
					// the input already was; such inputs raise OverflowException instead of being
					// returned.
					double dblGetValue = -VariantHelper.ToDouble(AValue);
					if (!Double.IsInfinity(dblGetValue) && !Double.IsNaN(dblGetValue))
						RES = dblGetValue;
					else
						throw new OverflowException();
				}
				else if (LSimpleType == TSimpleType.stStr)
					RES = VariantHelper.NegateVariant(AValue);
				else if (LSimpleType == TSimpleType.stObj)
				{
					object ARES;
					object[] funcParams = { AValue };
					// Unlike Trunc and Round, an object without op_UnaryNegation does not raise an
					// error; it falls back to NegateVariant.
					if (!VariantHelper.FindClassInvoke(AValue, new string[] { "op_UnaryNegation" }, funcParams, out ARES))
					{
						ARES = VariantHelper.NegateVariant(AValue);
					}
					RES = ARES;
				}
				else {
					RES = VariantHelper.Unassigned();
				}
			}
			
			return RES;
		}
		
		/// <summary>
		/// Applies unary plus. Every boolean, integer, decimal and stDtm to stStr category is
		/// returned unchanged. Empty becomes byte 0, matching op_UnaryNegation, and null follows
		/// NullStrictOperations. Objects use op_UnaryPlus when it is found and are otherwise
		/// returned unchanged.
		/// </summary>
		[SpecialName, TMethod(32u)]
		[return: Variant]
		public static object op_UnaryPlus([In][Variant] object AValue)
		{
			object RES;
			int AType;
			TSimpleType LSimpleType = VariantHelper.FindSimpleType(AValue, out AType);
			if (LSimpleType == TSimpleType.stErr)
			{
				VariantHelper.VarInvalidOpError("Positive", AType);
				RES = VariantHelper.Unassigned();
			}
			else
			{
				if (LSimpleType == TSimpleType.stEmp)
					RES = op_Implicit((byte)0);
				else if (LSimpleType == TSimpleType.stNul)
				{
					if (NullStrictOperations)
					{
						VariantHelper.VarInvalidNullOpError("Positive");
						RES = VariantHelper.Unassigned();
					}
					else
					{
						RES = Null();
					}
				}
				else if ((LSimpleType == TSimpleType.stBoo) || (LSimpleType == TSimpleType.stI32) || (LSimpleType == TSimpleType.stU32) || (LSimpleType == TSimpleType.stI64) || (LSimpleType == TSimpleType.stU64) || (LSimpleType == TSimpleType.stDec) || ((TSimpleType.stDtm <= LSimpleType) && (LSimpleType <= TSimpleType.stStr)))
					RES = AValue;
				else if (LSimpleType == TSimpleType.stObj)
				{
					object ARES;
					object[] funcParams = { AValue };
					if (!VariantHelper.FindClassInvoke(AValue, new string[] { "op_UnaryPlus" }, funcParams, out ARES))
					{
						ARES = AValue;
					}
					RES = ARES;
				}
				else
					RES = VariantHelper.Unassigned();
			}
			
			return RES;
		}

		/// <summary>
		/// Adds two variants in the category FindSimpleType picked for the pair. The integer sums
		/// are not inside a checked context, so overflow follows the project's arithmetic setting.
		/// Boolean and double categories add as doubles. In the string category, values are
		/// concatenated only when both type codes are 8 or 22; otherwise both sides are added as
		/// doubles, so values convertible to 2 and 3 give 5.0.
		/// </summary>
		[SpecialName, TMethod(32u)]
		[return: Variant]
		public static object op_Addition([In][Variant] object ALeft, [In][Variant] object ARight)
		{
			object RES;
			int ALeftType;
			int ARightType;
			// Both type codes come back with the category; they feed the error message and the
			// string choice below.
			TSimpleType LSimpleType = VariantHelper.FindSimpleType(ALeft, ARight, out ALeftType, out ARightType);
			if (LSimpleType == TSimpleType.stErr)
			{
				VariantHelper.VarInvalidOpError("Add", ALeftType, ARightType);
				RES = VariantHelper.Unassigned();
			}
			else
			{
				if (LSimpleType == TSimpleType.stEmp)
					RES = VariantHelper.Unassigned();
				else if (LSimpleType == TSimpleType.stNul)
				{
					// Strict mode makes null an error; otherwise any null category yields Null,
					// with no operand deciding the result.
					if (NullStrictOperations)
					{
						VariantHelper.VarInvalidNullOpError("Add");
						RES = VariantHelper.Unassigned();
					}
					else
						RES = Null();
				}
				else if (LSimpleType == TSimpleType.stI32)
					RES = VariantHelper.ToInt32(ALeft) + VariantHelper.ToInt32(ARight);
				else if (LSimpleType == TSimpleType.stU32)
					RES = VariantHelper.ToUInt32(ALeft) + VariantHelper.ToUInt32(ARight);
				else if (LSimpleType == TSimpleType.stI64)
					RES = VariantHelper.ToInt64(ALeft) + VariantHelper.ToInt64(ARight);
				else if (LSimpleType == TSimpleType.stU64)
					RES = VariantHelper.ToUInt64(ALeft) + VariantHelper.ToUInt64(ARight);
				else if (LSimpleType == TSimpleType.stDec)
					RES = VariantHelper.ToDecimal(ALeft) + VariantHelper.ToDecimal(ARight);
				else if (LSimpleType == TSimpleType.stDtm)
				{
					// DateTime.AddDays throws ArgumentOutOfRangeException when the result falls
					// outside the DateTime range. The catch then returns the plain double sum, so
					// the operation still yields a number.
					try
					{
						RES = VariantHelper.ToDateTime(ALeft).AddDays(VariantHelper.ToDouble(ARight));
					} catch(Exception ex) {
						// RuntimeWrappedException is unwrapped so CurrentException holds the inner object when
						// it is an Exception.
						Exception AX = (ex is RuntimeWrappedException) ? (ex as RuntimeWrappedException).WrappedException as Exception ?? ex : ex;
						CurrentException = AX;
						// The double sum is computed while CurrentException holds the caught
						// exception, and the field is cleared afterwards.
						RES = VariantHelper.ToDouble(ALeft) + VariantHelper.ToDouble(ARight);
						CurrentException = null;
					}
				}
				else if ((LSimpleType == TSimpleType.stBoo) || (LSimpleType == TSimpleType.stDbl))
					RES = VariantHelper.ToDouble(ALeft) + VariantHelper.ToDouble(ARight);
				else if (LSimpleType == TSimpleType.stStr)
				{
					// Concatenation needs both codes to be in the set {8, 22}; one code outside
					// that set sends the pair to numeric addition.
					if ((ALeftType == 8 || ALeftType == 22) && (ARightType == 8 || ARightType == 22))
						RES = VariantHelper.ConcatStrings(ALeft, ARight);
					else
						RES = VariantHelper.ToDouble(ALeft) + VariantHelper.ToDouble(ARight);
				}
				else if (LSimpleType == TSimpleType.stObj)
				{
					object ARES;
					// FindBinaryMethodInvoke looks for op_Addition on the operands; without one,
					// both sides are added as doubles.
					if (!VariantHelper.FindBinaryMethodInvoke(ALeft, ARight, new string[] { "op_Addition" }, out ARES))
					    ARES = VariantHelper.ToDouble(ALeft) + VariantHelper.ToDouble(ARight);
					RES = ARES;
				}
				else {
					RES = VariantHelper.Unassigned();
				}
			}
			return RES;
		}

		/// <summary>
		/// Subtracts two variants. Unlike addition, boolean, double and string categories are
		/// always subtracted as doubles, so strings are never treated as text here. In the
		/// date-time category, the right operand's type code decides whether the result is a day
		/// count or a shifted date. Objects without op_Subtraction fall back to a double
		/// difference.
		/// </summary>
		[SpecialName, TMethod(32u)]
		[return: Variant]
		public static object op_Subtraction([In][Variant] object ALeft, [In][Variant] object ARight)
		{
			object RES;
			int ALeftType;
			int ARightType;
			TSimpleType LSimpleType = VariantHelper.FindSimpleType(ALeft, ARight, out ALeftType, out ARightType);
			if (LSimpleType == TSimpleType.stErr)
			{
				VariantHelper.VarInvalidOpError("Subtract", ALeftType, ARightType);
				RES = VariantHelper.Unassigned();
			}
			else
			{
				if (LSimpleType == TSimpleType.stEmp)
					RES = VariantHelper.Unassigned();
				else if (LSimpleType == TSimpleType.stNul)
				{
					if (NullStrictOperations)
					{
						VariantHelper.VarInvalidNullOpError("Subtract");
						RES = VariantHelper.Unassigned();
					}
					else
					{
						RES = Null();
					}
				}
				else if((LSimpleType == TSimpleType.stBoo) || (LSimpleType == TSimpleType.stDbl) || (LSimpleType == TSimpleType.stStr))
					RES = VariantHelper.ToDouble(ALeft) - VariantHelper.ToDouble(ARight);
				else if (LSimpleType == TSimpleType.stI32)
					RES = VariantHelper.ToInt32(ALeft) - VariantHelper.ToInt32(ARight);
				else if (LSimpleType == TSimpleType.stU32)
					RES = VariantHelper.ToUInt32(ALeft) - VariantHelper.ToUInt32(ARight);
				else if (LSimpleType == TSimpleType.stI64)
					RES = VariantHelper.ToInt64(ALeft) - VariantHelper.ToInt64(ARight);
				else if (LSimpleType == TSimpleType.stU64)
					RES = VariantHelper.ToUInt64(ALeft) - VariantHelper.ToUInt64(ARight);
				else if (LSimpleType == TSimpleType.stDec)
					RES = VariantHelper.ToDecimal(ALeft) - VariantHelper.ToDecimal(ARight);
				else if (LSimpleType == TSimpleType.stDtm)
				{
					// With right type code 23, the result is the difference in days as a double:
					// two values 36 hours apart give 1.5, and a later right operand gives a
					// negative count.
					if (ARightType == 23)
					{
						TimeSpan span = VariantHelper.ToDateTime(ALeft) - VariantHelper.ToDateTime(ARight);
						RES = span.TotalDays;
					}
					else
					{
						// Otherwise the right operand counts as days subtracted through AddDays
						// with the sign flipped. An out-of-range date falls back to the double
						// difference, with the same CurrentException handling as addition.
						try
						{
							RES = VariantHelper.ToDateTime(ALeft).AddDays(-VariantHelper.ToDouble(ARight));
						} catch(Exception ex) {
							Exception AX = (ex is RuntimeWrappedException) ? (ex as RuntimeWrappedException).WrappedException as Exception ?? ex : ex;
							CurrentException = AX;
							RES = VariantHelper.ToDouble(ALeft) - VariantHelper.ToDouble(ARight);
							CurrentException = null;
						}
					}
				}
				else if (LSimpleType == TSimpleType.stObj)
				{
					object ARES;
					if (!VariantHelper.FindBinaryMethodInvoke(ALeft, ARight, new string[] { "op_Subtraction" }, out ARES))
					{
						ARES = VariantHelper.ToDouble(ALeft) - VariantHelper.ToDouble(ARight);
					}
					RES = ARES;
				}
				else 
					RES = VariantHelper.Unassigned();
			}
			return RES;
		}
		
		/// <summary>
		/// Multiplies two variants. Integer products are not inside a checked context. Boolean,
		/// date-time, double and string categories multiply as doubles, so a date-time times 2
		/// gives a plain double rather than a date. Objects use op_Multiply, or else a double
		/// product.
		/// </summary>
		[SpecialName, TMethod(32u)]
		[return: Variant]
		public static object op_Multiply([In][Variant] object ALeft, [In][Variant] object ARight)
		{
			object RES;
			int ALeftType;
			int ARightType;
			TSimpleType LSimpleType = VariantHelper.FindSimpleType(ALeft, ARight, out ALeftType, out ARightType);
			if (LSimpleType == TSimpleType.stErr)
			{
				VariantHelper.VarInvalidOpError("Multiply", ALeftType, ARightType);
				RES = VariantHelper.Unassigned();
			}
			else
			{
				if (LSimpleType == TSimpleType.stEmp)
					RES = VariantHelper.Unassigned();
				else if (LSimpleType == TSimpleType.stNul)
				{
					if (NullStrictOperations)
					{
						VariantHelper.VarInvalidNullOpError("Multiply");
						RES = VariantHelper.Unassigned();
					}
					else
						RES = Null();
				}
				else if (LSimpleType == TSimpleType.stI32)
					RES = VariantHelper.ToInt32(ALeft) * VariantHelper.ToInt32(ARight);
				else if (LSimpleType == TSimpleType.stU32)
					RES = VariantHelper.ToUInt32(ALeft) * VariantHelper.ToUInt32(ARight);
				else if (LSimpleType == TSimpleType.stI64)
					RES = VariantHelper.ToInt64(ALeft) * VariantHelper.ToInt64(ARight);
				else if (LSimpleType == TSimpleType.stU64)
					RES = VariantHelper.ToUInt64(ALeft) * VariantHelper.ToUInt64(ARight);
				else if (LSimpleType == TSimpleType.stDec)
					RES = VariantHelper.ToDecimal(ALeft) * VariantHelper.ToDecimal(ARight);
				else if ((LSimpleType == TSimpleType.stBoo) || (LSimpleType == TSimpleType.stDtm) || (LSimpleType == TSimpleType.stDbl) || (LSimpleType == TSimpleType.stStr))
					RES = VariantHelper.ToDouble(ALeft) * VariantHelper.ToDouble(ARight);
				else if (LSimpleType == TSimpleType.stObj)
				{
					object ARES;
					if (!VariantHelper.FindBinaryMethodInvoke(ALeft, ARight, new string[] { "op_Multiply" }, out ARES))
					{
						ARES = VariantHelper.ToDouble(ALeft) * VariantHelper.ToDouble(ARight);
					}
					RES = ARES;
				}
				else 
					RES = VariantHelper.Unassigned();
			}
			return RES;
		}

		/// <summary>
		/// Divides two variants. For the four integer categories, each side is cast to double
		/// first, so int 7 / int 2 gives 3.5 and 1 / 0 gives positive infinity rather than an
		/// exception. Decimal division stays decimal and throws DivideByZeroException for a zero
		/// divisor. Objects use op_Division, or else a double quotient.
		/// </summary>
		[SpecialName, TMethod(32u)]
		[return: Variant]
		public static object op_Division([In][Variant] object ALeft, [In][Variant] object ARight)
		{
			object RES;
			int ALeftType;
			int ARightType;
			TSimpleType LSimpleType = VariantHelper.FindSimpleType(ALeft, ARight, out ALeftType, out ARightType);
			if (LSimpleType == TSimpleType.stErr)
			{
				VariantHelper.VarInvalidOpError("Divide", ALeftType, ARightType);
				RES = VariantHelper.Unassigned();
			}
			else
			{
				// An empty category is reported as division by zero here, where addition and
				// multiplication simply return Unassigned.
				if (LSimpleType == TSimpleType.stEmp)
				{
					VariantHelper.VarDivideByZeroError();
					RES = VariantHelper.Unassigned();
				}
				else if (LSimpleType == TSimpleType.stNul)
				{
					if (NullStrictOperations)
					{
						VariantHelper.VarInvalidNullOpError("Divide");
						RES = VariantHelper.Unassigned();
					}
					else
						RES = Null();
				}
				else if (LSimpleType == TSimpleType.stI32)
					RES = (double)VariantHelper.ToInt32(ALeft) / (double)VariantHelper.ToInt32(ARight);
				else if (LSimpleType == TSimpleType.stU32)
					RES = (double)VariantHelper.ToUInt32(ALeft) / (double)VariantHelper.ToUInt32(ARight);
				else if (LSimpleType == TSimpleType.stI64)
					RES = (double)VariantHelper.ToInt64(ALeft) / (double)VariantHelper.ToInt64(ARight);
				else if (LSimpleType == TSimpleType.stU64)
					RES = (double)VariantHelper.ToUInt64(ALeft) / (double)VariantHelper.ToUInt64(ARight);
				else if (LSimpleType == TSimpleType.stDec)
					RES = VariantHelper.ToDecimal(ALeft) / VariantHelper.ToDecimal(ARight);
				else if ((LSimpleType == TSimpleType.stBoo) || (LSimpleType == TSimpleType.stDtm) || (LSimpleType == TSimpleType.stDbl) || (LSimpleType == TSimpleType.stStr))
					RES = VariantHelper.ToDouble(ALeft) / VariantHelper.ToDouble(ARight);
				else if (LSimpleType == TSimpleType.stObj)
				{
					object ARES;
					if (!VariantHelper.FindBinaryMethodInvoke(ALeft, ARight, new string[] { "op_Division" }, out ARES))
					{
						ARES = VariantHelper.ToDouble(ALeft) / VariantHelper.ToDouble(ARight);
					}
					RES = ARES;
				}
				else
					RES = VariantHelper.Unassigned();
			}
			return RES;
		}

		/// <summary>
		/// Divides and truncates. Integer categories use C# integer division, which truncates
		/// toward zero: -7 / 2 gives -3. A zero divisor throws DivideByZeroException, and
		/// int.MinValue / -1 throws OverflowException. Decimal and floating categories divide and
		/// then truncate, so 7.5 / 2 gives 3.
		/// </summary>
		[SpecialName, TMethod(32u)]
		[return: Variant]
		public static object op_IntDivide([In][Variant] object ALeft, [In][Variant] object ARight)
		{
			object RES;
			int ALeftType;
			int ARightType;
			TSimpleType LSimpleType = VariantHelper.FindSimpleType(ALeft, ARight, out ALeftType, out ARightType);
			if (LSimpleType == TSimpleType.stErr)
			{
				VariantHelper.VarInvalidOpError("IntDivide", ALeftType, ARightType);
				RES = VariantHelper.Unassigned();
			}
			else
			{
				if (LSimpleType == TSimpleType.stEmp)
				{
					// Empty is reported as division by zero, the same as in op_Division.
					VariantHelper.VarDivideByZeroError();
					RES = VariantHelper.Unassigned();
				}
				else if (LSimpleType == TSimpleType.stNul)
				{
					if (NullStrictOperations)
					{
						VariantHelper.VarInvalidNullOpError("IntDivide");
						RES = VariantHelper.Unassigned();
					}
					else
						RES = Null();
				}
				else if ((LSimpleType == TSimpleType.stBoo) || (LSimpleType == TSimpleType.stI32))
					RES = VariantHelper.ToInt32(ALeft) / VariantHelper.ToInt32(ARight);
				else if (LSimpleType == TSimpleType.stU32)
					RES = VariantHelper.ToUInt32(ALeft) / VariantHelper.ToUInt32(ARight);
				else if (LSimpleType == TSimpleType.stI64)
					RES = VariantHelper.ToInt64(ALeft) / VariantHelper.ToInt64(ARight);
				else if (LSimpleType == TSimpleType.stU64)
					RES = VariantHelper.ToUInt64(ALeft) / VariantHelper.ToUInt64(ARight);
				else if (LSimpleType == TSimpleType.stDec)
					RES = Decimal.Truncate(VariantHelper.ToDecimal(ALeft) / VariantHelper.ToDecimal(ARight));
				else if ((LSimpleType == TSimpleType.stDtm) || (LSimpleType == TSimpleType.stDbl) || (LSimpleType == TSimpleType.stStr))
					RES = Math.Truncate(VariantHelper.ToDouble(ALeft) / VariantHelper.ToDouble(ARight));
				else if (LSimpleType == TSimpleType.stObj)
				{
					object ARES;
					if (!VariantHelper.FindBinaryMethodInvoke(ALeft, ARight, new string[] { "op_IntDivide" }, out ARES))
					{
						// The fallback chains op_Division and op_Trunc, so FindSimpleType runs
						// again on the quotient, and that category picks how it is truncated.
						ARES = VariantHelper.op_Trunc(VariantHelper.op_Division(ALeft, ARight));
					}
					RES = ARES;
				}
				else
					RES = VariantHelper.Unassigned();
			}
			return RES;
		}

		/// <summary>
		/// Computes a remainder. C# % keeps the sign of the dividend: -7 % 3 gives -1 and 7 % -3
		/// gives 1. For floating categories, 7.5 % 2 gives 1.5, and a zero divisor gives NaN
		/// instead of an exception. Integer and decimal zero divisors throw DivideByZeroException.
		/// </summary>
		[SpecialName, TMethod(32u)]
		[return: Variant]
		public static object op_Modulus([In][Variant] object ALeft, [In][Variant] object ARight)
		{
			object RES;
			int ALeftType;
			int ARightType;
			TSimpleType LSimpleType = VariantHelper.FindSimpleType(ALeft, ARight, out ALeftType, out ARightType);
			if (LSimpleType == TSimpleType.stErr)
			{
				VariantHelper.VarInvalidOpError("Modulus", ALeftType, ARightType);
				RES = VariantHelper.Unassigned();
			}
			else
			{
				if (LSimpleType == TSimpleType.stEmp)
				{
					// Empty is reported as division by zero, the same as in the other division
					// operators.
					VariantHelper.VarDivideByZeroError();
					RES = VariantHelper.Unassigned();
				}
				else if (LSimpleType == TSimpleType.stNul)
				{
					if (NullStrictOperations)
					{
						VariantHelper.VarInvalidNullOpError("Modulus");
						RES = VariantHelper.Unassigned();
					}
					else
						RES = Null();
				}
				else if ((LSimpleType == TSimpleType.stBoo) || (LSimpleType == TSimpleType.stI32))
					RES = VariantHelper.ToInt32(ALeft) % VariantHelper.ToInt32(ARight);
				else if (LSimpleType == TSimpleType.stU32)
					RES = VariantHelper.ToUInt32(ALeft) % VariantHelper.ToUInt32(ARight);
				else if (LSimpleType == TSimpleType.stI64)
					RES = VariantHelper.ToInt64(ALeft) % VariantHelper.ToInt64(ARight);
				else if (LSimpleType == TSimpleType.stU64)
					RES = VariantHelper.ToUInt64(ALeft) % VariantHelper.ToUInt64(ARight);
				else if (LSimpleType == TSimpleType.stDec)
					RES = VariantHelper.ToDecimal(ALeft) % VariantHelper.ToDecimal(ARight);
				else if ((LSimpleType == TSimpleType.stDtm) || (LSimpleType == TSimpleType.stDbl) || (LSimpleType == TSimpleType.stStr))
					RES = VariantHelper.ToDouble(ALeft) % VariantHelper.ToDouble(ARight);
				else if (LSimpleType == TSimpleType.stObj)
				{
					object ARES;
					if (!VariantHelper.FindBinaryMethodInvoke(ALeft, ARight, new string[] { "op_Modulus" }, out ARES))
					{
						// This object fallback takes the remainder in decimal, whereas the
						// fallbacks of the other arithmetic operators use double.
						ARES = VariantHelper.ToDecimal(ALeft) % VariantHelper.ToDecimal(ARight);
					}
					RES = ARES;
				}
				else
					RES = VariantHelper.Unassigned();
			}
			return RES;
		}
		
		/// <summary>
		/// Booleans get a logical not; the other categories get a bitwise complement. Empty becomes
		/// byte 255, which has all bits set. Int32 5 gives -6, and UInt32 0 gives 4294967295.
		/// Decimal, date-time, double and string values are complemented after conversion to Int64.
		/// </summary>
		[SpecialName, TMethod(32u)]
		[return: Variant]
		public static object op_LogicalNot([In][Variant] object AValue)
		{
			object RES;
			int AType;
			TSimpleType LSimpleType = VariantHelper.FindSimpleType(AValue, out AType);
			if (LSimpleType == TSimpleType.stErr)
			{
				VariantHelper.VarInvalidOpError("LogicalNot", AType);
				RES = VariantHelper.Unassigned();
			}
			else
			{
				// 255 is the complement of a zero byte, consistent with Empty counting as 0 in
				// op_UnaryNegation and op_UnaryPlus.
				if (LSimpleType == TSimpleType.stEmp)
					RES = op_Implicit((byte)255);
				else if (LSimpleType == TSimpleType.stNul)
				{
					if (NullStrictOperations)
					{
						VariantHelper.VarInvalidNullOpError("LogicalNot");
						RES = VariantHelper.Unassigned();
					}
					else
					{
						RES = Null();
					}
				}
				else if (LSimpleType == TSimpleType.stBoo)
					RES = !VariantHelper.ToBoolean(AValue);
				else
				{
					// For I32 or U32 categories whose type code is 5, 8 or 22, the value is read
					// as a double and cast to Int64, which truncates toward zero, before being
					// complemented. So 2.9 becomes 2, and its complement is -3 as an Int64.
					if ((LSimpleType == TSimpleType.stI32 || LSimpleType == TSimpleType.stU32) && ((AType == 5) || (AType == 8) || (AType == 22)))
						RES = ~(Int64)VariantHelper.ToDouble(AValue);
					else if (LSimpleType == TSimpleType.stI32)
						RES = ~VariantHelper.ToInt32(AValue);
					else if (LSimpleType == TSimpleType.stU32)
						RES = ~VariantHelper.ToUInt32(AValue);
					else if (LSimpleType == TSimpleType.stI64)
						RES = ~VariantHelper.ToInt64(AValue);
					else if (LSimpleType == TSimpleType.stU64)
						RES = ~VariantHelper.ToUInt64(AValue);
					else if ((LSimpleType == TSimpleType.stDec) || (LSimpleType == TSimpleType.stDtm) || (LSimpleType == TSimpleType.stDbl) || (LSimpleType == TSimpleType.stStr))
						RES = ~VariantHelper.ToInt64(AValue);
					else if (LSimpleType == TSimpleType.stObj)
					{
						object ARES;
						object[] funcParams = { AValue };
						// Both op_OnesComplement and op_LogicalNot are offered as candidate names;
						// without a match, the object is complemented as an Int64.
						if (!VariantHelper.FindClassInvoke(AValue, new string[] { "op_OnesComplement", "op_LogicalNot" }, funcParams, out ARES))
						{
							ARES = ~VariantHelper.ToInt64(AValue);
						}
						RES = ARES;
					}
					else
					{
						RES = VariantHelper.Unassigned();
					}
				}
			}
			
			return RES;
		}
		
		/// <summary>
		/// Booleans combine with &amp;&amp;, and integer categories with bitwise &amp;, so 12 &amp;
		/// 10 gives 8. Decimal, date-time, double and string categories are converted to Int64
		/// before the &amp;. Objects try op_BitwiseAnd and op_LogicalAnd, falling back to an Int64
		/// &amp;.
		/// </summary>
		[SpecialName, TMethod(32u)]
		[return: Variant]
		public static object op_LogicalAnd([In][Variant] object ALeft, [In][Variant] object ARight)
		{
			object RES;
			int ALeftType;
			int ARightType;
			TSimpleType LSimpleType = VariantHelper.FindSimpleType(ALeft, ARight, out ALeftType, out ARightType);
			if (LSimpleType == TSimpleType.stErr)
			{
				VariantHelper.VarInvalidOpError("LogicalAnd", ALeftType, ARightType);
				RES = VariantHelper.Unassigned();
			}
			else
			{
				if (LSimpleType == TSimpleType.stEmp)
					RES = VariantHelper.Unassigned();
				else if (LSimpleType == TSimpleType.stNul)
				{
					if (NullStrictOperations)
					{
						VariantHelper.VarInvalidNullOpError("LogicalAnd");
						RES = VariantHelper.Unassigned();
					}
					else
					{
						// In non-strict null mode, type code 1 drives the result. With a left code
						// of 1, the result is Null if the right code is also 1 or the right
						// converts to true; otherwise the right operand itself is returned. The
						// else branch mirrors this, so pairing a code-1 operand with false yields
						// that false value, not Null.
						if (ALeftType == 1)
						{
							if ((ARightType == 1) || VariantHelper.ToBoolean(ARight))
								RES = Null();
							else
								RES = ARight;
						}
						else
						{
							if ((VariantHelper.ToBoolean(ALeft)) && (ARightType == 1))
								RES = Null();
							else
								RES = ALeft;
						}
					}
				}
				else if (LSimpleType == TSimpleType.stBoo)
					RES = VariantHelper.ToBoolean(ALeft) && VariantHelper.ToBoolean(ARight);
				else if (LSimpleType == TSimpleType.stI32)
					RES = VariantHelper.ToInt32(ALeft) & VariantHelper.ToInt32(ARight);
				else if (LSimpleType == TSimpleType.stU32)
					RES = VariantHelper.ToUInt32(ALeft) & VariantHelper.ToUInt32(ARight);
				else if (LSimpleType == TSimpleType.stI64)
					RES = VariantHelper.ToInt64(ALeft) & VariantHelper.ToInt64(ARight);
				else if (LSimpleType == TSimpleType.stU64)
					RES = VariantHelper.ToUInt64(ALeft) & VariantHelper.ToUInt64(ARight);
				else if ((LSimpleType == TSimpleType.stDec) || (LSimpleType == TSimpleType.stDtm) || (LSimpleType == TSimpleType.stDbl) || (LSimpleType == TSimpleType.stStr))
					RES = VariantHelper.ToInt64(ALeft) & VariantHelper.ToInt64(ARight);
				else if (LSimpleType == TSimpleType.stObj)
				{
					object ARES;
					if (!VariantHelper.FindBinaryMethodInvoke(ALeft, ARight, new string[] { "op_BitwiseAnd", "op_LogicalAnd" }, out ARES))
					{
						ARES = VariantHelper.ToInt64(ALeft) & VariantHelper.ToInt64(ARight);
					}
					RES = ARES;
				}
				else
					RES = VariantHelper.Unassigned();
			}
			return RES;
		}
		
		/// <summary>
		/// Booleans combine with ||, and integer categories with bitwise |, so 12 | 10 gives 14.
		/// Decimal, date-time, double and string categories are converted to Int64 first. Objects
		/// try op_BitwiseOr and op_LogicalOr, falling back to an Int64 |.
		/// </summary>
		[SpecialName, TMethod(32u)]
		[return: Variant]
		public static object op_LogicalOr([In][Variant] object ALeft, [In][Variant] object ARight)
		{
			object RES;
			int ALeftType;
			int ARightType;
			TSimpleType LSimpleType = VariantHelper.FindSimpleType(ALeft, ARight, out ALeftType, out ARightType);
			if (LSimpleType == TSimpleType.stErr)
			{
				VariantHelper.VarInvalidOpError("LogicalOr", ALeftType, ARightType);
				RES = VariantHelper.Unassigned();
			}
			else
			{
				if (LSimpleType == TSimpleType.stEmp)
					RES = VariantHelper.Unassigned();
				else if (LSimpleType == TSimpleType.stNul)
				{
					if (NullStrictOperations)
					{
						VariantHelper.VarInvalidNullOpError("LogicalOr");
						RES = VariantHelper.Unassigned();
					}
					else
					{
						// This is the dual of op_LogicalAnd. With a left code of 1, the result is
						// Null if the right code is 1 or the right converts to false; otherwise
						// the right operand, which converts to true, is returned. The else branch
						// mirrors this, so pairing with true yields that true value.
						if (ALeftType == 1)
						{
							if ((ARightType == 1) || (!VariantHelper.ToBoolean(ARight)))
								RES = Null();
							else
								RES = ARight;
						}
						else
						{
							if ((!VariantHelper.ToBoolean(ALeft)) && (ARightType == 1))
								RES = Null();
							else
								RES = ALeft;
						}
					}
				}
				else if (LSimpleType == TSimpleType.stBoo)
					RES = VariantHelper.ToBoolean(ALeft) || VariantHelper.ToBoolean(ARight);
				else if (LSimpleType == TSimpleType.stI32)
					RES = VariantHelper.ToInt32(ALeft) | VariantHelper.ToInt32(ARight);
				else if (LSimpleType == TSimpleType.stU32)
					RES = VariantHelper.ToUInt32(ALeft) | VariantHelper.ToUInt32(ARight);
				else if (LSimpleType == TSimpleType.stI64)
					RES = VariantHelper.ToInt64(ALeft) | VariantHelper.ToInt64(ARight);
				else if (LSimpleType == TSimpleType.stU64)
					RES = VariantHelper.ToUInt64(ALeft) | VariantHelper.ToUInt64(ARight);
				else if ((LSimpleType == TSimpleType.stDec) || (LSimpleType == TSimpleType.stDtm) || (LSimpleType == TSimpleType.stDbl) || (LSimpleType == TSimpleType.stStr))
					RES = VariantHelper.ToInt64(ALeft) | VariantHelper.ToInt64(ARight);
				else if (LSimpleType == TSimpleType.stObj)
				{
					object ARES;
					if (!VariantHelper.FindBinaryMethodInvoke(ALeft, ARight, new string[] { "op_BitwiseOr", "op_LogicalOr" }, out ARES))
					{
						ARES = VariantHelper.ToInt64(ALeft) | VariantHelper.ToInt64(ARight);
					}
					RES = ARES;
				}
				else
					RES = VariantHelper.Unassigned();
			}
			return RES;
		}
		
		/// <summary>
		/// Exclusive or, reported under the name LogicalXor. Booleans use ^ on bools, and integer
		/// categories use bitwise ^, so 12 ^ 10 gives 6. Non-integer categories are converted to
		/// Int64 first. Unlike And and Or, non-strict null gives Null whatever the other operand
		/// is.
		/// </summary>
		[SpecialName, TMethod(32u)]
		[return: Variant]
		public static object op_ExclusiveOr([In][Variant] object ALeft, [In][Variant] object ARight)
		{
			object RES;
			int ALeftType;
			int ARightType;
			TSimpleType LSimpleType = VariantHelper.FindSimpleType(ALeft, ARight, out ALeftType, out ARightType);
			if (LSimpleType == TSimpleType.stErr)
			{
				VariantHelper.VarInvalidOpError("LogicalXor", ALeftType, ARightType);
				RES = VariantHelper.Unassigned();
			}
			else
			{
				if (LSimpleType == TSimpleType.stEmp)
					RES = VariantHelper.Unassigned();
				else if (LSimpleType == TSimpleType.stNul)
				{
					if (NullStrictOperations)
					{
						VariantHelper.VarInvalidNullOpError("LogicalXor");
						RES = VariantHelper.Unassigned();
					}
					else
						RES = Null();
				}
				else if (LSimpleType == TSimpleType.stBoo)
					RES = VariantHelper.ToBoolean(ALeft) ^ VariantHelper.ToBoolean(ARight);
				else if (LSimpleType == TSimpleType.stI32)
					RES = VariantHelper.ToInt32(ALeft) ^ VariantHelper.ToInt32(ARight);
				else if (LSimpleType == TSimpleType.stU32)
					RES = VariantHelper.ToUInt32(ALeft) ^ VariantHelper.ToUInt32(ARight);
				else if (LSimpleType == TSimpleType.stI64)
					RES = VariantHelper.ToInt64(ALeft) ^ VariantHelper.ToInt64(ARight);
				else if (LSimpleType == TSimpleType.stU64)
					RES = VariantHelper.ToUInt64(ALeft) ^ VariantHelper.ToUInt64(ARight);
				else if ((LSimpleType == TSimpleType.stDec) || (LSimpleType == TSimpleType.stDtm) || (LSimpleType == TSimpleType.stDbl) || (LSimpleType == TSimpleType.stStr))
					RES = VariantHelper.ToInt64(ALeft) ^ VariantHelper.ToInt64(ARight);
				else if (LSimpleType == TSimpleType.stObj)
				{
					object ARES;
					if (!VariantHelper.FindBinaryMethodInvoke(ALeft, ARight, new string[] { "op_ExclusiveOr" }, out ARES))
					{
						ARES = VariantHelper.ToInt64(ALeft) ^ VariantHelper.ToInt64(ARight);
					}
					RES = ARES;
				}
				else
					RES = VariantHelper.Unassigned();
			}
			return RES;
		}

		/// <summary>
		/// The shift count is read through ToInt32 in every branch, and C# masks it: Int32 and
		/// UInt32 use its low 5 bits, and Int64 and UInt64 its low 6. So an Int32 1 shifted by 33
		/// gives 2, while an Int64 1 shifted by 33 gives 8589934592. Booleans share the Int32 path.
		/// </summary>
		[SpecialName, TMethod(32u)]
		[return: Variant]
		public static object op_LeftShift([In][Variant] object ALeft, [In][Variant] object ARight)
		{
			object RES;
			int ALeftType;
			int ARightType;
			TSimpleType LSimpleType = VariantHelper.FindSimpleType(ALeft, ARight, out ALeftType, out ARightType);
			if (LSimpleType == TSimpleType.stErr)
			{
				VariantHelper.VarInvalidOpError("LeftShift", ALeftType, ARightType);
				RES = VariantHelper.Unassigned();
			}
			else
			{
				if (LSimpleType == TSimpleType.stEmp)
					RES = VariantHelper.Unassigned();
				else if (LSimpleType == TSimpleType.stNul)
				{
					if (NullStrictOperations)
					{
						VariantHelper.VarInvalidNullOpError("LeftShift");
						RES = VariantHelper.Unassigned();
					}
					else
						RES = Null();
				}
				else if ((LSimpleType == TSimpleType.stBoo) || (LSimpleType == TSimpleType.stI32))
					RES = VariantHelper.ToInt32(ALeft) << VariantHelper.ToInt32(ARight);
				else if (LSimpleType == TSimpleType.stU32)
					RES = VariantHelper.ToUInt32(ALeft) << VariantHelper.ToInt32(ARight);
				else if (LSimpleType == TSimpleType.stI64)
					RES = VariantHelper.ToInt64(ALeft) << VariantHelper.ToInt32(ARight);
				else if (LSimpleType == TSimpleType.stU64)
					RES = VariantHelper.ToUInt64(ALeft) << VariantHelper.ToInt32(ARight);
				else if ((LSimpleType == TSimpleType.stDec) || (LSimpleType == TSimpleType.stDtm) || (LSimpleType == TSimpleType.stDbl) || (LSimpleType == TSimpleType.stStr))
					RES = VariantHelper.ToInt64(ALeft) << VariantHelper.ToInt32(ARight);
				else if (LSimpleType == TSimpleType.stObj)
				{
					object ARES;
					// Objects try op_LeftShift, then op_SignedLeftShift as a second candidate
					// name. Without either, the left side is shifted as an Int64, with the same
					// masking of the count.
					if (!VariantHelper.FindBinaryMethodInvoke(ALeft, ARight, new string[] { "op_LeftShift", "op_SignedLeftShift" }, out ARES))
					{
						ARES = VariantHelper.ToInt64(ALeft) << VariantHelper.ToInt32(ARight);
					}
					RES = ARES;
				}
				else
					RES = VariantHelper.Unassigned();
			}
			return RES;
		}
		
		#endregion
	}
}
