/*
 * Keeps an ordered list of contained actions together with an optional image list, and passes
 * change, state, shortcut, execute and update requests to those actions or to single handlers.
 * Actions join through AddAction and leave through RemoveAction, and each joining action gets a
 * free notification so that Notification can drop it when it is freed. The image list is watched
 * through a TChangeLink whose handler forwards to Change, so an image change reaches every action.
 * SetState walks the actions to save, force or restore their Enabled flags. Most remaining members
 * are one-line forwards to TComponentHelper, TPersistentHelper or TObjectHelper.
 */
using System;
using Borland.Delphi;
using Borland.Vcl;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace Borland.Vcl
{
	/// <summary>
	/// Owns FActions and FImageChangeLink, and frees both in Dispose.
	/// </summary>
	[RootDesignerSerializer("", "", false)]
	[TUnitName("Borland.Vcl.ActnList")]
	public class TCustomActionList : System.ComponentModel.Component, IDisposable, IComponentHost, IPersistentNamed
	{
		/// <summary>
		/// Ordered list of the owned actions; position in this list is the action index used by the
		/// indexer and by SetChildOrder.
		/// </summary>
		internal TList FActions;
		/// <summary>
		/// Created in the constructor with ImageListChange as its handler, then registered with
		/// whichever image list SetImages installs.
		/// </summary>
		internal TChangeLink FImageChangeLink;
		internal TCustomImageList FImages;
		internal TNotifyEvent FOnChange;
		internal TActionEvent FOnExecute;
		internal TActionEvent FOnUpdate;
		/// <summary>
		/// Starts as asNormal and is changed only through SetState, which also rewrites each
		/// action's Enabled flag.
		/// </summary>
		internal TActionListState FState;
		internal TNotifyEvent FOnStateChange;
		/// <summary>
		/// Set at the end of Dispose so that a second Dispose call does nothing.
		/// </summary>
		protected internal bool Disposed_;

		internal TContainedAction GetAction(int Index)
		{
			return (FActions[Index] as TContainedAction);
		}

		internal int GetActionCount()
		{
			return FActions.Count;
		}

		/// <summary>
		/// Copies Value's properties into the action already at Index through Assign; the list
		/// entry itself is not replaced.
		/// </summary>
		internal void SetAction(int Index, TContainedAction Value)
		{
			(FActions[Index] as TContainedAction).Assign(Value);
		}

		/// <summary>
		/// The link passes the image list as Sender, so a notice from a list that is no longer the
		/// current Images is ignored.
		/// </summary>
		internal void ImageListChange(object Sender)
		{
			if (object.Equals(Sender, this.Images))
			{
				Change();
			}
		}

		/// <summary>
		/// Runs the unit's class constructor first, then groups this class's descendants with
		/// TControl's class through GroupDescendentsWith.
		/// </summary>
		static TCustomActionList()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ActnList).TypeHandle);
			Borland.Vcl.Units.Classes.GroupDescendentsWith(MetaTCustomActionList.Instance, TControl.ControlClass.Instance);
		}

		/// <summary>
		/// Duplicates are not checked, so adding the same action twice puts it in the list twice.
		/// FreeNotification makes the action's destruction call Notification with opRemove, which
		/// removes it again.
		/// </summary>
		protected internal void AddAction(TContainedAction Action)
		{
			FActions.Add(Action);
			Action.FActionList = this;
			Action.FreeNotification(this);
		}

		/// <summary>
		/// The back-reference is cleared only when Remove found the action, so removing an action
		/// that isn't in the list leaves its FActionList untouched.
		/// </summary>
		protected internal void RemoveAction(TContainedAction Action)
		{
			if (FActions.Remove(Action) >= 0)
			{
				Action.FActionList = null;
			}
		}

		/// <summary>
		/// Order is fixed: first the list's own OnChange, then each action's Change in index order,
		/// then a designer notice. An empty list skips the loop.
		/// </summary>
		protected internal virtual void Change()
		{
			if (FOnChange != null)
				FOnChange(this);
			int limit;
			int index;
			index = 0;
			limit = FActions.Count - 1;
			if (limit >= index)
			{
				// limit becomes Count, so the do-while visits indices 0 through Count-1. With 3
				// actions, limit goes 2, then 3, and index runs 0, 1, 2.
				limit = limit + 1;
				do
				{
					(FActions.List[index] as TContainedAction).Change();
					index = index + 1;
				} while (!(index == limit));
			}
			// Marks the form modified only at design time, and only when the owner is a TForm that
			// has a designer attached.
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0
			    && TComponentHelper.get_Owner(this) is TForm
			    && (TComponentHelper.get_Owner(this) as TForm).Designer != null)
			{
				(TComponentHelper.get_Owner(this) as TForm).Designer.Modified();
			}
		}

		protected internal virtual void Notification(System.ComponentModel.Component AComponent, TOperation Operation)
		{
			// The helper's base handling runs before the list clears its own references.
			TComponentHelper.Notification(this, AComponent, Operation);
			if (Operation == TOperation.opRemove)
			{
				// Setting Images to null goes through SetImages, which unregisters the change link
				// from the image list that is going away.
				if (Equals(AComponent, this.Images))
					this.Images = null;
				else
				{
					if (AComponent is TContainedAction)
						this.RemoveAction(AComponent as TContainedAction);
				}
			}
		}

		void IComponentHost.Notification(System.ComponentModel.Component AComponent, TOperation Operation)
		{
			this.Notification(AComponent, Operation);
		}

		/// <summary>
		/// Components that are not in FActions are ignored; for members, set_Index moves the action
		/// to the given Order.
		/// </summary>
		protected internal virtual void SetChildOrder(System.ComponentModel.Component Component, int Order)
		{
			if (FActions.IndexOf(Component) >= 0)
				((TContainedAction)Component).set_Index(Order);
		}

		void IComponentHost.SetChildOrder(System.ComponentModel.Component Component, int Order)
		{
			this.SetChildOrder(Component, Order);
		}

		/// <summary>
		/// Unregisters the link from the old list before storing the new one, and registers with
		/// the new list plus a free notification so its removal arrives in Notification. Passing
		/// null just detaches.
		/// </summary>
		protected internal virtual void SetImages(TCustomImageList Value)
		{
			if (Images != null)
				Images.UnRegisterChanges(FImageChangeLink);
			FImages = Value;
			if (Images != null)
			{
				Images.RegisterChanges(FImageChangeLink);
				Images.FreeNotification(this);
			}
		}

		/// <summary>
		/// Assigning the current state does nothing and fires no event.
		/// </summary>
		protected internal virtual void SetState([In] TActionListState Value)
		{
			if (FState != Value)
			{
				int limit;
				TCustomAction action;
				int index;
				TActionListState OldState;
				OldState = FState;
				// FState is stored before the loop, so the actions and OnStateChange already see
				// the new state.
				FState = Value;
				// Switching to asSuspended changes no action and does not fire OnStateChange.
				if (State != TActionListState.asSuspended)
				{
					index = 0;
					limit = FActions.Count - 1;
					if (limit >= index)
					{
						limit = limit + 1;
						do
						{
							action = FActions.List[index] as TCustomAction;
							switch (Value)
							{
								case TActionListState.asNormal:
									// Enabled is restored only when leaving asSuspendedEnabled,
									// and only for entries that are TCustomAction. Update then
									// runs on every action. Example: an action that was disabled
									// is saved as false and forced to true on suspend, then set
									// back to false here before its Update.
									if (action != null && OldState == TActionListState.asSuspendedEnabled)
									{
										TCustomAction target = action;
										target.Enabled = target.SavedEnabledState;
									}
									(FActions.List[index] as TContainedAction).Update();
									break;
								case TActionListState.asSuspendedEnabled:
									// Saves each action's Enabled into SavedEnabledState and
									// forces Enabled to true, so the asNormal branch can later put
									// it back.
									if (action != null && Value == TActionListState.asSuspendedEnabled)
									{
										TCustomAction target = action;
										target.SavedEnabledState = target.Enabled;
										target.Enabled = true;
									}
									break;
							}
							index = index + 1;
						} while (!(index == limit));
					}
					// Fires after every action has been adjusted, for any new state other than
					// asSuspended.
					if (FOnStateChange != null)
						FOnStateChange(this);
				}
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TNotifyEvent get_OnChange()
		{
			return FOnChange;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnChange(TNotifyEvent Value)
		{
			FOnChange = Value;
		}

		[Browsable(false)]
		protected internal event TNotifyEvent OnChange
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { set_OnChange(value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { if (FOnChange == value) set_OnChange(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TActionEvent get_OnExecute()
		{
			return FOnExecute;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnExecute(TActionEvent Value)
		{
			FOnExecute = Value;
		}

		[Browsable(false)]
		protected internal event TActionEvent OnExecute
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { set_OnExecute(value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { if (FOnExecute == value) set_OnExecute(null); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TActionEvent get_OnUpdate()
		{
			return FOnUpdate;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnUpdate(TActionEvent Value)
		{
			FOnUpdate = Value;
		}

		[Browsable(false)]
		protected internal event TActionEvent OnUpdate
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { set_OnUpdate(value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { if (FOnUpdate == value) set_OnUpdate(null); }
		}

		/// <summary>
		/// The helper's component setup runs before the fields are created, and the link's handler
		/// is wired before any image list can register it.
		/// </summary>
		public TCustomActionList(System.ComponentModel.Component AOwner) : base()
		{
			TComponentHelper.Create(this, AOwner);
			FActions = new TList();
			FImageChangeLink = new TChangeLink();
			FImageChangeLink.set_OnChange(new TNotifyEvent(ImageListChange));
			FState = TActionListState.asNormal;
		}

		/// <summary>
		/// Actions are freed from the end of the list. The loop ends only because freeing an action
		/// takes it out of FActions, through its free notification leading to RemoveAction.
		/// </summary>
		public virtual void Dispose()
		{
			if (!Disposed_)
			{
				FImageChangeLink.Free();
				while (FActions.Count > 0)
					(FActions.Last() as TContainedAction).Free();
				FActions.Free();
				base.Dispose();
				Disposed_ = true;
			}
		}

		/// <summary>
		/// Returns false when there is no OnExecute handler; otherwise the handler decides through
		/// the ref Result. UpdateAction below works the same way with OnUpdate.
		/// </summary>
		public virtual bool ExecuteAction(TBasicAction Action)
		{
			bool Result = false;
			if (FOnExecute != null)
				FOnExecute(Action, ref Result);
			return Result;
		}

		/// <summary>
		/// Passes Proc only the actions whose owner is Root, in list order; actions owned by
		/// another component are skipped.
		/// </summary>
		public virtual void GetChildren(TGetChildProc Proc, System.ComponentModel.Component Root)
		{
			int limit;
			TCustomAction action;
			int index;
			index = 0;
			limit = FActions.Count - 1;
			if (limit >= index)
			{
				limit = limit + 1;
				do
				{
					action = FActions.List[index] as TCustomAction;
					if (Equals(TComponentHelper.get_Owner(action), Root))
						Proc(action);
					index = index + 1;
				} while (!(index == limit));
			}
		}

		public TActionListEnumerator GetEnumerator()
		{
			return new TActionListEnumerator(this);
		}

		[UIPermission(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
		public bool IsShortCut(ref TWMKey Message)
		{
			bool Result = false;
			TCustomAction Action;
			int limit, index;
			TShortCut ShortCutVal;
			TShiftState ShiftState;
			// Builds the shortcut value from the key's shift state and character code; zero means
			// there is no shortcut and no action is checked.
			ShiftState = Borland.Vcl.Units.Forms.KeyDataToShiftState((int)Message.KeyData);
			ShortCutVal = Borland.Vcl.Units.Menus.ShortCut(Message.CharCode, ShiftState);
			if ((int)ShortCutVal != 0)
			{
				index = 0;
				limit = FActions.Count - 1;
				if (limit >= index)
				{
					limit = limit + 1;
					do
					{
						Action = FActions.List[index] as TCustomAction;
						if (Action is TCustomAction)
						{
							// An action matches on its primary ShortCut or on any entry of its
							// SecondaryShortCuts when that collection exists.
							if (Action.ShortCut == ShortCutVal
							    || (Action.FSecondaryShortCuts != null &&
							        Action.SecondaryShortCuts.IndexOfShortCut(ShortCutVal) != -1))
							{
								// The first matching action in list order ends the search. Its
								// HandleShortCut result is returned even when false, so later
								// actions with the same shortcut are never tried.
								Result = Action.HandleShortCut();
								return Result;
							}
						}
						index = index + 1;
					} while (!(index == limit));
				}
			}
			Result = false;
			return Result;
		}

		public virtual bool UpdateAction(TBasicAction Action)
		{
			bool Result = false;
			if (FOnUpdate != null)
				FOnUpdate(Action, ref Result);
			return Result;
		}

		/// <summary>
		/// Exposed as the Actions indexer; the getter returns null for an entry that is not a
		/// TContainedAction, and the setter copies rather than replaces.
		/// </summary>
		[IndexerName("Actions")]
		[Browsable(false)]
		public TContainedAction this[int Index]
		{
			get { return GetAction(Index); }
			set { SetAction(Index, value); }
		}

		[Browsable(false)]
		public int ActionCount
		{
			get { return GetActionCount(); }
		}

		[Browsable(false)]
		public TCustomImageList Images
		{
			get { return FImages; }
			set { SetImages(value); }
		}

		[Browsable(false)]
		public TActionListState State
		{
			get { return FState; }
			[param: In] set { SetState(value); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TNotifyEvent get_OnStateChange()
		{
			return FOnStateChange;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnStateChange(TNotifyEvent Value)
		{
			FOnStateChange = Value;
		}

		[Browsable(false)]
		public event TNotifyEvent OnStateChange
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { set_OnStateChange(value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { if (FOnStateChange == value) set_OnStateChange(null); }
		}

		/// <summary>
		/// From here on, the name, tag, streaming, ownership and class-reference members forward to
		/// TComponentHelper, TPersistentHelper or TObjectHelper. The explicit interface versions
		/// call the protected virtuals, so overrides in descendants also apply when the list is
		/// reached through IComponentHost or IPersistentNamed.
		/// </summary>
		[return: TComponentName]
		protected internal string GetName()
		{
			return TComponentHelper.GetName(this);
		}

		[SpecialName]
		[return: TComponentName]
		public string get_Name()
		{
			return GetName();
		}

		protected internal virtual void SetName([In, TComponentName] string NewName)
		{
			TComponentHelper.SetName(this, NewName);
		}

		void IComponentHost.SetName(string NewName)
		{
			this.SetName(NewName);
		}

		[SpecialName]
		public void set_Name([In, TComponentName] string NewName)
		{
			SetName(NewName);
		}

		/// <summary>
		/// Tells streaming whether Name should be written; the decision belongs to
		/// TComponentHelper.
		/// </summary>
		public bool stored_Name()
		{
			return TComponentHelper.stored_Name(this);
		}

		[return: Variant]
		protected internal object GetTag()
		{
			return TComponentHelper.GetTag(this);
		}

		[Browsable(true)]
		[Variant]
		public object Tag
		{
			[return: Variant]
			get { return GetTag(); }
			[param: Variant] set { SetTag(value); }
		}

		protected internal void SetTag([Variant] object Value)
		{
			TComponentHelper.SetTag(this, Value);
		}

		protected internal void ChangeName([In, TComponentName] string NewName)
		{
			TComponentHelper.ChangeName(this, NewName);
		}

		protected internal virtual void DefineProperties(TFiler Filer)
		{
			TComponentHelper.DefineProperties(this, Filer);
		}

		void IPersistentNamed.DefineProperties(TFiler Filer)
		{
			this.DefineProperties(Filer);
		}

		protected internal virtual System.ComponentModel.Component GetChildOwner()
		{
			return TComponentHelper.GetChildOwner(this);
		}

		System.ComponentModel.Component IComponentHost.GetChildOwner()
		{
			return this.GetChildOwner();
		}

		protected internal virtual System.ComponentModel.Component GetChildParent()
		{
			return TComponentHelper.GetChildParent(this);
		}

		System.ComponentModel.Component IComponentHost.GetChildParent()
		{
			return this.GetChildParent();
		}

		protected internal virtual System.MarshalByRefObject GetOwner()
		{
			return TComponentHelper.GetOwner(this);
		}

		System.MarshalByRefObject IPersistentNamed.GetOwner()
		{
			return this.GetOwner();
		}

		protected internal TComponentSite GetSiteObject()
		{
			return TComponentHelper.GetSiteObject(this);
		}

		protected internal void HandleDisposed(object Sender, System.EventArgs Args)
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

		protected internal virtual void ValidateRename(System.ComponentModel.Component AComponent,
			[In] string CurName, [In] string NewName)
		{
			TComponentHelper.ValidateRename(this, AComponent, CurName, NewName);
		}

		void IComponentHost.ValidateRename(System.ComponentModel.Component AComponent, string CurName,
			string NewName)
		{
			this.ValidateRename(AComponent, CurName, NewName);
		}

		protected internal virtual void ValidateContainer(System.ComponentModel.Component AComponent)
		{
			TComponentHelper.ValidateContainer(this, AComponent);
		}

		void IComponentHost.ValidateContainer(System.ComponentModel.Component AComponent)
		{
			this.ValidateContainer(AComponent);
		}

		protected internal virtual void ValidateInsert(System.ComponentModel.Component AComponent)
		{
			TComponentHelper.ValidateInsert(this, AComponent);
		}

		void IComponentHost.ValidateInsert(System.ComponentModel.Component AComponent)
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

		public System.ComponentModel.Component FindComponent([In] string AName)
		{
			return TComponentHelper.FindComponent(this, AName);
		}

		public void FreeNotification(System.ComponentModel.Component AComponent)
		{
			TComponentHelper.FreeNotification(this, AComponent);
		}

		public void RemoveFreeNotification(System.ComponentModel.Component AComponent)
		{
			TComponentHelper.RemoveFreeNotification(this, AComponent);
		}

		public virtual System.ComponentModel.Component GetParentComponent()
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

		public void InsertComponent(System.ComponentModel.Component AComponent)
		{
			TComponentHelper.InsertComponent(this, AComponent);
		}

		public void RemoveComponent(System.ComponentModel.Component AComponent)
		{
			TComponentHelper.RemoveComponent(this, AComponent);
		}

		public virtual void SetParentComponent(System.ComponentModel.Component Value)
		{
			TComponentHelper.SetParentComponent(this, Value);
		}

		public void SetSubComponent(bool IsSubComponent)
		{
			TComponentHelper.SetSubComponent(this, IsSubComponent);
		}

		public bool IsImplementorOf([In, IInterface] object I)
		{
			return TComponentHelper.IsImplementorOf(this, I);
		}

		public bool ReferenceInterface([In, IInterface] object I, TOperation Operation)
		{
			return TComponentHelper.ReferenceInterface(this, I, Operation);
		}

		public static void ChangeComponentName(System.ComponentModel.Component Instance, [In] string NewName)
		{
			TComponentHelper.ChangeComponentName(Instance, NewName);
		}

		public static void SetComponentParent(System.ComponentModel.Component Instance,
			System.ComponentModel.Component Parent)
		{
			TComponentHelper.SetComponentParent(Instance, Parent);
		}

		protected internal virtual void AssignTo(System.MarshalByRefObject Dest)
		{
			TPersistentHelper.AssignTo(this, Dest);
		}

		void IPersistentNamed.AssignTo(System.MarshalByRefObject Dest)
		{
			this.AssignTo(Dest);
		}

		public virtual void Assign(System.MarshalByRefObject Source)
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

		[TMethod(4u)]
		public static string ClassName(MetaTCustomActionList Self)
		{
			return TObjectHelper.ClassName(Self);
		}

		[TMethod(4u)]
		public static bool ClassNameIs(MetaTCustomActionList Self, [In] string Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}

		[TMethod(4u)]
		[return: TAliasType(typeof(ClassReference))]
		public static ClassReference ClassParent(MetaTCustomActionList Self)
		{
			return TObjectHelper.ClassParent(Self);
		}

		[TMethod(4u)]
		public static System.Type ClassInfo(MetaTCustomActionList Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}

		[TMethod(4u)]
		public static bool InheritsFrom(MetaTCustomActionList Self, ClassReference AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
		}

		[TMethod(4u)]
		public static System.Reflection.MemberInfo MethodAddress(MetaTCustomActionList Self, [In] string AName)
		{
			return TObjectHelper.MethodAddress(Self, AName);
		}

		[TMethod(4u)]
		public static string MethodName(MetaTCustomActionList Self, System.Reflection.MemberInfo ACode)
		{
			return TObjectHelper.MethodName(Self, ACode);
		}

		public object FieldAddress([In] string AName)
		{
			return TObjectHelper.FieldAddress(this, AName);
		}

		public void Dispatch(ref object Message)
		{
			TObjectHelper.Dispatch(this, ref Message);
		}

		/// <summary>
		/// Class reference for TCustomActionList, used where a class value is passed, such as the
		/// GroupDescendentsWith call in the static constructor.
		/// </summary>
		[ComVisible(false)]
		[CLSCompliant(false)]
		public class MetaTCustomActionList : ClassReference
		{
			public static MetaTCustomActionList Instance;

			public MetaTCustomActionList()
			{
				FInstanceTypeHandle = typeof(TCustomActionList).TypeHandle;
			}

			/// <summary>
			/// Instance is set before the outer class's static constructor is forced to run, so
			/// that constructor can already read MetaTCustomActionList.Instance.
			/// </summary>
			static MetaTCustomActionList()
			{
				Instance = new MetaTCustomActionList();
				RuntimeHelpers.RunClassConstructor(typeof(TCustomActionList).TypeHandle);
			}

			/// <summary>
			/// Virtual constructor through the class reference; it builds a TCustomActionList owned
			/// by AOwner.
			/// </summary>
			public virtual object Create(System.ComponentModel.Component AOwner)
			{
				return new TCustomActionList(AOwner);
			}

			protected internal virtual void UpdateRegistry(bool Register, [In] string ClassID, [In] string ProgID)
			{
				TComponentHelper.UpdateRegistry(this, Register, ClassID, ProgID);
			}
		}
	}
}
