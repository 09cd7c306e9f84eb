/*
 * Collection that remembers the object owning it and returns that object from GetOwner.
 * TDefCollection and TFieldDefs build on it, and TFieldDefs uses the owner to tell a data set
 * apart from a parent definition.
 */
namespace Borland.Vcl {
    using System;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using Borland.Delphi;
    
    
    [Borland.Delphi.TUnitName("Borland.Vcl.Classes")]
    public class TOwnedCollection : TCollection {
        
        /// <summary>
        /// Owner passed to the constructor; nothing in this class changes it afterwards.
        /// </summary>
        internal MarshalByRefObject FOwner;
        
        [DebuggerNonUserCodeAttribute()]
        protected internal override MarshalByRefObject GetOwner() {
            return this.FOwner;
        }
        
        [DebuggerNonUserCodeAttribute()]
        public TOwnedCollection(MarshalByRefObject AOwner, [Borland.Delphi.TAliasTypeAttribute(typeof(TCollectionItem.ItemFactory))] TCollectionItem.ItemFactory ItemClass) : 
                base(ItemClass) {
            this.FOwner = AOwner;
        }
        
        [DebuggerNonUserCodeAttribute()]
        static TOwnedCollection() {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
        }
        
        [CLSCompliant(false)]
        [ComVisibleAttribute(false)]
        public class OwnedCollectionMetaclass : TCollection.MetaTCollection {
            
            /// <summary>
            /// Shared metaclass for the type, with TCollection's metaclass as its parent.
            /// </summary>
            public static TOwnedCollection.OwnedCollectionMetaclass Prototype;
            
            [DebuggerNonUserCodeAttribute()]
            public OwnedCollectionMetaclass() {
                this.FInstanceTypeHandle = typeof(TOwnedCollection).TypeHandle;
                this.FClassParent = TCollection.MetaTCollection.Instance;
            }
            
            [DebuggerNonUserCodeAttribute()]
            static OwnedCollectionMetaclass() {
                Prototype = new TOwnedCollection.OwnedCollectionMetaclass();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TOwnedCollection).TypeHandle);
            }
            
            [DebuggerNonUserCodeAttribute()]
            public virtual object CreateInstance(MarshalByRefObject AOwner, [Borland.Delphi.TAliasTypeAttribute(typeof(TCollectionItem.ItemFactory))] TCollectionItem.ItemFactory ItemClass) {
                return new TOwnedCollection(AOwner, ItemClass);
            }
        }
    }
}
