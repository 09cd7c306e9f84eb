/*
 * Defines the filer's read and write failure exceptions, each with a nested class-reference type.
 * Each Meta class's static constructor stores its singleton in Instance, then runs the exception's
 * static constructor, which runs the Classes unit's class constructor. The Create overloads let
 * code that holds only the class reference build an exception of the matching class.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;

namespace Borland.Vcl {

	/// <summary>
	/// Raised when a stream or a reader cannot read the data it expects, for example when the
	/// stream ends early or a value is not valid.
	/// </summary>
	[TUnitName("Borland.Vcl.Classes")]
	public class EReadError : EFilerError {
		public EReadError() { }

		public EReadError(string message) : base(message) { }

		public EReadError(string message,Exception innerException) : base(message,innerException) { }

		[ComVisible(false)]
		[CLSCompliant(false)]
		public class MetaEReadError : EFilerError.MetaEFilerError {
			public static new MetaEReadError Instance;

			public MetaEReadError() {
				FInstanceTypeHandle = typeof(EReadError).TypeHandle;
				// Links this class reference to the parent's, so a walk up the class chain goes
				// from EReadError to EFilerError.
				FClassParent = EFilerError.MetaEFilerError.Instance;
			}

			/// <summary>
			/// Declared new virtual, so these hide the parent's Create rather than override it. A
			/// call through a MetaEFilerError-typed reference runs the parent's version.
			/// </summary>
			public new virtual object Create() => new EReadError();

			public new virtual object Create(string message) => new EReadError(message);

			public new virtual object Create(string message,Exception innerException) => new EReadError(message,innerException);

			static MetaEReadError() {
				// Instance is set before EReadError's static constructor runs, so code started
				// from there already finds it.
				Instance = new MetaEReadError();
				RuntimeHelpers.RunClassConstructor(typeof(EReadError).TypeHandle);
			}
		}

		/// <summary>
		/// Forces the Classes unit's class constructor to run before any EReadError is used.
		/// </summary>
		static EReadError() => RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
	}

	/// <summary>
	/// Raised when a stream or a writer cannot write all of the data it was given.
	/// </summary>
	[TUnitName("Borland.Vcl.Classes")]
	public class EWriteError : EFilerError {
		public EWriteError() { }

		public EWriteError(string message) : base(message) { }

		public EWriteError(string message,Exception innerException) : base(message,innerException) { }

		[ComVisible(false)]
		[CLSCompliant(false)]
		public class MetaEWriteError : EFilerError.MetaEFilerError {
			public static new MetaEWriteError Instance;

			public MetaEWriteError() {
				FInstanceTypeHandle = typeof(EWriteError).TypeHandle;
				// Same chaining as MetaEReadError, with EWriteError under EFilerError.
				FClassParent = EFilerError.MetaEFilerError.Instance;
			}

			public new virtual object Create() => new EWriteError();

			public new virtual object Create(string message) => new EWriteError(message);

			public new virtual object Create(string message,Exception innerException) => new EWriteError(message,innerException);

			static MetaEWriteError() {
				Instance = new MetaEWriteError();
				RuntimeHelpers.RunClassConstructor(typeof(EWriteError).TypeHandle);
			}
		}

		static EWriteError() => RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
	}
}
