/*
 * Walks a TFields through its Count and indexer, so in sparse mode it yields the shared first
 * field once for each virtual index. MoveNext must be called before Current is read. The rest of
 * the class forwards Delphi object methods to TObjectHelper and supplies a metaclass with a shared
 * prototype.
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
    public class TFieldsEnumerator {
        
        /// <summary>
        /// Starts at -1 so that the first MoveNext lands on index 0.
        /// </summary>
        internal int FIndex;
        
        /// <summary>
        /// List being walked; it is read live, so changes made to it during the walk are seen.
        /// </summary>
        internal TFields FFields;
        
        [DebuggerNonUserCodeAttribute()]
        public TFieldsEnumerator(TFields AFields) {
            this.FIndex = -1;
            this.FFields = AFields;
        }
        
        [DebuggerNonUserCodeAttribute()]
        public TField GetCurrent() {
            return this.FFields[this.FIndex];
        }

        [DebuggerNonUserCodeAttribute()]
        public bool MoveNext() {
            bool Result = (this.FIndex < (this.FFields.Count - 1));
            if ((Result == true)) {
                ++this.FIndex;
            }
            return Result;
        }
        
        [BrowsableAttribute(false)]
        public Borland.Vcl.TField Current {
            [DebuggerNonUserCodeAttribute()]
            get {
                return this.GetCurrent();
            }
        }
        
        /// <summary>
        /// Free and ClassType forward to TObjectHelper with this instance.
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
        public static string ClassName(TFieldsEnumerator.FieldsEnumeratorMetaclass Self) {
            return Borland.Delphi.TObjectHelper.ClassName(Self);
        }
        
        [Borland.Delphi.TMethodAttribute(4)]
        [DebuggerNonUserCodeAttribute()]
        public static bool ClassNameIs(TFieldsEnumerator.FieldsEnumeratorMetaclass Self, [System.Runtime.InteropServices.In()] string Name) {
            return Borland.Delphi.TObjectHelper.ClassNameIs(Self, Name);
        }
        
        [return: Borland.Delphi.TAliasTypeAttribute(typeof(Borland.Delphi.ClassReference))]
        [Borland.Delphi.TMethodAttribute(4)]
        [DebuggerNonUserCodeAttribute()]
        public static Borland.Delphi.ClassReference ClassParent(TFieldsEnumerator.FieldsEnumeratorMetaclass Self) {
            return Borland.Delphi.TObjectHelper.ClassParent(Self);
        }
        
        [Borland.Delphi.TMethodAttribute(4)]
        [DebuggerNonUserCodeAttribute()]
        public static System.Type ClassInfo(TFieldsEnumerator.FieldsEnumeratorMetaclass Self) {
            return Borland.Delphi.TObjectHelper.ClassInfo(Self);
        }
        
        [Borland.Delphi.TMethodAttribute(4)]
        [DebuggerNonUserCodeAttribute()]
        public static bool InheritsFrom(TFieldsEnumerator.FieldsEnumeratorMetaclass Self, Borland.Delphi.ClassReference AClass) {
            return Borland.Delphi.TObjectHelper.InheritsFrom(Self, AClass);
        }
        
        [Borland.Delphi.TMethodAttribute(4)]
        [DebuggerNonUserCodeAttribute()]
        public static System.Reflection.MemberInfo MethodAddress(TFieldsEnumerator.FieldsEnumeratorMetaclass Self, [System.Runtime.InteropServices.In()] string AName) {
            return Borland.Delphi.TObjectHelper.MethodAddress(Self, AName);
        }
        
        [Borland.Delphi.TMethodAttribute(4)]
        [DebuggerNonUserCodeAttribute()]
        public static string MethodName(TFieldsEnumerator.FieldsEnumeratorMetaclass Self, System.Reflection.MemberInfo ACode) {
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
        static TFieldsEnumerator() {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
        }
        
        [ComVisibleAttribute(false)]
        [CLSCompliant(false)]
        public class FieldsEnumeratorMetaclass : Borland.Delphi.ClassReference {
            
            public static TFieldsEnumerator.FieldsEnumeratorMetaclass Prototype;
            
            [DebuggerNonUserCodeAttribute()]
            public FieldsEnumeratorMetaclass() {
                this.FInstanceTypeHandle = typeof(TFieldsEnumerator).TypeHandle;
            }
            
            [DebuggerNonUserCodeAttribute()]
            static FieldsEnumeratorMetaclass() {
                // Creates the prototype first, then runs TFieldsEnumerator's static constructor,
                // which in turn runs the Db unit's.
                Prototype = new TFieldsEnumerator.FieldsEnumeratorMetaclass();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TFieldsEnumerator).TypeHandle);
            }

            [DebuggerNonUserCodeAttribute()]
            public virtual object CreateInstance(TFields AFields) {
                return new TFieldsEnumerator(AFields);
            }
        }
    }
}
