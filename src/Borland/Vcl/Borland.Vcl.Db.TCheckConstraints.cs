/*
 * Holds a collection of check-constraint items for an owner object and exposes them as
 * TCheckConstraint rather than the base collection's item type. The constructor gives the base
 * collection the TCheckConstraint item metaclass. Add, GetItem, SetItem and the indexer wrap the
 * base members with casts. The nested metaclass lets code holding a class reference create
 * instances.
 */
#pragma warning disable 109
namespace Borland.Vcl
{
    using Borland.Vcl.Units;
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Borland.Delphi.TUnitName("Borland.Vcl.Db")]
    public class TCheckConstraints : TCollection
    {
        [ComVisible(false), CLSCompliant(false)]
        public class TCheckConstraintsClass : TCollection.MetaTCollection
        {
            /// <summary>
            /// Shared metaclass object; its constructor records the described type and links to the
            /// parent collection metaclass so class-level queries can walk the hierarchy.
            /// </summary>
            public static TCheckConstraints.TCheckConstraintsClass Instance = new TCheckConstraints.TCheckConstraintsClass();
            public TCheckConstraintsClass()
            {
                this.FInstanceTypeHandle = typeof(TCheckConstraints).TypeHandle;
                this.FClassParent = TCollection.MetaTCollection.Instance;
            }

            public virtual object CreateInstance(System.MarshalByRefObject Owner)
            {
                return new TCheckConstraints(Owner);
            }

            static TCheckConstraintsClass()
            {
                RuntimeHelpers.RunClassConstructor(typeof(TCheckConstraints).TypeHandle);
            }
        }

        internal MarshalByRefObject FOwner;

        /// <summary>
        /// The as-cast yields null rather than an exception when the stored item is of another
        /// type.
        /// </summary>
        internal new TCheckConstraint GetItem(int Index)
        {
            return base.GetItem(Index) as TCheckConstraint;
        }

        internal new void SetItem(int Index, TCheckConstraint Value)
        {
            base.SetItem(Index, Value);
        }

        /// <summary>
        /// Returns the object passed to the constructor, which may be null.
        /// </summary>
        protected internal override MarshalByRefObject GetOwner()
        {
            return FOwner;
        }

        /// <summary>
        /// The base collection receives the TCheckConstraint item metaclass; Add and GetItem cast
        /// whatever the base returns to TCheckConstraint.
        /// </summary>
        public TCheckConstraints(MarshalByRefObject Owner) : base(TCheckConstraint.MetaTCheckConstraint.Instance)
        {
            FOwner = Owner;
        }

        public new TCheckConstraint Add()
        {
            return base.Add() as TCheckConstraint;
        }

        [IndexerName("Items"), Browsable(false)]
        public new TCheckConstraint this[int Index]
        {
            get
            {
                return GetItem(Index);
            }

            set
            {
                SetItem(Index, value);
            }

        }

        /// <summary>
        /// Forces the Db unit's static initializer to run before this class is first used.
        /// </summary>
        static TCheckConstraints()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
        }
    }
}
