/*
 * Declares the variant cast-error exception and its class reference object. The class reference
 * creates instances through virtual factory overloads and points to the parent's class reference.
 * The nested class's static constructor builds one shared Instance and forces the exception type's
 * own static constructor, which in turn forces the Variants unit's, so touching the class
 * reference initializes the unit.
 */
namespace Borland.Vcl
{
	using System.Runtime.InteropServices;
	using System;
    using System.Runtime.CompilerServices;
    using Borland.Delphi;
    using Borland.Vcl.Units;

	/// <summary>Description for EVariantTypeCastError.</summary>
	[TUnitName("Borland.Vcl.Variants")]
    public class EVariantTypeCastError : EVariantError
    {
		/// <summary>Class reference type for EVariantTypeCastError.</summary>
		[ComVisible(false)]
		[CLSCompliant(false)]
		public new class __Class : global::Borland.Vcl.EVariantError.__Class
		{
			public __Class()
			{
				this.FInstanceTypeHandle = typeof(global::Borland.Vcl.EVariantTypeCastError).TypeHandle;
				// Links to the parent's shared class reference; reading that static field first
				// runs EVariantError.__Class's static constructor if it has not run yet.
				this.FClassParent = global::Borland.Vcl.EVariantError.__Class.Instance;
			}
			
			static __Class()
			{
				__Class.Instance = new __Class();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.EVariantTypeCastError).TypeHandle);
			}
			
			public static new __Class Instance;
			
			/// <summary>Description for VirtualCreateInstance.</summary>
			public virtual object VirtualCreateInstance()
			{
				return new global::Borland.Vcl.EVariantTypeCastError();
			}
			
			/// <summary>Description for VirtualCreateInstance.</summary>
			public virtual object VirtualCreateInstance(string @message)
			{
				return new global::Borland.Vcl.EVariantTypeCastError(@message);
			}
			
			/// <summary>Description for VirtualCreateInstance.</summary>
			public virtual object VirtualCreateInstance(string @message, global::System.Exception @innerException)
			{
				return new global::Borland.Vcl.EVariantTypeCastError(@message, @innerException);
			}
		}
		
		static EVariantTypeCastError()
		{
			// Forces the Variants unit's static initialization before this exception type is first
			// used.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Variants).TypeHandle);
		}
		
		/// <summary>Description for Create.</summary>
		public EVariantTypeCastError()
		{
		}
		
		/// <summary>Description for Create.</summary>
		public EVariantTypeCastError(string message)
			: base(message)
		{
		}
		
		/// <summary>Description for Create.</summary>
		public EVariantTypeCastError(string message, global::System.Exception innerException)
			: base(message, innerException)
		{
		}

		/// <summary>Builds the cast error with Msg formatted by Args.</summary>
		public static EVariantTypeCastError CreateFmt([In] string Msg, [In] params object[] Args)
		{
			// Formats Msg with Args through SysUtils.Format and builds the exception from the
			// resulting text through the one-argument constructor, so no inner exception is
			// attached.
			return new EVariantTypeCastError(SysUtils.Format(Msg, Args));
		}
	}
}
