/*
 * Classifies, converts, compares and dispatches operations on untyped object values that stand for
 * Variants. FindSimpleType maps a value's TypeCode to a var type and then to a simple type through
 * lookup tables. The To* methods turn a value into a fixed .NET type with range checks, and send
 * every failure to UnhandledConversionException. The Find*Invoke methods use reflection to look up
 * named static methods or operators and call them. FindUnifiedType converts two operands to one
 * common type so FindUnifiedCompare can compare them. The static option fields affect these
 * conversions, and each catch block sets DelphiSystem.CurrentException while it handles an
 * exception and clears it afterwards.
 */
namespace Borland.Vcl
{
    using System;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using Borland.Delphi;
    using Borland.Vcl.Units;
    using DelphiSystem = Borland.Delphi.Units.System;


    [ComVisible(false), CLSCompliant(false), DefaultMember("Items"), TClassHelper(typeof(Variant)), TUnitName("Borland.Vcl.Variants")]
    public partial class VariantHelper : Borland.Delphi.TClassHelperBase
    {
        internal static int LastCustomVarType;
        internal static System.Type[] CustomVarTypes;
        internal static TMultiReadExclusiveWriteSynchronizer CustomVarTypeLocker;
        public static bool NullStrictOperations;
        public static TNullCompareRule NullEqualityRule;
        public static TNullCompareRule NullMagnitudeRule;
        public static string NullAsStringValue;
        public static bool NullStrictConvert;
        public static TBooleanToStringRule BooleanToStringRule;
        public static int BooleanTrueAsOrdinalValue;

        [TMethod(0x26)]
        public static System.TypeCode FindTypeCode([In, Variant] object AValue)
        {
            // A null reference has no type of its own, so it is reported as TypeCode.Empty rather
            // than passed to Convert.GetTypeCode.
            if (AValue == null)
            {
                return System.TypeCode.Empty;
            }
            return System.Convert.GetTypeCode(AValue);
        }

        [TMethod(0x26)]
        public static TSimpleType FindSimpleType([In, Variant] object AValue, out int AVarType)
        {
            // Two table lookups: TypeCode to var type, then var type to simple type, with a
            // correction in between for types the first table cannot tell apart.
            int[] numArray = Variants.CTypeCodeToVarTypeArray;
            int index = (int) FindTypeCode(AValue);
            // The unsigned cast rejects negative indexes and indexes above 20 in a single
            // comparison, so a TypeCode outside the table's range raises a range error instead of
            // an index fault.
            if (((uint) index) > 20u)
            {
                throw (System.Exception) DelphiSystem.CreateRangeError();
            }
            AVarType = numArray[index];
            // When the first table gives 12, the value's runtime type decides instead: a Currency
            // gets var type 6 and a TDateTime gets 7. Any other value keeps 12.
            if (AVarType == 12)
            {
                if (AValue is Currency)
                {
                    AVarType = 6;
                }
                else if (AValue is TDateTime)
                {
                    AVarType = 7;
                }
            }
            TSimpleType[] typeArray = Variants.CVarTypeToSimpleTypeArray;
            int num2 = AVarType;
            // The same unsigned bound check applies to the second table, where valid var types run
            // from 0 to 23.
            if (((uint) num2) > 23u)
            {
                throw (System.Exception) DelphiSystem.CreateRangeError();
            }
            return typeArray[num2];
        }

        [TMethod(0x26)]
        public static TSimpleType FindSimpleType([In, Variant] object ALeft, [In, Variant] object ARight, out int LeftVarType, out int RightVarType)
        {
            // Each operand is classified on its own, and the coercion matrix then picks the simple
            // type the pair should be handled as. Both raw var types are still passed back to the
            // caller.
            return Variants.CCoercionMatrix[(int) FindSimpleType(ALeft, out LeftVarType), (int) FindSimpleType(ARight, out RightVarType)];
        }

        [TMethod(0x26)]
        public static System.Type SafeGetType([In] object AInstance)
        {
            // Returning typeof(object) for null lets callers call GetMethod or GetMethods on the
            // result without checking for null first.
            if (AInstance == null)
            {
                return typeof(object);
            }
            return AInstance.GetType();
        }

