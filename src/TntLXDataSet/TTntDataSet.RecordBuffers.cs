using System;
using System.Runtime.InteropServices;
using Borland.Vcl;
using Borland.Delphi;
using TntLXClasses;

namespace TntLXDataSet
{
  /// <summary>
  /// The record-buffer half of TTntDataSet. A record buffer is an unmanaged TRecBuff: the
  /// bookmark of the record it shows, its flag, and the ID under which FRecBuff_Hash keeps one
  /// value per field (indexed by the field's Index). GetRecord fills a buffer from storage through
  /// GetFieldValue; fields read and write that value array; InternalPost writes it back through
  /// SetFieldValue, after CreateRecord when the record is new.
  /// </summary>
  public abstract partial class TTntDataSet
  {
    /// <summary>
    /// The buffer OnFilterRecord reads from while ApplyFilterToBookmarkList runs in dsFilter;
    /// zero at all other times.
    /// </summary>
    internal IntPtr FFilterBuffer;

    protected internal override unsafe IntPtr AllocRecordBuffer()
    {
      IntPtr Result = Marshal.AllocHGlobal(GetRecordSize());
      TRecBuff* RecBuff = (TRecBuff*) Result;
      (*RecBuff).BookmarkInfo.Data = 0;
      (*RecBuff).BookmarkInfo.Flag = TBookmarkFlag.bfCurrent;
      (*RecBuff).RecBuffID = GenerateNewRecBuffID(new object[FieldCount]);
      return Result;
    }

    protected internal override unsafe void FreeRecordBuffer(ref IntPtr Buffer)
    {
      if (Buffer != IntPtr.Zero)
      {
        FRecBuff_Hash.Remove((*(TRecBuff*) Buffer).RecBuffID);
        Marshal.FreeHGlobal(Buffer);
        Buffer = IntPtr.Zero;
      }
    }

    /// <summary>
    /// Empties the values only. The bookmark stays, because ClearFields calls this on a record
    /// being edited and InternalPost still needs to know which record that is.
    /// </summary>
    protected internal override unsafe void InternalInitRecord(IntPtr Buffer)
    {
      object[] Values = GetRecBuffValuesRef((TRecBuff*) Buffer);
      for (int I = 0; I < Values.Length; I ++)
        Values[I] = Borland.Vcl.Units.Variants.Unassigned();
    }

    protected internal override unsafe TBookmarkFlag GetBookmarkFlag(IntPtr Buffer)
    {
      return (*(TRecBuff*) Buffer).BookmarkInfo.Flag;
    }

    protected internal override unsafe void SetBookmarkFlag(IntPtr Buffer, TBookmarkFlag Value)
    {
      (*(TRecBuff*) Buffer).BookmarkInfo.Flag = Value;
    }

    /// <summary>
    /// Puts the cursor on the buffer's record. A bookmark that is not in the list (an inserted
    /// row not posted yet) leaves the cursor where it is.
    /// </summary>
    protected internal override unsafe void InternalSetToRecord(IntPtr Buffer)
    {
      int I = FBookmarkList.IndexOf((*(TRecBuff*) Buffer).BookmarkInfo.Data);
      if (I != -1)
        FRecordPos = I;
    }

    /// <summary>
    /// Loads the record with the given bookmark into a buffer and computes its calculated fields.
    /// </summary>
    internal unsafe void LoadRecBuff(IntPtr Buffer, int Bookmark)
    {
      TRecBuff* RecBuff = (TRecBuff*) Buffer;
      (*RecBuff).BookmarkInfo.Data = Bookmark;
      (*RecBuff).BookmarkInfo.Flag = TBookmarkFlag.bfCurrent;
      object[] Values = GetRecBuffValuesRef(RecBuff);
      int LastIndex = Math.Min(Values.Length, FieldCount) - 1;
      for (int I = 0; I <= LastIndex; I ++)
        Values[I] = GetFieldValue(Bookmark, I);
      GetCalcFields(Buffer);
    }

    /// <summary>
    /// Moves FRecordPos one step (or not at all for gmCurrent) and loads that record. Stepping
    /// past either end leaves FRecordPos on the last or first record and reports EOF or BOF.
    /// </summary>
    protected internal override TGetResult GetRecord(IntPtr Buffer, TGetMode GetMode, bool DoCheck)
    {
      TGetResult Result = TGetResult.grOK;
      switch (GetMode)
      {
        case TGetMode.gmNext:
          if (FRecordPos >= RecordCount - 1)
            Result = TGetResult.grEOF;
          else
            FRecordPos ++;
          break;
        case TGetMode.gmPrior:
          if (FRecordPos <= 0)
            Result = TGetResult.grBOF;
          else
            FRecordPos --;
          break;
        default:
          if (FRecordPos < 0 || FRecordPos >= RecordCount)
            Result = TGetResult.grError;
          break;
      }
      if (Result == TGetResult.grOK)
        LoadRecBuff(Buffer, FBookmarkList[FRecordPos]);
      return Result;
    }

