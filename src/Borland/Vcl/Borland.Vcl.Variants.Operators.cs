/*
 * Implements Delphi Variant operators for values held as plain objects: right shift, the six
 * comparisons, and implicit conversions from primitive and library types. Each binary operator
 * first calls FindSimpleType, which sorts the pair into one TSimpleType category and reports a
 * type code for each side. The operator then switches on that category to a helper for the
 * matching type. Empty and Null pairs are settled directly from the two type codes, and Null
 * handling depends on NullStrictOperations or NullEqualityRule. Boolean and date/time pairs
 * convert directly first and fall back to an integer or double helper, with the caught exception
 * kept in System.CurrentException during the fallback. Object pairs go through a chain: a unified
 * compare (comparisons only), then a named operator method found on the operands, then a numeric
 * or Object.Equals fallback.
 */
using System;
using System.Reflection.Emit;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Borland.Delphi;


namespace Borland.Vcl
{
	using Borland.Delphi.Units;

	#region MVariant
	// Mapping Delphi Variants to .NET

	public partial class VariantHelper : TClassHelperBase
	{
		/// <summary>
		/// Shifts ALeft right by ARight as Variants. The category chosen for the pair picks the
		/// width of the shift helper; there is no Double or Decimal shift, so those categories use
		/// the Int64 helper.
		/// </summary>
		[return: Variant]
		[SpecialName]
		[TMethod(32u)]
		public static object op_RightShift([In, Variant] object ALeft, [In, Variant] object ARight)
		{
			object vResult = null;
			int vLeftType; int vRightType;
			// The two out codes describe each operand separately. They are only read for error
			// messages here; the category alone chooses the branch.
			switch (FindSimpleType(ALeft, ARight, out vLeftType, out vRightType)) {
				// If VarInvalidOpError returns instead of throwing, the result is still set to
				// Unassigned, so the method never returns the initial null from this branch.
				case TSimpleType.stErr: VarInvalidOpError("RightShift", vLeftType, vRightType); vResult = Unassigned(); break;
				case TSimpleType.stEmp: vResult = Unassigned(); break;
				case TSimpleType.stNul: 
					// With NullStrictOperations set, a Null operand raises an error. Otherwise the
					// Null propagates, so Null shifted by anything returns Null.
					if (NullStrictOperations) {
					VarInvalidNullOpError("RightShift"); vResult = Unassigned();
					} else {
					vResult = Null();
					}break;
				// Booleans fall through to the Int32 shift and are treated as 32-bit integers.
				case TSimpleType.stBoo:
				case TSimpleType.stI32: vResult = RightShiftInt32(ALeft, ARight); break;
				case TSimpleType.stU32: vResult = RightShiftUInt32(ALeft, ARight); break;
				case TSimpleType.stI64: vResult = RightShiftInt64(ALeft, ARight); break;
				case TSimpleType.stU64: vResult = RightShiftUInt64(ALeft, ARight); break;
				// Decimal, date/time, double and string pairs all share the Int64 shift. Any
				// conversion from those types is left to RightShiftInt64.
				case TSimpleType.stDec:
				case TSimpleType.stDtm:
				case TSimpleType.stDbl:
				case TSimpleType.stStr: vResult = RightShiftInt64(ALeft, ARight); break;
				case TSimpleType.stObj: 
					// For object pairs, both operator names are searched in the order given. Only
					// when neither is found does the Int64 shift run.
					if (!FindBinaryMethodInvoke(ALeft, ARight, new string[] {"op_RightShift", "op_SignedRightShift"}, out vResult))  vResult = RightShiftInt64(ALeft, ARight);
					break;
			}
			return vResult;
		}