        [TMethod(0x26)]
        [return: Variant]
        public static object ConvertToType([In, Variant] object AValue, [In] System.Type ANewType)
        {
            object obj2;
            // The target type is first searched for a static conversion method that accepts
            // AValue's runtime type, trying FromObject, then op_Implicit, then op_Explicit. It is
            // invoked with a null target.
            if (!FindTypeInvoke(ANewType, null, new string[] { "FromObject", "op_Implicit", "op_Explicit" }, new object[] { AValue }, out obj2))
            {
                // If no such method exists, Convert.ChangeType does the work with a null format
                // provider, so formatting follows the current culture. A value it cannot convert
                // raises an exception that reaches the caller.
                return System.Convert.ChangeType(AValue, ANewType, null);
            }
            return obj2;
        }

        [TMethod(0x26)]
        public static bool HandleExceptionTranslation(System.Exception E, [In] int AType)
        {
            bool flag = true;
            // Division by zero is not turned into a cast error; the same exception object is
            // thrown again.
            if ((E is System.DivideByZeroException) || (E is System.DivideByZeroException))
            {
                throw E;
            }
            // Overflow-type failures are checked before the broader ArithmeticException test
            // below. If the order were swapped, an OverflowException would be reported as a plain
            // cast error and not as an overflow.
            if (((E is System.OverflowException) || (E is ERangeError)) || ((((object) E is System.OverflowException) || (E is ArgumentOutOfRangeException)) || (E is EVariantTypeCastOverflowError)))
            {
                VarTypeCastOverflowError(AType);
                return flag;
            }
            if ((((E is System.FormatException) || (E is System.ArithmeticException)) || ((E is System.InvalidCastException) || (E is EConvertError))) || (((object) E is System.ArgumentException) || (E is EVariantTypeCastError)))
            {
                VarTypeCastError(AType);
            }
            else if (E is TargetInvocationException)
            {
                // A failure inside a method called through reflection arrives wrapped, so the
                // inner exception is classified again with the same var type.
                flag = HandleExceptionTranslation(((TargetInvocationException) E).InnerException, AType);
            }
            return flag;
        }

        [TMethod(0x26)]
        public static bool HandleExceptionTranslation(System.Exception E, [In] int AFirstType, [In] int ASecondType)
        {
            // Two-operand form of the translation above. It uses the same rules and the same
            // order, but reports both var types.
            bool flag = true;
            if ((E is System.DivideByZeroException) || (E is System.DivideByZeroException))
            {
                throw E;
            }
            if (((E is System.OverflowException) || (E is ERangeError)) || ((((object) E is System.OverflowException) || (E is ArgumentOutOfRangeException)) || (E is EVariantTypeCastOverflowError)))
            {
                VarTypeCastOverflowError(AFirstType, ASecondType);
                return flag;
            }
            if ((((E is System.FormatException) || (E is System.ArithmeticException)) || ((E is System.InvalidCastException) || (E is EConvertError))) || (((object) E is System.ArgumentException) || (E is EVariantTypeCastError)))
            {
                VarTypeCastError(AFirstType, ASecondType);
            }
            else if (E is TargetInvocationException)
            {
                flag = HandleExceptionTranslation(((TargetInvocationException) E).InnerException, AFirstType, ASecondType);
            }
            return flag;
        }

