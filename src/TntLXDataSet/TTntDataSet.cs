/*
 * An abstract in-memory dataset built on the VCL TDataSet, in which every record is named by an
 * integer bookmark and FBookmarkList holds the visible bookmarks in navigation order. Subclasses
 * store the values through CreateRecord, FreeRecord, GetFieldValue and SetFieldValue, and they
 * supply the raw bookmark list. UpdateBookmarkList runs that list through filtering and sorting
 * and tries to keep the cursor on the same record. FRecordPos is the cursor's index into the list,
 * and navigation, delete, RecNo and Locate all move it. Record buffers carry only an ID that
 * FRecBuff_Hash maps to an array of values. Changes to Sort, SortOptions and the filter settings
 * call Refresh, which rebuilds the list.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Vcl;
using Borland.Delphi;
using TntDB;
using TntLXClasses;
using VeldeTec;
using TntSysUtils;

namespace TntLXDataSet
{
  public abstract partial class TTntDataSet: TDataSet
  {
    /// <summary>
    /// Maps each record-buffer ID made by GenerateNewRecBuffID to the object array that holds that
    /// buffer's field values. The buffer itself stores only the ID.
    /// </summary>
    internal Hashtable FRecBuff_Hash;
    /// <summary>
    /// Holds the bookmarks of the visible records in display order. RecordCount is its Count, and a
    /// record's RecNo is its index plus one.
    /// </summary>
    internal TTntIntegerList FBookmarkList;
    /// <summary>
    /// The cursor as an index into FBookmarkList. -1 means before the first record, as set by open,
    /// close and InternalFirst, and RecordCount means past the last record, as set by InternalLast.
    /// </summary>
    internal int FRecordPos;
    /// <summary>
    /// Sort fields as text in GetFieldList syntax. When it is null or empty, the list keeps the
    /// order that InternalUpdateBookmarkList produced and QuickFind is unusable.
    /// </summary>
    internal string FSort;
    /// <summary>
    /// The constructor sets this to loCaseInsensitive. Changing it while active calls Refresh.
    /// </summary>
    internal TLocateOptions FSortOptions;
    /// <summary>
    /// The subclass fills the list with the bookmark of every record it holds. Filtering and
    /// sorting are applied to the list afterwards by UpdateBookmarkList.
    /// </summary>
    protected internal abstract void InternalUpdateBookmarkList(TTntIntegerList BookmarkList);
    [return: Variant]
    protected internal abstract object GetFieldValue(int Bookmark, int FieldIndex);
    protected internal abstract void SetFieldValue(int Bookmark, int FieldIndex, [In, Variant] object Value);
    protected internal abstract void FreeRecord(int Bookmark);
    protected internal abstract int CreateRecord();

    /// <summary>
    /// Raises EAssertionFailed with the text "Message (FileName, line N)". It is used for internal
    /// precondition checks that should stop the operation.
    /// </summary>
    internal static void AssertionFailed(string Message, string FileName, int LineNumber)
    {
      throw new EAssertionFailed(string.Format("{0} ({1}, line {2})", Message, FileName, LineNumber));
    }

    /// <summary>
    /// Draws random integers until one is not already a key, then registers BuffValues under it, so
    /// each live buffer has its own ID. The loop repeats for as long as the draws collide.
    /// </summary>
    internal int GenerateNewRecBuffID(object[] BuffValues)
    {
      int Result = 0;
      do
      {
        Result = VeldeTec.Units.VeldeTec.RandomInteger();
      }
      while (FRecBuff_Hash.ContainsKey(Result));
      FRecBuff_Hash.Add(Result, BuffValues);
      return Result;
    }

    /// <summary>
    /// Reads the ID out of the buffer and returns the array stored for it. The returned array is
    /// the stored reference, so writes through it change the buffer's values. An ID that is not a
    /// key gives null, as the Hashtable indexer does.
    /// </summary>
    internal unsafe object[] GetRecBuffValuesRef(TRecBuff* RecBuff)
    {
      return ((object[])(FRecBuff_Hash[(*RecBuff).RecBuffID]));
    }

    /// <summary>
    /// Clamps FRecordPos into 0..RecordCount-1. With 3 records, 5 becomes 2 and -1 becomes 0. With
    /// 0 records the first test sets -1 and the second then sets 0, so the position names no real
    /// record; VerifyActual turns that case into a DatabaseError.
    /// </summary>
    internal void SnapRecordPosition(bool VerifyActual)
    {
      if (FRecordPos > (RecordCount -1))
        FRecordPos = RecordCount - 1;
      if (FRecordPos < 0)
        FRecordPos = 0;
      if (VerifyActual && RecordCount == 0)
        Borland.Vcl.Units.Db.DatabaseError("Internal Error: SnapRecordPosition() required a record count.", null);
    }

    /// <summary>
    /// Returns one value per field in GetFields, in list order, taken from the given record. An
    /// empty field list gives an empty array.
    /// </summary>
    internal object[] GetValuesForRecord(int Bookmark, TObjectList GetFields)
    {
      object[] Result = new object[GetFields.Count];
      {
        int LastIndex = default(int);
        LastIndex = ((GetFields.Count - 1));
        for (int I = 0; I <= LastIndex; I ++)
        {
          Result[I] = GetFieldValue(Bookmark, ((((GetFields[I])) as TField)).get_Index());
        }
      }
      return Result;
    }

    /// <summary>
    /// Rebuilds the visible list and keeps the cursor on the same record where it can. For example,
    /// if the cursor was on bookmark 42 at index 3 and 42 now sits at index 7, FRecordPos becomes
    /// 7. If 42 was filtered out or removed, the index stays 3 while the list still has more than 3
    /// entries; otherwise the cursor goes to -1 and the buffers are resynced.
    /// </summary>
    internal void UpdateBookmarkList()
    {
      bool HaveCurRecordPos = false;
      int CurRecordPos = 0;
      int OrigRecordPos = FRecordPos;
      CurRecordPos = 0;
      HaveCurRecordPos = false;
      // The bookmark is captured before the rebuild, because the old index means nothing
      // afterwards. A cursor at -1 or at RecordCount skips all restoring.
      if (FRecordPos > -1 && FRecordPos < RecordCount)
      {
        CurRecordPos = FBookmarkList[FRecordPos];
        HaveCurRecordPos = true;
      }
      InternalUpdateBookmarkList(FBookmarkList);
      // Filtering runs before sorting, so only the surviving bookmarks are compared.
      ApplyFilterToBookmarkList(FBookmarkList);
      ApplySortToBookmarkList(FBookmarkList);
      if (HaveCurRecordPos)
      {
        int Result = FBookmarkList.IndexOf(CurRecordPos);
        if (Result != -1)
          FRecordPos = Result;
        else
        {
          // When the old index is still inside the new list, the cursor stays at that position,
          // which now shows whatever record moved into it.
          if (OrigRecordPos < FBookmarkList.Count)
            FRecordPos = OrigRecordPos;
          else
          {
            FRecordPos = -1;
            Resync(default(TResyncMode));
          }
        }
      }
    }

    /// <summary>
    /// True only when Filtered is set and there is either an OnFilterRecord handler or non-empty
    /// filter text. The filter setters compare this value before and after a change to decide
    /// whether to refresh.
    /// </summary>
    internal bool FilteredIsPossible()
    {
      return Filtered && (get_OnFilterRecord() != null || !string.IsNullOrEmpty(Filter));
    }

    /// <summary>
    /// Accept starts true, so a handler that leaves it unchanged keeps the record. A text filter
    /// with no handler is not evaluated and raises instead.
    /// </summary>
    internal bool RecordPassesFilter()
    {
      bool Accept = true;
      if (get_OnFilterRecord() != null)
        get_OnFilterRecord()(this, ref Accept);
      else if (!string.IsNullOrEmpty(Filter))
        throw new ETntGeneralError("TTntDataSet.Filter property is not supported yet.");
      return Accept;
    }

    /// <summary>
    /// Null and empty are treated as equal, so switching between them does not refresh. The value
    /// is stored even while inactive; InternalOpen runs UpdateBookmarkList, which applies it on
    /// open.
    /// </summary>
    internal void SetSort([In] string Value)
    {
      if (!string.Equals(FSort ?? "", Value ?? ""))
      {
        FSort = Value;
        if (Active)
          this.Refresh();
      }
    }

    /// <summary>
    /// Binary search over FBookmarkList, which must already be ordered by the Sort fields. Index
    /// receives the first position whose key is not below Value, and the result tells whether any
    /// match was seen. With keys [1,3,3,5] and Value 3 under dupAccept, the search probes I=1
    /// (match, H=0) and then I=0 (below, L=1), which gives Index 1 and true. With keys [1,3,5] and
    /// Value 4, it gives Index 2 and false. Any other Duplicates value stops at the first match
    /// probed, which need not be the earliest equal key.
    /// </summary>
    internal bool QuickFind([In] object[] Value, ref int Index, TLocateOptions Options, TDuplicates Duplicates)
    {
      if (string.IsNullOrEmpty(Sort))
        AssertionFailed("QuickFind requires Sort fields.", "C:\\dev\\source\\TntMPD\\lib\\TntLX.NET\\TntLXDataSet.pas", 976);
      object[] CurValue = null;
      bool Result = false;
      // The list is built with OwnsObjects false, so it only references the dataset's fields and
      // freeing it leaves them alive.
      TObjectList SortFields = new TObjectList(false);
      try
      {
        GetFieldList(SortFields, Sort);
        int L = 0;
        int H = FBookmarkList.Count - 1;
        while (L <= H)
        {
          // Midpoint of L and H, found by shifting right by one.
          int I = (L + H) >> 1;
          CurValue = GetValuesForRecord(FBookmarkList[I], SortFields);
          int C = VeldeTec.Units.VeldeTec.CompareArrayOfVariants(CurValue, Value, Options);
          if (C < 0)
            L = I + 1;
          else
          {
            // On a match H still moves left, so a dupAccept search keeps looking for an earlier
            // equal key.
            H = I - 1;
            if (C == 0)
            {
              Result = true;
              if (Duplicates != TDuplicates.dupAccept)
                L = I;
            }
          }
        }
        Index = L;
      }
      finally
      {
        SortFields.Free();
      }
      return Result;
    }

    internal void SetSortOptions([In] TLocateOptions Value)
    {
      if (FSortOptions != Value)
      {
        FSortOptions = Value;
        if (Active)
          this.Refresh();
      }
    }

    /// <summary>
    /// Returns the matching index in FBookmarkList, or -1. CheckBrowseMode sits outside the try, so
    /// its errors still propagate. Any later exception, such as an unknown field name, yields -1.
    /// </summary>
    protected internal virtual int LocateRecord([In] string KeyFields, [In, Variant] object KeyValues, TLocateOptions Options)
    {
      int Result = 0;
      CheckBrowseMode();
      try
      {
        TObjectList TestFields = new TObjectList(false);
        try
        {
          GetFieldList(TestFields, KeyFields);
          TObjectList SortFields = null;
          try
          {
            if (!string.IsNullOrEmpty(Sort))
            {
              SortFields = new TObjectList(false);
              GetFieldList(SortFields, Sort);
            }
            // The binary search is used only when the key fields are the same list as the sort
            // fields. Otherwise a linear scan runs.
            if (SortFields != null && Units.TntLXDataSet.ListEquals(SortFields, TestFields))
            {
              // Under dupAccept the position found is the earliest record with an equal key.
              if (!QuickFind(VeldeTec.Units.VeldeTec.VariantToArrayOfVariant(KeyValues), ref Result, Options, TDuplicates.dupAccept))
                Result = -1;
            }
            else
            {
              // The linear scan returns the first match in the current display order, or -1 when
              // none matches, including on an empty dataset.
              Result = -1;
              int LastIndex = RecordCount - 1;
              for (int I = 0; I <= LastIndex; I ++)
              {
                if (VeldeTec.Units.VeldeTec.ArrayOfVariantsEqual(GetValuesForRecord(FBookmarkList[I], TestFields), VeldeTec.Units.VeldeTec.VariantToArrayOfVariant(KeyValues), Options))
                {
                  Result = I;
                  break;
                }
              }
            }
          }
          finally
          {
            SortFields?.Free();
          }
        }
        finally
        {
          TestFields.Free();
        }
      }
      catch (System.Exception)
      {
        Result = -1;
      }
      return Result;
    }

    /// <summary>
    /// The comparer GlobalCompareBookmarks takes no dataset argument, so this dataset and its
    /// parsed sort fields are published in the static SortingDataSet and SortingFields for the
    /// length of the sort. The monitor on SortCriticalSection keeps a sort on another thread from
    /// overwriting them. Each static is reset in a finally block, even when parsing or sorting
    /// fails.
    /// </summary>
    protected internal virtual void ApplySortToBookmarkList(TTntIntegerList BookmarkList)
    {
      if (!string.IsNullOrEmpty(Sort))
      {
        System.Threading.Monitor.Enter(Units.TntLXDataSet.SortCriticalSection);
        try
        {
          Units.TntLXDataSet.SortingDataSet = this;
          try
          {
            Units.TntLXDataSet.SortingFields = new TObjectList(false);
            try
            {
              try
              {
                GetFieldList(Units.TntLXDataSet.SortingFields, Sort);
              }
              catch (System.Exception)
              {
                // When Sort names fields that cannot be resolved, Sort is cleared before
                // rethrowing. Later refreshes then skip sorting instead of failing the same way.
                FSort = "";
                throw;
              }
              BookmarkList.CustomSort(Units.TntLXDataSet.GlobalCompareBookmarks);
            }
            finally
            {
              // FreeAndNil needs a ref variable of type object. The static is copied out, freed
              // and nulled there, and the null is written back.
              object SortingFieldsRef = Units.TntLXDataSet.SortingFields;
              Borland.Vcl.Units.SysUtils.FreeAndNil(ref SortingFieldsRef);
              Units.TntLXDataSet.SortingFields = SortingFieldsRef as TObjectList;
            }
          }
          finally
          {
            Units.TntLXDataSet.SortingDataSet = null;
          }
        }
        finally
        {
          System.Threading.Monitor.Exit(Units.TntLXDataSet.SortCriticalSection);
        }
      }
    }

    /// <summary>
    /// An empty hook that InternalOpen calls after the fields are created and before BindFields.
    /// </summary>
    protected internal virtual void BindQuickFields()
    {
    }

    /// <summary>
    /// A record buffer holds only a TRecBuff. The size must fit the ushort return type, so anything
    /// above 65535 raises ERangeError.
    /// </summary>
    protected internal override unsafe ushort GetRecordSize()
    {
      uint Result = (uint) sizeof(TRecBuff);
      if (Result > 65535)
        throw new ERangeError();
      return (ushort) Result;
    }

    /// <summary>
    /// Starts from the Tnt class for the base field class. It then swaps in the LX variant for wide
    /// string, boolean, integer, date-time, date and time fields, and returns any other class
    /// unchanged.
    /// </summary>
    [return: TAliasType(typeof (TField.TFieldClass))]
    protected internal override TField.TFieldClass GetFieldClass(TFieldType FieldType)
    {
      TField.TFieldClass Result = TntDB.Units.TntDB.GetTntFieldClass(base.GetFieldClass(FieldType));
      if (object.Equals(Result, TTntWideStringField.WideStringFieldClassRef.Instance))
        Result = TTntLXWideStringField.LXWideStringFieldClassRef.Instance4;
      else if (object.Equals(Result, TBooleanField.BooleanFieldClass.BooleanFieldClassInstance))
        Result = TTntLXBooleanField.LXBooleanFieldClassRef.Instance;
      else if (object.Equals(Result, TIntegerField.IntegerFieldClass.IntegerFieldClassInstance))
        Result = TTntLXIntegerField.LXIntegerFieldClassRef.Instance;
      else if (object.Equals(Result, TTntDateTimeField.DateTimeFieldClassRef.Instance))
        Result = TTntLXDateTimeField.LXDateTimeFieldClassRef.Instance;
      else if (object.Equals(Result, TTntDateField.DateFieldClassRef.Instance))
        Result = TTntLXDateField.LXDateFieldClassRef.Instance;
      else if (object.Equals(Result, TTntTimeField.TimeFieldClassRef.Instance))
        Result = TTntLXTimeField.LXTimeFieldClassRef.Instance;
      return Result;
    }

    /// <summary>
    /// Only a zero Buffer is accepted. The field is then written through the variant overload with
    /// a Null value.
    /// </summary>
    protected internal override void SetFieldData(TField Field, System.IntPtr Buffer)
    {
      if (!(Buffer == System.IntPtr.Zero))
        AssertionFailed("Internal Error: Expected Buffer to not be assigned.", "C:\\dev\\source\\TntMPD\\lib\\TntLX.NET\\TntLXDataSet.pas", 562);
      SetFieldData(Field, Borland.Vcl.Units.Variants.Null());
    }

    /// <summary>
    /// Bookmarks are 4 bytes, matching BookmarkSize in InternalOpen, and are copied from the record
    /// buffer into the bookmark. SetBookmarkData copies the same 4 bytes the other way.
    /// </summary>
    protected internal override void GetBookmarkData(System.IntPtr Buffer, ref System.IntPtr Bookmark)
    {
      Borland.Vcl.Units.DBCommon.CopyBuffer(Buffer, Bookmark, 4);
    }

    protected internal override void SetBookmarkData(System.IntPtr Buffer, [In] System.IntPtr Bookmark)
    {
      VeldeTec.Units.VeldeTec.Force(Bookmark != System.IntPtr.Zero, "Bookmark not assigned.");
      Borland.Vcl.Units.DBCommon.CopyBuffer(Bookmark, Buffer, 4);
    }

    /// <summary>
    /// Looks the bookmark up by a linear IndexOf over the visible list. A bookmark that was
    /// filtered out or deleted raises DatabaseError, and the cursor does not move.
    /// </summary>
    protected internal override void InternalGotoBookmark([In] System.IntPtr Bookmark)
    {
      int I = FBookmarkList.IndexOf(Units.TntLXDataSet.BookmarkAsInteger(Bookmark));
      if (I != -1)
        FRecordPos = I;
      else
        Borland.Vcl.Units.Db.DatabaseError("Bookmark not found.", null);
    }


    protected internal override void InternalFirst()
    {
      // -1 is the slot just before index 0.
      FRecordPos = -1;
    }

    protected internal override void InternalLast()
    {
      // RecordCount is the slot just past the last index.
      FRecordPos = RecordCount;
    }

    protected internal override void InternalCancel()
    {
      // Only when no records remain, for example after cancelling an insert into an empty dataset,
      // the cursor position is invalidated and the buffers resynced.
      if (RecordCount == 0)
      {
        CursorPosChanged();
        Resync(default(TResyncMode));
      }
    }

    protected internal override void InternalDelete()
    {
      // The check makes a delete on an empty dataset raise instead of indexing an empty list.
      SnapRecordPosition(true);
      // The record's storage is released before its bookmark leaves the list, while the bookmark
      // can still be read at FRecordPos.
      FreeRecord(FBookmarkList[FRecordPos]);
      FBookmarkList.Delete(FRecordPos);
      if (RecordCount == 0)
      {
        FRecordPos = -1;
        CursorPosChanged();
        Resync(default(TResyncMode));
      }
      else
        SnapRecordPosition(false);
    }

    /// <summary>
    /// InternalPost stores the record for both insert and append. Append differs only in the bfEOF
    /// bookmark flag that is set on the buffer first.
    /// </summary>
    protected internal override void InternalAddRecord(System.IntPtr Buffer, bool Append)
    {
      if (Append)
        SetBookmarkFlag(Buffer, TBookmarkFlag.bfEOF);
      InternalPost();
    }

    /// <summary>
    /// The dataset counts as open once it has fields. InternalOpen refuses to finish without any.
    /// </summary>
    protected internal override bool IsCursorOpen()
    {
      return FieldCount > 0;
    }

    /// <summary>
    /// Field defs and fields must exist before UpdateBookmarkList, because parsing Sort and reading
    /// values both need them. That is why FieldCount is asserted just before the list is built.
    /// </summary>
    protected internal override void InternalOpen()
    {
      BookmarkSize = 4;
      FRecordPos = -1;
      InternalInitFieldDefs();
      if (DefaultFields)
        CreateFields();
      BindQuickFields();
      BindFields(true);
      if (FieldCount <= 0)
        AssertionFailed("TTntDataSet.InternalOpen: FieldCount must be greater than zero.", "C:\\dev\\source\\TntMPD\\lib\\TntLX.NET\\TntLXDataSet.pas", 894);
      UpdateBookmarkList();
    }

    /// <summary>
    /// Default fields are destroyed, and the bookmark list is emptied so RecordCount reads 0 while
    /// closed.
    /// </summary>
    protected internal override void InternalClose()
    {
      if (DefaultFields)
        DestroyFields();
      FRecordPos = -1;
      FBookmarkList.Clear();
    }

    protected internal override void InternalHandleException()
    {
      VeldeTec.Units.VeldeTec.SafeShowException(null);
    }

    /// <summary>
    /// UpdateCursorPos runs first so that FRecordPos points at the active record. The rebuild then
    /// restores the cursor to that record.
    /// </summary>
    protected internal override void InternalRefresh()
    {
      UpdateCursorPos();
      UpdateBookmarkList();
    }

    protected internal override int GetRecordCount()
    {
      return (FBookmarkList.Count);
    }

    /// <summary>
    /// RecNo is 1-based. -1 before the first record gives 0, and the first record gives 1.
    /// </summary>
    protected internal override int GetRecNo()
    {
      UpdateCursorPos();
      return FRecordPos + 1;
    }

    /// <summary>
    /// Out-of-range values are clamped. With 10 records, 0 or -5 lands on the first record and 100
    /// lands on the last.
    /// </summary>
    protected internal override void SetRecNo(int Value)
    {
      FRecordPos = Value - 1;
      SnapRecordPosition(false);
      Resync(default(TResyncMode));
    }

    /// <summary>
    /// Refreshes only when the effective filtering state flips. Turning Filtered on with no handler
    /// and no text changes nothing visible, so it does not refresh.
    /// </summary>
    protected internal override void SetFiltered(bool Value)
    {
      bool WasFilterPossible = FilteredIsPossible();
      base.SetFiltered(Value);
      if (WasFilterPossible != FilteredIsPossible())
        this.Refresh();
    }

    /// <summary>
    /// Option changes matter only while filtering is in effect, so that is the only case that
    /// refreshes.
    /// </summary>
    protected internal override void SetFilterOptions(TFilterOptions Value)
    {
      TFilterOptions OrigValue = FilterOptions;
      base.SetFilterOptions(Value);
      if (FilteredIsPossible() && (OrigValue != FilterOptions))
        this.Refresh();
    }

    /// <summary>
    /// Refreshes when filtering switches on or off, or when it stays on and the text changed. Null
    /// and empty count as the same text.
    /// </summary>
    protected internal override void SetFilterText([In] string Value)
    {
      bool WasFilterPossible;
      string OrigValue = Filter;
      WasFilterPossible = FilteredIsPossible();
      base.SetFilterText(Value);
      if (((WasFilterPossible != FilteredIsPossible())
         || (FilteredIsPossible() && !string.Equals(OrigValue ?? "", Filter ?? ""))))
        this.Refresh();
    }

    /// <summary>
    /// The hash and the bookmark list exist from construction, so the property setters and the
    /// close path can use them before the first open.
    /// </summary>
    public TTntDataSet(System.ComponentModel.Component AOwner): base(AOwner)
      {
        FRecBuff_Hash = new Hashtable();
        FBookmarkList = new TTntIntegerList();
        FSortOptions = TLocateOptions.loCaseInsensitive;
      }

    /// <summary>
    /// The Disposed_ flag makes a second call a no-op. Base disposal runs before the bookmark list
    /// is freed.
    /// </summary>
    public override void Dispose()
    {
      if (!Disposed_)
      {
        base.Dispose();
        object BookmarkListRef = FBookmarkList;
        Borland.Vcl.Units.SysUtils.FreeAndNil(ref BookmarkListRef);
        FBookmarkList = BookmarkListRef as TTntIntegerList;
        Disposed_ = true;
      }
    }
    
    /// <summary>
    /// Only a zero Buffer is accepted. The value is read through the variant overload, and only its
    /// found or not-found result is returned.
    /// </summary>
    public override bool GetFieldData(TField Field, System.IntPtr Buffer)
    {
      if (!(Buffer == System.IntPtr.Zero))
        AssertionFailed("Internal Error: Expected Buffer to not be assigned.", "C:\\dev\\source\\TntMPD\\lib\\TntLX.NET\\TntLXDataSet.pas", 484);
      object Value;
      return GetFieldData(Field, out Value);
    }

    /// <summary>
    /// The scroll events fire only when a record is found. rmCenter puts the found record in the
    /// middle of the buffers. When nothing matches, the cursor stays where it was.
    /// </summary>
    public override bool Locate([In] string KeyFields, [In, Variant] object KeyValues, TLocateOptions Options)
    {
      int Index = LocateRecord(KeyFields, KeyValues, Options);
      bool Result = (Index != -1);
      if (Result)
      {
        DoBeforeScroll();
        FRecordPos = Index;
        Resync(TResyncMode.rmExact | TResyncMode.rmCenter);
        DoAfterScroll();
      }
      return Result;
    }
    
    /// <summary>
    /// Searches with no locate options and never moves the cursor. It returns Null when no record
    /// matches or when LocateRecord hits an error. Otherwise it returns the ResultFields values of
    /// the found record.
    /// </summary>
    [return: Variant]
    public override object Lookup([In] string KeyFields, [In, Variant] object KeyValues, [In] string ResultFields)
    {
      int Index;
      object Result = Borland.Vcl.Units.Variants.Null();
      Index = LocateRecord(KeyFields, KeyValues, default(TLocateOptions));
      if (Index != -1)
      {
        TObjectList Fields = new TObjectList(false);
        try
        {
          GetFieldList(Fields, ResultFields);
          Result = VeldeTec.Units.VeldeTec.ArrayOfVariantToVariant(GetValuesForRecord(FBookmarkList[Index], Fields));
        }
        finally
        {
          Fields.Free();
        }
      }
      return Result;
    }

    /// <summary>
    /// Orders bookmarks by their current position in the visible list. An unknown bookmark gets
    /// index -1, so it sorts before every known one, and two unknown bookmarks compare equal.
    /// </summary>
    public override int CompareBookmarks([In] System.IntPtr Bookmark1, [In] System.IntPtr Bookmark2)
    {
      int Index1 = FBookmarkList.IndexOf(Units.TntLXDataSet.BookmarkAsInteger(Bookmark1));
      int Index2 = FBookmarkList.IndexOf(Units.TntLXDataSet.BookmarkAsInteger(Bookmark2));
      if (Index1 > Index2)
        return 1;
      else if (Index1 < Index2)
        return -1;
      else
        return 0;
    }

    /// <summary>
    /// A bookmark is valid only while it is in the visible list, so a record hidden by the filter
    /// reports false.
    /// </summary>
    public override bool BookmarkValid([In] System.IntPtr Bookmark)
    {
      if (Bookmark != System.IntPtr.Zero)
        return (FBookmarkList.IndexOf(Units.TntLXDataSet.BookmarkAsInteger(Bookmark)) != -1);
      else
        return false;
    }

    /// <summary>
    /// Redeclared to carry designer attributes. The get and set accessors go straight to the base.
    /// </summary>
    [DefaultValue(((short) 0)), Browsable(true)]
    public new bool Active
    {
      get
        {
          return base.Active;
        }
      set
        {
          base.Active = value;
        }
    }

    [Browsable(true)]
    public new int BufferCount
    {
      get
      {
        return base.BufferCount;
      }
    }

    [DefaultValue(((short) 0)), Browsable(true)]
    public new bool Filtered
    {
      get
        {
          return base.Filtered;
        }
      set
        {
          base.Filtered = value;
        }
    }

    /// <summary>
    /// Setting Sort goes through SetSort, so an active dataset re-sorts at once.
    /// </summary>
    [Browsable(true)]
    public string Sort
    {
      get
      {
        return FSort;
      }
      [param: In] set
                    {
                      SetSort(value);
                    }
    }

    [Browsable(true), DefaultValue(((short) 1))]
    public TLocateOptions SortOptions
    {
      get
                 {
                   return FSortOptions;
                 }
      [param: In] set
                    {
                      SetSortOptions(value);
                    }
    }

    /// <summary>
    /// This and each following event are re-exposed with accessors that forward to the base.
    /// MethodImplOptions.Synchronized makes each instance accessor lock on this dataset.
    /// </summary>
    [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new TDataSetNotifyEvent get_BeforeOpen()
    {
      return base.get_BeforeOpen();
    }

    [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new void set_BeforeOpen(TDataSetNotifyEvent Value)
    {
      base.set_BeforeOpen(Value);
    }

    public new event TDataSetNotifyEvent BeforeOpen
    {
      [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add
        {
          base.BeforeOpen += value;
        }
      [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove
        {
          base.BeforeOpen -= value;
        }
    }

    [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new TDataSetNotifyEvent get_AfterOpen()
    {
      return base.get_AfterOpen();
    }

    [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new void set_AfterOpen(TDataSetNotifyEvent Value)
    {
      base.set_AfterOpen(Value);
    }

    public new event TDataSetNotifyEvent AfterOpen
    {
      [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add
        {
          base.AfterOpen += value;
        }
      [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove
        {
          base.AfterOpen -= value;
        }
    }

    [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new TDataSetNotifyEvent get_BeforeClose()
    {
      return base.get_BeforeClose();
    }

    [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new void set_BeforeClose(TDataSetNotifyEvent Value)
    {
      base.set_BeforeClose(Value);
    }

    public new event TDataSetNotifyEvent BeforeClose
    {
      [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add
        {
          base.BeforeClose += value;
        }
      [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove
        {
          base.BeforeClose -= value;
        }
    }

    [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new TDataSetNotifyEvent get_AfterClose()
    {
      return base.get_AfterClose();
    }

    [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new void set_AfterClose(TDataSetNotifyEvent Value)
    {
      base.set_AfterClose(Value);
    }

    public new event TDataSetNotifyEvent AfterClose
    {
      [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add
        {
          base.AfterClose += value;
        }
      [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove
        {
          base.AfterClose -= value;
        }
    }

    [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new TDataSetNotifyEvent get_BeforeInsert()
    {
      return base.get_BeforeInsert();
    }

    [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new void set_BeforeInsert(TDataSetNotifyEvent Value)
    {
      base.set_BeforeInsert(Value);
    }

    public new event TDataSetNotifyEvent BeforeInsert
    {
      [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add
        {
          base.BeforeInsert += value;
        }
      [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove
        {
          base.BeforeInsert -= value;
        }
    }

    [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new TDataSetNotifyEvent get_AfterInsert()
    {
      return base.get_AfterInsert();
    }

    [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new void set_AfterInsert(TDataSetNotifyEvent Value)
    {
      base.set_AfterInsert(Value);
    }

    public new event TDataSetNotifyEvent AfterInsert
    {
      [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add
        {
          base.AfterInsert += value;
        }
      [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove
        {
          base.AfterInsert -= value;
        }
    }

    [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new TDataSetNotifyEvent get_BeforeEdit()
    {
      return base.get_BeforeEdit();
    }

    [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new void set_BeforeEdit(TDataSetNotifyEvent Value)
    {
      base.set_BeforeEdit(Value);
    }

    public new event TDataSetNotifyEvent BeforeEdit
    {
      [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add
        {
          base.BeforeEdit += value;
        }
      [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove
        {
          base.BeforeEdit -= value;
        }
    }

    [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new TDataSetNotifyEvent get_AfterEdit()
    {
      return base.get_AfterEdit();
    }

    [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new void set_AfterEdit(TDataSetNotifyEvent Value)
    {
      base.set_AfterEdit(Value);
    }

    public new event TDataSetNotifyEvent AfterEdit
    {
      [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add
        {
          base.AfterEdit += value;
        }
      [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove
        {
          base.AfterEdit -= value;
        }
    }

    [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new TDataSetNotifyEvent get_BeforePost()
    {
      return base.get_BeforePost();
    }

    [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new void set_BeforePost(TDataSetNotifyEvent Value)
    {
      base.set_BeforePost(Value);
    }

    public new event TDataSetNotifyEvent BeforePost
    {
      [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add
        {
          base.BeforePost += value;
        }
      [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove
        {
          base.BeforePost -= value;
        }
    }

    [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new TDataSetNotifyEvent get_AfterPost()
    {
      return base.get_AfterPost();
    }

    [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new void set_AfterPost(TDataSetNotifyEvent Value)
    {
      base.set_AfterPost(Value);
    }

    public new event TDataSetNotifyEvent AfterPost
    {
      [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add
        {
          base.AfterPost += value;
        }
      [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove
        {
          base.AfterPost -= value;
        }
    }

    [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new TDataSetNotifyEvent get_BeforeCancel()
    {
      return base.get_BeforeCancel();
    }

    [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new void set_BeforeCancel(TDataSetNotifyEvent Value)
    {
      base.set_BeforeCancel(Value);
    }

    public new event TDataSetNotifyEvent BeforeCancel
    {
      [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add
        {
          base.BeforeCancel += value;
        }
      [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove
        {
          base.BeforeCancel -= value;
        }
    }

    [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new TDataSetNotifyEvent get_AfterCancel()
    {
      return base.get_AfterCancel();
    }

    [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new void set_AfterCancel(TDataSetNotifyEvent Value)
    {
      base.set_AfterCancel(Value);
    }

    public new event TDataSetNotifyEvent AfterCancel
    {
      [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add
        {
          base.AfterCancel += value;
        }
      [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove
        {
          base.AfterCancel -= value;
        }
    }

    [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new TDataSetNotifyEvent get_BeforeDelete()
    {
      return base.get_BeforeDelete();
    }

    [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new void set_BeforeDelete(TDataSetNotifyEvent Value)
    {
      base.set_BeforeDelete(Value);
    }

    public new event TDataSetNotifyEvent BeforeDelete
    {
      [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add
        {
          base.BeforeDelete += value;
        }
      [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove
        {
          base.BeforeDelete -= value;
        }
    }

    [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new TDataSetNotifyEvent get_AfterDelete()
    {
      return base.get_AfterDelete();
    }

    [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new void set_AfterDelete(TDataSetNotifyEvent Value)
    {
      base.set_AfterDelete(Value);
    }

    public new event TDataSetNotifyEvent AfterDelete
    {
      [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add
        {
          base.AfterDelete += value;
        }
      [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove
        {
          base.AfterDelete -= value;
        }
    }

    [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new TDataSetNotifyEvent get_BeforeScroll()
    {
      return base.get_BeforeScroll();
    }

    [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new void set_BeforeScroll(TDataSetNotifyEvent Value)
    {
      base.set_BeforeScroll(Value);
    }

    public new event TDataSetNotifyEvent BeforeScroll
    {
      [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add
        {
          base.BeforeScroll += value;
        }
      [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove
        {
          base.BeforeScroll -= value;
        }
    }

    [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new TDataSetNotifyEvent get_AfterScroll()
    {
      return base.get_AfterScroll();
    }

    [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new void set_AfterScroll(TDataSetNotifyEvent Value)
    {
      base.set_AfterScroll(Value);
    }

    public new event TDataSetNotifyEvent AfterScroll
    {
      [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add
        {
          base.AfterScroll += value;
        }
      [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove
        {
          base.AfterScroll -= value;
        }
    }

    [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new TDataSetErrorEvent get_OnDeleteError()
    {
      return base.get_OnDeleteError();
    }

    [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new void set_OnDeleteError(TDataSetErrorEvent Value)
    {
      base.set_OnDeleteError(Value);
    }

    public new event TDataSetErrorEvent OnDeleteError
    {
      [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add
        {
          base.OnDeleteError += value;
        }
      [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove
        {
          base.OnDeleteError -= value;
        }
    }

    [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new TDataSetErrorEvent get_OnEditError()
    {
      return base.get_OnEditError();
    }

    [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new void set_OnEditError(TDataSetErrorEvent Value)
    {
      base.set_OnEditError(Value);
    }

    public new event TDataSetErrorEvent OnEditError
    {
      [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add
        {
          base.OnEditError += value;
        }
      [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove
        {
          base.OnEditError -= value;
        }
    }

    /// <summary>
    /// RecordPassesFilter calls the handler that this getter returns, and FilteredIsPossible tests
    /// it for null.
    /// </summary>
    [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new TFilterRecordEvent get_OnFilterRecord()
    {
      return base.get_OnFilterRecord();
    }

    [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public new void set_OnFilterRecord([In] TFilterRecordEvent Value)
    {
      base.set_OnFilterRecord(Value);
    }

    public new event TFilterRecordEvent OnFilterRecord
    {
      [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add
        {
          base.OnFilterRecord += value;
        }
      [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove
        {
          base.OnFilterRecord -= value;
        }
    }

    /// <summary>
    /// Runs the class constructor of the TntLXDataSet unit class before any member here is used.
    /// That class holds the shared sorting state, the sort lock and the bookmark helpers.
    /// </summary>
    static TTntDataSet()
    {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor((typeof(TntLXDataSet.Units.TntLXDataSet)).TypeHandle);
    }

    /// <summary>
    /// A class-reference object for TTntDataSet, with the TDataSet class reference as its parent.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false), CLSCompliant(false)]
    public class TntDataSetFactory: TDataSet.DataSetClass
    {
      static public TntDataSetFactory Instance;

      public TntDataSetFactory(): base()
      {
        FInstanceTypeHandle = (typeof (TntLXDataSet.TTntDataSet)).TypeHandle;
        FClassParent = TDataSet.DataSetClass.Instance;
      }

      /// <summary>
      /// Creates the shared Instance and then runs TTntDataSet's class constructor.
      /// </summary>
      static TntDataSetFactory()
      {
        Instance = new TntLXDataSet.TTntDataSet.TntDataSetFactory();
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor((typeof (TntLXDataSet.TTntDataSet)).TypeHandle);
      }

      public override object CreateInstance(System.ComponentModel.Component AOwner)
      {
        return null;
      }
    }
  }
}
