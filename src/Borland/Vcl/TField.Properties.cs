/*
 * Implements a dataset field's behaviour: reading and writing its value through the owning
 * TDataSet, converting between typed accessors, producing display and edit text, and resolving
 * lookup fields against a second dataset. Values leave through GetData and enter through SetData,
 * and both forward to the dataset's GetFieldData and SetFieldData. While Validate runs, the
 * pending buffer sits in FValueBuffer and GetData reads it from there instead. Base typed
 * accessors either build and throw an access error or chain to another accessor, so subclasses
 * override only the types they support. SetDataSet and SetParentField keep the field registered in
 * exactly the list it belongs to, and display setters report changes through PropertyChanged.
 */
using System;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.ComponentModel;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Units;
using DelphiSystem = Borland.Delphi.Units.System;

namespace Borland.Vcl
{
  [TUnitName("Borland.Vcl.Db")]
  [RootDesignerSerializer("", "", false)]
  public partial class TField : Component, IDisposable, IComponentHost, IPersistentNamed
  {
    internal TAutoRefreshFlag FAutoGenerateValue;
    internal TDataSet FDataSet;
    internal string FFieldName;
    /// <summary>
    /// Collection this field is registered in. SetIndex, SetFieldName, SetFieldKind,
    /// ValidateLookupInfo and Dispose all go through it.
    /// </summary>
    internal TFields FFields;

    internal TFieldType FDataType;
    internal bool FReadOnly;
    internal TFieldKind FFieldKind;
    internal Borland.Vcl.TAlignment FAlignment;
    internal bool FVisible;
    internal bool FRequired;
    /// <summary>
    /// True only while Validate is running the OnValidate handler. During that time GetData answers
    /// from FValueBuffer instead of asking the dataset.
    /// </summary>
    internal bool FValidating;
    internal int FSize;
    internal int FOffset;
    internal int FFieldNo;
    internal int FDisplayWidth;
    internal string FDisplayLabel;
    internal string FEditMask;
    /// <summary>
    /// Unmanaged buffer holding a value that is being written. SetData sets it while SetFieldData
    /// runs, Validate sets it when it is still zero, and GetData reads it while validating.
    /// </summary>
    internal IntPtr FValueBuffer;

    internal TDataSet FLookupDataSet;
    internal string FKeyFields;
    internal string FLookupKeyFields;
    internal string FLookupResultField;
    /// <summary>
    /// When true, lookups are answered from FLookupList, which RefreshLookupList fills, instead of
    /// calling Lookup on FLookupDataSet for each record.
    /// </summary>
    internal bool FLookupCache;
    /// <summary>
    /// GetLookupList creates this on first use and Dispose frees it.
    /// </summary>
    internal TLookupList FLookupList;

    internal string FAttributeSet;
    internal string FCustomConstraint;
    internal string FImportedConstraint;
    internal string FConstraintErrorMessage;
    internal string FDefaultExpression;
    internal string FOrigin;
    internal TProviderFlags FProviderFlags;
    internal TObjectField FParentField;
    /// <summary>
    /// A 32-byte bit set with one bit for each character code from 0 to 255. IsValidChar and the
    /// ValidChars property read and replace it.
    /// </summary>
    internal byte[] FValidChars;

    internal TFieldNotifyEvent FOnChange;
    internal TFieldNotifyEvent FOnValidate;
    internal TFieldGetTextEvent FOnGetText;
    internal TFieldSetTextEvent FOnSetText;
    /// <summary>
    /// Fills Value for a lookup field from the current values of KeyFields in the owning dataset.
    /// With the cache on, the key is resolved from the prebuilt list. Otherwise Lookup is called on
    /// the lookup dataset, but only if that dataset exists and is active; in any other case Value
    /// is left unchanged.
    /// </summary>
    internal void CalcLookupValue()
    {
      if (FLookupCache) Value = LookupList.ValueOfKey(FDataSet.get_FieldValues(FKeyFields));
      else if (FLookupDataSet != null && FLookupDataSet.Active) Value = FLookupDataSet.Lookup(FLookupKeyFields, FDataSet.get_FieldValues(FKeyFields), FLookupResultField);
    }

    internal bool GetCalculated() { return FFieldKind == TFieldKind.fkCalculated; }

    internal string GetDisplayLabel() { return GetDisplayName(); }

    /// <summary>
    /// An empty label falls back to FieldName. For example, a field named CUSTNO with no label
    /// displays as CUSTNO.
    /// </summary>
    internal string GetDisplayName()
    {
      if (DelphiSystem.CompareStrings(FDisplayLabel, "") != 0)
        return FDisplayLabel;
      else
        return FFieldName;
    }

    /// <summary>
    /// An assigned OnGetText handler replaces GetText entirely. The true argument asks for display
    /// text, in contrast to the false that GetEditText passes.
    /// </summary>
    internal string GetDisplayText()
    {
      string Result = "";
      if (FOnGetText != null)
        FOnGetText(this, ref Result, true);
      else
        GetText(ref Result, true);
      return Result;
    }

    /// <summary>
    /// A stored width of zero or less means no width was set, so the type's GetDefaultWidth is used
    /// instead; that is 10 in this base class.
    /// </summary>
    internal int GetDisplayWidth()
    {
      if (FDisplayWidth > 0)
        return FDisplayWidth;
      else
        return GetDefaultWidth();
    }

    internal string GetEditText()
    {
      string Result = "";
      if (FOnGetText != null)
        FOnGetText(this, ref Result, false);
      else
        GetText(ref Result, false);
      return Result;
    }

    /// <summary>
    /// Only a nested field that also has a dataset asks the dataset for a qualified name. Top-level
    /// or detached fields return plain FieldName.
    /// </summary>
    internal string GetFullName() { if (FParentField == null || DataSet == null) return FieldName; else return DataSet.GetFieldFullName(this); }