        [TMethod(0x26)]
        public static bool FindTypeInvoke([In] System.Type AType, [In, Variant] object AValue, [In] string[] ANames, [In] object[] AParams, [Variant] out object AResult)
        {
            bool flag = false;
            AResult = null;
            // A null parameter array is treated as no parameters. Each argument is copied, and its
            // runtime type is recorded for the overload lookup.
            int num = (AParams != null) ? AParams.Length : 0;
            object[] objArray = new object[num];
            System.Type[] array = new System.Type[num];
            for (int num2 = 0; num2 < num; num2++)
            {
                objArray[num2] = AParams[num2];
                // A null argument is recorded as typeof(object), so it can only match an overload
                // whose parameter type is object, or one the default binder finds compatible.
                array[num2] = SafeGetType(objArray[num2]);
            }
            MethodInfo info2 = null;
            int nameCount = (ANames != null) ? ANames.Length : 0;
            // Names are tried in the given order and the first one that resolves wins, so earlier
            // names take priority over later ones.
            for (int num2 = 0; num2 < nameCount; num2++)
            {
                info2 = AType.GetMethod(ANames[num2], array);
                if (info2 != null)
                {
                    break;
                }
            }
            if (info2 != null)
            {
                try
                {
                    // AValue is the invocation target. A null AValue therefore works only for
                    // static methods.
                    AResult = info2.Invoke(AValue, objArray);
                    flag = true;
                }
                catch (Exception exception)
                {
                    DelphiSystem.CurrentException = exception;
                    // With at least one argument, the failure goes to UnhandledInvokeException
                    // together with the method name and the first argument, and the receiver is
                    // included when there is one. If that call returns, the result stays false. A
                    // call with no arguments rethrows the exception instead.
                    if (num > 0)
                    {
                        if (AValue != null)
                        {
                            UnhandledInvokeException(exception, info2.Name, AValue, AParams[0]);
                        }
                        else
                        {
                            UnhandledInvokeException(exception, info2.Name, AParams[0]);
                        }
                    }
                    else
                    {
                        throw;
                    }
                    DelphiSystem.CurrentException = null;
                }
                catch
                {
                    flag = false;
                    DelphiSystem.CurrentException = null;
                }
            }
            return flag;
        }

        [TMethod(0x26)]
        public static bool FindAndInvoke([In, Variant] object AReference, [In, Variant] object AValue, [In] string[] ANames, [In] object[] AParams, [Variant] out object AResult)
        {
            // The method is searched on AReference's runtime type, while AValue is the object it
            // is invoked on. The wrappers below differ only in what they pass as these two.
            return FindTypeInvoke(SafeGetType(AReference), AValue, ANames, AParams, out AResult);
        }

        [TMethod(0x26)]
        public static bool FindClassInvoke([In, Variant] object AReference, [In] string[] ANames, [In] object[] AParams, [Variant] out object AResult)
        {
            // Passes the result of Unassigned() as the invocation target rather than the reference
            // itself, so this is meant for static members of the reference's type.
            return FindAndInvoke(AReference, Unassigned(), ANames, AParams, out AResult);
        }

        [TMethod(0x26)]
        public static bool FindClassInvoke([In, Variant] object AReference, [In] string[] ANames, [In] object[] AParams, out bool AResult)
        {
            object obj2;
            AResult = false;
            bool flag2 = FindAndInvoke(AReference, Unassigned(), ANames, AParams, out obj2);
            if (flag2)
            {
                // The invocation result is turned into a bool only when a method was found and
                // called. Otherwise AResult stays false and the method returns false.
                AResult = ToBoolean(obj2);
            }
            return flag2;
        }

        [TMethod(0x26)]
        public static bool FindObjectInvoke([In, Variant] object AValue, [In] string[] ANames, [In] object[] AParams, [Variant] out object AResult)
        {
            // Uses the value both to find the method and as the instance it runs on, so instance
            // methods can be found as well as static ones.
            return FindAndInvoke(AValue, AValue, ANames, AParams, out AResult);
        }

        [TMethod(0x26)]
        public static bool FindObjectInvoke([In, Variant] object AValue, [In] string[] ANames, [In] object[] AParams, out bool AResult)
        {
            object obj2;
            AResult = false;
            bool flag2 = FindAndInvoke(AValue, AValue, ANames, AParams, out obj2);
            if (flag2)
            {
                AResult = ToBoolean(obj2);
            }
            return flag2;
        }

