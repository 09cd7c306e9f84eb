/*
 * Enumerates a TCollection: MoveNext advances the index held in FIndex, and Current returns the
 * collection item at that index, so MoveNext must have returned true before Current is read. The
 * nested factory is a class reference whose Create builds an enumerator for a given collection.
 * Its static constructor fills Instance and then runs the enumerator's class constructor, which in
 * turn runs the Classes unit's.
 */
namespace Borland.Vcl
{
    using Borland.Delphi;
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Walks the items of one collection by index.
    /// </summary>
    [TUnitName("Borland.Vcl.Classes")]
    public class TCollectionEnumerator
    {
        internal int FIndex;

        internal TCollection FCollection;

        public TCollectionEnumerator(TCollection ACollection)
        {
            // Starting at -1 makes the first MoveNext land on index 0.
            FIndex = -1;
            FCollection = ACollection;
        }

        public TCollectionItem GetCurrent()
        {
            // Read before the first successful MoveNext, this passes index -1 to the collection's
            // indexer.
            return FCollection[FIndex];
        }

        public bool MoveNext()
        {
            bool ok;
            // The count is reread on every call, and the index stays on the last item once the
            // end is reached.
            ok = FIndex < (FCollection.Count - 1);
            // Worked example: for an empty collection Count - 1 is -1, so the first call returns
            // false and the index stays at -1. With two items, the calls return true, true, then
            // false, leaving the index on 1.
            if (ok)
            {
                FIndex++;
            }
            return ok;
        }

        [Browsable(false)]
        public TCollectionItem Current
        {
            get { return GetCurrent(); }
        }

        public void Free()
        {
            TObjectHelper.Free(this);
        }

        static TCollectionEnumerator()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
        }

        [ComVisible(false), CLSCompliant(false)]
        public class CollectionEnumeratorFactory : ClassReference
        {
            public static CollectionEnumeratorFactory Instance;

            public CollectionEnumeratorFactory()
            {
                FInstanceTypeHandle = typeof(TCollectionEnumerator).TypeHandle;
            }

            public virtual object Create(TCollection ACollection)
            {
                return new TCollectionEnumerator(ACollection);
            }

            static CollectionEnumeratorFactory()
            {
                Instance = new TCollectionEnumerator.CollectionEnumeratorFactory();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TCollectionEnumerator).TypeHandle);
            }
        }
    }
}
