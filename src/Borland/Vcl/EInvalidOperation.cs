using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// Raised when a control is asked for something its state does not allow, such as a window
	/// for a control without a parent or the focus for a hidden control.
	/// </summary>
	[TUnitName("Borland.Vcl.Controls")]
	public class EInvalidOperation : Exception
	{
		public EInvalidOperation() { }

		public EInvalidOperation(string message) : base(message) { }

		public EInvalidOperation(string message, Exception innerException) : base(message, innerException) { }

		/// <summary>
		/// Class object for EInvalidOperation; Instance is its single copy.
		/// </summary>
		[ComVisible(false)]
		[CLSCompliant(false)]
		public class MetaEInvalidOperation : ClassReference
		{
			public static MetaEInvalidOperation Instance;

			public MetaEInvalidOperation()
			{
				FInstanceTypeHandle = typeof(EInvalidOperation).TypeHandle;
			}

			public virtual object Create() => new EInvalidOperation();

			public virtual object Create(string message) => new EInvalidOperation(message);

			public virtual object Create(string message, Exception innerException) => new EInvalidOperation(message, innerException);

			static MetaEInvalidOperation()
			{
				Instance = new MetaEInvalidOperation();
				RuntimeHelpers.RunClassConstructor(typeof(EInvalidOperation).TypeHandle);
			}
		}

		/// <summary>
		/// Builds an exception of the class Self with the message formatted from Msg and Args.
		/// </summary>
		[TMethod(4u)]
		public static Exception CreateFmt(MetaEInvalidOperation Self, [In] string Msg, [In] params object[] Args) => ExceptionHelper.CreateFmt(Self, Msg, Args);

		/// <summary>
		/// Builds an exception of the class Self with the resource string Msg as its message.
		/// </summary>
		[TMethod(4u)]
		public static Exception CreateRes(MetaEInvalidOperation Self, [In] string Msg) => ExceptionHelper.CreateRes(Self, Msg);

		static EInvalidOperation() => RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Controls).TypeHandle);
	}
}
