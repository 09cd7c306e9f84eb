/*
 * Holds one check constraint of a collection: an imported constraint expression, a custom one, an
 * error message and a FromDictionary flag. The three string properties route through setters that
 * store a new value and call Changed(true) only when it differs, while FromDictionary is a plain
 * field write. GetDisplayName picks the first non-empty constraint text, and Assign copies the
 * strings from another item through those setters. The nested factory builds items for a given
 * collection, and the class constructors make the Db unit's class constructor run first.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl.Units;

namespace Borland.Vcl
{
    [TUnitName("Borland.Vcl.Db")]
    public class TCheckConstraint : TCollectionItem
    {
        internal string FImportedConstraint;
        internal string FCustomConstraint;
        internal string FErrorMessage;
        /// <summary>
        /// Written only through FromDictionary, whose setter skips the change check and the
        /// Changed(true) call that the three string properties use.
        /// </summary>
        internal bool FFromDictionary;

        internal void SetImportedConstraint([In] string Value)
        {
            // Null and empty compare equal here, so replacing "" with null (or the reverse) stores
            // nothing and raises no Changed. Any real difference stores Value as given, null
            // included.
            if (!String.Equals(ImportedConstraint ?? "", Value ?? ""))
            {
                FImportedConstraint = Value;
                Changed(true);
            };
        }

        internal void SetCustomConstraint([In] string Value)
        {
            if (!String.Equals(CustomConstraint ?? "", Value ?? ""))
            {
                FCustomConstraint = Value;
                Changed(true);
            };
        }

        internal void SetErrorMessage([In] string Value)
        {
            if (!String.Equals(ErrorMessage ?? "", Value ?? ""))
            {
                FErrorMessage = Value;
                Changed(true);
            };
        }

        protected internal override string GetDisplayName()
        {
            string result;
            // Falls back in order: the imported constraint, then the custom constraint, then the
            // base name. For example, an imported null with a custom "Qty > 0" gives "Qty > 0".
            result = ImportedConstraint;
            if (String.IsNullOrEmpty(result))
                result = CustomConstraint;
            if (String.IsNullOrEmpty(result))
                result = base.GetDisplayName();
            return result;
        }

        public override void Assign(MarshalByRefObject Source)
        {
            if (Source is TCheckConstraint)
            {
                // Copies through the property setters, so each differing string triggers its own
                // Changed(true). FromDictionary is not copied, and any other kind of source goes
                // to the base Assign.
                ImportedConstraint = (Source as TCheckConstraint).ImportedConstraint;
                CustomConstraint = (Source as TCheckConstraint).CustomConstraint;
                ErrorMessage = (Source as TCheckConstraint).ErrorMessage;
            }
            else
                base.Assign(Source);
        }
        
        [Browsable(true)]
        public string CustomConstraint
        {
            get
            {
                return FCustomConstraint;
            }
            [param: In] set
            {
                SetCustomConstraint(value);
            }
        }
        
        [Browsable(true)]
        public string ErrorMessage
        {
            get
            {
                return FErrorMessage;
            }
            [param: In] set
            {
                SetErrorMessage(value);
            }
        }
        
        
        [Browsable(true)]
        public bool FromDictionary
        {
            get
            {
                return FFromDictionary;
            }
            set
            {
                FFromDictionary = value;
            }
        }
        
        [Browsable(true)]
        public string ImportedConstraint
        {
            get
            {
                return FImportedConstraint;
            }
            [param: In] set
            {
                SetImportedConstraint(value);
            }
        }
        
        // Constructors, destructors, operators 
        static TCheckConstraint()
        {
            // Makes the Db unit's class constructor run before this type is first used.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
        }
        public TCheckConstraint(TCollection Collection) : base(Collection)
        {
        }
        
        [ComVisible(false)]
        [CLSCompliant(false)]
        public class MetaTCheckConstraint : TCollectionItem.ItemFactory
        {
            /// <summary>
            /// Factory that builds TCheckConstraint items for a collection; FClassParent chains it
            /// to the base item factory, and its static constructor runs this class's constructor
            /// first.
            /// </summary>
            public static MetaTCheckConstraint Instance = new MetaTCheckConstraint();
            public MetaTCheckConstraint()
            {
                FInstanceTypeHandle = typeof(TCheckConstraint).TypeHandle;
                FClassParent = TCollectionItem.ItemFactory.Instance;
            }
            static MetaTCheckConstraint()
            {
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TCheckConstraint).TypeHandle);
            }
            public override object Create(TCollection Collection)
            {
                return new TCheckConstraint(Collection);
            }
        }
    }
}
