using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;

namespace TntSysUtils
{
	[TUnitName("TntSysUtils")]
	public class ETntInternalError : Exception
	{
		#region Utility Methods
		[CLSCompliant(false), ComVisible(false)]
		public class ETntInternalErrorClass : ClassReference
		{
			/// <summary>
			/// Assigned once, by the static constructor below, before any member of this class can
			/// be reached.
			/// </summary>
			public static ETntInternalErrorClass Singleton;
			public ETntInternalErrorClass() : base()
			{
				// Records which type this class reference stands for, so the reference resolves to
				// ETntInternalError rather than to the base class.
				FInstanceTypeHandle = typeof(global::TntSysUtils.ETntInternalError).TypeHandle;
			}
			/// <summary>
			/// Each overload returns a new ETntInternalError typed as object, so callers working
			/// only from the class reference must cast the result.
			/// </summary>
			public virtual object Create()
			{
				return new global::TntSysUtils.ETntInternalError();
			}
			public virtual object Create(string message)
			{
				return new global::TntSysUtils.ETntInternalError(message);
			}
			public virtual object Create(string message, Exception innerException)
			{
				return new global::TntSysUtils.ETntInternalError(message, innerException);
			}
			static ETntInternalErrorClass()
			{
				Singleton = new global::TntSysUtils.ETntInternalError.ETntInternalErrorClass();
				// Building the singleton here also forces ETntInternalError's static constructor
				// to run, which in turn initializes the TntSysUtils unit. So anything reached
				// through the class reference sees the unit already set up.
				RuntimeHelpers.RunClassConstructor(typeof(global::TntSysUtils.ETntInternalError).TypeHandle);
			}
		}
		/// <summary>
		/// Default constructor
		/// </summary>
		public ETntInternalError() : base() {}
		public void Free() 
		 { TObjectHelper.Free(this);}
		[return: TAliasType(typeof(ClassReference))]
		public ClassReference ClassType() 
		{ return TObjectHelper.ClassType(this); }
		/// <summary>
		/// These static helpers take the class reference as Self in place of Delphi class methods,
		/// and hand the work to ExceptionHelper or TObjectHelper.
		/// </summary>
		[TMethod(4u)]
		static public Exception CreateResFmt(ETntInternalErrorClass Self, [In] string Msg, [In] params object[] Args) 
		{ return ExceptionHelper.CreateResFmt(Self, Msg, Args);}
		[TMethod(4u)]
		static public Exception CreateFmt(ETntInternalErrorClass Self, [In] string Msg, [In] params object[] Args) 
		{ return ExceptionHelper.CreateFmt(Self, Msg, Args);}
		[TMethod(4u)]
		static public bool InheritsFrom(ETntInternalErrorClass Self, ClassReference AClass) 
		{ return TObjectHelper.InheritsFrom(Self, AClass);}
		[TMethod(4u)]
		static public string ClassName(ETntInternalErrorClass Self) 
		{ return TObjectHelper.ClassName(Self);}
		[TMethod(4u)]
		public static bool ClassNameIs(ETntInternalErrorClass Self, [In] string Name) 
		{ return TObjectHelper.ClassNameIs(Self, Name);}
		/// <summary>
		/// CreateHelp is used to instantiate an exception object. This constructor
		/// is identical to the Create constructor, except that the exception's
		/// HelpContext property is initialized by the AHelpContext parameter.
		/// </summary>
		[TMethod(4u)]
		static public Exception CreateHelp(ETntInternalErrorClass Self, [In] string Msg, int AHelpContext) 
		{ return ExceptionHelper.CreateHelp(Self, Msg, AHelpContext);}
		[TMethod(4u)]
		[return: TAliasType(typeof(ClassReference))]
		static public ClassReference ClassParent(ETntInternalErrorClass Self) 
		{ return TObjectHelper.ClassParent(Self);}
		[TMethod(4u)]
		static public string MethodName(ETntInternalErrorClass Self, MemberInfo ACode) 
		{ return TObjectHelper.MethodName(Self, ACode);}
		[TMethod(4u)]
		static public MemberInfo MethodAddress(ETntInternalErrorClass Self, [In] string AName) 
		{ return TObjectHelper.MethodAddress(Self, AName);}
		[TMethod(4u)]
		static public Exception CreateRes(ETntInternalErrorClass Self, [In] string Msg) 
		{ return ExceptionHelper.CreateRes(Self, Msg);}
		[TMethod(4u)]
		static public Exception CreateFmtHelp(ETntInternalErrorClass Self, [In] string Msg, [In] object[] Args, int AHelpContext) 
		{ return ExceptionHelper.CreateFmtHelp(Self, Msg, Args, AHelpContext);}
		[TMethod(4u)]
		static public Type ClassInfo(ETntInternalErrorClass Self) 
		{ return TObjectHelper.ClassInfo(Self);}
		public void Dispatch(ref object Message) 
		 { TObjectHelper.Dispatch(this, ref Message);}
		public object FieldAddress([In] string AName) 
		{ return TObjectHelper.FieldAddress(this, AName);}
		#endregion
		/// <summary>
		/// Constructor invoked when an exception is created.
		/// </summary>
		/// <remarks>
		/// <c>message</c> is a specific string which describes the exception. 
		/// You can access this string using the <see cref="ETntInternalError.Message">Message</see> property.
		/// </remarks>
		///
		public ETntInternalError(string message) : base(message) {}
		///
		/// <summary>
		/// Constructor invoked when an exception is created.
		/// </summary>
		/// <remarks>
		/// <c>message</c> is a specific string which describes the exception. 
		/// You can access this string using the <see cref="ETntInternalError.Message">Message</see> property.
		/// <c>innerException</c> when not <see langword="null"/>, contains a reference 
		/// to the exception object that caused the current exception. 
		/// You can use the <see cref="ETntInternalError.InnerException">InnerException</see> property to access this information.
		/// </remarks>
		///
		public ETntInternalError(string message, Exception innerException) : base(message, innerException) {}
		/// <summary>
		/// Runs the TntSysUtils unit's class constructor before this exception type is first used,
		/// whether it is reached directly or through ETntInternalErrorClass.
		/// </summary>
		static ETntInternalError() {RuntimeHelpers.RunClassConstructor(typeof(TntSysUtils.Units.TntSysUtils).TypeHandle);}
	}
}