        [TMethod(0x26)]
        public static bool FindUnifiedType([In, Variant] object ALeft, [In, Variant] object ARight, out System.Type AUnifiedType, [Variant] out object ANewLeft, [Variant] out object ANewRight)
        {
            object obj2 = ALeft;
            object obj3 = ARight;
            System.Type type = SafeGetType(obj2);
            System.Type type2 = SafeGetType(obj3);
            // Operands of the same runtime type need no conversion; two nulls both count as object
            // and also take this path.
            if (type.Equals(type2))
            {
                AUnifiedType = type;
            }
            else
            {
                try
                {
                    // The left operand's type is tried first, so it wins whenever the right value
                    // converts. For example, left 5 (Int32) and right "7" give right 7 and a
                    // unified type of Int32.
                    obj3 = ConvertToType(obj3, type);
                    AUnifiedType = type;
                }
                catch (Exception exception1)
                {
                    object obj4 = exception1;
                    if (exception1 is System.Runtime.CompilerServices.RuntimeWrappedException)
                    {
                        // A non-Exception throw arrives wrapped in RuntimeWrappedException; the
                        // wrapped object is what gets stored as the current exception.
                        obj4 = ((System.Runtime.CompilerServices.RuntimeWrappedException) exception1).WrappedException;
                    }
                    DelphiSystem.CurrentException = obj4;
                    try
                    {
                        // Only when the right value cannot become the left type is the left value
                        // converted to the right type.
                        obj2 = ConvertToType(obj2, type2);
                        AUnifiedType = type2;
                    }
                    catch (Exception exception2)
                    {
                        object obj5 = exception2;
                        if (exception2 is System.Runtime.CompilerServices.RuntimeWrappedException)
                        {
                            obj5 = ((System.Runtime.CompilerServices.RuntimeWrappedException) exception2).WrappedException;
                        }
                        DelphiSystem.CurrentException = obj5;
                        // If both directions fail, both new values and the unified type become
                        // null, and the null type makes the method return false.
                        obj2 = null;
                        obj3 = null;
                        AUnifiedType = null;
                        DelphiSystem.CurrentException = null;
                    }
                    DelphiSystem.CurrentException = null;
                }
            }
            ANewLeft = obj2;
            ANewRight = obj3;
            return (AUnifiedType != null);
        }

        [TMethod(0x26)]
        public static bool FindUnifiedCompare([In, Variant] object ALeft, [In, Variant] object ARight, out TVariantRelationship ARelationship)
        {
            // vrNotEqual is the result whenever the method returns false: the operands could not
            // be unified, the left value does not implement IComparable, or CompareTo threw.
            ARelationship = TVariantRelationship.vrNotEqual;
            System.Type type;
            object obj2;
            object obj3;
            bool flag2 = FindUnifiedType(ALeft, ARight, out type, out obj2, out obj3);
            if (flag2 && (obj2 is System.IComparable))
            {
                bool flag;
                try
                {
                    // Only the sign of CompareTo matters. For example, -3 maps to vrLessThan, 0 to
                    // vrEqual and 1 to vrGreaterThan.
                    int num = ((System.IComparable) obj2).CompareTo(obj3);
                    if (num < 0)
                    {
                        ARelationship = TVariantRelationship.vrLessThan;
                    }
                    else if (num > 0)
                    {
                        ARelationship = TVariantRelationship.vrGreaterThan;
                    }
                    else
                    {
                        ARelationship = TVariantRelationship.vrEqual;
                    }
                    flag = true;
                }
                catch (Exception exception1)
                {
                    object obj4 = exception1;
                    if (exception1 is System.Runtime.CompilerServices.RuntimeWrappedException)
                    {
                        obj4 = ((System.Runtime.CompilerServices.RuntimeWrappedException) exception1).WrappedException;
                    }
                    DelphiSystem.CurrentException = obj4;
                    flag = false;
                    DelphiSystem.CurrentException = null;
                }
                return flag;
            }
            return false;
        }

