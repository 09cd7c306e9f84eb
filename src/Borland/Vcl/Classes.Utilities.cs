/*
 * Each class here is paired with a nested metaclass, a ClassReference subclass with a static
 * Instance, through which class-level calls and construction go. Every metaclass static
 * constructor sets Instance and then runs the outer class's static constructor. That constructor
 * in turn forces Borland.Vcl.Units.Classes to initialize before the type is used.
 * TSortCompareAdapter lets a TListSortCompare delegate act as an IComparer, and TClassRefWrapper
 * keeps a class reference that can be looked up again by name. TThreadList serializes access to a
 * TList with a monitor, and two exception classes carry stream and filer errors.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;

using Borland.Delphi;

namespace Borland.Vcl {
	/// <summary>
	/// Passes both operands straight to the wrapped delegate, so sort order comes only from its
	/// sign; an IComparer-based sort such as ArrayList.Sort can use it.
	/// </summary>
	internal class TSortCompareAdapter : IComparer {
		internal TListSortCompare FCompare;

		/// <summary>
		/// A null FCompare makes Invoke throw NullReferenceException on the first comparison.
		/// </summary>
		public int Compare(object O1,object O2) => FCompare.Invoke(O1,O2);

		public TSortCompareAdapter(TListSortCompare Compare) => FCompare = Compare;

		/// <summary>
		/// These members forward to TObjectHelper with this instance; the static ones further down
		/// forward the metaclass passed as Self.
		/// </summary>
		public void Free() => TObjectHelper.Free(this);

		[return: TAliasType(typeof(ClassReference))]
		public ClassReference ClassType() => TObjectHelper.ClassType(this);

		/// <summary>
		/// Static class-level members take the metaclass as Self in place of an instance.
		/// </summary>
		[TMethod(4u)]
		public static string ClassName(MetaTSortCompareAdapter Self) => TObjectHelper.ClassName(Self);

		[TMethod(4u)]
		public static bool ClassNameIs(MetaTSortCompareAdapter Self,[In] string Name) => TObjectHelper.ClassNameIs(Self,Name);

		[TMethod(4u)]
		[return: TAliasType(typeof(ClassReference))]
		public static ClassReference ClassParent(MetaTSortCompareAdapter Self) => TObjectHelper.ClassParent(Self);

		[TMethod(4u)]
		public static Type ClassInfo(MetaTSortCompareAdapter Self) => TObjectHelper.ClassInfo(Self);

		[TMethod(4u)]
		public static bool InheritsFrom(MetaTSortCompareAdapter Self,ClassReference AClass) => TObjectHelper.InheritsFrom(Self,AClass);

		[TMethod(4u)]
		public static System.Reflection.MemberInfo MethodAddress(MetaTSortCompareAdapter Self,[In] string AName) => TObjectHelper.MethodAddress(Self,AName);

		[TMethod(4u)]
		public static string MethodName(MetaTSortCompareAdapter Self,System.Reflection.MemberInfo ACode) => TObjectHelper.MethodName(Self,ACode);

		public object FieldAddress([In] string AName) => TObjectHelper.FieldAddress(this,AName);

		public void Dispatch(ref object Message) => TObjectHelper.Dispatch(this,ref Message);

		[ComVisible(false)]
		[CLSCompliant(false)]
		public class MetaTSortCompareAdapter : ClassReference {
			public static MetaTSortCompareAdapter Instance;

			public MetaTSortCompareAdapter() => FInstanceTypeHandle = typeof(TSortCompareAdapter).TypeHandle;

			/// <summary>
			/// Returns object, so callers cast the result to TSortCompareAdapter.
			/// </summary>
			public virtual object Create(TListSortCompare Compare) => new TSortCompareAdapter(Compare);

			static MetaTSortCompareAdapter() {
				// Instance is assigned before the outer static constructor runs, so code reached
				// from that constructor already sees a non-null Instance.
				Instance = new MetaTSortCompareAdapter();
				RuntimeHelpers.RunClassConstructor(typeof(TSortCompareAdapter).TypeHandle);
			}
		}

		/// <summary>
		/// Makes the Classes unit initialize before this type is first used.
		/// </summary>
		static TSortCompareAdapter() => RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
	}

	/// <summary>
	/// Keeps a class reference together with its assembly-qualified name, so the reference can be
	/// cleared and resolved again from the name.
	/// </summary>
	internal class TClassRefWrapper {
		private string FQualifiedName;
		private ClassReference FClassRef;

		public TClassRefWrapper([TAliasType(typeof(ClassReference))] ClassReference AClassRef) {
			FClassRef = AClassRef;
			// The stored name is the assembly-qualified name of the class the reference stands for.
			// GetClassRef uses it to resolve the class again after the reference has been cleared.
			FQualifiedName = TObjectHelper.ClassInfo(FClassRef).AssemblyQualifiedName;
		}

		/// <summary>
		/// Leaves both fields null; Type.GetType rejects a null name, so GetClassRef needs a name
		/// stored through the other constructor first.
		/// </summary>
		public TClassRefWrapper() { }

		/// <summary>
		/// Reports only whether a reference is held right now, not whether the stored name could be
		/// resolved.
		/// </summary>
		public bool ClassRefValid() => FClassRef != null;

		[return: TAliasType(typeof(ClassReference))]
		public ClassReference GetClassRef() {
			// Resolves lazily and caches in FClassRef, so the lookup runs at most once per
			// clearing. The false argument only stops GetType from throwing; a name that does not
			// resolve still fails when TypeHandle is read on null.
			if(FClassRef == null) FClassRef = Borland.Delphi.Units.System.GetMetaClass(Type.GetType(FQualifiedName,false).TypeHandle);
			return FClassRef;
		}

		public void SetClassRef([TAliasType(typeof(ClassReference))] ClassReference Value) {
			// A non-null value is refused while another reference is held, and the error message
			// names the new class. Null is always accepted and clears the slot. Example: holding
			// A, setting B throws; setting null and then B succeeds.
			if(Value != null && FClassRef != null) throw EStreamError.CreateFmt(EFilerError.MetaEFilerError.Instance,Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts),"Borland.Vcl.RTLConsts:SDuplicateClass"),new object[] { TObjectHelper.ClassName(Value) });
			FClassRef = Value;
		}

		public void Free() => TObjectHelper.Free(this);

		[return: TAliasType(typeof(ClassReference))]
		public ClassReference ClassType() => TObjectHelper.ClassType(this);

		[TMethod(4u)]
		public static string ClassName(MetaTClassRefWrapper Self) => TObjectHelper.ClassName(Self);

		[TMethod(4u)]
		public static bool ClassNameIs(MetaTClassRefWrapper Self,[In] string Name) => TObjectHelper.ClassNameIs(Self,Name);

		[TMethod(4u)]
		[return: TAliasType(typeof(ClassReference))]
		public static ClassReference ClassParent(MetaTClassRefWrapper Self) => TObjectHelper.ClassParent(Self);

		[TMethod(4u)]
		public static Type ClassInfo(MetaTClassRefWrapper Self) => TObjectHelper.ClassInfo(Self);

		[TMethod(4u)]
		public static bool InheritsFrom(MetaTClassRefWrapper Self,ClassReference AClass) => TObjectHelper.InheritsFrom(Self,AClass);

		[TMethod(4u)]
		public static System.Reflection.MemberInfo MethodAddress(MetaTClassRefWrapper Self,[In] string AName) => TObjectHelper.MethodAddress(Self,AName);

		[TMethod(4u)]
		public static string MethodName(MetaTClassRefWrapper Self,System.Reflection.MemberInfo ACode) => TObjectHelper.MethodName(Self,ACode);

		public object FieldAddress([In] string AName) => TObjectHelper.FieldAddress(this,AName);

		public void Dispatch(ref object Message) => TObjectHelper.Dispatch(this,ref Message);

		[ComVisible(false)]
		[CLSCompliant(false)]
		public class MetaTClassRefWrapper : ClassReference {
			public static MetaTClassRefWrapper Instance;

			public MetaTClassRefWrapper() => FInstanceTypeHandle = typeof(TClassRefWrapper).TypeHandle;

			public virtual object Create([TAliasType(typeof(ClassReference))] ClassReference AClassRef) => new TClassRefWrapper(AClassRef);

			public virtual object Create() => new TClassRefWrapper();

			static MetaTClassRefWrapper() {
				Instance = new MetaTClassRefWrapper();
				RuntimeHelpers.RunClassConstructor(typeof(TClassRefWrapper).TypeHandle);
			}
		}

		static TClassRefWrapper() => RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
	}

	[TUnitName("Borland.Vcl.Classes")]
	public class EFilerError : EStreamError {
		public EFilerError() { }

		public EFilerError(string message) : base(message) { }

		public EFilerError(string message,Exception innerException) : base(message,innerException) { }

		[ComVisible(false)]
		[CLSCompliant(false)]
		public class MetaEFilerError : MetaEStreamError {
			/// <summary>
			/// Hides the base Instance, so MetaEFilerError.Instance and MetaEStreamError.Instance
			/// are separate objects.
			/// </summary>
			public static new MetaEFilerError Instance;

			public MetaEFilerError() {
				FInstanceTypeHandle = typeof(EFilerError).TypeHandle;
				// Links to the parent metaclass so the metaclass chain follows the C# inheritance
				// from EStreamError.
				FClassParent = MetaEStreamError.Instance;
			}

			/// <summary>
			/// These are new, not override: a call to Create through a MetaEStreamError-typed
			/// reference to this object runs the base version and builds an EStreamError.
			/// </summary>
			public new virtual object Create() => new EFilerError();

			public new virtual object Create(string message) => new EFilerError(message);

			public new virtual object Create(string message,Exception innerException) => new EFilerError(message,innerException);

			static MetaEFilerError() {
				Instance = new MetaEFilerError();
				RuntimeHelpers.RunClassConstructor(typeof(EFilerError).TypeHandle);
			}
		}

		static EFilerError() => RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
	}

	[TUnitName("Borland.Vcl.Classes")]
	public class EStreamError : Exception {
		public EStreamError() { }

		public EStreamError(string message) : base(message) { }

		public EStreamError(string message,Exception innerException) : base(message,innerException) { }

		[TMethod(4u)]
		public static Exception CreateFmt(MetaEStreamError Self,[In] string Msg,[In] params object[] Args) => ExceptionHelper.CreateFmt(Self,Msg,Args);

		[TMethod(4u)]
		public static Exception CreateHelp(MetaEStreamError Self,[In] string Msg,int AHelpContext) => ExceptionHelper.CreateHelp(Self,Msg,AHelpContext);

		[TMethod(4u)]
		public static Exception CreateFmtHelp(MetaEStreamError Self,[In] string Msg,[In] object[] Args,int AHelpContext) => ExceptionHelper.CreateFmtHelp(Self,Msg,Args,AHelpContext);

		[TMethod(4u)]
		public static Exception CreateRes(MetaEStreamError Self,[In] string Msg) => ExceptionHelper.CreateRes(Self,Msg);

		[TMethod(4u)]
		public static Exception CreateResFmt(MetaEStreamError Self,[In] string Msg,[In] params object[] Args) => ExceptionHelper.CreateResFmt(Self,Msg,Args);

		public void Free() => TObjectHelper.Free(this);

		[return: TAliasType(typeof(ClassReference))]
		public ClassReference ClassType() => TObjectHelper.ClassType(this);

		[TMethod(4u)]
		public static string ClassName(MetaEStreamError Self) => TObjectHelper.ClassName(Self);

		[TMethod(4u)]
		public static bool ClassNameIs(MetaEStreamError Self,[In] string Name) => TObjectHelper.ClassNameIs(Self,Name);

		[TMethod(4u)]
		[return: TAliasType(typeof(ClassReference))]
		public static ClassReference ClassParent(MetaEStreamError Self) => TObjectHelper.ClassParent(Self);

		[TMethod(4u)]
		public static Type ClassInfo(MetaEStreamError Self) => TObjectHelper.ClassInfo(Self);

		[TMethod(4u)]
		public static bool InheritsFrom(MetaEStreamError Self,ClassReference AClass) => TObjectHelper.InheritsFrom(Self,AClass);

		[TMethod(4u)]
		public static System.Reflection.MemberInfo MethodAddress(MetaEStreamError Self,[In] string AName) => TObjectHelper.MethodAddress(Self,AName);

		[TMethod(4u)]
		public static string MethodName(MetaEStreamError Self,System.Reflection.MemberInfo ACode) => TObjectHelper.MethodName(Self,ACode);

		public object FieldAddress([In] string AName) => TObjectHelper.FieldAddress(this,AName);

		public void Dispatch(ref object Message) => TObjectHelper.Dispatch(this,ref Message);

		[ComVisible(false)]
		[CLSCompliant(false)]
		public class MetaEStreamError : ClassReference {
			public static MetaEStreamError Instance;

			public MetaEStreamError() => FInstanceTypeHandle = typeof(EStreamError).TypeHandle;

			public virtual object Create() => new EStreamError();

			public virtual object Create(string message) => new EStreamError(message);

			public virtual object Create(string message,Exception innerException) => new EStreamError(message,innerException);

			static MetaEStreamError() {
				Instance = new MetaEStreamError();
				RuntimeHelpers.RunClassConstructor(typeof(EStreamError).TypeHandle);
			}
		}

		static EStreamError() => RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
	}

	[TUnitName("Borland.Vcl.Classes")]
	public class TThreadList {
		/// <summary>
		/// Touch only between LockList and UnlockList.
		/// </summary>
		internal TList FList;
		internal TDuplicates FDuplicates;

		public TThreadList() {
			FList = new TList();
			// New lists start out silently dropping duplicates.
			FDuplicates = TDuplicates.dupIgnore;
		}

		public void Add(object Item) {
			LockList();
			try {
				// dupAccept always appends. Otherwise the linear IndexOf search must miss before
				// the item is appended; on a hit, dupError raises SDuplicateItem and dupIgnore
				// does nothing. Example: with [a] and dupIgnore, Add(a) leaves [a]; with dupAccept
				// it gives [a, a].
				if(Duplicates == TDuplicates.dupAccept || FList.IndexOf(Item) == -1) FList.Add(Item);
				else if(Duplicates == TDuplicates.dupError) TList.Error(Borland.Delphi.Units.System.GetMetaClassOf(FList) as TList.MetaTList,Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts),"Borland.Vcl.RTLConsts:SDuplicateItem"),(int)Item);
			} finally { UnlockList(); }
		}

		public void Clear() {
			LockList();
			try { FList.Clear(); } finally { UnlockList(); }
		}

		/// <summary>
		/// Monitor.Enter is reentrant, so a thread holding the list from LockList can still call
		/// Add, Clear or Remove. Each call needs a matching UnlockList on the same thread.
		/// </summary>
		public TList LockList() {
			Monitor.Enter(this);
			return FList;
		}

		public void Remove(object Item) {
			LockList();
			try { FList.Remove(Item); } finally { UnlockList(); }
		}

		/// <summary>
		/// Monitor.Exit throws SynchronizationLockException when the calling thread does not hold
		/// the lock.
		/// </summary>
		public void UnlockList() => Monitor.Exit(this);

		[System.ComponentModel.Browsable(false)]
		public TDuplicates Duplicates { get { return FDuplicates; } set { FDuplicates = value; } }

		public void Free() => TObjectHelper.Free(this);

		[return: TAliasType(typeof(ClassReference))]
		public ClassReference ClassType() => TObjectHelper.ClassType(this);

		[TMethod(4u)]
		public static string ClassName(MetaTThreadList Self) => TObjectHelper.ClassName(Self);

		[TMethod(4u)]
		public static bool ClassNameIs(MetaTThreadList Self,[In] string Name) => TObjectHelper.ClassNameIs(Self,Name);

		[TMethod(4u)]
		[return: TAliasType(typeof(ClassReference))]
		public static ClassReference ClassParent(MetaTThreadList Self) => TObjectHelper.ClassParent(Self);

		[TMethod(4u)]
		public static Type ClassInfo(MetaTThreadList Self) => TObjectHelper.ClassInfo(Self);

		[TMethod(4u)]
		public static bool InheritsFrom(MetaTThreadList Self,ClassReference AClass) => TObjectHelper.InheritsFrom(Self,AClass);

		[TMethod(4u)]
		public static System.Reflection.MemberInfo MethodAddress(MetaTThreadList Self,[In] string AName) => TObjectHelper.MethodAddress(Self,AName);

		[TMethod(4u)]
		public static string MethodName(MetaTThreadList Self,System.Reflection.MemberInfo ACode) => TObjectHelper.MethodName(Self,ACode);

		public object FieldAddress([In] string AName) => TObjectHelper.FieldAddress(this,AName);

		public void Dispatch(ref object Message) => TObjectHelper.Dispatch(this,ref Message);

		[ComVisible(false)]
		[CLSCompliant(false)]
		public class MetaTThreadList : ClassReference {
			public static MetaTThreadList Instance;

			public MetaTThreadList() => FInstanceTypeHandle = typeof(TThreadList).TypeHandle;

			/// <summary>
			/// Builds the list with the parameterless constructor, so it starts with dupIgnore.
			/// </summary>
			public virtual object Create() => new TThreadList();

			static MetaTThreadList() {
				Instance = new MetaTThreadList();
				RuntimeHelpers.RunClassConstructor(typeof(TThreadList).TypeHandle);
			}
		}

		static TThreadList() => RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
	}

	/// <summary>
	/// Marks TComponentName as an alias whose underlying type is string, as GetImplType reports.
	/// </summary>
	[TAlias(typeof(string))]
	public class TComponentName : TUniqueTypeModifier {
		public static Type GetImplType() => typeof(string);
	}

	/// <summary>
	/// Variant is an alias whose underlying type is object.
	/// </summary>
	[TAlias(typeof(object))]
	public class Variant : TUniqueTypeModifier {
		public static Type GetImplType() => typeof(object);
	}
}

namespace Borland.Delphi {

}