    /// <summary>
    /// Returns the position in the parent object field's Fields when nested, otherwise the position
    /// in the dataset's field list, and -1 when attached to neither.
    /// </summary>
    internal int GetIndex()
    {
      if (FParentField != null)
        return FParentField.Fields.IndexOf(this);
      else if (FDataSet != null)
        return FDataSet.FFields.IndexOf(this);
      else
        return -1;
    }

    /// <summary>
    /// A nested field is never reported as an index field, even when it has a dataset.
    /// </summary>
    internal bool GetIsIndexField()
    {
      if (FDataSet != null && FParentField == null)
        return FDataSet.GetIsIndexField(this);
      else
        return false;
    }

    internal bool GetLookup() { return FFieldKind == TFieldKind.fkLookup; }

    internal TLookupList GetLookupList()
    {
      if (FLookupList == null)
        FLookupList = new TLookupList();
      return FLookupList;
    }

    /// <summary>
    /// CurValue, NewValue and OldValue are each fetched by passing the matching TDataSetState to
    /// the dataset's GetStateFieldValue. DataSet must be set, because it is dereferenced without a
    /// check.
    /// </summary>
    [return: Variant]
    internal object GetCurValue() { return DataSet.GetStateFieldValue(TDataSetState.dsCurValue, this); }

    [return: Variant]
    internal object GetNewValue() { return DataSet.GetStateFieldValue(TDataSetState.dsNewValue, this); }

    [return: Variant]
    internal object GetOldValue() { return DataSet.GetStateFieldValue(TDataSetState.dsOldValue, this); }

    /// <summary>
    /// These stored-tests decide streaming. The label is written only when non-empty and the width
    /// only when positive, matching the fallbacks in GetDisplayName and GetDisplayWidth.
    /// </summary>
    internal bool IsDisplayLabelStored() { return DelphiSystem.CompareStrings(FDisplayLabel, "") != 0; }

    internal bool IsDisplayWidthStored() { return FDisplayWidth > 0; }

    internal void ReadAttributeSet(TReader Reader) { FAttributeSet = Reader.ReadString(); }

    /// <summary>
    /// A false value read from the stream leaves FieldKind as it is rather than resetting it.
    /// ReadLookup behaves the same way.
    /// </summary>
    internal void ReadCalculated(TReader Reader) { if (Reader.ReadBoolean()) FFieldKind = TFieldKind.fkCalculated; }

    internal void ReadLookup(TReader Reader) { if (Reader.ReadBoolean()) FFieldKind = TFieldKind.fkLookup; }

    internal void SetAlignment(TAlignment Value)
    {
      if (FAlignment != Value)
      {
        FAlignment = Value;
        PropertyChanged(false);
      }
    }

    /// <summary>
    /// Goes through the FieldKind setter, so its collection and inactive checks apply. Clearing
    /// Calculated reverts to fkData only if the field is currently calculated, so clearing it on a
    /// lookup field keeps fkLookup. SetLookup follows the same rule.
    /// </summary>
    internal void SetCalculated(bool Value)
    {
      if (Value) FieldKind = TFieldKind.fkCalculated;
      else if (FieldKind == TFieldKind.fkCalculated) FieldKind = TFieldKind.fkData;
    }

    /// <summary>
    /// A label equal to FieldName is stored as empty, so the displayed name keeps following
    /// FieldName. Only a real change notifies the dataset, and it does so with layout affected.
    /// </summary>
    internal void SetDisplayLabel(string Value)
    {
      if (DelphiSystem.CompareStrings(Value, FFieldName) == 0)
        Value = "";
      if (DelphiSystem.CompareStrings(FDisplayLabel, Value) != 0)
      {
        FDisplayLabel = Value;
        PropertyChanged(true);
      }
    }

    internal void SetDisplayWidth(int Value)
    {
      if (FDisplayWidth != Value)
      {
        FDisplayWidth = Value;
        PropertyChanged(true);
      }
    }

    /// <summary>
    /// Unlike the neighbouring setters, this notifies even when the mask is unchanged, and it
    /// reports layout as not affected.
    /// </summary>
    internal void SetEditMask([In, TEditMask] string Value)
    {
      FEditMask = Value;
      PropertyChanged(false);
    }

    /// <summary>
    /// Edit-text counterpart of GetEditText. An assigned OnSetText handler replaces SetText
    /// entirely.
    /// </summary>
    internal void SetEditText([In] string Value) { if (FOnSetText != null) FOnSetText(this, Value); else SetText(Value); }

    /// <summary>
    /// A new name is checked for clashes only when the field is attached to a dataset and the name
    /// differs case-insensitively from the old one, so a change of letter case alone skips the
    /// check. A label equal to the new name is cleared so it keeps tracking FieldName, and the
    /// dataset's field list is then told of the change.
    /// </summary>
    internal void SetFieldName([In] string Value)
    {
      CheckInactive();
      if (FDataSet != null)
      {
        string OldFieldName = FFieldName;
        if (SysUtils.CompareText(Value, OldFieldName) != 0)
          FFields.CheckFieldName(Value);
      }
      FFieldName = Value;
      if (DelphiSystem.CompareStrings(FDisplayLabel, Value) == 0)
        FDisplayLabel = "";
      if (FDataSet != null) FDataSet.FFields.Changed();
    }

    internal void SetIndex(int Value) { if (FFields != null) FFields.SetFieldIndex(this, Value); }

    internal void SetLookup(bool Value)
    {
      if (Value) FieldKind = TFieldKind.fkLookup;
      else if (FieldKind == TFieldKind.fkLookup) FieldKind = TFieldKind.fkData;
    }

