/*
 * Maps between .NET values and variant type codes, and exposes variant operations as static
 * functions that forward to VariantHelper. The static constructor fills lookup tables indexed by
 * variant type code: the simple-type category of each code, its .NET class and its display name.
 * It also builds a table from system type codes and a matrix that picks the common category for
 * two operands. The tables are built before the dependent units' class constructors are forced and
 * Initialize runs.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using Borland.Delphi.Units;
using Borland.Vcl.Units;
using PChar = System.IntPtr;

namespace Borland.Vcl.Units 
{
public sealed class Variants {
  // Variant type codes: the index into CVarTypeToSimpleTypeArray, CVarTypeToClass and
  // CVarTypeAsText, as VariantHelper.VarType returns them. VT_ARRAY is the flag combined with the
  // element code of an array (VT_UI1 | VT_ARRAY is a byte array).
  public const int VT_EMPTY = 0;
  public const int VT_NULL = 1;
  public const int VT_I2 = 2;
  public const int VT_I4 = 3;
  public const int VT_R4 = 4;
  public const int VT_R8 = 5;
  public const int VT_CURRENCY = 6;
  public const int VT_DATE = 7;
  public const int VT_UNICODE = 8;
  /// <summary>
  /// Codes 9, 10, 13 and 15 have no constant. In the tables, 9, 13 and 15 map to stErr, a null
  /// class and empty text, while 10 maps to System.Exception named Error.
  /// </summary>
  public const int VT_BOOLEAN = 11;
  public const int VT_VARIANT = 12;
  public const int VT_DECIMAL = 14;
  public const int VT_I1 = 16;
  public const int VT_UI1 = 17;
  public const int VT_UI2 = 18;
  public const int VT_UI4 = 19;
  public const int VT_I8 = 20;
  public const int VT_UI8 = 21;
  public const int VT_UNICODECHAR = 22;
  public const int VT_DATE_TIME = 23;
  /// <summary>
  /// Combined codes exceed every table's length, so only the element code with this flag removed
  /// can index the tables.
  /// </summary>
  public const int VT_ARRAY = 0x2000;
  /// <summary>
  /// Entries line up with System.TypeCode values: TypeCode.Int32 (9) gives 3, VT_I4;
  /// TypeCode.Object (1) gives 12, VT_VARIANT; and String (18) gives 8. A -1 marks positions with
  /// no variant code.
  /// </summary>
  internal static readonly int[] CTypeCodeToVarTypeArray;
  /// <summary>
  /// Collapses each code to a simple-type category: VT_I2, VT_I4 and VT_I1 become stI32, VT_UI1 to
  /// VT_UI4 become stU32, and both floating codes become stDbl. Currency and decimal become stDec,
  /// both date codes become stDtm, and string and char become stStr.
  /// </summary>
  internal static readonly TSimpleType[] CVarTypeToSimpleTypeArray;
  /// <summary>
  /// Picks the category two operands are coerced to. Rows and columns run stErr, stEmp, stNul,
  /// stBoo, stI32, stU32, stI64, stU64, stDec, stDtm, stDbl, stStr, stObj, as the stEmp row (which
  /// yields each column's own type) shows. Examples: stI32 with stU32 gives stU32, stI64 with stU32
  /// widens to stU64, stDbl with stDec gives stDec, and stStr with stI32 gives stI32. Any category
  /// but stErr with stNul gives stNul, and stErr on either side gives stErr.
  /// </summary>
  internal static readonly TSimpleType[,] CCoercionMatrix;
  /// <summary>
  /// Holds the .NET class for each code. VT_VARIANT maps to System.Object and VT_NULL to
  /// System.DBNull, while codes 0, 9, 13 and 15 have no class.
  /// </summary>
  internal static readonly System.Type[] CVarTypeToClass;
  /// <summary>
  /// Holds the display name for each code, in the same order as the class table.
  /// </summary>
  internal static readonly string[] CVarTypeAsText;
  // Indexed by a boolean as 0/1: a true test means the two values are equal, a false one only
  // that they differ (no ordering is known).
  internal static readonly TVariantRelationship[] CBooleanToRelationship = new TVariantRelationship[] {TVariantRelationship.vrNotEqual, TVariantRelationship.vrEqual};
  static Variants() {
    CTypeCodeToVarTypeArray = new int[] {0, 12, 1, 11, 22, 16, 17, 2, 18, 3, 19, 20, 21, 4, 5, 14, 23, -1, 8, -1, -1};
    CVarTypeToSimpleTypeArray = new TSimpleType[] {TSimpleType.stEmp, TSimpleType.stNul, TSimpleType.stI32, TSimpleType.stI32, TSimpleType.stDbl, TSimpleType.stDbl, TSimpleType.stDec, TSimpleType.stDtm, TSimpleType.stStr, TSimpleType.stErr, TSimpleType.stErr, TSimpleType.stBoo, TSimpleType.stObj, TSimpleType.stErr, TSimpleType.stDec, TSimpleType.stErr, TSimpleType.stI32, TSimpleType.stU32, TSimpleType.stU32, TSimpleType.stU32, TSimpleType.stI64, TSimpleType.stU64, TSimpleType.stStr, TSimpleType.stDtm};
    CCoercionMatrix = new TSimpleType[,] {
      {TSimpleType.stErr, TSimpleType.stErr, TSimpleType.stErr, TSimpleType.stErr, TSimpleType.stErr, TSimpleType.stErr, TSimpleType.stErr, TSimpleType.stErr, TSimpleType.stErr, TSimpleType.stErr, TSimpleType.stErr, TSimpleType.stErr, TSimpleType.stErr},
      {TSimpleType.stErr, TSimpleType.stEmp, TSimpleType.stNul, TSimpleType.stBoo, TSimpleType.stI32, TSimpleType.stU32, TSimpleType.stI64, TSimpleType.stU64, TSimpleType.stDec, TSimpleType.stDtm, TSimpleType.stDbl, TSimpleType.stStr, TSimpleType.stObj},
      {TSimpleType.stErr, TSimpleType.stNul, TSimpleType.stNul, TSimpleType.stNul, TSimpleType.stNul, TSimpleType.stNul, TSimpleType.stNul, TSimpleType.stNul, TSimpleType.stNul, TSimpleType.stNul, TSimpleType.stNul, TSimpleType.stNul, TSimpleType.stNul},
      {TSimpleType.stErr, TSimpleType.stBoo, TSimpleType.stNul, TSimpleType.stBoo, TSimpleType.stI32, TSimpleType.stU32, TSimpleType.stI64, TSimpleType.stU64, TSimpleType.stDec, TSimpleType.stDtm, TSimpleType.stDbl, TSimpleType.stBoo, TSimpleType.stObj},
      {TSimpleType.stErr, TSimpleType.stI32, TSimpleType.stNul, TSimpleType.stI32, TSimpleType.stI32, TSimpleType.stU32, TSimpleType.stI64, TSimpleType.stU64, TSimpleType.stDec, TSimpleType.stDtm, TSimpleType.stDbl, TSimpleType.stI32, TSimpleType.stObj},
      {TSimpleType.stErr, TSimpleType.stU32, TSimpleType.stNul, TSimpleType.stU32, TSimpleType.stU32, TSimpleType.stU32, TSimpleType.stU64, TSimpleType.stU64, TSimpleType.stDec, TSimpleType.stDtm, TSimpleType.stDbl, TSimpleType.stU32, TSimpleType.stObj},
      {TSimpleType.stErr, TSimpleType.stI64, TSimpleType.stNul, TSimpleType.stI64, TSimpleType.stI64, TSimpleType.stU64, TSimpleType.stI64, TSimpleType.stU64, TSimpleType.stDec, TSimpleType.stDtm, TSimpleType.stDbl, TSimpleType.stI64, TSimpleType.stObj},
      {TSimpleType.stErr, TSimpleType.stU64, TSimpleType.stNul, TSimpleType.stU64, TSimpleType.stU64, TSimpleType.stU64, TSimpleType.stU64, TSimpleType.stU64, TSimpleType.stDec, TSimpleType.stDtm, TSimpleType.stDbl, TSimpleType.stU64, TSimpleType.stObj},
      {TSimpleType.stErr, TSimpleType.stDec, TSimpleType.stNul, TSimpleType.stDec, TSimpleType.stDec, TSimpleType.stDec, TSimpleType.stDec, TSimpleType.stDec, TSimpleType.stDec, TSimpleType.stDtm, TSimpleType.stDec, TSimpleType.stDec, TSimpleType.stObj},
      {TSimpleType.stErr, TSimpleType.stDtm, TSimpleType.stNul, TSimpleType.stDtm, TSimpleType.stDtm, TSimpleType.stDtm, TSimpleType.stDtm, TSimpleType.stDtm, TSimpleType.stDtm, TSimpleType.stDtm, TSimpleType.stDtm, TSimpleType.stDtm, TSimpleType.stObj},
      {TSimpleType.stErr, TSimpleType.stDbl, TSimpleType.stNul, TSimpleType.stDbl, TSimpleType.stDbl, TSimpleType.stDbl, TSimpleType.stDbl, TSimpleType.stDbl, TSimpleType.stDec, TSimpleType.stDtm, TSimpleType.stDbl, TSimpleType.stDbl, TSimpleType.stObj},
      {TSimpleType.stErr, TSimpleType.stStr, TSimpleType.stNul, TSimpleType.stBoo, TSimpleType.stI32, TSimpleType.stU32, TSimpleType.stI64, TSimpleType.stU64, TSimpleType.stDec, TSimpleType.stDtm, TSimpleType.stDbl, TSimpleType.stStr, TSimpleType.stObj},
      {TSimpleType.stErr, TSimpleType.stObj, TSimpleType.stNul, TSimpleType.stObj, TSimpleType.stObj, TSimpleType.stObj, TSimpleType.stObj, TSimpleType.stObj, TSimpleType.stObj, TSimpleType.stObj, TSimpleType.stObj, TSimpleType.stObj, TSimpleType.stObj}
    };
    CVarTypeToClass = new System.Type[] {null, typeof(System.DBNull), typeof(System.Int16), typeof(System.Int32), typeof(System.Single), typeof(System.Double), typeof(Borland.Delphi.Currency), typeof(Borland.Delphi.TDateTime), typeof(System.String), null, typeof(System.Exception), typeof(System.Boolean), typeof(System.Object), null, typeof(System.Decimal), null, typeof(System.SByte), typeof(System.Byte), typeof(System.UInt16), typeof(System.UInt32), typeof(System.Int64), typeof(System.UInt64), typeof(System.Char), typeof(System.DateTime)};
    CVarTypeAsText = new string[] {"Empty", "Null", "SmallInt", "Integer", "Single", "Double", "Currency", "TDateTime", "String", "", "Error", "Boolean", "Object", "", "Decimal", "", "ShortInt", "Byte", "Word", "LongWord", "Int64", "UInt64", "Char", "DateTime"};
    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(SysUtils).TypeHandle);
    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(SysConst).TypeHandle);
    Initialize();
  }
  public static int VarType([In] [Variant] object AValue) {
    return VariantHelper.VarType(AValue);
  }
  public static bool VarIsEmpty([In] [Variant] object AValue) {
    return VariantHelper.IsEmpty(AValue);
  }
  public static bool VarIsNull([In] [Variant] object AValue) {
    return VariantHelper.IsNull(AValue);
  }
  public static bool VarIsClear([In] [Variant] object AValue) {
    return VariantHelper.IsClear(AValue);
  }
  public static bool VarIsStr([In] [Variant] object AValue) {
    // Codes 8 and 22 are VT_UNICODE and VT_UNICODECHAR, so a single character also counts as a
    // string.
    switch (VarType(AValue)) {
      case 8:
      case 22:
        return true;
      default:
        return false;
    }
  }
  [return: Variant]
  public static object VarAsType([In] [Variant] object AValue, [In] int AVarType) {
    // Uses the same conversion as VarCast but returns the converted copy instead of storing it.
    return VariantHelper.CopyAsVarType(AValue, AVarType);
  }
  public static string VarToStr([In] [Variant] object AValue) {
    return VariantHelper.ToStr(AValue, VariantHelper.NullAsStringValue);
  }
  public static bool VarSameValue([In] [Variant] object ALeft, [In] [Variant] object ARight) {
    return VariantHelper.SameValue(ALeft, ARight);
  }
  public static TVariantRelationship VarCompareValue([In] [Variant] object ALeft, [In] [Variant] object ARight) {
    return VariantHelper.CompareValue(ALeft, ARight);
  }
  public static bool VarIsArray([In] [Variant] object AValue) {
    return VariantHelper.IsArray(AValue);
  }
  [return: Variant]
  public static object VarArrayCreate([In] int[] ABounds, int AVarType) {
    return VariantHelper.ArrayCreate(ABounds, AVarType);
  }
  public static int VarArrayDimCount([In] [Variant] object AValue) {
    return VariantHelper.ArrayDimCount(AValue);
  }
  public static int VarArrayLowBound([In] [Variant] object AValue, int ADim) {
    return VariantHelper.ArrayLowBound(AValue, ADim);
  }
  public static int VarArrayHighBound([In] [Variant] object AValue, int ADim) {
    return VariantHelper.ArrayHighBound(AValue, ADim);
  }
  [return: Variant]
  public static object Unassigned() {
    return VariantHelper.Unassigned();
  }
  [return: Variant]
  public static object Null() {
    return VariantHelper.Null();
  }
  public static void VarCast([Variant] ref object Destination, [In] [Variant] object Source, [In] int AVarType) {
    // Any previous value in Destination is replaced, not modified.
    Destination = VariantHelper.CopyAsVarType(Source, AVarType);
  }
  public static int RegisterCustomVariantType([In] System.Type ASystemType) {
    return VariantHelper.RegisterCustomVariantType(ASystemType);
  }
  public static void Initialize() {
  }
}
}
