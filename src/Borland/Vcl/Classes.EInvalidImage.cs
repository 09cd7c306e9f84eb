/*
 * Defines an exception type for invalid image data, derived from EFilerError, with constructors
 * that pass the message and inner exception straight to the base. A nested factory creates
 * instances through virtual Create overloads and links to the parent exception's factory through
 * FClassParent. Static constructors chain, so that touching the factory or the exception first
 * runs the Borland.Vcl.Units.Classes type initializer.
 */
namespace Borland.Vcl
{
    using Borland.Delphi;
    using System;
    using System.Runtime.InteropServices;

    [TUnitName("Borland.Vcl.Classes")]
    public class EInvalidImage : EFilerError
    {
        [ComVisible(false), CLSCompliant(false)]
        public class InvalidImageFactory : EFilerError.MetaEFilerError
        {
            public static InvalidImageFactory Instance;

            public InvalidImageFactory()
            {
                // Records which type this factory produces, and links it to the base exception's
                // factory so the class-reference chain follows the inheritance chain.
                FInstanceTypeHandle = typeof(EInvalidImage).TypeHandle;
                FClassParent = EFilerError.MetaEFilerError.Instance;
            }

            public virtual object Create()
            {
                return new EInvalidImage();
            }

            public virtual object Create(string message)
            {
                return new EInvalidImage(message);
            }

            public virtual object Create(string message, Exception innerException)
            {
                return new EInvalidImage(message, innerException);
            }

            static InvalidImageFactory()
            {
                // Instance is assigned before the exception's type initializer is forced, so that
                // initializer runs with the factory already published.
                Instance = new EInvalidImage.InvalidImageFactory();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(EInvalidImage).TypeHandle);
            }
        }

        static EInvalidImage()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
        }

        public EInvalidImage()
        {
        }

        public EInvalidImage(string message)
            : base(message)
        {
        }

        public EInvalidImage(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
