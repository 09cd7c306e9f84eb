/*
 * Keeps the ordered list of a data set's field objects and reports every change to that list. Add,
 * Remove, Clear and a successful SetFieldIndex each end in Changed, which sends a
 * field-list-change event to the data set unless it is being destroyed, then calls the single
 * OnChange handler. When SparseFields is positive, Count and the indexer present a virtual list in
 * which every index returns the first stored field with its offset set to that index. Name lookups
 * ignore case, and Dispose frees all fields and the list only once.
 */
namespace Borland.Vcl {
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using Borland.Delphi;
    
    
    [Borland.Delphi.TUnitName("Borland.Vcl.Db")]
    public class TFields : System.IDisposable {
        
        /// <summary>
        /// Created with false, so the list does not own its entries; Clear frees the fields
        /// explicitly.
        /// </summary>
        internal TObjectList FList;
        
        internal TDataSet FDataSet;
        
        /// <summary>
        /// Number of virtual fields in sparse mode; zero means normal indexing over FList.
        /// </summary>
        internal int FSparseFields;
        
        internal TNotifyEvent FOnChange;
        
        /// <summary>
        /// Bit set of the field kinds Add accepts; the constructor allows data, calculated, lookup
        /// and internal-calc fields.
        /// </summary>
        internal TFieldKinds FValidFieldKinds;
        
        /// <summary>
        /// Set by Dispose so later calls do nothing.
        /// </summary>
        protected internal bool Disposed_;
        
        [DebuggerNonUserCodeAttribute()]
        internal TField ListGet(int Index) {
            return ((TField)(this.FList[Index]));
        }
        
        [DebuggerNonUserCodeAttribute()]
        protected internal void Changed() {
            if (((this.FDataSet != null) 
                        && ((TComponentHelper.get_ComponentState(this.FDataSet) & TComponentState.csDestroying) 
                        == TComponentState.csNone))) {
                this.FDataSet.DataEvent(TDataEvent.deFieldListChange, null);
            }
            if ((this.get_OnChange() != null)) {
                this.get_OnChange()(this);
            }
        }
        
        [DebuggerNonUserCodeAttribute()]
        protected internal void CheckFieldKind(TFieldKind FieldKind, TField Field) {
            if (((((System.Byte)(FieldKind)) >= 8) 
                        || (((System.Byte)(this.ValidFieldKinds)) 
                        & (1 << ((System.Byte)(FieldKind)))) == 0)) {
                Borland.Vcl.Units.Db.DatabaseError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SInvalidFieldKind"), Field);
            }
        }
        
        [DebuggerNonUserCodeAttribute()]
        protected internal int GetCount() {
            if (((this.FSparseFields > 0) 
                        && (this.FList.Count > 0))) {
                return this.FSparseFields;
            }
            else {
                return this.FList.Count;
            }
        }
        
        [DebuggerNonUserCodeAttribute()]
        protected internal TField GetField(int Index) {
            TField Result;
            if ((this.FSparseFields > 0)) {
                if ((Index >= this.FSparseFields)) {
                    Borland.Vcl.Units.Db.TFieldsGetFieldError(Index, DataSet);
                }
                Result = this.ListGet(0);
                Result.FOffset = Index;
            }
            else {
                Result = this.ListGet(Index);
            }
            return Result;
        }
        
        [DebuggerNonUserCodeAttribute()]
        protected internal void SetField(int Index, TField Value) {
            this[Index].Assign(Value);
        }
        
        [DebuggerNonUserCodeAttribute()]
        protected internal void SetFieldIndex(TField Field, int Value) {
            int CurIndex = this.FList.IndexOf(Field);
            if ((CurIndex >= 0)) {
                int Count = this.FList.Count;
                if ((Value < 0)) {
                    Value = 0;
                }
                if ((Value >= Count)) {
                    Value = (Count - 1);
                }
                if ((Value != CurIndex)) {
                    this.FList.Delete(CurIndex);
                    this.FList.Insert(Value, Field);
                    Field.PropertyChanged(true);
                    this.Changed();
                }
            }
        }
        
        [DebuggerNonUserCodeAttribute()]
        protected internal int SparseFields {
            get {
                return this.FSparseFields;
            }
            set {
                this.FSparseFields = value;
            }
        }
        
        [DebuggerNonUserCodeAttribute()]
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        protected internal TNotifyEvent get_OnChange() {
            return this.FOnChange;
        }
        
        [DebuggerNonUserCodeAttribute()]
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        protected internal void set_OnChange(TNotifyEvent Value) {
            this.FOnChange = Value;
        }
        
        /// <summary>
        ///Wrapper for the OnChange event.
        ///</summary>
        [BrowsableAttribute(false)]
        protected internal event TNotifyEvent OnChange {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add {
                this.set_OnChange(value);
            }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove {
                if ((this.get_OnChange() == value)) {
                    this.set_OnChange(null);
                }
            }
        }
        
        [DebuggerNonUserCodeAttribute()]
        protected internal TFieldKinds ValidFieldKinds {
            get {
                return this.FValidFieldKinds;
            }
            set {
                this.FValidFieldKinds = value;
            }
        }
        