        [TMethod(0x26)]
        public static MethodInfo FindBinaryMethodCast([In, Variant] object ALeft, [In, Variant] object ARight, bool AUseLeft, [In] string[] ANames, [Variant] out object AResult)
        {
            MethodInfo info2 = null;
            AResult = null;
            // Public methods of one operand's type are scanned. AUseLeft chooses which operand
            // keeps its type, and the other operand is converted to fit.
            MethodInfo[] methods = AUseLeft ? SafeGetType(ALeft).GetMethods() : SafeGetType(ARight).GetMethods();
            int methodCount = (methods != null) ? methods.Length : 0;
            int nameCount = (ANames != null) ? ANames.Length : 0;
            for (int num3 = 0; (num3 < methodCount) && (info2 == null); num3++)
            {
                MethodInfo info = methods[num3];
                for (int i = 0; i < nameCount; i++)
                {
                    // Names are compared with CompareText, so unlike the exact GetMethod lookups
                    // elsewhere this search ignores letter case.
                    if (SysUtils.CompareText(info.Name, ANames[i]) != 0)
                    {
                        continue;
                    }
                    ParameterInfo[] parameters = info.GetParameters();
                    // Only two-parameter methods can take a left and a right operand.
                    if (((parameters != null) ? parameters.Length : 0) != 2)
                    {
                        continue;
                    }
                    if (AUseLeft)
                    {
                        // The kept operand must already fit its parameter slot as it is. Only the
                        // other operand may be converted.
                        if (!parameters[0].ParameterType.IsInstanceOfType(ALeft))
                        {
                            continue;
                        }
                        try
                        {
                            // CopyAsSystemType converts the right operand to the second
                            // parameter's type. If that fails, the exception is swallowed and the
                            // search moves to the next name or method.
                            AResult = CopyAsSystemType(ARight, parameters[1].ParameterType, true);
                            info2 = info;
                            DelphiSystem.CurrentException = null;
                        }
                        catch (Exception exception2)
                        {
                            object obj4 = exception2;
                            if (exception2 is System.Runtime.CompilerServices.RuntimeWrappedException)
                            {
                                obj4 = ((System.Runtime.CompilerServices.RuntimeWrappedException) exception2).WrappedException;
                            }
                            DelphiSystem.CurrentException = obj4;
                            // The current exception is set and then cleared at once, so a failed
                            // conversion attempt leaves no exception recorded.
                            DelphiSystem.CurrentException = null;
                            continue;
                        }
                    }
                    else
                    {
                        if (!parameters[1].ParameterType.IsInstanceOfType(ARight))
                        {
                            continue;
                        }
                        try
                        {
                            AResult = CopyAsSystemType(ALeft, parameters[0].ParameterType, true);
                            info2 = info;
                            DelphiSystem.CurrentException = null;
                        }
                        catch (Exception exception1)
                        {
                            object obj3 = exception1;
                            if (exception1 is System.Runtime.CompilerServices.RuntimeWrappedException)
                            {
                                obj3 = ((System.Runtime.CompilerServices.RuntimeWrappedException) exception1).WrappedException;
                            }
                            DelphiSystem.CurrentException = obj3;
                            DelphiSystem.CurrentException = null;
                            continue;
                        }
                    }
                    // Stops checking further names once a method has been accepted; the outer loop
                    // then stops because info2 is no longer null.
                    break;
                }
            }
            // The returned method is null if no candidate fit. AResult holds the converted operand
            // only when a method was returned.
            return info2;
        }

        [TMethod(0x26)]
        public static bool FindBinaryMethodInvoke([In, Variant] object ALeft, [In, Variant] object ARight, [In] string[] ANames, [Variant] out object AResult)
        {
            MethodInfo info = null;
            bool flag2 = false;
            AResult = null;
            object obj3;
            object[] objArray = new object[2];
            objArray[0] = ALeft;
            objArray[1] = ARight;
            object obj2 = ALeft;
            System.Type[] typeArray = new System.Type[2];
            // Both operands' runtime types form the signature for an exact lookup. A null operand
            // counts as object.
            typeArray[0] = SafeGetType(objArray[0]);
            typeArray[1] = SafeGetType(objArray[1]);
            int nameCount = (ANames != null) ? ANames.Length : 0;
            for (int num2 = 0; num2 < nameCount; num2++)
            {
                // For each name, the left operand's type is searched before the right's. The first
                // method found ends the search.
                info = SafeGetType(ALeft).GetMethod(ANames[num2], typeArray);
                if (info != null)
                {
                    break;
                }
                info = SafeGetType(ARight).GetMethod(ANames[num2], typeArray);
                if (info != null)
                {
                    // A method found on the right operand's type is invoked with ARight as its
                    // target. This matters only for instance methods, since static ones ignore the
                    // target.
                    obj2 = ARight;
                    break;
                }
            }
            if (info == null)
            {
                // If no exact match exists, a case-insensitive search follows that converts one
                // operand. It keeps the left operand first, then the right, and the converted
                // value replaces the other argument.
                info = FindBinaryMethodCast(ALeft, ARight, true, ANames, out obj3);
                if (info != null)
                {
                    objArray[1] = obj3;
                }
                else
                {
                    info = FindBinaryMethodCast(ALeft, ARight, false, ANames, out obj3);
                    if (info != null)
                    {
                        obj2 = ARight;
                        objArray[0] = obj3;
                    }
                }
            }
            if (info != null)
            {
                try
                {
                    AResult = info.Invoke(obj2, objArray);
                    flag2 = true;
                }
                catch (Exception exception)
                {
                    DelphiSystem.CurrentException = exception;
                    Exception exception2 = exception;
                    // A failure inside the invoked method goes to UnhandledInvokeException
                    // together with the original, unconverted operands. If that call returns, the
                    // result stays false.
                    UnhandledInvokeException(exception2, info.Name, ALeft, ARight);
                    DelphiSystem.CurrentException = null;
                }
                catch
                {
                    flag2 = false;
                    DelphiSystem.CurrentException = null;
                }
            }
            return flag2;
        }

