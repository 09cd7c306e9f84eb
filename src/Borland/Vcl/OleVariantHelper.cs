/*
 * Gives OleVariant values, which are carried as plain object, their indexing, arithmetic, logical,
 * shift and comparison operators, and conversions to and from many CLR and Delphi types. Nearly
 * every static method passes its arguments straight to the VariantHelper member of the same name
 * and returns that result unchanged, so the real behaviour lives in VariantHelper, including the
 * errors for values it cannot handle. A few conversions skip VariantHelper: DBNull, DateTime,
 * decimal, TDateTime and Currency values are only cast to object, and ToVariant and FromVariant
 * return their argument as is. The static methods take the variant as an explicit first argument,
 * Self; the two instance methods at the end pass the inherited FInstance in its place.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Borland.Delphi;

namespace Borland.Vcl
{
  /// <summary>
  /// DefaultMember names Items as the member used when the type is invoked without a member name,
  /// which matches the get_Items and set_Items pair below.
  /// </summary>
  [ComVisible(false), CLSCompliant(false), DefaultMember("Items"), TUnitName("Borland.Vcl.Variants"), TClassHelper(typeof(OleVariant))]
  public class OleVariantHelper : TClassHelperBase
  {
    /// <summary>
    /// Self is the variant being indexed. Because AIndices is params, a call such as get_Items(v,
    /// 2, 3) arrives with AIndices holding {2, 3}, and the element comes back from
    /// VariantHelper.get_Items.
    /// </summary>
    [TMethod(32u)]
    [return: OleVariant]
    public static object get_Items([OleVariant] object Self, [In] params int[] AIndices)
    {
      var varResult = VariantHelper.get_Items(Self, AIndices);
      return varResult;
    }
    
    /// <summary>
    /// AIndices is a plain array here rather than params because AValue has to follow it; the store
    /// itself is done by VariantHelper.set_Items.
    /// </summary>
    [TMethod(32u)]
    public static void set_Items([OleVariant] object Self, [In] int[] AIndices, [In, OleVariant] object AValue)
    {
      VariantHelper.set_Items(Self, AIndices, AValue);
    }
    
    /// <summary>
    /// varResult starts as the same reference as AValue and is then replaced by what
    /// VariantHelper.op_Increment returns, so the caller's variable changes only when it is
    /// assigned this return value.
    /// </summary>
    [TMethod(32u)]
    [return: OleVariant]
    public static object op_Increment([In, OleVariant] object AValue)
    {
      var varResult = AValue;
      varResult = VariantHelper.op_Increment(varResult);
      var resultAsOle = (object)varResult;
      return resultAsOle;
    }
    
    /// <summary>
    /// Same shape as op_Increment, with VariantHelper.op_Decrement producing the result.
    /// </summary>
    [TMethod(32u)]
    [return: OleVariant]
    public static object op_Decrement([In, OleVariant] object AValue)
    {
      var varResult = AValue;
      varResult = VariantHelper.op_Decrement(varResult);
      var resultAsOle = (object)varResult;
      return resultAsOle;
    }
    
    /// <summary>
    /// op_Trunc and op_Round are plain methods with no C# operator symbol; each returns whatever
    /// VariantHelper produces for the value.
    /// </summary>
    [TMethod(32u)]
    [return: OleVariant]
    public static object op_Trunc([In, OleVariant] object AValue)
    {
      var varResult = VariantHelper.op_Trunc(AValue);
      return varResult;
    }
    
    [TMethod(32u)]
    [return: OleVariant]
    public static object op_Round([In, OleVariant] object AValue)
    {
      var varResult = VariantHelper.op_Round(AValue);
      return varResult;
    }
    
    /// <summary>
    /// Unary minus, and unary plus below, each pass their single operand to VariantHelper and
    /// return its result as an OleVariant.
    /// </summary>
    [TMethod(32u)]
    [return: OleVariant]
    public static object op_UnaryNegation([In, OleVariant] object AValue)
    {
      var varResult = VariantHelper.op_UnaryNegation(AValue);
      return varResult;
    }
    
    [TMethod(32u)]
    [return: OleVariant]
    public static object op_UnaryPlus([In, OleVariant] object AValue)
    {
      var varResult = VariantHelper.op_UnaryPlus(AValue);
      return varResult;
    }
    
    /// <summary>
    /// Each binary arithmetic operator from here through op_Modulus passes both operands, in order,
    /// to the matching VariantHelper operator; that code decides how mixed operand types combine
    /// and which ones fail.
    /// </summary>
    [TMethod(32u)]
    [return: OleVariant]
    public static object op_Addition([In, OleVariant] object ALeft, [In, OleVariant] object ARight)
    {
      var varResult = VariantHelper.op_Addition(ALeft, ARight);
      return varResult;
    }
    
    [TMethod(32u)]
    [return: OleVariant]
    public static object op_Subtraction([In, OleVariant] object ALeft, [In, OleVariant] object ARight)
    {
      var varResult = VariantHelper.op_Subtraction(ALeft, ARight);
      return varResult;
    }
    
    [TMethod(32u)]
    [return: OleVariant]
    public static object op_Multiply([In, OleVariant] object ALeft, [In, OleVariant] object ARight)
    {
      var varResult = VariantHelper.op_Multiply(ALeft, ARight);
      return varResult;
    }
    
    [TMethod(32u)]
    [return: OleVariant]
    public static object op_Division([In, OleVariant] object ALeft, [In, OleVariant] object ARight)
    {
      var varResult = VariantHelper.op_Division(ALeft, ARight);
      return varResult;
    }
    
    /// <summary>
    /// op_IntDivide is kept apart from op_Division, so integer division and ordinary division reach
    /// different VariantHelper members.
    /// </summary>
    [TMethod(32u)]
    [return: OleVariant]
    public static object op_IntDivide([In, OleVariant] object ALeft, [In, OleVariant] object ARight)
    {
      var varResult = VariantHelper.op_IntDivide(ALeft, ARight);
      return varResult;
    }
    
    [TMethod(32u)]
    [return: OleVariant]
    public static object op_Modulus([In, OleVariant] object ALeft, [In, OleVariant] object ARight)
    {
      var varResult = VariantHelper.op_Modulus(ALeft, ARight);
      return varResult;
    }
    
    /// <summary>
    /// The logical operators through op_ExclusiveOr forward to VariantHelper, which decides how
    /// operands that are not booleans are treated.
    /// </summary>
    [TMethod(32u)]
    [return: OleVariant]
    public static object op_LogicalNot([In, OleVariant] object AValue)
    {
      var varResult = VariantHelper.op_LogicalNot(AValue);
      return varResult;
    }
    
    [TMethod(32u)]
    [return: OleVariant]
    public static object op_LogicalAnd([In, OleVariant] object ALeft, [In, OleVariant] object ARight)
    {
      var varResult = VariantHelper.op_LogicalAnd(ALeft, ARight);
      return varResult;
    }
    
    [TMethod(32u)]
    [return: OleVariant]
    public static object op_LogicalOr([In, OleVariant] object ALeft, [In, OleVariant] object ARight)
    {
      var varResult = VariantHelper.op_LogicalOr(ALeft, ARight);
      return varResult;
    }
    
    [TMethod(32u)]
    [return: OleVariant]
    public static object op_ExclusiveOr([In, OleVariant] object ALeft, [In, OleVariant] object ARight)
    {
      var varResult = VariantHelper.op_ExclusiveOr(ALeft, ARight);
      return varResult;
    }
    
    /// <summary>
    /// The shift count comes in as the right-hand variant and is passed to VariantHelper without
    /// being converted here.
    /// </summary>
    [TMethod(32u)]
    [return: OleVariant]
    public static object op_LeftShift([In, OleVariant] object ALeft, [In, OleVariant] object ARight)
    {
      var varResult = VariantHelper.op_LeftShift(ALeft, ARight);
      return varResult;
    }
    
    [TMethod(32u)]
    [return: OleVariant]
    public static object op_RightShift([In, OleVariant] object ALeft, [In, OleVariant] object ARight)
    {
      var varResult = VariantHelper.op_RightShift(ALeft, ARight);
      return varResult;
    }
    
    /// <summary>
    /// The six comparisons return a plain bool rather than a variant, and each one forwards to the
    /// VariantHelper operator of the same name.
    /// </summary>
    [TMethod(32u)]
    public static bool op_Equality([In, OleVariant] object ALeft, [In, OleVariant] object ARight) => VariantHelper.op_Equality(ALeft, ARight);
    [TMethod(32u)]
    public static bool op_Inequality([In, OleVariant] object ALeft, [In, OleVariant] object ARight) => VariantHelper.op_Inequality(ALeft, ARight);
    [TMethod(32u)]
    public static bool op_LessThan([In, OleVariant] object ALeft, [In, OleVariant] object ARight) => VariantHelper.op_LessThan(ALeft, ARight);
    [TMethod(32u)]
    public static bool op_LessThanOrEqual([In, OleVariant] object ALeft, [In, OleVariant] object ARight) => VariantHelper.op_LessThanOrEqual(ALeft, ARight);
    [TMethod(32u)]
    public static bool op_GreaterThan([In, OleVariant] object ALeft, [In, OleVariant] object ARight) => VariantHelper.op_GreaterThan(ALeft, ARight);
    [TMethod(32u)]
    public static bool op_GreaterThanOrEqual([In, OleVariant] object ALeft, [In, OleVariant] object ARight) => VariantHelper.op_GreaterThanOrEqual(ALeft, ARight);
    /// <summary>
    /// The DBNull conversion skips VariantHelper: the same reference comes back typed as object, so
    /// the variant is the DBNull object itself.
    /// </summary>
    [TMethod(32u)]
    [return: OleVariant]
    public static object op_Implicit([In] DBNull AValue)
    {
      var varResult = AValue;
      var resultAsOle = (object)varResult;
      return resultAsOle;
    }
    
    /// <summary>
    /// From here on, each op_Implicit overload builds its variant through
    /// VariantHelper.op_Implicit, except the DateTime, decimal, TDateTime and Currency overloads.
    /// </summary>
    [TMethod(32u)]
    [return: OleVariant]
    public static object op_Implicit([In] short AValue)
    {
      var varResult = VariantHelper.op_Implicit(AValue);
      return varResult;
    }
    
    [TMethod(32u)]
    [return: OleVariant]
    public static object op_Implicit([In] int AValue)
    {
      var varResult = VariantHelper.op_Implicit(AValue);
      return varResult;
    }
    
    [TMethod(32u)]
    [return: OleVariant]
    public static object op_Implicit([In] float AValue)
    {
      var varResult = VariantHelper.op_Implicit(AValue);
      return varResult;
    }
    
    [TMethod(32u)]
    [return: OleVariant]
    public static object op_Implicit([In] double AValue)
    {
      var varResult = VariantHelper.op_Implicit(AValue);
      return varResult;
    }
    
    /// <summary>
    /// The DateTime is boxed directly into an object, so the variant holds the DateTime value with
    /// no VariantHelper conversion.
    /// </summary>
    [TMethod(32u)]
    [return: OleVariant]
    public static object op_Implicit([In] DateTime AValue)
    {
      var varResult = AValue;
      var resultAsOle = (object)varResult;
      return resultAsOle;
    }
    
    [TMethod(32u)]
    [return: OleVariant]
    public static object op_Implicit([In] string AValue)
    {
      var varResult = VariantHelper.op_Implicit(AValue);
      return varResult;
    }
    
    [TMethod(32u)]
    [return: OleVariant]
    public static object op_Implicit([In] bool AValue)
    {
      var varResult = VariantHelper.op_Implicit(AValue);
      return varResult;
    }
    
    /// <summary>
    /// A decimal is boxed as is, in the same way as DateTime above.
    /// </summary>
    [TMethod(32u)]
    [return: OleVariant]
    public static object op_Implicit([In] decimal AValue)
    {
      var varResult = AValue;
      var resultAsOle = (object)varResult;
      return resultAsOle;
    }
    
    [TMethod(32u)]
    [return: OleVariant]
    public static object op_Implicit([In] sbyte AValue)
    {
      var varResult = VariantHelper.op_Implicit(AValue);
      return varResult;
    }
    
    [TMethod(32u)]
    [return: OleVariant]
    public static object op_Implicit([In] byte AValue)
    {
      var varResult = VariantHelper.op_Implicit(AValue);
      return varResult;
    }
    
    [TMethod(32u)]
    [return: OleVariant]
    public static object op_Implicit([In] ushort AValue)
    {
      var varResult = VariantHelper.op_Implicit(AValue);
      return varResult;
    }
    
    [TMethod(32u)]
    [return: OleVariant]
    public static object op_Implicit([In] uint AValue)
    {
      var varResult = VariantHelper.op_Implicit(AValue);
      return varResult;
    }
    
    [TMethod(32u)]
    [return: OleVariant]
    public static object op_Implicit([In] long AValue)
    {
      var varResult = VariantHelper.op_Implicit(AValue);
      return varResult;
    }
    
    [TMethod(32u)]
    [return: OleVariant]
    public static object op_Implicit([In] ulong AValue)
    {
      var varResult = VariantHelper.op_Implicit(AValue);
      return varResult;
    }
    
    [TMethod(32u)]
    [return: OleVariant]
    public static object op_Implicit([In] char AValue)
    {
      var varResult = VariantHelper.op_Implicit(AValue);
      return varResult;
    }
    
    /// <summary>
    /// A TDateTime is returned as object without going through VariantHelper, and Currency below is
    /// handled the same way.
    /// </summary>
    [TMethod(32u)]
    [return: OleVariant]
    public static object op_Implicit([In] TDateTime AValue)
    {
      var varResult = AValue;
      var resultAsOle = (object)varResult;
      return resultAsOle;
    }
    
    [TMethod(32u)]
    [return: OleVariant]
    public static object op_Implicit([In] Currency AValue)
    {
      var varResult = AValue;
      var resultAsOle = (object)varResult;
      return resultAsOle;
    }
    
    /// <summary>
    /// This needs its own name because op_Implicit(double) already exists and the Extended
    /// attribute does not change the C# signature. It uses the same double conversion, so an
    /// Extended argument keeps only double precision.
    /// </summary>
    [TMethod(32u)]
    [return: OleVariant]
    public static object FromExtended([In, Extended] double AValue)
    {
      var varResult = VariantHelper.op_Implicit(AValue);
      return varResult;
    }
    
    /// <summary>
    /// Byte arrays, and AnsiString values below, go through VariantHelper in the same way as the
    /// numeric types.
    /// </summary>
    [TMethod(32u)]
    [return: OleVariant]
    public static object op_Implicit([In] byte[] AValue)
    {
      var varResult = VariantHelper.op_Implicit(AValue);
      return varResult;
    }
    
    [TMethod(32u)]
    [return: OleVariant]
    public static object op_Implicit([In] AnsiString AValue)
    {
      var varResult = VariantHelper.op_Implicit(AValue);
      return varResult;
    }

    /// <summary>
    /// The conversions out of a variant below are named after their target type, as in
    /// VariantHelper; each one depends on VariantHelper turning the stored value into that type.
    /// </summary>
    [TMethod(32u)]
    public static DBNull ToDBNull([In, OleVariant] object AValue)
    {
      // Nothing here catches errors, so a value that cannot become the target type fails with
      // whatever VariantHelper throws.
      var varResult = VariantHelper.ToDBNull(AValue);
      return varResult;
    }
    
    [TMethod(32u)]
    public static short ToInt16([In, OleVariant] object AValue)
    {
      var varResult = VariantHelper.ToInt16(AValue);
      return varResult;
    }
    
    [TMethod(32u)]
    public static int ToInt32([In, OleVariant] object AValue)
    {
      var varResult = VariantHelper.ToInt32(AValue);
      return varResult;
    }
    
    [TMethod(32u)]
    public static float ToSingle([In, OleVariant] object AValue)
    {
      var varResult = VariantHelper.ToSingle(AValue);
      return varResult;
    }
    
    [TMethod(32u)]
    public static double ToDouble([In, OleVariant] object AValue)
    {
      var varResult = VariantHelper.ToDouble(AValue);
      return varResult;
    }
    
    [TMethod(32u)]
    public static DateTime ToDateTime([In, OleVariant] object AValue)
    {
      var varResult = VariantHelper.ToDateTime(AValue);
      return varResult;
    }
    
    /// <summary>
    /// This static one-argument ToString is a separate overload from the inherited instance
    /// ToString(), so OleVariantHelper.ToString(v) binds here.
    /// </summary>
    [TMethod(32u)]
    public static string ToString([In, OleVariant] object AValue)
    {
      var varResult = VariantHelper.ToString(AValue);
      return varResult;
    }
    
    [TMethod(32u)]
    public static bool ToBoolean([In, OleVariant] object AValue)
    {
      var varResult = VariantHelper.ToBoolean(AValue);
      return varResult;
    }
    
    [TMethod(32u)]
    public static decimal ToDecimal([In, OleVariant] object AValue)
    {
      var varResult = VariantHelper.ToDecimal(AValue);
      return varResult;
    }
    
    [TMethod(32u)]
    public static sbyte ToSByte([In, OleVariant] object AValue)
    {
      var varResult = VariantHelper.ToSByte(AValue);
      return varResult;
    }
    
    [TMethod(32u)]
    public static byte ToByte([In, OleVariant] object AValue)
    {
      var varResult = VariantHelper.ToByte(AValue);
      return varResult;
    }
    
    [TMethod(32u)]
    public static ushort ToUInt16([In, OleVariant] object AValue)
    {
      var varResult = VariantHelper.ToUInt16(AValue);
      return varResult;
    }
    
    [TMethod(32u)]
    public static uint ToUInt32([In, OleVariant] object AValue)
    {
      var varResult = VariantHelper.ToUInt32(AValue);
      return varResult;
    }
    
    [TMethod(32u)]
    public static long ToInt64([In, OleVariant] object AValue)
    {
      var varResult = VariantHelper.ToInt64(AValue);
      return varResult;
    }
    
    [TMethod(32u)]
    public static ulong ToUInt64([In, OleVariant] object AValue)
    {
      var varResult = VariantHelper.ToUInt64(AValue);
      return varResult;
    }
    
    [TMethod(32u)]
    public static char ToChar([In, OleVariant] object AValue)
    {
      var varResult = VariantHelper.ToChar(AValue);
      return varResult;
    }
    
    [TMethod(32u)]
    public static TDateTime ToTDateTime([In, OleVariant] object AValue)
    {
      // Unlike op_Implicit(TDateTime), the conversions back to TDateTime, and to Currency below,
      // go through VariantHelper.
      var varResult = VariantHelper.ToTDateTime(AValue);
      return varResult;
    }
    
    [TMethod(32u)]
    public static Currency ToCurrency([In, OleVariant] object AValue)
    {
      var varResult = VariantHelper.ToCurrency(AValue);
      return varResult;
    }
    
    [TMethod(32u)]
    [return: Extended]
    public static double ToExtended([In, OleVariant] object AValue)
    {
      var varResult = VariantHelper.ToDouble(AValue);
      return varResult;
    }
    
    [TMethod(32u)]
    public static byte[] ToBytes([In, OleVariant] object AValue)
    {
      var varResult = VariantHelper.ToBytes(AValue);
      return varResult;
    }
    
    [TMethod(32u)]
    public static AnsiString ToAnsiString([In, OleVariant] object AValue)
    {
      var varResult = VariantHelper.ToAnsiString(AValue);
      return varResult;
    }
    
    /// <summary>
    /// ToVariant and FromVariant return the same reference they receive. Only the Variant and
    /// OleVariant attributes differ, so no conversion takes place in either direction.
    /// </summary>
    [TMethod(32u)]
    [return: Variant]
    public static object ToVariant([In, OleVariant] object AValue) => AValue;
    
    [TMethod(32u)]
    [return: OleVariant]
    public static object FromVariant([In, Variant] object AValue) => AValue;
    
    /// <summary>
    /// These are the instance forms of the indexer; they pass FInstance, inherited from
    /// TClassHelperBase, as Self.
    /// </summary>
    [TMethod(129u)]
    public void SetItems([In] int[] AIndices, [In, OleVariant] object AValue) => set_Items(FInstance, AIndices, AValue);

    /// <summary>
    /// GetItems keeps params as get_Items does, so GetItems(1, 2) is the same as
    /// get_Items(FInstance, 1, 2); SetItems cannot do this, because its value follows the array.
    /// </summary>
    [TMethod(129u)]
    [return: OleVariant]
    public object GetItems([In] params int[] AIndices) => get_Items(FInstance, AIndices);
  }
}
