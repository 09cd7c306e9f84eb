#pragma warning disable
namespace TntLXDataSet.Units
{
    using System.Runtime.InteropServices;
    using Borland.Vcl;

    public sealed class TntLXDataSet
    {
        /// <summary>
        /// Lock taken by ApplySortToBookmarkList around the whole sort, because the comparer
        /// below reads the dataset and its sort fields from the two static slots that follow.
        /// </summary>
        internal static object SortCriticalSection;
        internal static TTntDataSet SortingDataSet;
        internal static TObjectList SortingFields;

        static TntLXDataSet()
        {
            SortCriticalSection = new object();
        }

        /// <summary>
        /// True when both lists hold the same objects in the same order. LocateRecord uses it to
        /// see whether the key fields are exactly the sort fields.
        /// </summary>
        internal static bool ListEquals(TObjectList List1, TObjectList List2)
        {
            if (List1.Count != List2.Count)
                return false;
            for (int i = 0; i < List1.Count; i++)
                if (!object.ReferenceEquals(List1[i], List2[i]))
                    return false;
            return true;
        }

        /// <summary>
        /// Compares two bookmarks of SortingDataSet by the values of SortingFields, with the
        /// dataset's SortOptions (loCaseInsensitive compares text without regard to case).
        /// </summary>
        internal static int GlobalCompareBookmarks(object Item1, object Item2)
        {
            TTntDataSet DataSet = SortingDataSet;
            return global::VeldeTec.Units.VeldeTec.CompareArrayOfVariants(
                DataSet.GetValuesForRecord((int)Item1, SortingFields),
                DataSet.GetValuesForRecord((int)Item2, SortingFields),
                DataSet.SortOptions);
        }

        /// <summary>
        /// A bookmark is the 4-byte record marker that GetBookmarkData copied out of a record
        /// buffer.
        /// </summary>
        internal static int BookmarkAsInteger(System.IntPtr Bookmark)
        {
            return Marshal.ReadInt32(Bookmark);
        }
    }
}