		/// <summary>
		/// Returns true when the two Variants are equal. The result is a plain bool, so unlike
		/// op_RightShift a Null operand never produces a Null result.
		/// </summary>
		[SpecialName]
		[TMethod(32u)]
		public static bool op_Equality([In, Variant] object ALeft, [In, Variant] object ARight)
		{
			bool vResult = false;
			int vLeftType; int vRightType;
			switch (FindSimpleType(ALeft, ARight, out vLeftType, out vRightType)) {
				case TSimpleType.stErr: VarInvalidOpError("Equal", vLeftType, vRightType); vResult = false; break;
				case TSimpleType.stEmp: 
					// Empty pairs are equal only when both type codes are 0. For example, codes
					// (0,0) give true and (0,3) give false.
					vResult = (vLeftType == 0) && (vRightType == 0);
					break;
				case TSimpleType.stNul:
					// Under ncrError the error is raised and the result stays false if it returns.
					// Under ncrLoose the pair is equal only when both codes are 1. Any other rule
					// leaves false, so Null never equals anything.
					vResult = false;
					switch(NullEqualityRule) {
						case TNullCompareRule.ncrError: VarInvalidNullOpError("Equal"); break;
						case TNullCompareRule.ncrLoose: vResult = (vLeftType == 1) && (vRightType == 1); break;
					}
				break;
				case TSimpleType.stBoo: 
					try {
						// Both sides go through ToBoolean, so any two values that convert to the
						// same truth value compare equal.
						vResult = ToBoolean(ALeft) == ToBoolean(ARight); 
					} catch (Exception ex) {
						// A non-CLS exception arrives wrapped in RuntimeWrappedException and is
						// unwrapped first. CurrentException holds it only while the integer
						// fallback runs, and is cleared afterwards.
						Borland.Delphi.Units.System.CurrentException = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
						vResult = IsEqualInt32(ALeft, ARight);
						Borland.Delphi.Units.System.CurrentException = null;
					}
				break;
				case TSimpleType.stI32: vResult = IsEqualInt32(ALeft, ARight); break;
				case TSimpleType.stU32: vResult = IsEqualUInt32(ALeft, ARight); break;
				case TSimpleType.stI64: vResult = IsEqualInt64(ALeft, ARight); break;
				case TSimpleType.stU64: vResult = IsEqualUInt64(ALeft, ARight); break;
				case TSimpleType.stDec: vResult = IsEqualDecimal(ALeft, ARight); break;
				case TSimpleType.stDtm: 
					// Date/time pairs are compared as DateTime values first. If conversion fails,
					// IsEqualDouble takes over with the same exception bookkeeping as the boolean
					// case.
					try {
						vResult = ToDateTime(ALeft) == ToDateTime(ARight); 
					} catch (Exception ex) {
						Borland.Delphi.Units.System.CurrentException = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
						vResult = IsEqualDouble(ALeft, ARight);
						Borland.Delphi.Units.System.CurrentException = null;
					}
				break;
				// Floating-point and string pairs share the double comparison chain: both sides are
				// compared as numbers first, and as text only when a side is not numeric.
				case TSimpleType.stDbl:
				case TSimpleType.stStr: vResult = IsEqualDouble(ALeft, ARight); break;
				case TSimpleType.stObj: 
					TVariantRelationship vRel;
					// FindUnifiedCompare takes priority. When it gives a relationship, only
					// vrEqual counts as equal, and no operator lookup happens.
					if (FindUnifiedCompare(ALeft, ARight, out vRel)) vResult = vRel == TVariantRelationship.vrEqual;
					else if (!FindBinaryMethodInvoke(ALeft, ARight, new string[] {"op_Equality"}, out vResult)) {
						try {
							// This is the last fallback, used when no op_Equality method is found.
							// It is ordinary object equality, so two distinct objects with no
							// Equals override compare unequal.
							vResult = Object.Equals(ALeft, ARight);
						} catch (Exception ex) {
							// Here the exception is stored without unwrapping, unlike the Boolean
							// and date/time branches. If UnhandledOperationException returns, the
							// result is false.
							Borland.Delphi.Units.System.CurrentException = ex;
							UnhandledOperationException(ex, "Equal", ALeft, ARight); vResult = false;
							Borland.Delphi.Units.System.CurrentException = null;
						}
					}
				break;
			}
			return vResult;
		}

