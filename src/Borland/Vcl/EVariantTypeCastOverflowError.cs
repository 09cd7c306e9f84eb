/*
 * Declares an exception type one level below the variant cast error, using the same class
 * reference pattern. A nested __Class singleton has a parent link to EVariantTypeCastError's class
 * reference, and its VirtualCreateInstance overloads build instances with no arguments, with a
 * message, or with a message and an inner exception. The constructors add nothing and pass
 * straight to the base, so handlers written for the cast error also catch this type.
 */
namespace Borland.Vcl
{
	using System.Runtime.InteropServices;
	using System;
    using System.Runtime.CompilerServices;
    using Borland.Delphi;
    using Borland.Vcl.Units;

	/// <summary>Description for EVariantTypeCastOverflowError.</summary>
	[TUnitName("Borland.Vcl.Variants")]
    public class EVariantTypeCastOverflowError : EVariantTypeCastError
    {
		/// <summary>Class reference type for EVariantTypeCastOverflowError.</summary>
		[ComVisible(false)]
		[CLSCompliant(false)]
		public new class __Class : global::Borland.Vcl.EVariantTypeCastError.__Class
		{
			public __Class()
			{
				this.FInstanceTypeHandle = typeof(global::Borland.Vcl.EVariantTypeCastOverflowError).TypeHandle;
				// Reading the parent's Instance field runs its static constructor if needed, which
				// in turn initializes EVariantTypeCastError and the Variants unit.
				this.FClassParent = global::Borland.Vcl.EVariantTypeCastError.__Class.Instance;
			}
			
			static __Class()
			{
				__Class.Instance = new __Class();
				// Makes sure this exception type's static constructor, and through it the Variants
				// unit's, has run once the class reference exists.
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.EVariantTypeCastOverflowError).TypeHandle);
			}
			
			public static new __Class Instance;
			
			/// <summary>Description for VirtualCreateInstance.</summary>
			public virtual object VirtualCreateInstance()
			{
				return new global::Borland.Vcl.EVariantTypeCastOverflowError();
			}
			
			/// <summary>Description for VirtualCreateInstance.</summary>
			public virtual object VirtualCreateInstance(string @message)
			{
				return new global::Borland.Vcl.EVariantTypeCastOverflowError(@message);
			}
			
			/// <summary>Description for VirtualCreateInstance.</summary>
			public virtual object VirtualCreateInstance(string @message, global::System.Exception @innerException)
			{
				return new global::Borland.Vcl.EVariantTypeCastOverflowError(@message, @innerException);
			}
		}
		
		static EVariantTypeCastOverflowError()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Variants).TypeHandle);
		}
		
		/// <summary>Description for Create.</summary>
		public EVariantTypeCastOverflowError()
		{
		}
		
		/// <summary>Description for Create.</summary>
		public EVariantTypeCastOverflowError(string message)
			: base(message)
		{
		}
		
		/// <summary>Description for Create.</summary>
		public EVariantTypeCastOverflowError(string message, global::System.Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
