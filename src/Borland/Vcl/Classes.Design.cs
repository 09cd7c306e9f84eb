using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;

namespace Borland.Vcl
{
  #region Type: TBasicAction

  /// <summary>
  /// TBasicAction class
  /// </summary>
  [TUnitName("Borland.Vcl.Classes")]
  [RootDesignerSerializer("", "", false)]
  [ToolboxItem(false)]
  public class TBasicAction : Component, IDisposable, IComponentHost, IPersistentNamed
  {
    internal Component FActionComponent;
    internal TNotifyEvent FOnChange;
    internal TNotifyEvent FOnExecute;
    internal TNotifyEvent FOnUpdate;
    protected internal TList FClients;
    protected internal bool Disposed_;

    /// <summary>
    /// Performs a class constructor invokation.
    /// </summary>
    static TBasicAction()
    {
      // Forces the shared Classes unit to initialize before this type is used.
      RuntimeHelpers.RunClassConstructor(typeof (Borland.Vcl.Units.Classes).TypeHandle);
    }

    /// <summary>
    /// Wraps public method Free.
    /// </summary>
    public void Free()
    {
      TObjectHelper.Free(this);
    }

    /// <summary>
    /// Wraps public method ClassType.
    /// </summary>
    [return: TAliasType(typeof (ClassReference))]
    public ClassReference ClassType()
    {
      return TObjectHelper.ClassType(this);
    }

    /// <summary>
    /// These static members take the class reference as Self and delegate to the shared object
    /// helper.
    /// </summary>
    [TMethodAttribute(4u)]
    public static string ClassName(MetaTBasicAction Self)
    {
      return TObjectHelper.ClassName(Self);
    }

    [TMethodAttribute(4u)]
    public static bool ClassNameIs(MetaTBasicAction Self, [In] string Name)
    {
      return TObjectHelper.ClassNameIs(Self, Name);
    }

    [TMethodAttribute(4u)]
    [return: TAliasType(typeof (ClassReference))]
    public static ClassReference ClassParent(MetaTBasicAction Self)
    {
      return TObjectHelper.ClassParent(Self);
    }

    [TMethodAttribute(4u)]
    public static Type ClassInfo(MetaTBasicAction Self)
    {
      return TObjectHelper.ClassInfo(Self);
    }

    [TMethodAttribute(4u)]
    public static bool InheritsFrom(MetaTBasicAction Self, ClassReference AClass)
    {
      return TObjectHelper.InheritsFrom(Self, AClass);
    }

    [TMethodAttribute(4u)]
    public static MemberInfo MethodAddress(MetaTBasicAction Self, [In] string AName)
    {
      return TObjectHelper.MethodAddress(Self, AName);
    }

    [TMethodAttribute(4u)]
    public static string MethodName(MetaTBasicAction Self, MemberInfo ACode)
    {
      return TObjectHelper.MethodName(Self, ACode);
    }

    /// <summary>
    /// Wraps protected method SetActionComponent.
    /// </summary>
    internal void SetActionComponent([In] Component Value)
    {
      // Does nothing when the same component is assigned again, so free-notification registration
      // is not repeated. The old component is unhooked before the new one is hooked, so at most
      // one component is watched at a time.
      if (!Equals(FActionComponent, Value))
      {
        if (FActionComponent != null)
        {
          TComponentHelper.RemoveFreeNotification(FActionComponent, this);
        }
        FActionComponent = Value;
        if (FActionComponent != null)
        {
          TComponentHelper.FreeNotification(FActionComponent, this);
        }
      }
    }

    /// <summary>
    /// Wraps protected method Change.
    /// </summary>
    protected internal virtual void Change()
    {
      // Raised by SetOnExecute after the links are updated. Nothing happens when no handler is
      // assigned.
      if (FOnChange != null)
      {
        FOnChange(this);
      }
    }

