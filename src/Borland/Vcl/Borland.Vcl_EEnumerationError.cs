/*
 * Exception for enumeration property errors, deriving from EPropertyError. Its static constructor
 * forces the type-info unit's initialization first. The nested class reference records this type's
 * handle and links to the EPropertyError class reference as its parent. Its virtual Create
 * overloads mirror the three constructors, so code holding only the class reference can build the
 * exception with no message, with a message, or with a message and an inner exception.
 */
using Borland.Delphi;
using Borland.Vcl.Units;
using System;

namespace Borland.Vcl
{
    using TypInfoUnit = Borland.Vcl.Units.TypInfo;
    [TUnitName("Borland.Vcl.TypInfo")]
    public class EEnumerationError : EPropertyError //unit Borland.Vcl.TypInfo
    {
        #region initialization/finalization

        static EEnumerationError()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TypInfoUnit).TypeHandle);
        }
        #endregion

        #region types

        [System.CLSCompliant(false), System.Runtime.InteropServices.ComVisible(false)]
        public class MetaEEnumerationError : EPropertyError.EPropertyErrorMeta
        {
            public static MetaEEnumerationError Instance;
            public MetaEEnumerationError()
            {
                this.FInstanceTypeHandle = typeof(EEnumerationError).TypeHandle;
                // Reading the parent's Instance runs that class's static constructor first if it
                // has not run yet, so the parent link gets an initialized object rather than null.
                this.FClassParent = EPropertyError.EPropertyErrorMeta.Instance;
            }

            static MetaEEnumerationError()
            {
                // The singleton is created before the exception type's static constructor is
                // forced, so Instance is set once this static constructor finishes.
                Instance = new MetaEEnumerationError();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(EEnumerationError).TypeHandle);
            }

            public virtual object Create()
            {
                return new EEnumerationError();
            }
            public virtual object Create(String message)
            {
                return new EEnumerationError(message);
            }
            public virtual object Create(String message, Exception innerException)
            {
                return new EEnumerationError(message, innerException);
            }
        }

        #endregion

        #region methods


        public EEnumerationError()
            : base()
        {
        }

        public EEnumerationError(String message)
            : base(message)
        {
        }

        public EEnumerationError(String message, Exception innerException)
            : base(message, innerException)
        {
        }
        #endregion
    }
}
