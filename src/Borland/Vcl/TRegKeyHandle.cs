/*
 * Defines the types of the Borland.Vcl.Registry unit: a class holding a native key handle and a
 * lazy-write flag, a registry exception type, and two data records for key and value information.
 * Both classes expose object-model members such as Free, ClassType, ClassName and InheritsFrom
 * that only forward to TObjectHelper. The class-level ones among them take a nested metaclass
 * singleton as Self in place of a static receiver. Each of the four top-level types has a static
 * constructor that forces the Registry unit's class constructor to run first, so unit-level setup
 * is done before any of them is used.
 */
namespace Borland.Vcl
{
    using System;
    using System.Runtime.InteropServices;

    [Borland.Delphi.TUnitName("Borland.Vcl.Registry")]
    public class TRegKeyHandle
    {
        /// <summary>
        /// Backing store for Handle; being internal, code in the same assembly can read or set it
        /// without going through the property.
        /// </summary>
        internal nint FHandle;
        /// <summary>
        /// Backing store for LazyWrite, kept exactly as assigned with no validation.
        /// </summary>
        internal bool FLazyWrite;

        /// <summary>
        /// Passes the raw native handle value through unchanged in both directions;
        /// Browsable(false) hides it from designer property lists.
        /// </summary>
        [THandle]
        [System.ComponentModel.Browsable(false)]
        public nint Handle
        {
            [return: THandle] get { return this.FHandle; }
            [param: THandle] set { this.FHandle = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public bool LazyWrite
        {
            get { return this.FLazyWrite; }
            set { this.FLazyWrite = value; }
        }

        /// <summary>
        /// Instance-level object-model members: each hands this instance to TObjectHelper, so their
        /// behavior is wholly defined there.
        /// </summary>
        public void Free() => Borland.Delphi.TObjectHelper.Free(this);
        [return: Borland.Delphi.TAliasType(typeof(Borland.Delphi.ClassReference))]
        public Borland.Delphi.ClassReference ClassType() => Borland.Delphi.TObjectHelper.ClassType(this);
        /// <summary>
        /// Class-level members take the metaclass as Self, standing in for a Delphi class
        /// reference, and forward it to TObjectHelper together with their other arguments
        /// unchanged.
        /// </summary>
        [return: Borland.Delphi.TAliasType(typeof(Borland.Delphi.ClassReference))]
        [Borland.Delphi.TMethodAttribute(MethodKind.StaticMethod)]
        public static Borland.Delphi.ClassReference ClassParent(RegKeyHandleMetaclass Self) => Borland.Delphi.TObjectHelper.ClassParent(Self);
        [Borland.Delphi.TMethodAttribute(MethodKind.StaticMethod)] public static System.Type ClassInfo(RegKeyHandleMetaclass Self) => Borland.Delphi.TObjectHelper.ClassInfo(Self);

        [Borland.Delphi.TMethodAttribute(MethodKind.StaticMethod)]
        public static bool ClassNameIs(RegKeyHandleMetaclass Self, [In] string Name) => Borland.Delphi.TObjectHelper.ClassNameIs(Self, Name);

        [Borland.Delphi.TMethodAttribute(MethodKind.StaticMethod)]
        public static bool InheritsFrom(RegKeyHandleMetaclass Self, Borland.Delphi.ClassReference AClass) => Borland.Delphi.TObjectHelper.InheritsFrom(Self, AClass);

        [Borland.Delphi.TMethodAttribute(MethodKind.StaticMethod)]
        public static System.Reflection.MemberInfo MethodAddress(RegKeyHandleMetaclass Self, [In] string AName) => Borland.Delphi.TObjectHelper.MethodAddress(Self, AName);

        [Borland.Delphi.TMethodAttribute(MethodKind.StaticMethod)]
        public static string ClassName(RegKeyHandleMetaclass Self) => Borland.Delphi.TObjectHelper.ClassName(Self);

        [Borland.Delphi.TMethodAttribute(MethodKind.StaticMethod)]
        public static string MethodName(RegKeyHandleMetaclass Self, System.Reflection.MemberInfo ACode) => Borland.Delphi.TObjectHelper.MethodName(Self, ACode);

        public object FieldAddress([In] string AName) => Borland.Delphi.TObjectHelper.FieldAddress(this, AName);

        public void Dispatch(ref object Message) => Borland.Delphi.TObjectHelper.Dispatch(this, ref Message);

        /// <summary>
        /// Triggers the Registry unit's class constructor before this type's static state is used;
        /// the runtime runs a given class constructor at most once, so the same trigger from
        /// sibling types does no repeated work.
        /// </summary>
        static TRegKeyHandle() => System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Registry).TypeHandle);

