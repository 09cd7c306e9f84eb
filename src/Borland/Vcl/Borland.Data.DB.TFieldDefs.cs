/*
 * Holds the field definitions of a data set, either its top-level list or the child definitions of
 * one parent definition. The constructor takes the data set from the owner and installs
 * FieldDefUpdate for a top-level list or ChildDefUpdate for a child list. Both handlers feed
 * DoUpdate, and the top-level one also marks the data set's FieldDefList stale. Update rebuilds
 * through the data set's InitFieldDefs only when the definitions are stale, and Add creates one
 * definition inside a single BeginUpdate/EndUpdate batch.
 */
namespace Borland.Vcl {
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using Borland.Delphi;
    
    
    [Borland.Delphi.TUnitName("Borland.Vcl.Db")]
    public partial class TFieldDefs : TDefCollection {
        
        /// <summary>
        /// Parent definition for a child list; null for the data set's top-level list.
        /// </summary>
        internal TFieldDef FParentDef;
        
        internal bool FHiddenFields;
        
        [DebuggerNonUserCodeAttribute()]
        internal TFieldDef GetFieldDef(int Index) {
            if (((base[Index] is TFieldDef) 
                        == false)) {
                return null;
            }
            else {
                return ((TFieldDef)(base[Index]));
            }
        }
        
        [DebuggerNonUserCodeAttribute()]
        internal void SetFieldDef(int Index, TFieldDef Value) {
            base[Index] = Value;
        }
        
        [DebuggerNonUserCodeAttribute()]
        internal void SetHiddenFields(bool Value) {
            this.FHiddenFields = Value;
            this.Updated = false;
        }

        [DebuggerNonUserCodeAttribute()]
        protected internal void FieldDefUpdate(object Sender) {
            DoUpdate(Sender);
            DataSet.FieldDefList.Updated = false;
        }
        
        [DebuggerNonUserCodeAttribute()]
        protected internal void ChildDefUpdate(object Sender) {
            if (((DataSet.FieldDefs.UpdateCount == 0) 
                        && (DataSet.FieldDefs.FInternalUpdateCount == 0))) {
                DoUpdate(Sender);
            }
        }
        
        [DebuggerNonUserCodeAttribute()]
        protected internal override void SetItemName(TCollectionItem AItem) {
            if ((System.Object.Equals(this.GetOwner(), DataSet) == true)) {
                base.SetItemName(AItem);
                return;
            }
            TNamedItem Item = ((TNamedItem)(AItem));
            if ((Borland.Delphi.Units.System.CompareStrings(Item.Name, "") == 0)) {
                string S = System.Convert.ToString((Item.ID + 1));
                Item.Name = ((((TFieldDef)(this.GetOwner())).Name 
                            + Borland.Delphi.Units.System.CopyString(TCollectionItem.ClassName(((TNamedItem.NamedItemMetaclass)(Borland.Delphi.Units.System.GetMetaClassOf(Item)))), 2, 5)) 
                            + S);
            }
        }

        [DebuggerNonUserCodeAttribute()]
        public Borland.Vcl.TFieldDef AddFieldDef() {
            return ((TFieldDef)(Add()));
        }
        
        [DebuggerNonUserCodeAttribute()]
        public Borland.Vcl.TFieldDef Find([System.Runtime.InteropServices.In()] string Name) {
            TFieldDef Result = ((TFieldDef)(base.Find(Name)));
            if ((Result == null)) {
                string message = Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SFieldNotFound");
                object[] args = new object[1];
                args[0] = Name;
                Borland.Vcl.Units.Db.DatabaseErrorFmt(message, args, DataSet);
            }
            return Result;
        }
        
        [DebuggerNonUserCodeAttribute()]
        public void Update() {
            DataSet.FieldDefList.Updated = false;
            this.UpdateDefs(DataSet.InitFieldDefs);
        }
        
