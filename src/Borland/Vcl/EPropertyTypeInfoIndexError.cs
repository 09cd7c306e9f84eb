/*
 * Index-range variant of the type-info error. TTypeData.InvalidIndexError raises it through
 * EPropertyError.CreateFmt, passing this type's class reference Instance. Its static constructor
 * forces the type-info unit's initialization. The nested class reference derives from the
 * type-info error's class reference and links to it as parent, so the class-reference chain runs
 * from this type through EPropertyTypeInfoError to EPropertyError. The Create overloads mirror the
 * constructors.
 */
using Borland.Delphi;
using Borland.Vcl.Units;
using System;

namespace Borland.Vcl
{
    using TypInfoUnit = Borland.Vcl.Units.TypInfo;
    [TUnitName("Borland.Vcl.TypInfo")]
    public class EPropertyTypeInfoIndexError : EPropertyTypeInfoError //unit Borland.Vcl.TypInfo
    {
        #region initialization/finalization

        static EPropertyTypeInfoIndexError()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TypInfoUnit).TypeHandle);
        }
        #endregion

        #region types

        [System.Runtime.InteropServices.ComVisible(false), System.CLSCompliant(false)]
        public class MetaEPropertyTypeInfoIndexError : EPropertyTypeInfoError.MetaEPropertyTypeInfoError
        {
            public static MetaEPropertyTypeInfoIndexError Instance;
            public MetaEPropertyTypeInfoIndexError()
            {
                this.FInstanceTypeHandle = typeof(EPropertyTypeInfoIndexError).TypeHandle;
                // Reading the parent's Instance runs the parent class reference's static
                // constructor first. That one in turn links to EPropertyError's, so the whole
                // chain is built in order.
                this.FClassParent = EPropertyTypeInfoError.MetaEPropertyTypeInfoError.Instance;
            }
            static MetaEPropertyTypeInfoIndexError()
            {
                // Instance exists before the exception's static constructor is forced.
                Instance = new MetaEPropertyTypeInfoIndexError();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(EPropertyTypeInfoIndexError).TypeHandle);
            }
            public virtual object Create()
            {
                return new EPropertyTypeInfoIndexError();
            }
            public virtual object Create(String message)
            {
                return new EPropertyTypeInfoIndexError(message);
            }
            public virtual object Create(String message, Exception innerException)
            {
                return new EPropertyTypeInfoIndexError(message, innerException);
            }
        }

        #endregion

        #region methods


        public EPropertyTypeInfoIndexError()
            : base()
        {
        }

        public EPropertyTypeInfoIndexError(String message)
            : base(message)
        {
        }

        public EPropertyTypeInfoIndexError(String message, Exception innerException)
            : base(message, innerException)
        {
        }
        #endregion
    }
}
