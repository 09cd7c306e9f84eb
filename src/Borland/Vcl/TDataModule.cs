/*
 * Implements a non-visual container component that keeps its design-time size and offset in custom
 * stream properties, raises OnCreate and OnDestroy, and reports itself to global add and remove
 * hooks. The main constructor takes the global namespace writer lock, calls Classes.AddDataModule,
 * loads inherited resources for descendant classes outside design mode, and then fires OnCreate.
 * Dispose mirrors this under the same lock: it fires OnDestroy, calls RemoveDataModule and
 * disposes the base. An exception from OnCreate is rethrown unless a handler takes it, while one
 * from OnDestroy is never rethrown. Most other members forward to TComponentHelper,
 * TPersistentHelper or TObjectHelper.
 */
namespace Borland.Vcl
{
	using System;
	using System.ComponentModel;
	using System.ComponentModel.Design.Serialization;
	using System.Reflection;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using System.Threading;
	using Borland.Delphi;
	using Borland.Delphi.Units;
	using Borland.Vcl.Units;
	
	[TUnitName("Borland.Vcl.Classes")]
	[ToolboxItem(false)]
	[RootDesignerSerializer("","",false)]
	public class TDataModule : Component, IDisposable, IComponentHost, IPersistentNamed
	{
		/// <summary>
		/// X is the width and Y the height, as ReadWidth and ReadHeight fill them; only streaming
		/// or the DesignSize setter changes them.
		/// </summary>
		internal TPoint FDesignSize;
		
		/// <summary>
		/// X is the horizontal offset and Y the vertical one; both are 0 until streamed or set.
		/// </summary>
		internal TPoint FDesignOffset;
		
		/// <summary>
		/// Each event slot holds one handler, not a list; see the event accessors.
		/// </summary>
		internal TNotifyEvent FOnCreate;
		
		internal TNotifyEvent FOnDestroy;
		
		/// <summary>
		/// Reads the OldCreateOrder identifier and discards it, so the reader moves past the value
		/// and stays aligned with the stream.
		/// </summary>
		internal void IgnoreIdent(TReader Reader)
		{
			Reader.ReadIdent();
		}
		
		/// <summary>
		/// Each Read/Write pair moves one integer between the stream and one coordinate.
		/// DefineProperties binds them by property name, so a pair must stay tied to the same
		/// coordinate.
		/// </summary>
		internal void ReadHeight(TReader Reader)
		{
			this.FDesignSize.Y = Reader.ReadInteger();
		}
		
		internal void ReadHorizontalOffset(TReader Reader)
		{
			this.FDesignOffset.X = Reader.ReadInteger();
		}
		
		internal void ReadVerticalOffset(TReader Reader)
		{
			this.FDesignOffset.Y = Reader.ReadInteger();
		}
		
		internal void ReadWidth(TReader Reader)
		{
			this.FDesignSize.X = Reader.ReadInteger();
		}
		
		internal void WriteWidth(TWriter Writer)
		{
			Writer.WriteInteger(this.FDesignSize.X);
		}
		
		internal void WriteHorizontalOffset(TWriter Writer)
		{
			Writer.WriteInteger(this.FDesignOffset.X);
		}
		
		internal void WriteVerticalOffset(TWriter Writer)
		{
			Writer.WriteInteger(this.FDesignOffset.Y);
		}
		
		internal void WriteHeight(TWriter Writer)
		{
			Writer.WriteInteger(this.FDesignSize.Y);
		}
		
		protected internal virtual void DoCreate()
		{
			if (this.FOnCreate != null)
			{
				try
				{
					this.FOnCreate(this);
				}
				catch (Exception Ex)
				{
					// A thrown object that is not an Exception arrives wrapped in
					// RuntimeWrappedException. Unwrapping it makes CurrentException hold the
					// object actually thrown while HandleCreateException runs.
					object E = Ex is RuntimeWrappedException ? ((RuntimeWrappedException) Ex).WrappedException : Ex;
					Borland.Delphi.Units.System.CurrentException = E;
					if (!HandleCreateException())
					{
						// No handler took the exception, so the bare throw rethrows the original
						// object with its stack intact.
						throw;
					}
					else
					{
						// Cleared only when the handler accepted the exception.
						Borland.Delphi.Units.System.CurrentException = null;
					}
				}
			}
		}
		
