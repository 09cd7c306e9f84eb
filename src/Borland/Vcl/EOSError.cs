/*
 * EOSError is an exception carrying an OS error code. Its class-level operations are static
 * methods that take the metaclass as an explicit Self and forward to ExceptionHelper or
 * TObjectHelper. ExceptionHelper builds any exception class from its metaclass by finding a
 * one-string constructor through reflection, falling back to a plain System.Exception. The Fmt
 * variants format the message first. The help context is stored as decimal text in
 * Exception.HelpLink and read back with a default of 0. HResult is read through reflection of a
 * non-public property.
 */
namespace Borland.Vcl
{
    using System;
    using System.Reflection;
    using System.Resources;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using Borland.Delphi;

    [TUnitName("Borland.Vcl.SysUtils")]
    public class EOSError : System.Exception
    {

        #region Wrapper Classes

        /// <summary>
        /// Metaclass for EOSError. It sets only the instance type handle and no parent link.
        /// </summary>
        [CLSCompliant(false)]
        [ComVisible(false)]
        public class MetaEOSError : ClassReference
        {

            public static MetaEOSError Instance = new MetaEOSError();
            public MetaEOSError()
            {
                this.FInstanceTypeHandle = typeof(EOSError).TypeHandle;
            }

            static MetaEOSError()
            {
                RuntimeHelpers.RunClassConstructor(typeof(EOSError).TypeHandle);
            }

            public virtual object CreateInstance()
            {
                return new EOSError();
            }

            public virtual object CreateInstance(string message)
            {
                return new EOSError(message);
            }

            public virtual object CreateInstance(string message, Exception innerException)
            {
                return new EOSError(message, innerException);
            }
        }
        #endregion
        /// <summary>
        /// OS error code for this exception. The constructors shown leave it at 0.
        /// </summary>
        public uint ErrorCode;
        /// <summary>
        /// Self selects which class is created, so a subclass metaclass passed here yields that
        /// subclass. The work is done in ExceptionHelper.
        /// </summary>
        [TMethod(4)]
        public static System.Exception CreateFmt(MetaEOSError Self, [In] string Msg, [In] params object[] Args)
        {
            return ExceptionHelper.CreateFmt(Self, Msg, Args);
        }

        [TMethod(4)]
        public static System.Exception CreateHelp(MetaEOSError Self, [In] string Msg, int AHelpContext)
        {
            return ExceptionHelper.CreateHelp(Self, Msg, AHelpContext);
        }

        [TMethod(4)]
        public static System.Exception CreateFmtHelp(MetaEOSError Self, [In] string Msg, [In] object[] Args, int AHelpContext)
        {
            return ExceptionHelper.CreateFmtHelp(Self, Msg, Args, AHelpContext);
        }

        /// <summary>
        /// Msg is used directly as the message text, because ExceptionHelper.CreateRes passes it
        /// unchanged to CreateMsg.
        /// </summary>
        [TMethod(4)]
        public static System.Exception CreateRes(MetaEOSError Self, [In] string Msg)
        {
            return ExceptionHelper.CreateRes(Self, Msg);
        }

        [TMethod(4)]
        public static System.Exception CreateResFmt(MetaEOSError Self, [In] string Msg, [In] params object[] Args)
        {
            return ExceptionHelper.CreateResFmt(Self, Msg, Args);
        }

        /// <summary>
        /// Instance operations forward to TObjectHelper with this as the object. Class operations
        /// below forward with the metaclass Self.
        /// </summary>
        public void Free()
        {
            TObjectHelper.Free(this);
        }

        [return: TAliasType(typeof(ClassReference))]
        public ClassReference ClassType()
        {
            return TObjectHelper.ClassType(this);
        }

        [TMethod(4)]
        public static string ClassName(MetaEOSError Self)
        {
            return TObjectHelper.ClassName(Self);
        }

        [TMethod(4)]
        public static bool ClassNameIs(MetaEOSError Self, [In] string Name)
        {
            return TObjectHelper.ClassNameIs(Self, Name);
        }

        [TMethod(4)]
        [return: TAliasType(typeof(ClassReference))]
        public static ClassReference ClassParent(MetaEOSError Self)
        {
            return TObjectHelper.ClassParent(Self);
        }

        [TMethod(4)]
        public static Type ClassInfo(MetaEOSError Self)
        {
            return TObjectHelper.ClassInfo(Self);
        }

        [TMethod(4)]
        public static bool InheritsFrom(MetaEOSError Self, ClassReference AClass)
        {
            return TObjectHelper.InheritsFrom(Self, AClass);
        }

        [TMethod(4)]
        public static MemberInfo MethodAddress(MetaEOSError Self, [In] string AName)
        {
            return TObjectHelper.MethodAddress(Self, AName);
        }

        [TMethod(4)]
        public static string MethodName(MetaEOSError Self, MemberInfo ACode)
        {
            return TObjectHelper.MethodName(Self, ACode);
        }

        public object FieldAddress([In] string AName)
        {
            return TObjectHelper.FieldAddress(this, AName);
        }

        public void Dispatch(ref Object Message)
        {
            TObjectHelper.Dispatch(this, ref Message);
        }

