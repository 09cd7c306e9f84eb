/*
 * Each test builds a TTntVarArrayDataSet through NewDataSet, which declares three fields in
 * OnInitFieldDefs before Open and then appends and posts one record per row. The tests then check
 * record order and position after insert, edit, delete, bookmarks, Locate, filtering, sorting and
 * Clone. Names walks the whole dataset to turn its current order into one comma-separated string.
 * AcceptDone and RejectB are OnFilterRecord handlers that decide, through the ref flag, which
 * records stay visible while Filtered is true.
 */
using System;
using Borland.Vcl;
using TntLXDataSet;
using TntLXVarArrayDataSet;
using Xunit;

namespace TelraDor.Tests
{
    /// <summary>
    /// The in-memory dataset (TTntVarArrayDataSet over TTntDataSet) used as its callers use it:
    /// field defs from OnInitFieldDefs, then records through the Tnt field classes.
    /// </summary>
    public class DataSetTests
    {
        private static TTntVarArrayDataSet NewDataSet(params (string Name, int Count, bool Done)[] Rows)
        {
            TTntVarArrayDataSet ds = new TTntVarArrayDataSet(null);
            // The field defs are cleared before being added because Open may call this handler
            // more than once, and adding them again would duplicate the fields.
            ds.OnInitFieldDefs += Sender =>
            {
                ds.FieldDefs.Clear();
                ds.FieldDefs.Add("Name", TFieldType.ftWideString, 40, false);
                ds.FieldDefs.Add("Count", TFieldType.ftInteger, 0, false);
                ds.FieldDefs.Add("Done", TFieldType.ftBoolean, 0, false);
            };
            ds.Open();
            foreach (var Row in Rows)
            {
                ds.Append();
                ds.FieldByName("Name").AsString = Row.Name;
                ds.FieldByName("Count").AsInteger = Row.Count;
                ds.FieldByName("Done").AsBoolean = Row.Done;
                ds.Post();
            }
            return ds;
        }

        /// <summary>
        /// This moves the cursor to First and leaves it at Eof, so a caller that reads the current
        /// record afterwards must move the cursor again, as the tests do with First or RecNo.
        /// </summary>
        private static string Names(TDataSet ds)
        {
            string Result = "";
            ds.First();
            while (!ds.Eof)
            {
                Result += (Result.Length > 0 ? "," : "") + ds.FieldByName("Name").AsString;
                ds.Next();
            }
            return Result;
        }

        /// <summary>
        /// This sets Accept for every record, both true and false, unlike RejectB, which only ever
        /// clears it.
        /// </summary>
        private static void AcceptDone(TDataSet DataSet, ref bool Accept)
        {
            Accept = DataSet.FieldByName("Done").AsBoolean;
        }

        [Fact]
        public void OnInitFieldDefsGivesTheTntLXFieldClasses()
        {
            int Calls = 0;
            TTntVarArrayDataSet ds = new TTntVarArrayDataSet(null);
            ds.OnInitFieldDefs += Sender =>
            {
                Calls++;
                ds.FieldDefs.Clear();
                ds.FieldDefs.Add("Name", TFieldType.ftWideString, 10, false);
                ds.FieldDefs.Add("Count", TFieldType.ftInteger, 0, false);
                ds.FieldDefs.Add("Done", TFieldType.ftBoolean, 0, false);
            };
            ds.Open();
            // The test asks for at least one call, not exactly one, because it does not fix how
            // often Open fires the handler.
            Assert.True(Calls >= 1);
            Assert.Equal(3, ds.FieldCount);
            Assert.IsType<TTntLXWideStringField>(ds.FieldByName("Name"));
            Assert.IsType<TTntLXIntegerField>(ds.FieldByName("Count"));
            Assert.IsType<TTntLXBooleanField>(ds.FieldByName("Done"));
            // A freshly opened dataset with no appended rows has no records and already stands at
            // Eof.
            Assert.Equal(0, ds.RecordCount);
            Assert.True(ds.Eof);
        }