		/// <summary>
		/// An OnDestroy exception goes to ApplicationHandleException when that hook is set, and is
		/// otherwise dropped. It is never rethrown from here, so Dispose goes on to unregister the
		/// module.
		/// </summary>
		protected internal virtual void DoDestroy()
		{
			if (this.FOnDestroy != null)
			{
				try
				{
					this.FOnDestroy(this);
				}
				catch (Exception Ex)
				{
					object E = Ex is RuntimeWrappedException ? ((RuntimeWrappedException) Ex).WrappedException : Ex;
					Borland.Delphi.Units.System.CurrentException = E;
					if (Classes.ApplicationHandleException != null)
					{
						Classes.ApplicationHandleException(this);
					}
					Borland.Delphi.Units.System.CurrentException = null;
				}
			}
		}
		
		/// <summary>
		/// Adds five custom properties after the helper's own. Reader procs are registered whatever
		/// the store flag is, so a stream that holds a value is still read even when this instance
		/// would not write it.
		/// </summary>
		protected internal virtual void DefineProperties(TFiler Filer)
		{
			TComponentHelper.DefineProperties(this, Filer);
			// Null when the filer has no ancestor or when the ancestor is not a TDataModule; the
			// Do* helpers then fall back to their no-ancestor rule.
			TDataModule Ancestor = Filer.Ancestor as TDataModule;
			bool StoreHeight = DoWriteHeight(this, Ancestor);
			Filer.DefineProperty("Height", new TReaderProc(ReadHeight), new TWriterProc(WriteHeight), StoreHeight);
			bool StoreHorizontalOffset = DoWriteHorizontalOffset(this, Ancestor);
			Filer.DefineProperty("HorizontalOffset", new TReaderProc(ReadHorizontalOffset), new TWriterProc(WriteHorizontalOffset), StoreHorizontalOffset);
			// Has no writer and a false store flag, so it is only consumed on reading and never
			// written.
			Filer.DefineProperty("OldCreateOrder", new TReaderProc(IgnoreIdent), null, false);
			bool StoreVerticalOffset = DoWriteVerticalOffset(this, Ancestor);
			Filer.DefineProperty("VerticalOffset", new TReaderProc(ReadVerticalOffset), new TWriterProc(WriteVerticalOffset), StoreVerticalOffset);
			bool StoreWidth = DoWriteWidth(this, Ancestor);
			Filer.DefineProperty("Width", new TReaderProc(ReadWidth), new TWriterProc(WriteWidth), StoreWidth);
		}
		
		/// <summary>
		/// With no ancestor the width is always written. With an ancestor it is written only when
		/// it differs: Self.X 300 against Ancestor.X 300 gives false, and Width is left out.
		/// </summary>
		private static bool DoWriteWidth(TDataModule Self, TDataModule Ancestor)
		{
			bool Result = true;
			if (Ancestor != null)
			{
				Result = Self.FDesignSize.X != Ancestor.FDesignSize.X;
			}
			return Result;
		}
		
		/// <summary>
		/// Unlike size, an offset with no ancestor is written only when it is nonzero. For example,
		/// FDesignOffset (0, 40) skips HorizontalOffset and writes VerticalOffset 40.
		/// </summary>
		private static bool DoWriteHorizontalOffset(TDataModule Self, TDataModule Ancestor)
		{
			if (Ancestor != null)
			{
				return Self.FDesignOffset.X != Ancestor.FDesignOffset.X;
			}
			return Self.FDesignOffset.X != 0;
		}
		
