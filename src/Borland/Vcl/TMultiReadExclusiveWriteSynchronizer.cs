/*
 * Wraps System.Threading.ReaderWriterLock behind the IReadWriteSync calls, so many threads may
 * read together while a writer holds the lock alone. Callers pair BeginRead with EndRead and
 * BeginWrite with EndWrite on the same thread, because the lock tracks ownership per thread. Each
 * Begin call waits with no timeout. RevisionLevel exposes the lock's writer sequence number, which
 * advances as writer locks are taken. The remaining methods forward Delphi-style object and class
 * queries to TObjectHelper, using the nested __Class singleton as the class reference.
 */
namespace Borland.Vcl
{
	using System.Threading;
	using System.Reflection;
	using System.ComponentModel;
	using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using Borland.Delphi;
    using Borland.Vcl.Units;

	/// <summary>Description for TMultiReadExclusiveWriteSynchronizer.</summary>
	[TUnitName("Borland.Vcl.SysUtils")]
    public class TMultiReadExclusiveWriteSynchronizer : IReadWriteSync
    {
		/// <summary>Description for FReaderWriterLock.</summary>
		internal ReaderWriterLock FReaderWriterLock;
		
		/// <summary>Class reference type for TMultiReadExclusiveWriteSynchronizer.</summary>
		[ComVisible(false)]
		[CLSCompliant(false)]
		public class __Class : global::Borland.Delphi.ClassReference
		{
			public __Class()
			{
				// Only the instance type is recorded; this constructor assigns no FClassParent.
				this.FInstanceTypeHandle = typeof(global::Borland.Vcl.TMultiReadExclusiveWriteSynchronizer).TypeHandle;
			}
			
			static __Class()
			{
				__Class.Instance = new __Class();
				// Forces the synchronizer's own static constructor, which initializes the SysUtils
				// unit.
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.TMultiReadExclusiveWriteSynchronizer).TypeHandle);
			}
			
			public static __Class Instance;
			