        [DebuggerNonUserCodeAttribute()]
        public TFields(TDataSet ADataSet) {
            this.FList = new TObjectList(false);
            this.FDataSet = ADataSet;
            this.ValidFieldKinds = ((TFieldKinds.fkData | TFieldKinds.fkCalculated) 
                        | (TFieldKinds.fkLookup | TFieldKinds.fkInternalCalc));
        }
        
        [DebuggerNonUserCodeAttribute()]
        public virtual void Dispose() {
            if (this.Disposed_ == false) {
                if ((this.FList != null)) {
                    this.Clear();
                }
                object list = this.FList;
                Borland.Vcl.Units.SysUtils.FreeAndNil(ref list);
                this.FList = ((TObjectList)(list));
                this.Disposed_ = true;
            }
        }

        [DebuggerNonUserCodeAttribute()]
        public void Add(TField Field) {
            this.CheckFieldKind(Field.FieldKind, Field);
            this.FList.Add(Field);
            Field.FFields = this;
            this.Changed();
        }
        
        [DebuggerNonUserCodeAttribute()]
        public void CheckFieldName([System.Runtime.InteropServices.In()] string FieldName) {
            if ((Borland.Delphi.Units.System.CompareStrings(FieldName, "") == 0)) {
                Borland.Vcl.Units.Db.DatabaseError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SFieldNameMissing"), DataSet);
            }
            if ((this.FindField(FieldName) != null)) {
                string message = Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SDuplicateFieldName");
                object[] args = new object[1];
                args[0] = FieldName;
                Borland.Vcl.Units.Db.DatabaseErrorFmt(message, args, DataSet);
            }
        }
        
        [DebuggerNonUserCodeAttribute()]
        public void CheckFieldNames([System.Runtime.InteropServices.In()] string FieldNames) {
            int Pos = 1;
            for (
            ; (Pos <= (((FieldNames == null)) ? 0 : FieldNames.Length)); 
            ) {
                string FieldName = Borland.Vcl.Units.Db.ExtractFieldName(FieldNames, ref Pos);
                this.FieldByName(FieldName);
            }
        }
        
        [DebuggerNonUserCodeAttribute()]
        public void Clear() {
            TField Field;
            for (
            ; (this.FList.Count > 0); 
            ) {
                Field = ((TField)(this.FList.Last()));
                Field.FDataSet = null;
                Field.Free();
                this.FList.Delete((this.FList.Count - 1));
            }
            this.Changed();
        }
        
        [DebuggerNonUserCodeAttribute()]
        public Borland.Vcl.TField FindField([System.Runtime.InteropServices.In()] string FieldName) {
            int I = 0;
            int Len = (this.FList.Count - 1);
            if ((Len >= I)) {
                ++Len;
                do {
                    TField Result = this.ListGet(I);
                    string test = Result.FFieldName;
                    if ((Borland.Vcl.Units.SysUtils.CompareText(test, FieldName) 
                                == 0)) {
                        return Result;
                    }
                    ++I;
                }
                while ((I != Len));
            }
            return null;
        }
        
        [DebuggerNonUserCodeAttribute()]
        public Borland.Vcl.TField FieldByName([System.Runtime.InteropServices.In()] string FieldName) {            
            TField Result = this.FindField(FieldName);
            if ((Result == null)) {
                string message = Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SFieldNotFound");
                object[] args = new object[1];
                args[0] = FieldName;
                Borland.Vcl.Units.Db.DatabaseErrorFmt(message, args, DataSet);
            }
            return Result;
        }
        
        [DebuggerNonUserCodeAttribute()]
        public TField FieldByNumber(int FieldNo) {
            int I = 0;
            int Len = (this.FList.Count - 1);
            if ((Len >= I)) {
                ++Len;
                do {
                    TField Result = this.ListGet(I);
                    if ((Result.FieldNo == FieldNo)) {
                        return Result;
                    }
                    ++I;
                }
                while ((I != Len));
            }
            return null;
        }
        
        [DebuggerNonUserCodeAttribute()]
        public TFieldsEnumerator GetEnumerator() {
            return new TFieldsEnumerator(this);
        }

        [DebuggerNonUserCodeAttribute()]
        public void GetFieldNames(TStrings List) {
            List.BeginUpdate();
            try {
                List.Clear();
                int I = 0;
                int Len = (this.FList.Count - 1);
                if ((Len >= I)) {
                    ++Len;
                    do {
                        List.Add(((TField)(this.FList[I])).FieldName);
                        ++I;
                    }
                    while ((I != Len));
                }
            }
            finally {
                List.EndUpdate();
            }
        }
        
        [DebuggerNonUserCodeAttribute()]
        public int IndexOf(TField Field) {
            return this.FList.IndexOf(Field);
        }
        
        [DebuggerNonUserCodeAttribute()]
        public void Remove(TField Field) {
            this.FList.Remove(Field);
            Field.FFields = null;
            this.Changed();
        }
        
