namespace Borland.Vcl
{
	using System;
	using System.Runtime.InteropServices;
	using Borland.Delphi;

	/// <summary>
	/// The kind a variant operation works in. The order is that of the rows and columns of
	/// Variants.CCoercionMatrix, and op_Trunc/op_Round test ranges of it (stBoo..stU64,
	/// stDtm..stStr), so members must not be reordered.
	/// </summary>
	public enum TSimpleType
	{
		stErr = 0,
		stEmp = 1,
		stNul = 2,
		stBoo = 3,
		stI32 = 4,
		stU32 = 5,
		stI64 = 6,
		stU64 = 7,
		stDec = 8,
		stDtm = 9,
		stDbl = 10,
		stStr = 11,
		stObj = 12
	}

	/// <summary>
	/// How Null takes part in comparisons: ncrError raises, ncrStrict makes every comparison
	/// false, ncrLoose treats Null as equal to Null and below everything else.
	/// </summary>
	public enum TNullCompareRule
	{
		ncrError = 0,
		ncrStrict = 1,
		ncrLoose = 2
	}

	/// <summary>
	/// Casing applied to the word BoolToStr gives when a boolean variant becomes text.
	/// </summary>
	public enum TBooleanToStringRule
	{
		bsrAsIs = 0,
		bsrLower = 1,
		bsrUpper = 2
	}

	/// <summary>Root of the variant exceptions.</summary>
	[TUnitName("Borland.Vcl.Variants")]
	public class EVariantError : Exception
	{
		/// <summary>Class reference type for EVariantError.</summary>
		[ComVisible(false)]
		[CLSCompliant(false)]
		public class __Class : ClassReference
		{
			public static __Class Instance;

			public __Class()
			{
				this.FInstanceTypeHandle = typeof(EVariantError).TypeHandle;
			}

			static __Class()
			{
				__Class.Instance = new __Class();
			}
		}

