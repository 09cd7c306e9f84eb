/*
 * Collection item with a name that stays unique, ignoring case, within a TDefCollection. Setting
 * Name goes through SetDisplayName, which reports a name another item already uses and then stores
 * the name both here and in the base item.
 */
namespace Borland.Vcl {
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using Borland.Delphi;
    
    
    [Borland.Delphi.TUnitName("Borland.Vcl.Db")]
    public class TNamedItem : TCollectionItem {
        
        /// <summary>
        /// Item name; GetDisplayName and Name both return it directly.
        /// </summary>
        internal string FName;
        
        [DebuggerNonUserCodeAttribute()]
        protected internal override string GetDisplayName() {
            return this.FName;
        }
        
        [DebuggerNonUserCodeAttribute()]
        protected internal override void SetDisplayName([System.Runtime.InteropServices.In()] string Value) {
            if ((((Borland.Delphi.Units.System.CompareStrings(Value, "") != 0) 
                        && (Borland.Vcl.Units.SysUtils.CompareText(Value, this.FName) 
                        != 0)) 
                        && ((this.Collection is TDefCollection) 
                        && (((TDefCollection)(this.Collection)).IndexOf(Value) >= 0)))) {
                string message = Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SDuplicateName");
                object[] args = new object[2];
                args[0] = Value;
                args[1] = TCollection.ClassName(((TCollection.MetaTCollection)(Borland.Delphi.Units.System.GetMetaClassOf(this.Collection))));
                Borland.Vcl.Units.Db.DatabaseErrorFmt(message, args, null);
            }
            this.FName = Value;
            base.SetDisplayName(Value);
        }
        
        [BrowsableAttribute(true)]
        public string Name {
            [DebuggerNonUserCodeAttribute()]
            get {
                return this.FName;
            }
            [DebuggerNonUserCodeAttribute()]
            set {
                // Routed through SetDisplayName, so the duplicate check also applies to direct
                // assignments.
                this.SetDisplayName(value);
            }
        }
        
        [DebuggerNonUserCodeAttribute()]
        static TNamedItem() {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
        }
        
        [DebuggerNonUserCodeAttribute()]
        public TNamedItem(TCollection Collection) : 
                base(Collection) {
        }
        
        [ComVisibleAttribute(false)]
        [CLSCompliant(false)]
        public class NamedItemMetaclass : TCollectionItem.ItemFactory {
            
            public static TNamedItem.NamedItemMetaclass Prototype;
            
            [DebuggerNonUserCodeAttribute()]
            public NamedItemMetaclass() {
                this.FInstanceTypeHandle = typeof(TNamedItem).TypeHandle;
                this.FClassParent = TCollectionItem.ItemFactory.Instance;
            }
            
            [DebuggerNonUserCodeAttribute()]
            static NamedItemMetaclass() {
                // Creates the shared prototype, then runs TNamedItem's static constructor.
                Prototype = new TNamedItem.NamedItemMetaclass();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TNamedItem).TypeHandle);
            }
            
            [DebuggerNonUserCodeAttribute()]
            public override object Create(TCollection Collection) {
                return new TNamedItem(Collection);
            }
        }
    }
}