		/// <summary>
		/// Returns true when the Variants differ. It mirrors op_Equality branch by branch but calls
		/// the NotEqual helpers.
		/// </summary>
		[SpecialName]
		[TMethod(32u)]
		public static bool op_Inequality([In, Variant] object ALeft, [In, Variant] object ARight)
		{
			bool vResult = false;
			int vLeftType; int vRightType;
			switch (FindSimpleType(ALeft, ARight, out vLeftType, out vRightType)) {
				case TSimpleType.stErr: VarInvalidOpError("NotEqual", vLeftType, vRightType); vResult = false; break;
				case TSimpleType.stEmp: 
					// Codes (0,0) give false; any other combination, such as (0,3), gives true.
					vResult = (vLeftType != 0) || (vRightType != 0);
					break;
				case TSimpleType.stNul:
					// Outside ncrLoose the result stays false. Together with op_Equality, this
					// means a Null pair under those rules is neither equal nor unequal.
					vResult = false;
					switch(NullEqualityRule) {
						case TNullCompareRule.ncrError: VarInvalidNullOpError("NotEqual"); break;
						// Under ncrLoose the pair is unequal unless both codes are 1.
						case TNullCompareRule.ncrLoose: vResult = (vLeftType != 1) || (vRightType != 1); break;
					}
				break;
				case TSimpleType.stBoo: 
					try {
						vResult = ToBoolean(ALeft) != ToBoolean(ARight); 
					} catch (Exception ex) {
						Borland.Delphi.Units.System.CurrentException = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
						vResult = IsNotEqualInt32(ALeft, ARight);
						Borland.Delphi.Units.System.CurrentException = null;
					}
				break;
				case TSimpleType.stI32: vResult = IsNotEqualInt32(ALeft, ARight); break;
				case TSimpleType.stU32: vResult = IsNotEqualUInt32(ALeft, ARight); break;
				case TSimpleType.stI64: vResult = IsNotEqualInt64(ALeft, ARight); break;
				case TSimpleType.stU64: vResult = IsNotEqualUInt64(ALeft, ARight); break;
				case TSimpleType.stDec: vResult = IsNotEqualDecimal(ALeft, ARight); break;
				case TSimpleType.stDtm: 
					try {
						vResult = ToDateTime(ALeft) != ToDateTime(ARight); 
					} catch (Exception ex) {
						Borland.Delphi.Units.System.CurrentException = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
						vResult = IsNotEqualDouble(ALeft, ARight);
						Borland.Delphi.Units.System.CurrentException = null;
					}
				break;
				case TSimpleType.stDbl:
				case TSimpleType.stStr: vResult = IsNotEqualDouble(ALeft, ARight); break;
				case TSimpleType.stObj: 
					TVariantRelationship vRel;
					if (FindUnifiedCompare(ALeft, ARight, out vRel)) vResult = vRel != TVariantRelationship.vrEqual;
					else if (!FindBinaryMethodInvoke(ALeft, ARight, new string[] {"op_Inequality"}, out vResult)) {
						try {
							// The last fallback negates op_Equality, which classifies the pair
							// again and runs its own object chain.
							vResult = !op_Equality(ALeft, ARight);
						} catch (Exception ex) {
							Borland.Delphi.Units.System.CurrentException = ex;
							UnhandledOperationException(ex, "NotEqual", ALeft, ARight); vResult = false;
							Borland.Delphi.Units.System.CurrentException = null;
						}
					}
				break;
			}
			return vResult;
		}
	