        [TMethod(0x26)]
        public static bool FindBinaryMethodInvoke([In, Variant] object ALeft, [In, Variant] object ARight, [In] string[] ANames, out bool AResult)
        {
            object obj2;
            AResult = false;
            bool flag2 = FindBinaryMethodInvoke(ALeft, ARight, ANames, out obj2);
            if (flag2)
            {
                // Boolean form used for comparison-style operators. The object result is read as a
                // bool only after a successful call.
                AResult = ToBoolean(obj2);
            }
            return flag2;
        }

        [TMethod(0x26)]
        public static int BooleanAsInteger([In] bool Value)
        {
            if (Value)
            {
                return BooleanTrueAsOrdinalValue;
            }
            return 0;
        }

        [TMethod(0x26)]
        public static DBNull ToDBNull([In] object AObject)
        {
            DBNull Null = DBNull.Value;
            // DBNull.Value is returned in every case that returns at all. A value that is not
            // DBNull is only rejected when NullStrictConvert is set.
            if (!(AObject is DBNull) && NullStrictConvert)
            {
                VarTypeNullCastError(5);
            }
            return Null;
        }

        [TMethod(0x26)]
        public static short ToInt16([In] object AObject)
        {
            short num;
            try
            {
                // The value is converted to Int32 first, then range-checked. Adding 32768 and
                // comparing unsigned rejects anything outside -32768..32767. For example, 40000
                // becomes 72768, which exceeds 65535 and raises a range error.
                int num2 = ToInt32(AObject);
                if (((uint) (num2 - -32768)) > 0xffff)
                {
                    throw (System.Exception) DelphiSystem.CreateRangeError();
                }
                num = (short) num2;
            }
            catch (Exception exception1)
            {
                DelphiSystem.CurrentException = exception1;
                Exception exception = exception1;
                // The failure is reported as a conversion from the value's own var type to VT_I2.
                // If that call returns, the result is 0.
                UnhandledConversionException(exception, VarType(AObject), Variants.VT_I2);
                num = 0;
                DelphiSystem.CurrentException = null;
            }
            return num;
        }

