/*
 * Declares a holder class whose static constructor calls an empty Initialize. It also declares a
 * nested private class of static fields typed with generic collections, delegates, arrays, and the
 * TList, TTntList and TTntIntegerList types.
 */
#pragma warning disable
namespace TntLXClasses.Units
{
    using Borland.Vcl.Units;
    using TntSysUtils.Units;

    public sealed class TntLXClasses
    {
        static TntLXClasses()
        {
            Initialize();
        }

        public static void Initialize()
        {
        }

        /// <summary>
        /// None of these fields is assigned in this class; each one only declares a variable of one
        /// type, such as TList&lt;int&gt; or TTntList&lt;int&gt;.
        /// </summary>
        private static class TypeReferences
        {
            private static object TListObject;
            private static System.Collections.Generic.IComparer<int> comparer;
            private static System.Collections.Generic.IEnumerator<int> enumerator;
            private static System.Collections.Generic.IEnumerable<int> enumerable;
            private static System.Collections.Generic.ICollection<int> collection;
            private static System.Collections.Generic.IList<int> list;
            private static System.Collections.ObjectModel.ReadOnlyCollection<int> readOnlyCollection;
            private static System.Predicate<int> predicate;
            private static System.Action<int> action;
            private static System.Comparison<int> comparison;
            private static System.Collections.Generic.List<int> genericList;
            private static TList<int> vclList;
            private static int[] intArray;
            private static TTntList<int> tntList;
            private static TTntIntegerList TTntIntegerList;
        }
    }
}