		private static bool DoWriteVerticalOffset(TDataModule Self, TDataModule Ancestor)
		{
			if (Ancestor != null)
			{
				return Self.FDesignOffset.Y != Ancestor.FDesignOffset.Y;
			}
			return Self.FDesignOffset.Y != 0;
		}
		
		/// <summary>
		/// Same rule as DoWriteWidth, applied to the Y coordinate.
		/// </summary>
		private static bool DoWriteHeight(TDataModule Self, TDataModule Ancestor)
		{
			bool Result = true;
			if (Ancestor != null)
			{
				Result = Self.FDesignSize.Y != Ancestor.FDesignSize.Y;
			}
			return Result;
		}
		
		/// <summary>
		/// This and the other explicit IPersistentNamed and IComponentHost members call the virtual
		/// method, so overrides in descendants still apply when the module is used through those
		/// interfaces.
		/// </summary>
		void IPersistentNamed.DefineProperties(TFiler Filer)
		{
			DefineProperties(Filer);
		}
		
		/// <summary>
		/// Returns true only when the global hook is assigned and has been called; true tells
		/// DoCreate to swallow the exception. Descendants can override it to change that choice.
		/// </summary>
		protected internal virtual bool HandleCreateException()
		{
			bool Result = false;
			if (Classes.ApplicationHandleException != null)
			{
				Classes.ApplicationHandleException(this);
				Result = true;
				return Result;
			}
			
			return Result;
		}
		
		public TDataModule(Component AOwner)
			: base()
		{
			TComponentHelper.Create(this, AOwner);
			// The GlobalNameSpace writer lock covers registration, resource loading and OnCreate,
			// and the finally releases it even when the constructor throws. int.MaxValue is passed
			// as the wait timeout.
			LockCookie GlobalLockCookie = Classes.GlobalNameSpace.UpgradeToWriterLock(int.MaxValue);try
			{
				if (Classes.AddDataModule != null)
				{
					Classes.AddDataModule(this);
				}
				// Runs only for descendant classes, whose ClassType differs from the TDataModule
				// reference, and only outside design mode. A plain TDataModule, or one being
				// designed, skips both resource loading and OnCreate.
				if ((!Equals(ClassType(), MetaClass.Instance)) && ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0))
				{
					// A false result means no inherited resource was found for the class.
					// EResNotFound is then raised, formatted with the runtime class name.
					if (!Classes.InitInheritedComponent(this, MetaClass.Instance))
					{
						EResNotFound.MetaClass ExceptionClass = EResNotFound.MetaClass.Instance;
						string Msg = Borland.Delphi.Units.System.LoadTypeResString(typeof(RTLConsts), "Borland.Vcl.RTLConsts:SResNotFound");
						object[] Args = new object[]{ClassName(Borland.Delphi.Units.System.GetMetaClassOf(this) as TDataModule.MetaClass)};
						throw EResNotFound.CreateFmt(ExceptionClass, Msg, Args);
					}
					// OnCreate fires only after InitInheritedComponent has succeeded.
					DoCreate();
				}
			}
			finally
			{
				Classes.GlobalNameSpace.DowngradeFromWriterLock(ref GlobalLockCookie);
			}
		}
		
		/// <summary>
		/// Builds an empty module with no lock, no resource loading and no OnCreate. A negative
		/// Dummy also skips AddDataModule, so Dummy -1 yields a module the hook never sees.
		/// </summary>
		[TIdentifier("CreateNew")]
		public TDataModule(Component AOwner, [DefaultParameterValue(0)] int Dummy, [In()] [DefaultParameterValue(TDataModule.DummyParam.Default)] TDataModule.DummyParam Reserved)
			: base()
		{
			TComponentHelper.Create(this, AOwner);
			if ((Classes.AddDataModule != null) && (Dummy >= 0))
			{
				Classes.AddDataModule(this);
			}
		}
		
