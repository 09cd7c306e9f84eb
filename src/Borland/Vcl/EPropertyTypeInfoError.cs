/*
 * Exception that TTypeData's InvalidTypeInfoError throws when a query does not fit the described
 * type's kind. It derives from EPropertyError, and its static constructor forces the type-info
 * unit's initialization. The nested class reference records this type's handle and points to the
 * EPropertyError class reference as its parent. Its virtual Create overloads match the three
 * constructors, so code holding only the class reference can construct it.
 */
using Borland.Delphi;
using Borland.Vcl.Units;
using System;

namespace Borland.Vcl
{
    using TypInfoUnit = Borland.Vcl.Units.TypInfo;
    [TUnitName("Borland.Vcl.TypInfo")]
    public class EPropertyTypeInfoError : EPropertyError //unit Borland.Vcl.TypInfo
    {
        #region initialization/finalization

        static EPropertyTypeInfoError()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TypInfoUnit).TypeHandle);
        }
        #endregion

        #region types

        [System.CLSCompliant(false), System.Runtime.InteropServices.ComVisible(false)]
        public class MetaEPropertyTypeInfoError : EPropertyError.EPropertyErrorMeta
        {
            public static MetaEPropertyTypeInfoError Instance;
            public MetaEPropertyTypeInfoError()
            {
                this.FInstanceTypeHandle = typeof(EPropertyTypeInfoError).TypeHandle;
                // Touching the parent's Instance runs that class's static constructor first, so
                // the link never sees an unset singleton.
                this.FClassParent = EPropertyError.EPropertyErrorMeta.Instance;
            }
            static MetaEPropertyTypeInfoError()
            {
                // The singleton is assigned before the exception's own static constructor is
                // forced.
                Instance = new MetaEPropertyTypeInfoError();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(EPropertyTypeInfoError).TypeHandle);
            }
            public virtual object Create()
            {
                return new EPropertyTypeInfoError();
            }
            public virtual object Create(String message)
            {
                return new EPropertyTypeInfoError(message);
            }
            public virtual object Create(String message, Exception innerException)
            {
                return new EPropertyTypeInfoError(message, innerException);
            }
        }

        #endregion

        #region methods


        public EPropertyTypeInfoError()
            : base()
        {
        }

        public EPropertyTypeInfoError(String message)
            : base(message)
        {
        }

        public EPropertyTypeInfoError(String message, Exception innerException)
            : base(message, innerException)
        {
        }
        #endregion
    }
}
