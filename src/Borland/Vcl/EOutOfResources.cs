/*
 * Defines the exception for a GDI object the host could not create. Its metaclass's Instance
 * builds new instances, and CreateRes hands that metaclass and a message to
 * ExceptionHelper.CreateRes.
 */
namespace Borland.Vcl
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Raised when the host cannot create a GDI object (no handle, no memory).
	/// </summary>
	[Borland.Delphi.TUnitName("Borland.Vcl.Graphics")]
	public class EOutOfResources : Exception
	{
		public EOutOfResources() { }

		public EOutOfResources(string message) : base(message) { }

		public EOutOfResources(string message, Exception innerException) : base(message, innerException) { }

		[CLSCompliant(false), ComVisible(false)]
		public class MetaEOutOfResources : Borland.Delphi.ClassReference
		{
			/// <summary>
			/// Set by a field initializer, which runs before the static constructor body, so
			/// Instance exists before the EOutOfResources class constructor is run.
			/// </summary>
			public static MetaEOutOfResources Instance = new MetaEOutOfResources();

			public MetaEOutOfResources()
			{
				// Only the type handle is recorded here; this metaclass assigns no parent
				// metaclass.
				FInstanceTypeHandle = typeof(EOutOfResources).TypeHandle;
			}

			public virtual object CreateInstance() => new EOutOfResources();

			public virtual object CreateInstance(string message) => new EOutOfResources(message);

			public virtual object CreateInstance(string message, Exception innerException) => new EOutOfResources(message, innerException);

			static MetaEOutOfResources()
			{
				RuntimeHelpers.RunClassConstructor(typeof(EOutOfResources).TypeHandle);
			}
		}

		[Borland.Delphi.TMethodAttribute(4u)]
		public static Exception CreateRes(MetaEOutOfResources Self, [In] string Msg)
		{
			return ExceptionHelper.CreateRes(Self, Msg);
		}
	}
}