    /// <summary>
    /// A field may not look up in its own dataset. Passing FDataSet raises a circular-link database
    /// error before anything is assigned.
    /// </summary>
    internal void SetLookupDataSet(TDataSet Value)
    {
      CheckInactive();
      if (Value != null && Value.Equals(FDataSet))
        Borland.Vcl.Units.Db.DatabaseError(DelphiSystem.LoadTypeResString(typeof (Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SCircularDataLink"), this);
      FLookupDataSet = Value;
    }

    /// <summary>
    /// The lookup key fields, result field, KeyFields and LookupCache setters all run CheckInactive
    /// before storing a plain value.
    /// </summary>
    internal void SetLookupKeyFields([In] string Value)
    {
      CheckInactive();
      FLookupKeyFields = Value;
    }

    internal void SetLookupResultField([In] string Value)
    {
      CheckInactive();
      FLookupResultField = Value;
    }

    internal void SetKeyFields([In] string Value)
    {
      CheckInactive();
      FKeyFields = Value;
    }

    internal void SetLookupCache([In] bool Value) { CheckInactive(); FLookupCache = Value; }

    internal void SetNewValue([In, Variant] object Value) { DataSet.SetStateFieldValue(TDataSetState.dsNewValue, this, Value); }

    internal void SetReadOnly([In] bool Value)
    {
      if (FReadOnly != Value)
      {
        FReadOnly = Value;
        PropertyChanged(true);
      }
    }

    internal void SetVisible(bool Value)
    {
      if (FVisible != Value)
      {
        FVisible = Value;
        PropertyChanged(true);
      }
    }

    /// <summary>
    /// Because &amp;&amp; binds tighter than ||, an empty KeyFields always raises. A missing lookup
    /// dataset, empty lookup key fields or empty result field raise only when All is true. After
    /// that, the key fields are checked against this dataset. With All, the lookup dataset is also
    /// opened and its key and result names are passed to CheckFieldNames and FieldByName.
    /// </summary>
    internal void ValidateLookupInfo(bool All)
    {
      if (All && (FLookupDataSet == null || DelphiSystem.CompareStrings(FLookupKeyFields, "") == 0 || DelphiSystem.CompareStrings(FLookupResultField, "") == 0) || DelphiSystem.CompareStrings(FKeyFields, "") == 0)
        Borland.Vcl.Units.Db.DatabaseErrorFmt(DelphiSystem.LoadTypeResString(typeof (Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SLookupInfoError"), new object[] { DisplayName}, null);
      FFields.CheckFieldNames(FKeyFields);
      if (All)
      {
        FLookupDataSet.Open();
        FLookupDataSet.FFields.CheckFieldNames(FLookupKeyFields);
        FLookupDataSet.FieldByName(FLookupResultField);
      }
    }

    internal void WriteAttributeSet(TWriter Writer) { Writer.WriteString(FAttributeSet); }

    internal void WriteCalculated(TWriter Writer) { Writer.WriteBoolean(true); }

    internal void WriteLookup(TWriter Writer) { Writer.WriteBoolean(true); }

    /// <summary>
    /// Builds the exception but does not throw it; callers throw it. The message names both the
    /// field and the requested type, for example DisplayName with Integer.
    /// </summary>
    protected internal virtual EDatabaseError AccessError([In] string TypeName)
    {
      return new EDatabaseError(SysUtils.Format(DelphiSystem.LoadTypeResString(typeof (Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SFieldAccessError"), 
        new object[] { DisplayName, TypeName}));
    }

    protected internal bool GetIsManaged()
    {
      if (FDataSet == null)
        return false;
      else
        return FDataSet.IsManaged;
    }

    /// <summary>
    /// Only lookup fields do anything here, and only when binding; unbinding is a no-op. With the
    /// cache on, the list is rebuilt, which also validates. Without the cache, the lookup
    /// information is validated in full, which opens the lookup dataset.
    /// </summary>
    protected internal virtual void Bind(bool Binding)
    {
      if (FFieldKind == TFieldKind.fkLookup)
      {
        if (Binding)
        {
          if (FLookupCache)
            RefreshLookupList();
          else
            ValidateLookupInfo(true);
        }
      }
    }

    /// <summary>
    /// A detached field has no dataset to check, so the guard passes for it.
    /// </summary>
    protected internal void CheckInactive() { if (FDataSet != null) FDataSet.CheckInactive(); }

    protected internal virtual void Change() { if (FOnChange !=  null) FOnChange(this); }

    /// <summary>
    /// Precondition: FDataSet must be set, because unlike PropertyChanged this does not test it for
    /// null.
    /// </summary>
    protected internal void DataChanged() { FDataSet.DataEvent(TDataEvent.deFieldChange, this); }

    /// <summary>
    /// Registers three properties that are not published. Each stored-test compares against the
    /// ancestor when the filer has one, and against the default otherwise, so only differences are
    /// written.
    /// </summary>
    protected internal virtual void DefineProperties(TFiler Filer)
    {
      InterfaceHelper__DefineProperties_Filer doFilerProperties = new InterfaceHelper__DefineProperties_Filer();
      doFilerProperties.Filer = Filer;

      doFilerProperties.Filer.DefineProperty("AttributeSet", new TReaderProc(ReadAttributeSet), new TWriterProc(WriteAttributeSet), 
        IsAttributeSetDefined(this, ref doFilerProperties));
      doFilerProperties.Filer.DefineProperty("Calculated", new TReaderProc(ReadCalculated), new TWriterProc(WriteCalculated),
        IsCalculatedDefined(this, ref doFilerProperties));
      doFilerProperties.Filer.DefineProperty("Lookup", new TReaderProc(ReadLookup), new TWriterProc(WriteLookup),
        IsLookupDefined(this, ref doFilerProperties));
    }

    void IPersistentNamed.DefineProperties(TFiler Filer) { DefineProperties(Filer); }

    /// <summary>
    /// The frame DefineProperties shares with its nested stored-tests: the filer being used.
    /// </summary>
    [StructLayout(LayoutKind.Auto)]
    private struct InterfaceHelper__DefineProperties_Filer
    {
      public TFiler Filer;
    }

    /// <summary>
    /// Against an ancestor, the attribute set is compared case-insensitively. Without one, it is
    /// written whenever it is non-empty.
    /// </summary>
    private static bool IsAttributeSetDefined(TField Self, ref InterfaceHelper__DefineProperties_Filer FilerProperties)
    {
      if (FilerProperties.Filer.Ancestor != null)
        return SysUtils.CompareText(Self.FAttributeSet, ((TField)FilerProperties.Filer.Ancestor).FAttributeSet) != 0;
      else
        return DelphiSystem.CompareStrings(Self.FAttributeSet, "") != 0;
    }

    /// <summary>
    /// Without an ancestor, Calculated is written only when true, which is why WriteCalculated
    /// always writes true. IsLookupDefined and WriteLookup pair up the same way.
    /// </summary>
    private static bool IsCalculatedDefined(TField Self, ref InterfaceHelper__DefineProperties_Filer FilerProperties)
    {
      if (FilerProperties.Filer.Ancestor != null)
        return Self.Calculated != ((TField)FilerProperties.Filer.Ancestor).Calculated;
      else
        return Self.Calculated;
    }

    private static bool IsLookupDefined(TField Self, ref InterfaceHelper__DefineProperties_Filer FilerProperties)
    {
      if (FilerProperties.Filer.Ancestor != null)
        return Self.Lookup != ((TField)FilerProperties.Filer.Ancestor).Lookup;
      else
        return Self.Lookup;
    }

    /// <summary>
    /// Hook with nothing to free in this base class.
    /// </summary>
    protected internal virtual void FreeBuffers()
    {
    }

    /// <summary>
    /// The default BCD conversion goes through GetAsCurrency, which in this class goes through
    /// GetAsFloat. It therefore throws the Float access error unless a subclass overrides one of
    /// those.
    /// </summary>
    protected internal virtual TBcd GetAsBCD()
    {
      TBcd Result = default(TBcd);
      Result.__Initialize__();
      Result = (TBcd) GetAsCurrency();  Result.UnshareFraction(); return Result;
    }

    protected internal virtual bool GetAsBoolean() { throw AccessError("Boolean"); }

    /// <summary>
    /// Reads the value in non-native format into a temporary unmanaged buffer of DataSize bytes,
    /// which the finally block frees in every case. A null value yields an empty array, and so does
    /// the base DataSize of 0.
    /// </summary>
    protected internal virtual byte[] GetAsByteArray()
    {
      byte[] Result;
      IntPtr TempBuffer = Marshal.AllocHGlobal(DataSize);
      try
      {
        if (!GetData(TempBuffer, false))
          Result = new byte[0];
        else
        {
          Result = new byte[DataSize < 0 ? 0 : DataSize];
          Marshal.Copy(TempBuffer, Result, 0, DataSize);
        }
      }
      finally { Marshal.FreeHGlobal(TempBuffer); }
      return Result;
    }

    /// <summary>
    /// Currency chains to float here, and SetAsCurrency mirrors this on the write side.
    /// </summary>
    protected internal virtual Currency GetAsCurrency() { return (Currency) GetAsFloat(); }

    protected internal virtual TDateTime GetAsDateTime() { throw AccessError("DateTime"); }

    protected internal virtual double GetAsFloat() { throw AccessError("Float"); }

    protected internal virtual int GetAsInteger() { throw AccessError("Integer"); }

    protected internal virtual TSQLTimeStamp GetAsSqlTimeStamp() { throw AccessError("SQLTimeStamp"); }

    /// <summary>
    /// The default string form is the class description in brackets, not the field's value.
    /// </summary>
    protected internal virtual string GetAsString() { return GetClassDesc(); }

    [return: Variant]
    protected internal virtual object GetAsVariant() { throw AccessError("Variant"); }

    /// <summary>
    /// Fields whose FieldNo is 0 or less are never modifiable. In dsSetKey state only index fields
    /// can be edited. In any other state the field must not be ReadOnly and the dataset must report
    /// CanModify.
    /// </summary>
    protected internal virtual bool GetCanModify()
    {
      if (FieldNo > 0)
      {
        if (DataSet.State != TDataSetState.dsSetKey) return !(ReadOnly || !(DataSet.CanModify)); else return IsIndexField;
      }
      else return false;
    }

    /// <summary>
    /// Builds a bracketed type description from the class name. The name is held as a
    /// length-prefixed short string with its length in byte 0, and B and E mark the first and last
    /// character positions to keep.
    /// </summary>
    protected internal virtual string GetClassDesc()
    {
      int B = 0;
      int E = 0;
      string S = "";
      byte[] ShortName = new byte[64];
      byte[] LongName = new byte[256];
      DelphiSystem.AssignStringToShortString(ref LongName, 255, ClassName((TFieldClass) DelphiSystem.GetMetaClassOf(this)));
      DelphiSystem.AssignShortString(ref ShortName, LongName, 63);
      B = 1;
      E = (sbyte) ShortName[0];
      // The first character is skipped when its byte code is 84.
      if (ShortName[1] == 84) B = 2;
      // A trailing FIELD, in any case, is dropped when the name is long enough. For example, a
      // 12-character name starting with byte 84 and ending in FIELD gives B=2 and E=12. The suffix
      // copied from position 8 matches, so E becomes 7, and positions 2 to 7 (six characters) are
      // wrapped in parentheses.
      if (E - B >= 5)
      {
        byte[] Suffix = new byte[64];
        DelphiSystem.CopyShortString(ref Suffix, 64, ShortName, E - 4, 5);
        if (SysUtils.CompareText(DelphiSystem.ShortStringToString(Suffix), "FIELD") == 0)
          E -= 5;
      }
      object[] Args = new object[1];
      byte[] Description = new byte[64];
      DelphiSystem.CopyShortString(ref Description, 64, ShortName, B, E + 1 - B);
      Args[0] = Description;
      SysUtils.FmtStr(ref S, "(%s)", Args);
      // The description is upper-cased only when the field holds a value, so a null field shows
      // the mixed-case form.
      if (!IsNull)
        S = DelphiSystem.CompareStrings(S, null) != 0 ? S.ToUpper() : "";
      return S;
    }

    /// <summary>
    /// The base size is 0, which makes CopyData and the byte-array accessors work on zero bytes
    /// until a subclass overrides this.
    /// </summary>
    protected internal virtual int GetDataSize() { return 0; }

    /// <summary>
    /// Copies DataSize bytes one at a time; GetData uses it when answering from FValueBuffer during
    /// validation.
    /// </summary>
    protected internal virtual void CopyData(IntPtr Source, IntPtr Dest)
    {
      for (int T = 0; T <= DataSize - 1; T++)
        Marshal.WriteByte(Dest, T, Marshal.ReadByte(Source, T));
    }

    protected internal virtual int GetDefaultWidth() { return 10; }

    /// <summary>
    /// Nested data fields that are not blobs are renumbered into the dataset's flat numbering. A
    /// positive own Offset is added directly. Otherwise the nearest ancestor with a positive Offset
    /// contributes Offset*(Size+1). For example, FFieldNo 2 under a parent with Offset 3 and Size 4
    /// gives 2+3*5=17.
    /// </summary>
    protected internal virtual int GetFieldNo()
    {
      int Result = FFieldNo;
      if (FParentField != null && !((TFieldClass)DelphiSystem.GetMetaClassOf(this)).IsBlob() && FieldKind == TFieldKind.fkData)
      {
        if (Offset > 0)
          Result += Offset;
        else
        {
          TObjectField Parent = FParentField;
          if (Parent != null)
            do
            {
              if (Parent.Offset > 0)
              {
                Result += (Parent.Offset) * (Parent.Size + 1); break;
              }
              Parent = Parent.ParentField;
            } while (!(Parent == null));
        }
      }
      return Result;
    }

    /// <summary>
    /// True when any of CustomConstraint, ImportedConstraint or DefaultExpression is non-empty;
    /// ConstraintErrorMessage does not count.
    /// </summary>
    protected internal virtual bool GetHasConstraints()
    {
      return DelphiSystem.CompareStrings(CustomConstraint, "") != 0 || DelphiSystem.CompareStrings(ImportedConstraint, "") != 0 || DelphiSystem.CompareStrings(DefaultExpression, "") != 0;
    }

    /// <summary>
    /// Passes a zero buffer so that only the presence flag returned by GetData is used.
    /// </summary>
    protected internal virtual bool GetIsNull() { return !(GetData(IntPtr.Zero, true)); }

    protected internal virtual int GetSize() { return FSize; }

    /// <summary>
    /// Both display and edit text default to AsString; the DisplayText flag is ignored here.
    /// </summary>
    protected internal virtual void GetText(ref string Text, bool DisplayText) { Text = GetAsString(); }

    /// <summary>
    /// After the inherited handling, a lookup dataset being removed is forgotten so that the field
    /// no longer refers to it.
    /// </summary>
    protected internal virtual void Notification(Component AComponent, TOperation Operation)
    {
      TComponentHelper.Notification(this, AComponent, Operation);
      if (Operation == TOperation.opRemove && object.Equals(AComponent, FLookupDataSet))
        FLookupDataSet = null;
    }

    void IComponentHost.Notification(Component AComponent, TOperation Operation) { Notification(AComponent, Operation); }

    /// <summary>
    /// Only an active dataset is notified. The event comes from DataEvents at index 1 when layout
    /// is affected and index 0 otherwise, and 0 is passed as the info argument.
    /// </summary>
    protected internal void PropertyChanged(bool LayoutAffected) { if (FDataSet != null && FDataSet.Active) FDataSet.DataEvent(Borland.Vcl.Units.Db.DataEvents[LayoutAffected ? 1 : 0], 0); }

    /// <summary>
    /// After reading its state, the field attaches to the reader's parent, preferring an object
    /// field over a dataset. This is why SetParentComponent ignores calls made while loading.
    /// </summary>
    protected internal virtual void ReadState(TReader Reader)
    {
      TComponentHelper.ReadState(this, Reader);
      if (Reader.Parent is TObjectField) ParentField = (TObjectField) Reader.Parent;
      else if (Reader.Parent is TDataSet) DataSet = (TDataSet) Reader.Parent;
    }

    void IComponentHost.ReadState(TReader Reader) { ReadState(Reader); }

    /// <summary>
    /// BCD writes chain to currency and from there to float.
    /// </summary>
    protected internal virtual void SetAsBCD([In] TBcd Value) { SetAsCurrency((Currency) Value); }

    protected internal virtual void SetAsBoolean(bool Value) { throw AccessError("Boolean"); }

    /// <summary>
    /// Arrays longer than DataSize raise a byte-array error naming the field. A null array counts
    /// as length 0.
    /// </summary>
    protected internal virtual void SetAsByteArray([In] byte[] Value)
    {
      int L = Value == null ? 0 : Value.Length;
      if (L > DataSize) Borland.Vcl.Units.Db.DatabaseErrorFmt(DelphiSystem.LoadTypeResString(typeof (Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SInvalidVarByteArray"), new object[] { DisplayName}, null);
      // A managed dataset receives the array itself as a variant. Otherwise the bytes are copied
      // into a temporary unmanaged buffer of DataSize bytes, written in non-native format, and the
      // buffer is freed afterwards.
      if (DataSet.IsManaged)
        SetData(VariantHelper.op_Implicit(Value), true);
      else
      {
        IntPtr TempBuffer = Marshal.AllocHGlobal(DataSize);
        try
        {
          Marshal.Copy(Value, 0, TempBuffer, Value == null ? 0 : Value.Length);
          SetData(TempBuffer, false);
        }
        finally { Marshal.FreeHGlobal(TempBuffer); }
      }
    }

    protected internal virtual void SetAsCurrency(Currency Value) { SetAsFloat((double) Value); }

    protected internal virtual void SetAsDateTime(TDateTime Value) { throw AccessError("DateTime"); }

    protected internal virtual void SetAsFloat(double Value) { throw AccessError("Float"); }

    protected internal virtual void SetAsInteger(int Value) { throw AccessError("Integer"); }

    protected internal virtual void SetAsSQLTimeStamp([In] TSQLTimeStamp Value) { throw AccessError("SQLTimeStamp"); }

    protected internal virtual void SetAsString([In] string Value) { throw AccessError("String"); }

    /// <summary>
    /// A null value clears the field. Any other value goes to SetVarValue, and a variant conversion
    /// error from it is rethrown as a field value error naming the field, with
    /// DelphiSystem.CurrentException holding the original error while the new one is raised.
    /// </summary>
    protected internal virtual void SetAsVariant([In, Variant] object Value)
    {
      if (Variants.VarIsNull(Value)) Clear();
      else
      {
        try { SetVarValue(Value); }
        catch (EVariantError E) { DelphiSystem.CurrentException = E; 
          Borland.Vcl.Units.Db.DatabaseErrorFmt(DelphiSystem.LoadTypeResString(typeof (Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SFieldValueError"), new object[] { DisplayName}, null); DelphiSystem.CurrentException = null; }
      }
    }

    /// <summary>
    /// Moves the field between datasets. The old and new datasets both go through CheckInactive,
    /// and the target list checks the name for clashes; aggregate fields use FAggFields and all
    /// others use FFields.
    /// </summary>
    protected internal virtual void SetDataSet(TDataSet ADataSet)
    {
      if (!object.Equals(ADataSet, FDataSet))
      {
        if (FDataSet != null)
          FDataSet.CheckInactive();
        if (ADataSet != null)
        {
          ADataSet.CheckInactive();
          if (FieldKind == TFieldKind.fkAggregate)
            ADataSet.FAggFields.CheckFieldName(FFieldName);
          else
            ADataSet.FFields.CheckFieldName(FFieldName);
        }
        // A nested field whose parent belongs to a different dataset is detached from that parent.
        // Otherwise, if the field had a dataset, it leaves that dataset's list.
        if (FParentField != null && !object.Equals(FParentField.DataSet, ADataSet))
        {
          FParentField.FFields.Remove(this);
          FParentField = null;
        }
        else if (FDataSet != null)
          if (FieldKind == TFieldKind.fkAggregate)
            FDataSet.FAggFields.Remove(this);
          else
            FDataSet.FFields.Remove(this);
        // The field joins the new list only when it is not nested. FDataSet is assigned last,
        // after every list update.
        if (ADataSet != null && FParentField == null)
          if (FieldKind == TFieldKind.fkAggregate)
            ADataSet.FAggFields.Add(this);
          else
            ADataSet.FFields.Add(this);
        FDataSet = ADataSet;
      }
    }

    protected internal void SetDataType(TFieldType Value) { FDataType = Value; }

    /// <summary>
    /// The owning collection checks a kind change first. When the dataset has a designer, the
    /// assignment is bracketed by BeginDesign and EndDesign, and EndDesign runs even on failure.
    /// Without a designer, CheckInactive guards the change instead.
    /// </summary>
    protected internal virtual void SetFieldKind(TFieldKind Value)
    {
      TDataSetDesigner Designer;
      if (FFieldKind != Value)
      {
        if (FFields != null)
          FFields.CheckFieldKind(Value, this);
        if (DataSet != null && DataSet.FDesigner != null)
        {
          Designer = DataSet.Designer;
          Designer.BeginDesign();
          try { FFieldKind = Value; }
          finally { Designer.EndDesign(); }
        }
        else
        {
          CheckInactive();
          FFieldKind = Value;
        }
      }
    }

    /// <summary>
    /// Reparents the field under an object field, or returns it to top level when AField is null.
    /// The order is: check inactive, let the new parent accept the name and add the field, then
    /// leave the dataset's own list and adopt the parent's dataset.
    /// </summary>
    protected internal virtual void SetParentField(TObjectField AField)
    {
      if (!object.Equals(AField, FParentField))
      {
        if (FDataSet != null)
          FDataSet.CheckInactive();
        if (AField != null)
        {
          if (AField.DataSet != null)
            AField.DataSet.CheckInactive();
          AField.Fields.CheckFieldName(FFieldName);
          AField.Fields.Add(this);
          if (FDataSet != null)
            FDataSet.FFields.Remove(this);
          FDataSet = AField.DataSet;
        }
        else if (FDataSet != null)
          FDataSet.FFields.Add(this);
        // The old parent lets go only after the new membership is in place, and FParentField is
        // updated last.
        if (FParentField != null)
          FParentField.Fields.Remove(this);
        FParentField = AField;
      }
    }

    /// <summary>
    /// The size is checked through the instance's own class reference. The base TFieldClass accepts
    /// only 0 for non-blob classes.
    /// </summary>
    protected internal virtual void SetSize(int Value)
    {
      CheckInactive();
      TFieldClass fc = (TFieldClass) DelphiSystem.GetMetaClassOf(this);
      fc.CheckTypeSize(Value);
      FSize = Value;
    }

    /// <summary>
    /// SetText writes through AsString, which throws the String access error in this base class.
    /// </summary>
    protected internal virtual void SetText([In] string Value) { SetAsString(Value); }

    /// <summary>
    /// Base fields accept no variant values, so SetAsVariant turns this into an access error unless
    /// a subclass overrides it.
    /// </summary>
    protected internal virtual void SetVarValue([In, Variant] object Value) { throw AccessError("Variant"); }

    /// <summary>
    /// Like the other structural setters, this runs CheckInactive before storing.
    /// </summary>
    protected internal void SetAutoGenerateValue([In] TAutoRefreshFlag Value)
    {
      CheckInactive(); FAutoGenerateValue = Value;
    }

    /// <summary>
    /// Runs only once, guarded by Disposed_. When attached, it closes the dataset before the field
    /// leaves its collection.
    /// </summary>
    public virtual void Dispose() 
    {
      if (!Disposed_)
      {
        if (FDataSet != null)
        {
          FDataSet.Close();
          if (FFields != null) FFields.Remove(this);
        }
        // The lookup list goes through a temporary object variable because FreeAndNil takes an
        // object by reference; the result is then stored back into FLookupList.
        object LookupListObject = FLookupList;
        SysUtils.FreeAndNil(ref LookupListObject);
        FLookupList = LookupListObject as TLookupList;
        base.Dispose();
        Disposed_ = true;
      }
    }

    /// <summary>
    /// A null source clears the field. Another field copies its Value through the variant accessors
    /// of both. Anything else goes to the persistent assignment helper.
    /// </summary>
    public virtual void Assign(MarshalByRefObject Source)
    {
      if (Source == null) Clear();
      else if (Source is TField) Value = ((TField) Source).Value;
      else TPersistentHelper.Assign(this, Source);
    }

    /// <summary>
    /// Dispatches on the variant type code to a typed setter: 0 and 1 clear; 2, 3 and 16 to 21 go
    /// to AsInteger; 4 and 5 to AsFloat; 6 to AsCurrency; 7 and 23 to AsDateTime; 8 and 22 to
    /// AsString; 11 to AsBoolean; 12 to AsVariant; and 14 to AsBCD.
    /// </summary>
    public void AssignValue([In, Variant] object Value)
    {
      switch (Variants.VarType(Value))
      {
        case 0: case 1:
          Clear();
          break;
        case 2: case 3: case 16: case 17:
        case 18: case 19: case 20: case 21:
          AsInteger = Convert.ToInt32(Value);
          break;
        case 4: case 5:
          AsFloat = Convert.ToDouble(Value);
          break;
        case 6:
          AsCurrency = (Currency) Convert.ToDouble(Value);
          break;
        case 7: case 23:
          AsDateTime = (TDateTime) Convert.ToDateTime(Value);
          break;
        case 8: case 22:
          AsString = Convert.ToString(Value);
          break;
        case 11:
          AsBoolean = Convert.ToBoolean(Value);
          break;
        case 12:
          AsVariant = Value;
          break;
        case 14:
          AsBCD = TBcd.op_Implicit(Value);
          break;
        default:
          // Other codes are accepted only for arrays, SQL timestamp variants (converted to
          // DateTime) and FMTBcd variants. Anything else raises a field value error naming the
          // field.
          if (Variants.VarIsArray(Value))
            AsVariant = Value;
          else if (Variants.VarType(Value) == SqlTimSt.VarSQLTimeStamp())
            AsDateTime = (TDateTime) Convert.ToDateTime(Value);
          else if (Variants.VarType(Value) == FMTBcd.VarFMTBcd())
            AsBCD = TBcd.op_Implicit(Value);
          else
            Borland.Vcl.Units.Db.DatabaseErrorFmt(DelphiSystem.LoadTypeResString(typeof (Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SFieldValueError"), new object[] { DisplayName}, null);
          break;
      }
    }

    /// <summary>
    /// Only data and internally calculated fields are cleared, by writing a zero buffer in native
    /// format; other kinds are left untouched.
    /// </summary>
    public virtual void Clear()
    {
      TFieldKind fk = FieldKind;
      if (fk == TFieldKind.fkData || fk == TFieldKind.fkInternalCalc) SetData(IntPtr.Zero, true);
    }

    /// <summary>
    /// Does nothing unless the dataset is active. The focus event carries this field as its info.
    /// </summary>
    public void FocusControl()
    {
      TField F;
      if (FDataSet != null && FDataSet.Active)
      {
        F = this;
        FDataSet.DataEvent(TDataEvent.deFocusControl, F);
      }
    }

    /// <summary>
    /// Returns whether the field has a value and, when Buffer is non-zero, copies the value into
    /// it. A missing dataset raises an error naming the field.
    /// </summary>
    public bool GetData(IntPtr Buffer, [DefaultParameterValue(true)] bool NativeFormat)
    {
      bool Result;
      if (FDataSet == null)
        Borland.Vcl.Units.Db.DatabaseErrorFmt(DelphiSystem.LoadTypeResString(typeof (Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SDataSetMissing"), new object[] { DisplayName}, null);
      // While validating, presence means FValueBuffer is set, and the pending value is copied with
      // CopyData. Otherwise the dataset's GetFieldData answers.
      if (FValidating)
      {
        Result = FValueBuffer != IntPtr.Zero;
        if (Result && Buffer != IntPtr.Zero) CopyData(FValueBuffer, Buffer);
      }
      else Result = FDataSet.GetFieldData(this, Buffer, NativeFormat);
      return Result;
    }

    /// <summary>
    /// Object-buffer overload for managed datasets. It has no validating path and raises a database
    /// error if called while Validate is running.
    /// </summary>
    public bool GetData([Variant] out object Buffer, [DefaultParameterValue(true)] bool NativeFormat)
    {
      bool Result = false;
      Buffer = null;
      if (FDataSet == null)
        Borland.Vcl.Units.Db.DatabaseErrorFmt(DelphiSystem.LoadTypeResString(typeof (Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SDataSetMissing"), new object[] { DisplayName}, null);
      if (FValidating)
        Borland.Vcl.Units.Db.DatabaseError("Validating not supported on Managed DataSets", null);
      else Result = FDataSet.GetFieldData(this, out Buffer, NativeFormat);
      return Result;
    }

    public virtual Component GetParentComponent()
    {
      if (ParentField != null)
        return ParentField;
      else
        return DataSet;
    }

    public virtual bool HasParent() { return true; }

    /// <summary>
    /// Rebuilds the cached lookup list by scanning every record of the lookup dataset from First to
    /// Eof and pairing key values with result values. Without a lookup dataset, only the key fields
    /// are validated.
    /// </summary>
    public void RefreshLookupList()
    {
      if (FLookupDataSet != null)
      {
        TDataSet DataSet;
        // ValidateLookupInfo(true) opens the lookup dataset, so its prior Active state is saved
        // here and restored by the outer finally block.
        bool DataSetWasActive = FLookupDataSet.Active;
        ValidateLookupInfo(true);
        DataSet = FLookupDataSet;
        try
        {
          // Reading LookupList creates the list if needed, so the loop can then use FLookupList
          // directly. Controls stay disabled during the scan and are re-enabled even on error.
          LookupList.Clear();
          DataSet.DisableControls();
          try
          {
            DataSet.First();
            while (!(DataSet.Eof))
            {
              FLookupList.Add(DataSet.get_FieldValues(FLookupKeyFields), DataSet.get_FieldValues(FLookupResultField));
              DataSet.Next();
            }
          }
          finally { DataSet.EnableControls(); }
        }
        finally { DataSet.Active = DataSetWasActive; }
      }
      else ValidateLookupInfo(false);
    }

    /// <summary>
    /// FValueBuffer holds Buffer while the dataset writes, so if Validate runs during SetFieldData,
    /// GetData returns the new value. The finally block resets it to zero even when the write
    /// fails.
    /// </summary>
    public void SetData(IntPtr Buffer, [DefaultParameterValue(true)] bool NativeFormat)
    {
      if (FDataSet == null)
        Borland.Vcl.Units.Db.DatabaseErrorFmt(DelphiSystem.LoadTypeResString(typeof (Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SDataSetMissing"), new object[] { DisplayName}, null);
      FValueBuffer = Buffer;
      try { FDataSet.SetFieldData(this, Buffer, NativeFormat); }
      finally { FValueBuffer = IntPtr.Zero; }
    }

    /// <summary>
    /// The managed overload passes the object straight to the dataset and does not touch
    /// FValueBuffer.
    /// </summary>
    public void SetData([Variant] object Buffer, [DefaultParameterValue(true)] bool NativeFormat)
    {
      if (FDataSet == null)
        Borland.Vcl.Units.Db.DatabaseErrorFmt(DelphiSystem.LoadTypeResString(typeof (Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SDataSetMissing"), new object[] { DisplayName}, null);
      FDataSet.SetFieldData(this, Buffer, NativeFormat);
    }

    /// <summary>
    /// Hook with nothing to do in this base class.
    /// </summary>
    public virtual void SetFieldType(TFieldType Value)
    {
    }

    /// <summary>
    /// Ignored while loading, because ReadState attaches the field then. Otherwise an object field
    /// becomes ParentField, and any other parent is cast to TDataSet.
    /// </summary>
    public virtual void SetParentComponent(Component AParent) { 
      if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
      if (AParent is TObjectField) ParentField = (TObjectField) AParent;
      else DataSet = (TDataSet) AParent;
    }

    /// <summary>
    /// Does nothing unless OnValidate is assigned.
    /// </summary>
    public void Validate(IntPtr Buffer)
    {
      if (get_OnValidate() != null)
      {
        // Buffer is used only when SetData has not already set FValueBuffer. FValidating is
        // cleared in the finally block even if the handler throws.
        if (FValueBuffer == IntPtr.Zero) FValueBuffer = Buffer;
        FValidating = true;
        try { get_OnValidate()(this); }
        finally { FValidating = false; }
      }
    }

    /// <summary>
    /// A new field is visible, accepts every character from #0 to #255, and takes part in the
    /// WHERE and UPDATE parts of resolved statements.
    /// </summary>
    public TField(Component AOwner)
    {
      TComponentHelper.Create(this, AOwner);
      FVisible = true;
      FValidChars = new byte[32];
      for (int I = 0; I < FValidChars.Length; I++) FValidChars[I] = 0xFF;
      FProviderFlags = TProviderFlags.pfInWhere | TProviderFlags.pfInUpdate;
    }

    /// <summary>
    /// True when InputChar is in ValidChars; characters above #255 are outside that set.
    /// </summary>
    public virtual bool IsValidChar(char InputChar) { return DelphiSystem.InSet(FValidChars, (int) InputChar, 32); }

    /// <summary>
    /// Forces the Db unit's static initialisation before TField is first used.
    /// </summary>
    static TField() { RuntimeHelpers.RunClassConstructor(typeof (Borland.Vcl.Units.Db).TypeHandle); }
  }
}
