/*
 * Maps .NET reflection onto Delphi-style run-time type information. It sorts a System.Type into a
 * TTypeKind, finds the properties and events a designer may show, and reads or writes their values
 * by kind. GetPropInfo and GetPropInfos find members and filter them through UsableProp. The
 * ordinal, float, Int64, string, enum and set accessors pick a typed wrapper by TypeCode, and
 * every wrapper goes through GetObjectProp or SetObjectProp, which call the property's public
 * accessors. KindOf memoizes its answers in TypeKindCache, TypeToName reads the TypeNames table,
 * and the static constructor builds both through InitializeUnit; ClearTypeInfoCache empties the
 * caches again.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using Borland.Delphi;
using Borland.Delphi.Units;
using DelphiSystem = Borland.Delphi.Units.System;

namespace Borland.Vcl.Units
{
    /// <summary>
    /// Holds only static members, so the caches and tables below are shared by every caller in the
    /// process.
    /// </summary>
    public sealed class TypInfo
    {
        public static string DotSep;
        /// <summary>
        /// Two slots indexed false = 0 and true = 1; InitializeUnit writes bool.FalseString and
        /// bool.TrueString into them, so the array must be allocated before that call.
        /// </summary>
        public static string[] BooleanIdents;
        /// <summary>
        /// When set, GetMethodProp and SetMethodProp ask this object first and use the reflection
        /// path only if it returns false.
        /// </summary>
        public static IProxyTypInfoSupport ProxyTypInfoSupport;
        /// <summary>
        /// Recreated empty by ClearTypeInfoCache; nothing else in this class reads or writes it.
        /// </summary>
        internal static Hashtable TypeDataCache;
        /// <summary>
        /// Memo for KindOf(Type), keyed by the Type exactly as the caller passed it (not by its
        /// implementation type), holding a boxed TTypeKind.
        /// </summary>
        internal static Hashtable TypeKindCache;
        /// <summary>
        /// Maps a Type to a fixed display name that TypeToName uses in place of the class name;
        /// filled by InitializeUnit.
        /// </summary>
        internal static Hashtable TypeNames;
        /// <summary>
        /// Ordinal value of a Boolean indexed by 0 or 1: false gives 0 and true gives -1, the
        /// all-bits-set form that GetOrdProp returns for a true property.
        /// </summary>
        internal static readonly int[] CTruthTable;

        static TypInfo()
        {
            RuntimeHelpers.RunClassConstructor(typeof(TypInfo).TypeHandle);
            DotSep = ".";
            // The array must exist here because InitializeUnit, called at the end of this
            // constructor, assigns into its two elements instead of allocating it.
            BooleanIdents = new string[] { "", "" };
            ProxyTypInfoSupport = null;
            CTruthTable = new int[] { 0, -1 };
            // Forces the static constructors of the units this class calls into to run before
            // InitializeUnit, so their static state is ready before any member here uses it.
            RuntimeHelpers.RunClassConstructor(typeof(DelphiSystem).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(SysUtils).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Types).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Variants).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(SysConst).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(RTLConsts).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(StrUtils).TypeHandle);
            InitializeUnit();
        }

        /// <summary>
        /// Gives the display name of a type. Null gives an empty string. A by-ref or array type is
        /// first reduced to its element type, a TypeNames entry wins over the metaclass class name,
        /// and a trailing "&amp;" or "[]" left in the name is then cut off.
        /// </summary>
        internal static string TypeToName(System.Type ATypeInfo)
        {
            object LName;
            string AResult;
            if ((object)ATypeInfo == null)
                AResult = "";
            else
            {
                // Reduces the type by exactly one level, so for typeof(int[]) the lookup below is
                // done on Int32 and returns "Integer" from TypeNames.
                if (ATypeInfo.IsByRef || ATypeInfo.IsArray)
                    ATypeInfo = ATypeInfo.GetElementType();

                // Indexing a Hashtable with a missing key yields null rather than throwing, which
                // is what sends unlisted types to the class-name branch.
                LName = TypeNames[(object)ATypeInfo];
                if (LName != null)
                    AResult = LName as string;
                else
                    AResult = TObjectHelper.ClassName(DelphiSystem.GetMetaClass(ATypeInfo.TypeHandle));

                // This test runs on the already reduced type, so it strips the "&" only when the
                // element type is itself by-ref; CopyString with start 1 keeps the first Length -
                // 1 characters.
                if (ATypeInfo.IsByRef && StrUtils.EndsStr("&", AResult))
                    AResult = DelphiSystem.CopyString(AResult, 1, (AResult == null ? 0 : AResult.Length) - 1);

                // Covers a reduced type that is an array, e.g. a by-ref int[] parameter reduced to
                // int[]; if its name ends in "[]", the first Length - 2 characters are kept.
                if (ATypeInfo.IsArray || ATypeInfo.IsByRef && ATypeInfo.HasElementType && ATypeInfo.GetElementType().IsArray)
                {
                    if (StrUtils.EndsStr("[]", AResult))
                        AResult = DelphiSystem.CopyString(AResult, 1, (AResult == null ? 0 : AResult.Length) - 2);
                }
            }

            return AResult;
        }

        /// <summary>
        /// Swaps in fresh tables rather than clearing the old ones, so a KindOf call still holding
        /// the old table only writes into a table that is then dropped.
        /// </summary>
        public static void ClearTypeInfoCache()
        {
            TypeDataCache = new Hashtable();
            TypeKindCache = new Hashtable();
        }

        /// <summary>
        /// Always throws; the exception comes from EPropertyError.CreateFmt with the
        /// EPropertyConvertError metaclass and the SInvalidPropertyType resource text formatted
        /// with the property name. Callers that break or return after it never get there.
        /// </summary>
        internal static void PropertyNotRightType([In] string AName)
        {
            throw EPropertyError.CreateFmt(EPropertyConvertError.EPropertyConvertErrorMeta.Instance, DelphiSystem.LoadTypeResString(typeof(RTLConsts), "Borland.Vcl.RTLConsts:SInvalidPropertyType"), new object[] { AName });
        }

        /// <summary>
        /// Always throws an enumeration error built from SUnknownEnumName; an empty name is
        /// reported as "(None)" so the message never has a blank where the name belongs.
        /// </summary>
        internal static void EnumerationNotFound([In] string AElement)
        {
            if (DelphiSystem.CompareStrings(AElement, "") != 0)
                throw EPropertyError.CreateFmt(EEnumerationError.MetaEEnumerationError.Instance, DelphiSystem.LoadTypeResString(typeof(RTLConsts), "Borland.Vcl.RTLConsts:SUnknownEnumName"), new object[] { AElement });
            else
                throw EPropertyError.CreateFmt(EEnumerationError.MetaEEnumerationError.Instance, DelphiSystem.LoadTypeResString(typeof(RTLConsts), "Borland.Vcl.RTLConsts:SUnknownEnumName"), new object[] { "(None)" });
        }

        /// <summary>
        /// Integer overload: always throws, using the SUnknownEnumValue text with the number itself
        /// as the format argument.
        /// </summary>
        internal static void EnumerationNotFound([In] int AElement)
        {
            throw EPropertyError.CreateFmt(EEnumerationError.MetaEEnumerationError.Instance, DelphiSystem.LoadTypeResString(typeof(RTLConsts), "Borland.Vcl.RTLConsts:SUnknownEnumValue"), new object[] { AElement });
        }

        /// <summary>
        /// Returns the default value as defined by a property's DefaultValueAttribute.
        /// </summary>
        /// <param name="APropInfo">Property being inspected.</param>
        /// <remarks>If the property does not have a DefaultValueAttribute, null will be returned.</remarks>
        public static object GetPropDefault([In] MemberInfo APropInfo)
        {
            Attribute LAttr;
            // FindAttribute accepts only an attribute whose runtime type is exactly
            // DefaultValueAttribute, so a class derived from it is not found and null is returned.
            if (FindAttribute(APropInfo, typeof(DefaultValueAttribute), out LAttr))
                return ((LAttr as DefaultValueAttribute).Value);
            else
                return null;
        }

        /// <summary>
        /// Returns the Ordinal Default value of the property specified, otherwise Int32.MinValue if there is none.
        /// </summary>
        /// <param name="APropInfo">Property being inspected.</param>
        public static int GetOrdPropDefault([In] System.Reflection.MemberInfo APropInfo)
        {
            // Convert.ToInt32 also takes boxed enums and Booleans, e.g. a default of true gives 1.
            // A default that really is Int32.MinValue gives the same answer as having no attribute
            // at all.
            object lOrdProp = GetPropDefault(APropInfo);
            if (lOrdProp != null)
                return Convert.ToInt32(lOrdProp);
            else
                return Int32.MinValue;
        }

        /// <summary>
        /// Turns an ordinal back into a boxed value of the given type. The four Boolean types all
        /// give a plain bool that is true for any non-zero Value; other types go through
        /// Enum.ToObject, which also accepts a number that no enum member names, e.g. 7 for an enum
        /// whose members are 0 to 2. Any exception from the conversion is swallowed and reported as
        /// an enumeration error for Value.
        /// </summary>
        public static object GetEnumObject([In] Type ATypeInfo, [In] int Value)
        {
            object AResult;
            try
            {
                if (ATypeInfo.Equals(typeof(bool)) || ATypeInfo.Equals(typeof(ByteBool)) || ATypeInfo.Equals(typeof(WordBool)) || ATypeInfo.Equals(typeof(LongBool)))
                    AResult = Value != 0;
                else
                    AResult = Enum.ToObject(ATypeInfo, Value);
            }
            catch (Exception exception)
            {
                // A thrown object that is not an Exception reaches C# wrapped in
                // RuntimeWrappedException; the inner object is unwrapped so CurrentException holds
                // what was actually thrown, and it is cleared again before the handler ends.
                object exception1 = (exception is RuntimeWrappedException) ? ((RuntimeWrappedException)exception).WrappedException : exception;
                DelphiSystem.CurrentException = exception1;
                AResult = null;
                DelphiSystem.CurrentException = null;
            }

            // Null here means only that the conversion threw above, since every branch that
            // succeeds gives a non-null boxed value.
            if (AResult == null)
                TypInfo.EnumerationNotFound(Value);

            return AResult;
        }

        /// <summary>
        /// Turns a name into a boxed value. The Boolean types go through SysUtils.StrToBool;
        /// everything else uses Enum.Parse, which matches member names case-sensitively and throws
        /// ArgumentException for a name it does not know.
        /// </summary>
        public static object GetEnumObject([In] Type ATypeInfo, [In] string AName)
        {
            object AResult;
            // ByteBool, WordBool and LongBool receive -1 for true and 0 for false: negating 1 and
            // narrowing to sbyte or short gives all bits set at each width.
            if (ATypeInfo.Equals(typeof(bool)))
                AResult = SysUtils.StrToBool(AName, false);
            else if (ATypeInfo.Equals(typeof(ByteBool)))
                AResult = (ByteBool)(sbyte)(-(SysUtils.StrToBool(AName, false) ? 1 : 0));
            else if (ATypeInfo.Equals(typeof(WordBool)))
                AResult = (WordBool)(short)(-(SysUtils.StrToBool(AName, false) ? 1 : 0));
            else if (ATypeInfo.Equals(typeof(LongBool)))
                AResult = (LongBool)(-(SysUtils.StrToBool(AName, false) ? 1 : 0));
            else
                AResult = Enum.Parse(ATypeInfo, AName);

            if (AResult == null)
                EnumerationNotFound(AName);

            return AResult;
        }

        public static TTypeData GetTypeData(System.Type ATypeInfo)
        {
            return TTypeInfoHelper.TypeData(ATypeInfo);
        }

        /// <summary>
        /// Formats through ToString on the boxed value, so a bool type gives "True" or "False" and
        /// an enum value that no member names gives its digits, e.g. "7".
        /// </summary>
        public static string GetEnumName([In] Type ATypeInfo, [In] int Value)
        {
            return GetEnumObject(ATypeInfo, Value).ToString();
        }

        /// <summary>
        /// Parses a set literal such as "[A, B]" for a flags enum into one boxed value by OR-ing
        /// the members. With A = 1 and B = 4 the scan yields the names "A" and "B" and LValue = 1 |
        /// 4 = 5, returned as Enum.ToObject(type, 5). A null or empty string skips the loop and
        /// gives the zero value; a repeated name changes nothing because OR is idempotent.
        /// </summary>
        internal static object GetSetObject([In] Type ATypeInfo, [In] string ANames)
        {
            int LPos = 1;
            int LLen;
            int LCount = ANames?.Length ?? 0;
            object LElement, AResult;
            string LName;
            int LValue = 0;

            // LPos is a 1-based position as in Delphi, hence the LPos - 1 when indexing the .NET
            // string.
            while (LPos <= LCount)
            {
                // Skips delimiters one at a time, so runs such as ", " or "[ " between names need
                // no special handling.
                if (IsSetDelimiter(ANames[LPos - 1]))
                {
                    LPos = LPos + 1;
                    continue;
                }

                // LLen counts the characters up to the next delimiter or the end of the string; it
                // is at least 1 here because the character at LPos was just checked to be no
                // delimiter.
                LLen = 0;
                while (LPos + LLen <= LCount && !IsSetDelimiter(ANames[LPos + LLen - 1]))
                    LLen++;

                // CopyString takes a 1-based start and a length, which matches how LPos and LLen
                // were built above.
                LName = DelphiSystem.CopyString(ANames, LPos, LLen);
                // An unknown or wrongly cased name makes Enum.Parse throw, and that exception
                // leaves this method.
                LElement = Enum.Parse(ATypeInfo, LName);
                if (LElement != null)
                    LValue |= Convert.ToInt32(LElement);
                else
                    EnumerationNotFound(LName);

                LPos = LPos + LLen;
            }

            // The OR-ed value goes through Convert.ToInt32 and is rebuilt as the enum type, so a
            // member whose value does not fit in an Int32 cannot be handled by this routine.
            AResult = Enum.ToObject(ATypeInfo, LValue);

            if (AResult == null)
                EnumerationNotFound(ANames);

            return AResult;
        }

        /// <summary>
        /// Tab, space, comma and both brackets separate names, so "A B", "A,B" and "[A][B]" all
        /// parse to the same two names.
        /// </summary>
        private static bool IsSetDelimiter(char AChar)
        {
            return AChar == '\t' || AChar == ' ' || AChar == ',' || AChar == '[' || AChar == ']';
        }

        /// <summary>
        /// Integer form of GetSetObject, e.g. "[A, B]" with A = 1 and B = 4 gives 5.
        /// </summary>
        public static int GetSetValue([In] Type ATypeInfo, [In] string Names)
        {
            return Convert.ToInt32(GetSetObject(ATypeInfo, Names));
        }

        /// <summary>
        /// Classifies the member's type through TPropInfoHelper and TTypeInfoHelper rather than
        /// through the cached KindOf(Type) below.
        /// </summary>
        public static TTypeKind KindOf(MemberInfo APropInfo)
        {
            return TTypeInfoHelper.TypeKind(TPropInfoHelper.TypeInfo(APropInfo));
        }

        /// <summary>
        /// True only when FlagsAttribute itself is found on the type; KindOf uses this to treat a
        /// flags enum as a Delphi set.
        /// </summary>
        internal static bool TypeInfoIndicatesFlags(System.Type ATypeInfo)
        {
            Attribute LAttr;
            return FindAttribute(ATypeInfo, typeof(System.FlagsAttribute), out LAttr);
        }

        /// <summary>
        /// Decides whether an enum stands for an integer subrange instead of a real enumeration. It
        /// needs TSubrangeAttribute and then either a public static MaxValue field whose type is
        /// the type itself, or no public static fields at all.
        /// </summary>
        internal static bool TypeInfoIndicatesRangedOrd(System.Type ATypeInfo)
        {
            bool AResult;
            System.Reflection.FieldInfo LMaxField;
            Attribute LAttr;

            // Without the attribute the answer is false and no fields are examined.
            AResult = FindAttribute(ATypeInfo, typeof(TSubrangeAttribute), out LAttr);
            if (AResult)
            {
                // Looks for a public static field literally named MaxValue; its declared type must
                // equal the inspected type for the enum to count as a subrange.
                LMaxField = ATypeInfo.GetField("MaxValue", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
                if ((object)LMaxField == null)
                {
                    // Enum members are public static fields, so this fallback holds only for an
                    // enum that declares no members at all.
                    System.Reflection.FieldInfo[] LFields = ATypeInfo.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
                    AResult = (LFields == null ? 0 : LFields.Length) == 0;
                }
                else
                    AResult = ATypeInfo.Equals(LMaxField.FieldType);
            }
            return AResult;
        }

        /// <summary>
        /// Finds the type that actually holds the data. A type whose metaclass derives from the
        /// unique-type modifier factory answers through its static GetImplType, an alias type
        /// through its static GetOriginalType, and any other type is returned as it is. If the call
        /// fails, the input type is returned.
        /// </summary>
        internal static System.Type FindImplType(System.Type ATypeInfo)
        {
            System.Type AResult;

            // InvokeMember with a null target calls a public static method on the type itself.
            if (TObjectHelper.InheritsFrom(DelphiSystem.GetMetaClass(ATypeInfo.TypeHandle), TUniqueTypeModifier.UniqueTypeModifierFactory.Instance))
            {
                try
                {
                    AResult = (Type)ATypeInfo.InvokeMember("GetImplType", (BindingFlags.Static | BindingFlags.Public | BindingFlags.InvokeMethod), null, null, null);
                }
                catch (Exception exception)
                {
                    // Failure to get the implementation type is not an error: the exception is
                    // recorded and cleared, and the type is used as it stands.
                    object exception1 = (exception is RuntimeWrappedException) ? ((RuntimeWrappedException)exception).WrappedException : exception;
                    DelphiSystem.CurrentException = exception1;
                    AResult = ATypeInfo;
                    DelphiSystem.CurrentException = null;
                }
            }
            else if (TObjectHelper.InheritsFrom(DelphiSystem.GetMetaClass(ATypeInfo.TypeHandle), TAliasTypeBase.AliasTypeBaseMetaclass.Instance))
            {
                try
                {
                    // Same pattern as above for alias types, asking for the original type through
                    // a static method.
                    AResult = (Type)ATypeInfo.InvokeMember("GetOriginalType", (BindingFlags.Static | BindingFlags.Public | BindingFlags.InvokeMethod), null, null, null);
                }
                catch (Exception exception)
                {
                    // Falls back to the alias type itself when GetOriginalType cannot be called.
                    object exception1 = (exception is RuntimeWrappedException) ? ((RuntimeWrappedException)exception).WrappedException : exception;
                    DelphiSystem.CurrentException = exception1;
                    AResult = ATypeInfo;
                    DelphiSystem.CurrentException = null;
                }
            }
            else
                AResult = ATypeInfo;

            return AResult;
        }

        /// <summary>
        /// Reads attributes from a parameter or member to find the declared type. A
        /// TUniqueTypeModifier attribute wins, and its own runtime class is returned as the type;
        /// if there is none, a TAliasTypeAttribute gives its AliasType. Without either, the given
        /// type is returned.
        /// </summary>
        internal static System.Type FindUniqueType(System.Type ATypeInfo, [In] ICustomAttributeProvider AttributeProvider)
        {
            // Passing false for inherit means only attributes applied directly to this provider
            // count.
            object[] LAttrs = AttributeProvider.GetCustomAttributes(typeof(TUniqueTypeModifier), false);
            if ((LAttrs?.Length ?? 0) > 0)
                return LAttrs[0].GetType();
            else
            {
                LAttrs = AttributeProvider.GetCustomAttributes(typeof(TAliasTypeAttribute), false);
                if ((LAttrs?.Length ?? 0) > 0)
                    return (LAttrs[0] as TAliasTypeAttribute).AliasType;
                else
                    return ATypeInfo;
            }
        }

        /// <summary>
        /// Classifies a type into a Delphi TTypeKind and caches the answer. The decision is made on
        /// the implementation type from FindImplType, but the cache key is the original type. Enums
        /// are tested first, then primitives, interfaces, arrays, other value types and classes, in
        /// that order. A null type cannot be looked up because Hashtable rejects null keys.
        /// </summary>
        public static TTypeKind KindOf(System.Type ATypeInfo)
        {
            System.Type LImplType;
            TTypeKind AResult;
            object LCached = TypeKindCache[ATypeInfo];
            if (LCached != null)
                AResult = (TTypeKind)LCached;
            else
            {
                LImplType = FindImplType(ATypeInfo);
                // For an enum, GetTypeCode reports the underlying integer type, which the subrange
                // test below uses to choose between tkInt64 and tkInteger.
                System.TypeCode LTypeCode = System.Type.GetTypeCode(LImplType);
                // Checks the enum cases from most to least specific: AnsiChar is a character, a
                // flags enum is a set, the three Boolean enums are enumerations, a subrange enum
                // is an integer, and anything left is an enumeration.
                if (LImplType.IsEnum)
                    if (LImplType.Equals(typeof(AnsiChar)))
                        AResult = TTypeKind.tkChar;
                    else if (TypeInfoIndicatesFlags(LImplType))
                        AResult = TTypeKind.tkSet;
                    else if (LImplType.Equals(typeof(ByteBool)))
                        AResult = TTypeKind.tkEnumeration;
                    else if (LImplType.Equals(typeof(WordBool)))
                        AResult = TTypeKind.tkEnumeration;
                    else if (LImplType.Equals(typeof(LongBool)))
                        AResult = TTypeKind.tkEnumeration;
                    else if (TypeInfoIndicatesRangedOrd(LImplType))
                        if (LTypeCode == TypeCode.Int64 || LTypeCode == TypeCode.UInt64)
                            AResult = TTypeKind.tkInt64;
                        else
                            AResult = TTypeKind.tkInteger;
                    else
                        AResult = TTypeKind.tkEnumeration;
                else if (LImplType.IsPrimitive)
                    switch (LTypeCode)
                    {
                        case TypeCode.Boolean:
                            AResult = TTypeKind.tkEnumeration;
                            break;
                        case TypeCode.Byte:
                            AResult = TTypeKind.tkInteger;
                            break;
                        // A .NET char is a 16-bit character and maps to tkWChar; a type code with
                        // no case of its own, such as that of IntPtr, falls to tkUnknown.
                        case TypeCode.Char:
                            AResult = TTypeKind.tkWChar;
                            break;
                        case TypeCode.DateTime:
                            AResult = TTypeKind.tkRecord;
                            break;
                        case TypeCode.DBNull:
                            AResult = TTypeKind.tkUnknown;
                            break;
                        case TypeCode.Decimal:
                            AResult = TTypeKind.tkRecord;
                            break;
                        case TypeCode.Double:
                            AResult = TTypeKind.tkFloat;
                            break;
                        case TypeCode.Empty:
                            AResult = TTypeKind.tkUnknown;
                            break;
                        case TypeCode.Int16:
                            AResult = TTypeKind.tkInteger;
                            break;
                        case TypeCode.Int32:
                            AResult = TTypeKind.tkInteger;
                            break;
                        case TypeCode.Int64:
                            AResult = TTypeKind.tkInt64;
                            break;
                        case TypeCode.SByte:
                            AResult = TTypeKind.tkInteger;
                            break;
                        case TypeCode.Single:
                            AResult = TTypeKind.tkFloat;
                            break;
                        case TypeCode.String:
                            AResult = TTypeKind.tkWString;
                            break;
                        case TypeCode.UInt16:
                            AResult = TTypeKind.tkInteger;
                            break;
                        case TypeCode.UInt32:
                            AResult = TTypeKind.tkInteger;
                            break;
                        case TypeCode.UInt64:
                            AResult = TTypeKind.tkInt64;
                            break;
                        default:
                            AResult = TTypeKind.tkUnknown;
                            break;
                    }
                else if (LImplType.IsInterface)
                    AResult = TTypeKind.tkInterface;
                else if (LImplType.IsArray)
                {
                    // An array of bytes counts as a string and any other array as tkArray, e.g.
                    // byte[] gives tkString and int[] gives tkArray.
                    LTypeCode = System.Type.GetTypeCode(LImplType.GetElementType());
                    if (LTypeCode == System.TypeCode.Byte)
                        AResult = TTypeKind.tkString;
                    else
                        AResult = TTypeKind.tkArray;
                }
                else if (LImplType.IsValueType)
                    if (LImplType.Equals(typeof(TDateTime)))
                        AResult = TTypeKind.tkFloat;
                    else if (LImplType.Equals(typeof(Currency)))
                        AResult = TTypeKind.tkFloat;
                    else if (LImplType.Equals(typeof(AnsiString)))
                        AResult = TTypeKind.tkLString;
                    else if (LImplType.Equals(typeof(ShortString)))
                        AResult = TTypeKind.tkString;
                    else
                    {
                        // A value type with no special case is a record unless it carries
                        // TShortStringAttribute, which marks it as a short string; System.Decimal
                        // and System.DateTime are not primitives, so they arrive here and become
                        // tkRecord.
                        object[] LAttrs = LImplType.GetCustomAttributes(typeof(TShortStringAttribute), false);
                        if ((LAttrs?.Length ?? 0) > 0)
                            AResult = TTypeKind.tkString;
                        else
                            AResult = TTypeKind.tkRecord;
                    }
                else if (LImplType.IsClass)
                    if (LTypeCode == TypeCode.String)
                        AResult = TTypeKind.tkWString;
                    else if (LImplType.IsSubclassOf(typeof(System.Delegate)))
                        AResult = TTypeKind.tkMethod;
                    else if (ATypeInfo.Equals(typeof(Variant)) || ATypeInfo.Equals(typeof(OleVariant)))
                        AResult = TTypeKind.tkVariant;
                    else
                        AResult = TTypeKind.tkClass;
                else
                    AResult = TTypeKind.tkUnknown;

                // Stored under the caller's type, so the FindImplType lookup is repeated only for
                // a type that is not yet in the cache.
                TypeKindCache[ATypeInfo] = AResult;
            }
            return AResult;
        }

        /// <summary>
        /// Looks the name up on the instance's runtime type, so members added in a derived class
        /// are found as well.
        /// </summary>
        public static System.Reflection.MemberInfo GetPropInfo([In] Object AInstance, [In] string APropName,
            [In, Optional] TTypeKinds AKinds)
        {
            return GetPropInfo(AInstance.GetType(), APropName, AKinds);
        }

        /// <summary>
        /// Returns PropInfo representing the property name, if it exists. Otherwise null.
        /// </summary>
        /// <param name="AClass">Class that owns a property with a Name matching APropName.</param>
        /// <param name="APropName">Name of property whose property information is being requested.</param>
        /// <returns>PropInfo.</returns>
        public static System.Reflection.MemberInfo GetPropInfo(
            [TAliasType(typeof(Borland.Delphi.ClassReference)), In] Borland.Delphi.ClassReference AClass,
            [In] string APropName,
            [In, Optional] TTypeKinds AKinds)
        {
            // Resolves the class reference to its System.Type through TObjectHelper.ClassInfo and
            // reuses the Type overload.
            return GetPropInfo(TObjectHelper.ClassInfo(AClass), APropName, AKinds);
        }

        /// <summary>
        /// Checks for the presence of a specific Attribute.
        /// </summary>
        /// <param name="APropInfo">Property to check for the presence of a specific attribute.</param>
        /// <param name="AAttributeType">Type of attribute the caller is searching for.</param>
        /// <param name="AAttribute">The attribute found, or null.</param>
        /// <returns>True if the Attribute is present in the MemberInfo and False if not.</returns>
        /// <remarks>Returns false if APropInfo is null.</remarks>
        public static bool FindAttribute([In] System.Reflection.MemberInfo APropInfo, Type AAttributeType, out Attribute AAttribute)
        {
            AAttribute = null;

            if ((object)APropInfo != null)
            {
                // Asks for attributes of that type or derived ones with inheritance on; the loop
                // below then keeps only one whose exact type matches.
                Attribute[] attrs = Attribute.GetCustomAttributes(APropInfo, AAttributeType, true);
                for (int I = 0, J = (attrs == null ? 0 : attrs.Length) - 1; I <= J; I++)
                    if (attrs[I].GetType().Equals(AAttributeType))
                    {
                        AAttribute = attrs[I];
                        break;
                    }
            }

            return AAttribute != null;
        }

        /// <summary>
        /// Checks for the presence of a specific Attribute.
        /// </summary>
        /// <param name="ATypeInfo">Type that may have a specific attribute set.</param>
        /// <param name="AAttributeType">Type of attribute the caller is searching for.</param>
        /// <param name="AAttribute">The attribute found, or null.</param>
        /// <returns>True is the Attribute is present otherwise false.</returns>
        /// <remarks>Returns false if ATypeInfo is null.</remarks>
        public static bool FindAttribute(
            [In] System.Type ATypeInfo,
            System.Type AAttributeType,
            out Attribute AAttribute)
        {
            AAttribute = null;

            if ((object)ATypeInfo != null)
            {
                // Same exact-type rule as the MemberInfo overload: inherited attributes are
                // searched, but a subclass of AAttributeType is passed over.
                Attribute[] attrs = Attribute.GetCustomAttributes(ATypeInfo, AAttributeType, true);
                for (int I = 0, J = (attrs == null ? 0 : attrs.Length) - 1; I <= J; I++)
                    if (attrs[I].GetType().Equals(AAttributeType))
                    {
                        AAttribute = attrs[I];
                        break;
                    }
            }

            return AAttribute != null;
        }

        /// <summary>
        /// Used to determine if a property can be inspected by an Object Inspector.
        /// </summary>
        /// <param name="APropInfo">Property being checked for capability over whether an OI can use the property or not.</param>
        /// <returns>True if the property is useable by an OI. False, otherwise.</returns>
        internal static bool UsableProp([In] MemberInfo APropInfo)
        {
            int I, J;
            Attribute BrowseAttr = null;
            bool AResult = false;

            if ((object)APropInfo != null)
            {
                // Reads all attributes once, inheriting from base declarations, and scans the same
                // array for both the Browsable and the serialization-visibility test.
                Attribute[] attrs = Attribute.GetCustomAttributes(APropInfo, true);
                for (I = 0, J = (attrs == null ? 0 : attrs.Length) - 1; I <= J; I++)
                    if (attrs[I] is BrowsableAttribute)
                    {
                        BrowseAttr = attrs[I];
                        break;
                    }

                // A member with no BrowsableAttribute counts as browsable; only an explicit
                // Browsable(false) rejects it.
                if ((BrowseAttr == null) || (BrowseAttr as BrowsableAttribute).Browsable)
                {
                    BrowseAttr = null;
                    for (I = 0, J = (attrs == null ? 0 : attrs.Length) - 1; I <= J; I++)
                        if (attrs[I] is DesignerSerializationVisibilityAttribute)
                        {
                            BrowseAttr = attrs[I];
                            break;
                        }

                    // A DesignerSerializationVisibility of Hidden rejects the member. A set-typed
                    // property is then kept only when its type data can name a component type,
                    // while members of any other kind pass.
                    if ((BrowseAttr == null) ||
                        ((BrowseAttr as DesignerSerializationVisibilityAttribute).Visibility !=
                            DesignerSerializationVisibility.Hidden))
                        if (TTypeInfoHelper.TypeKind(TPropInfoHelper.TypeInfo(APropInfo)) != TTypeKind.tkSet ||
                            TTypeInfoHelper.TypeData(TPropInfoHelper.TypeInfo(APropInfo)).CompType() != null)
                            AResult = true;
                }
            }

            return AResult;
        }

        /// <summary>
        /// Finds a public property by name, falls back to an event, and returns null unless the
        /// result passes the kind filter and UsableProp. AKinds is a bit set indexed by TTypeKind
        /// ordinal; 0 means any kind. For example, with only the tkInteger bit set, a string
        /// property (tkWString) is rejected and no event is tried.
        /// </summary>
        public static System.Reflection.MemberInfo GetPropInfo([In] System.Type ATypeInfo,
            [In] string APropName, TTypeKinds AKinds)
        {
            System.Reflection.MemberInfo AResult = null;
            bool LKindRejected = false;

            try
            {
                // Type.GetProperty throws AmbiguousMatchException when more than one property has
                // the name, for example when a derived class redeclares a base property with a
                // different type.
                AResult = ATypeInfo.GetProperty(APropName);
            }
            catch (AmbiguousMatchException exception)
            {
                DelphiSystem.CurrentException = exception;
                // Resolves the ambiguity by walking from the given type up through BaseType,
                // asking each level only for properties it declares itself, so the most derived
                // declaration wins. If no level has the name, the walk ends with ATypeInfo null,
                // and the event lookup further down is then skipped.
                while ((object)AResult == null)
                {
                    if ((object)ATypeInfo == null)
                        break;

                    try
                    {
                        AResult = ATypeInfo.GetProperty(APropName, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public);
                        // Moves to the base type even after a match; the loop test then stops, and
                        // ATypeInfo no longer names the type where the property was found.
                        ATypeInfo = ATypeInfo.BaseType;
                    }
                    catch (AmbiguousMatchException exception2)
                    {
                        DelphiSystem.CurrentException = exception2;
                        ATypeInfo = ATypeInfo.BaseType;
                        DelphiSystem.CurrentException = null;
                    }
                    catch (Exception exception1)
                    {
                        object exception3 = (exception1 is RuntimeWrappedException) ? ((RuntimeWrappedException)exception1).WrappedException : exception1;
                        DelphiSystem.CurrentException = exception3;
                        throw;
                    }
                }
                DelphiSystem.CurrentException = null;
            }
            catch (Exception exception)
            {
                object exception1 = (exception is RuntimeWrappedException) ? ((RuntimeWrappedException)exception).WrappedException : exception;
                DelphiSystem.CurrentException = exception1;
                throw;
            }

            // A kind filter is applied only when a member was found and the caller gave a non-zero
            // kind set.
            if ((object)AResult != null && AKinds != 0)
            {
                TTypeKind LPropKind = KindOf(AResult);
                // Kinds with an ordinal of 32 or more cannot be shown in the 32-bit mask, so they
                // always pass the filter.
                if (((byte)LPropKind < 32) && (((uint)(AKinds) & (1u << (int)LPropKind)) == 0))
                {
                    AResult = null;
                    LKindRejected = true;
                }
            }

            // Events are tried only when no property was found and the kind filter did not reject
            // one, and only if the caller's kinds allow tkMethod or put no limit on kind.
            if ((object)AResult == null && !LKindRejected)
                if (AKinds == 0 || (AKinds & TTypeKinds.tkMethod) != 0)
                    if ((object)ATypeInfo != null)
                        AResult = ATypeInfo.GetEvent(APropName);

            // UsableProp returns false for null, so the not-found case simply stays null here.
            if (!UsableProp(AResult))
                AResult = null;
            return AResult;
        }

        /// <summary>
        /// Collects the public instance properties and then the public instance events that pass
        /// UsableProp, properties first, in the order reflection gives them.
        /// </summary>
        internal static System.Collections.ArrayList GetArrayListOfBrowsableProps([In] Type ATypeInfo)
        {
            int I, J;
            System.Collections.ArrayList AResult;
            BindingFlags LMemberBindingFlags = BindingFlags.Instance | BindingFlags.Public;
            PropertyInfo[] LProps;

            LProps = ATypeInfo.GetProperties(LMemberBindingFlags);

            EventInfo[] LEvents;
            LEvents = ATypeInfo.GetEvents(LMemberBindingFlags);

            AResult = new System.Collections.ArrayList();

            for (I = 0, J = (LProps == null ? 0 : LProps.Length) - 1; I <= J; I++)
                if (TypInfo.UsableProp(LProps[I]))
                    AResult.Add(LProps[I]);
            for (I = 0, J = (LEvents == null ? 0 : LEvents.Length) - 1; I <= J; I++)
                if (TypInfo.UsableProp(LEvents[I]))
                    AResult.Add(LEvents[I]);

            return AResult;
        }

        /// <summary>
        /// Copies the list into a typed array of the same length; an empty list gives an empty
        /// array.
        /// </summary>
        internal static MemberInfo[] GetPropListFromArrayList(System.Collections.ArrayList AArray)
        {
            System.Reflection.MemberInfo[] AResult;
            AResult = new System.Reflection.MemberInfo[AArray.Count];
            AArray.CopyTo(AResult);

            return AResult;
        }

        /// <summary>
        /// Browsable property and event list for a type, built through the two helpers above.
        /// </summary>
        public static System.Reflection.MemberInfo[] GetPropInfos([In] System.Type ATypeInfo)
        {
            return GetPropListFromArrayList(GetArrayListOfBrowsableProps(ATypeInfo));
        }

        /// <summary>
        /// Uses the object's runtime type, so a null object cannot be passed here.
        /// </summary>
        public static System.Reflection.MemberInfo[] GetPropList([In] Object AObject)
        {
            return GetPropInfos(AObject.GetType());
        }

        /// <summary>
        /// Decides whether a member's value should be stored. NonSerializedAttribute means no.
        /// Otherwise a DesignerSerializationVisibility attribute decides, and only Visible means
        /// yes. Without either, a property may answer through a public bool accessor whose name
        /// starts with "stored_", and all other members count as stored.
        /// </summary>
        public static bool IsStoredProp([In] Object AInstance, [In] System.Reflection.MemberInfo APropInfo)
        {
            int I, J;
            Attribute BrowseAttr = null;
            bool AResult = true;
            System.Reflection.MethodInfo[] mthds;

            Attribute[] attrs = Attribute.GetCustomAttributes(APropInfo, true);

            for (I = 0, J = (attrs == null ? 0 : attrs.Length) - 1; I <= J; I++)
                if (attrs[I] is NonSerializedAttribute)
                {
                    BrowseAttr = attrs[I];
                    break;
                }

            // NonSerialized wins over every other rule, so the visibility attribute and accessors
            // are not looked at.
            if (BrowseAttr != null)
                AResult = false;
            else
            {
                BrowseAttr = null;
                for (I = 0, J = (attrs == null ? 0 : attrs.Length) - 1; I <= J; I++)
                    if (attrs[I] is DesignerSerializationVisibilityAttribute)
                    {
                        BrowseAttr = attrs[I];
                        break;
                    }

                // Content as well as Hidden gives false, because only Visible counts as stored.
                if ((BrowseAttr != null))
                    AResult = (BrowseAttr as DesignerSerializationVisibilityAttribute).Visibility ==
                        DesignerSerializationVisibility.Visible;
                else if (APropInfo is PropertyInfo)
                {
                    // GetAccessors without arguments returns only the public accessors, so a
                    // non-public stored_ method is not found.
                    mthds = (APropInfo as PropertyInfo).GetAccessors();
                    for (I = 0, J = (mthds == null ? 0 : mthds.Length) - 1; I <= J; I++)
                    {
                        if (mthds[I].ReturnType.Equals(typeof(bool)) &&
                            StrUtils.StartsStr("stored_", mthds[I].Name))
                        {
                            // The first matching accessor is invoked on AInstance with no
                            // arguments, and its bool result is the answer.
                            AResult = Convert.ToBoolean(mthds[I].Invoke(AInstance, null));
                            break;
                        }
                    }
                }
            }
            return AResult;
        }

        /// <summary>
        /// The typed getters below all unbox the result of GetObjectProp to one exact type, so each
        /// must be called only for a property of that type; unboxing a different boxed type throws
        /// InvalidCastException.
        /// </summary>
        internal static bool GetBooleanProp([In] System.Object AInstance,
            [In] System.Reflection.MemberInfo APropInfo)
        {
            return (bool)GetObjectProp(AInstance, APropInfo);
        }

        /// <summary>
        /// The typed setters below all pass ValidateClass = false, so the value is handed straight
        /// to the property setter without the class check.
        /// </summary>
        internal static void SetBooleanProp([In] Object AInstance,
            [In] System.Reflection.MemberInfo APropInfo, [In] bool Value)
        {
            SetObjectProp(AInstance, APropInfo, Value, false);
        }

        internal static short GetSmallIntProp([In] Object AInstance, [In] System.Reflection.MemberInfo APropInfo)
        {
            return (short)GetObjectProp(AInstance, APropInfo);
        }

        internal static void SetSmallIntProp([In] Object AInstance, [In] System.Reflection.MemberInfo APropInfo, [In] short Value)
        {
            SetObjectProp(AInstance, APropInfo, Value, false);
        }

        internal static sbyte GetShortIntProp([In] Object AInstance,
            [In] System.Reflection.MemberInfo APropInfo)
        {
            return (sbyte)GetObjectProp(AInstance, APropInfo);
        }

        internal static void SetShortIntProp([In] Object AInstance, [In] MemberInfo APropInfo, [In] sbyte Value)
        {
            SetObjectProp(AInstance, APropInfo, Value, false);
        }

        internal static int GetIntegerProp([In] Object AInstance, [In] System.Reflection.MemberInfo APropInfo)
        {
            return (int)GetObjectProp(AInstance, APropInfo);
        }

        internal static void SetIntegerProp([In] Object AInstance,
            [In] System.Reflection.MemberInfo APropInfo, [In] int Value)
        {
            SetObjectProp(AInstance, APropInfo, Value, false);
        }

        internal static byte GetByteProp([In] Object AInstance, [In] System.Reflection.MemberInfo APropInfo)
        {
            return (byte)GetObjectProp(AInstance, APropInfo);
        }

        internal static void SetByteProp([In] Object AInstance, [In] System.Reflection.MemberInfo APropInfo, [In] byte Value)
        {
            SetObjectProp(AInstance, APropInfo, Value, false);
        }

        internal static UInt16 GetWordProp([In] System.Object AInstance,
            [In] System.Reflection.MemberInfo APropInfo)
        {
            return (ushort)GetObjectProp(AInstance, APropInfo);
        }

        internal static void SetWordProp([In] Object AInstance, [In]
                System.Reflection.MemberInfo APropInfo, [In] UInt16 Value)
        {
            SetObjectProp(AInstance, APropInfo, Value, false);
        }

        internal static UInt32 GetLongWordProp([In] Object AInstance, [In] System.Reflection.MemberInfo APropInfo)
        {
            return (uint)GetObjectProp(AInstance, APropInfo);
        }

        internal static void SetLongWordProp([In] Object AInstance, [In] MemberInfo APropInfo, [In] UInt32 Value)
        {
            SetObjectProp(AInstance, APropInfo, Value, false);
        }

        internal static AnsiChar GetAnsiCharProp([In] System.Object AInstance,
            [In] System.Reflection.MemberInfo APropInfo)
        {
            return (AnsiChar)GetObjectProp(AInstance, APropInfo);
        }

        internal static void SetAnsiCharProp([In] System.Object AInstance, [In] System.Reflection.MemberInfo APropInfo,
            [In] AnsiChar Value)
        {
            SetObjectProp(AInstance, APropInfo, Value, false);
        }

        internal static Char GetWideCharProp([In] Object AInstance, [In] MemberInfo APropInfo)
        {
            return (char)GetObjectProp(AInstance, APropInfo);
        }

        internal static void SetWideCharProp([In] Object AInstance, [In] System.Reflection.MemberInfo APropInfo, [In] Char Value)
        {
            SetObjectProp(AInstance, APropInfo, Value, false);
        }

        /// <summary>
        /// Reads any ordinal property as an int by picking the typed getter from the property's
        /// TypeCode. For an enum the TypeCode is that of the underlying type, and unboxing a boxed
        /// enum to its underlying type is allowed, so enum properties take the same paths. Members
        /// that are not properties, and properties of other types, raise a property-type error.
        /// </summary>
        public static int GetOrdProp([In] object AInstance, [In] MemberInfo APropInfo)
        {
            int AResult = 0;
            if (APropInfo is System.Reflection.PropertyInfo)
            {
                Type LTypeInfo = (APropInfo as System.Reflection.PropertyInfo).PropertyType;
                switch (Type.GetTypeCode(LTypeInfo))
                {
                    case TypeCode.Boolean:
                        // Maps false to 0 and true to -1 through CTruthTable.
                        AResult = CTruthTable[GetBooleanProp(AInstance, APropInfo) ? 1 : 0];
                        break;
                    case TypeCode.SByte:
                        AResult = GetShortIntProp(AInstance, APropInfo);
                        break;
                    case TypeCode.Int16:
                        AResult = GetSmallIntProp(AInstance, APropInfo);
                        break;
                    case TypeCode.Int32:
                        AResult = GetIntegerProp(AInstance, APropInfo);
                        break;
                    case TypeCode.Byte:
                        // AnsiChar shares the Byte type code, so its type is checked first and its
                        // value read as a byte through the AnsiChar getter.
                        if (TPropInfoHelper.TypeInfo(APropInfo).Equals(typeof(AnsiChar)))
                            AResult = (byte)GetAnsiCharProp(AInstance, APropInfo);
                        else
                            AResult = GetByteProp(AInstance, APropInfo);
                        break;
                    case TypeCode.UInt16:
                        AResult = GetWordProp(AInstance, APropInfo);
                        break;
                    case TypeCode.UInt32:
                        // The unsigned value is reinterpreted, so 4294967295 comes back as -1.
                        AResult = (int)GetLongWordProp(AInstance, APropInfo);
                        break;
                    case TypeCode.Char:
                        AResult = GetWideCharProp(AInstance, APropInfo);
                        break;
                    default:
                        PropertyNotRightType(APropInfo.Name);
                        break;
                }
            }
            else
                PropertyNotRightType(APropInfo.Name);
            return AResult;
        }

        /// <summary>
        /// Writes an int into any ordinal property, picking the conversion from the property type.
        /// Enums other than the three Boolean ones are built with GetEnumObject; everything else
        /// uses the underlying TypeCode and a narrowing cast.
        /// </summary>
        public static void SetOrdProp([In] object AInstance, [In] System.Reflection.MemberInfo APropInfo, [In] int Value)
        {
            if (APropInfo is System.Reflection.PropertyInfo)
            {
                // A plain bool property is not an enum, so it skips this branch and is handled by
                // the Boolean case of the switch below.
                if (TPropInfoHelper.TypeInfo(APropInfo).IsEnum)
                    if (TPropInfoHelper.TypeInfo(APropInfo).Equals(typeof(ByteBool)))
                        SetObjectProp(AInstance, APropInfo, (ByteBool)(sbyte)(-(Value != 0 ? 1 : 0)), false);
                    else if (TPropInfoHelper.TypeInfo(APropInfo).Equals(typeof(WordBool)))
                        SetObjectProp(AInstance, APropInfo, (WordBool)(short)(-(Value != 0 ? 1 : 0)), false);
                    else if (TPropInfoHelper.TypeInfo(APropInfo).Equals(typeof(LongBool)))
                        SetObjectProp(AInstance, APropInfo, (LongBool)(-(Value != 0 ? 1 : 0)), false);
                    else
                        SetObjectProp(AInstance, APropInfo,
                            GetEnumObject(((System.Reflection.PropertyInfo)APropInfo).PropertyType, Value), false);
                else
                {
                    Type LTypeInfo =
                        ((System.Reflection.PropertyInfo)APropInfo).PropertyType;
                    switch (Type.GetTypeCode(LTypeInfo))
                    {
                        case TypeCode.Boolean:
                            SetBooleanProp(AInstance, APropInfo, Value != 0);
                            break;
                        case TypeCode.SByte:
                            // The narrowing casts below keep only the low bits, e.g. Value = 300
                            // becomes (sbyte)44 and (byte)44 because 300 - 256 = 44.
                            SetShortIntProp(AInstance, APropInfo, (sbyte)Value);
                            break;
                        case TypeCode.Int16:
                            SetSmallIntProp(AInstance, APropInfo, (short)Value);
                            break;
                        case TypeCode.Int32:
                            SetIntegerProp(AInstance, APropInfo, Value);
                            break;
                        case TypeCode.Byte:
                            // As in GetOrdProp, AnsiChar is told apart from a plain byte by its
                            // exact type before the Byte write.
                            if (TPropInfoHelper.TypeInfo(APropInfo).Equals(typeof(AnsiChar)))
                                SetAnsiCharProp(AInstance, APropInfo, (AnsiChar)(byte)Value);
                            else
                                SetByteProp(AInstance, APropInfo, (byte)Value);
                            break;
                        case TypeCode.UInt16:
                            SetWordProp(AInstance, APropInfo, (ushort)Value);
                            break;
                        case TypeCode.UInt32:
                            SetLongWordProp(AInstance, APropInfo, (uint)Value);
                            break;
                        case TypeCode.Char:
                            SetWideCharProp(AInstance, APropInfo, (char)Value);
                            break;
                        default:
                            PropertyNotRightType(APropInfo.Name);
                            break;
                    }
                }
            }
            else
                PropertyNotRightType(APropInfo.Name);
        }

        /// <summary>
        /// Converts the name with GetEnumObject for the property's declared type; APropInfo must be
        /// a PropertyInfo or the cast throws.
        /// </summary>
        public static void SetEnumProp(object AInstance, System.Reflection.MemberInfo APropInfo, [In] string Value)
        {
            SetObjectProp(AInstance, APropInfo, GetEnumObject(((System.Reflection.PropertyInfo)APropInfo).PropertyType, Value), false);
        }

        /// <summary>
        /// Parses the set literal with GetSetObject against the property type, e.g. "[A, B]" with A
        /// = 1 and B = 4 stores the value 5.
        /// </summary>
        public static void SetSetProp(object AInstance, System.Reflection.MemberInfo APropInfo, [In] string Value)
        {
            SetObjectProp(AInstance, APropInfo, GetSetObject(((System.Reflection.PropertyInfo)APropInfo).PropertyType, Value), false);
        }

        /// <summary>
        /// Returns a Type reference to the underlying base type.
        /// </summary>
        /// <param name="ATypeInfo">Type info that has the underlying subtype.</param>
        /// <returns>The underlying basetype.</returns>
        public static System.Type GetSetEnumType(System.Type ATypeInfo)
        {
            Attribute attr;
            if (FindAttribute(ATypeInfo, typeof(TSetElementTypeAttribute), out attr))
                return (attr as TSetElementTypeAttribute).ElementType;
            else
                return null;
        }

        /// <summary>
        /// Invokes the public getter on AInstance. When MinClass is given, a non-null result that
        /// is not an instance of MinClass's instance type is returned as null instead.
        /// </summary>
        public static object GetObjectProp([In] object AInstance, [In] System.Reflection.MemberInfo APropInfo,
                [TAliasType(typeof(Borland.Delphi.ClassReference)), Optional, DefaultParameterValue(null)] Borland.Delphi.ClassReference MinClass)
        {
            object AResult;
            AResult = ((PropertyInfo)APropInfo).GetGetMethod().Invoke(AInstance, null);
            if ((AResult != null) && (MinClass == null ? false : !MinClass.InstanceType().IsInstanceOfType(AResult)))
                AResult = null;
            return AResult;
        }

        /// <summary>
        /// Returns false without calling the setter when class checking is on and Value is not an
        /// instance of the property's class; a null Value always passes the check.
        /// </summary>
        public static bool SetObjectProp([In] object AInstance, [In] System.Reflection.MemberInfo APropInfo, [In] object Value,
                [Optional, DefaultParameterValue(true)] bool ValidateClass)
        {
            bool AResult;
            object[] AParameters = new object[1];
            // Evaluation stops at the first true term, so GetObjectPropClass is called only when
            // Value is non-null and ValidateClass is true.
            AResult = ((Value == null) || ValidateClass == false || GetObjectPropClass(APropInfo).InstanceType().IsInstanceOfType(Value));
            if (AResult)
            {
                AParameters[0] = Value;
                try
                {
                    ((PropertyInfo)APropInfo).GetSetMethod().Invoke(AInstance, AParameters);
                }
                catch (TargetInvocationException exception1)
                {
                    // Reflection wraps anything the setter throws in TargetInvocationException;
                    // rethrowing InnerException lets callers see the setter's own exception type.
                    DelphiSystem.CurrentException = exception1;
                    TargetInvocationException E = exception1;
                    throw E.InnerException;
                }
            }

            return AResult;
        }

        /// <summary>
        /// Gives the metaclass of the property's declared type, or null when TPropInfoHelper gives
        /// no type for the member.
        /// </summary>
        [return: TAliasType(typeof(Borland.Delphi.ClassReference))]
        public static Borland.Delphi.ClassReference GetObjectPropClass([In] System.Reflection.MemberInfo APropInfo)
        {
            Borland.Delphi.ClassReference AResult = null;
            if (TPropInfoHelper.TypeInfo(APropInfo) != null)
                AResult = DelphiSystem.GetMetaClass(TPropInfoHelper.TypeInfo(APropInfo).TypeHandle);
            return AResult;
        }

        /// <summary>
        /// A null property value comes back as an empty string; the as-cast gives null when the
        /// value is some object other than a string.
        /// </summary>
        public static string GetWideStrProp([In] object AInstance, [In] MemberInfo APropInfo)
        {
            object X = GetObjectProp(AInstance, APropInfo);
            if (X != null)
                return X as string;
            else
                return "";
        }

        public static void SetWideStrProp([In] object AInstance, [In] MemberInfo APropInfo, [In] string Value)
        {
            SetObjectProp(AInstance, APropInfo, Value, false);
        }

        /// <summary>
        /// Builds a new AnsiString from the string that DelphiSystem.BytesToString makes from
        /// Value's byte data, and stores that.
        /// </summary>
        public static void SetAnsiStrProp([In] object AInstance, [In] MemberInfo APropInfo, [In] AnsiString Value)
        {
            SetObjectProp(AInstance, APropInfo, (AnsiString)(DelphiSystem.BytesToString(Value.Data)), false);
        }

        internal static float GetSingleProp([In] object AInstance, [In] MemberInfo APropInfo)
        {
            return (float)GetObjectProp(AInstance, APropInfo);
        }

        internal static void SetSingleProp([In] object AInstance, [In] System.Reflection.MemberInfo APropInfo,
            [In] float Value)
        {
            SetObjectProp(AInstance, APropInfo, Value, false);
        }

        internal static double GetDoubleProp([In] object AInstance, [In] MemberInfo APropInfo)
        {
            return (double)GetObjectProp(AInstance, APropInfo);
        }

        internal static void SetDoubleProp([In] object AInstance, [In] MemberInfo APropInfo, [In] double Value)
        {
            SetObjectProp(AInstance, APropInfo, Value, false);
        }

        internal static TDateTime GetTDateTimeProp([In] object AInstance, [In] MemberInfo APropInfo)
        {
            return (TDateTime)GetObjectProp(AInstance, APropInfo);
        }

        internal static void SetTDateTimeProp([In] object AInstance, [In] MemberInfo APropInfo, [In] TDateTime Value)
        {
            SetObjectProp(AInstance, APropInfo, Value, false);
        }

        internal static Currency GetCurrencyProp([In] object AInstance, [In] MemberInfo APropInfo)
        {
            return (Currency)GetObjectProp(AInstance, APropInfo);
        }

        internal static void SetCurrencyProp([In] object AInstance, [In] MemberInfo APropInfo, [In] Currency Value)
        {
            SetObjectProp(AInstance, APropInfo, Value, false);
        }

        /// <summary>
        /// Reads Single and Double by TypeCode, and TDateTime and Currency by exact type through
        /// their explicit conversions to double; any other type raises a property-type error.
        /// </summary>
        public static double GetFloatProp([In] object AInstance, [In] MemberInfo APropInfo)
        {
            double AResult = 0;
            if (APropInfo is System.Reflection.PropertyInfo)
            {
                Type LTypeInfo = (APropInfo as System.Reflection.PropertyInfo).PropertyType;
                switch (Type.GetTypeCode(LTypeInfo))
                {
                    case TypeCode.Single:
                        AResult = GetSingleProp(AInstance, APropInfo);
                        break;
                    case TypeCode.Double:
                        AResult = GetDoubleProp(AInstance, APropInfo);
                        break;
                    default:
                        // TDateTime and Currency have no TypeCode of their own, so they reach the
                        // default branch and are matched by exact type.
                        if (LTypeInfo.Equals(typeof(TDateTime)))
                            AResult = (double)(GetTDateTimeProp(AInstance,
                                APropInfo));
                        else if (LTypeInfo.Equals(typeof(Currency)))
                            AResult = (double)(GetCurrencyProp(AInstance,
                                APropInfo));
                        else
                            PropertyNotRightType(APropInfo.Name);
                        break;
                }
            }
            else
                PropertyNotRightType(APropInfo.Name);
            return AResult;
        }

        /// <summary>
        /// Writes a double into a float-like property, converting it to the property's type first.
        /// </summary>
        public static void SetFloatProp([In] object AInstance, [In] MemberInfo APropInfo,
            [In] double Value)
        {
            float Tmp;
            if (APropInfo is System.Reflection.PropertyInfo)
            {
                Type LTypeInfo = (APropInfo as System.Reflection.PropertyInfo).PropertyType;
                TypeCode LTypeCode = Type.GetTypeCode(LTypeInfo);
                switch (LTypeCode)
                {
                    case TypeCode.Single:
                        Tmp = (float)Value;
                        // Narrowing to float must give a finite number: 1e39 becomes infinity and
                        // a NaN input stays NaN, and both raise OverflowException before the
                        // setter is called.
                        SetSingleProp(AInstance, APropInfo, !float.IsInfinity(Tmp) && !float.IsNaN(Tmp) ? Tmp : throw new OverflowException());
                        break;
                    case TypeCode.Double:
                        SetDoubleProp(AInstance, APropInfo, Value);
                        break;
                    default:
                        if (LTypeInfo.Equals(typeof(TDateTime)))
                        {
                            SetTDateTimeProp(AInstance, APropInfo, (TDateTime)Value);
                        }
                        else if (LTypeInfo.Equals(typeof(Currency)))
                        {
                            SetCurrencyProp(AInstance, APropInfo, (Currency)Value);
                        }
                        else
                        {
                            PropertyNotRightType(APropInfo.Name);
                        }
                        break;
                }
            }
            else
            {
                PropertyNotRightType(APropInfo.Name);
            }
        }

        /// <summary>
        /// Returns the raw property value with no conversion; the attribute only marks the return
        /// as a Variant.
        /// </summary>
        [return: Variant]
        public static object GetVariantProp([In] object AInstance, [In] MemberInfo APropInfo)
        {
            return GetObjectProp(AInstance, APropInfo);
        }

        /// <summary>
        /// Stores the value as is, without the class check.
        /// </summary>
        public static void SetVariantProp([In] object AInstance, [In] MemberInfo APropInfo, [In, Variant] object Value)
        {
            SetObjectProp(AInstance, APropInfo, Value, false);
        }

        internal static long GetSInt64Prop([In] object AInstance, [In] MemberInfo APropInfo)
        {
            return (long)GetObjectProp(AInstance, APropInfo);
        }

        internal static void SetSInt64Prop([In] object AInstance, [In] MemberInfo APropInfo, [In] long Value)
        {
            SetObjectProp(AInstance, APropInfo, Value, false);
        }

        internal static UInt64 GetUInt64Prop([In] object AInstance, [In] MemberInfo APropInfo)
        {
            return (ulong)GetObjectProp(AInstance, APropInfo);
        }

        internal static void SetUInt64Prop([In] object AInstance, [In] MemberInfo APropInfo, [In] UInt64 Value)
        {
            SetObjectProp(AInstance, APropInfo, Value, false);
        }

        /// <summary>
        /// Int64 and UInt64 properties are read directly; every other type goes through GetOrdProp
        /// and is widened from int.
        /// </summary>
        public static long GetInt64Prop([In] object AInstance, [In] MemberInfo APropInfo)
        {
            long AResult = 0;
            if (APropInfo is System.Reflection.PropertyInfo)
            {
                Type LTypeInfo = (APropInfo as System.Reflection.PropertyInfo).PropertyType;
                switch (Type.GetTypeCode(LTypeInfo))
                {
                    case TypeCode.Int64:
                        AResult = GetSInt64Prop(AInstance, APropInfo);
                        break;
                    case TypeCode.UInt64:
                        // The unsigned value is reinterpreted, so UInt64.MaxValue is returned as
                        // -1.
                        AResult = (long)GetUInt64Prop(AInstance, APropInfo);
                        break;
                    default:
                        AResult = GetOrdProp(AInstance, APropInfo);
                        break;
                }
            }
            else
                PropertyNotRightType(APropInfo.Name);
            return AResult;
        }

        /// <summary>
        /// Int64 and UInt64 properties are written directly; other types go through SetOrdProp.
        /// </summary>
        public static void SetInt64Prop([In] object AInstance, [In] MemberInfo APropInfo, [In] long Value)
        {
            if (APropInfo is System.Reflection.PropertyInfo)
            {
                Type LTypeInfo = (APropInfo as System.Reflection.PropertyInfo).PropertyType;
                switch (Type.GetTypeCode(LTypeInfo))
                {
                    case TypeCode.Int64:
                        SetSInt64Prop(AInstance, APropInfo, Value);
                        break;
                    case TypeCode.UInt64:
                        SetUInt64Prop(AInstance, APropInfo, (ulong)Value);
                        break;
                    default:
                        // The value is truncated to its low 32 bits first, so 4294967296 is
                        // written as 0.
                        SetOrdProp(AInstance, APropInfo, (int)Value);
                        break;
                }
            }
            else
                PropertyNotRightType(APropInfo.Name);
        }

        /// <summary>
        /// Events and other non-property members always report readable, and CanWrite below does
        /// the same for writing.
        /// </summary>
        public static bool CanRead([In] MemberInfo APropInfo)
        {
            if (APropInfo is System.Reflection.PropertyInfo)
                return ((APropInfo as System.Reflection.PropertyInfo).CanRead);
            else
                return true;
        }

        public static bool CanWrite([In] MemberInfo APropInfo)
        {
            if (APropInfo is System.Reflection.PropertyInfo)
                return ((APropInfo as System.Reflection.PropertyInfo).CanWrite);
            else
                return true;
        }

        /// <summary>
        /// Returns an event's current handler as a TMethod. A proxy that handles the call supplies
        /// the answer; otherwise the member must be an EventInfo. The instance's class is searched
        /// for a public get_ method named after the event. Without one, an event that exists gives
        /// an empty TMethod, while a missing event raises an access error.
        /// </summary>
        public static TMethod GetMethodProp([In] object AInstance, [In] MemberInfo APropInfo)
        {
            MethodInfo GetMthdInfo;
            EventInfo GetEvtInfo;
            TMethod AResult;
            // Short-circuit order matters: with no proxy installed, GetMethodProp on the proxy is
            // never called.
            if (ProxyTypInfoSupport == null || !ProxyTypInfoSupport.GetMethodProp(AInstance, APropInfo, out AResult))
            {
                if (!(APropInfo is EventInfo))
                    throw EPropertyError.CreateFmt(EMethodPropertyError.EMethodPropertyErrorMeta.Instance, DelphiSystem.LoadTypeResString(typeof(RTLConsts), "Borland.Vcl.RTLConsts:SInvalidPropertyType"), new object[] { APropInfo.Name });

                // Looks for the accessor by name on the instance's own class, so the getter comes
                // from the runtime type rather than from the type APropInfo was taken from.
                GetMthdInfo =
                    TObjectHelper.ClassInfo(DelphiSystem.GetMetaClassOf(AInstance)).GetMethod(
                        "get_" + APropInfo.Name, System.Reflection.BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);
                if (GetMthdInfo == null)
                {
                    GetEvtInfo = TObjectHelper.ClassInfo(DelphiSystem.GetMetaClassOf(AInstance)).GetEvent(APropInfo.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);
                    // Converting a null Delegate gives the TMethod result for an event that has no
                    // getter to read.
                    if (GetEvtInfo != null)
                        AResult = (TMethod)(Delegate)null;
                    else
                        throw EPropertyError.CreateFmt(EMethodPropertyAccessError.EMethodPropertyAccessErrorMeta.Instance, DelphiSystem.LoadTypeResString(typeof(RTLConsts), "Borland.Vcl.RTLConsts:SInvalidMethodPropertyAccessor"), new object[] { APropInfo.Name });
                }
                else
                    AResult = (TMethod)(GetMthdInfo.Invoke(AInstance, new object[] { }) as Delegate);
            }
            return AResult;
        }

        /// <summary>
        /// Adds Value as a handler of the named event on AInstance, unless a proxy handles the
        /// call. The delegate is built from Value.Data as target and Value.Code's method name,
        /// bound to the event's handler type. AddEventHandler adds to the event, so handlers
        /// already attached stay attached.
        /// </summary>
        public static void SetMethodProp([In] object AInstance, [In] MemberInfo APropInfo, [In] TMethod Value)
        {
            if (ProxyTypInfoSupport == null || !ProxyTypInfoSupport.SetMethodProp(AInstance, APropInfo, Value))
            {
                EventInfo LSetEvtInfo;
                Delegate LDelegate;

                if (!(APropInfo is EventInfo))
                    throw EPropertyError.CreateFmt(EMethodPropertyError.EMethodPropertyErrorMeta.Instance, DelphiSystem.LoadTypeResString(typeof(RTLConsts), "Borland.Vcl.RTLConsts:SInvalidPropertyType"), new object[] { APropInfo.Name });
                // An empty TMethod gives a null delegate, which is still passed to AddEventHandler
                // below.
                if (Value.IsEmpty())
                    LDelegate = null;
                else
                {
                    // Delegate.CreateDelegate looks the method up by name on the target object's
                    // type and checks its signature against EventHandlerType.
                    LDelegate = System.Delegate.CreateDelegate(
                        (APropInfo as System.Reflection.EventInfo).EventHandlerType,
                        Value.Data, Value.Code.Name);
                    if (LDelegate == null)
                        throw EPropertyError.CreateFmt(EMethodPropertyDelegateError.EMethodPropertyDelegateErrorMeta.Instance, DelphiSystem.LoadTypeResString(typeof(RTLConsts), "Borland.Vcl.RTLConsts:SInvalidMethodPropertyDelegate"), new object[] { APropInfo.Name });
                }

                // The event is looked up again on the instance's runtime class, and a missing
                // event raises the accessor error instead of being skipped.
                LSetEvtInfo = TObjectHelper.ClassInfo(DelphiSystem.GetMetaClassOf(AInstance)).GetEvent(APropInfo.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);
                if (LSetEvtInfo != null)
                    LSetEvtInfo.AddEventHandler(AInstance, LDelegate);
                else
                    throw EPropertyError.CreateFmt(EMethodPropertyAccessError.EMethodPropertyAccessErrorMeta.Instance, DelphiSystem.LoadTypeResString(typeof(RTLConsts), "Borland.Vcl.RTLConsts:SInvalidMethodPropertyAccessor"), new object[] { APropInfo.Name });
            }
        }

        /// <summary>
        /// Returns the raw property value; the attribute only marks it as an interface reference.
        /// </summary>
        [return: IInterface]
        public static object GetInterfaceProp([In] object AInstance, [In] MemberInfo APropInfo)
        {
            return GetObjectProp(AInstance, APropInfo);
        }

        /// <summary>
        /// Unlike the other setters here, this one validates the class, so a value that is not an
        /// instance of the property's type makes SetObjectProp return false and write nothing.
        /// </summary>
        public static void SetInterfaceProp([In] object AInstance, [In] MemberInfo APropInfo, [In, IInterface] System.Object Value)
        {
            SetObjectProp(AInstance, APropInfo, Value, true);
        }

        /// <summary>
        /// Sets up the shared state: the Boolean names, empty type caches and the TypeNames table.
        /// It is public, so calling it again resets the caches and rebuilds TypeNames.
        /// </summary>
        public static void InitializeUnit()
        {
            BooleanIdents[0] = bool.FalseString;
            BooleanIdents[1] = bool.TrueString;
            // Builds TypeKindCache and TypeDataCache before any KindOf call can index them.
            ClearTypeInfoCache();
            // Only these six types get a fixed name; every other type falls back to its metaclass
            // class name in TypeToName.
            TypeNames = new Hashtable();
            TypeNames[typeof(string)] = "string";
            TypeNames[typeof(System.SByte)] = "ShortInt";
            TypeNames[typeof(System.Int16)] = "SmallInt";
            TypeNames[typeof(System.Int32)] = "Integer";
            TypeNames[typeof(System.UInt16)] = "Word";
            TypeNames[typeof(System.UInt32)] = "LongWord";
        }

        /// <summary>
        /// Declares one private field for each type name used by this class, each field named after
        /// the type it holds.
        /// </summary>
        private class TypeAliases
        {
            TTypeKind TTypeKind;
            TTypeKinds TTypeKinds;
            TOrdType TOrdType;
            TFloatType TFloatType;
            TMethodKind TMethodKind;
            TParamFlag TParamFlag;
            TParamFlags TParamFlags;
            Type TTypeInfo;
            MemberInfo TPropInfo;
            MemberInfo[] TPropList;
            TTypeInfoHelper TTypeInfoHelper;
            TPropInfoHelper TPropInfoHelper;
            TCachedDataBit TCachedDataBit;
            TCachedDataBits TCachedDataBits;
            TTypeData TTypeData;
            System.Type PTypeInfo;
            TTypeData PTypeData;
            System.Reflection.MemberInfo PPropInfo;
            System.Reflection.MemberInfo[] PPropList;
            EPropertyError EPropertyError;
            EPropertyConvertError EPropertyConvertError;
            EEnumerationError EEnumerationError;
            EPropertyTypeInfoError EPropertyTypeInfoError;
            EPropertyTypeInfoIndexError EPropertyTypeInfoIndexError;
            EMethodPropertyError EMethodPropertyError;
            EMethodPropertyAccessError EMethodPropertyAccessError;
            EMethodPropertyDelegateError EMethodPropertyDelegateError;
            IProxyTypInfoSupport IProxyTypInfoSupport;
        }
    }
}
