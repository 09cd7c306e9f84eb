/*
 * Keeps dataset records as object arrays in FRecords and gives each one a random integer bookmark
 * held in FBookmark_Hash; GetFieldValue and SetFieldValue read and write fields through these
 * bookmarks. InternalUpdateBookmarkList discards every bookmark and issues fresh ones for the
 * current list, so a bookmark stays valid only until the next rebuild. CreateRecord and FreeRecord
 * add and remove arrays together with their bookmarks, and closing empties both collections. Clone
 * fills a closed dataset from another one, either by sharing its arrays or by copying them, and
 * then opens it.
 */
namespace TntLXVarArrayDataSet;

using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using TntClasses;
using TntDB;
using TntLXClasses;
using TntLXDataSet;
using VeldeTec;

#nullable disable warnings
#pragma warning disable

[Borland.Delphi.TUnitName("TntLXVarArrayDataSet")]
public class TTntVarArrayDataSet : TTntDataSet
{
    /// <summary>
    /// Maps each bookmark to its record array; keys are unique because GenerateBookmark retries on
    /// a collision.
    /// </summary>
    internal System.Collections.Hashtable FBookmark_Hash;

    /// <summary>
    /// True when records are shared with another dataset; creating or freeing a record then fails
    /// an assertion.
    /// </summary>
    internal bool FIsClone;

    internal Borland.Vcl.TNotifyEvent FOnInitFieldDefs;

    /// <summary>
    /// Record arrays in dataset order, with one slot per field.
    /// </summary>
    protected internal TVarArrayList FRecords;

    /// <summary>
    /// Draws random integers until one is unused, registers it for the array and returns it.
    /// </summary>
    internal int GenerateBookmark(
        System.Object[] ARecord
    )
    {
        int bookmark;
        do
        {
            bookmark = VeldeTec.Units.VeldeTec.RandomInteger();
        }
        while (FBookmark_Hash.ContainsKey(bookmark));
        FBookmark_Hash.Add(bookmark, ARecord);
        return bookmark;
    }

    internal System.Object[] GetVarArrayRef(
        int Bookmark
    )
    {
        // The Hashtable gives null for an unknown bookmark, which the field accessors turn into a
        // range error.
        return (System.Object[])FBookmark_Hash[Bookmark];
    }

    /// <summary>
    /// Drops the records and all bookmarks together, so no bookmark outlives its array.
    /// </summary>
    internal void DumpAllRecords()
    {
        FRecords.Clear();
        FBookmark_Hash.Clear();
    }

    /// <summary>
    /// Clears every cell and removes the array from FRecords by IndexOf. It then scans the hash for
    /// the entry holding this same array instance and removes the first such bookmark.
    /// </summary>
    protected internal void DisposeRecord(
        System.Object[] ARecord
    )
    {
        int count = (ARecord != null) ? ARecord.Length : 0;
        for (int i = 0; i < count; i++)
        {
            ARecord[i] = Borland.Vcl.Units.Variants.Unassigned();
        }
        FRecords.Delete(FRecords.IndexOf(ARecord));
        System.Object key = null;
        foreach (System.Collections.DictionaryEntry entry in FBookmark_Hash)
        {
            if (ReferenceEquals(entry.Value, ARecord))
            {
                key = entry.Key;
                break;
            }
        }
        if (key != null) FBookmark_Hash.Remove(key);
    }

    protected internal override void InternalUpdateBookmarkList(
        TTntIntegerList BookmarkList
    )
    {
        // Clearing the hash first makes every old bookmark invalid; the new list follows FRecords
        // order.
        BookmarkList.Clear();
        FBookmark_Hash.Clear();
        for (int i = 0; i <= checked(FRecords.Count - 1); i++)
        {
            BookmarkList.Add(GenerateBookmark(FRecords[i]));
        }
    }

    [return: Borland.Vcl.Variant]
    protected internal override System.Object GetFieldValue(
        int Bookmark,
        int FieldIndex
    )
    {
        System.Object[] record = GetVarArrayRef(Bookmark);
        // Calculated fields are not stored in the array and read as Unassigned.
        if (Fields[FieldIndex].FieldKind != Borland.Vcl.TFieldKind.fkCalculated)
        {
            if ((record == null) || (FieldIndex < 0) || (FieldIndex >= record.Length))
            {
                throw (System.Exception)Borland.Delphi.Units.System.CreateRangeError();
            }
            return record[FieldIndex];
        }
        else return Borland.Vcl.Units.Variants.Unassigned();
    }

    protected internal override void SetFieldValue(
        int Bookmark,
        int FieldIndex,
        [Borland.Vcl.Variant]
        System.Object Value
    )
    {
        System.Object[] record = GetVarArrayRef(Bookmark);
        if ((record == null) || (FieldIndex < 0) || (FieldIndex >= record.Length))
        {
            throw (System.Exception)Borland.Delphi.Units.System.CreateRangeError();
        }
        record[FieldIndex] = Value;
    }

