/*
 * Defines the OLE exception types used by the ComObj unit. EOleError is a plain exception whose
 * static Create and class-information methods take a class-reference object as Self and pass it on
 * to ExceptionHelper or TObjectHelper. EOleSysError adds an HRESULT code and works out its message
 * before the base constructor runs. Each exception has a nested class-reference type with one
 * shared static instance, built in its static constructor, that records the exception's type
 * handle and, for EOleSysError, links to the EOleError instance as parent. Using either exception
 * type first makes the ComObj unit's class constructor run.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Borland.Vcl;

namespace Borland.Vcl
{
	[Borland.Delphi.TUnitName("Borland.Vcl.ComObj")]
	public class EOleError : global::System.Exception
	{
		
		/// <summary>
		/// Self is the class reference naming which exception type to build. The exception is
		/// returned, not thrown, so the caller has to throw it, as the list code does with its
		/// EListError.CreateFmt call.
		/// </summary>
		[Borland.Delphi.TMethodAttribute(4u)]
		public static global::System.Exception CreateFmt(EOleError.ErrorClassRef Self, [global::System.Runtime.InteropServices.In] string Msg, [global::System.Runtime.InteropServices.In] params object[] Args)
		{
			var result = default(global::System.Exception);
			result = ExceptionHelper.CreateFmt(Self, Msg, Args);
			return result;
		}
		
		/// <summary>
		/// CreateHelp, CreateFmtHelp, CreateRes and CreateResFmt work the same way: each passes
		/// Self and its arguments unchanged to the ExceptionHelper method of the same name and
		/// returns what that method builds.
		/// </summary>
		[Borland.Delphi.TMethodAttribute(4u)]
		public static global::System.Exception CreateHelp(EOleError.ErrorClassRef Self, [global::System.Runtime.InteropServices.In] string Msg, int AHelpContext)
		{
			var result = default(global::System.Exception);
			result = ExceptionHelper.CreateHelp(Self, Msg, AHelpContext);
			return result;
		}
		
		[Borland.Delphi.TMethodAttribute(4u)]
		public static global::System.Exception CreateFmtHelp(EOleError.ErrorClassRef Self, [global::System.Runtime.InteropServices.In] string Msg, [global::System.Runtime.InteropServices.In] object[] Args, int AHelpContext)
		{
			var result = default(global::System.Exception);
			result = ExceptionHelper.CreateFmtHelp(Self, Msg, Args, AHelpContext);
			return result;
		}
		
		[Borland.Delphi.TMethodAttribute(4u)]
		public static global::System.Exception CreateRes(EOleError.ErrorClassRef Self, [global::System.Runtime.InteropServices.In] string Msg)
		{
			var result = default(global::System.Exception);
			result = ExceptionHelper.CreateRes(Self, Msg);
			return result;
		}
		
		[Borland.Delphi.TMethodAttribute(4u)]
		public static global::System.Exception CreateResFmt(EOleError.ErrorClassRef Self, [global::System.Runtime.InteropServices.In] string Msg, [global::System.Runtime.InteropServices.In] params object[] Args)
		{
			var result = default(global::System.Exception);
			result = ExceptionHelper.CreateResFmt(Self, Msg, Args);
			return result;
		}
		
		/// <summary>
		/// Free and the class-information members below all forward to TObjectHelper. The static
		/// ones receive the class reference as Self in place of an instance.
		/// </summary>
		public void Free()
		{
			Borland.Delphi.TObjectHelper.Free(this);
		}
		
		[return: Borland.Delphi.TAliasTypeAttribute(typeof(Borland.Delphi.ClassReference))]
		public Borland.Delphi.ClassReference ClassType()
		{
			return Borland.Delphi.TObjectHelper.ClassType(this);
		}
		
		[Borland.Delphi.TMethodAttribute(4u)]
		public static string ClassName(EOleError.ErrorClassRef Self)
		{
			return Borland.Delphi.TObjectHelper.ClassName(Self);
		}
		
		[Borland.Delphi.TMethodAttribute(4u)]
		public static bool ClassNameIs(EOleError.ErrorClassRef Self, [global::System.Runtime.InteropServices.In] string Name)
		{
			return Borland.Delphi.TObjectHelper.ClassNameIs(Self, Name);
		}
		
		[Borland.Delphi.TMethodAttribute(4u)]
		[return: Borland.Delphi.TAliasTypeAttribute(typeof(Borland.Delphi.ClassReference))]
		public static Borland.Delphi.ClassReference ClassParent(EOleError.ErrorClassRef Self)
		{
			return Borland.Delphi.TObjectHelper.ClassParent(Self);
		}
		
		[Borland.Delphi.TMethodAttribute(4u)]
		public static global::System.Type ClassInfo(EOleError.ErrorClassRef Self)
		{
			return Borland.Delphi.TObjectHelper.ClassInfo(Self);
		}
		
		[Borland.Delphi.TMethodAttribute(4u)]
		public static bool InheritsFrom(EOleError.ErrorClassRef Self, Borland.Delphi.ClassReference AClass)
		{
			return Borland.Delphi.TObjectHelper.InheritsFrom(Self, AClass);
		}
		
		[Borland.Delphi.TMethodAttribute(4u)]
		public static global::System.Reflection.MemberInfo MethodAddress(EOleError.ErrorClassRef Self, [global::System.Runtime.InteropServices.In] string AName)
		{
			return Borland.Delphi.TObjectHelper.MethodAddress(Self, AName);
		}
		
		[Borland.Delphi.TMethodAttribute(4u)]
		public static string MethodName(EOleError.ErrorClassRef Self, global::System.Reflection.MemberInfo ACode)
		{
			return Borland.Delphi.TObjectHelper.MethodName(Self, ACode);
		}
		
		public object FieldAddress([global::System.Runtime.InteropServices.In] string AName)
		{
			return Borland.Delphi.TObjectHelper.FieldAddress(this, AName);
		}
		
		public void Dispatch(ref object Message)
		{
			Borland.Delphi.TObjectHelper.Dispatch(this, ref Message);
		}
		
		/// <summary>
		/// Class-reference object for EOleError itself. FInstanceTypeHandle ties it to the
		/// exception type, and its CreateInstance overloads act as a factory that mirrors the three
		/// public constructors.
		/// </summary>
		[System.Runtime.InteropServices.ComVisible(false)]
		[CLSCompliant(false)]
		public class ErrorClassRef : Borland.Delphi.ClassReference
		{
			public static ErrorClassRef Instance;
			public ErrorClassRef()
			{
				FInstanceTypeHandle = typeof(Borland.Vcl.EOleError).TypeHandle;
			}
			
			/// <summary>
			/// Builds the one shared Instance, then forces EOleError's static constructor, which in
			/// turn runs the ComObj unit's. The unit is therefore initialised before the reference
			/// is used.
			/// </summary>
			static ErrorClassRef()
			{
				Instance = new Borland.Vcl.EOleError.ErrorClassRef();
				global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.EOleError).TypeHandle);
			}
			
			public virtual object CreateInstance()
			{
				return new Borland.Vcl.EOleError();
			}
			
			public virtual object CreateInstance(string message)
			{
				return new Borland.Vcl.EOleError(message);
			}
			
			public virtual object CreateInstance(string message, global::System.Exception innerException)
			{
				return new Borland.Vcl.EOleError(message, innerException);
			}
			
		}
		
		/// <summary>
		/// Runs the ComObj unit's class constructor before any EOleError member is used.
		/// RuntimeHelpers.RunClassConstructor does nothing if that constructor has already run.
		/// </summary>
		static EOleError()
		{
			global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.ComObj).TypeHandle);
		}
		
		public EOleError() : base()
		{
		}
		
		
		public EOleError(string message) : base(message)
		{
		}
		
		
		public EOleError(string message, global::System.Exception innerException) : base(message, innerException)
		{
		}
		
	}
	
	[Borland.Delphi.TUnitName("Borland.Vcl.ComObj")]
	public partial class EOleSysError : Borland.Vcl.EOleError
	{
		/// <summary>
		/// Backing field for ErrorCode. It is set in the constructor only after the base message is
		/// already fixed.
		/// </summary>
		internal int FErrorCode;
		
		/// <summary>
		/// Changing ErrorCode after construction does not rebuild the message, which was taken from
		/// the code passed to the constructor.
		/// </summary>
		[HRESULT]
		[global::System.ComponentModel.Browsable(false)]
		public int ErrorCode
		{
			[return:HRESULT]
			get { return FErrorCode; }
			[param:HRESULT]
			set { FErrorCode = value; }
		}
		
		/// <summary>
		/// Class reference for EOleSysError; its parent link is EOleError's shared
		/// ErrorClassRef.Instance. Its own shared object lives in Instance2, so reading the
		/// inherited Instance field through this type still gives the EOleError reference.
		/// </summary>
		[System.Runtime.InteropServices.ComVisible(false)]
		[CLSCompliant(false)]
		public class SysErrorClassRef : Borland.Vcl.EOleError.ErrorClassRef
		{
			public static SysErrorClassRef Instance2;
			public SysErrorClassRef()
			{
				FInstanceTypeHandle = typeof(Borland.Vcl.EOleSysError).TypeHandle;
				FClassParent = Borland.Vcl.EOleError.ErrorClassRef.Instance;
			}
			
			static SysErrorClassRef()
			{
				Instance2 = new Borland.Vcl.EOleSysError.SysErrorClassRef();
				global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.EOleSysError).TypeHandle);
			}
			
			/// <summary>
			/// Factory matching the EOleSysError constructor. Code that holds only the class
			/// reference can use it to build the exception with a message, an HRESULT and a help
			/// context.
			/// </summary>
			public virtual object CreateInstance([global::System.Runtime.InteropServices.In] string Message, [HRESULT] int ErrorCode, int HelpContext)
			{
				return new Borland.Vcl.EOleSysError(Message, ErrorCode, HelpContext);
			}
			
		}
		
		static EOleSysError()
		{
			global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.ComObj).TypeHandle);
		}
		
		/// <summary>
		/// An empty Message is replaced by the system's text for ErrorCode, or, when the system
		/// has none, by the SOleError text formatted with the code.
		/// </summary>
		public EOleSysError([global::System.Runtime.InteropServices.In] string Message, [HRESULT] int ErrorCode, int HelpContext)
			: base(EOleSysError.ErrorMessage(Message, ErrorCode))
		{
			// The base constructor has already taken the message by this point. The code and the
			// help context are only recorded here, and the help context goes through
			// ExceptionHelper because this class has no field for it.
			FErrorCode = ErrorCode;
			ExceptionHelper.set_HelpContext(this, HelpContext);
		}
		
		/// <summary>
		/// Static because it runs in the constructor initializer, before the instance exists.
		/// Example: Message "Failed" returns "Failed" whatever the code. An empty Message whose
		/// code gives no system text falls through to the SOleError resource string, formatted with
		/// the code as its only argument.
		/// </summary>
		private static string ErrorMessage(string Message, int ErrorCode)
		{
			string S = Message;
			if (string.IsNullOrEmpty(S))
			{
				S = Borland.Vcl.Units.SysUtils.SysErrorMessage(ErrorCode);
				if (string.IsNullOrEmpty(S))
					S = Borland.Vcl.Units.SysUtils.Format(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.ComConst), Borland.Vcl.Units.ComConst.SOleError), new object[] { ErrorCode });
			}
			return S;
		}
		
	}
}