        [TMethod(0x26)]
        public static int ToInt32([In] object AObject)
        {
            Exception exception;
            int num = 0;
            try
            {
                switch (VarType(AObject))
                {
                    // An empty value converts to 0 without any error.
                    case Variants.VT_EMPTY:
                        break;

                    case Variants.VT_NULL:
                        // A null converts to 0 unless strict null conversion is on.
                        if (NullStrictConvert)
                        {
                            VarTypeNullCastError(3);
                        }
                        break;

                    case Variants.VT_I2:
                        num = (short) AObject;
                        break;

                    case Variants.VT_I4:
                        num = (int) AObject;
                        break;

                    case Variants.VT_R4:
                    {
                        // Math.Round uses round-half-to-even, so 2.5 gives 2 and 3.5 gives 4. The
                        // checked cast to long throws OverflowException for values far beyond that
                        // range.
                        long num3 = checked((long) Math.Round((double) ((float) AObject)));
                        // Adding 2^31 and comparing unsigned rejects anything outside the Int32
                        // range. For example, 2147483648 becomes 4294967296, which is above
                        // 4294967295 and raises a range error.
                        if (((ulong) (num3 + 0x80000000L)) > 0xffffffffUL)
                        {
                            throw (System.Exception) DelphiSystem.CreateRangeError();
                        }
                        num = (int) num3;
                        break;
                    }
                    case Variants.VT_R8:
                    {
                        long num4 = checked((long) Math.Round((double) AObject));
                        if (((ulong) (num4 + 0x80000000L)) > 0xffffffffUL)
                        {
                            throw (System.Exception) DelphiSystem.CreateRangeError();
                        }
                        num = (int) num4;
                        break;
                    }
                    case Variants.VT_CURRENCY:
                    {
                        long num5 = Currency.op_Round((Currency) AObject);
                        if (((ulong) (num5 + 0x80000000L)) > 0xffffffffUL)
                        {
                            throw (System.Exception) DelphiSystem.CreateRangeError();
                        }
                        num = (int) num5;
                        break;
                    }
                    case Variants.VT_DATE:
                    {
                        long num6 = TDateTime.op_Round((TDateTime) AObject);
                        if (((ulong) (num6 + 0x80000000L)) > 0xffffffffUL)
                        {
                            throw (System.Exception) DelphiSystem.CreateRangeError();
                        }
                        num = (int) num6;
                        break;
                    }
                    case Variants.VT_UNICODE:
                        // Text is parsed by StrToInteger; a parse failure is reported through the
                        // catch below as a cast error from string.
                        num = StrToInteger(AObject as string);
                        break;

                    case Variants.VT_BOOLEAN:
                        // A true value becomes BooleanTrueAsOrdinalValue, not a fixed 1.
                        num = BooleanAsInteger((bool) AObject);
                        break;

                    case Variants.VT_VARIANT:
                        num = Convert.ToInt32(AObject);
                        break;

                    case Variants.VT_DECIMAL:
                        num = decimal.ToInt32((decimal) AObject);
                        break;

                    case Variants.VT_I1:
                        num = (sbyte) AObject;
                        break;

                    case Variants.VT_UI1:
                        num = (byte) AObject;
                        break;

                    case Variants.VT_UI2:
                        num = (ushort) AObject;
                        break;

                    case Variants.VT_UI4:
                    {
                        uint num7 = (uint) AObject;
                        // Reinterpreting as signed makes any value of 2^31 or more negative, and
                        // such values do not fit an Int32.
                        if (((int) num7) < 0)
                        {
                            throw (System.Exception) DelphiSystem.CreateRangeError();
                        }
                        num = (int) num7;
                        break;
                    }
                    case Variants.VT_I8:
                    {
                        long num8 = (long) AObject;
                        if (((ulong) (num8 + 0x80000000L)) > 0xffffffffUL)
                        {
                            throw (System.Exception) DelphiSystem.CreateRangeError();
                        }
                        num = (int) num8;
                        break;
                    }
                    case Variants.VT_UI8:
                        // Convert.ToInt32 throws OverflowException for values above
                        // Int32.MaxValue. The catch below reports it.
                        num = Convert.ToInt32(Convert.ToUInt64(AObject));
                        break;

                    case Variants.VT_UNICODECHAR:
                        // A single character is parsed as a one-character string, so only the
                        // digits 0 to 9 convert.
                        num = StrToInteger(DelphiSystem.CharToString((char) AObject));
                        break;

                    case Variants.VT_DATE_TIME:
                    {
                        // The DateTime is converted to an OLE Automation date (days since 30 Dec
                        // 1899) and rounded to whole days. For example, noon on 31 Dec 1899 is
                        // 1.5, which rounds to 2.
                        long num9 = checked((long) Math.Round(((System.DateTime) AObject).ToOADate()));
                        if (((ulong) (num9 + 0x80000000L)) > 0xffffffffUL)
                        {
                            throw (System.Exception) DelphiSystem.CreateRangeError();
                        }
                        num = (int) num9;
                        break;
                    }
                    default:
                        num = Convert.ToInt32(AObject);
                        break;
                }
            }
            catch (Exception exception1)
            {
                DelphiSystem.CurrentException = exception1;
                exception = exception1;
                // Every failure in the switch, from range errors to cast or parse errors, is
                // reported here with the value's var type and VT_I4. If that call returns, num is
                // still 0, because each case assigns num only as its last step.
                UnhandledConversionException(exception, VarType(AObject), Variants.VT_I4);
                DelphiSystem.CurrentException = null;
            }
            return num;
        }