        [Fact]
        public void InsertEditPostDeleteAndRecNo()
        {
            // Trace: the rows start as a,b,c. Insert on b (RecNo 2) gives a,ab,b,c with ab at
            // RecNo 2. Edit turns c into c2. Deleting a leaves ab,b,c2.
            TTntVarArrayDataSet ds = NewDataSet(("a", 1, false), ("b", 2, true), ("c", 3, false));
            Assert.Equal(3, ds.RecordCount);
            Assert.Equal("a,b,c", Names(ds));

            ds.First();
            ds.Next();
            Assert.Equal(2, ds.RecNo);
            Assert.Equal("b", ds.FieldByName("Name").AsString);
            Assert.Equal(2, ds.FieldByName("Count").AsInteger);
            Assert.True(ds.FieldByName("Done").AsBoolean);

            // Insert puts the new record before the current one and stays on it.
            ds.Insert();
            ds.FieldByName("Name").AsString = "ab";
            ds.Post();
            Assert.Equal(4, ds.RecordCount);
            Assert.Equal(2, ds.RecNo);
            Assert.Equal("ab", ds.FieldByName("Name").AsString);
            // Only Name was set on the inserted record, so Count stays null and does not become
            // zero.
            Assert.True(ds.FieldByName("Count").IsNull);

            ds.Last();
            Assert.Equal(4, ds.RecNo);
            ds.Edit();
            ds.FieldByName("Name").AsString = "c2";
            ds.FieldByName("Count").AsInteger = 30;
            ds.Post();
            Assert.Equal("c2", ds.FieldByName("Name").AsString);
            Assert.Equal(30, ds.FieldByName("Count").AsInteger);

            // Cancel drops the pending edit.
            ds.Edit();
            ds.FieldByName("Name").AsString = "dropped";
            ds.Cancel();
            Assert.Equal("c2", ds.FieldByName("Name").AsString);

            ds.First();
            // Deleting the first record moves the cursor to the record that followed it, which is
            // ab.
            ds.Delete();
            Assert.Equal(3, ds.RecordCount);
            Assert.Equal("ab", ds.FieldByName("Name").AsString);
            Assert.Equal("ab,b,c2", Names(ds));

            // RecNo counts from 1, so 3 selects the third remaining record, c2.
            ds.RecNo = 3;
            Assert.Equal("c2", ds.FieldByName("Name").AsString);
        }

        [Fact]
        public void BookmarksGoBackAndCompareByPosition()
        {
            // B is taken on b (RecNo 2) and C on c (RecNo 3), so B compares as lower because it
            // comes earlier.
            TTntVarArrayDataSet ds = NewDataSet(("a", 1, false), ("b", 2, true), ("c", 3, false));
            ds.First();
            ds.Next();
            IntPtr B = ds.GetBookmark();
            ds.Last();
            IntPtr C = ds.GetBookmark();
            Assert.True(ds.BookmarkValid(B));
            Assert.True(ds.CompareBookmarks(B, C) < 0);
            Assert.True(ds.CompareBookmarks(C, B) > 0);
            Assert.Equal(0, ds.CompareBookmarks(B, B));

            ds.GotoBookmark(B);
            Assert.Equal("b", ds.FieldByName("Name").AsString);
            Assert.Equal(2, ds.RecNo);

            // Deleting b invalidates only its own bookmark. C stays valid even though its record
            // moves from position 3 to 2, and a zero pointer is never a valid bookmark.
            ds.Delete();
            Assert.False(ds.BookmarkValid(B));
            Assert.True(ds.BookmarkValid(C));
            Assert.False(ds.BookmarkValid(IntPtr.Zero));
            ds.FreeBookmark(ref B);
            ds.FreeBookmark(ref C);
        }

