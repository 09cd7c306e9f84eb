/*
 * Defines an exception class derived from System.Exception that carries nothing beyond its base's
 * message and inner exception. A nested metaclass lets code holding a class reference create
 * instances through three CreateInstance overloads that mirror the three constructors. The static
 * CreateFmt, CreateHelp, CreateFmtHelp, CreateRes and CreateResFmt members take that metaclass as
 * Self and leave building the exception to ExceptionHelper. The remaining members forward object
 * and class queries to TObjectHelper.
 */
#pragma warning disable 109
namespace Borland.Vcl
{
    using Borland.Vcl.Units;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Borland.Delphi.TUnitName("Borland.Vcl.SysUtils")]
    public class EAbort : System.Exception
    {
        [CLSCompliant(false), ComVisible(false)]
        public class EAbortClass : Borland.Delphi.ClassReference
        {
            /// <summary>
            /// Shared metaclass; its constructor records EAbort's type handle and, unlike
            /// TCheckConstraintsClass, sets no FClassParent.
            /// </summary>
            public static EAbort.EAbortClass Instance = new EAbort.EAbortClass();
            public EAbortClass()
            {
                this.FInstanceTypeHandle = typeof(EAbort).TypeHandle;
            }

            public virtual object CreateInstance()
            {
                return new EAbort();
            }

            public virtual object CreateInstance(string message)
            {
                return new EAbort(message);
            }

            public virtual object CreateInstance(string message, System.Exception innerException)
            {
                return new EAbort(message, innerException);
            }

            /// <summary>
            /// Forces EAbort's own static constructor, and with it the SysUtils unit initializer,
            /// to run when the metaclass is first used.
            /// </summary>
            static EAbortClass()
            {
                RuntimeHelpers.RunClassConstructor(typeof(EAbort).TypeHandle);
            }
        }

        /// <summary>
        /// Args are passed on as given, and ExceptionHelper.CreateFmt does the formatting of Msg
        /// with them. The result is returned, so the caller decides whether to throw it.
        /// </summary>
        [Borland.Delphi.TMethodAttribute(4u)]
        public static System.Exception CreateFmt(EAbort.EAbortClass Self, [In] string Msg, [In] params object[] Args)
        {
            return ExceptionHelper.CreateFmt(Self, Msg, Args);
        }
        /// <summary>
        /// AHelpContext goes to ExceptionHelper together with the message; EAbort itself has no
        /// field to store it.
        /// </summary>
        [Borland.Delphi.TMethodAttribute(4u)]
        public static System.Exception CreateHelp(EAbort.EAbortClass Self, [In] string Msg, int AHelpContext)
        {
            return ExceptionHelper.CreateHelp(Self, Msg, AHelpContext);
        }
        [Borland.Delphi.TMethodAttribute(4u)]
        public static System.Exception CreateFmtHelp(EAbort.EAbortClass Self, [In] string Msg, [In] object[] Args, int AHelpContext)
        {
            return ExceptionHelper.CreateFmtHelp(Self, Msg, Args, AHelpContext);
        }
        /// <summary>
        /// CreateRes and CreateResFmt hand Msg to the resource-based helper variants, which decide
        /// how it is resolved.
        /// </summary>
        [Borland.Delphi.TMethodAttribute(4u)]
        public static System.Exception CreateRes(EAbort.EAbortClass Self, [In] string Msg)
        {
            return ExceptionHelper.CreateRes(Self, Msg);
        }
        [Borland.Delphi.TMethodAttribute(4u)]
        public static System.Exception CreateResFmt(EAbort.EAbortClass Self, [In] string Msg, [In] params object[] Args)
        {
            return ExceptionHelper.CreateResFmt(Self, Msg, Args);
        }
        public void Free()
        {
            Borland.Delphi.TObjectHelper.Free(this);
        }
        [return: Borland.Delphi.TAliasType(typeof(Borland.Delphi.ClassReference))]
        public Borland.Delphi.ClassReference ClassType()
        {
            return Borland.Delphi.TObjectHelper.ClassType(this);
        }
        /// <summary>
        /// The static class queries take the metaclass as Self rather than an instance, so they
        /// work without creating an exception.
        /// </summary>
        [Borland.Delphi.TMethodAttribute(4u)]
        public static string ClassName(EAbort.EAbortClass Self)
        {
            return Borland.Delphi.TObjectHelper.ClassName(Self);
        }
        [Borland.Delphi.TMethodAttribute(4u)]
        public static bool ClassNameIs(EAbort.EAbortClass Self, [In] string Name)
        {
            return Borland.Delphi.TObjectHelper.ClassNameIs(Self, Name);
        }
        [Borland.Delphi.TMethodAttribute(4u)]
        [return: Borland.Delphi.TAliasType(typeof(Borland.Delphi.ClassReference))]
        public static Borland.Delphi.ClassReference ClassParent(EAbort.EAbortClass Self)
        {
            return Borland.Delphi.TObjectHelper.ClassParent(Self);
        }
        [Borland.Delphi.TMethodAttribute(4u)]
        public static System.Type ClassInfo(EAbort.EAbortClass Self)
        {
            return Borland.Delphi.TObjectHelper.ClassInfo(Self);
        }
        [Borland.Delphi.TMethodAttribute(4u)]
        public static bool InheritsFrom(EAbort.EAbortClass Self, Borland.Delphi.ClassReference AClass)
        {
            return Borland.Delphi.TObjectHelper.InheritsFrom(Self, AClass);
        }
        [Borland.Delphi.TMethodAttribute(4u)]
        public static System.Reflection.MemberInfo MethodAddress(EAbort.EAbortClass Self, [In] string AName)
        {
            return Borland.Delphi.TObjectHelper.MethodAddress(Self, AName);
        }
        [Borland.Delphi.TMethodAttribute(4u)]
        public static string MethodName(EAbort.EAbortClass Self, System.Reflection.MemberInfo ACode)
        {
            return Borland.Delphi.TObjectHelper.MethodName(Self, ACode);
        }
        public object FieldAddress([In] string AName)
        {
            return Borland.Delphi.TObjectHelper.FieldAddress(this, AName);
        }
        public void Dispatch(ref object Message)
        {
            Borland.Delphi.TObjectHelper.Dispatch(this, ref Message);
        }
        /// <summary>
        /// Runs the SysUtils unit's static initializer before EAbort is first used.
        /// </summary>
        static EAbort()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.SysUtils).TypeHandle);
        }

        /// <summary>
        /// The three constructors pass their arguments straight to System.Exception, so Message and
        /// InnerException come from the base class.
        /// </summary>
        public EAbort() : base()
        {
        }

        public EAbort(string message) : base(message)
        {
        }

        public EAbort(string message, System.Exception innerException) : base(message, innerException)
        {
        }

    }
}