			/// <summary>Description for VirtualCreateInstance.</summary>
			public virtual object VirtualCreateInstance()
			{
				return new global::Borland.Vcl.TMultiReadExclusiveWriteSynchronizer();
			}
		}
		
		/// <summary>Description for GetRevisionLevel.</summary>
		internal int GetRevisionLevel()
		{
			// WriterSeqNum increases whenever a writer lock is acquired, so two readings that
			// differ show that some writer ran in between.
			return this.FReaderWriterLock.WriterSeqNum;
		}
		
		/// <summary>Description for Create.</summary>
		public TMultiReadExclusiveWriteSynchronizer()
		{
			// Each synchronizer owns its own lock, so separate instances never block each other.
			this.FReaderWriterLock = new global::System.Threading.ReaderWriterLock();
		}
		
		/// <summary>Description for BeginRead.</summary>
		public void BeginRead()
		{
			// -1 means wait without a timeout, so a reader blocks for as long as a writer holds
			// the lock.
			this.FReaderWriterLock.AcquireReaderLock(-1);
		}
		
		/// <summary>Description for EndRead.</summary>
		public void EndRead()
		{
			// Must follow a matching BeginRead on the same thread; ReaderWriterLock raises an
			// ApplicationException when the calling thread holds no reader lock.
			this.FReaderWriterLock.ReleaseReaderLock();
		}
		
		/// <summary>Description for BeginWrite.</summary>
		public bool BeginWrite()
		{
			// Blocks with no timeout until no other thread holds a reader or writer lock.
			this.FReaderWriterLock.AcquireWriterLock(-1);
			// After a successful acquire this reports true, telling the caller that this thread
			// now holds the write lock.
			return this.FReaderWriterLock.IsWriterLockHeld;
		}
		
		/// <summary>Description for EndWrite.</summary>
		public void EndWrite()
		{
			// Releases one level of the writer lock; a thread that called BeginWrite several times
			// needs the same number of EndWrite calls.
			this.FReaderWriterLock.ReleaseWriterLock();
		}
		
		/// <summary>Description for Property RevisionLevel.</summary>
		[Browsable(false)]
		public int RevisionLevel
		{
			get
			{
				return this.GetRevisionLevel();
			}
		}
		
		static TMultiReadExclusiveWriteSynchronizer()
		{
			// Runs the SysUtils unit's static initialization before this class is first used.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.SysUtils).TypeHandle);
		}
		
		/// <summary>
		/// Description for <see cref="M:Borland.Delphi.Units.TObject.Free" />.
		/// </summary>
		public void Free()
		{
			// Forwards to TObjectHelper, which gives this type the Delphi TObject operations it
			// does not inherit.
			global::Borland.Delphi.TObjectHelper.Free(this);
		}
		
		/// <summary>
		/// Description for <see cref="M:Borland.Delphi.Units.TObject.ClassType" />.
		/// </summary>
		[return:TAliasType(typeof(global::Borland.Delphi.ClassReference))]
		public global::Borland.Delphi.ClassReference ClassType()
		{
			return global::Borland.Delphi.TObjectHelper.ClassType(this);
		}
		
		/// <summary>
		/// Description for <see cref="M:Borland.Delphi.Units.TObject.FieldAddress(System.String)" />.
		/// </summary>
		public object FieldAddress([global::System.Runtime.InteropServices.InAttribute] string @AName)
		{
			return global::Borland.Delphi.TObjectHelper.FieldAddress(this, @AName);
		}
		
		/// <summary>
		/// Description for <see cref="M:Borland.Delphi.Units.TObject.Dispatch(System.Object@)" />.
		/// </summary>
		public void Dispatch(ref object @Message)
		{
			global::Borland.Delphi.TObjectHelper.Dispatch(this, ref @Message);
		}
		
		/// <summary>
		/// Description for <see cref="M:Borland.Delphi.Units.TObject.ClassName(Borland.Vcl.TMultiReadExclusiveWriteSynchronizer.__Class)" />.
		/// </summary>
		[TMethod(4u)]
		public static string @ClassName(__Class @Self)
		{
			// The class-level methods from here on take the class reference as Self and pass it
			// unchanged to TObjectHelper.
			return global::Borland.Delphi.TObjectHelper.ClassName(@Self);
		}
		
		/// <summary>
		/// Description for <see cref="M:Borland.Delphi.Units.TObject.ClassNameIs(Borland.Vcl.TMultiReadExclusiveWriteSynchronizer.__Class,System.String)" />.
		/// </summary>
		[TMethod(4u)]
		public static bool @ClassNameIs(__Class @Self, [global::System.Runtime.InteropServices.InAttribute] string @Name)
		{
			return global::Borland.Delphi.TObjectHelper.ClassNameIs(@Self, @Name);
		}
		
		/// <summary>
		/// Description for <see cref="M:Borland.Delphi.Units.TObject.ClassParent(Borland.Vcl.TMultiReadExclusiveWriteSynchronizer.__Class)" />.
		/// </summary>
		[return:TAliasType(typeof(global::Borland.Delphi.ClassReference))]
		[TMethod(4u)]
		public static global::Borland.Delphi.ClassReference ClassParent(__Class @Self)
		{
			return global::Borland.Delphi.TObjectHelper.ClassParent(@Self);
		}
		
		/// <summary>
		/// Description for <see cref="M:Borland.Delphi.Units.TObject.ClassInfo(Borland.Vcl.TMultiReadExclusiveWriteSynchronizer.__Class)" />.
		/// </summary>
		[TMethod(4u)]
		public static global::System.Type ClassInfo(__Class @Self)
		{
			return global::Borland.Delphi.TObjectHelper.ClassInfo(@Self);
		}
		
		/// <summary>
		/// Description for <see cref="M:Borland.Delphi.Units.TObject.InheritsFrom(Borland.Vcl.TMultiReadExclusiveWriteSynchronizer.__Class,Borland.Delphi.TClass)" />.
		/// </summary>
		[TMethod(4u)]
		public static bool @InheritsFrom(__Class @Self, global::Borland.Delphi.ClassReference @AClass)
		{
			return global::Borland.Delphi.TObjectHelper.InheritsFrom(@Self, @AClass);
		}
		
		/// <summary>
		/// Description for <see cref="M:Borland.Delphi.Units.TObject.MethodAddress(Borland.Vcl.TMultiReadExclusiveWriteSynchronizer.__Class,System.String)" />.
		/// </summary>
		[TMethod(4u)]
		public static global::System.Reflection.MemberInfo @MethodAddress(__Class @Self, [global::System.Runtime.InteropServices.InAttribute] string @AName)
		{
			return global::Borland.Delphi.TObjectHelper.MethodAddress(@Self, @AName);
		}
		
		/// <summary>
		/// Description for <see cref="M:Borland.Delphi.Units.TObject.MethodName(Borland.Vcl.TMultiReadExclusiveWriteSynchronizer.__Class,System.Reflection.MemberInfo)" />.
		/// </summary>
		[TMethod(4u)]
		public static string @MethodName(__Class @Self, global::System.Reflection.MemberInfo @ACode)
		{
			return global::Borland.Delphi.TObjectHelper.MethodName(@Self, @ACode);
		}
	}
}