		/// <summary>
		/// Returns true when ALeft orders before ARight.
		/// </summary>
		[SpecialName]
		[TMethod(32u)]
		public static bool op_LessThan([In, Variant] object ALeft, [In, Variant] object ARight)
		{
			bool vResult = false;
			int vLeftType; int vRightType;
			switch (FindSimpleType(ALeft, ARight, out vLeftType, out vRightType)) {
				case TSimpleType.stErr: VarInvalidOpError("LessThan", vLeftType, vRightType); vResult = false; break;
				case TSimpleType.stEmp: 
					// Left code 0 and right code not 0 gives true. For example, (0,5) is true,
					// while (5,0) and (0,0) are false.
					vResult = (vLeftType == 0) && (vRightType != 0);
					break;
				case TSimpleType.stNul:
					vResult = false;
					switch(NullEqualityRule) {
						case TNullCompareRule.ncrError: VarInvalidNullOpError("LessThan"); break;
						// Under ncrLoose this is the same rule with code 1: (1,5) is true, and
						// (1,1) or (5,1) is false.
						case TNullCompareRule.ncrLoose: vResult = (vLeftType == 1) && (vRightType != 1); break;
					}
				break;
				case TSimpleType.stBoo: 
					try {
						// Booleans map to 1 for true and 0 for false, so false < true and nothing
						// else is less.
						vResult = (ToBoolean(ALeft) ? 1 : 0) < (ToBoolean(ARight) ? 1 : 0); 
					} catch (Exception ex) {
						Borland.Delphi.Units.System.CurrentException = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
						vResult = IsLessThanInt32(ALeft, ARight);
						Borland.Delphi.Units.System.CurrentException = null;
					}
				break;
				case TSimpleType.stI32: vResult = IsLessThanInt32(ALeft, ARight); break;
				case TSimpleType.stU32: vResult =IsLessThanUInt32(ALeft, ARight); break;
				case TSimpleType.stI64: vResult = IsLessThanInt64(ALeft, ARight); break;
				case TSimpleType.stU64: vResult = IsLessThanUInt64(ALeft, ARight); break;
				case TSimpleType.stDec: vResult = IsLessThanDecimal(ALeft, ARight); break;
				case TSimpleType.stDtm: 
					try {
						vResult = ToDateTime(ALeft) < ToDateTime(ARight); 
					} catch (Exception ex) {
						Borland.Delphi.Units.System.CurrentException = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
						vResult = IsLessThanDouble(ALeft, ARight);
						Borland.Delphi.Units.System.CurrentException = null;
					}
				break;
				case TSimpleType.stDbl:
				case TSimpleType.stStr: vResult = IsLessThanDouble(ALeft, ARight); break;
				case TSimpleType.stObj: 
					TVariantRelationship vRel;
					// Only vrLessThan counts. Equal or unrelated results give false.
					if (FindUnifiedCompare(ALeft, ARight, out vRel)) vResult = vRel == TVariantRelationship.vrLessThan;
					else if (!FindBinaryMethodInvoke(ALeft, ARight, new string[] {"op_LessThan"}, out vResult)) vResult = IsLessThanDouble(ALeft, ARight);
				break;
			}
			return vResult;
		}

		/// <summary>
		/// Returns true when ALeft orders before or equal to ARight.
		/// </summary>
		[SpecialName]
		[TMethod(32u)]
		public static bool op_LessThanOrEqual([In, Variant] object ALeft, [In, Variant] object ARight)
		{
			bool vResult = false;
			int vLeftType; int vRightType;
			switch (FindSimpleType(ALeft, ARight, out vLeftType, out vRightType)) {
				case TSimpleType.stErr: VarInvalidOpError("LessThanOrEqual", vLeftType, vRightType); vResult = false; break;
				case TSimpleType.stEmp: 
					// Only the left code matters: left code 0 gives true whatever the right side
					// is, so (0,0) and (0,5) are both true.
					vResult = vLeftType == 0;
				break;
				case TSimpleType.stNul: 
					vResult = false;
					switch(NullEqualityRule) {
						case TNullCompareRule.ncrError: VarInvalidNullOpError("LessThanOrEqual"); break;
						// Under ncrLoose, left code 1 gives true; for example, (1,1) and (1,7) are
						// true.
						case TNullCompareRule.ncrLoose: vResult = vLeftType == 1; break;
					}
				break;
				case TSimpleType.stBoo: 
					try {
						// With the 1/0 mapping, the only false case is true <= false.
						vResult = (ToBoolean(ALeft) ? 1 : 0) <= (ToBoolean(ARight) ? 1 : 0); 
					} catch (Exception ex) {
						Borland.Delphi.Units.System.CurrentException = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
						vResult = LessThanOrEqualInt(ALeft, ARight);
						Borland.Delphi.Units.System.CurrentException = null;
					}
				break;
				case TSimpleType.stI32: vResult = LessThanOrEqualInt(ALeft, ARight); break;
				case TSimpleType.stU32: vResult = LessThanOrEqualUInt(ALeft, ARight); break;
				case TSimpleType.stI64: vResult = LessThanOrEqualInt64(ALeft, ARight); break;
				case TSimpleType.stU64: vResult = LessThanOrEqualUInt64(ALeft, ARight); break;
				case TSimpleType.stDec: vResult = IsLessThanOrEqualDecimal(ALeft, ARight); break;
				case TSimpleType.stDtm: 
					try {
						vResult = ToDateTime(ALeft) <= ToDateTime(ARight); 
					} catch (Exception ex) {
						Borland.Delphi.Units.System.CurrentException = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
						vResult = IsLessThanOrEqualDouble(ALeft, ARight);
						Borland.Delphi.Units.System.CurrentException = null;
					}
				break;
				case TSimpleType.stDbl:
				case TSimpleType.stStr: vResult = IsLessThanOrEqualDouble(ALeft, ARight); break;
				case TSimpleType.stObj: 
					TVariantRelationship vRel;
					if (FindUnifiedCompare(ALeft, ARight, out vRel)) {
						// Every relationship value declared before vrGreaterThan counts as true.
						vResult = vRel < TVariantRelationship.vrGreaterThan;
					} else if (!FindBinaryMethodInvoke(ALeft, ARight, new string[] {"op_LessThanOrEqual"}, out vResult)) {
						try {
							// The double comparison is tried first. Only if it throws is the result
							// built from the separate LessThan and Equality operators.
							vResult = IsLessThanOrEqualDouble(ALeft, ARight);
						} catch (Exception ex) {
							// The first failure is kept in CurrentException while the composed
							// operators run. If they fail too, the second exception replaces it
							// before being reported.
							Borland.Delphi.Units.System.CurrentException = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
							try {
								// Each operator runs its own full dispatch, including its object
								// chain. The || means op_Equality runs only when op_LessThan gives
								// false.
								vResult = op_LessThan(ALeft, ARight) || op_Equality(ALeft, ARight);
							} catch (Exception ex1) {
								Borland.Delphi.Units.System.CurrentException = ex1;
								UnhandledOperationException(ex1, "LessThanOrEqual", ALeft, ARight);
								vResult = false;
								Borland.Delphi.Units.System.CurrentException = null;
							}
							// Cleared on both paths, so after this branch CurrentException is null
							// whether or not the composed operators succeeded.
							Borland.Delphi.Units.System.CurrentException = null;
						}
					}
				break;
			}
			return vResult;
		}

