/*
 * Keeps a named collection of definition items tied to a data set and controls when changes to it
 * are reported. Item edits reach Update, which calls the single OnUpdate handler (DoUpdate by
 * default). DoUpdate clears Updated and tells the data set through DefChanged. UpdateDefs runs a
 * rebuild method inside BeginUpdate/EndUpdate while FInternalUpdateCount is raised, so
 * notifications produced by that rebuild are ignored, and it sets Updated once the rebuild
 * succeeds. Lookups by name ignore case and return the first match.
 */
namespace Borland.Vcl {
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using Borland.Delphi;
    
    
    [Borland.Delphi.TUnitName("Borland.Vcl.Db")]
    public class TDefCollection : TOwnedCollection {
        
        /// <summary>
        /// Data set the definitions describe; when it is null, name generation in SetItemName and
        /// notifications in Update are skipped.
        /// </summary>
        internal TDataSet FDataSet;
        
        /// <summary>
        /// Set by UpdateDefs after a successful rebuild; DoUpdate clears it so the next UpdateDefs
        /// call runs the rebuild again.
        /// </summary>
        internal bool FUpdated;
        
        internal TNotifyEvent FOnUpdate;
        
        /// <summary>
        /// Raised only while UpdateDefs runs its method; while it is nonzero, DoUpdate does
        /// nothing.
        /// </summary>
        internal int FInternalUpdateCount;
        
        [DebuggerNonUserCodeAttribute()]
        protected internal void DoUpdate(object Sender) {
            if ((this.FInternalUpdateCount == 0)) {
                this.Updated = false;
                this.DataSet.DefChanged(this);
            }
        }
        
        [DebuggerNonUserCodeAttribute()]
        protected internal override void SetItemName(TCollectionItem AItem) {
            TNamedItem Item = ((TNamedItem)(AItem));
            if (((Borland.Delphi.Units.System.CompareStrings(Item.Name, "") == 0) 
                        && (this.DataSet != null))) {
                string S = System.Convert.ToString((Item.ID + 1));
                Item.Name = ((TComponentHelper.get_Name(this.DataSet) 
                            + Borland.Delphi.Units.System.CopyString(TCollectionItem.ClassName(((TNamedItem.NamedItemMetaclass)(Borland.Delphi.Units.System.GetMetaClassOf(Item)))), 2, 5)) 
                            + S);
            }
        }
        
        [DebuggerNonUserCodeAttribute()]
        protected internal override void Update(TCollectionItem AItem) {
            if (((this.DataSet != null) 
                        && ((TComponentHelper.get_ComponentState(this.DataSet) & TComponentState.csLoading) 
                        == TComponentState.csNone))) {
                this.get_OnUpdate()(AItem);
            }
        }
        
        [DebuggerNonUserCodeAttribute()]
        protected internal void UpdateDefs(TDefUpdateMethod AMethod) {
            if ((this.Updated == false)) {
                this.FInternalUpdateCount++;
                try {
                    this.BeginUpdate();
                    try {
                        AMethod.Invoke();
                    }
                    finally {
                        this.EndUpdate();
                    }
                    this.Updated = true;
                }
                finally {
                    this.FInternalUpdateCount--;
                }
            }
        }
        
        [DebuggerNonUserCodeAttribute()]
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        protected internal TNotifyEvent get_OnUpdate() {
            return this.FOnUpdate;
        }
        
        [DebuggerNonUserCodeAttribute()]
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        protected internal void set_OnUpdate(TNotifyEvent Value) {
            this.FOnUpdate = Value;
        }
        
        /// <summary>
        ///Wrapper for the OnUpdate event.
        ///</summary>
        [BrowsableAttribute(false)]
        protected internal event TNotifyEvent OnUpdate {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add {
                this.set_OnUpdate(value);
            }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove {
                if ((this.get_OnUpdate() == value)) {
                    this.set_OnUpdate(null);
                }
            }
        }
        