        public TRegKeyHandle()
        {
        }

        /// <summary>
        /// Metaclass for TRegKeyHandle: its single shared Instance stands for the class itself and
        /// builds new handle objects through CreateInstance.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(false)]
        [CLSCompliant(false)]
        public class RegKeyHandleMetaclass : Borland.Delphi.ClassReference
        {
            public static RegKeyHandleMetaclass Instance;
            /// <summary>
            /// Instance is assigned before TRegKeyHandle's class constructor is triggered, so code
            /// reached through that chain that reads Instance finds the object rather than null.
            /// </summary>
            static RegKeyHandleMetaclass()
            {
                Instance = new RegKeyHandleMetaclass();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.TRegKeyHandle).TypeHandle);
            }
            /// <summary>
            /// Stores TRegKeyHandle's type handle in the inherited FInstanceTypeHandle field,
            /// linking this metaclass to the class it describes.
            /// </summary>
            public RegKeyHandleMetaclass() => this.FInstanceTypeHandle = typeof(Borland.Vcl.TRegKeyHandle).TypeHandle;
            /// <summary>
            /// Returns a new object whose Handle is 0 and LazyWrite is false, the field defaults,
            /// since the parameterless constructor sets nothing.
            /// </summary>
            public virtual object CreateInstance() => new TRegKeyHandle();
        }
    }

    [Borland.Delphi.TUnitName("Borland.Vcl.Registry")]
    public class ERegistryException : Exception
    {
        /// <summary>
        /// Factory methods take the metaclass as Self and forward message, format arguments and
        /// help context unchanged to ExceptionHelper, which builds and returns the exception.
        /// </summary>
        [Borland.Delphi.TMethodAttribute(MethodKind.StaticMethod)] public static Exception CreateFmt(ERegistryExceptionMetaclass Self, [In] string Msg, [In] params object[] Args) => ExceptionHelper.CreateFmt(Self, Msg, Args);
        [Borland.Delphi.TMethodAttribute(MethodKind.StaticMethod)] public static Exception CreateHelp(ERegistryExceptionMetaclass Self, [In] string Msg, int AHelpContext) => ExceptionHelper.CreateHelp(Self, Msg, AHelpContext);
        [Borland.Delphi.TMethodAttribute(MethodKind.StaticMethod)] public static Exception CreateFmtHelp(ERegistryExceptionMetaclass Self, [In] string Msg, [In] object[] Args, int AHelpContext) => ExceptionHelper.CreateFmtHelp(Self, Msg, Args, AHelpContext);
        [Borland.Delphi.TMethodAttribute(MethodKind.StaticMethod)] public static Exception CreateRes(ERegistryExceptionMetaclass Self, [In] string Msg) => ExceptionHelper.CreateRes(Self, Msg);
        [Borland.Delphi.TMethodAttribute(MethodKind.StaticMethod)] public static Exception CreateResFmt(ERegistryExceptionMetaclass Self, [In] string Msg, [In] params object[] Args) => ExceptionHelper.CreateResFmt(Self, Msg, Args);
        public void Free() => Borland.Delphi.TObjectHelper.Free(this);
        [return: Borland.Delphi.TAliasType(typeof(Borland.Delphi.ClassReference))]
        public Borland.Delphi.ClassReference ClassType() => Borland.Delphi.TObjectHelper.ClassType(this);
        [return: Borland.Delphi.TAliasType(typeof(Borland.Delphi.ClassReference))]
        [Borland.Delphi.TMethodAttribute(MethodKind.StaticMethod)]
        public static Borland.Delphi.ClassReference ClassParent(ERegistryExceptionMetaclass Self) => Borland.Delphi.TObjectHelper.ClassParent(Self);
        [Borland.Delphi.TMethodAttribute(MethodKind.StaticMethod)] public static System.Type ClassInfo(ERegistryExceptionMetaclass Self) => Borland.Delphi.TObjectHelper.ClassInfo(Self);

        [Borland.Delphi.TMethodAttribute(MethodKind.StaticMethod)]
        public static bool ClassNameIs(ERegistryExceptionMetaclass Self, [In] string Name) => Borland.Delphi.TObjectHelper.ClassNameIs(Self, Name);

        [Borland.Delphi.TMethodAttribute(MethodKind.StaticMethod)]
        public static bool InheritsFrom(ERegistryExceptionMetaclass Self, Borland.Delphi.ClassReference AClass) => Borland.Delphi.TObjectHelper.InheritsFrom(Self, AClass);

        [Borland.Delphi.TMethodAttribute(MethodKind.StaticMethod)]
        public static System.Reflection.MemberInfo MethodAddress(ERegistryExceptionMetaclass Self, [In] string AName) => Borland.Delphi.TObjectHelper.MethodAddress(Self, AName);

        [Borland.Delphi.TMethodAttribute(MethodKind.StaticMethod)]
        public static string ClassName(ERegistryExceptionMetaclass Self) => Borland.Delphi.TObjectHelper.ClassName(Self);

        [Borland.Delphi.TMethodAttribute(MethodKind.StaticMethod)]
        public static string MethodName(ERegistryExceptionMetaclass Self, System.Reflection.MemberInfo ACode) => Borland.Delphi.TObjectHelper.MethodName(Self, ACode);

        public object FieldAddress([In] string AName) => Borland.Delphi.TObjectHelper.FieldAddress(this, AName);

        public void Dispatch(ref object Message) => Borland.Delphi.TObjectHelper.Dispatch(this, ref Message);

        /// <summary>
        /// Same ordering guarantee as TRegKeyHandle: the Registry unit is set up before this
        /// exception type's static state is used.
        /// </summary>
        static ERegistryException() => System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Registry).TypeHandle);

        /// <summary>
        /// These three constructors mirror the standard Exception ones and are the targets of the
        /// metaclass CreateInstance overloads.
        /// </summary>
        public ERegistryException()
        {
        }
        public ERegistryException(string message)
            : base(message)
        {
        }
        public ERegistryException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Metaclass for ERegistryException; it follows the same singleton and type-handle pattern
        /// as RegKeyHandleMetaclass.
        /// </summary>
        [CLSCompliant(false), System.Runtime.InteropServices.ComVisible(false)]
        public class ERegistryExceptionMetaclass : Borland.Delphi.ClassReference
        {
            public static ERegistryExceptionMetaclass Instance;
            static ERegistryExceptionMetaclass()
            {
                // Instance is set before ERegistryException's class constructor runs, so code in
                // that chain reading Instance gets the object.
                Instance = new ERegistryExceptionMetaclass();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.ERegistryException).TypeHandle);
            }
            public ERegistryExceptionMetaclass() => this.FInstanceTypeHandle = typeof(Borland.Vcl.ERegistryException).TypeHandle;
            /// <summary>
            /// One CreateInstance overload per constructor, so code holding only the metaclass can
            /// build the exception with no message, a message, or a message and inner exception.
            /// </summary>
            public virtual object CreateInstance() => new ERegistryException();
            public virtual object CreateInstance(string message) => new ERegistryException(message);
            public virtual object CreateInstance(string message, Exception innerException) => new ERegistryException(message, innerException);
        }
    }

    /// <summary>
    /// Auto layout leaves field order to the runtime, so this record cannot be passed to native
    /// code with a fixed field layout.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
    public struct TRegKeyInfo
    {
        public uint NumSubKeys;
        public uint MaxSubKeyLen;
        public uint NumValues;
        public uint MaxValueLen;
        public uint MaxDataLen;
        public Borland.Vcl._FILETIME FileTime;

        /// <summary>
        /// Ensures the Registry unit is initialized before this record's type is first used.
        /// </summary>
        static TRegKeyInfo() => System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Registry).TypeHandle);
    }

    /// <summary>
    /// Auto layout again: only managed code can use this record, not native calls expecting a fixed
    /// field order.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
    public struct TRegDataInfo
    {
        public TRegDataType RegData;
        public uint DataSize;

        /// <summary>
        /// Same unit-initialization trigger as TRegKeyInfo.
        /// </summary>
        static TRegDataInfo() => System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Registry).TypeHandle);
    }
}