		/// <summary>
		/// Returns true when ALeft orders after ARight. It is the mirror of op_LessThan.
		/// </summary>
		[SpecialName]
		[TMethod(32u)]
		public static bool op_GreaterThan([In, Variant] object ALeft, [In, Variant] object ARight)
		{
			bool vResult = false;
			int vLeftType; int vRightType;
			switch (FindSimpleType(ALeft, ARight, out vLeftType, out vRightType)) {
				case TSimpleType.stErr: VarInvalidOpError("GreaterThan", vLeftType, vRightType); vResult = false; break;
				case TSimpleType.stEmp: 
					// Left code not 0 and right code 0 gives true. For example, (5,0) is true,
					// while (0,5) and (0,0) are false.
					vResult = (vLeftType != 0) && (vRightType == 0);
				break;
				case TSimpleType.stNul: 
					vResult = false;
					switch(NullEqualityRule) {
						case TNullCompareRule.ncrError: VarInvalidNullOpError("GreaterThan"); break;
						// Under ncrLoose, (5,1) is true; (1,1) and (1,5) are false.
						case TNullCompareRule.ncrLoose: vResult = (vLeftType != 1) && (vRightType == 1); break;
					}
				break;
				case TSimpleType.stBoo: 
					try {
						// True only for true > false.
						vResult = (ToBoolean(ALeft) ? 1 : 0) > (ToBoolean(ARight) ? 1 : 0); 
					} catch (Exception ex) {
						Borland.Delphi.Units.System.CurrentException = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
						vResult = GreaterThanInt(ALeft, ARight);
						Borland.Delphi.Units.System.CurrentException = null;
					}
				break;
				case TSimpleType.stI32: vResult = GreaterThanInt(ALeft, ARight); break;
				case TSimpleType.stU32: vResult = GreaterThanUInt(ALeft, ARight); break;
				case TSimpleType.stI64: vResult = GreaterThanInt64(ALeft, ARight); break;
				case TSimpleType.stU64: vResult = GreaterThanUInt64(ALeft, ARight); break;
				case TSimpleType.stDec: vResult = GreaterThanDecimal(ALeft, ARight); break;
				case TSimpleType.stDtm: 
					try {
						vResult = ToDateTime(ALeft) > ToDateTime(ARight); 
					} catch (Exception ex) {
						Borland.Delphi.Units.System.CurrentException = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
						vResult = GreaterThanDouble(ALeft, ARight);
						Borland.Delphi.Units.System.CurrentException = null;
					}
				break;
				case TSimpleType.stDbl:
				case TSimpleType.stStr: vResult = GreaterThanDouble(ALeft, ARight); break;
				case TSimpleType.stObj: 
					TVariantRelationship vRel;
					// Only vrGreaterThan counts.
					if (FindUnifiedCompare(ALeft, ARight, out vRel)) vResult = vRel == TVariantRelationship.vrGreaterThan;
					else if (!FindBinaryMethodInvoke(ALeft, ARight, new string[] {"op_GreaterThan"}, out vResult)) {
						// Same double fallback as op_LessThan, again with no exception
						// handling.
						vResult = GreaterThanDouble(ALeft, ARight);
					}
				break;
			}
			return vResult;
		}

