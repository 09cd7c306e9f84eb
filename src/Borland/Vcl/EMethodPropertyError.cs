/*
 * Defines the exceptions for failed method (event) property access: a general EMethodPropertyError
 * and two subclasses, one for a missing add or remove accessor and one for a value that is not a
 * delegate of the event's type. Each exception nests a metaclass with one shared Instance. That
 * Instance records the exception's type handle and its parent's metaclass, so a class check can
 * walk up to EPropertyError's metaclass, and its Create overloads build a new exception. First use
 * of a metaclass sets Instance, then runs the exception's class constructor, which in turn runs
 * the Borland.Vcl.Units.TypInfo class constructor.
 */
using Borland.Delphi;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Borland.Vcl
{
    /// <summary>
    /// Raised when a method (event) property is read or written through a property of another
    /// type. Its metaclass names EPropertyError as parent so that class checks follow the
    /// inheritance.
    /// </summary>
    [TUnitName("Borland.Vcl.TypInfo")]
    public class EMethodPropertyError : EPropertyError
    {
        /// <summary>
        /// Runs the Borland.Vcl.Units.TypInfo class constructor before this type is first used, so
        /// that unit is initialised whenever one of its exceptions is made; the runtime runs a
        /// class constructor at most once, so later calls do nothing more.
        /// </summary>
        static EMethodPropertyError() => RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.TypInfo).TypeHandle);

        /// <summary>
        /// The three constructors only forward the message and inner exception to EPropertyError
        /// and add no state.
        /// </summary>
        public EMethodPropertyError()
        {
        }

        public EMethodPropertyError(string message) : base(message)
        {
        }

        public EMethodPropertyError(string message, Exception innerException) : base(message, innerException)
        {
        }

        [CLSCompliant(false)]
        [ComVisible(false)]
        public class EMethodPropertyErrorMeta : EPropertyError.EPropertyErrorMeta
        {
            /// <summary>
            /// Hides the parent metaclass's Instance: EMethodPropertyErrorMeta.Instance and
            /// EPropertyErrorMeta.Instance are different objects, so read the one of the class you
            /// mean.
            /// </summary>
            public new static EMethodPropertyError.EMethodPropertyErrorMeta Instance;

            public EMethodPropertyErrorMeta()
            {
                FInstanceTypeHandle = typeof(EMethodPropertyError).TypeHandle;
                // Reading the parent's Instance here links this metaclass to EPropertyError's, and
                // a class-inheritance check follows that link upward.
                FClassParent = EPropertyError.EPropertyErrorMeta.Instance;
            }

            static EMethodPropertyErrorMeta()
            {
                // Instance is assigned before the exception's class constructor runs, so any code
                // reached from there that reads Instance finds it set.
                Instance = new EMethodPropertyError.EMethodPropertyErrorMeta();
                RuntimeHelpers.RunClassConstructor(typeof(EMethodPropertyError).TypeHandle);
            }

            /// <summary>
            /// These Create overloads are declared new, not override, so a call through a reference
            /// typed as the parent metaclass runs the parent's Create; the exception made depends
            /// on the reference's static type.
            /// </summary>
            public new virtual object Create() => new EMethodPropertyError();

            public new virtual object Create(string message) => new EMethodPropertyError(message);

            public new virtual object Create(string message, Exception innerException) => new EMethodPropertyError(message, innerException);
        }
    }

    /// <summary>
    /// Raised when the event behind a method property has no add or remove accessor to use.
    /// </summary>
    [TUnitName("Borland.Vcl.TypInfo")]
    public class EMethodPropertyAccessError : EMethodPropertyError
    {
        static EMethodPropertyAccessError() => RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.TypInfo).TypeHandle);

        public EMethodPropertyAccessError()
        {
        }

        public EMethodPropertyAccessError(string message) : base(message)
        {
        }

        public EMethodPropertyAccessError(string message, Exception innerException) : base(message, innerException)
        {
        }

        [CLSCompliant(false)]
        [ComVisible(false)]
        public class EMethodPropertyAccessErrorMeta : EMethodPropertyError.EMethodPropertyErrorMeta
        {
            public new static EMethodPropertyAccessError.EMethodPropertyAccessErrorMeta Instance;

            public EMethodPropertyAccessErrorMeta()
            {
                FInstanceTypeHandle = typeof(EMethodPropertyAccessError).TypeHandle;
                // The parent is EMethodPropertyErrorMeta.Instance, giving the chain
                // EMethodPropertyAccessErrorMeta to EMethodPropertyErrorMeta to
                // EPropertyErrorMeta.
                FClassParent = EMethodPropertyError.EMethodPropertyErrorMeta.Instance;
            }

            static EMethodPropertyAccessErrorMeta()
            {
                Instance = new EMethodPropertyAccessError.EMethodPropertyAccessErrorMeta();
                RuntimeHelpers.RunClassConstructor(typeof(EMethodPropertyAccessError).TypeHandle);
            }

            public new virtual object Create() => new EMethodPropertyAccessError();

            public new virtual object Create(string message) => new EMethodPropertyAccessError(message);

            public new virtual object Create(string message, Exception innerException) => new EMethodPropertyAccessError(message, innerException);
        }
    }

    /// <summary>
    /// Raised when the value given to a method property is not a delegate of the event's type.
    /// </summary>
    [TUnitName("Borland.Vcl.TypInfo")]
    public class EMethodPropertyDelegateError : EMethodPropertyError
    {
        static EMethodPropertyDelegateError() => RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.TypInfo).TypeHandle);

        public EMethodPropertyDelegateError()
        {
        }

        public EMethodPropertyDelegateError(string message) : base(message)
        {
        }

        public EMethodPropertyDelegateError(string message, Exception innerException) : base(message, innerException)
        {
        }

        [CLSCompliant(false)]
        [ComVisible(false)]
        public class EMethodPropertyDelegateErrorMeta : EMethodPropertyError.EMethodPropertyErrorMeta
        {
            public new static EMethodPropertyDelegateError.EMethodPropertyDelegateErrorMeta Instance;

            public EMethodPropertyDelegateErrorMeta()
            {
                FInstanceTypeHandle = typeof(EMethodPropertyDelegateError).TypeHandle;
                // This has the same parent as the access-error metaclass, so the two subclasses
                // are siblings under EMethodPropertyErrorMeta.
                FClassParent = EMethodPropertyError.EMethodPropertyErrorMeta.Instance;
            }

            static EMethodPropertyDelegateErrorMeta()
            {
                Instance = new EMethodPropertyDelegateError.EMethodPropertyDelegateErrorMeta();
                RuntimeHelpers.RunClassConstructor(typeof(EMethodPropertyDelegateError).TypeHandle);
            }

            public new virtual object Create() => new EMethodPropertyDelegateError();

            public new virtual object Create(string message) => new EMethodPropertyDelegateError(message);

            public new virtual object Create(string message, Exception innerException) => new EMethodPropertyDelegateError(message, innerException);
        }
    }
}