		static EVariantError()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Variants).TypeHandle);
		}

		public EVariantError()
		{
		}

		public EVariantError(string message)
			: base(message)
		{
		}

		public EVariantError(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		/// <summary>
		/// Builds an exception of the class Self stands for, with Msg formatted by Args.
		/// </summary>
		public static Exception CreateFmt(ClassReference Self, [In] string Msg, [In] params object[] Args)
		{
			return ExceptionHelper.CreateFmt(Self, Msg, Args);
		}
	}

	/// <summary>A Null variant was converted while NullStrictConvert is on.</summary>
	[TUnitName("Borland.Vcl.Variants")]
	public class EVariantTypeNullCastError : EVariantTypeCastError
	{
		/// <summary>Class reference type for EVariantTypeNullCastError.</summary>
		[ComVisible(false)]
		[CLSCompliant(false)]
		public new class __Class : EVariantTypeCastError.__Class
		{
			public static new __Class Instance;

			public __Class()
			{
				this.FInstanceTypeHandle = typeof(EVariantTypeNullCastError).TypeHandle;
				this.FClassParent = EVariantTypeCastError.__Class.Instance;
			}

			static __Class()
			{
				__Class.Instance = new __Class();
			}
		}

		public EVariantTypeNullCastError()
		{
		}

		public EVariantTypeNullCastError(string message)
			: base(message)
		{
		}

		public EVariantTypeNullCastError(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}

	/// <summary>An array dimension outside the array's rank was asked for.</summary>
	[TUnitName("Borland.Vcl.Variants")]
	public class EVariantArrayInvalidDim : EVariantError
	{
		/// <summary>Class reference type for EVariantArrayInvalidDim.</summary>
		[ComVisible(false)]
		[CLSCompliant(false)]
		public new class __Class : EVariantError.__Class
		{
			public static new __Class Instance;

			public __Class()
			{
				this.FInstanceTypeHandle = typeof(EVariantArrayInvalidDim).TypeHandle;
				this.FClassParent = EVariantError.__Class.Instance;
			}

			static __Class()
			{
				__Class.Instance = new __Class();
			}
		}

		public EVariantArrayInvalidDim()
		{
		}

		public EVariantArrayInvalidDim(string message)
			: base(message)
		{
		}

		public EVariantArrayInvalidDim(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}

	[TUnitName("Borland.Vcl.Variants")]
	public class EVariantIsEmptyError : EVariantError
	{
		public EVariantIsEmptyError() { }
		public EVariantIsEmptyError(string message) : base(message) { }
		public EVariantIsEmptyError(string message, Exception innerException) : base(message, innerException) { }
	}

	[TUnitName("Borland.Vcl.Variants")]
	public class EVariantNotAnArrayError : EVariantError
	{
		public EVariantNotAnArrayError() { }
		public EVariantNotAnArrayError(string message) : base(message) { }
		public EVariantNotAnArrayError(string message, Exception innerException) : base(message, innerException) { }
	}

	[TUnitName("Borland.Vcl.Variants")]
	public class EVariantIsAnArrayError : EVariantError
	{
		public EVariantIsAnArrayError() { }
		public EVariantIsAnArrayError(string message) : base(message) { }
		public EVariantIsAnArrayError(string message, Exception innerException) : base(message, innerException) { }
	}

	[TUnitName("Borland.Vcl.Variants")]
	public class EVariantArrayCreateError : EVariantError
	{
		public EVariantArrayCreateError() { }
		public EVariantArrayCreateError(string message) : base(message) { }
		public EVariantArrayCreateError(string message, Exception innerException) : base(message, innerException) { }
	}

	[TUnitName("Borland.Vcl.Variants")]
	public class EVariantTooManyCustomTypes : EVariantError
	{
		public EVariantTooManyCustomTypes() { }
		public EVariantTooManyCustomTypes(string message) : base(message) { }
		public EVariantTooManyCustomTypes(string message, Exception innerException) : base(message, innerException) { }
	}

	[TUnitName("Borland.Vcl.Variants")]
	public class EVariantInvalidArgError : EVariantError
	{
		public EVariantInvalidArgError() { }
		public EVariantInvalidArgError(string message) : base(message) { }
		public EVariantInvalidArgError(string message, Exception innerException) : base(message, innerException) { }
	}

	/// <summary>
	/// The Create*Fmt functions below format Msg with Args and build the exception of their own
	/// class, as Delphi's "raise EXxx.CreateFmt(Msg, Args)" does.
	/// </summary>
	[TUnitName("Borland.Vcl.Variants")]
	public class EVariantInvalidOpError : EVariantError
	{
		public EVariantInvalidOpError() { }
		public EVariantInvalidOpError(string message) : base(message) { }
		public EVariantInvalidOpError(string message, Exception innerException) : base(message, innerException) { }

		public static EVariantInvalidOpError CreateFmt([In] string Msg, [In] params object[] Args)
		{
			return new EVariantInvalidOpError(Borland.Vcl.Units.SysUtils.Format(Msg, Args));
		}
	}

	[TUnitName("Borland.Vcl.Variants")]
	public class EVariantInvalidNullOpError : EVariantInvalidOpError
	{
		public EVariantInvalidNullOpError() { }
		public EVariantInvalidNullOpError(string message) : base(message) { }
		public EVariantInvalidNullOpError(string message, Exception innerException) : base(message, innerException) { }

		public static new EVariantInvalidNullOpError CreateFmt([In] string Msg, [In] params object[] Args)
		{
			return new EVariantInvalidNullOpError(Borland.Vcl.Units.SysUtils.Format(Msg, Args));
		}
	}

	[TUnitName("Borland.Vcl.Variants")]
	public class EVariantInvalidInvokeError : EVariantError
	{
		public EVariantInvalidInvokeError() { }
		public EVariantInvalidInvokeError(string message) : base(message) { }
		public EVariantInvalidInvokeError(string message, Exception innerException) : base(message, innerException) { }

		public static EVariantInvalidInvokeError CreateFmt([In] string Msg, [In] params object[] Args)
		{
			return new EVariantInvalidInvokeError(Borland.Vcl.Units.SysUtils.Format(Msg, Args));
		}
	}

	[TUnitName("Borland.Vcl.Variants")]
	public class EVariantInvalidVarTypeError : EVariantError
	{
		public EVariantInvalidVarTypeError() { }
		public EVariantInvalidVarTypeError(string message) : base(message) { }
		public EVariantInvalidVarTypeError(string message, Exception innerException) : base(message, innerException) { }

		public static EVariantInvalidVarTypeError CreateFmt([In] string Msg, [In] params object[] Args)
		{
			return new EVariantInvalidVarTypeError(Borland.Vcl.Units.SysUtils.Format(Msg, Args));
		}
	}
}
