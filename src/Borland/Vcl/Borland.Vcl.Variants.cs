/*
 * Maps values and System.Type objects to integer variant type codes, converts and copies values
 * between those codes, and raises the variant error family through small helpers that always
 * throw. VarType produces the codes: a TypeCode lookup table covers built-in types, a few types
 * are refined by hand, array types carry the 8192 bit, and registered custom types get 256 plus
 * their slot in the shared CustomVarTypes array. That array and LastCustomVarType are guarded by
 * CustomVarTypeLocker, written here by RegisterCustomVariantType and read by VarType,
 * VarTypeToSystemType and FindCustomVariantType. CopyAsSystemType is the central converter, and
 * its failures end in UnhandledConversionException, which decides whether a typed cast error is
 * raised. The comparison, range and array helpers build on VarType and the op_ operators of the
 * class.
 */
using System;
using System.Reflection;
using System.Collections;
using Borland.Delphi;

namespace Borland.Vcl
{
    
    public partial class VariantHelper : Borland.Delphi.TClassHelperBase
    {
        
        /// <summary>
        /// Builds an EVariantTypeCastError whose message is the SVariantTypeCastTo resource,
        /// formatted with the text names of both codes, and always throws it, so it never returns
        /// normally. UnhandledConversionException relies on this to end a failed conversion with a
        /// typed error.
        /// </summary>
        [Borland.Delphi.TMethodAttribute(38u)]
        public static void VarTypeCastError(
                    [System.Runtime.InteropServices.In()]
                    int ASourceType, 
                    [System.Runtime.InteropServices.In()]
                    int ADestType)
        {
            Borland.Vcl.EVariantTypeCastError.__Class _E0 = Borland.Vcl.EVariantTypeCastError.__Class.Instance;
            // LoadTypeResString fetches the message text from the SysConst resources by its
            // qualified name.
            string _S0 = Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.SysConst), "Borland.Vcl.SysConst:SVariantTypeCastTo");
            object[] _L0 = new object[] {
                    VarTypeAsText(ASourceType),
                    VarTypeAsText(ADestType)};
            // CreateFmt receives the class object _E0 together with the format string and
            // arguments; its result is cast to Exception and thrown.
            throw ((Exception)(Borland.Vcl.EVariantError.CreateFmt(_E0, _S0, _L0)));
        }
        
        
        /// <summary>
        /// Uses the same message resource as VarTypeCastError, but the destination is always
        /// written as the text for code 1 and the class is EVariantTypeNullCastError.
        /// CopyAsSystemType calls it when NullStrictConvert is set and a DBNull value is converted
        /// to anything other than a DBNull target.
        /// </summary>
        [Borland.Delphi.TMethodAttribute(38u)]
        public static void VarTypeNullCastError(
                    [System.Runtime.InteropServices.In()]
                    int ASourceType)
        {
            Borland.Vcl.EVariantTypeNullCastError.__Class _E0 = Borland.Vcl.EVariantTypeNullCastError.__Class.Instance;
            string _S0 = Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.SysConst), "Borland.Vcl.SysConst:SVariantTypeCastTo");
            object[] _L0 = new object[] {
                    VarTypeAsText(ASourceType),
                    VarTypeAsText(1)};
            throw ((Exception)(Borland.Vcl.EVariantError.CreateFmt(_E0, _S0, _L0)));
        }
        
        
        /// <summary>
        /// Overflow error naming one type through the SVarTypeConvertOverflow1 message. The class
        /// passed is EVariantTypeCastOverflowError, the one error type that CopyAsSystemType does
        /// not retry through CastViaDouble.
        /// </summary>
        [Borland.Delphi.TMethodAttribute(38u)]
        public static void VarTypeCastOverflowError(
                    [System.Runtime.InteropServices.In()]
                    int ASourceType)
        {
            Borland.Vcl.EVariantTypeCastOverflowError.__Class _E0 = Borland.Vcl.EVariantTypeCastOverflowError.__Class.Instance;
            string _S0 = Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.SysConst), "Borland.Vcl.SysConst:SVarTypeConvertOverflow1");
            object[] _L0 = new object[] {
                    VarTypeAsText(ASourceType)};
            throw ((Exception)(Borland.Vcl.EVariantError.CreateFmt(_E0, _S0, _L0)));
        }
        
        
        /// <summary>
        /// Two-name form of the overflow error, formatting the source and destination names into
        /// SVarTypeConvertOverflow2.
        /// </summary>
        [Borland.Delphi.TMethodAttribute(38u)]
        public static void VarTypeCastOverflowError(
                    [System.Runtime.InteropServices.In()]
                    int ASourceType, 
                    [System.Runtime.InteropServices.In()]
                    int ADestType)
        {
            Borland.Vcl.EVariantTypeCastOverflowError.__Class _E0 = Borland.Vcl.EVariantTypeCastOverflowError.__Class.Instance;
            string _S0 = Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.SysConst), "Borland.Vcl.SysConst:SVarTypeConvertOverflow2");
            object[] _L0 = new object[] {
                    VarTypeAsText(ASourceType),
                    VarTypeAsText(ADestType)};
            throw ((Exception)(Borland.Vcl.EVariantError.CreateFmt(_E0, _S0, _L0)));
        }
        
        
        /// <summary>
        /// Throws EVariantIsEmptyError with the SVarIsEmpty resource text. Unlike the formatted
        /// helpers above, the fixed-message helpers construct their exception directly and take no
        /// format arguments.
        /// </summary>
        [Borland.Delphi.TMethodAttribute(38u)]
        public static void VarIsEmptyError()
        {
            throw new EVariantIsEmptyError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.SysConst), "Borland.Vcl.SysConst:SVarIsEmpty"));
        }
        
        
        /// <summary>
        /// Raised by ArrayElementsType, ArrayLowBound and ArrayHighBound when a value lacks the
        /// 8192 array bit. It shares the SVarInvalid text with VarIsAnArrayError, so only the
        /// exception type tells the two cases apart.
        /// </summary>
        [Borland.Delphi.TMethodAttribute(38u)]
        public static void VarNotAnArrayError()
        {
            throw new EVariantNotAnArrayError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.SysConst), "Borland.Vcl.SysConst:SVarInvalid"));
        }
        
        
        /// <summary>
        /// Raised by VarTypeToSystemType when a code outside 0 to 23 carries the 8192 array bit,
        /// because that method does not turn an array code into a type.
        /// </summary>
        [Borland.Delphi.TMethodAttribute(38u)]
        public static void VarIsAnArrayError()
        {
            throw new EVariantIsAnArrayError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.SysConst), "Borland.Vcl.SysConst:SVarInvalid"));
        }
        
        
        /// <summary>
        /// Raised by ArrayCreate when the bounds list does not come in low/high pairs.
        /// </summary>
        [Borland.Delphi.TMethodAttribute(38u)]
        public static void VarArrayCreateIllegalBoundsError()
        {
            throw new EVariantArrayCreateError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.SysConst), "Borland.Vcl.SysConst:SVariantArrayCreateErrorIllegalBounds"));
        }
        
        
        /// <summary>
        /// Formats the offending dimension number itself, not a type name, into
        /// SVariantArrayInvalidDim.
        /// </summary>
        [Borland.Delphi.TMethodAttribute(38u)]
        public static void VarArrayInvalidDimError(
                    int Dim)
        {
            Borland.Vcl.EVariantArrayInvalidDim.__Class _E0 = Borland.Vcl.EVariantArrayInvalidDim.__Class.Instance;
            string _S0 = Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.SysConst), "Borland.Vcl.SysConst:SVariantArrayInvalidDim");
            object[] _L0 = new object[] {
                    Dim};
            throw ((Exception)(Borland.Vcl.EVariantError.CreateFmt(_E0, _S0, _L0)));
        }
        
        
        /// <summary>
        /// Raised by RegisterCustomVariantType once a new registration would need a slot above
        /// 3839, which is a type code above 3839 + 256 = 4095.
        /// </summary>
        [Borland.Delphi.TMethodAttribute(38u)]
        public static void VarTooManyCustomTypesError()
        {
            throw new EVariantTooManyCustomTypes(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.SysConst), "Borland.Vcl.SysConst:SVarTypeTooManyCustomTypes"));
        }
        
        
        /// <summary>
        /// Throws the framework DivideByZeroException instead of a variant exception class, with
        /// the SDivByZero resource as its message.
        /// </summary>
        [Borland.Delphi.TMethodAttribute(38u)]
        public static void VarDivideByZeroError()
        {
            throw new DivideByZeroException(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.SysConst), "Borland.Vcl.SysConst:SDivByZero"));
        }
        
        
        /// <summary>
        /// Final step for a failed conversion. HandleExceptionTranslation decides, from the caught
        /// exception and both codes, whether it should be replaced by a typed cast error. When it
        /// returns true, VarTypeCastError throws. When it returns false, this method returns
        /// normally and the caller carries on, as CopyAsSystemType does by returning Unassigned().
        /// </summary>
        [Borland.Delphi.TMethodAttribute(38u)]
        public static void UnhandledConversionException(
                    Exception E, 
                    [System.Runtime.InteropServices.In()]
                    int OldType, 
                    [System.Runtime.InteropServices.In()]
                    int NewType)
        {
            if (HandleExceptionTranslation(E, OldType, NewType))
                VarTypeCastError(OldType, NewType);
        }
        
        
        /// <summary>
        /// Binary-operator counterpart. Both operands are reduced to codes with VarType before
        /// HandleExceptionTranslation is asked, and a true answer leads to VarInvalidOpError naming
        /// the operation and both codes. VarType is evaluated again for that call, so each operand
        /// is classified twice.
        /// </summary>
        [Borland.Delphi.TMethodAttribute(38u)]
        public static void UnhandledOperationException(
                    Exception E, 
                    [System.Runtime.InteropServices.In()]
                    string AOperation, 
                    [System.Runtime.InteropServices.In()]
                    [Variant]
                    object ALeft, 
                    [System.Runtime.InteropServices.In()]
                    [Variant]
                    object ARight)
        {
            if (HandleExceptionTranslation(E, VarType(ALeft), VarType(ARight)))
                VarInvalidOpError(AOperation, VarType(ALeft), VarType(ARight));
        }
        
        
        /// <summary>
        /// Unary form of the operation handler, working from a single operand code.
        /// </summary>
        [Borland.Delphi.TMethodAttribute(38u)]
        public static void UnhandledOperationException(
                    Exception E, 
                    [System.Runtime.InteropServices.In()]
                    string AOperation, 
                    [System.Runtime.InteropServices.In()]
                    [Variant]
                    object AValue)
        {
            if (HandleExceptionTranslation(E, VarType(AValue)))
                VarInvalidOpError(AOperation, VarType(AValue));
        }
        
        
        /// <summary>
        /// Same flow as UnhandledOperationException, but a true answer from
        /// HandleExceptionTranslation leads to VarInvalidInvokeError with the method name in place
        /// of an operation name.
        /// </summary>
        [Borland.Delphi.TMethodAttribute(38u)]
        public static void UnhandledInvokeException(
                    Exception E, 
                    [System.Runtime.InteropServices.In()]
                    string AMethod, 
                    [System.Runtime.InteropServices.In()]
                    [Variant]
                    object ALeft, 
                    [System.Runtime.InteropServices.In()]
                    [Variant]
                    object ARight)
        {
            if (HandleExceptionTranslation(E, VarType(ALeft), VarType(ARight)))
                VarInvalidInvokeError(AMethod, VarType(ALeft), VarType(ARight));
        }
        
        
        /// <summary>
        /// Single-operand form of the invoke handler.
        /// </summary>
        [Borland.Delphi.TMethodAttribute(38u)]
        public static void UnhandledInvokeException(
                    Exception E, 
                    [System.Runtime.InteropServices.In()]
                    string AMethod, 
                    [System.Runtime.InteropServices.In()]
                    [Variant]
                    object AValue)
        {
            if (HandleExceptionTranslation(E, VarType(AValue)))
                VarInvalidInvokeError(AMethod, VarType(AValue));
        }
        
        
        /// <summary>
        /// Registers a System.Type as a custom variant type and returns its code, which is 256 plus
        /// its slot in CustomVarTypes. Registering a type that is already present returns its
        /// existing code without adding a slot, so each type keeps one stable code. If
        /// CustomVarTypeLocker.BeginWrite returns false, nothing is registered and the result is
        /// -1, so callers must check for a negative code.
        /// </summary>
        [Borland.Delphi.TMethodAttribute(38u)]
        public static int RegisterCustomVariantType(
                    [System.Runtime.InteropServices.In()]
                    Type ASystemType)
        {
            int Result;
            // The whole scan-and-append runs under the write lock so two registrations cannot
            // claim the same slot. The finally releases the lock on the early return and on the
            // too-many-types error as well.
            if (CustomVarTypeLocker.BeginWrite())
            {
                try
                {
                    // Types are compared with Equals, so a subclass of a registered type gets its
                    // own slot here, even though VarType's second pass could match it through
                    // IsAssignableFrom.
                    for (int i = 0; i <= LastCustomVarType; i++)
                    {
                        if (CustomVarTypes[i].Equals(ASystemType))
                            return checked(i + 256);
                    }
                    // The next free slot follows LastCustomVarType. A slot of 3840 or more raises
                    // VarTooManyCustomTypesError, whose exception leaves through the finally
                    // block.
                    Result = checked(LastCustomVarType + 1);
                    if (Result > 3839)
                        VarTooManyCustomTypesError();
                    // Storage grows in blocks of 15 slots, rounded up past the new slot. For
                    // example, slot 15 in a 15-long array gives (15 / 15 + 1) * 15 = 30 slots, and
                    // slot 0 with a null array gives 15. A slot that falls inside the current
                    // length needs no resize.
                    if (Result >= ((CustomVarTypes != null) ? CustomVarTypes.Length : 0))
                        Array.Resize<Type>(ref CustomVarTypes, checked(((int)(Result / 15) + 1) * 15));
                    CustomVarTypes[Result] = ASystemType;
                    // LastCustomVarType is raised only after the slot is filled, so readers
                    // holding the read lock never see an index without its type.
                    LastCustomVarType = Result;
                    // Turns the slot into a code, so slot 0 becomes 256.
                    Result = checked(Result + 256);
                }
                finally
                {
                    CustomVarTypeLocker.EndWrite();
                }
            }
            else
                Result = -1;
            return Result;
        }
        
        
        /// <summary>
        /// Finds a registered custom type whose class name equals AClassName under CompareStrings.
        /// If that type has a public parameterless constructor, a new instance of it is returned in
        /// ACustomVariant. Only the first name match is used: the loop stops there even when the
        /// type has no such constructor, leaving ACustomVariant as Unassigned().
        /// </summary>
        [Borland.Delphi.TMethodAttribute(38u)]
        public static bool FindCustomVariantType(
                    [System.Runtime.InteropServices.In()]
                    string AClassName, 
                    [Variant]
                    out object ACustomVariant)
        {
            bool Result;
            // ACustomVariant is set before the lock is taken so the out value is defined on every
            // path, including a failed lookup.
            ACustomVariant = Unassigned();
            CustomVarTypeLocker.BeginRead();
            try
            {
                for (int i = 0; i <= LastCustomVarType; i++)
                {
                    if (Borland.Delphi.Units.System.CompareStrings(Borland.Delphi.TObjectHelper.ClassName(Borland.Delphi.Units.System.GetMetaClass(CustomVarTypes[i].TypeHandle)), AClassName) == 0)
                    {
                        Type T = CustomVarTypes[i];
                        ConstructorInfo Constructor = T.GetConstructor(new Type[0]);
                        if (Constructor != null)
                            ACustomVariant = Constructor.Invoke(new object[0]);
                        break;
                    }
                }
            }
            finally
            {
                CustomVarTypeLocker.EndRead();
            }
            // Success is judged by a non-null result, so it depends on a constructor having
            // produced an object.
            Result = ACustomVariant != null;
            return Result;
        }
        
        
        /// <summary>
        /// Object overload: the value's runtime type decides the code, and a null reference gives 0
        /// through VarTypeOfObject.
        /// </summary>
        [Borland.Delphi.TMethodAttribute(38u)]
        public static int VarType(
                    [System.Runtime.InteropServices.In()]
                    [Variant]
                    object AValue)
        {
            int Result;
            Result = VarTypeOfObject(AValue);
            return Result;
        }
        
        
        /// <summary>
        /// Turns a System.Type into a code, and a null type gives 0. Otherwise the TypeCode indexes
        /// CTypeCodeToVarTypeArray. Only when that table yields 12 does the type get a closer look:
        /// Currency and TDateTime map to 6 and 7, arrays set the 8192 bit, and other types are
        /// searched among the registered custom types.
        /// </summary>
        [Borland.Delphi.TMethodAttribute(38u)]
        public static int VarType(
                    [System.Runtime.InteropServices.In()]
                    Type ASystemType)
        {
            int Result;
            if (ASystemType == null)
                Result = 0;
            else
            {
                Result = Borland.Vcl.Units.Variants.CTypeCodeToVarTypeArray[((int)(Type.GetTypeCode(ASystemType)))];
                if (Result == 12)
                {
                    if (ASystemType.Equals(typeof(Borland.Delphi.Currency))) {
                        Result = 6;
                    } else if (ASystemType.Equals(typeof(Borland.Delphi.TDateTime))) {
                        Result = 7;
                    } else if (ASystemType.IsArray) {
                        // Arrays start as 8192 | 12 = 8204. A one-level array replaces the low
                        // part with its element type's code, found by recursion, so an element
                        // coded E gives 8192 | E. An array of arrays keeps 8204, since its element
                        // type is itself an array.
                        Result = 8204;
                        if (ASystemType.HasElementType)
                            if (!ASystemType.GetElementType().IsArray)
                                Result = 8192 | VarType(ASystemType.GetElementType());
                    }
                    else
                    {
                        // The read lock covers both passes so the slots and LastCustomVarType
                        // cannot change between them.
                        CustomVarTypeLocker.BeginRead();
                        try
                        {
                            bool Found = false;
                            for (int i = 0; i <= LastCustomVarType; i++)
                            {
                                // An exact match is tried first and gives 256 plus its slot.
                                if (CustomVarTypes[i].Equals(ASystemType))
                                {
                                    Result = checked(i + 256);
                                    Found = true;
                                    break;
                                }
                            }
                            if (!Found)
                            {
                                // Only after an exact match has failed does this second pass look
                                // for a registered type that accepts the type through
                                // IsAssignableFrom. If neither pass succeeds, the result stays 12.
                                for (int i = 0; i <= LastCustomVarType; i++)
                                {
                                    if (CustomVarTypes[i].IsAssignableFrom(ASystemType))
                                    {
                                        Result = checked(i + 256);
                                        break;
                                    }
                                }
                            }
                        }
                        finally
                        {
                            CustomVarTypeLocker.EndRead();
                        }
                    }
                }
            }
            return Result;
        }
        
        
        /// <summary>
        /// Null gives 0 without touching the type tables; any other object is classified by its
        /// runtime type.
        /// </summary>
        [Borland.Delphi.TMethodAttribute(38u)]
        public static int VarTypeOfObject(
                    [System.Runtime.InteropServices.In()]
                    object AObject)
        {
            int Result;
            if (AObject == null)
                Result = 0;
            else
                Result = VarType(AObject.GetType());
            return Result;
        }
        
        
        /// <summary>
        /// Text for a value's type. Array codes become "Array of " followed by the text for the
        /// element code. When the code is 12, the value itself is at hand, so its runtime class
        /// name is used, which the integer overload could not know. Every other code goes to the
        /// integer overload.
        /// </summary>
        [Borland.Delphi.TMethodAttribute(38u)]
        public static string VarTypeAsText(
                    [System.Runtime.InteropServices.In()]
                    [Variant]
                    object AValue)
        {
            string Result;
            int T = VarType(AValue);
            if ((T & 8192) != 0)
                Result = Borland.Vcl.Units.SysUtils.Format(((string)("Array of %s")), new object[1] {
                        VarTypeAsText(T ^ 8192)});
            else
                if (T == 12)
                Result = Borland.Delphi.TObjectHelper.ClassName(Borland.Delphi.Units.System.GetMetaClassOf(AValue));
            else
                Result = VarTypeAsText(T);
            return Result;
        }
        
        
        /// <summary>
        /// Text for a code. The 8192 bit is peeled off recursively, so 8192 | E reads "Array of "
        /// followed by the text of E. Codes 0 to 23 come from CVarTypeAsText, and any other code
        /// must be a registered custom type, whose class name is returned. Result starts as null
        /// and is set only on the paths that find a name.
        /// </summary>
        [Borland.Delphi.TMethodAttribute(38u)]
        public static string VarTypeAsText(
                    [System.Runtime.InteropServices.In()]
                    int AVarType)
        {
            string Result = null;
            Type T;
            if ((AVarType & 8192) != 0)
                Result = Borland.Vcl.Units.SysUtils.Format(((string)("Array of %s")), new object[1] {
                        VarTypeAsText(AVarType ^ 8192)});
            else
                if ((AVarType >= 0) && (AVarType <= 23))
                Result = Borland.Vcl.Units.Variants.CVarTypeAsText[AVarType];
            else
            {
                // VarTypeToSystemType itself calls VarInvalidVarTypeError for codes outside the
                // custom range; the null test here covers a code whose lookup yields no type.
                T = VarTypeToSystemType(AVarType);
                if (T != null)
                    Result = Borland.Delphi.TObjectHelper.ClassName(Borland.Delphi.Units.System.GetMetaClass(T.TypeHandle));
                else
                    VarInvalidVarTypeError(AVarType);
            }
            return Result;
        }
        
        
        /// <summary>
        /// Inverse of VarType for one code. Codes 0 to 23 read CVarTypeToClass. Other codes with
        /// the 8192 bit raise VarIsAnArrayError. The rest are custom codes: the code minus 256 must
        /// lie between 0 and LastCustomVarType, so code 300 reads slot 44, which requires at least
        /// 45 registered types.
        /// </summary>
        [Borland.Delphi.TMethodAttribute(38u)]
        public static Type VarTypeToSystemType(
                    [System.Runtime.InteropServices.In()]
                    int AVarType)
        {
            Type Result;
            Result = null;
            if ((AVarType >= 0) && (AVarType <= 23))
                Result = Borland.Vcl.Units.Variants.CVarTypeToClass[AVarType];
            else if ((AVarType & 8192) != 0)
                VarIsAnArrayError();
            else
            {
                CustomVarTypeLocker.BeginRead();
                try
                {
                    // The subtraction is checked, so a code near int.MinValue raises an overflow
                    // instead of wrapping around.
                    int Index = checked(AVarType - 256);
                    if ((Index < 0) || (Index > LastCustomVarType))
                        VarInvalidVarTypeError(AVarType);
                    Result = CustomVarTypes[Index];
                }
                finally
                {
                    CustomVarTypeLocker.EndRead();
                }
            }
            return Result;
        }
        
        
        /// <summary>
        /// Value used throughout as the empty or unassigned result, produced through op_Implicit
        /// from a null DBNull reference.
        /// </summary>
        [Borland.Delphi.TMethodAttribute(38u)]
        [return: Variant]
        public static object Unassigned()
        {
            object Result;
            Result = op_Implicit((System.DBNull)null);
            return Result;
        }
        
        
        /// <summary>
        /// Null is represented by the shared DBNull.Value instance, which is what IsNull tests for.
        /// </summary>
        [Borland.Delphi.TMethodAttribute(38u)]
        [return: Variant]
        public static object Null()
        {
            object Result;
            Result = System.DBNull.Value;
            return Result;
        }
        
        
        /// <summary>
        /// Empty means a plain null reference; a DBNull value is not empty, see IsNull.
        /// </summary>
        [Borland.Delphi.TMethodAttribute(38u)]
        public static bool IsEmpty(
                    [System.Runtime.InteropServices.In()]
                    [Variant]
                    object AValue)
        {
            bool Result;
            Result = AValue == null;
            return Result;
        }
        
        
        [Borland.Delphi.TMethodAttribute(38u)]
        public static bool IsNull(
                    [System.Runtime.InteropServices.In()]
                    [Variant]
                    object AValue)
        {
            bool Result;
            Result = AValue is System.DBNull;
            return Result;
        }
        
        
        /// <summary>
        /// True for a value that FindSimpleType classes as stEmp. For an object value (stObj),
        /// FindObjectInvoke is tried with the names IsClear and get_IsClear and no arguments,
        /// letting a method or property on the object answer; if nothing is found, the answer is
        /// false. Every other kind, including values classed as stNul, is not clear.
        /// </summary>
        [Borland.Delphi.TMethodAttribute(38u)]
        public static bool IsClear(
                    [System.Runtime.InteropServices.In()]
                    [Variant]
                    object AValue)
        {
            bool Result;
            TSimpleType _tmp0;
            int _var0;
            _tmp0 = FindSimpleType(AValue, out _var0);
            if (_tmp0 == TSimpleType.stEmp)
                Result = true;
            else if (_tmp0 == TSimpleType.stObj)
            {
                object _instance0 = AValue;
                string[] _C0 = new string[2] {
                        "IsClear",
                        ((string)("get_IsClear"))};
                if (!FindObjectInvoke(_instance0, _C0, new object[0] {
                        }, out Result))
                    Result = false;
            }
            else
                Result = false;
            return Result;
        }
        
        
        /// <summary>
        /// Resets the caller's variable to Unassigned(); the previous value is dropped.
        /// </summary>
        [Borland.Delphi.TMethodAttribute(38u)]
        public static void Clear(
                    [Variant]
                    ref object AValue)
        {
            AValue = Unassigned();
        }
        
        
        /// <summary>
        /// A null value yields Unassigned(), value types are returned as given, and ICloneable
        /// objects return Clone(). Any other object is rejected through VarInvalidOpError with the
        /// operation name Copy, and Unassigned() is the result should that call return.
        /// </summary>
        [Borland.Delphi.TMethodAttribute(38u)]
        [return: Variant]
        public static object Copy(
                    [System.Runtime.InteropServices.In()]
                    [Variant]
                    object AValue)
        {
            object Result;
            if (AValue == null)
                Result = Unassigned();
            else
                if (AValue is System.ValueType)
                Result = AValue;
            else
                if (AValue is System.ICloneable)
                Result = ((((ICloneable)(AValue)))).Clone();
            else
            {
                VarInvalidOpError("Copy", VarType(AValue));
                Result = Unassigned();
            }
            return Result;
        }
        
        
        /// <summary>
        /// Resolves the code first, so an invalid or array code fails in VarTypeToSystemType before
        /// any conversion starts. The conversion then runs with the CastViaDouble retry enabled.
        /// </summary>
        [Borland.Delphi.TMethodAttribute(38u)]
        [return: Variant]
        public static object CopyAsVarType(
                    [System.Runtime.InteropServices.In()]
                    [Variant]
                    object AValue, 
                    [System.Runtime.InteropServices.In()]
                    int AVarType)
        {
            object Result;
            Result = CopyAsSystemType(AValue, VarTypeToSystemType(AVarType), true);
            return Result;
        }
        
        
        /// <summary>
        /// Converts AValue to ASystemType. A value already of the target type comes back unchanged,
        /// and a null target type gives TypeCode.Empty and thus Unassigned(). Otherwise the
        /// target's TypeCode picks a To... converter, and types without a TypeCode of their own
        /// fall to the default branch. A failed conversion gets one retry through CastViaDouble
        /// when Reattempt is true; anything still failing goes to UnhandledConversionException, and
        /// the result is Unassigned().
        /// </summary>
        [Borland.Delphi.TMethodAttribute(38u)]
        [return: Variant]
        public static object CopyAsSystemType(
                    [System.Runtime.InteropServices.In()]
                    [Variant]
                    object AValue, 
                    [System.Runtime.InteropServices.In()]
                    Type ASystemType, 
                    [System.Runtime.InteropServices.DefaultParameterValue(true)]
                    bool Reattempt)
        {
            object Result;
            try
            {
                // IsInstanceOfType is false for a null AValue, so null always takes the conversion
                // path below.
                if ((ASystemType != null) && ASystemType.IsInstanceOfType(AValue))
                    Result = AValue;
                else
                {
                    TypeCode _Label2;
                    _Label2 = (ASystemType != null) ? Type.GetTypeCode(ASystemType) : TypeCode.Empty;
                    // With NullStrictConvert set, a DBNull value converts only to a DBNull target.
                    // Any other target raises VarTypeNullCastError, whose exception is caught by
                    // the outer handler and passed to UnhandledConversionException. Without the
                    // flag, DBNull is handed to the converters like any other value.
                    if (NullStrictConvert && IsNull(AValue))
                    {
                        if (_Label2 == TypeCode.DBNull)
                            Result = Null();
                        else
                        {
                            VarTypeNullCastError(VarType(ASystemType));
                            Result = Unassigned();
                        }
                    }
                    else
                    {
                        try
                        {
                            // Each primitive TypeCode has a matching To... converter. Decimal and
                            // DateTime results are assigned directly, while the others pass
                            // through op_Implicit.
                            switch (_Label2)
                            {
                                case TypeCode.Empty:
                                    Result = Unassigned();
                                    break;
                                case TypeCode.DBNull:
                                    Result = Null();
                                    break;
                                case TypeCode.Boolean:
                                    Result = op_Implicit(ToBoolean(AValue));
                                    break;
                                case TypeCode.Char:
                                    Result = op_Implicit(ToChar(AValue));
                                    break;
                                case TypeCode.SByte:
                                    Result = op_Implicit(ToSByte(AValue));
                                    break;
                                case TypeCode.Byte:
                                    Result = op_Implicit(ToByte(AValue));
                                    break;
                                case TypeCode.Int16:
                                    Result = op_Implicit(ToInt16(AValue));
                                    break;
                                case TypeCode.UInt16:
                                    Result = op_Implicit(ToUInt16(AValue));
                                    break;
                                case TypeCode.Int32:
                                    Result = op_Implicit(ToInt32(AValue));
                                    break;
                                case TypeCode.UInt32:
                                    Result = op_Implicit(ToUInt32(AValue));
                                    break;
                                case TypeCode.Int64:
                                    Result = op_Implicit(ToInt64(AValue));
                                    break;
                                case TypeCode.UInt64:
                                    Result = op_Implicit(ToUInt64(AValue));
                                    break;
                                case TypeCode.Single:
                                    Result = op_Implicit(ToSingle(AValue));
                                    break;
                                case TypeCode.Double:
                                    Result = op_Implicit(ToDouble(AValue));
                                    break;
                                case TypeCode.Decimal:
                                    Result = ToDecimal(AValue);
                                    break;
                                case TypeCode.DateTime:
                                    Result = ToDateTime(AValue);
                                    break;
                                case TypeCode.String:
                                    Result = op_Implicit(ToString(AValue));
                                    break;
                                // ASystemType cannot be null here, since a null type produced
                                // TypeCode.Empty. Currency and TDateTime are tested by identity
                                // before the general ConvertToType path.
                                default:
                                    if (ASystemType.Equals(typeof(Borland.Delphi.Currency)))
                                        Result = ToCurrency(AValue);
                                    else if (ASystemType.Equals(typeof(Borland.Delphi.TDateTime)))
                                        Result = ToTDateTime(AValue);
                                    else
                                        Result = ConvertToType(AValue, ASystemType);
                                    break;
                            }
                        }
                        catch (Exception E)
                        {
                            Exception Err = E;
                            // One fallback through CastViaDouble is tried after a failed conversion.
                            // Overflow errors are never retried and are rethrown instead.
                            if (Reattempt && !(Err is EVariantTypeCastOverflowError))
                                Result = CastViaDouble(AValue, ASystemType);
                            else
                                throw Err;
                        }
                        catch
                        {
                            // A thrown object that is not an Exception leaves Unassigned() as the
                            // result, with no retry.
                            Result = Unassigned();
                        }
                    }
                }
            }
            catch (Exception E)
            {
                Exception eo = E;
                // This handler catches the null-strict error, failures rethrown by the inner
                // handler and failures inside CastViaDouble alike. UnhandledConversionException
                // may turn them into an EVariantTypeCastError, and Unassigned() is the result when
                // it returns.
                UnhandledConversionException(eo, VarType(AValue), VarType(ASystemType));
                Result = Unassigned();
            }
            catch
            {
                Result = Unassigned();
            }
            return Result;
        }
        
        
        /// <summary>
        /// String form of a value. A value classed as stEmp gives an empty string, stNul gives
        /// ANullString (empty by default), and everything else goes through ToString.
        /// </summary>
        [Borland.Delphi.TMethodAttribute(38u)]
        public static string ToStr(
                    [System.Runtime.InteropServices.In()]
                    [Variant]
                    object AValue, 
                    [System.Runtime.InteropServices.In()]
                    [System.Runtime.InteropServices.DefaultParameterValue("")]
                    string ANullString)
        {
            string Result;
            TSimpleType _tmp0;
            int _var0;
            _tmp0 = FindSimpleType(AValue, out _var0);
            if (_tmp0 == TSimpleType.stEmp)
                Result = ((string)(""));
            else if (_tmp0 == TSimpleType.stNul)
                Result = ANullString;
            else
                Result = ToString(AValue);
            return Result;
        }
        
        
        /// <summary>
        /// True when AMin &lt;= AValue &lt;= AMax under the variant comparison operators, with both
        /// ends inclusive. The first failed test decides, so AMax is not compared when AValue is
        /// below AMin.
        /// </summary>
        [Borland.Delphi.TMethodAttribute(38u)]
        public static bool InRange(
                    [System.Runtime.InteropServices.In()]
                    [Variant]
                    object AValue, 
                    [System.Runtime.InteropServices.In()]
                    [Variant]
                    object AMin, 
                    [System.Runtime.InteropServices.In()]
                    [Variant]
                    object AMax)
        {
            bool Result;
            int _tmp0;
            if ((!op_GreaterThanOrEqual(AValue, AMin) || (!op_LessThanOrEqual(AValue, AMax))))
                _tmp0 = 0;
            else
                _tmp0 = 1;
            Result = _tmp0 != 0;
            return Result;
        }
        
        
        /// <summary>
        /// Clamps AValue into the range AMin..AMax. The lower bound is tested first, so if AMin is
        /// above AMax, a value below AMin returns AMin. For example, 5 with bounds 1 and 3 is not
        /// below 1 but is above 3, so 3 is returned. A value inside the range is returned as the
        /// same object.
        /// </summary>
        [Borland.Delphi.TMethodAttribute(38u)]
        [return: Variant]
        public static object EnsureRange(
                    [System.Runtime.InteropServices.In()]
                    [Variant]
                    object AValue, 
                    [System.Runtime.InteropServices.In()]
                    [Variant]
                    object AMin, 
                    [System.Runtime.InteropServices.In()]
                    [Variant]
                    object AMax)
        {
            object Result;
            if (op_LessThan(AValue, AMin))
                Result = AMin;
            else if (op_GreaterThan(AValue, AMax))
                Result = AMax;
            else
                Result = AValue;
            return Result;
        }
        
        
        /// <summary>
        /// Equality that keeps codes 0 and 1 away from op_Equality, since each of them equals only
        /// the same code. For example, two null references both have code 0 and are equal, while a
        /// null reference against any other value is not. When only the right side has code 0 or 1,
        /// the answer is false; all other pairs use op_Equality.
        /// </summary>
        [Borland.Delphi.TMethodAttribute(38u)]
        public static bool SameValue(
                    [System.Runtime.InteropServices.In()]
                    [Variant]
                    object ALeft, 
                    [System.Runtime.InteropServices.In()]
                    [Variant]
                    object ARight)
        {
            int LType = VarType(ALeft);
            int RType = VarType(ARight);
            if (LType == 0)
                return RType == 0;
            else if (LType == 1)
                return RType == 1;
            if ((RType >= 0) && (RType < 2))
                return false;
            return op_Equality(ALeft, ARight);
        }
        
        
        /// <summary>
        /// Three-way comparison with the same handling of codes 0 and 1 as SameValue:
        /// CBooleanToRelationship is indexed with 1 when both sides share that code and with 0
        /// otherwise. For other values, equality is tried before less-than and greater-than.
        /// vrNotEqual is returned for pairs that none of the three operators accepts as true.
        /// </summary>
        [Borland.Delphi.TMethodAttribute(38u)]
        public static TVariantRelationship CompareValue(
                    [System.Runtime.InteropServices.In()]
                    [Variant]
                    object ALeft, 
                    [System.Runtime.InteropServices.In()]
                    [Variant]
                    object ARight)
        {
            int LType = VarType(ALeft);
            int RType = VarType(ARight);
            if (LType == 0)
                return Borland.Vcl.Units.Variants.CBooleanToRelationship[RType == 0 ? 1 : 0];
            else if (LType == 1)
                return Borland.Vcl.Units.Variants.CBooleanToRelationship[RType == 1 ? 1 : 0];
            if ((RType >= 0) && (RType < 2))
                return TVariantRelationship.vrNotEqual;
            if (op_Equality(ALeft, ARight))
                return TVariantRelationship.vrEqual;
            else if (op_LessThan(ALeft, ARight))
                return TVariantRelationship.vrLessThan;
            else if (op_GreaterThan(ALeft, ARight))
                return TVariantRelationship.vrGreaterThan;
            else
                return TVariantRelationship.vrNotEqual;
        }
        
        
        /// <summary>
        /// Tests the 8192 bit of the value's code, so only values that VarType classes as arrays
        /// count.
        /// </summary>
        [Borland.Delphi.TMethodAttribute(38u)]
        public static bool IsArray(
                    [System.Runtime.InteropServices.In()]
                    [Variant]
                    object AValue)
        {
            bool Result;
            Result = (VarType(AValue) & 8192) != 0;
            return Result;
        }
        
        
        /// <summary>
        /// Reports whether the value is an array and, if so, gives its element code with the 8192
        /// bit cleared: for 8192 | E it returns true and E. AVarType is 0 for non-arrays.
        /// </summary>
        [Borland.Delphi.TMethodAttribute(38u)]
        public static bool ArrayElementsType(
                    [System.Runtime.InteropServices.In()]
                    [Variant]
                    object AValue, 
                    out int AVarType)
        {
            bool Result;
            int VType = VarType(AValue);
            AVarType = 0;
            Result = (VType & 8192) != 0;
            if (Result)
                AVarType = VType ^ 8192;
            return Result;
        }
        
        
        /// <summary>
        /// Throwing form that raises VarNotAnArrayError for a non-array instead of returning false.
        /// </summary>
        [Borland.Delphi.TMethodAttribute(38u)]
        public static int ArrayElementsType(
                    [System.Runtime.InteropServices.In()]
                    [Variant]
                    object AValue)
        {
            int Result;
            int OutVar_AVarType;
            if (!ArrayElementsType(AValue, out OutVar_AVarType))
                VarNotAnArrayError();
            Result = OutVar_AVarType;
            return Result;
        }
        
        
        /// <summary>
        /// Resolves the element code to a type first, so a custom code needs a registered type.
        /// </summary>
        [Borland.Delphi.TMethodAttribute(38u)]
        [return: Variant]
        public static object ArrayCreate(
                    [System.Runtime.InteropServices.In()]
                    int[] ABounds, 
                    int AVarType)
        {
            object Result;
            Result = ArrayCreate(ABounds, VarTypeToSystemType(AVarType));
            return Result;
        }
        
        
        /// <summary>
        /// ABounds holds a low and a high bound for each dimension, in pairs. For example, {1, 5,
        /// 0, 2} gives two dimensions with lower bounds {1, 0} and lengths {5 - 1 + 1, 2 - 0 + 1} =
        /// {5, 3}. The array is created with Array.CreateInstance, so non-zero lower bounds are
        /// kept.
        /// </summary>
        [Borland.Delphi.TMethodAttribute(38u)]
        [return: Variant]
        public static object ArrayCreate(
                    [System.Runtime.InteropServices.In()]
                    int[] ABounds, 
                    Type ASystemType)
        {
            object Result;
            int BoundsLength = (ABounds != null) ? ABounds.Length : 0;
            // (BoundsLength - 1) & 1 is 0 exactly when BoundsLength is odd, since subtraction
            // binds tighter than &; an odd count raises VarArrayCreateIllegalBoundsError.
            if ((BoundsLength - 1 & 1) == 0)
                VarArrayCreateIllegalBoundsError();
            int Count = checked(((int)(((BoundsLength - 1) + 1) / 2)));
            int[] Bounds = new int[Count];
            int[] Indices = new int[Count];
            for (int i = 0; i < Count; i++)
            {
                Bounds[i] = ABounds[checked(i * 2)];
                // The length of a dimension is high minus low plus one, and checked arithmetic
                // turns an overflowing span into an exception.
                Indices[i] = checked(ABounds[checked(i * 2 + 1)] - Bounds[i] + 1);
            }
            Result = Array.CreateInstance(ASystemType, Indices, Bounds);
            return Result;
        }
        
        
        /// <summary>
        /// Copies the parameters into a new object[] of the same length, so the result is a
        /// separate array from AValues; a null argument gives an empty array.
        /// </summary>
        [Borland.Delphi.TMethodAttribute(38u)]
        [return: Variant]
        public static object ArrayOf(
                    [System.Runtime.InteropServices.In()]
                    params object[] AValues)
        {
            object[] Result;
            Result = new object[(AValues != null) ? AValues.Length : 0];
            for (int i = 0; i < Result.Length; i++)
                Result[i] = AValues[i];
            return Result;
        }
        
        
        /// <summary>
        /// Number of dimensions: 0 for non-arrays, the rank for a System.Array, 1 for an IList that
        /// is not an Array, and VarInvalidArgError for any other value marked as an array.
        /// </summary>
        [Borland.Delphi.TMethodAttribute(38u)]
        public static int ArrayDimCount(
                    [System.Runtime.InteropServices.In()]
                    [Variant]
                    object AValue)
        {
            int Result;
            Result = 0;
            if (IsArray(AValue))
                if (AValue is Array)
                    Result = ((AValue as Array)).Rank;
                else if (AValue is IList)
                    Result = 1;
                else
                    VarInvalidArgError();
            return Result;
        }
        
        
        /// <summary>
        /// ADim counts from 1, since GetLowerBound receives ADim - 1; for an array created with
        /// bounds {1, 5}, dimension 1 gives 1. Non-arrays raise VarNotAnArrayError, and array-coded
        /// values that are not a System.Array raise VarInvalidArgError.
        /// </summary>
        [Borland.Delphi.TMethodAttribute(38u)]
        public static int ArrayLowBound(
                    [System.Runtime.InteropServices.In()]
                    [Variant]
                    object AValue, 
                    int ADim)
        {
            int Result;
            Result = 0;
            if (IsArray(AValue))
                if (AValue is Array)
                    Result = ((AValue as Array)).GetLowerBound(checked(ADim - 1));
                else
                    VarInvalidArgError();
            else
                VarNotAnArrayError();
            return Result;
        }
        
        
        /// <summary>
        /// Same checks as ArrayLowBound, with Result starting at -1 for the paths that set no
        /// bound. For an array created with bounds {1, 5}, dimension 1 gives 5.
        /// </summary>
        [Borland.Delphi.TMethodAttribute(38u)]
        public static int ArrayHighBound(
                    [System.Runtime.InteropServices.In()]
                    [Variant]
                    object AValue, 
                    int ADim)
        {
            int Result;
            Result = -1;
            if (IsArray(AValue))
                if (AValue is Array)
                    Result = ((AValue as Array)).GetUpperBound(checked(ADim - 1));
                else
                    VarInvalidArgError();
            else
                VarNotAnArrayError();
            return Result;
        }
    }
}