    protected internal override void FreeRecord(
        int Bookmark
    )
    {
        // A sharing clone may not delete arrays that belong to its source.
        if (FIsClone) Borland.Delphi.Units.System.RaiseAssertionFailed("Assertion failure", "C:\\dev\\source\\TntMPD\\lib\\TntLX.NET\\TntLXVarArrayDataSet.pas", 195);
        DisposeRecord(GetVarArrayRef(Bookmark));
    }

    protected internal override int CreateRecord()
    {
        if (FIsClone) Borland.Delphi.Units.System.RaiseAssertionFailed("Assertion failure", "C:\\dev\\source\\TntMPD\\lib\\TntLX.NET\\TntLXVarArrayDataSet.pas", 169);
        // The new array gets one slot per field; a negative count gives an empty array.
        int fieldCount = FieldCount;
        System.Object[] record = new System.Object[(fieldCount < 0) ? 0 : fieldCount];
        FRecords.Add(record);
        return GenerateBookmark(record);
    }

    protected internal override void InternalClose()
    {
        // The base close runs before the records are discarded.
        base.InternalClose();
        DumpAllRecords();
    }

    protected internal override void InternalInitFieldDefs()
    {
        // Field definitions come entirely from the OnInitFieldDefs handler, if one is set.
        if (FOnInitFieldDefs != null) FOnInitFieldDefs(this);
    }

    /// <summary>
    /// Requires a closed dataset. With MakeCopy false the source's arrays are shared, so edits show
    /// in both datasets; with MakeCopy true each cell value is copied into a new array. The field
    /// definitions are copied and the dataset is opened.
    /// </summary>
    protected internal void Clone(
        TTntVarArrayDataSet Source,
        bool MakeCopy
    )
    {
        CheckInactive();
        FIsClone = !MakeCopy;
        System.Object[] record = null;
        for (int i = 0; i <= checked(Source.FRecords.Count - 1); i++)
        {
            System.Object[] sourceRecord = Source.FRecords[i];
            if (!MakeCopy) record = sourceRecord; else
            {
                int length = (sourceRecord != null) ? sourceRecord.Length : 0;
                record = new System.Object[length];
                for (int j = 0; j < length; j++)
                {
                    record[j] = sourceRecord[j];
                }
            }
            FRecords.Add(record);
        }
        FieldDefs.Assign(Source.FieldDefs);
        Open();
    }

    public TTntVarArrayDataSet(
        Component AOwner
    )
        : base(AOwner)
    {
        FRecords = new TVarArrayList();
        FBookmark_Hash = new System.Collections.Hashtable();
    }

    public override void Dispose()
    {
        // The Disposed_ guard makes repeat calls do nothing; the base disposal runs first, then
        // the records and bookmarks are released.
        if (!Disposed_)
        {
            base.Dispose();
            DumpAllRecords();
            {
                System.Object records = FRecords;
                Borland.Vcl.Units.SysUtils.FreeAndNil(ref records);
                FRecords = records as TVarArrayList;
            }
            Disposed_ = true;
        }
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public Borland.Vcl.TNotifyEvent get_OnInitFieldDefs()
    {
        return FOnInitFieldDefs;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnInitFieldDefs(
        Borland.Vcl.TNotifyEvent Value
    )
    {
        FOnInitFieldDefs = Value;
    }

    /// <summary>
    /// Holds a single handler: adding replaces the current one, and removing clears it only when
    /// given the same delegate.
    /// </summary>
    [Browsable(false)]
    public event Borland.Vcl.TNotifyEvent OnInitFieldDefs
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            set_OnInitFieldDefs(value);
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            if (get_OnInitFieldDefs() == value) set_OnInitFieldDefs(null);
        }
    }

    static TTntVarArrayDataSet()
    {
        // Makes sure the unit's static setup has run before this class is used.
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TntLXVarArrayDataSet.Units.TntLXVarArrayDataSet).TypeHandle);
    }

    /// <summary>
    /// Factory linked to the base dataset factory; its static constructor creates Instance, and
    /// CreateInstance builds a TTntVarArrayDataSet.
    /// </summary>
    [System.CLSCompliant(false)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class TntVarArrayDataSetFactory : TntLXDataSet.TTntDataSet.TntDataSetFactory
    {
        public static TTntVarArrayDataSet.TntVarArrayDataSetFactory Instance;

        public TntVarArrayDataSetFactory()
            : base()
        {
            FInstanceTypeHandle = typeof(TTntVarArrayDataSet).TypeHandle;
            FClassParent = TntLXDataSet.TTntDataSet.TntDataSetFactory.Instance;
        }

        static TntVarArrayDataSetFactory()
        {
            Instance = new TTntVarArrayDataSet.TntVarArrayDataSetFactory();
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TTntVarArrayDataSet).TypeHandle);
        }

        public override object CreateInstance(
            System.ComponentModel.Component AOwner
        )
        {
            return new TntLXVarArrayDataSet.TTntVarArrayDataSet(AOwner);
        }

    }

}