    /// <summary>
    /// Wraps protected method SetOnExecute.
    /// </summary>
    protected internal virtual void SetOnExecute(TNotifyEvent Value)
    {
      // Pushes the new handler to every registered link before storing it here. The bounds follow
      // the Pascal for-loop pattern: with 3 clients, last becomes 2, then 3 after the increment,
      // and index runs 0, 1, 2. With no clients, last is -1 and the loop is skipped.
      Int32 first = 0;
      Int32 last = FClients.Count - 1;
      Int32 index = first;
      if (last >= index)
      {
        last++;
        do
        {
          (FClients[index] as TBasicActionLink).SetOnExecute(Value);
          index++;
        } while (index != last);
      }
      // The field is stored and Change raised only after all links have been updated, so an
      // OnChange handler already sees the links holding the new handler.
      FOnExecute = Value;
      Change();
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    protected internal TNotifyEvent get_OnChange()
    {
      return FOnChange;
    }

    /// <summary>
    /// <para>
    /// Declares the OnChange event.
    /// </para>
    /// 
    /// <para>
    /// Specifies the handler to invoke when assignment
    /// to a shared action causes a change of properties.
    /// </para>
    /// 
    /// </summary>
    [Browsable(false)]
    protected internal event TNotifyEvent OnChange
    {
      // Each event holds a single handler. Adding replaces any existing one instead of combining
      // them.
      [MethodImpl(MethodImplOptions.Synchronized)] add
      {
        set_OnChange(value);
      }
      [MethodImpl(MethodImplOptions.Synchronized)] remove
      {
        // Remove clears the handler only if it is the one currently stored; removing any other
        // delegate leaves it in place.
        if (Equals(FOnChange, value))
          set_OnChange(null);
      }
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    protected internal void set_OnChange(TNotifyEvent Value)
    {
      FOnChange = Value;
    }

    /// <summary>
    /// Wraps protected virtual method Notification.
    /// </summary>
    protected internal virtual void Notification(Component AComponent, TOperation Operation)
    {
      // Base handling runs first. If the watched action component is being removed, the reference
      // is dropped so the action never holds a component that is being freed.
      TComponentHelper.Notification(this, AComponent, Operation);
      if (Operation == TOperation.opRemove)
      {
        if (Equals(AComponent, ActionComponent))
        {
          FActionComponent = null;
        }
      }
    }

    #region n Members

    /// <summary>
    /// Interface members forward to the virtual methods, so overrides are also reached through the
    /// interface.
    /// </summary>
    void IComponentHost.Notification(Component AComponent, TOperation Operation)
    {
      Notification(AComponent, Operation);
    }

    #endregion

    /// <summary>
    /// Provides low level access to the Clients field.
    /// </summary>
    protected internal TList Clients
    {
      // Direct access to the list; replacing it bypasses RegisterChanges, so links in a new list
      // keep whatever FAction they already hold.
      get { return FClients; }
      set { FClients = value; }
    }

    /// <summary>
    /// Initializes a new <see cref="Borland.Vcl.TBasicAction" /> instance.
    /// </summary>
    public TBasicAction(Component AOwner)
    {
      // Base component setup must run before the client list exists. The list is created in every
      // constructor, so FClients is null only after Dispose.
      TComponentHelper.Create(this, AOwner);
      FClients = new TList();
    }

    /// <summary>
    /// Implements the Pascal destructor after unmanaged code cleanup.
    /// </summary>
    public virtual void Dispose()
    {
      // Dispose runs its body at most once; Disposed_ is set only at the end, so a second call
      // does nothing.
      if (!Disposed_)
      {
        base.Dispose();
        if (ActionComponent != null)
        {
          TComponentHelper.RemoveFreeNotification(ActionComponent, this);
        }
        if (FClients != null)
        {
          // Each pass unregisters the last link, which deletes that entry and clears the link's
          // FAction, so the count drops by one per pass until the list is empty. Working from the
          // end avoids shifting the remaining entries.
          while (FClients.Count > 0)
          {
            UnRegisterChanges(FClients.Last() as TBasicActionLink);
          }
        }
        // FreeAndNil takes a ref object, so the list goes through a local of type object and the
        // cleared result is copied back, leaving FClients null afterwards.
        object clients = FClients;
        Borland.Vcl.Units.SysUtils.FreeAndNil(ref clients);
        FClients = clients as TList;
        Disposed_ = true;
      }
    }

    /// <summary>
    /// Wraps public virtual method HandlesTarget.
    /// </summary>
    public virtual bool HandlesTarget(object Target)
    {
      // The base action handles no target, so UpdateTarget and ExecuteTarget are empty here.
      return false;
    }

    /// <summary>
    /// Wraps public virtual method UpdateTarget.
    /// </summary>
    public virtual void UpdateTarget(object Target)
    {
    }

    /// <summary>
    /// Wraps public virtual method ExecuteTarget.
    /// </summary>
    public virtual void ExecuteTarget(object Target)
    {
    }

    /// <summary>
    /// Wraps public virtual method Execute.
    /// </summary>
    public virtual bool Execute()
    {
      // Returns true only when a handler was assigned and run. False means nobody handled the
      // action.
      if (FOnExecute != null)
      {
        FOnExecute(this);
        return true;
      }
      else
      {
        return false;
      }
    }

    /// <summary>
    /// Wraps public method RegisterChanges.
    /// </summary>
    public void RegisterChanges(TBasicActionLink Value)
    {
      // Sets the link's back reference and appends it with no duplicate check. Registering the
      // same link twice leaves two entries, and UnRegisterChanges removes one per call.
      Value.FAction = this;
      FClients.Add(Value);
    }

    /// <summary>
    /// Wraps public method UnRegisterChanges.
    /// </summary>
    public void UnRegisterChanges(TBasicActionLink Value)
    {
      // Searches for the link by Equals and removes only the first match, then stops. A link that
      // is not registered is left alone and its FAction is not touched.
      Int32 first = 0;
      Int32 last = FClients.Count - 1;
      Int32 index = first;
      if (last >= index)
      {
        last++;
        do
        {
          if (Equals(FClients[index], Value))
          {
            // Clearing the link's back reference before the delete keeps the link from pointing at
            // an action that no longer lists it.
            Value.FAction = null;
            FClients.Delete(index);
            break;
          }
          index++;
        } while (index != last);
      }
    }

    /// <summary>
    /// Wraps public virtual method Update.
    /// </summary>
    public virtual bool Update()
    {
      // Same contract as Execute: true only when an OnUpdate handler exists and ran.
      if (FOnUpdate != null)
      {
        FOnUpdate(this);
        return true;
      }
      else
      {
        return false;
      }
    }

    /// <summary>
    /// <para>
    /// Declares the ActionComponent property.
    /// </para>
    /// 
    /// <para>
    /// Indicates the component in which the action occurred, or nil.
    /// </para>
    /// 
    /// </summary>
    [Browsable(false)]
    public Component ActionComponent
    {
      // Set through SetActionComponent, so free notification follows the assigned component.
      get { return FActionComponent; }
      [param: In]
      set { SetActionComponent(value); }
    }

    /// <summary>
    /// Wraps public method get_OnExecute.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public TNotifyEvent get_OnExecute()
    {
      return FOnExecute;
    }

    /// <summary>
    /// <para>
    /// Declares the OnExecute event.
    /// </para>
    /// 
    /// <para>
    /// Specifies the handler to invoke when the action is executed.
    /// </para>
    /// 
    /// </summary>
    [Browsable(false)]
    public event TNotifyEvent OnExecute
    {
      [MethodImpl(MethodImplOptions.Synchronized)] add
      {
        // Goes through SetOnExecute, so adding a handler also pushes it to every registered link
        // and raises Change.
        set_OnExecute(value);
      }
      [MethodImpl(MethodImplOptions.Synchronized)] remove
      {
        // Clears through SetOnExecute as well, so the links also receive null.
        if (Equals(FOnExecute, value))
          set_OnExecute(null);
      }
    }

    /// <summary>
    /// Wraps public method set_OnExecute.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnExecute(TNotifyEvent Value)
    {
      // Synchronized on the instance, as are the other accessors; the push to the links runs while
      // that lock is held.
      SetOnExecute(Value);
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public TNotifyEvent get_OnUpdate()
    {
      return FOnUpdate;
    }

    /// <summary>
    /// <para>
    /// Declares the OnUpdate event.
    /// </para>
    /// 
    /// <para>
    /// Specifies the handler to invoke when the action object is idle.
    /// </para>
    /// 
    /// </summary>
    [Browsable(false)]
    public event TNotifyEvent OnUpdate
    {
      [MethodImpl(MethodImplOptions.Synchronized)] add
      {
        // Unlike OnExecute, OnUpdate is only stored and is not passed on to links or followed by
        // Change.
        set_OnUpdate(value);
      }
      [MethodImpl(MethodImplOptions.Synchronized)] remove
      {
        if (Equals(FOnUpdate, value))
          set_OnUpdate(null);
      }
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnUpdate(TNotifyEvent Value)
    {
      FOnUpdate = Value;
    }

    /// <summary>
    /// Wraps protected method GetName.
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

    /// <summary>
    /// Wraps protected method SetName.
    /// </summary>
    protected internal virtual void SetName([In] [TComponentName] string NewName)
    {
      TComponentHelper.SetName(this, NewName);
    }

    #region n Members

    void IComponentHost.SetName([TComponentName] string NewName)
    {
      SetName(NewName);
    }

    #endregion
    
    [SpecialName]
    public void set_Name([In] [TComponentName] string NewName)
    {
      SetName(NewName);
    }

    /// <summary>
    /// Wraps public method stored_Name.
    /// </summary>
    public bool stored_Name()
    {
      return TComponentHelper.stored_Name(this);
    }

    /// <summary>
    /// Wraps protected method GetTag.
    /// </summary>
    [return: Variant]
    protected internal object GetTag()
    {
      return TComponentHelper.GetTag(this);
    }

    /// <summary>
    /// <para>
    /// Declares the Tag property.
    /// </para>
    /// 
    /// <para>
    /// This property allows the programmer to store an arbitrary value
    /// with the component.
    /// </para>
    /// 
    /// </summary>
    [Browsable(true)]
    [Variant]
    public object Tag
    {
      [return: Variant]
      get { return GetTag(); }
      [param: Variant]
      set { SetTag(value); }
    }

    /// <summary>
    /// Wraps protected method SetTag.
    /// </summary>
    protected internal void SetTag([Variant] object Value)
    {
      TComponentHelper.SetTag(this, Value);
    }

    /// <summary>
    /// Wraps protected method ChangeName.
    /// </summary>
    protected internal void ChangeName([In] [TComponentName] string NewName)
    {
      TComponentHelper.ChangeName(this, NewName);
    }

    /// <summary>
    /// Wraps protected method DefineProperties.
    /// </summary>
    protected internal virtual void DefineProperties(TFiler Filer)
    {
      TComponentHelper.DefineProperties(this, Filer);
    }

    #region z Members

    void IPersistentNamed.DefineProperties(TFiler Filer)
    {
      DefineProperties(Filer);
    }

    #endregion
    
    /// <summary>
    /// Wraps protected method GetChildren.
    /// </summary>
    protected internal virtual void GetChildren(TGetChildProc Proc, Component Root)
    {
      TComponentHelper.GetChildren(this, Proc, Root);
    }

    #region n Members

    void IComponentHost.GetChildren(TGetChildProc Proc, Component Root)
    {
      GetChildren(Proc, Root);
    }

    #endregion

    /// <summary>
    /// Wraps protected method GetChildOwner.
    /// </summary>
    protected internal virtual Component GetChildOwner()
    {
      return TComponentHelper.GetChildOwner(this);
    }

    #region n Members

    Component IComponentHost.GetChildOwner()
    {
      return GetChildOwner();
    }

    #endregion
    
    /// <summary>
    /// Wraps protected method GetChildParent.
    /// </summary>
    protected internal virtual Component GetChildParent()
    {
      return TComponentHelper.GetChildParent(this);
    }

    #region n Members

    Component IComponentHost.GetChildParent()
    {
      return GetChildParent();
    }

    #endregion

    /// <summary>
    /// Wraps protected method GetOwner.
    /// </summary>
    protected internal virtual MarshalByRefObject GetOwner()
    {
      return TComponentHelper.GetOwner(this);
    }

    #region z Members

    MarshalByRefObject IPersistentNamed.GetOwner()
    {
      return GetOwner();
    }

    #endregion
    
    /// <summary>
    /// Wraps protected method GetSiteObject.
    /// </summary>
    protected internal TComponentSite GetSiteObject()
    {
      return TComponentHelper.GetSiteObject(this);
    }

    /// <summary>
    /// Wraps protected method HandleDisposed.
    /// </summary>
    protected internal void HandleDisposed(Object Sender, EventArgs Args)
    {
      TComponentHelper.HandleDisposed(this, Sender, Args);
    }

    /// <summary>
    /// Wraps protected method Loaded.
    /// </summary>
    protected internal virtual void Loaded()
    {
      TComponentHelper.Loaded(this);
    }

    #region n Members

    void IComponentHost.Loaded()
    {
      Loaded();
    }

    #endregion
    
    /// <summary>
    /// Wraps protected method PaletteCreated.
    /// </summary>
    protected internal virtual void PaletteCreated()
    {
      TComponentHelper.PaletteCreated(this);
    }

    #region n Members

    void IComponentHost.PaletteCreated()
    {
      PaletteCreated();
    }

    #endregion
    
    /// <summary>
    /// Wraps protected method ReadState.
    /// </summary>
    protected internal virtual void ReadState(TReader Reader)
    {
      TComponentHelper.ReadState(this, Reader);
    }

    #region n Members

    void IComponentHost.ReadState(TReader Reader)
    {
      ReadState(Reader);
    }

    #endregion
    
    /// <summary>
    /// Wraps protected method SetAncestor.
    /// </summary>
    protected internal void SetAncestor(Boolean Value)
    {
      TComponentHelper.SetAncestor(this, Value);
    }

    /// <summary>
    /// Wraps protected method SetDesigning.
    /// </summary>
    protected internal void SetDesigning(Boolean Value, [DefaultParameterValue(true)] Boolean SetChildren)
    {
      TComponentHelper.SetDesigning(this, Value, SetChildren);
    }

    /// <summary>
    /// Wraps protected method SetInline.
    /// </summary>
    protected internal void SetInline(Boolean Value)
    {
      TComponentHelper.SetInline(this, Value);
    }

    /// <summary>
    /// Wraps protected method SetDesignInstance.
    /// </summary>
    protected internal void SetDesignInstance(Boolean Value)
    {
      TComponentHelper.SetDesignInstance(this, Value);
    }

    /// <summary>
    /// Wraps protected method SetChildOrder.
    /// </summary>
    protected internal virtual void SetChildOrder(Component Child, Int32 Order)
    {
      TComponentHelper.SetChildOrder(this, Child, Order);
    }

    #region n Members

    void IComponentHost.SetChildOrder(Component Child, Int32 Order)
    {
      SetChildOrder(Child, Order);
    }

    #endregion

    /// <summary>
    /// Wraps protected method Updating.
    /// </summary>
    protected internal virtual void Updating()
    {
      TComponentHelper.Updating(this);
    }

    #region n Members

    void IComponentHost.Updating()
    {
      Updating();
    }

    #endregion
    
    /// <summary>
    /// Wraps protected method Updated.
    /// </summary>
    protected internal virtual void Updated()
    {
      TComponentHelper.Updated(this);
    }

    #region n Members

    void IComponentHost.Updated()
    {
      Updated();
    }

    #endregion
    
    /// <summary>
    /// Wraps protected method ValidateRename.
    /// </summary>
    protected internal virtual void ValidateRename(Component AComponent, [In] string CurName, [In] string NewName)
    {
      TComponentHelper.ValidateRename(this, AComponent, CurName, NewName);
    }

    #region n Members

    void IComponentHost.ValidateRename(Component AComponent, string CurName, string NewName)
    {
      ValidateRename(AComponent, CurName, NewName);
    }

    #endregion
    
    /// <summary>
    /// Wraps protected method ValidateContainer.
    /// </summary>
    protected internal virtual void ValidateContainer(Component AComponent)
    {
      TComponentHelper.ValidateContainer(this, AComponent);
    }

    #region n Members

    void IComponentHost.ValidateContainer(Component AComponent)
    {
      ValidateContainer(AComponent);
    }

    #endregion
    
    /// <summary>
    /// Wraps protected method ValidateInsert.
    /// </summary>
    protected internal virtual void ValidateInsert(Component AComponent)
    {
      TComponentHelper.ValidateInsert(this, AComponent);
    }

    #region n Members

    void IComponentHost.ValidateInsert(Component AComponent)
    {
      ValidateInsert(AComponent);
    }

    #endregion
    
    /// <summary>
    /// Wraps protected method WriteState.
    /// </summary>
    protected internal virtual void WriteState(TWriter Writer)
    {
      TComponentHelper.WriteState(this, Writer);
    }

    #region n Members

    void IComponentHost.WriteState(TWriter Writer)
    {
      WriteState(Writer);
    }

    #endregion
    
    /// <summary>
    /// Wraps public method DestroyComponents.
    /// </summary>
    public void DestroyComponents()
    {
      TComponentHelper.DestroyComponents(this);
    }

    /// <summary>
    /// Wraps public method Destroying.
    /// </summary>
    public void Destroying()
    {
      TComponentHelper.Destroying(this);
    }

    /// <summary>
    /// Wraps public virtual method ExecuteAction.
    /// </summary>
    public virtual bool ExecuteAction(TBasicAction Action)
    {
      return TComponentHelper.ExecuteAction(this, Action);
    }

    /// <summary>
    /// Wraps public method FindComponent.
    /// </summary>
    public Component FindComponent([In] string AName)
    {
      return TComponentHelper.FindComponent(this, AName);
    }

    /// <summary>
    /// Wraps public method FreeNotification.
    /// </summary>
    public void FreeNotification(Component AComponent)
    {
      TComponentHelper.FreeNotification(this, AComponent);
    }

    /// <summary>
    /// Wraps public method RemoveFreeNotification.
    /// </summary>
    public void RemoveFreeNotification(Component AComponent)
    {
      TComponentHelper.RemoveFreeNotification(this, AComponent);
    }

    /// <summary>
    /// Wraps public method GetEnumerator.
    /// </summary>
    public TComponentEnumerator GetEnumerator()
    {
      return TComponentHelper.GetEnumerator(this);
    }

    /// <summary>
    /// Wraps public virtual method GetParentComponent.
    /// </summary>
    public virtual Component GetParentComponent()
    {
      return TComponentHelper.GetParentComponent(this);
    }

    /// <summary>
    /// Wraps public virtual method GetNamePath.
    /// </summary>
    public virtual string GetNamePath()
    {
      return TComponentHelper.GetNamePath(this);
    }

    /// <summary>
    /// Wraps public virtual method HasParent.
    /// </summary>
    public virtual bool HasParent()
    {
      return TComponentHelper.HasParent(this);
    }

    /// <summary>
    /// Wraps public method InsertComponent.
    /// </summary>
    public void InsertComponent(Component AComponent)
    {
      TComponentHelper.InsertComponent(this, AComponent);
    }

    /// <summary>
    /// Wraps public method RemoveComponent.
    /// </summary>
    public void RemoveComponent(Component AComponent)
    {
      TComponentHelper.RemoveComponent(this, AComponent);
    }

    /// <summary>
    /// Wraps public virtual method SetParentComponent.
    /// </summary>
    public virtual void SetParentComponent(Component Value)
    {
      TComponentHelper.SetParentComponent(this, Value);
    }

    /// <summary>
    /// Wraps public method SetSubComponent.
    /// </summary>
    public void SetSubComponent(bool IsSubComponent)
    {
      TComponentHelper.SetSubComponent(this, IsSubComponent);
    }

    /// <summary>
    /// Wraps public virtual method UpdateAction.
    /// </summary>
    public virtual bool UpdateAction(TBasicAction Action)
    {
      return TComponentHelper.UpdateAction(this, Action);
    }

    /// <summary>
    /// Wraps public method IsImplementorOf.
    /// </summary>
    public Boolean IsImplementorOf([In] [IInterface] object I)
    {
      return TComponentHelper.IsImplementorOf(this, I);
    }

    /// <summary>
    /// Wraps public method ReferenceInterface.
    /// </summary>
    public Boolean ReferenceInterface([In] [IInterface] object I, TOperation Operation)
    {
      return TComponentHelper.ReferenceInterface(this, I, Operation);
    }

    /// <summary>
    /// Wraps public static method ChangeComponentName.
    /// </summary>
    public static void ChangeComponentName(Component Instance, [In] string NewName)
    {
      TComponentHelper.ChangeComponentName(Instance, NewName);
    }

    /// <summary>
    /// Wraps public static method SetComponentParent.
    /// </summary>
    public static void SetComponentParent(Component Instance, Component Parent)
    {
      TComponentHelper.SetComponentParent(Instance, Parent);
    }

    /// <summary>
    /// Copies the value of the current object to the destination object.
    /// </summary>
    protected internal virtual void AssignTo(MarshalByRefObject Dest)
    {
      TPersistentHelper.AssignTo(this, Dest);
    }

    #region z Members

    void IPersistentNamed.AssignTo(MarshalByRefObject Dest)
    {
      AssignTo(Dest);
    }

    #endregion

    /// <summary>
    /// Assigns the value of the source object to the current object.
    /// </summary>
    public virtual void Assign(MarshalByRefObject Source)
    {
      // Copying is done by the shared persistent helper, which may in turn call AssignTo.
      TPersistentHelper.Assign(this, Source);
    }

    /// <summary>
    /// Wraps public virtual method GetRootDesigner.
    /// </summary>
    public virtual IDesignerNotify GetRootDesigner()
    {
      return TPersistentHelper.GetRootDesigner(this);
    }

    /// <summary>
    /// Wraps public method FieldAddress.
    /// </summary>
    public object FieldAddress([In] string AName)
    {
      return TObjectHelper.FieldAddress(this, AName);
    }

    /// <summary>
    /// Wraps public method Dispatch.
    /// </summary>
    public void Dispatch(ref object Message)
    {
      TObjectHelper.Dispatch(this, ref Message);
    }

    /// <summary>
    /// Represents the run-time class reference of
    /// <see cref="Borland.Vcl.TBasicAction" />.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(false)]
    public class MetaTBasicAction : ClassReference
    {
      public static MetaTBasicAction Instance;

      /// <summary>
      /// Initializes a new <see cref="Borland.Vcl.TBasicAction.MetaTBasicAction" /> instance.
      /// </summary>
      public MetaTBasicAction()
      {
        // Ties this class reference to TBasicAction's runtime type.
        FInstanceTypeHandle = typeof (TBasicAction).TypeHandle;
      }

      /// <summary>
      /// Performs a class constructor invokation.
      /// </summary>
      static MetaTBasicAction()
      {
        // The single class-reference instance is created first, then the described type's own
        // static setup is forced to run.
        Instance = new MetaTBasicAction();
        RuntimeHelpers.RunClassConstructor(typeof (TBasicAction).TypeHandle);
      }

      /// <summary>
      /// Creates a new instance of the referenced class.
      /// </summary>
      public virtual object Create(Component AOwner)
      {
        // Virtual so that derived class references can build their own action type with the same
        // owner argument.
        return new TBasicAction(AOwner);
      }

      /// <summary>
      /// Wraps protected virtual method UpdateRegistry.
      /// </summary>
      protected internal virtual void UpdateRegistry(Boolean Register, [In] string ClassID, [In] string ProgID)
      {
        TComponentHelper.UpdateRegistry(this, Register, ClassID, ProgID);
      }
    }
  }

  #endregion

  #region Type: TBasicActionLink

  [TUnitName("Borland.Vcl.Classes")]
  public class TBasicActionLink : IDisposable
  {
    internal TNotifyEvent FOnChange;
    protected internal TBasicAction FAction;
    protected internal bool Disposed_;

    /// <summary>
    /// Performs a class constructor invokation.
    /// </summary>
    static TBasicActionLink()
    {
      // Forces the shared Classes unit to initialize before this type is used.
      RuntimeHelpers.RunClassConstructor(typeof (Borland.Vcl.Units.Classes).TypeHandle);
    }

    [TMethodAttribute(4u)]
    public static string ClassName(MetaTBasicActionLink Self)
    {
      return TObjectHelper.ClassName(Self);
    }

    [TMethodAttribute(4u)]
    public static bool ClassNameIs(MetaTBasicActionLink Self, [In] string Name)
    {
      return TObjectHelper.ClassNameIs(Self, Name);
    }

    [TMethodAttribute(4u)]
    [return: TAliasType(typeof (ClassReference))]
    public static ClassReference ClassParent(MetaTBasicActionLink Self)
    {
      return TObjectHelper.ClassParent(Self);
    }

    [TMethodAttribute(4u)]
    public static Type ClassInfo(MetaTBasicActionLink Self)
    {
      return TObjectHelper.ClassInfo(Self);
    }

    [TMethodAttribute(4u)]
    public static bool InheritsFrom(MetaTBasicActionLink Self, ClassReference AClass)
    {
      return TObjectHelper.InheritsFrom(Self, AClass);
    }

    [TMethodAttribute(4u)]
    public static MemberInfo MethodAddress(MetaTBasicActionLink Self, [In] string AName)
    {
      return TObjectHelper.MethodAddress(Self, AName);
    }

    [TMethodAttribute(4u)]
    public static string MethodName(MetaTBasicActionLink Self, MemberInfo ACode)
    {
      return TObjectHelper.MethodName(Self, ACode);
    }

    /// <summary>
    /// Wraps protected virtual method AssignClient.
    /// </summary>
    protected internal virtual void AssignClient(object AClient)
    {
    }

    /// <summary>
    /// Wraps protected virtual method Change.
    /// </summary>
    protected internal virtual void Change()
    {
      if (FOnChange != null)
      {
        // The action, not this link, is passed as the sender, so handlers see the shared action
        // that changed. The value may be null when no action is assigned.
        FOnChange(FAction);
      }
    }

    /// <summary>
    /// Wraps protected method IsOnExecuteLinked.
    /// </summary>
    protected internal virtual bool IsOnExecuteLinked()
    {
      // The base link always reports its OnExecute as linked.
      return true;
    }

    /// <summary>
    /// Wraps protected virtual method SetAction.
    /// </summary>
    protected internal virtual void SetAction(TBasicAction Value)
    {
      // Leaves the old action before joining the new one. RegisterChanges also sets FAction, so
      // assigning it here first has the same result; assigning the same action again changes
      // nothing.
      if (!Equals(Value, FAction))
      {
        if (FAction != null)
        {
          FAction.UnRegisterChanges(this);
        }
        FAction = Value;
        if (Value != null)
          Value.RegisterChanges(this);
      }
    }

    /// <summary>
    /// Wraps protected virtual method SetOnExecute.
    /// </summary>
    protected internal virtual void SetOnExecute(TNotifyEvent Value)
    {
    }

    /// <summary>
    /// Initializes a new <see cref="Borland.Vcl.TBasicActionLink" /> instance.
    /// </summary>
    public TBasicActionLink(Object AClient)
    {
      // AssignClient is virtual and is called from the constructor, so an override runs before any
      // fields a derived class sets in its own constructor.
      AssignClient(AClient);
    }

    /// <summary>
    /// Implements the Pascal destructor after unmanaged code cleanup.
    /// </summary>
    public virtual void Dispose()
    {
      if (!Disposed_)
      {
        // Unregisters from the action so the action's client list never keeps a disposed link.
        // Disposed_ makes repeated calls do nothing.
        if (FAction != null)
        {
          FAction.UnRegisterChanges(this);
        }
        Disposed_ = true;
      }
    }

    /// <summary>
    /// Wraps public virtual method Execute.
    /// </summary>
    public virtual bool Execute([DefaultParameterValue(null)] Component AComponent)
    {
      // Requires an assigned action; there is no null check on FAction. The caller's component is
      // recorded as the action's ActionComponent before the action runs, so the handler can read
      // it; passing null clears it.
      FAction.ActionComponent = AComponent;
      return FAction.Execute();
    }

    /// <summary>
    /// Wraps public virtual method Update.
    /// </summary>
    public virtual bool Update()
    {
      // Requires an assigned action, as Execute does.
      return FAction.Update();
    }

    /// <summary>
    /// <para>
    /// Declares the Action property.
    /// </para>
    /// 
    /// </summary>
    [Browsable(false)]
    public TBasicAction Action
    {
      // Set through SetAction, so assigning the property also updates the old and new actions'
      // client lists.
      get { return FAction; }
      set { SetAction(value); }
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public TNotifyEvent get_OnChange()
    {
      return FOnChange;
    }

    /// <summary>
    /// <para>
    /// Declares the OnChange event.
    /// </para>
    /// 
    /// <para>
    /// Specifies the handler to invoke when assignment
    /// to a shared action causes a change of properties.
    /// </para>
    /// 
    /// </summary>
    [Browsable(false)]
    public event TNotifyEvent OnChange
    {
      [MethodImpl(MethodImplOptions.Synchronized)] add
      {
        set_OnChange(value);
      }
      [MethodImpl(MethodImplOptions.Synchronized)] remove
      {
        if (Equals(FOnChange, value))
          set_OnChange(null);
      }
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnChange(TNotifyEvent Value)
    {
      FOnChange = Value;
    }

    /// <summary>
    /// Wraps public method Free.
    /// </summary>
    public void Free()
    {
      TObjectHelper.Free(this);
    }

    /// <summary>
    /// Wraps public method ClassType.
    /// </summary>
    [return: TAliasType(typeof (ClassReference))]
    public ClassReference ClassType()
    {
      return TObjectHelper.ClassType(this);
    }

    /// <summary>
    /// Wraps public method FieldAddress.
    /// </summary>
    public object FieldAddress([In] string AName)
    {
      return TObjectHelper.FieldAddress(this, AName);
    }

    /// <summary>
    /// Wraps public method Dispatch.
    /// </summary>
    public void Dispatch([In, Out] ref object Message)
    {
      TObjectHelper.Dispatch(this, ref Message);
    }

    /// <summary>
    /// Represents the run-time class reference of
    /// <see cref="Borland.Vcl.TBasicActionLink" />.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(false)]
    public class MetaTBasicActionLink : ClassReference
    {
      public static MetaTBasicActionLink Instance;

      /// <summary>
      /// Initializes a new <see cref="Borland.Vcl.TBasicActionLink.MetaTBasicActionLink" /> instance.
      /// </summary>
      public MetaTBasicActionLink()
      {
        FInstanceTypeHandle = typeof (TBasicActionLink).TypeHandle;
      }

      /// <summary>
      /// Performs a class constructor invokation.
      /// </summary>
      static MetaTBasicActionLink()
      {
        // The single class-reference instance is created first, then the described type's own
        // static setup is forced to run.
        Instance = new MetaTBasicActionLink();
        RuntimeHelpers.RunClassConstructor(typeof (TBasicActionLink).TypeHandle);
      }

      /// <summary>
      /// Creates a new instance of the referenced class.
      /// </summary>
      public virtual object Create(object AClient)
      {
        // The client is passed straight to the constructor, which hands it to AssignClient.
        return new TBasicActionLink(AClient);
      }
    }
  }

  #endregion

  #region Type: EComponentError

  [TUnitName("Borland.Vcl.Classes")]
  public class EComponentError : Exception
  {
    [TMethodAttribute(4u)]
    public static Exception CreateFmt(MetaEComponentError Self, [In] string Msg, [In] params object[] Args)
    {
      // Formatting and help-context handling happen in the shared exception helper; this class
      // adds no rules of its own.
      return ExceptionHelper.CreateFmt(Self, Msg, Args);
    }

    [TMethodAttribute(4u)]
    public static Exception CreateHelp(MetaEComponentError Self, [In] string Msg, Int32 AHelpContext)
    {
      return ExceptionHelper.CreateHelp(Self, Msg, AHelpContext);
    }

    [TMethodAttribute(4u)]
    public static Exception CreateFmtHelp(MetaEComponentError Self, [In] string Msg, [In] object[] Args,
      Int32 AHelpContext)
    {
      return ExceptionHelper.CreateFmtHelp(Self, Msg, Args, AHelpContext);
    }

    [TMethodAttribute(4u)]
    public static Exception CreateRes(MetaEComponentError Self, [In] string Msg)
    {
      return ExceptionHelper.CreateRes(Self, Msg);
    }

    [TMethodAttribute(4u)]
    public static Exception CreateResFmt(MetaEComponentError Self, [In] string Msg, [In] params object[] Args)
    {
      return ExceptionHelper.CreateResFmt(Self, Msg, Args);
    }

    /// <summary>
    /// Wraps public method Free.
    /// </summary>
    public void Free()
    {
      TObjectHelper.Free(this);
    }

    /// <summary>
    /// Wraps public method ClassType.
    /// </summary>
    [return: TAliasType(typeof (ClassReference))]
    public ClassReference ClassType()
    {
      return TObjectHelper.ClassType(this);
    }

    [TMethodAttribute(4u)]
    public static string ClassName(MetaEComponentError Self)
    {
      return TObjectHelper.ClassName(Self);
    }

    [TMethodAttribute(4u)]
    public static bool ClassNameIs(MetaEComponentError Self, [In] string Name)
    {
      return TObjectHelper.ClassNameIs(Self, Name);
    }

    [TMethodAttribute(4u)]
    [return: TAliasType(typeof (ClassReference))]
    public static ClassReference ClassParent(MetaEComponentError Self)
    {
      return TObjectHelper.ClassParent(Self);
    }

    [TMethodAttribute(4u)]
    public static Type ClassInfo(MetaEComponentError Self)
    {
      return TObjectHelper.ClassInfo(Self);
    }

    [TMethodAttribute(4u)]
    public static bool InheritsFrom(MetaEComponentError Self, ClassReference AClass)
    {
      return TObjectHelper.InheritsFrom(Self, AClass);
    }

    [TMethodAttribute(4u)]
    public static MemberInfo MethodAddress(MetaEComponentError Self, [In] string AName)
    {
      return TObjectHelper.MethodAddress(Self, AName);
    }

    [TMethodAttribute(4u)]
    public static string MethodName(MetaEComponentError Self, MemberInfo ACode)
    {
      return TObjectHelper.MethodName(Self, ACode);
    }

    /// <summary>
    /// Wraps public method FieldAddress.
    /// </summary>
    public object FieldAddress([In] string AName)
    {
      return TObjectHelper.FieldAddress(this, AName);
    }

    /// <summary>
    /// Wraps public method Dispatch.
    /// </summary>
    public void Dispatch(ref object Message)
    {
      TObjectHelper.Dispatch(this, ref Message);
    }

    /// <summary>
    /// Performs a class constructor invokation.
    /// </summary>
    static EComponentError()
    {
      // Forces the shared Classes unit to initialize before this type is used.
      RuntimeHelpers.RunClassConstructor(typeof (Borland.Vcl.Units.Classes).TypeHandle);
    }

    /// <summary>
    /// Initializes a new <see cref="Borland.Vcl.EComponentError" /> instance.
    /// </summary>
    public EComponentError()
    {
    }

    /// <summary>
    /// Initializes a new <see cref="Borland.Vcl.EComponentError" /> instance with a message.
    /// </summary>
    public EComponentError(string message) : base(message)
    {
    }

    /// <summary>
    /// Initializes a new <see cref="Borland.Vcl.EComponentError" /> instance with a message
    /// and the exception that caused it.
    /// </summary>
    public EComponentError(string message, Exception innerException) : base(message, innerException)
    {
    }

    /// <summary>
    /// Represents the run-time class reference of
    /// <see cref="Borland.Vcl.EComponentError" />.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(false)]
    public class MetaEComponentError : ClassReference
    {
      public static MetaEComponentError Instance;

      /// <summary>
      /// Initializes a new <see cref="Borland.Vcl.EComponentError.MetaEComponentError" /> instance.
      /// </summary>
      public MetaEComponentError()
      {
        FInstanceTypeHandle = typeof (EComponentError).TypeHandle;
      }

      /// <summary>
      /// Performs a class constructor invokation.
      /// </summary>
      static MetaEComponentError()
      {
        // The single class-reference instance is created first, then the described type's own
        // static setup is forced to run.
        Instance = new MetaEComponentError();
        RuntimeHelpers.RunClassConstructor(typeof (EComponentError).TypeHandle);
      }

      /// <summary>
      /// Creates a new instance of the referenced class.
      /// </summary>
      public virtual object Create()
      {
        // Each overload matches one EComponentError constructor.
        return new EComponentError();
      }

      /// <summary>
      /// Creates a new instance of the referenced class with a message.
      /// </summary>
      public virtual object Create(string message)
      {
        return new EComponentError(message);
      }

      /// <summary>
      /// Creates a new instance of the referenced class with a message
      /// and the exception that caused it.
      /// </summary>
      public virtual object Create(string message, Exception innerException)
      {
        return new EComponentError(message, innerException);
      }
    }
  }

  #endregion

  #region Type: TFiler

  [TUnitName("Borland.Vcl.Classes")]
  public abstract class TFiler
  {
    internal TStream FStream;
    internal byte[] FBuffer;
    internal int FBufPos;
    internal int FBufCount;
    internal Component FRoot;
    internal Component FLookupRoot;
    internal MarshalByRefObject FAncestor;
    internal bool FIgnoreChildren;

    /// <summary>
    /// Performs a class constructor invokation.
    /// </summary>
    static TFiler()
    {
      // Forces the shared Classes unit to initialize before this type is used.
      RuntimeHelpers.RunClassConstructor(typeof (Borland.Vcl.Units.Classes).TypeHandle);
    }

    [TMethodAttribute(4u)]
    public static string ClassName(MetaTFiler Self)
    {
      return TObjectHelper.ClassName(Self);
    }

    [TMethodAttribute(4u)]
    public static bool ClassNameIs(MetaTFiler Self, [In] string Name)
    {
      return TObjectHelper.ClassNameIs(Self, Name);
    }

    [TMethodAttribute(4u)]
    [return: TAliasType(typeof (ClassReference))]
    public static ClassReference ClassParent(MetaTFiler Self)
    {
      return TObjectHelper.ClassParent(Self);
    }

    [TMethodAttribute(4u)]
    public static Type ClassInfo(MetaTFiler Self)
    {
      return TObjectHelper.ClassInfo(Self);
    }

    [TMethodAttribute(4u)]
    public static bool InheritsFrom(MetaTFiler Self, ClassReference AClass)
    {
      return TObjectHelper.InheritsFrom(Self, AClass);
    }

    [TMethodAttribute(4u)]
    public static MemberInfo MethodAddress(MetaTFiler Self, [In] string AName)
    {
      return TObjectHelper.MethodAddress(Self, AName);
    }

    [TMethodAttribute(4u)]
    public static string MethodName(MetaTFiler Self, MemberInfo ACode)
    {
      return TObjectHelper.MethodName(Self, ACode);
    }

    /// <summary>
    /// Wraps public virtual method DefineProperty.
    /// </summary>
    public abstract void DefineProperty([In] string Name, TReaderProc ReadData, TWriterProc WriteData, Boolean HasData);

    /// <summary>
    /// Wraps public virtual method DefineBinaryProperty.
    /// </summary>
    public abstract void DefineBinaryProperty([In] string Name, TStreamProc ReadData, TStreamProc WriteData, Boolean HasData);

    /// <summary>
    /// Wraps public virtual method FlushBuffer.
    /// </summary>
    public abstract void FlushBuffer();

    /// <summary>
    /// Wraps protected virtual method SetRoot.
    /// </summary>
    protected internal virtual void SetRoot(Component Value)
    {
      // Virtual so that a derived filer can react when the root is changed.
      FRoot = Value;
    }

    /// <summary>
    /// Initializes a new <see cref="Borland.Vcl.TFiler" /> instance.
    /// </summary>
    public TFiler(TStream Stream, int BufSize)
    {
      // A negative BufSize is treated as zero and gives an empty buffer, while the requested size
      // is used as is otherwise. Example: BufSize 4096 gives a 4096-byte buffer, and BufSize -1
      // gives a zero-length one.
      FStream = Stream;
      TFiler filer = this;
      // Read on the object under construction.
      byte[] oldBuffer = filer.FBuffer;
      int size = BufSize;
      if (BufSize < 0)
      {
        size = 0;
      }
      byte[] newBuffer = new byte[size];
      byte[] target = newBuffer;
      // Any earlier buffer contents are copied only up to the new size, at most BufSize bytes.
      if (BufSize > 0)
      {
        if (oldBuffer != null)
        {
          int count;
          if ((count = oldBuffer.Length) > BufSize)
            count = BufSize;
          if (count > 0)
            Array.Copy(oldBuffer, target, count);
        }
      }
      // The new buffer always replaces FBuffer, even when it is empty.
      filer.FBuffer = newBuffer;
    }

    /// <summary>
    /// <para>
    /// Declares the Root property.
    /// </para>
    /// 
    /// <para>
    /// Points to the root component when reading or writing a component.
    /// </para>
    /// 
    /// </summary>
    [Browsable(false)]
    public Component Root
    {
      get { return FRoot; }
      // Goes through the virtual SetRoot so derived filers see the change.
      set { SetRoot(value); }
    }

    /// <summary>
    /// <para>
    /// Declares the LookupRoot property.
    /// </para>
    /// 
    /// <para>
    /// Is used internally to find components.
    /// </para>
    /// 
    /// </summary>
    [Browsable(false)]
    public Component LookupRoot
    {
      // Read-only here; only code in this assembly sets FLookupRoot.
      get { return FLookupRoot; }
    }

    /// <summary>
    /// <para>
    /// Declares the Ancestor property.
    /// </para>
    /// 
    /// <para>
    /// Is used internally when reading components.
    /// </para>
    /// 
    /// </summary>
    [Browsable(false)]
    public MarshalByRefObject Ancestor
    {
      get { return FAncestor; }
      set { FAncestor = value; }
    }

    /// <summary>
    /// <para>
    /// Declares the IgnoreChildren property.
    /// </para>
    /// 
    /// <para>
    /// Can be set to true to ignore the next set of child component definitions.
    /// </para>
    /// 
    /// </summary>
    [Browsable(false)]
    public bool IgnoreChildren
    {
      get { return FIgnoreChildren; }
      set { FIgnoreChildren = value; }
    }

    /// <summary>
    /// Wraps public method Free.
    /// </summary>
    public void Free()
    {
      TObjectHelper.Free(this);
    }

    /// <summary>
    /// Wraps public method ClassType.
    /// </summary>
    [return: TAliasType(typeof (ClassReference))]
    public ClassReference ClassType()
    {
      return TObjectHelper.ClassType(this);
    }

    /// <summary>
    /// Wraps public method FieldAddress.
    /// </summary>
    public object FieldAddress([In] string AName)
    {
      return TObjectHelper.FieldAddress(this, AName);
    }

    /// <summary>
    /// Wraps public method Dispatch.
    /// </summary>
    public void Dispatch([In, Out] ref object Message)
    {
      TObjectHelper.Dispatch(this, ref Message);
    }

    /// <summary>
    /// Represents the run-time class reference of
    /// <see cref="Borland.Vcl.TFiler" />.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(false)]
    public class MetaTFiler : ClassReference
    {
      public static MetaTFiler Instance;

      /// <summary>
      /// Initializes a new <see cref="Borland.Vcl.TFiler.MetaTFiler" /> instance.
      /// </summary>
      public MetaTFiler()
      {
        FInstanceTypeHandle = typeof (TFiler).TypeHandle;
      }

      /// <summary>
      /// Performs a class constructor invokation.
      /// </summary>
      static MetaTFiler()
      {
        // The single class-reference instance is created first, then the described type's own
        // static setup is forced to run.
        Instance = new MetaTFiler();
        RuntimeHelpers.RunClassConstructor(typeof (TFiler).TypeHandle);
      }

      /// <summary>
      /// Returns no instance, as the referenced class is abstract.
      /// </summary>
      public virtual object Create(TStream Stream, Int32 BufSize)
      {
        // TFiler is abstract, so this always returns null and callers must check for it.
        return null;
      }
    }
  }

  #endregion
}