		protected internal bool Disposed_;
		
		/// <summary>
		/// Disposed_ turns repeat calls into no-ops, and it is set only after the locked block
		/// ends. Inside the lock, OnDestroy runs before RemoveDataModule and before base.Dispose.
		/// </summary>
		public virtual void Dispose()
		{
			if (!Disposed_)
			{
				LockCookie GlobalLockCookie = Classes.GlobalNameSpace.UpgradeToWriterLock(int.MaxValue);try
				{
					DoDestroy();
					if (Classes.RemoveDataModule != null)
					{
						Classes.RemoveDataModule(this);
					}
					base.Dispose();
				}
				finally
				{
					Classes.GlobalNameSpace.DowngradeFromWriterLock(ref GlobalLockCookie);
				}
				Disposed_ = true;
			}
		}
		
		/// <summary>
		/// After the helper's own pass, and only when this module is the root, each owned component
		/// whose HasParent is false goes to Proc. Components that report a parent are not passed
		/// here.
		/// </summary>
		public virtual void GetChildren(TGetChildProc Proc, Component Root)
		{
			int I;
			Component Form;
			TComponentHelper.GetChildren(this, Proc, Root);
			if (Equals(Root, this))
			{
				int LastIndex = TComponentHelper.get_ComponentCount(this) - 1;
				for (I = 0; I <= LastIndex; I++)
				{
					Form = TComponentHelper.get_Components(this, I);
					if (!(Borland.Delphi.Units.System.GetClassHelper(Form, typeof(TComponentHelper)) as IComponentHost).HasParent())
					{
						Proc(Form);
					}
				}
			}
		}
		
		/// <summary>
		/// Hidden from the property browser; the value is streamed only through the
		/// HorizontalOffset and VerticalOffset custom properties, and the setter does no checks.
		/// </summary>
		[Browsable(false)]
		public TPoint DesignOffset
		{
			get
			{
				return FDesignOffset;
			}
			set
			{
				FDesignOffset = value;
			}
		}
		
		/// <summary>
		/// Likewise streamed only as Width and Height; any TPoint is accepted.
		/// </summary>
		[Browsable(false)]
		public TPoint DesignSize
		{
			get
			{
				return FDesignSize;
			}
			set
			{
				FDesignSize = value;
			}
		}
		