        [TMethod(0x26)]
        public static float ToSingle([In] object AObject)
        {
            float num;
            float num2;
            try
            {
                // Converting through double and then narrowing means values beyond float's range
                // become infinity. That is treated as overflow, so 1e39 ends up reported as a
                // VT_R4 conversion failure.
                num2 = (float) ToDouble(AObject);
                if (float.IsNaN(num2) || float.IsInfinity(num2))
                {
                    throw new System.OverflowException();
                }
                num = num2;
            }
            catch (Exception exception1)
            {
                DelphiSystem.CurrentException = exception1;
                Exception exception = exception1;
                UnhandledConversionException(exception, VarType(AObject), Variants.VT_R4);
                num = 0f;
                DelphiSystem.CurrentException = null;
            }
            return num;
        }

        [TMethod(0x26)]
        public static double ToDouble([In] object AObject)
        {
            double num6, num7;
            Exception exception;
            double num = 0.0;
            try
            {
                switch (VarType(AObject))
                {
                    // As in ToInt32, empty converts to 0.0, and null converts to 0.0 unless strict
                    // null conversion is on.
                    case Variants.VT_EMPTY:
                        break;

                    case Variants.VT_NULL:
                        if (NullStrictConvert)
                        {
                            VarTypeNullCastError(5);
                        }
                        break;

                    case Variants.VT_I2:
                        num = (short) AObject;
                        break;

                    case Variants.VT_I4:
                        num = (int) AObject;
                        break;

                    case Variants.VT_R4:
                        num = (float) AObject;
                        break;

                    case Variants.VT_R8:
                        num = (double) AObject;
                        break;

                    case Variants.VT_CURRENCY:
                        num = (double) ((Currency) AObject);
                        break;

                    case Variants.VT_DATE:
                        num = (double) ((TDateTime) AObject);
                        break;

                    case Variants.VT_UNICODE:
                        num = StrToFloat(AObject as string);
                        break;

                    case Variants.VT_BOOLEAN:
                        // True becomes BooleanTrueAsOrdinalValue as a double, and false becomes
                        // 0.0.
                        num = BooleanAsInteger((bool) AObject);
                        break;

                    case Variants.VT_VARIANT:
                        num = Convert.ToDouble(AObject);
                        break;

                    case Variants.VT_DECIMAL:
                        num = decimal.ToDouble((decimal) AObject);
                        break;

                    case Variants.VT_I1:
                        num = (sbyte) AObject;
                        break;

                    case Variants.VT_UI1:
                        num = (byte) AObject;
                        break;

                    case Variants.VT_UI2:
                        num = (ushort) AObject;
                        break;

                    case Variants.VT_UI4:
                        num = (uint) AObject;
                        break;

                    case Variants.VT_I8:
                        num6 = (long) AObject;
                        if (double.IsNaN(num6) || double.IsInfinity(num6))
                        {
                            throw new System.OverflowException();
                        }
                        num = num6;
                        break;

                    case Variants.VT_UI8:
                        num7 = (ulong) AObject;
                        if (double.IsNaN(num7) || double.IsInfinity(num7))
                        {
                            throw new System.OverflowException();
                        }
                        num = num7;
                        break;

                    case Variants.VT_UNICODECHAR:
                        num = StrToFloat(DelphiSystem.CharToString((char) AObject));
                        break;

                    case Variants.VT_DATE_TIME:
                    {
                        // DateTime values become OLE Automation dates; the fractional part holds
                        // the time of day.
                        num = ((System.DateTime) AObject).ToOADate();
                        break;
                    }
                    default:
                        num = Convert.ToDouble(AObject);
                        break;
                }
            }
            catch (Exception exception1)
            {
                DelphiSystem.CurrentException = exception1;
                exception = exception1;
                // Failures are reported against VT_R8. If the report returns, the result is 0.0.
                UnhandledConversionException(exception, VarType(AObject), Variants.VT_R8);
                DelphiSystem.CurrentException = null;
            }
            return num;
        }

        [TMethod(0x26)]
        public static System.DateTime ToDateTime([In] object AObject)
        {
            // A DateTime is returned as it is. Every other value goes through ToTDateTime, and the
            // result is converted to DateTime explicitly.
            if (AObject is System.DateTime)
            {
                return (System.DateTime)AObject;
            }
            return (System.DateTime)ToTDateTime(AObject);
        }
    }
}