        [BrowsableAttribute(false)]
        public int Count {
            [DebuggerNonUserCodeAttribute()]
            get {
                return this.GetCount();
            }
        }
        
        [BrowsableAttribute(false)]
        public TDataSet DataSet {
            [DebuggerNonUserCodeAttribute()]
            get {
                return this.FDataSet;
            }
        }
        
        [System.Runtime.CompilerServices.IndexerNameAttribute("Fields")]
        [BrowsableAttribute(false)]
        public TField this[int Index] {
            [DebuggerNonUserCodeAttribute()]
            get {
                return this.GetField(Index);
            }
            [DebuggerNonUserCodeAttribute()]
            set {
                this.SetField(Index, value);
            }
        }
        
        /// <summary>
        /// This helper and the ones that follow forward to TObjectHelper, giving the class the
        /// usual Delphi object methods.
        /// </summary>
        [DebuggerNonUserCodeAttribute()]
        public void Free() {
            Borland.Delphi.TObjectHelper.Free(this);
        }
        
        [return: Borland.Delphi.TAliasTypeAttribute(typeof(Borland.Delphi.ClassReference))]
        [DebuggerNonUserCodeAttribute()]
        public Borland.Delphi.ClassReference ClassType() {
            return Borland.Delphi.TObjectHelper.ClassType(this);
        }
        
        [Borland.Delphi.TMethodAttribute(4)]
        [DebuggerNonUserCodeAttribute()]
        public static string ClassName(TFields.FieldsMetaclass Self) {
            return Borland.Delphi.TObjectHelper.ClassName(Self);
        }
        
        [Borland.Delphi.TMethodAttribute(4)]
        [DebuggerNonUserCodeAttribute()]
        public static bool ClassNameIs(TFields.FieldsMetaclass Self, [System.Runtime.InteropServices.In()] string Name) {
            return Borland.Delphi.TObjectHelper.ClassNameIs(Self, Name);
        }
        
        [return: Borland.Delphi.TAliasTypeAttribute(typeof(Borland.Delphi.ClassReference))]
        [Borland.Delphi.TMethodAttribute(4)]
        [DebuggerNonUserCodeAttribute()]
        public static Borland.Delphi.ClassReference ClassParent(TFields.FieldsMetaclass Self) {
            return Borland.Delphi.TObjectHelper.ClassParent(Self);
        }
        
        [Borland.Delphi.TMethodAttribute(4)]
        [DebuggerNonUserCodeAttribute()]
        public static System.Type ClassInfo(TFields.FieldsMetaclass Self) {
            return Borland.Delphi.TObjectHelper.ClassInfo(Self);
        }
        
        [Borland.Delphi.TMethodAttribute(4)]
        [DebuggerNonUserCodeAttribute()]
        public static bool InheritsFrom(TFields.FieldsMetaclass Self, Borland.Delphi.ClassReference AClass) {
            return Borland.Delphi.TObjectHelper.InheritsFrom(Self, AClass);
        }

        [Borland.Delphi.TMethodAttribute(4)]
        [DebuggerNonUserCodeAttribute()]
        public static System.Reflection.MemberInfo MethodAddress(TFields.FieldsMetaclass Self, [System.Runtime.InteropServices.In()] string AName) {
            return Borland.Delphi.TObjectHelper.MethodAddress(Self, AName);
        }
        
        [Borland.Delphi.TMethodAttribute(4)]
        [DebuggerNonUserCodeAttribute()]
        public static string MethodName(TFields.FieldsMetaclass Self, System.Reflection.MemberInfo ACode) {
            return Borland.Delphi.TObjectHelper.MethodName(Self, ACode);
        }
        
        [DebuggerNonUserCodeAttribute()]
        public object FieldAddress([System.Runtime.InteropServices.In()] string AName) {
            return Borland.Delphi.TObjectHelper.FieldAddress(this, AName);
        }
        
        [DebuggerNonUserCodeAttribute()]
        public void Dispatch(ref object Message) {
            Borland.Delphi.TObjectHelper.Dispatch(this, ref Message);
        }
        
        [DebuggerNonUserCodeAttribute()]
        static TFields() {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
        }
        
        [ComVisibleAttribute(false)]
        [CLSCompliant(false)]
        public class FieldsMetaclass : Borland.Delphi.ClassReference {
            
            /// <summary>
            /// Shared metaclass instance, created by the static constructor below.
            /// </summary>
            public static TFields.FieldsMetaclass Prototype;
            
            [DebuggerNonUserCodeAttribute()]
            public FieldsMetaclass() {
                this.FInstanceTypeHandle = typeof(TFields).TypeHandle;
            }
            
            [DebuggerNonUserCodeAttribute()]
            static FieldsMetaclass() {
                // Creates the prototype first, then runs TFields' static constructor.
                Prototype = new TFields.FieldsMetaclass();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TFields).TypeHandle);
            }
            
            [DebuggerNonUserCodeAttribute()]
            public virtual object CreateInstance(TDataSet ADataSet) {
                return new TFields(ADataSet);
            }
        }
    }
}