		/// <summary>
		/// The get_/set_ pairs are Synchronized, so they lock on this instance.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TNotifyEvent get_OnCreate()
		{
			return FOnCreate;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnCreate(TNotifyEvent Value)
		{
			FOnCreate = Value;
		}
		
		/// <summary>
		/// Keeps one handler, not a multicast list. Adding A and then B leaves only B, and removing
		/// A afterwards does nothing, because remove clears the slot only when given the stored
		/// delegate.
		/// </summary>
		public event TNotifyEvent OnCreate
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnCreate(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if (FOnCreate == value)
				{
					set_OnCreate(null);
				}
			}
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TNotifyEvent get_OnDestroy()
		{
			return FOnDestroy;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnDestroy(TNotifyEvent Value)
		{
			FOnDestroy = Value;
		}
		
		/// <summary>
		/// Same single-handler rule as OnCreate.
		/// </summary>
		public event TNotifyEvent OnDestroy
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnDestroy(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if (FOnDestroy == value)
				{
					set_OnDestroy(null);
				}
			}
		}
		
		[return: TComponentName()]
		protected internal string GetName()
		{
			return TComponentHelper.GetName(this);
		}
		
		[SpecialName()]
		[return: TComponentName()]
		public string get_Name()
		{
			return GetName();
		}
		
		protected internal virtual void SetName([In()] [TComponentName()] string NewName)
		{
			TComponentHelper.SetName(this, NewName);
		}

		void IComponentHost.SetName(string NewName)
		{
			SetName(NewName);
		}

		/// <summary>
		/// Setting the name always goes through the virtual SetName, so an override also sees
		/// renames made through IComponentHost.
		/// </summary>
		[SpecialName()]
		public void set_Name([In()] [TComponentName()] string NewName)
		{
			SetName(NewName);
		}
		
		/// <summary>
		/// Forwards the decision on whether Name is written to the stream.
		/// </summary>
		public bool stored_Name()
		{
			return TComponentHelper.stored_Name(this);
		}
		
		[return: Variant()]
		protected internal object GetTag()
		{
			return TComponentHelper.GetTag(this);
		}
		
		/// <summary>
		/// Untyped variant value held by TComponentHelper; any object can be stored.
		/// </summary>
		[Browsable(true)]
		[Variant()]
		public object Tag
		{
			[return: Variant()]
			get
			{
				return GetTag();
			}
			[param: Variant()]
			set
			{
				SetTag(value);
			}
		}
		
		protected internal void SetTag([Variant()] object Value)
		{
			TComponentHelper.SetTag(this, Value);
		}
		
		protected internal void ChangeName([In()] [TComponentName()] string NewName)
		{
			TComponentHelper.ChangeName(this, NewName);
		}
		
		protected internal virtual Component GetChildOwner()
		{
			return TComponentHelper.GetChildOwner(this);
		}
		
		Component IComponentHost.GetChildOwner()
		{
			return this.GetChildOwner();
		}
		
		protected internal virtual Component GetChildParent()
		{
			return TComponentHelper.GetChildParent(this);
		}
		
		Component IComponentHost.GetChildParent()
		{
			return this.GetChildParent();
		}
		
		protected internal virtual MarshalByRefObject GetOwner()
		{
			return TComponentHelper.GetOwner(this);
		}
		
		MarshalByRefObject IPersistentNamed.GetOwner()
		{
			return this.GetOwner();
		}
		
		protected internal TComponentSite GetSiteObject()
		{
			return TComponentHelper.GetSiteObject(this);
		}
		
		protected internal void HandleDisposed(object Sender, EventArgs Args)
		{
			TComponentHelper.HandleDisposed(this, Sender, Args);
		}
		
		protected internal virtual void Loaded()
		{
			TComponentHelper.Loaded(this);
		}
		
		void IComponentHost.Loaded()
		{
			this.Loaded();
		}
		
		protected internal virtual void Notification(Component AComponent, TOperation Operation)
		{
			TComponentHelper.Notification(this, AComponent, Operation);
		}
		
		void IComponentHost.Notification(Component AComponent, TOperation Operation)
		{
			this.Notification(AComponent, Operation);
		}
		
		protected internal virtual void PaletteCreated()
		{
			TComponentHelper.PaletteCreated(this);
		}
		
		void IComponentHost.PaletteCreated()
		{
			this.PaletteCreated();
		}
		
		protected internal virtual void ReadState(TReader Reader)
		{
			TComponentHelper.ReadState(this, Reader);
		}
		
		void IComponentHost.ReadState(TReader Reader)
		{
			this.ReadState(Reader);
		}
		
		protected internal void SetAncestor(bool Value)
		{
			TComponentHelper.SetAncestor(this, Value);
		}
		
		protected internal void SetDesigning(bool Value, [DefaultParameterValue(true)] bool SetChildren)
		{
			TComponentHelper.SetDesigning(this, Value, SetChildren);
		}
		
		protected internal void SetInline(bool Value)
		{
			TComponentHelper.SetInline(this, Value);
		}
		
		protected internal void SetDesignInstance(bool Value)
		{
			TComponentHelper.SetDesignInstance(this, Value);
		}
		
		protected internal virtual void SetChildOrder(Component Child, int Order)
		{
			TComponentHelper.SetChildOrder(this, Child, Order);
		}
		
		void IComponentHost.SetChildOrder(Component Child, int Order)
		{
			this.SetChildOrder(Child, Order);
		}
		
		protected internal virtual void Updating()
		{
			TComponentHelper.Updating(this);
		}
		
		void IComponentHost.Updating()
		{
			this.Updating();
		}
		
		protected internal virtual void Updated()
		{
			TComponentHelper.Updated(this);
		}
		
		void IComponentHost.Updated()
		{
			this.Updated();
		}
		
		protected internal virtual void ValidateRename(Component AComponent, [In()] string CurName, [In()] string NewName)
		{
			TComponentHelper.ValidateRename(this, AComponent, CurName, NewName);
		}
		
		void IComponentHost.ValidateRename(Component AComponent, string CurName, string NewName)
		{
			this.ValidateRename(AComponent, CurName, NewName);
		}
		
		protected internal virtual void ValidateContainer(Component AComponent)
		{
			TComponentHelper.ValidateContainer(this, AComponent);
		}
		
		void IComponentHost.ValidateContainer(Component AComponent)
		{
			this.ValidateContainer(AComponent);
		}
		
		protected internal virtual void ValidateInsert(Component AComponent)
		{
			TComponentHelper.ValidateInsert(this, AComponent);
		}
		
		void IComponentHost.ValidateInsert(Component AComponent)
		{
			this.ValidateInsert(AComponent);
		}
		
		protected internal virtual void WriteState(TWriter Writer)
		{
			TComponentHelper.WriteState(this, Writer);
		}
		
		void IComponentHost.WriteState(TWriter Writer)
		{
			this.WriteState(Writer);
		}
		
		public void DestroyComponents()
		{
			TComponentHelper.DestroyComponents(this);
		}
		
		public void Destroying()
		{
			TComponentHelper.Destroying(this);
		}
		
		public virtual bool ExecuteAction(TBasicAction Action)
		{
			return TComponentHelper.ExecuteAction(this, Action);
		}
		
		public Component FindComponent([In()] string AName)
		{
			return TComponentHelper.FindComponent(this, AName);
		}
		
		public void FreeNotification(Component AComponent)
		{
			TComponentHelper.FreeNotification(this, AComponent);
		}
		
		public void RemoveFreeNotification(Component AComponent)
		{
			TComponentHelper.RemoveFreeNotification(this, AComponent);
		}
		
		public TComponentEnumerator GetEnumerator()
		{
			return TComponentHelper.GetEnumerator(this);
		}
		
		public virtual Component GetParentComponent()
		{
			return TComponentHelper.GetParentComponent(this);
		}
		
		public virtual string GetNamePath()
		{
			return TComponentHelper.GetNamePath(this);
		}
		
		public virtual bool HasParent()
		{
			return TComponentHelper.HasParent(this);
		}
		
		public void InsertComponent(Component AComponent)
		{
			TComponentHelper.InsertComponent(this, AComponent);
		}
		
		public void RemoveComponent(Component AComponent)
		{
			TComponentHelper.RemoveComponent(this, AComponent);
		}
		
		public virtual void SetParentComponent(Component Value)
		{
			TComponentHelper.SetParentComponent(this, Value);
		}
		
		public void SetSubComponent(bool IsSubComponent)
		{
			TComponentHelper.SetSubComponent(this, IsSubComponent);
		}
		
		public virtual bool UpdateAction(TBasicAction Action)
		{
			return TComponentHelper.UpdateAction(this, Action);
		}
		
		public bool IsImplementorOf([In()] [IInterface()] object I)
		{
			return TComponentHelper.IsImplementorOf(this, I);
		}
		
		public bool ReferenceInterface([In()] [IInterface()] object I, TOperation Operation)
		{
			return TComponentHelper.ReferenceInterface(this, I, Operation);
		}
		
		/// <summary>
		/// Static helpers that act on the component passed in, not on this module.
		/// </summary>
		public static void ChangeComponentName(Component Instance, [In()] string NewName)
		{
			TComponentHelper.ChangeComponentName(Instance, NewName);
		}
		
		public static void SetComponentParent(Component Instance, Component Parent)
		{
			TComponentHelper.SetComponentParent(Instance, Parent);
		}
		
		/// <summary>
		/// Copying in either direction is handled by TPersistentHelper.
		/// </summary>
		protected internal virtual void AssignTo(MarshalByRefObject Dest)
		{
			TPersistentHelper.AssignTo(this, Dest);
		}
		
		void IPersistentNamed.AssignTo(MarshalByRefObject Dest)
		{
			this.AssignTo(Dest);
		}
		
		public virtual void Assign(MarshalByRefObject Source)
		{
			TPersistentHelper.Assign(this, Source);
		}
		
		public virtual IDesignerNotify GetRootDesigner()
		{
			return TPersistentHelper.GetRootDesigner(this);
		}
		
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
		/// Class-level queries take the MetaClass singleton as Self and forward it to
		/// TObjectHelper.
		/// </summary>
		[TMethod(4u)]
		public static string ClassName(TDataModule.MetaClass Self)
		{
			return TObjectHelper.ClassName(Self);
		}
		
		[TMethod(4u)]
		public static bool ClassNameIs(TDataModule.MetaClass Self, [In()] string Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}
		
		[TMethod(4u)]
		[return: TAliasType(typeof(ClassReference))]
		public static ClassReference ClassParent(TDataModule.MetaClass Self)
		{
			return TObjectHelper.ClassParent(Self);
		}
		
		[TMethod(4u)]
		public static Type ClassInfo(TDataModule.MetaClass Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}
		
		[TMethod(4u)]
		public static bool InheritsFrom(TDataModule.MetaClass Self, ClassReference AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
		}
		
		[TMethod(4u)]
		public static MemberInfo MethodAddress(TDataModule.MetaClass Self, [In()] string AName)
		{
			return TObjectHelper.MethodAddress(Self, AName);
		}
		
		[TMethod(4u)]
		public static string MethodName(TDataModule.MetaClass Self, MemberInfo ACode)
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
		/// Runs the Classes class constructor first, so GlobalNameSpace and the Classes hooks are
		/// initialized before any instance is built.
		/// </summary>
		static TDataModule()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Classes).TypeHandle);
		}
		
		[CLSCompliant(false)]
		[ComVisible(false)]
		public class MetaClass : ClassReference
		{
			public static TDataModule.MetaClass Instance;
			
			public MetaClass()
			{
				FInstanceTypeHandle = typeof(TDataModule).TypeHandle;
			}
			
			static MetaClass()
			{
				Instance = new TDataModule.MetaClass();
				RuntimeHelpers.RunClassConstructor(typeof(TDataModule).TypeHandle);
			}
			
			public virtual object CreateInstance(Component AOwner)
			{
				object Result;
				Result = (object) new TDataModule(AOwner);
				return Result;
			}
			
			public virtual object CreateNewInstance(Component AOwner, [DefaultParameterValue(0)] int Dummy, [In()] [DefaultParameterValue(TDataModule.DummyParam.Default)] TDataModule.DummyParam Reserved)
			{
				object Result;
				Result = (object) new TDataModule(AOwner, Dummy, Reserved);
				return Result;
			}
			
			/// <summary>
			/// Passes the class reference itself as Self, with the register flag and both IDs, to
			/// TComponentHelper.
			/// </summary>
			protected internal virtual void UpdateRegistry(bool Register, [In()] string ClassID, [In()] string ProgID)
			{
				TComponentHelper.UpdateRegistry(this, Register, ClassID, ProgID);
			}
		}

		/// <summary>
		/// Has a single member and serves only as the default of the Reserved parameter in the
		/// CreateNew signature.
		/// </summary>
		public enum DummyParam : byte
		{
			Default = 0,
		}
	}
	
	/// <summary>
	/// Exception raised by the main constructor when no inherited resource is found. Its Create*
	/// statics forward to ExceptionHelper, and the MetaClass argument selects the class to build.
	/// </summary>
	[TUnitName("Borland.Vcl.Classes")]
	public class EResNotFound : Exception
	{
		[TMethod(4u)]
		public static Exception CreateFmt(EResNotFound.MetaClass Self, [In()] string Msg, [In()] params object[] Args)
		{
			return ExceptionHelper.CreateFmt(Self, Msg, Args);
		}
		
		[TMethod(4u)]
		public static Exception CreateHelp(EResNotFound.MetaClass Self, [In()] string Msg, int AHelpContext)
		{
			return ExceptionHelper.CreateHelp(Self, Msg, AHelpContext);
		}
		
		[TMethod(4u)]
		public static Exception CreateFmtHelp(EResNotFound.MetaClass Self, [In()] string Msg, [In()] object[] Args, int AHelpContext)
		{
			return ExceptionHelper.CreateFmtHelp(Self, Msg, Args, AHelpContext);
		}
		
		[TMethod(4u)]
		public static Exception CreateRes(EResNotFound.MetaClass Self, [In()] string Msg)
		{
			return ExceptionHelper.CreateRes(Self, Msg);
		}
		
		[TMethod(4u)]
		public static Exception CreateResFmt(EResNotFound.MetaClass Self, [In()] string Msg, [In()] params object[] Args)
		{
			return ExceptionHelper.CreateResFmt(Self, Msg, Args);
		}
		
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
		public static string ClassName(EResNotFound.MetaClass Self)
		{
			return TObjectHelper.ClassName(Self);
		}
		
		[TMethod(4u)]
		public static bool ClassNameIs(EResNotFound.MetaClass Self, [In()] string Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}
		
		[TMethod(4u)]
		[return: TAliasType(typeof(ClassReference))]
		public static ClassReference ClassParent(EResNotFound.MetaClass Self)
		{
			return TObjectHelper.ClassParent(Self);
		}
		
		[TMethod(4u)]
		public static Type ClassInfo(EResNotFound.MetaClass Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}
		
		[TMethod(4u)]
		public static bool InheritsFrom(EResNotFound.MetaClass Self, ClassReference AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
		}
		
		[TMethod(4u)]
		public static MemberInfo MethodAddress(EResNotFound.MetaClass Self, [In()] string AName)
		{
			return TObjectHelper.MethodAddress(Self, AName);
		}
		
		[TMethod(4u)]
		public static string MethodName(EResNotFound.MetaClass Self, MemberInfo ACode)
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
		
		static EResNotFound()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Classes).TypeHandle);
		}
		
		public EResNotFound()
		{
		}
		
		/// <summary>
		/// These constructors mirror Exception's, and the three MetaClass.CreateInstance overloads
		/// call them one for one.
		/// </summary>
		public EResNotFound(string message)
			: base(message)
		{
		}
		
		public EResNotFound(string message, Exception innerException)
			: base(message, innerException)
		{
		}
		
		[CLSCompliant(false)]
		[ComVisible(false)]
		public class MetaClass : ClassReference
		{
			public static EResNotFound.MetaClass Instance;
			
			public MetaClass()
			{
				FInstanceTypeHandle = typeof(EResNotFound).TypeHandle;
			}
			
			static MetaClass()
			{
				Instance = new EResNotFound.MetaClass();
				RuntimeHelpers.RunClassConstructor(typeof(EResNotFound).TypeHandle);
			}
			
			public virtual object CreateInstance()
			{
				object result = default(object);
				result = (object) new EResNotFound();
				return result;
			}
			
			public virtual object CreateInstance(string message)
			{
				object result = default(object);
				result = (object) new EResNotFound(message);
				return result;
			}
			
			public virtual object CreateInstance(string message, Exception innerException)
			{
				object result = default(object);
				result = (object) new EResNotFound(message, innerException);
				return result;
			}
		}
	}
}