    /// <summary>
    /// The buffer fields read from depends on the state: the calculation buffer while computing
    /// calculated fields, the filter buffer while filtering, otherwise the active record (none
    /// when a browsed set is empty).
    /// </summary>
    public override unsafe bool GetFieldData(TField Field, [Variant] out object Buffer)
    {
      Buffer = null;
      IntPtr RecBuf;
      switch (State)
      {
        case TDataSetState.dsBrowse:
        case TDataSetState.dsBlockRead:
          RecBuf = IsEmpty() ? IntPtr.Zero : ActiveBuffer();
          break;
        case TDataSetState.dsEdit:
        case TDataSetState.dsInsert:
        case TDataSetState.dsSetKey:
        case TDataSetState.dsNewValue:
        case TDataSetState.dsOldValue:
        case TDataSetState.dsCurValue:
          RecBuf = ActiveBuffer();
          break;
        case TDataSetState.dsCalcFields:
        case TDataSetState.dsInternalCalc:
          RecBuf = CalcBuffer;
          break;
        case TDataSetState.dsFilter:
          RecBuf = FFilterBuffer;
          break;
        default:
          RecBuf = IntPtr.Zero;
          break;
      }
      if (RecBuf == IntPtr.Zero)
        return false;
      object[] Values = GetRecBuffValuesRef((TRecBuff*) RecBuf);
      if (Field.get_Index() < 0 || Field.get_Index() >= Values.Length)
        return false;
      Buffer = Values[Field.get_Index()];
      // Unassigned (null) and Null (DBNull) both mean the field has no data.
      return !(Buffer == null || Buffer is DBNull);
    }

    /// <summary>
    /// Writes go to the active record while editing or inserting and to the calculation buffer
    /// while calculated fields are computed; in any other state the set is not editing.
    /// </summary>
    protected internal override unsafe void SetFieldData(TField Field, [Variant] object Buffer)
    {
      IntPtr RecBuf;
      switch (State)
      {
        case TDataSetState.dsEdit:
        case TDataSetState.dsInsert:
        case TDataSetState.dsSetKey:
          RecBuf = ActiveBuffer();
          break;
        case TDataSetState.dsCalcFields:
        case TDataSetState.dsInternalCalc:
          RecBuf = CalcBuffer;
          break;
        default:
          Borland.Vcl.Units.Db.DatabaseError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.DBConsts), Borland.Vcl.Units.DBConsts.SNotEditing), this);
          return;
      }
      object[] Values = GetRecBuffValuesRef((TRecBuff*) RecBuf);
      Values[Field.get_Index()] = Buffer;
      // A change made while calculating is part of the calculation, not an edit of the record.
      if (State != TDataSetState.dsCalcFields && State != TDataSetState.dsInternalCalc)
        DataEvent(TDataEvent.deFieldChange, Field);
    }

    /// <summary>
    /// An edit writes the buffer's values back to its record. An insert creates the record and
    /// puts its bookmark in the list: at the end when appended (bfEOF), otherwise before the
    /// record the insert started on, and the cursor moves onto it. Only data fields are stored;
    /// calculated and lookup values live in the buffers.
    /// </summary>
    protected internal override unsafe void InternalPost()
    {
      base.InternalPost();
      TRecBuff* RecBuff = (TRecBuff*) ActiveBuffer();
      object[] Values = GetRecBuffValuesRef(RecBuff);
      int Bookmark;
      if (State == TDataSetState.dsEdit)
      {
        Bookmark = (*RecBuff).BookmarkInfo.Data;
        int I = FBookmarkList.IndexOf(Bookmark);
        if (I != -1)
          FRecordPos = I;
      }
      else
      {
        if ((*RecBuff).BookmarkInfo.Flag == TBookmarkFlag.bfEOF)
          FRecordPos = FBookmarkList.Count;
        else
        {
          int I = FBookmarkList.IndexOf((*RecBuff).BookmarkInfo.Data);
          if (I != -1)
            FRecordPos = I;
          if (FRecordPos < 0)
            FRecordPos = 0;
          if (FRecordPos > FBookmarkList.Count)
            FRecordPos = FBookmarkList.Count;
        }
        Bookmark = CreateRecord();
        FBookmarkList.Insert(FRecordPos, Bookmark);
        (*RecBuff).BookmarkInfo.Data = Bookmark;
        (*RecBuff).BookmarkInfo.Flag = TBookmarkFlag.bfCurrent;
      }
      int LastIndex = Math.Min(Values.Length, FieldCount) - 1;
      for (int I = 0; I <= LastIndex; I ++)
      {
        TFieldKind Kind = Fields[I].FieldKind;
        if (Kind == TFieldKind.fkData || Kind == TFieldKind.fkInternalCalc)
          SetFieldValue(Bookmark, I, Values[I]);
      }
    }

    /// <summary>
    /// Drops the bookmarks whose records OnFilterRecord rejects, keeping the order of the rest.
    /// Each record is loaded into a buffer of its own while the set is in dsFilter, so the
    /// handler reads it through the fields as usual; this also works during InternalOpen, before
    /// the set has buffers.
    /// </summary>
    protected internal virtual void ApplyFilterToBookmarkList(TTntIntegerList BookmarkList)
    {
      if (FilteredIsPossible())
      {
        FFilterBuffer = AllocRecordBuffer();
        TDataSetState SaveState = SetTempState(TDataSetState.dsFilter);
        try
        {
          int I = 0;
          while (I < BookmarkList.Count)
          {
            LoadRecBuff(FFilterBuffer, BookmarkList[I]);
            if (RecordPassesFilter())
              I ++;
            else
              BookmarkList.Delete(I);
          }
        }
        finally
        {
          RestoreState(SaveState);
          FreeRecordBuffer(ref FFilterBuffer);
        }
      }
    }
  }
}
