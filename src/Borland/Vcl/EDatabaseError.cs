/*
 * Defines a database exception type and a nested class-reference type, Meta, which builds
 * instances through virtual factory methods. The static methods take a Meta as Self and pass it to
 * ExceptionHelper or TObjectHelper, while the instance methods pass this to TObjectHelper. Loading
 * EDatabaseError first runs the static constructor of Borland.Vcl.Units.Db. Loading Meta creates
 * its shared Instance and then runs EDatabaseError's static constructor, so either path leaves
 * both types set up.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;

namespace Borland.Vcl
{
	[TUnitName("Borland.Vcl.Db")]
	public class EDatabaseError : Exception
	{
		[CLSCompliant(false)]
		[ComVisible(false)]
		public class Meta : ClassReference
		{
			/// <summary>
			/// Set only by the static constructor, so the first access to Meta fills it.
			/// </summary>
			public static Meta Instance;
			public Meta()
			{
				// Stores EDatabaseError's type handle in the inherited FInstanceTypeHandle, which
				// ties this reference to that exception type.
				FInstanceTypeHandle = typeof(EDatabaseError).TypeHandle;
			}

			static Meta()
			{
				Instance = new Meta();
				// Runs after Instance is set, so EDatabaseError and the Db unit it loads are set
				// up once Meta is.
				RuntimeHelpers.RunClassConstructor(typeof(EDatabaseError).TypeHandle);
			}

			/// <summary>
			/// Each CreateInstance overload calls the EDatabaseError constructor with the same
			/// arguments.
			/// </summary>
			public virtual object CreateInstance()
			{
				return new EDatabaseError();
			}

			public virtual object CreateInstance(string message)
			{
				return new EDatabaseError(message);
			}

			public virtual object CreateInstance(string message, Exception innerException)
			{
				return new EDatabaseError(message, innerException);
			}
		}

		static EDatabaseError()
		{
			// Makes the Db unit's class constructor run before EDatabaseError is first used.
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
		}

		public EDatabaseError()
		{
		}

		public EDatabaseError(string message)
			: base(message)
		{
		}

		public EDatabaseError(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		/// <summary>
		/// Self is the class reference handed on to the helper, and Args is params, so callers can
		/// list the values inline.
		/// </summary>
		[TMethod(4u)]
		public static Exception CreateFmt(Meta Self, [In] string Msg, [In] params object[] Args)
		{
			return ExceptionHelper.CreateFmt(Self, Msg, Args);
		}

		[TMethod(4u)]
		public static Exception CreateHelp(Meta Self, [In] string Msg, int AHelpContext)
		{
			return ExceptionHelper.CreateHelp(Self, Msg, AHelpContext);
		}

		[TMethod(4u)]
		public static Exception CreateFmtHelp(Meta Self, [In] string Msg, [In] object[] Args, int AHelpContext)
		{
			return ExceptionHelper.CreateFmtHelp(Self, Msg, Args, AHelpContext);
		}

		[TMethod(4u)]
		public static Exception CreateRes(Meta Self, [In] string Msg)
		{
			return ExceptionHelper.CreateRes(Self, Msg);
		}

		[TMethod(4u)]
		public static Exception CreateResFmt(Meta Self, [In] string Msg, [In] params object[] Args)
		{
			return ExceptionHelper.CreateResFmt(Self, Msg, Args);
		}

		public void Free()
		{
			Borland.Delphi.TObjectHelper.Free(this);
		}

		[return: TAliasType(typeof(ClassReference))]
		public ClassReference ClassType()
		{
			return Borland.Delphi.TObjectHelper.ClassType(this);
		}

		[TMethod(4u)]
		public static string ClassName(Meta Self)
		{
			return Borland.Delphi.TObjectHelper.ClassName(Self);
		}

		[TMethod(4u)]
		public static bool ClassNameIs(Meta Self, [In] string Name)
		{
			return Borland.Delphi.TObjectHelper.ClassNameIs(Self, Name);
		}

		[TMethod(4u)]
		[return: TAliasType(typeof(ClassReference))]
		public static ClassReference ClassParent(Meta Self)
		{
			return Borland.Delphi.TObjectHelper.ClassParent(Self);
		}

		[TMethod(4u)]
		public static Type ClassInfo(Meta Self)
		{
			return Borland.Delphi.TObjectHelper.ClassInfo(Self);
		}

		[TMethod(4u)]
		public static bool InheritsFrom(Meta Self, ClassReference AClass)
		{
			return Borland.Delphi.TObjectHelper.InheritsFrom(Self, AClass);
		}

		[TMethod(4u)]
		public static System.Reflection.MemberInfo MethodAddress(Meta Self, [In] string AName)
		{
			return Borland.Delphi.TObjectHelper.MethodAddress(Self, AName);
		}

		[TMethod(4u)]
		public static string MethodName(Meta Self, System.Reflection.MemberInfo ACode)
		{
			return Borland.Delphi.TObjectHelper.MethodName(Self, ACode);
		}

		/// <summary>
		/// Passes this instance and the given name to TObjectHelper.
		/// </summary>
		public object FieldAddress([In] string AName)
		{
			return Borland.Delphi.TObjectHelper.FieldAddress(this, AName);
		}

		public void Dispatch(ref object Message)
		{
			// Message is passed by ref, so the helper can replace the caller's object.
			Borland.Delphi.TObjectHelper.Dispatch(this, ref Message);
		}
	}
}