        [DebuggerNonUserCodeAttribute()]
        public void Add([System.Runtime.InteropServices.In()] string Name, Borland.Vcl.TFieldType DataType, [System.Runtime.InteropServices.DefaultParameterValueAttribute(0)] int Size, [System.Runtime.InteropServices.DefaultParameterValueAttribute(false)] bool Required) {
            if ((Borland.Delphi.Units.System.CompareStrings(Name, "") == 0)) {
                Borland.Vcl.Units.Db.DatabaseError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SFieldNameMissing"), DataSet);
            }
            this.BeginUpdate();
            try {
                TFieldDef FieldDef = this.AddFieldDef();
                try {
                    FieldDef.Name = Name;
                    FieldDef.DataType = DataType;
                    FieldDef.Size = Size;
                    FieldDef.Required = Required;
                }
                catch (System.Exception ex) {
                    // Non-Exception objects thrown from other languages arrive wrapped in
                    // RuntimeWrappedException; the unwrapped object is recorded as the current
                    // exception.
                    object exception = ((ex is RuntimeWrappedException) ? ((RuntimeWrappedException)(ex)).WrappedException : ex);
                    Borland.Delphi.Units.System.CurrentException = exception;
                    FieldDef.Free();
                    throw;
                }
            }
            finally {
                this.EndUpdate();
            }
        }
        
        /// <summary>
        /// AOwner is either the data set (top-level definitions) or a TFieldDef (its child
        /// definitions, which belong to the parent definition's data set).
        /// </summary>
        [DebuggerNonUserCodeAttribute()]
        public TFieldDefs(MarshalByRefObject AOwner) : 
                base(FieldDefsDataSet(AOwner), AOwner, TFieldDef.MetaTFieldDef.Instance) {
            // Child lists start marked as up to date and get the child handler. Both branches
            // replace the DoUpdate handler installed by the base constructor.
            this.FParentDef = AOwner as TFieldDef;
            if ((this.FParentDef != null)) {
                this.Updated = true;
                this.set_OnUpdate(new TNotifyEvent(this.ChildDefUpdate));
            }
            else {
                this.set_OnUpdate(new TNotifyEvent(this.FieldDefUpdate));
            }
        }
        
        private static TDataSet FieldDefsDataSet(MarshalByRefObject AOwner) {
            // A parent definition must itself belong to a TFieldDefs, and the child list shares
            // that list's data set. Any other owner is cast to TDataSet.
            if ((AOwner is TFieldDef)) {
                return ((TFieldDefs)(((TFieldDef)(AOwner)).Collection)).DataSet;
            }
            return ((TDataSet)(AOwner));
        }
        
        [BrowsableAttribute(false)]
        public bool HiddenFields {
            [DebuggerNonUserCodeAttribute()]
            get {
                return this.FHiddenFields;
            }
            [DebuggerNonUserCodeAttribute()]
            set {
                // Routes through SetHiddenFields, so the change also marks the definitions stale.
                this.SetHiddenFields(value);
            }
        }
        
        [System.Runtime.CompilerServices.IndexerNameAttribute("Items")]
        [BrowsableAttribute(false)]
        public Borland.Vcl.TFieldDef this[int Index] {
            [DebuggerNonUserCodeAttribute()]
            get {
                return this.GetFieldDef(Index);
            }
            [DebuggerNonUserCodeAttribute()]
            set {
                this.SetFieldDef(Index, value);
            }
        }
        
        [BrowsableAttribute(false)]
        public Borland.Vcl.TFieldDef ParentDef {
            [DebuggerNonUserCodeAttribute()]
            get {
                return this.FParentDef;
            }
        }
        
        [DebuggerNonUserCodeAttribute()]
        static TFieldDefs() {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
        }
        
        [CLSCompliant(false)]
        [ComVisibleAttribute(false)]
        public class FieldDefsMetaclass : TDefCollection.DefCollectionMetaclass {
            
            public static TFieldDefs.FieldDefsMetaclass Prototype3;
            
            [DebuggerNonUserCodeAttribute()]
            public FieldDefsMetaclass() {
                this.FInstanceTypeHandle = typeof(TFieldDefs).TypeHandle;
                this.FClassParent = TDefCollection.DefCollectionMetaclass.Prototype2;
            }
            
            [DebuggerNonUserCodeAttribute()]
            static FieldDefsMetaclass() {
                Prototype3 = new TFieldDefs.FieldDefsMetaclass();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TFieldDefs).TypeHandle);
            }
            
            [DebuggerNonUserCodeAttribute()]
            public virtual object CreateInstance(MarshalByRefObject AOwner) {
                return new TFieldDefs(AOwner);
            }
        }
    }
}
