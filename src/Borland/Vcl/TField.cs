/*
 * Declares TField's public surface. Typed value accessors, design-time properties and events all
 * route to the Get and Set methods defined with the field logic. Component, persistent and object
 * behaviour is delegated to TComponentHelper, TPersistentHelper and TObjectHelper. Each event
 * holds a single handler behind synchronized accessors. DisplayLabel, DisplayWidth, Index, Name
 * and DataSet use explicit get_, set_ and stored_ methods, which let streaming skip values that
 * are not worth writing. The nested TFieldClass is the class reference whose virtual members
 * answer size, blob and creation questions.
 */
using System;
using System.ComponentModel.Design.Serialization;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Reflection;
using Borland.Delphi;
using Borland.Vcl;
using DelphiSystem = Borland.Delphi.Units.System;

namespace Borland.Vcl
{
  public partial class TField : Component, IDisposable, IComponentHost, IPersistentNamed
  {
    /// <summary>
    /// Mirrors the dataset's IsManaged and is false when the field is detached.
    /// </summary>
    protected internal bool IsManaged { get { return GetIsManaged(); } }
    /// <summary>
    /// Set at the end of Dispose so that a second call does nothing.
    /// </summary>
    protected internal bool Disposed_;

    /// <summary>
    /// Adding a handler replaces any existing one instead of combining with it. Removing clears the
    /// slot only when the given delegate equals the stored one. The other three events follow the
    /// same rule.
    /// </summary>
    public event TFieldNotifyEvent OnChange
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add { set_OnChange(value); }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove { if (get_OnChange() == value) set_OnChange(null); }
    }
    public event TFieldNotifyEvent OnValidate
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add { set_OnValidate(value); }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove { if (get_OnValidate() == value) set_OnValidate(null); }
    }

    public event TFieldGetTextEvent OnGetText
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add { set_OnGetText(value); }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove { if (get_OnGetText() == value) set_OnGetText(null); }
    }

    public event TFieldSetTextEvent OnSetText
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add { set_OnSetText(value); }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove { if (get_OnSetText() == value) set_OnSetText(null); }
    }

    /// <summary>
    /// The getter initialises a TBcd, then takes GetAsBCD's result and calls UnshareFraction on it,
    /// as the base GetAsBCD also does.
    /// </summary>
    [ Browsable(false) ]
    public TBcd AsBCD { get { TBcd result = default(TBcd); result.__Initialize__(); result = GetAsBCD();  result.UnshareFraction(); return result; } [param: In] set { SetAsBCD(value); } }

    [ Browsable(false) ]
    public bool AsBoolean { get { return GetAsBoolean(); } set { SetAsBoolean(value); } }

    [ Browsable(false) ]
    public Currency AsCurrency { get { return GetAsCurrency(); } set { SetAsCurrency(value); } }

    [ Browsable(false) ]
    public TDateTime AsDateTime { get { return GetAsDateTime(); } set { SetAsDateTime(value); } }

    [ Browsable(false) ]
    public TSQLTimeStamp AsSQLTimeStamp { get { return GetAsSqlTimeStamp(); } [param: In] set { SetAsSQLTimeStamp(value); } }

    [ Browsable(false) ]
    public double AsFloat { get { return GetAsFloat(); } set { SetAsFloat(value); } }

    [ Browsable(false) ]
    public int AsInteger { get { return GetAsInteger(); } set { SetAsInteger(value); } }

    [ Browsable(false) ]
    public string AsString { get { return GetAsString(); } [param: In] set { SetAsString(value); } }

    [ Variant ]
    [ Browsable(false) ]
    public object AsVariant { [return: Variant] get { return GetAsVariant(); } [param: In, Variant] set { SetAsVariant(value); } }

    [ Browsable(false) ]
    public string AttributeSet { get { return FAttributeSet; } set { FAttributeSet = value; } }

    /// <summary>
    /// Backed by FieldKind, so setting it goes through SetFieldKind's checks.
    /// </summary>
    [ Browsable(false) ]
    public bool Calculated { get { return GetCalculated(); } set { SetCalculated(value); } }

    /// <summary>
    /// Computed on every read from FieldNo, ReadOnly, the dataset's state and its CanModify.
    /// </summary>
    [ Browsable(false) ]
    public bool CanModify { get { return GetCanModify(); } }

    /// <summary>
    /// Read-only views of a value in a specific record state; only NewValue can be written.
    /// </summary>
    [ Browsable(false) ]
    [ Variant ]
    public object CurValue { [return: Variant] get { return GetCurValue(); } }

    /// <summary>
    /// Setting DataSet moves the field between datasets through SetDataSet. stored_DataSet returns
    /// false, so the link is not streamed as a property; ReadState restores it from the reader's
    /// parent.
    /// </summary>
    public TDataSet DataSet { get { return FDataSet; } set { SetDataSet(value); } }

    public bool stored_DataSet() { return false; }

    /// <summary>
    /// Zero in this base class, which makes byte-array access and CopyData handle no bytes.
    /// </summary>
    [ Browsable(false) ]
    public int DataSize { get { return GetDataSize(); } }

    [ Browsable(false) ]
    public TFieldType DataType { get { return FDataType; } }

    [ Browsable(false) ]
    public string DisplayName { get { return GetDisplayName(); } }

    [ Browsable(false) ]
    public string DisplayText { get { return GetDisplayText(); } }

    [ TEditMask ]
    [ Browsable(false) ]
    public string EditMask { [return: TEditMask] get { return FEditMask; } [param: In, TEditMask] set { SetEditMask(value); } }

    /// <summary>
    /// Read-only alias that returns the same mask as EditMask.
    /// </summary>
    [ TEditMask ]
    [ Browsable(false) ]
    public string EditMaskPtr { [return: TEditMask] get { return FEditMask; } }

    /// <summary>
    /// Computed by GetFieldNo, so a nested field reports a number adjusted by its own or its
    /// ancestors' offsets.
    /// </summary>
    [ Browsable(false) ]
    public int FieldNo { get { return GetFieldNo(); } }

    /// <summary>
    /// Qualified through the dataset only for nested fields; otherwise the same as FieldName.
    /// </summary>
    [ Browsable(false) ]
    public string FullName { get { return GetFullName(); } }

    [ Browsable(false) ]
    public bool IsIndexField { get { return GetIsIndexField(); } }

    /// <summary>
    /// Asks GetData for presence only, so during validation it reflects the pending value.
    /// </summary>
    [ Browsable(false) ]
    public bool IsNull { get { return GetIsNull(); } }

    [ Browsable(false) ]
    public bool Lookup { get { return GetLookup(); } set { SetLookup(value); } }

    [ Browsable(false) ]
    public TLookupList LookupList { get { return GetLookupList(); } }

    [ Variant ]
    [ Browsable(false) ]
    public object NewValue { [return: Variant] get { return GetNewValue(); } [param: In, Variant] set { SetNewValue(value); } }

    [ Browsable(false) ]
    public int Offset { get { return FOffset; } }

    [ Variant ]
    [ Browsable(false) ]
    public object OldValue { [return: Variant] get { return GetOldValue(); } }

    /// <summary>
    /// Setting ParentField moves the field between the parent's list and the dataset's list through
    /// SetParentField.
    /// </summary>
    [ Browsable(false) ]
    public TObjectField ParentField { get { return FParentField; } set { SetParentField(value); } }

    /// <summary>
    /// Size writes go through SetSize, which requires an inactive dataset and a size the class
    /// reference accepts.
    /// </summary>
    [ Browsable(false) ]
    public int Size { get { return GetSize(); } set { SetSize(value); } }

    /// <summary>
    /// Edit text, as opposed to DisplayText; an assigned OnGetText handler serves both, and
    /// OnSetText serves writes.
    /// </summary>
    [ Browsable(false) ]
    public string Text { get { return GetEditText(); } [param: In] set { SetEditText(value); } }

    /// <summary>
    /// Read and replaced as a 32-byte set through AssignSet, covering character codes 0 to 255.
    /// </summary>
    [ Browsable(false) ]
    public byte[] ValidChars { get { byte[] result = null; DelphiSystem.AssignSet(ref result, FValidChars, 32); return result; } set { DelphiSystem.AssignSet(ref FValidChars, value, 32); } }

    /// <summary>
    /// Value and AsVariant are the same pair of calls. In this base class, reading throws the
    /// Variant access error and writing null clears the field.
    /// </summary>
    [ Variant ]
    [ Browsable(false) ]
    public object Value { [return: Variant] get { return GetAsVariant(); } [param: In, Variant] set { SetAsVariant(value); } }

    [ DefaultValue((short)0) ]
    [ Browsable(true) ]
    public Borland.Vcl.TAlignment Alignment { get { return FAlignment; } set { SetAlignment(value); } }

    [ DefaultValue((short)0) ]
    [ Browsable(true) ]
    public TAutoRefreshFlag AutoGenerateValue { get { return FAutoGenerateValue; } [param: In] set { SetAutoGenerateValue(value); } }

    /// <summary>
    /// These constraint strings are plain stores without checks. HasConstraints looks at
    /// CustomConstraint, ImportedConstraint and DefaultExpression only.
    /// </summary>
    [ Browsable(true) ]
    public string CustomConstraint { get { return FCustomConstraint; } set { FCustomConstraint = value; } }

    [ Browsable(true) ]
    public string ConstraintErrorMessage { get { return FConstraintErrorMessage; } set { FConstraintErrorMessage = value; } }

    [ Browsable(true) ]
    public string DefaultExpression { get { return FDefaultExpression; } set { FDefaultExpression = value; } }

    /// <summary>
    /// DisplayLabel reads back FieldName when no label is set, and stored_DisplayLabel writes it
    /// only when one was set explicitly.
    /// </summary>
    public string get_DisplayLabel() { return GetDisplayLabel(); }

    public void set_DisplayLabel(string Value) { SetDisplayLabel(Value); }

    public bool stored_DisplayLabel() { return IsDisplayLabelStored(); }

    /// <summary>
    /// DisplayWidth reads back the type's default width when no positive width is set, and
    /// stored_DisplayWidth writes it only when positive.
    /// </summary>
    public int get_DisplayWidth() { return GetDisplayWidth(); }

    public void set_DisplayWidth(int Value) { SetDisplayWidth(Value); }

    public bool stored_DisplayWidth() { return IsDisplayWidthStored(); }

    /// <summary>
    /// Changing the kind may be refused by the field collection, and it is wrapped by the dataset
    /// designer when one exists.
    /// </summary>
    [ DefaultValue((short)0) ]
    [ Browsable(true) ]
    public TFieldKind FieldKind { get { return FFieldKind; } set { SetFieldKind(value); } }

    /// <summary>
    /// Renaming requires an inactive dataset and a name that does not clash, and it clears a label
    /// that matches the new name.
    /// </summary>
    [ Browsable(true) ]
    public string FieldName { get { return FFieldName; } [param: In] set { SetFieldName(value); } }

    [ DefaultValue((short)0) ]
    [ Browsable(true) ]
    public bool HasConstraints { get { return GetHasConstraints(); } }

    /// <summary>
    /// Index is the position in the parent list, or -1 when detached. Setting it is ignored outside
    /// a field collection, and it is never streamed.
    /// </summary>
    public int get_Index() { return GetIndex(); }

    public void set_Index(int Value) { SetIndex(Value); }

    public bool stored_Index() { return false; }

    [ Browsable(true) ]
    public string ImportedConstraint { get { return FImportedConstraint; } set { FImportedConstraint = value; } }

    /// <summary>
    /// Assigning the field's own dataset raises a circular-link error, and the dataset must be
    /// inactive.
    /// </summary>
    [ Browsable(true) ]
    public TDataSet LookupDataSet { get { return FLookupDataSet; } set { SetLookupDataSet(value); } }

    [ Browsable(true) ]
    public string LookupKeyFields { get { return FLookupKeyFields; } [param: In] set { SetLookupKeyFields(value); } }

    [ Browsable(true) ]
    public string LookupResultField { get { return FLookupResultField; } [param: In] set { SetLookupResultField(value); } }

    [ Browsable(true) ]
    public string KeyFields { get { return FKeyFields; } [param: In] set { SetKeyFields(value); } }

    [ DefaultValue((short)0) ]
    [ Browsable(true) ]
    public bool LookupCache { get { return FLookupCache; } [param: In] set { SetLookupCache(value); } }

    [ Browsable(true) ]
    public string Origin { get { return FOrigin; } set { FOrigin = value; } }

    [ DefaultValue((short)3) ]
    [ Browsable(true) ]
    public TProviderFlags ProviderFlags { get { return FProviderFlags; } set { FProviderFlags = value; } }

    /// <summary>
    /// ReadOnly and Visible notify an active dataset with layout affected, but only on an actual
    /// change; Required is a plain store.
    /// </summary>
    [ DefaultValue((short)0) ]
    [ Browsable(true) ]
    public bool ReadOnly { get { return FReadOnly; } [param: In] set { SetReadOnly(value); } }

    [ DefaultValue((short)0) ]
    [ Browsable(true) ]
    public bool Required { get { return FRequired; } set { FRequired = value; } }

    [ DefaultValue((short)(-1)) ]
    [ Browsable(true) ]
    public bool Visible { get { return FVisible; } set { SetVisible(value); } }

    /// <summary>
    /// Handler slots are read and written under MethodImplOptions.Synchronized, which locks the
    /// instance. The event accessors above take the same lock.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public TFieldNotifyEvent get_OnChange() { return FOnChange; }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnChange(TFieldNotifyEvent Value) { FOnChange = Value; }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public TFieldGetTextEvent get_OnGetText() { return FOnGetText; }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnGetText(TFieldGetTextEvent Value) { FOnGetText = Value; }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public TFieldSetTextEvent get_OnSetText() { return FOnSetText; }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnSetText(TFieldSetTextEvent Value) { FOnSetText = Value; }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public TFieldNotifyEvent get_OnValidate() { return FOnValidate; }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnValidate(TFieldNotifyEvent Value) { FOnValidate = Value; }

    /// <summary>
    /// The naming, tagging, child and design-state methods below forward to TComponentHelper with
    /// this as the component. Explicit IComponentHost and IPersistentNamed implementations route
    /// back to the virtual methods, so subclass overrides are honoured.
    /// </summary>
    [ return: TComponentName ]
    protected internal string GetName() { return TComponentHelper.GetName(this); }

    [ return: TComponentName ]
    public string get_Name() { return GetName(); }

    protected internal virtual void SetName([ In, TComponentName ] string NewName) { TComponentHelper.SetName(this, NewName); }

    void IComponentHost.SetName(string NewName) { SetName(NewName); }

    public void set_Name([ In, TComponentName ] string NewName) { SetName(NewName); }

    public bool stored_Name() { return TComponentHelper.stored_Name(this); }

    /// <summary>
    /// The tag is held by TComponentHelper rather than by a field of this class.
    /// </summary>
    [ return: Variant ]
    protected internal object GetTag() { return TComponentHelper.GetTag(this); }

    protected internal void SetTag([ Variant ] object Value) { TComponentHelper.SetTag(this, Value); }

    [ Browsable(true) ]
    [ Variant ]
    public object Tag { [return: Variant] get { return GetTag(); } [param: Variant] set { SetTag(value); } }

    protected internal void ChangeName([ In, TComponentName ] string NewName) { TComponentHelper.ChangeName(this, NewName); }

    /// <summary>
    /// Child enumeration and the child owner and parent queries are virtual so subclasses can
    /// change them; the defaults come from the helper.
    /// </summary>
    protected internal virtual void GetChildren(TGetChildProc Proc, Component Root) { TComponentHelper.GetChildren(this, Proc, Root); }

    void IComponentHost.GetChildren(TGetChildProc Proc, Component Root) { GetChildren(Proc, Root); }

    protected internal virtual Component GetChildOwner() { return TComponentHelper.GetChildOwner(this); }

    Component IComponentHost.GetChildOwner() { return GetChildOwner(); }

    protected internal virtual Component GetChildParent() { return TComponentHelper.GetChildParent(this); }

    Component IComponentHost.GetChildParent() { return GetChildParent(); }

    protected internal virtual MarshalByRefObject GetOwner() { return TComponentHelper.GetOwner(this); }

    MarshalByRefObject IPersistentNamed.GetOwner() { return GetOwner(); }

    protected internal TComponentSite GetSiteObject() { return TComponentHelper.GetSiteObject(this); }

    protected internal void HandleDisposed(object Sender, EventArgs Args) { TComponentHelper.HandleDisposed(this, Sender, Args); }

    /// <summary>
    /// Loaded is reached through the IComponentHost interface as well as directly.
    /// </summary>
    protected internal virtual void Loaded() { TComponentHelper.Loaded(this); }

    void IComponentHost.Loaded() { Loaded(); }

    protected internal virtual void PaletteCreated() { TComponentHelper.PaletteCreated(this); }

    void IComponentHost.PaletteCreated() { PaletteCreated(); }

    protected internal void SetAncestor(bool Value) { TComponentHelper.SetAncestor(this, Value); }

    /// <summary>
    /// SetChildren defaults to true, so children are updated along with this component unless the
    /// caller passes false.
    /// </summary>
    protected internal void SetDesigning(bool Value, [ DefaultParameterValue(true) ] bool SetChildren) { TComponentHelper.SetDesigning(this, Value, SetChildren); }

    protected internal void SetInline(bool Value) { TComponentHelper.SetInline(this, Value); }

    protected internal void SetDesignInstance(bool Value) { TComponentHelper.SetDesignInstance(this, Value); }

    protected internal virtual void SetChildOrder(Component Child, int Order) { TComponentHelper.SetChildOrder(this, Child, Order); }

    void IComponentHost.SetChildOrder(Component Child, int Order) { SetChildOrder(Child, Order); }

    protected internal virtual void Updating() { TComponentHelper.Updating(this); }

    void IComponentHost.Updating() { Updating(); }

    protected internal virtual void Updated() { TComponentHelper.Updated(this); }

    void IComponentHost.Updated() { Updated(); }

    protected internal virtual void ValidateRename(Component AComponent, [ In ] string CurName, [ In ] string NewName) { TComponentHelper.ValidateRename(this, AComponent, CurName, NewName); }

    void IComponentHost.ValidateRename(Component AComponent, string CurName, string NewName) { ValidateRename(AComponent, CurName, NewName); }

    protected internal virtual void ValidateContainer(Component AComponent) { TComponentHelper.ValidateContainer(this, AComponent); }

    void IComponentHost.ValidateContainer(Component AComponent) { ValidateContainer(AComponent); }

    protected internal virtual void ValidateInsert(Component AComponent) { TComponentHelper.ValidateInsert(this, AComponent); }

    void IComponentHost.ValidateInsert(Component AComponent) { ValidateInsert(AComponent); }

    /// <summary>
    /// Writing state uses the helper, while the extra AttributeSet, Calculated and Lookup values
    /// come from DefineProperties.
    /// </summary>
    protected internal virtual void WriteState(TWriter Writer) { TComponentHelper.WriteState(this, Writer); }

    void IComponentHost.WriteState(TWriter Writer) { WriteState(Writer); }

    public void DestroyComponents() { TComponentHelper.DestroyComponents(this); }

    public void Destroying() { TComponentHelper.Destroying(this); }

    /// <summary>
    /// Action handling defaults to the helper's behaviour.
    /// </summary>
    public virtual bool ExecuteAction(TBasicAction Action) { return TComponentHelper.ExecuteAction(this, Action); }

    public Component FindComponent([ In ] string AName) { return TComponentHelper.FindComponent(this, AName); }

    public void FreeNotification(Component AComponent) { TComponentHelper.FreeNotification(this, AComponent); }

    public void RemoveFreeNotification(Component AComponent) { TComponentHelper.RemoveFreeNotification(this, AComponent); }

    public TComponentEnumerator GetEnumerator() { return TComponentHelper.GetEnumerator(this); }

    public virtual string GetNamePath() { return TComponentHelper.GetNamePath(this); }

    public void InsertComponent(Component AComponent) { TComponentHelper.InsertComponent(this, AComponent); }

    public void RemoveComponent(Component AComponent) { TComponentHelper.RemoveComponent(this, AComponent); }

    public void SetSubComponent(bool IsSubComponent) { TComponentHelper.SetSubComponent(this, IsSubComponent); }

    public virtual bool UpdateAction(TBasicAction Action) { return TComponentHelper.UpdateAction(this, Action); }

    public bool IsImplementorOf([ In, IInterface ] object I) { return TComponentHelper.IsImplementorOf(this, I); }

    public bool ReferenceInterface([ In, IInterface ] object I, TOperation Operation) { return TComponentHelper.ReferenceInterface(this, I, Operation); }

    public static void ChangeComponentName(Component Instance, [ In ] string NewName) { TComponentHelper.ChangeComponentName(Instance, NewName); }

    public static void SetComponentParent(Component Instance, Component Parent) { TComponentHelper.SetComponentParent(Instance, Parent); }

    /// <summary>
    /// AssignTo is what TPersistentHelper.Assign falls back on for sources that are not fields.
    /// </summary>
    protected internal virtual void AssignTo(MarshalByRefObject Dest) { TPersistentHelper.AssignTo(this, Dest); }

    void IPersistentNamed.AssignTo(MarshalByRefObject Dest) { AssignTo(Dest); }

    public virtual IDesignerNotify GetRootDesigner() { return TPersistentHelper.GetRootDesigner(this); }

    /// <summary>
    /// Free and ClassType delegate to TObjectHelper.
    /// </summary>
    public void Free() { TObjectHelper.Free(this); }

    [ return: TAliasType(typeof (Borland.Delphi.ClassReference)) ]
    public Borland.Delphi.ClassReference ClassType() { return TObjectHelper.ClassType(this); }

    /// <summary>
    /// Class-level methods take a TFieldClass as Self instead of an instance. GetClassDesc calls
    /// ClassName this way with the instance's metaclass.
    /// </summary>
    [ TMethod(4u) ]
    public static string ClassName(TFieldClass Self) { return TObjectHelper.ClassName(Self); }

    [ TMethod(4u) ]
    public static bool ClassNameIs(TFieldClass Self, [ In ] string Name) { return TObjectHelper.ClassNameIs(Self, Name); }

    [ TMethod(4u) ]
    [ return: TAliasType(typeof (Borland.Delphi.ClassReference)) ]
    public static Borland.Delphi.ClassReference ClassParent(TFieldClass Self) { return TObjectHelper.ClassParent(Self); }

    [ TMethod(4u) ]
    public static Type ClassInfo(TFieldClass Self) { return TObjectHelper.ClassInfo(Self); }

    [ TMethod(4u) ]
    public static bool InheritsFrom(TFieldClass Self, Borland.Delphi.ClassReference AClass) { return TObjectHelper.InheritsFrom(Self, AClass); }

    [ TMethod(4u) ]
    public static MemberInfo MethodAddress(TFieldClass Self, [ In ] string AName) { return TObjectHelper.MethodAddress(Self, AName); }

    [ TMethod(4u) ]
    public static string MethodName(TFieldClass Self, MemberInfo ACode) { return TObjectHelper.MethodName(Self, ACode); }

    /// <summary>
    /// FieldAddress and Dispatch delegate to TObjectHelper with this instance.
    /// </summary>
    public object FieldAddress([ In ] string AName) { return TObjectHelper.FieldAddress(this, AName); }

    public void Dispatch(ref object Message) { TObjectHelper.Dispatch(this, ref Message); }

    /// <summary>
    /// Class reference for TField. Its instance type handle points at TField, and its virtual
    /// members answer the per-class questions TField asks through GetMetaClassOf.
    /// </summary>
    [ TUnitName("Borland.Vcl.Db") ]
    [ CLSCompliant(false) ]
    [ ComVisible(false) ]
    public class TFieldClass : Borland.Delphi.ClassReference
    {
      /// <summary>
      /// Shared reference created once by the static constructor.
      /// </summary>
      public static TField.TFieldClass ClassRef;

      /// <summary>
      /// Creates ClassRef, then forces TField's static constructor, which in turn initialises the
      /// Db unit.
      /// </summary>
      static TFieldClass()
      {
        ClassRef = new TField.TFieldClass();
        RuntimeHelpers.RunClassConstructor(typeof (TField).TypeHandle);
      }

      /// <summary>
      /// Binds this reference to TField's type handle.
      /// </summary>
      public TFieldClass() { FInstanceTypeHandle = typeof (TField).TypeHandle; }

      /// <summary>
      /// Zero always passes. A non-zero size is rejected with an invalid-size error unless IsBlob
      /// is true, which it never is in this base class.
      /// </summary>
      protected internal virtual void CheckTypeSize(int Value)
      {
        if ((Value != 0) && !IsBlob())
          Borland.Vcl.Units.Db.DatabaseError(DelphiSystem.LoadTypeResString(typeof (Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SInvalidFieldSize"), null);
      }

      /// <summary>
      /// Creates a plain TField owned by AOwner and returns it as an object.
      /// </summary>
      public virtual object CreateInstance(Component AOwner) { return new TField(AOwner); }

      /// <summary>
      /// False here. GetFieldNo and CheckTypeSize branch on it.
      /// </summary>
      public virtual bool IsBlob() { return false; }

      /// <summary>
      /// Registration is forwarded to TComponentHelper with this class reference.
      /// </summary>
      protected internal virtual void UpdateRegistry(bool Register, [ In ] string ClassID, [ In ] string ProgID) { TComponentHelper.UpdateRegistry(this, Register, ClassID, ProgID); }
    }
  }
}
