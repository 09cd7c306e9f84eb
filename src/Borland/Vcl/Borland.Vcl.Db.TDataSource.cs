/*
 * Connects one TDataSet to any number of TDataLink objects and relays the dataset's events and
 * state to them and to three user callbacks. The dataset reaches the source through DataEvent.
 * There, deUpdateState makes the source recompute its own state from Enabled and the dataset's
 * State, while other events, when the source is not inactive, go to every link, non-visual ones
 * first, and then to OnDataChange or OnUpdateData. Links register through AddDataLink and
 * RemoveDataLink, which keep the link's back reference, the dataset's buffer count and the link's
 * state in step. The remaining members forward component, persistence and class-reference calls to
 * TComponentHelper, TPersistentHelper and TObjectHelper.
 */
#pragma warning disable 109
namespace Borland.Vcl
{
    using Borland.Vcl.Units;
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Borland.Delphi.TUnitName("Borland.Vcl.Db"), System.ComponentModel.Design.Serialization.RootDesignerSerializer("", "", false)]
    public class TDataSource : System.ComponentModel.Component, System.IDisposable, IComponentHost, IPersistentNamed
    {
        [ComVisible(false), CLSCompliant(false)]
        public class TDataSourceClass : Borland.Delphi.ClassReference
        {
            /// <summary>
            /// Shared metaclass; it records only TDataSource's type handle and sets no parent class
            /// reference.
            /// </summary>
            public static TDataSource.TDataSourceClass Instance = new TDataSource.TDataSourceClass();
            public TDataSourceClass()
            {
                this.FInstanceTypeHandle = typeof(TDataSource).TypeHandle;
            }

            public virtual object CreateInstance(System.ComponentModel.Component AOwner)
            {
                return new TDataSource(AOwner);
            }

            /// <summary>
            /// Passes this metaclass and the given IDs to TComponentHelper.UpdateRegistry.
            /// </summary>
            protected internal virtual void UpdateRegistry(bool Register, [In] string ClassID, [In] string ProgID)
            {
                TComponentHelper.UpdateRegistry(this, Register, ClassID, ProgID);
            }

            static TDataSourceClass()
            {
                RuntimeHelpers.RunClassConstructor(typeof(TDataSource).TypeHandle);
            }
        }

        /// <summary>
        /// Read by the DataSet property; SetDataSet does not write it directly but calls
        /// RemoveDataSource and AddDataSource on the datasets.
        /// </summary>
        internal TDataSet FDataSet;
        /// <summary>
        /// Links in registration order; NotifyLinkTypes walks the list from its end.
        /// </summary>
        internal TObjectList FDataLinks;
        internal bool FEnabled;
        internal bool FAutoEdit;
        /// <summary>
        /// State reported to the links; it changes only through SetState.
        /// </summary>
        internal TDataSetState FState;
        internal TNotifyEvent FOnStateChange;
        internal TDataChangeEvent FOnDataChange;
        internal TNotifyEvent FOnUpdateData;
        /// <summary>
        /// Guards Dispose so that a second call does nothing.
        /// </summary>
        protected internal bool Disposed_;

        internal void AddDataLink(TDataLink DataLink)
        {
            // The back reference is set before the buffer count update and UpdateState, so both
            // already see this source.
            FDataLinks.Add(DataLink);
            DataLink.FDataSource = this;
            if (this.DataSet != null)
                this.DataSet.UpdateBufferCount();
            DataLink.UpdateState();
        }

        internal void DataEvent(TDataEvent Event, object Info)
        {
            // deUpdateState is handled even while inactive, because that is how the source leaves
            // dsInactive.
            if (Event == TDataEvent.deUpdateState)
            {
                UpdateState();
            }
            else
            {
                // Every other event is dropped while the source is inactive, which includes
                // disabled sources and sources with no dataset.
                if (FState != TDataSetState.dsInactive)
                {
                    NotifyDataLinks(Event, Info);
                    switch (Event)
                    {
                        // Field-level changes pass the changed field to OnDataChange, while
                        // record, dataset, scroll and layout changes pass null.
                        case TDataEvent.deFieldChange:
                            if (FOnDataChange != null)
                                FOnDataChange(this, ((TField) Info));
                        break;

                        case TDataEvent.deRecordChange:
                        case TDataEvent.deDataSetChange:
                        case TDataEvent.deDataSetScroll:
                        case TDataEvent.deLayoutChange:
                            if (FOnDataChange != null)
                                FOnDataChange(this, null);
                        break;

                        case TDataEvent.deUpdateRecord:
                            if (FOnUpdateData != null)
                                FOnUpdateData(this);
                        break;
                    }
                }
            }

        }

        internal void NotifyDataLinks(TDataEvent Event, object Info)
        {
            // Two passes: links whose VisualControl is false get the event before links where it
            // is true.
            NotifyLinkTypes(Event, Info, false);
            NotifyLinkTypes(Event, Info, true);
        }

        internal void NotifyLinkTypes(TDataEvent Event, object Info, bool LinkType)
        {
            // Indices run from Count-1 down to 0, for example 2, 1, 0 with three links, and an
            // empty list skips the loop. A link removed at the current index does not shift the
            // links still to be visited.
            int f = FDataLinks.Count - 1;
            if (f >= 0)
            {
                do
                {
                    System.Object l = (System.Object) FDataLinks[f] ;
                    if (LinkType == ((TDataLink) l).VisualControl)
                        ((TDataLink) l).DataEvent(Event, Info);
                    f -= 1;
                }
                while (!(f == -1));
            }

        }

        internal void RemoveDataLink(TDataLink DataLink)
        {
            // Mirrors AddDataLink in reverse: the back reference is cleared and the link removed
            // before its UpdateState, and the dataset's buffer count is refreshed last.
            DataLink.FDataSource = null;
            FDataLinks.Remove(DataLink);
            DataLink.UpdateState();
            if (this.DataSet != null)
                this.DataSet.UpdateBufferCount();
        }

        internal void SetDataSet(TDataSet ADataSet)
        {
            // A dataset whose chain of data sources leads back to this source raises the
            // SCircularDataLink database error before anything is changed.
            if (IsLinkedTo(ADataSet))
                Borland.Vcl.Units.Db.DatabaseError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SCircularDataLink"), this);
            if (FDataSet != null)
                FDataSet.RemoveDataSource(this);
            // With null no dataset is attached; Dispose relies on this to detach.
            ADataSet?.AddDataSource(this);
        }

        internal void SetEnabled(bool Value)
        {
            FEnabled = Value;
            UpdateState();
        }

        internal void SetState(TDataSetState Value)
        {
            if (FState != Value)
            {
                // The old state is kept to detect a transition out of dsInactive.
                TDataSetState f = FState;
                FState = Value;
                NotifyDataLinks(TDataEvent.deUpdateState, null);
                // Links are notified even during destruction, but the user callbacks are skipped
                // while csDestroying is set.
                if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDestroying) == 0)
                {
                    if (FOnStateChange != null)
                        FOnStateChange(this);
                    // For example, dsInactive to dsBrowse fires OnStateChange and then
                    // OnDataChange with null, while dsBrowse to dsEdit fires only OnStateChange.
                    if (f == TDataSetState.dsInactive && FOnDataChange != null)
                        FOnDataChange(this, null);
                }

            }

        }

        internal void UpdateState()
        {
            // A disabled source, or one without a dataset, reports dsInactive whatever the
            // dataset's own state is.
            if (Enabled && this.DataSet != null)
            {
                SetState(this.DataSet.State);
            }
            else
                SetState(TDataSetState.dsInactive);

        }

        protected internal TObjectList DataLinks
        {
            get
            {
                return FDataLinks;
            }

        }

        public TDataSource(System.ComponentModel.Component AOwner)
        {
            TComponentHelper.Create(this, AOwner);
            FDataLinks = new Borland.Vcl.TObjectList(false);
            // A new source starts enabled and with AutoEdit on. EnsureInitialized is called after
            // the fields are set.
            FEnabled = true;
            FAutoEdit = true;
            Borland.Vcl.Units.Db.EnsureInitialized();
        }

        public virtual void Dispose()
        {
            if (!Disposed_)
            {
                // OnStateChange is cleared first, so detaching the dataset and links below cannot
                // call it; OnDataChange and OnUpdateData stay assigned.
                FOnStateChange = null;
                SetDataSet(null);
                if (FDataLinks != null)
                {
                    // Links are removed from the last one back, each through RemoveDataLink, so
                    // every link's back reference is cleared and its state updated.
                    while (FDataLinks.Count > 0)
                    {
                        RemoveDataLink(((TDataLink) FDataLinks.Last()));
                    }

                    // FreeAndNil needs an object by ref, so the list goes through a local and
                    // FDataLinks ends as null.
                    object f = FDataLinks ;
                    Borland.Vcl.Units.SysUtils.FreeAndNil(ref f);
                    FDataLinks = f as TObjectList;
                }

                base.Dispose();
                Disposed_ = true;
            }

        }

        public void Edit()
        {
            // The edit is passed to the dataset only when AutoEdit is on and the source is in
            // dsBrowse; in any other case the call does nothing.
            if (AutoEdit && State == TDataSetState.dsBrowse)
                DataSet.Edit();
        }

        public bool IsLinkedTo(TDataSet DataSet)
        {
            TDataSource f;
            // Walks upward from the given dataset, at each step moving to the dataset of that
            // dataset's own source. Example: this source is S, D1 takes data from S2, S2.DataSet
            // is D2, and D2 takes data from S, so the second step finds S and returns true. The
            // walk ends with false when a dataset has no source or the chain reaches a null
            // dataset.
            while (DataSet != null)
            {
                // A nested dataset also counts as linked when the parent dataset of its
                // DataSetField takes its data from this source.
                if (DataSet.DataSetField != null && object.Equals((object) DataSet.DataSetField.DataSet.GetDataSource(), (object) this))
                    return true;

                f = DataSet.GetDataSource();
                if (f == null)
                    break;

                if (object.Equals((object) f, (object) this))
                    return true;

                DataSet = f.DataSet;
            }

            return false;
        }

        [Browsable(false)]
        public TDataSetState State
        {
            get
            {
                return FState;
            }

        }

        [DefaultValue((short) - 1), Browsable(true)]
        public bool AutoEdit
        {
            get
            {
                return FAutoEdit;
            }

            set
            {
                FAutoEdit = value;
            }

        }

        [Browsable(true)]
        public TDataSet DataSet
        {
            get
            {
                return FDataSet;
            }

            set
            {
                SetDataSet(value);
            }

        }

        [DefaultValue((short) - 1), Browsable(true)]
        public bool Enabled
        {
            get
            {
                return FEnabled;
            }

            set
            {
                SetEnabled(value);
            }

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
        /// <summary>
        /// Only one handler is held: add replaces any earlier handler, and remove clears it only
        /// when the given delegate equals the stored one.
        /// </summary>
        public event TNotifyEvent OnStateChange
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                set_OnStateChange(value);
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                if (FOnStateChange == value)
                    set_OnStateChange(null);
            }

        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TDataChangeEvent get_OnDataChange()
        {
            return FOnDataChange;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnDataChange(TDataChangeEvent Value)
        {
            FOnDataChange = Value;
        }
        /// <summary>
        /// Same single-handler rule as OnStateChange; the handler receives the changed field for
        /// deFieldChange and null otherwise.
        /// </summary>
        public event TDataChangeEvent OnDataChange
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                set_OnDataChange(value);
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                if (FOnDataChange == value)
                    set_OnDataChange(null);
            }

        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnUpdateData()
        {
            return FOnUpdateData;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnUpdateData(TNotifyEvent Value)
        {
            FOnUpdateData = Value;
        }
        /// <summary>
        /// Same single-handler rule; DataEvent calls it for deUpdateRecord while the source is not
        /// inactive.
        /// </summary>
        public event TNotifyEvent OnUpdateData
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                set_OnUpdateData(value);
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                if (FOnUpdateData == value)
                    set_OnUpdateData(null);
            }

        }

        /// <summary>
        /// Name and Tag are read and written through TComponentHelper; this class declares no field
        /// for them.
        /// </summary>
        [return: TComponentName]
        protected internal string GetName()
        {
            return TComponentHelper.GetName(this);
        }
        [System.Runtime.CompilerServices.SpecialName]
        [return: TComponentName]
        public string get_Name()
        {
            return GetName();
        }
        protected internal virtual void SetName([In, TComponentName] string NewName)
        {
            TComponentHelper.SetName(this, NewName);
        }
        /// <summary>
        /// Explicit interface members forward to the protected virtual ones, so a subclass override
        /// is reached through IComponentHost as well.
        /// </summary>
        void IComponentHost.SetName(string NewName)
        {
            this.SetName(NewName);
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void set_Name([In, TComponentName] string NewName)
        {
            SetName(NewName);
        }
        /// <summary>
        /// Asks TComponentHelper whether Name should be streamed.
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
        [Browsable(true), Variant]
        public object Tag
        {
            [return: Variant]
            get
            {
                return GetTag();
            }

            [param: Variant]
            set
            {
                SetTag(value);
            }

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
        /// <summary>
        /// Same forwarding pattern, for IPersistentNamed.
        /// </summary>
        void IPersistentNamed.DefineProperties(TFiler Filer)
        {
            this.DefineProperties(Filer);
        }
        protected internal virtual void GetChildren(TGetChildProc Proc, System.ComponentModel.Component Root)
        {
            TComponentHelper.GetChildren(this, Proc, Root);
        }
        void IComponentHost.GetChildren(TGetChildProc Proc, System.ComponentModel.Component Root)
        {
            this.GetChildren(Proc, Root);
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
        protected internal virtual void Notification(System.ComponentModel.Component AComponent, TOperation Operation)
        {
            TComponentHelper.Notification(this, AComponent, Operation);
        }
        void IComponentHost.Notification(System.ComponentModel.Component AComponent, TOperation Operation)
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
        /// <summary>
        /// SetChildren is declared with a default of true for callers that honour
        /// DefaultParameterValue.
        /// </summary>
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
        protected internal virtual void SetChildOrder(System.ComponentModel.Component Child, int Order)
        {
            TComponentHelper.SetChildOrder(this, Child, Order);
        }
        void IComponentHost.SetChildOrder(System.ComponentModel.Component Child, int Order)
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
        protected internal virtual void ValidateRename(System.ComponentModel.Component AComponent, [In] string CurName, [In] string NewName)
        {
            TComponentHelper.ValidateRename(this, AComponent, CurName, NewName);
        }
        void IComponentHost.ValidateRename(System.ComponentModel.Component AComponent, string CurName, string NewName)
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
        /// <summary>
        /// The public component operations from here on are wrappers over TComponentHelper that
        /// pass this as the component.
        /// </summary>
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
        public TComponentEnumerator GetEnumerator()
        {
            return TComponentHelper.GetEnumerator(this);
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
        public virtual bool UpdateAction(TBasicAction Action)
        {
            return TComponentHelper.UpdateAction(this, Action);
        }
        public bool IsImplementorOf([In, Borland.Delphi.IInterface()] object I)
        {
            return TComponentHelper.IsImplementorOf(this, I);
        }
        public bool ReferenceInterface([In, Borland.Delphi.IInterface()] object I, TOperation Operation)
        {
            return TComponentHelper.ReferenceInterface(this, I, Operation);
        }
        public static void ChangeComponentName(System.ComponentModel.Component Instance, [In] string NewName)
        {
            TComponentHelper.ChangeComponentName(Instance, NewName);
        }
        public static void SetComponentParent(System.ComponentModel.Component Instance, System.ComponentModel.Component Parent)
        {
            TComponentHelper.SetComponentParent(Instance, Parent);
        }
        /// <summary>
        /// AssignTo and Assign delegate to TPersistentHelper with this as the persistent object.
        /// </summary>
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
        /// <summary>
        /// Free and the class-reference members below delegate to TObjectHelper; the static ones
        /// take the TDataSourceClass metaclass as Self instead of an instance.
        /// </summary>
        public void Free()
        {
            Borland.Delphi.TObjectHelper.Free(this);
        }
        [return: Borland.Delphi.TAliasType(typeof(Borland.Delphi.ClassReference))]
        public Borland.Delphi.ClassReference ClassType()
        {
            return Borland.Delphi.TObjectHelper.ClassType(this);
        }
        [Borland.Delphi.TMethodAttribute(4u)]
        public static string ClassName(TDataSource.TDataSourceClass Self)
        {
            return Borland.Delphi.TObjectHelper.ClassName(Self);
        }
        [Borland.Delphi.TMethodAttribute(4u)]
        public static bool ClassNameIs(TDataSource.TDataSourceClass Self, [In] string Name)
        {
            return Borland.Delphi.TObjectHelper.ClassNameIs(Self, Name);
        }
        [Borland.Delphi.TMethodAttribute(4u)]
        [return: Borland.Delphi.TAliasType(typeof(Borland.Delphi.ClassReference))]
        public static Borland.Delphi.ClassReference ClassParent(TDataSource.TDataSourceClass Self)
        {
            return Borland.Delphi.TObjectHelper.ClassParent(Self);
        }
        [Borland.Delphi.TMethodAttribute(4u)]
        public static System.Type ClassInfo(TDataSource.TDataSourceClass Self)
        {
            return Borland.Delphi.TObjectHelper.ClassInfo(Self);
        }
        [Borland.Delphi.TMethodAttribute(4u)]
        public static bool InheritsFrom(TDataSource.TDataSourceClass Self, Borland.Delphi.ClassReference AClass)
        {
            return Borland.Delphi.TObjectHelper.InheritsFrom(Self, AClass);
        }
        [Borland.Delphi.TMethodAttribute(4u)]
        public static System.Reflection.MemberInfo MethodAddress(TDataSource.TDataSourceClass Self, [In] string AName)
        {
            return Borland.Delphi.TObjectHelper.MethodAddress(Self, AName);
        }
        [Borland.Delphi.TMethodAttribute(4u)]
        public static string MethodName(TDataSource.TDataSourceClass Self, System.Reflection.MemberInfo ACode)
        {
            return Borland.Delphi.TObjectHelper.MethodName(Self, ACode);
        }
        public object FieldAddress([In] string AName)
        {
            return Borland.Delphi.TObjectHelper.FieldAddress(this, AName);
        }
        public void Dispatch(ref object Message)
        {
            Borland.Delphi.TObjectHelper.Dispatch(this, ref Message);
        }
        /// <summary>
        /// Runs the Db unit's static initializer before this class is first used; the constructor
        /// additionally calls EnsureInitialized.
        /// </summary>
        static TDataSource()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
        }
    }
}
