/*
 * Declares two small classes that can form a cursor table: TCursorInfo holds the head of a chain
 * of TCursorRec nodes plus a default native handle, and each TCursorRec carries a link, an integer
 * index and a native handle. Neither class has logic of its own; the object-level members forward
 * to TObjectHelper. The static members take the class's MetaClass singleton as Self instead of an
 * instance. Each class constructor first forces the Forms class constructor to run.
 */
namespace Borland.Vcl
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using System.Reflection;
	using Borland.Delphi;
	using Borland.Delphi.Units;
	using Borland.Vcl.Units;
	
	[TUnitName("Borland.Vcl.Forms")]
	public class TCursorInfo
	{
		/// <summary>
		/// Head of a singly linked chain of TCursorRec nodes joined through Next; null, the
		/// default, means the chain is empty.
		/// </summary>
		internal TCursorRec FList;
		
		/// <summary>
		/// Native handle kept apart from the chain; it stays IntPtr.Zero until assigned, because
		/// the constructor leaves it untouched.
		/// </summary>
		internal IntPtr FDefaultCursor;
		
		public void Free()
		{
			TObjectHelper.Free(this);
		}
		
		[return: TAliasType(typeof(ClassReference))]
		public ClassReference ClassType()
		{
			return TObjectHelper.ClassType(this);
		}
		
		/// <summary>
		/// Static class-level queries take the MetaClass singleton as Self where an instance method
		/// would use this, and pass it unchanged to TObjectHelper.
		/// </summary>
		[TMethod(4u)]
		public static string ClassName(TCursorInfo.MetaClass Self)
		{
			return TObjectHelper.ClassName(Self);
		}
		
		[TMethod(4u)]
		public static bool ClassNameIs(TCursorInfo.MetaClass Self, [In()] string Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}
		
		[TMethod(4u)]
		[return: TAliasType(typeof(ClassReference))]
		public static ClassReference ClassParent(TCursorInfo.MetaClass Self)
		{
			return TObjectHelper.ClassParent(Self);
		}
		
		[TMethod(4u)]
		public static Type ClassInfo(TCursorInfo.MetaClass Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}
		
		[TMethod(4u)]
		public static bool InheritsFrom(TCursorInfo.MetaClass Self, ClassReference AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
		}
		
		[TMethod(4u)]
		public static MemberInfo MethodAddress(TCursorInfo.MetaClass Self, [In()] string AName)
		{
			return TObjectHelper.MethodAddress(Self, AName);
		}
		
		[TMethod(4u)]
		public static string MethodName(TCursorInfo.MetaClass Self, MemberInfo ACode)
		{
			return TObjectHelper.MethodName(Self, ACode);
		}
		
		public object FieldAddress([In()] string AName)
		{
			return TObjectHelper.FieldAddress(this, AName);
		}
		
		public void Dispatch(ref object Message)
		{
			TObjectHelper.Dispatch(this, ref Message);
		}
		
		/// <summary>
		/// Forces the Forms class constructor first, so its static state exists before TCursorInfo
		/// is used.
		/// </summary>
		static TCursorInfo()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Forms).TypeHandle);
		}
		
		public TCursorInfo()
		{
		}
		
		[ComVisible(false)]
		[CLSCompliant(false)]
		public class MetaClass : ClassReference
		{
			public static TCursorInfo.MetaClass Instance;
			
			public MetaClass()
			{
				FInstanceTypeHandle = typeof(TCursorInfo).TypeHandle;
			}
			
			static MetaClass()
			{
				// Instance is assigned before TCursorInfo's class constructor is forced to run.
				Instance = new TCursorInfo.MetaClass();
				RuntimeHelpers.RunClassConstructor(typeof(TCursorInfo).TypeHandle);
			}
			
			/// <summary>
			/// Lets code that holds only the class reference build an object through the
			/// parameterless constructor; the caller gets it typed as object and must cast.
			/// </summary>
			public virtual object CreateInstance()
			{
				object result = default(object);
				result = (object) new TCursorInfo();
				return result;
			}
		}
	}
	
	[TUnitName("Borland.Vcl.Forms")]
	public class TCursorRec
	{
		/// <summary>
		/// Following node in the chain; null on the last node.
		/// </summary>
		public TCursorRec Next;
		
		public int Index;
		
		/// <summary>
		/// Public fields with no checks; Handle is IntPtr.Zero and Index is 0 until assigned.
		/// </summary>
		public IntPtr Handle;
		
		public void Free()
		{
			TObjectHelper.Free(this);
		}
		
		[return: TAliasType(typeof(ClassReference))]
		public ClassReference ClassType()
		{
			return TObjectHelper.ClassType(this);
		}
		
		[TMethod(4u)]
		public static string ClassName(TCursorRec.MetaClass Self)
		{
			return TObjectHelper.ClassName(Self);
		}
		
		[TMethod(4u)]
		public static bool ClassNameIs(TCursorRec.MetaClass Self, [In()] string Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}
		
		[TMethod(4u)]
		[return: TAliasType(typeof(ClassReference))]
		public static ClassReference ClassParent(TCursorRec.MetaClass Self)
		{
			return TObjectHelper.ClassParent(Self);
		}
		
		[TMethod(4u)]
		public static Type ClassInfo(TCursorRec.MetaClass Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}
		
		[TMethod(4u)]
		public static bool InheritsFrom(TCursorRec.MetaClass Self, ClassReference AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
		}
		
		[TMethod(4u)]
		public static MemberInfo MethodAddress(TCursorRec.MetaClass Self, [In()] string AName)
		{
			return TObjectHelper.MethodAddress(Self, AName);
		}
		
		[TMethod(4u)]
		public static string MethodName(TCursorRec.MetaClass Self, MemberInfo ACode)
		{
			return TObjectHelper.MethodName(Self, ACode);
		}
		
		public object FieldAddress([In()] string AName)
		{
			return TObjectHelper.FieldAddress(this, AName);
		}
		
		public void Dispatch(ref object Message)
		{
			TObjectHelper.Dispatch(this, ref Message);
		}
		
		/// <summary>
		/// Runs the Forms class constructor first, as TCursorInfo does.
		/// </summary>
		static TCursorRec()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Forms).TypeHandle);
		}
		
		public TCursorRec()
		{
		}
		
		[CLSCompliant(false)]
		[ComVisible(false)]
		public class MetaClass : ClassReference
		{
			public static TCursorRec.MetaClass Instance;
			
			public MetaClass()
			{
				FInstanceTypeHandle = typeof(TCursorRec).TypeHandle;
			}
			
			static MetaClass()
			{
				Instance = new TCursorRec.MetaClass();
				RuntimeHelpers.RunClassConstructor(typeof(TCursorRec).TypeHandle);
			}
			
			public virtual object CreateInstance()
			{
				object result = default(object);
				result = (object) new TCursorRec();
				return result;
			}
		}
	}
}
