/*
 * Adds Delphi RTTI queries to reflection types. TPropInfoHelper starts from a MemberInfo: it takes
 * the property or event handler type, maps it through FindUniqueType, and gets kind and type data
 * for that type from TTypeInfoHelper. TTypeInfoHelper maps a Type to its kind, its Delphi type
 * name and a TTypeData cached per Type. The static methods take the extended object as Self, and
 * the parameterless instance methods apply them to FInstance. EPropertyError and
 * EPropertyConvertError are exceptions with Delphi-style factories and metaclasses; the convert
 * error's metaclass records the property error's metaclass as its class parent.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;

namespace Borland.Vcl
{
    [TClassHelper(typeof(MemberInfo))]
    [ComVisible(false)]
    [CLSCompliant(false)]
    [TUnitName("Borland.Vcl.TypInfo")]
    public class TPropInfoHelper : TClassHelperBase
    {
        [TMethodAttribute(32u)]
        public static Type TypeInfo(MemberInfo Self)
        {
            Type result;
            if (Self is PropertyInfo)
                result = (Self as PropertyInfo).PropertyType;
            else if (Self is EventInfo)
                result = (Self as EventInfo).EventHandlerType;
            else
            {
                Borland.Vcl.Units.TypInfo.PropertyNotRightType(Self.Name);
                result = null;
            }
            // Every path ends here, so the result is what FindUniqueType makes of the reflected
            // type for this member, not necessarily PropertyType itself.
            result = Borland.Vcl.Units.TypInfo.FindUniqueType(result, Self);
            return result;
        }

        /// <summary>
        /// TypeKind, TypeData and PropType each call TypeInfo again, repeating the reflection
        /// lookup and FindUniqueType every time.
        /// </summary>
        [TMethodAttribute(32u)]
        public static TTypeKind TypeKind(MemberInfo Self) => TTypeInfoHelper.TypeKind(TypeInfo(Self));

        [TMethodAttribute(32u)]
        public static TTypeData TypeData(MemberInfo Self) => TTypeInfoHelper.TypeData(TypeInfo(Self));

        [TMethodAttribute(32u)]
        public static Type PropType(MemberInfo Self) => TypeInfo(Self);

        public TPropInfoHelper()
        {
        }

        /// <summary>
        /// FInstance is cast with as, so if it holds something other than a MemberInfo, Self is
        /// null and TypeInfo fails on Self.Name.
        /// </summary>
        [TMethodAttribute(129u)]
        public Type GetPropType() => PropType(FInstance as MemberInfo);

        [TMethodAttribute(129u)]
        public TTypeData GetTypeData() => TypeData(FInstance as MemberInfo);

        [TMethodAttribute(129u)]
        public TTypeKind GetTypeKind() => TypeKind(FInstance as MemberInfo);

        [TMethodAttribute(129u)]
        public Type GetTypeInfo() => TypeInfo(FInstance as MemberInfo);
    }

    [TUnitName("Borland.Vcl.TypInfo")]
    public class EPropertyConvertError : EPropertyError
    {
        static EPropertyConvertError() => RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.TypInfo).TypeHandle);

        public EPropertyConvertError()
        {
        }

        public EPropertyConvertError(string message) : base(message)
        {
        }

        public EPropertyConvertError(string message, Exception innerException) : base(message, innerException)
        {
        }

        [CLSCompliant(false)]
        [ComVisible(false)]
        public class EPropertyConvertErrorMeta : EPropertyError.EPropertyErrorMeta
        {
            public new static EPropertyConvertError.EPropertyConvertErrorMeta Instance;

            public EPropertyConvertErrorMeta()
            {
                FInstanceTypeHandle = typeof(EPropertyConvertError).TypeHandle;
                // Reading EPropertyErrorMeta.Instance here runs that class's static constructor
                // first if it has not run, so the parent is never read before it is created.
                FClassParent = EPropertyError.EPropertyErrorMeta.Instance;
            }

            static EPropertyConvertErrorMeta()
            {
                // After Instance is set, EPropertyConvertError's class constructor runs, and that
                // in turn initializes the TypInfo unit.
                Instance = new EPropertyConvertError.EPropertyConvertErrorMeta();
                RuntimeHelpers.RunClassConstructor(typeof(EPropertyConvertError).TypeHandle);
            }

            public new virtual object Create() => new EPropertyConvertError();

            public new virtual object Create(string message) => new EPropertyConvertError(message);

            public new virtual object Create(string message, Exception innerException) => new EPropertyConvertError(message, innerException);
        }
    }

    [TUnitName("Borland.Vcl.TypInfo")]
    public class EPropertyError : Exception
    {
        /// <summary>
        /// The Create* factories forward the metaclass, message and arguments to ExceptionHelper
        /// and return the exception for the caller to throw, as Classes.ClassNotFound does.
        /// </summary>
        [TMethodAttribute(4u)]
        public static Exception CreateFmt(EPropertyError.EPropertyErrorMeta Self, string Msg, params object[] Args) => ExceptionHelper.CreateFmt(Self, Msg, Args);

        [TMethodAttribute(4u)]
        public static Exception CreateHelp(EPropertyError.EPropertyErrorMeta Self, string Msg, int AHelpContext) => ExceptionHelper.CreateHelp(Self, Msg, AHelpContext);

        [TMethodAttribute(4u)]
        public static Exception CreateFmtHelp(EPropertyError.EPropertyErrorMeta Self, string Msg, object[] Args, int AHelpContext) => ExceptionHelper.CreateFmtHelp(Self, Msg, Args, AHelpContext);

        [TMethodAttribute(4u)]
        public static Exception CreateRes(EPropertyError.EPropertyErrorMeta Self, string Msg) => ExceptionHelper.CreateRes(Self, Msg);

        [TMethodAttribute(4u)]
        public static Exception CreateResFmt(EPropertyError.EPropertyErrorMeta Self, string Msg, params object[] Args) => ExceptionHelper.CreateResFmt(Self, Msg, Args);

        /// <summary>
        /// Free and the class-level members forward to TObjectHelper in the same way as the other
        /// Delphi-style classes.
        /// </summary>
        public void Free() => TObjectHelper.Free(this);

        [return: TAliasType(typeof(TClass))]
        public ClassReference ClassType() => TObjectHelper.ClassType(this);

        [TMethodAttribute(4u)]
        public static string ClassName(EPropertyError.EPropertyErrorMeta Self) => TObjectHelper.ClassName(Self);

        [TMethodAttribute(4u)]
        public static bool ClassNameIs(EPropertyError.EPropertyErrorMeta Self, string Name) => TObjectHelper.ClassNameIs(Self, Name);

        [TMethodAttribute(4u)]
        [return: TAliasType(typeof(TClass))]
        public static ClassReference ClassParent(EPropertyError.EPropertyErrorMeta Self) => TObjectHelper.ClassParent(Self);

        [TMethodAttribute(4u)]
        public static Type ClassInfo(EPropertyError.EPropertyErrorMeta Self) => TObjectHelper.ClassInfo(Self);

        [TMethodAttribute(4u)]
        public static bool InheritsFrom(EPropertyError.EPropertyErrorMeta Self, ClassReference AClass) => TObjectHelper.InheritsFrom(Self, AClass);

        [TMethodAttribute(4u)]
        public static MemberInfo MethodAddress(EPropertyError.EPropertyErrorMeta Self, string AName) => TObjectHelper.MethodAddress(Self, AName);

        [TMethodAttribute(4u)]
        public static string MethodName(EPropertyError.EPropertyErrorMeta Self, MemberInfo ACode) => TObjectHelper.MethodName(Self, ACode);

        public object FieldAddress(string AName) => TObjectHelper.FieldAddress(this, AName);

        public void Dispatch(ref object Message) => TObjectHelper.Dispatch(this, ref Message);

        static EPropertyError() => RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.TypInfo).TypeHandle);

        public EPropertyError()
        {
        }

        public EPropertyError(string message) : base(message)
        {
        }

        public EPropertyError(string message, Exception innerException) : base(message, innerException)
        {
        }

        [CLSCompliant(false)]
        [ComVisible(false)]
        public class EPropertyErrorMeta : ClassReference
        {
            public static EPropertyError.EPropertyErrorMeta Instance;

            public EPropertyErrorMeta() => FInstanceTypeHandle = typeof(EPropertyError).TypeHandle;

            static EPropertyErrorMeta()
            {
                Instance = new EPropertyError.EPropertyErrorMeta();
                RuntimeHelpers.RunClassConstructor(typeof(EPropertyError).TypeHandle);
            }

            public virtual object Create() => new EPropertyError();

            public virtual object Create(string message) => new EPropertyError(message);

            public virtual object Create(string message, Exception innerException) => new EPropertyError(message, innerException);
        }
    }

    [TClassHelper(typeof(Type))]
    [ComVisible(false)]
    [TUnitName("Borland.Vcl.TypInfo")]
    [CLSCompliant(false)]
    public class TTypeInfoHelper : TClassHelperBase
    {
        [TMethodAttribute(32u)]
        public static string DelphiTypeName(Type Self) => Borland.Vcl.Units.TypInfo.TypeToName(Self);

        [TMethodAttribute(32u)]
        public static TTypeKind TypeKind(Type Self) => Borland.Vcl.Units.TypInfo.KindOf(Self);

        [TMethodAttribute(32u)]
        public static TTypeData TypeData(Type Self)
        {
            // Keyed by the Type itself. When the cache gives back no TTypeData, including an entry
            // of another type, a new one is built and stored, so later calls for that Type return
            // the same object.
            TTypeData data = Borland.Vcl.Units.TypInfo.TypeDataCache[Self] as TTypeData;
            if (data == null)
            {
                data = new TTypeData(Self);
                Borland.Vcl.Units.TypInfo.TypeDataCache[Self] = data;
            }
            return data;
        }

        /// <summary>
        /// Gives the same result as TypeKind; both names call KindOf.
        /// </summary>
        [TMethodAttribute(32u)]
        public static TTypeKind Kind(Type Self) => TypeKind(Self);

        public TTypeInfoHelper()
        {
        }

        /// <summary>
        /// The instance methods cast FInstance to Type and call the static versions.
        /// </summary>
        [TMethodAttribute(129u)]
        public TTypeKind GetKind() => Kind(FInstance as Type);

        [TMethodAttribute(129u)]
        public TTypeData GetTypeData() => TypeData(FInstance as Type);

        [TMethodAttribute(129u)]
        public TTypeKind GetTypeKind() => TypeKind(FInstance as Type);

        [TMethodAttribute(129u)]
        public string GetDelphiTypeName() => DelphiTypeName(FInstance as Type);
    }
}