		/// <summary>
		/// Returns true when ALeft orders after or equal to ARight. It is the mirror of
		/// op_LessThanOrEqual.
		/// </summary>
		[SpecialName]
		[TMethod(32u)]
		public static bool op_GreaterThanOrEqual([In, Variant] object ALeft, [In, Variant] object ARight)
		{
			bool vResult = false;
			int vLeftType; int vRightType;
			switch (FindSimpleType(ALeft, ARight, out vLeftType, out vRightType)) {
				case TSimpleType.stErr: VarInvalidOpError("GreaterThanOrEqual", vLeftType, vRightType); vResult = false; break;
				case TSimpleType.stEmp: 
					// Only the right code matters: right code 0 gives true, so (0,0) and (5,0) are
					// true and (5,3) is false.
					vResult = vRightType == 0;
				break;
				case TSimpleType.stNul: 
					vResult = false;
					switch(NullEqualityRule) {
						case TNullCompareRule.ncrError: VarInvalidNullOpError("GreaterThanOrEqual"); break;
						// Under ncrLoose, right code 1 gives true whatever the left side is.
						case TNullCompareRule.ncrLoose: vResult = vRightType == 1; break;
					}
				break;
				case TSimpleType.stBoo: 
					try {
						// The only false case is false >= true.
						vResult = (ToBoolean(ALeft) ? 1 : 0) >= (ToBoolean(ARight) ? 1 : 0); 
					} catch (Exception ex) {
						Borland.Delphi.Units.System.CurrentException = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
						vResult = GreaterThanOrEqualInt(ALeft, ARight);
						Borland.Delphi.Units.System.CurrentException = null;
					}
				break;
				case TSimpleType.stI32: vResult = GreaterThanOrEqualInt(ALeft, ARight); break;
				case TSimpleType.stU32: vResult = GreaterThanOrEqualUInt(ALeft, ARight); break;
				case TSimpleType.stI64: vResult = GreaterThanOrEqualInt64(ALeft, ARight); break;
				case TSimpleType.stU64: vResult = GreaterThanOrEqualUInt64(ALeft, ARight); break;
				case TSimpleType.stDec: vResult = GreaterThanOrEqualDecimal(ALeft, ARight); break;
				case TSimpleType.stDtm: 
					try {
						vResult = ToDateTime(ALeft) >= ToDateTime(ARight); 
					} catch (Exception ex) {
						Borland.Delphi.Units.System.CurrentException = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
						vResult = GreaterThanOrEqualDouble(ALeft, ARight);
						Borland.Delphi.Units.System.CurrentException = null;
					}
				break;
				case TSimpleType.stDbl:
				case TSimpleType.stStr: vResult = GreaterThanOrEqualDouble(ALeft, ARight); break;
				case TSimpleType.stObj: 
					TVariantRelationship vRel;
					if (FindUnifiedCompare(ALeft, ARight, out vRel)) {
						// The two accepted relationships are listed by name here, unlike
						// op_LessThanOrEqual, which uses the enum order.
						vResult = (vRel == TVariantRelationship.vrEqual) || (vRel == TVariantRelationship.vrGreaterThan);
					} else if (!FindBinaryMethodInvoke(ALeft, ARight, new string[] {"op_GreaterThanOrEqual"}, out vResult)) {
						try {
							// The double comparison is tried first. The composed operators below
							// run only if it throws.
							vResult = GreaterThanOrEqualDouble(ALeft, ARight);
						} catch (Exception ex) {
							Borland.Delphi.Units.System.CurrentException = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
							try {
								// The || means op_Equality runs only when op_GreaterThan gives
								// false. A failure in either is reported under
								// "GreaterThanOrEqual".
								vResult = op_GreaterThan(ALeft, ARight) || op_Equality(ALeft, ARight);
							} catch (Exception ex1) {
								Borland.Delphi.Units.System.CurrentException = ex1;
								UnhandledOperationException(ex1, "GreaterThanOrEqual", ALeft, ARight);
								vResult = false;
								Borland.Delphi.Units.System.CurrentException = null;
							}
							// Cleared after both the success and the reported-failure paths.
							Borland.Delphi.Units.System.CurrentException = null;
						}
					}
				break;
			}
			return vResult;
		}