        /// <summary>
        /// Runs the SysUtils unit's initializer before EOSError is first used.
        /// </summary>
        static EOSError()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.SysUtils).TypeHandle);
        }

        public EOSError()
        {
        }

        public EOSError(string message)
            : base(message)
        {
        }

        public EOSError(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// Helper that supplies metaclass-based construction and help-context storage for
    /// System.Exception.
    /// </summary>
    [TUnitName("Borland.Vcl.SysUtils")]
    [TClassHelper(typeof(System.Exception))]
    [CLSCompliant(false)]
    [ComVisible(false)]
    public class ExceptionHelper : TObjectHelper
    {
        /// <summary>
        /// Looks up a constructor taking exactly one string on the class described by Self and
        /// invokes it with Msg. For example, MetaEOSError.Instance finds EOSError(string) and
        /// returns an EOSError. If no such constructor exists, a plain System.Exception is returned
        /// and the requested class is lost. The `as` cast returns null when the created object is
        /// not an Exception.
        /// </summary>
        [TMethod(36)]
        public static System.Exception CreateMsg(ClassReference Self, [In] string Msg)
        {
            ConstructorInfo ctr;
            Type[] types = new Type[1];
            types[0] = typeof(string);
            ctr = TObjectHelper.ClassInfo(Self).GetConstructor(types);
            if ((ctr != null))
            {
                object[] parms = new object[1];
                parms[0] = Msg;
                return ctr.Invoke(parms) as System.Exception;
            }
            else
            {
                return new System.Exception(Msg);
            }
        }

        /// <summary>
        /// Parses HelpLink as an integer with a default of 0. For example, "42" gives 42 and
        /// "help.htm" gives 0.
        /// </summary>
        [TMethod(32)]
        public static int GetHelpContext(System.Exception Self)
        {
            return Borland.Vcl.Units.SysUtils.StrToIntDef(Self.HelpLink, 0);
        }

        /// <summary>
        /// Overwrites HelpLink with the decimal text of the value, so 42 becomes "42" and any
        /// earlier link text is replaced.
        /// </summary>
        [TMethod(32)]
        public static void SetHelpContext(System.Exception Self, int AHelpContext)
        {
            Self.HelpLink = Convert.ToString(AHelpContext);
        }

        /// <summary>
        /// Accessor pair following property-accessor naming. Both forward to the Get/Set methods
        /// above.
        /// </summary>
        [SpecialName()]
        public static int get_HelpContext(System.Exception Self)
        {
            return ExceptionHelper.GetHelpContext(Self);
        }

        [SpecialName()]
        public static void set_HelpContext(System.Exception Self, int AHelpContext)
        {
            ExceptionHelper.SetHelpContext(Self, AHelpContext);
        }

        /// <summary>
        /// Formats Msg with Args through SysUtils.Format before building, so a format error
        /// surfaces before any exception object exists.
        /// </summary>
        [TMethod(36)]
        public static System.Exception CreateFmt(ClassReference Self, [In] string Msg, [In] params object[] Args)
        {
            return ExceptionHelper.CreateMsg(Self, Borland.Vcl.Units.SysUtils.Format(Msg, Args));
        }

        /// <summary>
        /// The help context is written after construction, so it replaces any HelpLink the
        /// constructor set.
        /// </summary>
        [TMethod(36)]
        public static System.Exception CreateHelp(ClassReference Self, [In] string Msg, int AHelpContext)
        {
            System.Exception Result = ExceptionHelper.CreateMsg(Self, Msg);
            ExceptionHelper.set_HelpContext(Result, AHelpContext);
            return Result;
        }

        [TMethod(36)]
        public static System.Exception CreateFmtHelp(ClassReference Self, [In] string Msg, [In] object[] Args, int AHelpContext)
        {
            System.Exception Result = ExceptionHelper.CreateMsg(Self, Borland.Vcl.Units.SysUtils.Format(Msg, Args));
            ExceptionHelper.set_HelpContext(Result, AHelpContext);
            return Result;
        }

        /// <summary>
        /// Identical to CreateMsg. Msg is not looked up as a resource here.
        /// </summary>
        [TMethod(36)]
        public static System.Exception CreateRes(ClassReference Self, [In] string Msg)
        {
            return ExceptionHelper.CreateMsg(Self, Msg);
        }

        [TMethod(36)]
        public static System.Exception CreateResFmt(ClassReference Self, [In] string Msg, [In] params object[] Args)
        {
            return ExceptionHelper.CreateMsg(Self, Borland.Vcl.Units.SysUtils.Format(Msg, Args));
        }

        /// <summary>
        /// Reads a non-public instance property named HResult from the exception's runtime type.
        /// Returns -1 when the lookup finds no such property.
        /// </summary>
        [TMethod(32)]
        public static int HResult(System.Exception Self)
        {
            PropertyInfo info = TObjectHelper.ClassInfo(Borland.Delphi.Units.System.GetMetaClassOf(Self)).GetProperty("HResult", BindingFlags.NonPublic | BindingFlags.Instance);
            if ((info == null))
            {
                return -1;
            }
            else
            {
                return Convert.ToInt32(info.GetValue(Self, null));
            }
        }

        public ExceptionHelper()
        {
        }

        /// <summary>
        /// These instance methods act on FInstance, the wrapped object. The `as` cast passes null
        /// when FInstance is not an Exception.
        /// </summary>
        [TMethod(129)]
        public int GetInstanceHResult()
        {
            return ExceptionHelper.HResult(FInstance as System.Exception);
        }

        [TMethod(129)]
        public void SetInstanceHelpContext(int AHelpContext)
        {
            ExceptionHelper.SetHelpContext(FInstance as System.Exception, AHelpContext);
        }

        [TMethod(129)]
        public int GetInstanceHelpContext()
        {
            return ExceptionHelper.GetHelpContext(FInstance as System.Exception);
        }
    }
}