        [Fact]
        public void LocateFindsKeysWithAndWithoutCase()
        {
            TTntVarArrayDataSet ds = NewDataSet(("Alpha", 1, false), ("beta", 2, true), ("Gamma", 3, false));
            Assert.True(ds.Locate("Name", "BETA", TLocateOptions.loCaseInsensitive));
            Assert.Equal("beta", ds.FieldByName("Name").AsString);
            Assert.Equal(2, ds.RecNo);

            // A failed Locate leaves the cursor where it was, so the current record is still beta.
            Assert.False(ds.Locate("Name", "GAMMA", TLocateOptions.loNone));
            Assert.Equal("beta", ds.FieldByName("Name").AsString);

            // A key list separated by ';' takes one value per field, and every field must match:
            // gamma with 3 matches, gamma with 4 does not.
            Assert.True(ds.Locate("Name;Count", new object[] { "gamma", 3 }, TLocateOptions.loCaseInsensitive));
            Assert.Equal(3, ds.RecNo);
            Assert.False(ds.Locate("Name;Count", new object[] { "gamma", 4 }, TLocateOptions.loCaseInsensitive));
        }

        [Fact]
        public void FilteredKeepsTheRecordsOnFilterRecordAccepts()
        {
            // Only a and c have Done set, and RecordCount counts just the records the filter
            // accepts.
            TTntVarArrayDataSet ds = NewDataSet(("a", 1, true), ("b", 2, false), ("c", 3, true));
            ds.OnFilterRecord += AcceptDone;
            ds.Filtered = true;
            Assert.Equal(2, ds.RecordCount);
            Assert.Equal("a,c", Names(ds));

            ds.Filtered = false;
            Assert.Equal(3, ds.RecordCount);
            Assert.Equal("a,b,c", Names(ds));

            // A handler that only rejects some records keeps the others.
            ds.OnFilterRecord -= AcceptDone;
            ds.OnFilterRecord += RejectB;
            ds.Filtered = true;
            // This passes only if Accept starts out true for each record, because RejectB never
            // sets it to true.
            Assert.Equal("a,c", Names(ds));
        }

        private static void RejectB(TDataSet DataSet, ref bool Accept)
        {
            if (DataSet.FieldByName("Name").AsString == "b")
                Accept = false;
        }

        [Fact]
        public void SortOrdersByTheSortFields()
        {
            // SortOptions starts case-insensitive, which is why C sorts after b. Sorting by Count
            // orders the records as C(1), a(2), b(3).
            TTntVarArrayDataSet ds = NewDataSet(("b", 3, false), ("C", 1, false), ("a", 2, false));
            Assert.Equal(TLocateOptions.loCaseInsensitive, ds.SortOptions);
            ds.Sort = "Name";
            Assert.Equal("a,b,C", Names(ds));

            ds.Sort = "Count";
            Assert.Equal("C,a,b", Names(ds));

            // Locate on exactly the sort fields takes the binary search.
            Assert.True(ds.Locate("Count", 3, TLocateOptions.loNone));
            Assert.Equal("b", ds.FieldByName("Name").AsString);

            // After the sort is cleared, all three records are still present.
            ds.SortOptions = TLocateOptions.loNone;
            ds.Sort = "";
            Assert.Equal(3, ds.RecordCount);
        }

        [Fact]
        public void CloneCopiesOrSharesTheRecords()
        {
            TTntVarArrayDataSet Source = NewDataSet(("a", 1, false), ("b", 2, true));

            TTntVarArrayDataSet Copy = new TTntVarArrayDataSet(null);
            // With true, Clone gives an independent copy, so renaming the copy's first record to x
            // leaves Source unchanged.
            Copy.Clone(Source, true);
            Assert.Equal(2, Copy.RecordCount);
            Assert.Equal("a,b", Names(Copy));
            Copy.First();
            Copy.Edit();
            Copy.FieldByName("Name").AsString = "x";
            Copy.Post();
            // Source is refreshed before each check so that the names are read from its records as
            // they now stand.
            Source.Refresh();
            Assert.Equal("a,b", Names(Source));

            TTntVarArrayDataSet Shared = new TTntVarArrayDataSet(null);
            // With false, the records are shared, so renaming Shared's last record to y shows up
            // in Source.
            Shared.Clone(Source, false);
            Shared.Last();
            Shared.Edit();
            Shared.FieldByName("Name").AsString = "y";
            Shared.Post();
            Source.Refresh();
            Assert.Equal("a,y", Names(Source));
        }
    }
}