		#region Conversions __From__

		/// <summary>
		/// The conversions return their argument as an object. The runtime type is kept exactly,
		/// and FindSimpleType later classifies values by that type.
		/// </summary>
		[SpecialName]
		[TMethod(32u)]
		[return: Variant]
		public static object op_Implicit([In] DBNull AValue) { return AValue; }

		[SpecialName]
		[TMethod(32u)]
		[return: Variant]
		public static object op_Implicit([In] short AValue) { return AValue; }

		[SpecialName]
		[TMethod(32u)]
		[return: Variant]
		public static object op_Implicit([In] int AValue) { return AValue; }

		[SpecialName]
		[TMethod(32u)]
		[return: Variant]
		public static object op_Implicit([In] float AValue) { return AValue; }

		[SpecialName]
		[TMethod(32u)]
		[return: Variant]
		public static object op_Implicit([In] double AValue) { return AValue; }

		[SpecialName]
		[TMethod(32u)]
		[return: Variant]
		public static object op_Implicit([In] DateTime AValue) { return AValue; }

		[SpecialName]
		[TMethod(32u)]
		[return: Variant]
		public static object op_Implicit([In] string AValue) { return AValue; }

		[SpecialName]
		[TMethod(32u)]
		[return: Variant]
		public static object op_Implicit([In] bool AValue) { return AValue; }

		[SpecialName]
		[TMethod(32u)]
		[return: Variant]
		public static object op_Implicit([In] decimal AValue) { return AValue; }

		[SpecialName]
		[TMethod(32u)]
		[return: Variant]
		public static object op_Implicit([In] sbyte AValue) { return AValue; }

		[SpecialName]
		[TMethod(32u)]
		[return: Variant]
		public static object op_Implicit([In] byte AValue) { return AValue; }

		[SpecialName]
		[TMethod(32u)]
		[return: Variant]
		public static object op_Implicit([In] ushort AValue) { return AValue; }

		[SpecialName]
		[TMethod(32u)]
		[return: Variant]
		public static object op_Implicit([In] uint AValue) { return AValue; }

		[SpecialName]
		[TMethod(32u)]
		[return: Variant]
		public static object op_Implicit([In] long AValue) { return AValue; }

		[SpecialName]
		[TMethod(32u)]
		[return: Variant]
		public static object op_Implicit([In] ulong AValue) { return AValue; }

		/// <summary>
		/// A char stays a char instead of becoming a one-character string, so its category is
		/// whatever FindSimpleType assigns to char.
		/// </summary>
		[SpecialName]
		[TMethod(32u)]
		[return: Variant]
		public static object op_Implicit([In] char AValue) { return AValue; }

		/// <summary>
		/// Currency and TDateTime are returned unchanged, so the Variant keeps these library types
		/// rather than a decimal or DateTime.
		/// </summary>
		[SpecialName]
		[TMethod(32u)]
		[return: Variant]
		public static object op_Implicit([In] Currency AValue) { return AValue; }

		[SpecialName]
		[TMethod(32u)]
		[return: Variant]
		public static object op_Implicit([In] TDateTime AValue) { return AValue; }

		/// <summary>
		/// The byte array reference itself is returned.
		/// </summary>
		[SpecialName]
		[TMethod(32u)]
		[return: Variant]
		public static object op_Implicit([In] byte[] AValue) { return AValue; }

		/// <summary>
		/// The AnsiString's Data bytes are decoded to a string by AnsiBytesToString. The string
		/// overload then runs, so the Variant holds a string, not the AnsiString.
		/// </summary>
		[SpecialName]
		[TMethod(32u)]
		[return: Variant]
		public static object op_Implicit([In] AnsiString AValue) { object vResult = op_Implicit(Borland.Delphi.Units.System.AnsiBytesToString(AValue.Data)); return vResult; }
	
		#endregion
	}
	#endregion
}
