/*
 * Defines an exception type together with a nested class-reference type that describes it and
 * builds its instances. The static class-level methods take that reference as an explicit Self
 * argument and forward to ExceptionHelper or TObjectHelper. The instance methods forward this to
 * TObjectHelper in the same way. The static constructors form a chain: EStringListErrorClass sets
 * its singleton Instance, then runs EStringListError's static constructor, which runs the one for
 * Borland.Vcl.Units.Classes.
 */
namespace Borland.Vcl
{
	using System;
	using System.Runtime.InteropServices;

    using Borland.Delphi;

    [TUnitName("Borland.Vcl.Classes")]
    public class EStringListError : System.Exception
    {
        /// <summary>
        /// Each factory passes Self and its other arguments through unchanged, so the helper
        /// receives the class reference rather than an existing instance.
        /// </summary>
        [TMethod(4u)]
        public static Exception CreateFmt(EStringListError.EStringListErrorClass Self, [In] string Msg, [In] params object [] Args)
        {
            return ExceptionHelper.CreateFmt(Self, Msg, Args);
        }

        [TMethod(4u)]
        public static Exception CreateHelp(EStringListError.EStringListErrorClass Self, [In] string Msg, int AHelpContext)
        {
            return ExceptionHelper.CreateHelp(Self, Msg, AHelpContext);
        }

        [TMethod(4u)]
        public static Exception CreateFmtHelp(EStringListError.EStringListErrorClass Self, [In] string Msg, [In] object [] Args, int AHelpContext)
        {
            return ExceptionHelper.CreateFmtHelp(Self, Msg, Args, AHelpContext);
        }

        [TMethod(4u)]
        public static Exception CreateRes(EStringListError.EStringListErrorClass Self, [In] string Msg)
        {
            return ExceptionHelper.CreateRes(Self, Msg);
        }

        [TMethod(4u)]
        public static Exception CreateResFmt(EStringListError.EStringListErrorClass Self, [In] string Msg, [In] params object [] Args)
        {
            return ExceptionHelper.CreateResFmt(Self, Msg, Args);
        }

        /// <summary>
        /// Free, ClassType, FieldAddress and Dispatch act on an existing object and pass this,
        /// while the static members act on the class reference.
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

        [TMethod(4u)]
        public static string ClassName(EStringListError.EStringListErrorClass Self)
        {
            return TObjectHelper.ClassName(Self);
        }

        [TMethod(4u)]
        public static bool ClassNameIs(EStringListError.EStringListErrorClass Self, [In] string Name)
        {
            return TObjectHelper.ClassNameIs(Self, Name);
        }

        [TMethod(4u)]
        [return: TAliasType(typeof(ClassReference))]
        public static ClassReference ClassParent(EStringListError.EStringListErrorClass Self)
        {
            return TObjectHelper.ClassParent(Self);
        }

        [TMethod(4u)]
        public static Type ClassInfo(EStringListError.EStringListErrorClass Self)
        {
            return TObjectHelper.ClassInfo(Self);
        }

        [TMethod(4u)]
        public static bool InheritsFrom(EStringListError.EStringListErrorClass Self, ClassReference AClass)
        {
            return TObjectHelper.InheritsFrom(Self, AClass);
        }

        [TMethod(4u)]
        public static System.Reflection.MemberInfo MethodAddress(EStringListError.EStringListErrorClass Self, [In] string AName)
        {
            return TObjectHelper.MethodAddress(Self, AName);
        }

        [TMethod(4u)]
        public static string MethodName(EStringListError.EStringListErrorClass Self, System.Reflection.MemberInfo ACode)
        {
            return TObjectHelper.MethodName(Self, ACode);
        }

        public object FieldAddress([In] string AName)
        {
            return TObjectHelper.FieldAddress(this, AName);
        }

        /// <summary>
        /// Message is passed by reference, so any value the helper assigns to it is visible to the
        /// caller afterwards.
        /// </summary>
        public void Dispatch(ref object Message)
        {
            TObjectHelper.Dispatch(this, ref Message);
        }

        public EStringListError() : base()
        {}

        /// <summary>
        /// The runtime runs a type's static constructor at most once, so this only makes sure the
        /// Classes unit type has been initialized before this exception type is first used.
        /// </summary>
        static EStringListError()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
        }

        public EStringListError(string message) : base(message)
        {}

        public EStringListError(string message, System.Exception innerException) : base(message, innerException)
        {}

        [System.CLSCompliant(false), System.Runtime.InteropServices.ComVisible(false)]
        public class EStringListErrorClass : ClassReference
        {
            public EStringListErrorClass() : base()
            {
                // Stores the handle of the type this reference describes in a field inherited from
                // ClassReference.
                FInstanceTypeHandle = typeof(EStringListError).TypeHandle;
            }

            /// <summary>
            /// This public field is writable and is set only by the static constructor below.
            /// </summary>
            public static EStringListErrorClass Instance;

            static EStringListErrorClass()
            {
                EStringListError.EStringListErrorClass.Instance = new EStringListError.EStringListErrorClass();
                // Instance is assigned before the outer type's initialization chain starts, so it
                // already exists while that chain runs.
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.EStringListError).TypeHandle);
            }

            /// <summary>
            /// These overloads are virtual, so a derived reference can override them, and each one
            /// maps to the matching public constructor of EStringListError.
            /// </summary>
            public virtual object Create()
            {
                return new EStringListError();
            }

            public virtual object Create(string message)
            {
                return new EStringListError(message);
            }

            public virtual object Create(string message, System.Exception innerException)
            {
                return new EStringListError(message, innerException);
            }
        }
    }
}
