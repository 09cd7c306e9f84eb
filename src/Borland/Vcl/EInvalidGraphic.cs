/*
 * Defines the exception raised for unusable graphic data, together with a nested class reference
 * that makes instances through CreateInstance and a CreateFmt helper that builds one with a
 * formatted message.
 */
namespace Borland.Vcl
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Raised when a graphic's data or format cannot be used (unknown file extension or clipboard format, bad bitmap, icon or metafile).
	/// </summary>
	[Borland.Delphi.TUnitName("Borland.Vcl.Graphics")]
	public class EInvalidGraphic : Exception
	{
		public EInvalidGraphic() { }

		public EInvalidGraphic(string message) : base(message) { }

		public EInvalidGraphic(string message, Exception innerException) : base(message, innerException) { }

		[CLSCompliant(false), ComVisible(false)]
		public class MetaEInvalidGraphic : Borland.Delphi.ClassReference
		{
			/// <summary>
			/// Instance is set by its field initializer, so it already exists when the static
			/// constructor below runs the exception class's own class constructor.
			/// </summary>
			public static MetaEInvalidGraphic Instance = new MetaEInvalidGraphic();

			public MetaEInvalidGraphic()
			{
				FInstanceTypeHandle = typeof(EInvalidGraphic).TypeHandle;
			}

			public virtual object CreateInstance() => new EInvalidGraphic();

			public virtual object CreateInstance(string message) => new EInvalidGraphic(message);

			public virtual object CreateInstance(string message, Exception innerException) => new EInvalidGraphic(message, innerException);

			static MetaEInvalidGraphic()
			{
				RuntimeHelpers.RunClassConstructor(typeof(EInvalidGraphic).TypeHandle);
			}
		}

		[Borland.Delphi.TMethodAttribute(4u)]
		public static Exception CreateFmt(MetaEInvalidGraphic Self, [In] string Msg, [In] params object[] Args)
		{
			// ExceptionHelper builds the exception for class Self with Msg formatted using Args,
			// and the exception is returned rather than thrown.
			return ExceptionHelper.CreateFmt(Self, Msg, Args);
		}
	}
}