        [DebuggerNonUserCodeAttribute()]
        public TDefCollection(TDataSet ADataSet, MarshalByRefObject AOwner, [Borland.Delphi.TAliasTypeAttribute(typeof(TCollectionItem.ItemFactory))] TCollectionItem.ItemFactory AClass) : 
                base(AOwner, AClass) {
            this.FDataSet = ADataSet;
            // Installs DoUpdate as the handler; subclasses can replace it after this constructor
            // has run.
            this.FOnUpdate = new TNotifyEvent(this.DoUpdate);
        }
        
        [DebuggerNonUserCodeAttribute()]
        public TNamedItem Find([System.Runtime.InteropServices.In()] string AName) {
            // Returns null rather than failing when no item has the name.
            int Index = this.IndexOf(AName);
            if ((Index < 0)) {
                return null;
            }
            else {
                return ((TNamedItem)(this[Index]));
            }
        }
        
        [DebuggerNonUserCodeAttribute()]
        public void GetItemNames(TStrings List) {
            List.BeginUpdate();
            try {
                List.Clear();
                TNamedItem Member;
                int I = 0;
                // Len becomes Count after the check, so an empty collection skips the loop and a
                // collection of three visits indexes 0, 1 and 2.
                int Len = (this.Count - 1);
                if ((Len >= I)) {
                    ++Len;
                    do {
                        Member = ((TNamedItem)(this[I]));
                        if ((Borland.Delphi.Units.System.CompareStrings(Member.Name, "") != 0)) {
                            List.Add(Member.Name);
                        }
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
        public int IndexOf([System.Runtime.InteropServices.In()] string AName) {
            int I = 0;
            int Len = (this.Count - 1);
            if ((Len >= I)) {
                ++Len;
                do {
                    string test = ((TNamedItem)(this[I])).Name;
                    if ((Borland.Vcl.Units.SysUtils.CompareText(test, AName) 
                                == 0)) {
                        return I;
                    }
                    ++I;
                }
                while ((I != Len));
            }
            return -1;
        }
        
        [BrowsableAttribute(false)]
        public TDataSet DataSet {
            [DebuggerNonUserCodeAttribute()]
            get {
                return this.FDataSet;
            }
        }
        
        [BrowsableAttribute(false)]
        public bool Updated {
            [DebuggerNonUserCodeAttribute()]
            get {
                return this.FUpdated;
            }
            [DebuggerNonUserCodeAttribute()]
            set {
                this.FUpdated = value;
            }
        }
        
        [DebuggerNonUserCodeAttribute()]
        static TDefCollection() {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
        }
        
        [ComVisibleAttribute(false)]
        [CLSCompliant(false)]
        public class DefCollectionMetaclass : TOwnedCollection.OwnedCollectionMetaclass {
            
            /// <summary>
            /// Shared metaclass instance, created by the static constructor below.
            /// </summary>
            public static TDefCollection.DefCollectionMetaclass Prototype2;
            
            [DebuggerNonUserCodeAttribute()]
            public DefCollectionMetaclass() {
                this.FInstanceTypeHandle = typeof(TDefCollection).TypeHandle;
                this.FClassParent = TOwnedCollection.OwnedCollectionMetaclass.Prototype;
            }
            
            [DebuggerNonUserCodeAttribute()]
            static DefCollectionMetaclass() {
                // Creates the prototype, then makes sure TDefCollection's own static constructor
                // has run.
                Prototype2 = new TDefCollection.DefCollectionMetaclass();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TDefCollection).TypeHandle);
            }
            
            [DebuggerNonUserCodeAttribute()]
            public virtual object CreateInstance(TDataSet ADataSet, MarshalByRefObject AOwner, [Borland.Delphi.TAliasTypeAttribute(typeof(TCollectionItem.ItemFactory))] TCollectionItem.ItemFactory AClass) {
                return new TDefCollection(ADataSet, AOwner, AClass);
            }
        }
    }
}
