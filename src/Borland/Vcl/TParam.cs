/*
 * Holds one named parameter for a parameter collection: a variant value in FData with a declared
 * field type, a null flag and a bound flag. Typed setters stamp FDataType, then pass the value
 * through Value into SetAsVariant, which guesses a type only while it is still ftUnknown. Typed
 * getters return a zero-like default when the parameter is null and otherwise unbox FData.
 * DataType, ParamType and Value go through ParamRef, so a parameter can defer to the one its
 * collection finds by the same name. GetDataSize, GetData and SetData convert between the variant
 * and raw buffers, one case per field type, and ParamFactory creates instances for the collection.
 */
using Borland.Delphi;
using System;
using System.Runtime.InteropServices;

namespace Borland.Vcl
{
    /// <summary>
    /// Parameter item stored in a TParams collection. Its value is a variant, and its type, size,
    /// precision and scale describe how that value is written to and read from native buffers.
    /// </summary>
    [TUnitName("Borland.Vcl.Db")]
    public class TParam : TCollectionItem
    {
        /// <summary>
        /// Cache for ParamRef. It stays null until ParamRef first runs, and no code here resets it,
        /// so a later rename does not change which parameter this one defers to.
        /// </summary>
        internal TParam FParamRef;

        /// <summary>
        /// Free text exposed only through NativeStr. The constructor starts it as an empty string,
        /// and nothing else here reads it.
        /// </summary>
        internal string FNativeStr;

        /// <summary>
        /// The variant value. Unassigned means no value has been set (see Clear and the
        /// constructor), while a null variant means a value was set to null.
        /// </summary>
        internal object FData;

        internal int FPrecision;

        internal int FNumericScale;

        /// <summary>
        /// Explicit null flag. IsNull also reports null when FData itself is null or Unassigned, so
        /// this flag can be false while the parameter still reads as null.
        /// </summary>
        internal bool FNull;

        internal string FName;

        /// <summary>
        /// Typed setters and LoadFromStream write this field directly on this instance. The
        /// DataType property reads and writes it on ParamRef instead.
        /// </summary>
        internal TFieldType FDataType;

        /// <summary>
        /// Bound is true once any non-Unassigned value is set (a null variant counts), and
        /// AssignFieldValue always sets it. Clear leaves it unchanged.
        /// </summary>
        internal bool FBound;

        internal TParamType FParamType;

        internal int FSize;

        /// <summary>
        /// Resolves which parameter actually holds the shared type, parameter type and value. If
        /// the item belongs to a collection and has a non-empty name, it uses whatever the
        /// collection's ParamByName returns for that name. Otherwise it refers to itself. For
        /// example, if a collection holds two parameters named "ID" and ParamByName returns the
        /// first, every DataType, ParamType and Value access on the second goes to the first.
        /// </summary>
        internal TParam ParamRef()
        {
            if (FParamRef == null)
            {
                if (Collection != null && Borland.Delphi.Units.System.CompareStrings(Name, "") != 0)
                    FParamRef = (TParam)(Collection as TParams).ParamByName(Name);
                else
                    FParamRef = this;
            }

            return FParamRef;
        }

        /// <summary>
        /// Returns the dataset of the owning collection, or null when the item has no collection.
        /// SetDataType only converts an existing value when this is non-null.
        /// </summary>
        internal TDataSet GetDataSet()
        {
            if (Collection == null)
                return null;
            else
                return (TDataSet)(Collection as TParams).GetDataSet();
        }

        /// <summary>
        /// Value is persisted only when the parameter is bound, so a parameter whose value was
        /// never set is not stored.
        /// </summary>
        internal bool IsParamStored()
        {
            return Bound;
        }

        /// <summary>
        /// Read through ParamRef so that all parameters resolving to the same instance report one
        /// type.
        /// </summary>
        internal TFieldType GetDataType()
        {
            return ParamRef().FDataType;
        }

        internal TParamType GetParamType()
        {
            return ParamRef().FParamType;
        }

        /// <summary>
        /// Writes to the referenced parameter, not necessarily this one.
        /// </summary>
        internal void SetParamType(TParamType Value)
        {
            ParamRef().FParamType = Value;
        }

        /// <summary>
        /// Copies the state of another parameter. FDataType is set first and directly, so the Value
        /// assignment that follows skips type guessing unless the source type was ftUnknown.
        /// Assigning Value marks this parameter bound, but the next step overwrites FBound with the
        /// source's flag. A null source value becomes Clear rather than a null variant.
        /// </summary>
        protected internal void AssignParam(TParam Param)
        {
            if (Param != null)
            {
                FDataType = Param.DataType;
                if (Param.IsNull)
                    Clear();
                else
                    Value = Param.FData;
                FBound = Param.Bound;
                Name = Param.Name;
                // The parameter type is copied only when this one is still ptUnknown, so a
                // direction given at construction survives the assignment.
                if (ParamType == TParamType.ptUnknown)
                    ParamType = Param.ParamType;
                Size = Param.Size;
                Precision = Param.Precision;
                NumericScale = Param.NumericScale;
            }
        }

        /// <summary>
        /// Hands the raw variant to a TField destination. Any other destination goes to the
        /// inherited AssignTo.
        /// </summary>
        protected internal override void AssignTo(MarshalByRefObject Dest)
        {
            if (Dest is TField)
                ((TField)Dest).Value = FData;
            else
                base.AssignTo(Dest);
        }

        /// <summary>
        /// A null parameter yields TBcd.Empty(). Otherwise FData is unboxed as TBcd.
        /// UnshareFraction is applied to the local copy in both branches, and the AsFMTBCD getter
        /// applies it again.
        /// </summary>
        protected internal TBcd GetAsFMTBCD()
        {
            TBcd Result = default;

            if (IsNull)
            {
                Result = TBcd.Empty();
                Result.UnshareFraction();
            }
            else
            {
                Result = (TBcd)FData;
                Result.UnshareFraction();
            }

            return Result;
        }

        /// <summary>
        /// Null gives zero. Otherwise FData must hold a boxed Currency, because the cast unboxes
        /// rather than converts.
        /// </summary>
        protected internal Currency GetAsBCD()
        {
            Currency Result;

            if (IsNull)
            {
                Result = (Currency)0;
            }
            else
            {
                Result = (Currency)FData;
            }

            return Result;
        }

        /// <summary>
        /// Null gives false. Otherwise FData must hold a boxed bool.
        /// </summary>
        protected internal bool GetAsBoolean()
        {
            bool Result;

            if (IsNull)
            {
                Result = false;
            }
            else
            {
                Result = (bool)FData;
            }

            return Result;
        }

        /// <summary>
        /// Serves AsDate, AsTime and AsDateTime alike. Null gives a TDateTime of 0.0, and otherwise
        /// FData is cast to TDateTime.
        /// </summary>
        protected internal TDateTime GetAsDateTime()
        {
            TDateTime Result;

            if (IsNull)
            {
                Result = (TDateTime)0.0;
            }
            else
            {
                Result = (TDateTime)FData;
            }

            return Result;
        }

        /// <summary>
        /// Null gives TSQLTimeStamp.Empty(). Otherwise FData is cast to TSQLTimeStamp.
        /// </summary>
        protected internal TSQLTimeStamp GetAsSQLTimeStamp()
        {
            TSQLTimeStamp Result;

            if (IsNull)
            {
                Result = TSQLTimeStamp.Empty();
            }
            else
            {
                Result = (TSQLTimeStamp)FData;
            }

            return Result;
        }

        protected internal Currency GetAsCurrency()
        {
            Currency Result;

            if (IsNull)
            {
                Result = (Currency)0;
            }
            else
            {
                Result = (Currency)FData;
            }

            return Result;
        }

        /// <summary>
        /// Null gives 0.0. Otherwise FData must be a boxed double. For example, a value stored by
        /// SetAsInteger is a boxed int, and unboxing it as double throws InvalidCastException.
        /// </summary>
        protected internal double GetAsFloat()
        {
            double Result;

            if (IsNull)
            {
                Result = (double)0.0;
            }
            else
            {
                Result = (double)FData;
            }

            return Result;
        }

        /// <summary>
        /// Serves AsInteger, AsSmallInt and AsWord. Null gives 0, and otherwise FData must be a
        /// boxed int.
        /// </summary>
        protected internal int GetAsInteger()
        {
            int Result;

            if (IsNull)
            {
                Result = 0;
            }
            else
            {
                Result = (int)FData;
            }

            return Result;
        }

        /// <summary>
        /// Converts with VarToStr, so any variant type is accepted. Null gives an empty string.
        /// </summary>
        protected internal string GetAsMemo()
        {
            string Result;

            if (IsNull)
            {
                Result = "";
            }
            else
            {
                Result = Borland.Vcl.Units.Variants.VarToStr(FData);
            }

            return Result;
        }

        /// <summary>
        /// Booleans are rendered with the STextTrue or STextFalse resource strings, and all other
        /// types with VarToStr. The type test goes through DataType, and so through ParamRef, while
        /// FData and the null test use this instance's own fields.
        /// </summary>
        protected internal string GetAsString()
        {
            string Result;

            if (IsNull)
            {
                Result = "";
            }
            else if (DataType == TFieldType.ftBoolean)
            {
                if ((bool)FData)
                {
                    Result = Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:STextTrue");
                }
                else
                {
                    Result = Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:STextFalse");
                }
            }
            else
            {
                Result = Borland.Vcl.Units.Variants.VarToStr(FData);
            }

            return Result;
        }

        /// <summary>
        /// Unlike the typed getters, this reads FData from ParamRef, so Value reflects the shared
        /// instance.
        /// </summary>
        [return: Variant()]
        protected internal object GetAsVariant()
        {
            return ParamRef().FData;
        }

        /// <summary>
        /// The parameter counts as null if any one of three things holds: the FNull flag, a null
        /// variant, or an Unassigned variant.
        /// </summary>
        protected internal bool GetIsNull()
        {
            int Result;

            if (!(FNull || Borland.Vcl.Units.Variants.VarIsNull(FData) || Borland.Vcl.Units.Variants.VarIsClear(FData)))
                Result = 0;
            else
                Result = 1;

            return Result != 0;
        }

        /// <summary>
        /// Two parameters are equal only if all of the following match: variant type, value, name
        /// (by CompareStrings), DataType, IsNull, Bound and ParamType. Value equality is skipped
        /// when this FData is Unassigned. For example, two freshly cleared parameters with the same
        /// name and types compare equal.
        /// </summary>
        protected internal bool IsEqual(TParam Value)
        {
            int Result;

            if (Borland.Vcl.Units.Variants.VarType(FData) != Borland.Vcl.Units.Variants.VarType(Value.FData) || (!Borland.Vcl.Units.Variants.VarIsClear(FData) && !object.Equals(FData, Value.FData)) || (Borland.Delphi.Units.System.CompareStrings(Name, Value.Name) != 0 || DataType != Value.DataType || IsNull != Value.IsNull || Bound != Value.Bound || ParamType != Value.ParamType))
                Result = 0;
            else
                Result = 1;

            return Result != 0;
        }

        /// <summary>
        /// Each typed setter below stamps FDataType on this instance and then assigns Value.
        /// Because the type is no longer ftUnknown at that point, SetAsVariant keeps the stamped
        /// type instead of guessing one.
        /// </summary>
        protected internal void SetAsBCD([In] Currency Value)
        {
            FDataType = TFieldType.ftBCD;
            this.Value = Value;
        }

        /// <summary>
        /// The TBcd is wrapped by VarFMTBcdCreate before storage. The default branch of
        /// SetAsVariant recognises that variant type as ftFMTBcd.
        /// </summary>
        protected internal void SetAsFMTBCD([In] TBcd Value)
        {
            FDataType = TFieldType.ftFMTBcd;
            this.Value = Borland.Vcl.Units.FMTBcd.VarFMTBcdCreate(Value);
        }

        /// <summary>
        /// A blob is stored as a string variant but typed ftBlob. GetDataSize and GetData then size
        /// and copy it by string length.
        /// </summary>
        protected internal void SetAsBlob([In] string Value)
        {
            FDataType = TFieldType.ftBlob;
            this.Value = Value;
        }

        protected internal void SetAsBoolean(bool Value)
        {
            FDataType = TFieldType.ftBoolean;
            this.Value = Value;
        }

        protected internal void SetAsCurrency([In] Currency Value)
        {
            FDataType = TFieldType.ftCurrency;
            this.Value = Value;
        }

        protected internal void SetAsDate([In] TDateTime Value)
        {
            FDataType = TFieldType.ftDate;
            this.Value = Value;
        }

        protected internal void SetAsDateTime([In] TDateTime Value)
        {
            FDataType = TFieldType.ftDateTime;
            this.Value = Value;
        }

        protected internal void SetAsSQLTimeStamp([In] TSQLTimeStamp Value)
        {
            FDataType = TFieldType.ftTimeStamp;
            // The timestamp is wrapped by VarSQLTimeStampCreate, whose variant type SetAsVariant
            // maps to ftTimeStamp.
            this.Value = Borland.Vcl.Units.SqlTimSt.VarSQLTimeStampCreate(Value);
        }

        protected internal void SetAsFloat([In] double Value)
        {
            FDataType = TFieldType.ftFloat;
            this.Value = Value;
        }

        protected internal void SetAsInteger(int Value)
        {
            FDataType = TFieldType.ftInteger;
            this.Value = Value;
        }

        protected internal void SetAsMemo([In] string Value)
        {
            FDataType = TFieldType.ftMemo;
            this.Value = Value;
        }

        /// <summary>
        /// A parameter already typed ftFixedChar keeps that type. Any other type is replaced by
        /// ftString.
        /// </summary>
        protected internal void SetAsString([In] string Value)
        {
            if (FDataType != TFieldType.ftFixedChar)
            {
                FDataType = TFieldType.ftString;
            }

            this.Value = Value;
        }

        protected internal void SetAsSmallInt(int Value)
        {
            FDataType = TFieldType.ftSmallint;
            this.Value = Value;
        }

        protected internal void SetAsTime([In] TDateTime Value)
        {
            FDataType = TFieldType.ftTime;
            this.Value = Value;
        }

        /// <summary>
        /// Central store for every value assignment. If ParamRef is this parameter, it sets the
        /// flags, possibly guesses a type, and stores the value. Otherwise it forwards the whole
        /// call to ParamRef. Bound becomes true for anything except Unassigned, and null becomes
        /// true for Unassigned or a null variant. For example, assigning a null variant leaves the
        /// parameter bound and null.
        /// </summary>
        protected internal void SetAsVariant([In, Variant()] object Value)
        {
            if (ParamRef().Equals(this))
            {
                FBound = !Borland.Vcl.Units.Variants.VarIsClear(Value);
                FNull = Borland.Vcl.Units.Variants.VarIsClear(Value) || Borland.Vcl.Units.Variants.VarIsNull(Value);
                // Types are guessed only while still unknown, so a type set earlier by DataType or
                // a typed setter is never overridden by the value's variant type.
                if (FDataType == TFieldType.ftUnknown)
                {
                    // The numeric variant type codes are grouped onto field types as the case
                    // labels show.
                    switch (Borland.Vcl.Units.Variants.VarType(Value))
                    {
                        case 2:
                        case 16:
                        case 17:
                            FDataType = TFieldType.ftSmallint;
                            break;
                        case 3:
                        case 18:
                            FDataType = TFieldType.ftInteger;
                            break;
                        case 6:
                        case 14:
                            FDataType = TFieldType.ftBCD;
                            break;
                        case 4:
                        case 5:
                        case 19:
                            FDataType = TFieldType.ftFloat;
                            break;
                        case 23:
                            FDataType = TFieldType.ftDateTime;
                            break;
                        case 11:
                            FDataType = TFieldType.ftBoolean;
                            break;
                        case 8:
                            {
                                if (FDataType != TFieldType.ftFixedChar)
                                    FDataType = TFieldType.ftString;
                                break;
                            }

                        case 20:
                            FDataType = TFieldType.ftLargeint;
                            break;
                        // Codes not listed above are checked against the registered variant types
                        // for SQL timestamps and FMTBcd. Anything else leaves the type ftUnknown,
                        // and GetData and GetDataSize later report it as an error.
                        default:
                            {
                                if (Borland.Vcl.Units.Variants.VarType(Value) == Borland.Vcl.Units.SqlTimSt.VarSQLTimeStamp())
                                    FDataType = TFieldType.ftTimeStamp;
                                else if (Borland.Vcl.Units.Variants.VarType(Value) == Borland.Vcl.Units.FMTBcd.VarFMTBcd())
                                    FDataType = TFieldType.ftFMTBcd;
                                else
                                    FDataType = TFieldType.ftUnknown;
                                break;
                            }
                    }
                }

                // Stored as given, with no conversion to the chosen type.
                FData = Value;
            }
            else
                ParamRef().SetAsVariant(Value);
        }

        protected internal void SetAsWord(int Value)
        {
            FDataType = TFieldType.ftWord;
            this.Value = Value;
        }

        /// <summary>
        /// Sets the type on ParamRef and then tries to keep the existing value. This happens only
        /// when a dataset is reachable and the value is non-null: the value is cast to the variant
        /// type that VarTypeMap lists for the new type. In every other case the value is cleared,
        /// including a parameter with no collection, a map entry of 10, or a failed cast. So set
        /// DataType before assigning a value, or the value may be wiped.
        /// </summary>
        protected internal void SetDataType(TFieldType Value)
        {
            ParamRef().FDataType = Value;
            if (DataSet != null && !ParamRef().IsNull)
            {
                var NeedType = Borland.Vcl.Units.Db.VarTypeMap[(byte)Value];
                if (NeedType != 10)
                {
                    try
                    {
                        object CastValue = null;
                        Borland.Vcl.Units.Variants.VarCast(ref CastValue, ParamRef().FData, NeedType);
                        ParamRef().FData = CastValue;
                    }
                    catch (Exception E)
                    {
                        // A non-Exception object thrown is unwrapped from RuntimeWrappedException,
                        // so CurrentException holds the original object while Clear runs.
                        // CurrentException is reset afterwards, and the exception is not rethrown.
                        object LError = (E is System.Runtime.CompilerServices.RuntimeWrappedException ? (object)((System.Runtime.CompilerServices.RuntimeWrappedException)E).WrappedException : (object)E);
                        Borland.Delphi.Units.System.CurrentException = LError;
                        ParamRef().Clear();
                        Borland.Delphi.Units.System.CurrentException = null;
                    }
                }
                else
                    ParamRef().Clear();
            }
            else
                ParamRef().Clear();
        }

        /// <summary>
        /// Text assignment is a plain Value assignment, so the type is guessed only when still
        /// unknown.
        /// </summary>
        protected internal void SetText([In] string Value)
        {
            this.Value = Value;
        }

        /// <summary>
        /// Falls back to the inherited display name when the parameter has no name.
        /// </summary>
        protected internal override string GetDisplayName()
        {
            if (Borland.Delphi.Units.System.CompareStrings(FName, "") == 0)
                return base.GetDisplayName();
            else
                return FName;
        }

        protected internal TDataSet DataSet
        {
            get => GetDataSet();
        }

        /// <summary>
        /// ParamType and DataType are set through their property setters, so ParamRef runs here
        /// before any name has been given. The DataType setter also clears the value, which is then
        /// set to Unassigned explicitly with FNull true and FBound false.
        /// </summary>
        public TParam(TCollection Collection) : base(Collection)
        {
            ParamType = TParamType.ptUnknown;
            DataType = TFieldType.ftUnknown;
            FSize = 0;
            FPrecision = 0;
            FNumericScale = 0;
            FData = Borland.Vcl.Units.Variants.Unassigned();
            FBound = false;
            FNull = true;
            FNativeStr = "";
        }

        /// <summary>
        /// Runs the collection constructor first, then overrides the ptUnknown it sets with the
        /// requested parameter type.
        /// </summary>
        public TParam(TParams AParams, TParamType AParamType) : this((TCollection)AParams)
        {
            ParamType = AParamType;
        }

        /// <summary>
        /// Dispatches on the source type: another parameter, a field, a string list (taken as memo
        /// text), or any IStreamPersist (saved to a stream and reloaded as an ftGraphic blob).
        /// Anything else goes to the inherited Assign.
        /// </summary>
        public override void Assign(MarshalByRefObject Source)
        {
            if (Source is TParam)
                AssignParam((TParam)Source);
            else if (Source is TField)
                AssignField((TField)Source);
            else if (Source is TStrings)
                Assign(Self: this, Source: (TStrings)Source);
            else if (Source is IStreamPersist)
                Assign(Self: this, StreamPersist: (IStreamPersist)Source);
            else
                base.Assign(Source);
        }

        /// <summary>
        /// Copies the field's current value and type through AssignFieldValue, then takes the
        /// field's name.
        /// </summary>
        public void AssignField(TField Field)
        {
            if (Field != null)
            {
                AssignFieldValue(Field, Field.Value);
                Name = Field.FieldName;
            }
        }

        /// <summary>
        /// Copies type, value and size from a field, using a supplied value rather than the field's
        /// own. Fixed-length string fields become ftFixedChar. Memo fields whose Size exceeds 255
        /// become ftString, so Size 300 gives ftString while Size 100 stays ftMemo. DataType is set
        /// before the value, because SetDataType may clear an existing value.
        /// </summary>
        public void AssignFieldValue(TField Field, [In, Variant()] object Value)
        {
            if (Field != null)
            {
                if (Field.DataType == TFieldType.ftString && ((TStringField)Field).FixedChar)
                    DataType = TFieldType.ftFixedChar;
                else if (Field.DataType == TFieldType.ftMemo && Field.Size > 255)
                    DataType = TFieldType.ftString;
                else
                    DataType = Field.DataType;
                // A null value clears the parameter instead of storing a null variant, which
                // leaves FNull true and FData Unassigned.
                if (Borland.Vcl.Units.Variants.VarIsNull(Value))
                    Clear();
                else
                    this.Value = Value;
                // Size comes from the field's DataSize. For BCD types the field's Size is also
                // used as the numeric scale.
                Size = Field.DataSize;
                switch (Field.DataType)
                {
                    case TFieldType.ftBCD:
                    case TFieldType.ftFMTBcd:
                        NumericScale = Field.Size;
                        break;
                }

                // Marked bound even when the field value was null, so the parameter is still
                // persisted and compared as bound.
                FBound = true;
            }
        }

        /// <summary>
        /// Resets the value and null flag only. The type, Bound and name are left as they are.
        /// </summary>
        public void Clear()
        {
            FNull = true;
            FData = Borland.Vcl.Units.Variants.Unassigned();
        }

        /// <summary>
        /// Writes the value into unmanaged memory in a layout chosen by DataType. The caller must
        /// provide at least GetDataSize bytes. Unknown types report SUnknownFieldType, unlisted
        /// types report SBadFieldType, and cursor, array, reference and dataset types write
        /// nothing.
        /// </summary>
        public void GetData(IntPtr Buffer)
        {
            switch (DataType)
            {
                case TFieldType.ftUnknown:
                    {
                        Borland.Vcl.Units.Db.DatabaseErrorFmt(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SUnknownFieldType"), new object[] { Name }, DataSet);
                        break;
                    }

                case TFieldType.ftString:
                case TFieldType.ftMemo:
                case TFieldType.ftFixedChar:
                case TFieldType.ftADT:
                    {
                        // A NUL character is appended so the native copy is terminated. The byte
                        // count is whatever BytesOf returns for the terminated string, which
                        // matches GetDataSize's count plus one.
                        string StrMem = GetAsString() + char.MinValue;
                        System.Runtime.InteropServices.Marshal.Copy(Borland.Delphi.Units.System.BytesOf(StrMem) ?? new byte[] { }, 0, Buffer, Borland.Delphi.Units.System.BytesOf(StrMem) != null ? Borland.Delphi.Units.System.BytesOf(StrMem).Length : 0);
                        break;
                    }

                case TFieldType.ftSmallint:
                    {
                        // Truncated to 16 bits without an overflow check. For example, 70000 is
                        // written as 4464.
                        System.Runtime.InteropServices.Marshal.WriteInt16(Buffer, unchecked((short)GetAsInteger()));
                        break;
                    }

                case TFieldType.ftInteger:
                case TFieldType.ftAutoInc:
                    {
                        System.Runtime.InteropServices.Marshal.WriteInt32(Buffer, GetAsInteger());
                        break;
                    }

                case TFieldType.ftWord:
                    {
                        // The value passes through ushort to short only to reinterpret its bits.
                        // For example, 65535 becomes -1, and the same 0xFFFF bytes are written.
                        System.Runtime.InteropServices.Marshal.WriteInt16(Buffer, unchecked((short)(ushort)GetAsInteger()));
                        break;
                    }

                case TFieldType.ftBoolean:
                    {
                        // Booleans take two bytes holding 1 or 0, matching the size of 2 in
                        // GetDataSize.
                        System.Runtime.InteropServices.Marshal.WriteInt16(Buffer, unchecked((short)(ushort)(GetAsBoolean() ? 1 : 0)));
                        break;
                    }

                case TFieldType.ftFloat:
                case TFieldType.ftCurrency:
                    {
                        // The double is written as its raw 64-bit pattern, 8 bytes as GetDataSize
                        // reports.
                        System.Runtime.InteropServices.Marshal.WriteInt64(Buffer, BitConverter.DoubleToInt64Bits(GetAsFloat()));
                        break;
                    }

                case TFieldType.ftBCD:
                    {
                        // Exactly 34 bytes of the converted BCD value are copied, the same size
                        // GetDataSize reports for ftBCD and ftFMTBcd.
                        System.Runtime.InteropServices.Marshal.Copy(TBcd.ToBytes(AsBCD), 0, Buffer, 2 + 32);
                        break;
                    }

                case TFieldType.ftDate:
                    {
                        // Only the day count of the timestamp is written as a 32-bit integer. The
                        // time of day is dropped.
                        System.Runtime.InteropServices.Marshal.WriteInt32(Buffer, Borland.Vcl.Units.SysUtils.DateTimeToTimeStamp(AsDateTime).Date);
                        break;
                    }

                case TFieldType.ftTime:
                    {
                        // Only the time part of the timestamp is written. The date is dropped.
                        System.Runtime.InteropServices.Marshal.WriteInt32(Buffer, Borland.Vcl.Units.SysUtils.DateTimeToTimeStamp(AsDateTime).Time);
                        break;
                    }

                case TFieldType.ftDateTime:
                    {
                        // Date and time are written as a millisecond count held in a double. A NaN
                        // or infinite count raises OverflowException before anything is written.
                        double Aux = (double)Borland.Vcl.Units.SysUtils.TimeStampToMSecs(Borland.Vcl.Units.SysUtils.DateTimeToTimeStamp(AsDateTime));
                        double TempD = !double.IsNaN(Aux) && !double.IsInfinity(Aux) ? Aux : throw new OverflowException();
                        System.Runtime.InteropServices.Marshal.WriteInt64(Buffer, BitConverter.DoubleToInt64Bits(TempD));
                        break;
                    }

                case TFieldType.ftBytes:
                case TFieldType.ftVarBytes:
                    {
                        // Bytes are copied only when FData is a variant array. Otherwise nothing
                        // is written, and GetDataSize reports 0 for this case.
                        if (Borland.Vcl.Units.Variants.VarIsArray(FData))
                        {
                            byte[] Bytes = FData as byte[];
                            System.Runtime.InteropServices.Marshal.Copy(Bytes ?? new byte[] { }, 0, Buffer, Bytes != null ? Bytes.Length : 0);
                        }

                        break;
                    }

                case TFieldType.ftBlob:
                case TFieldType.ftGraphic:
                case TFieldType.ftFmtMemo:
                case TFieldType.ftParadoxOle:
                case TFieldType.ftDBaseOle:
                case TFieldType.ftTypedBinary:
                case TFieldType.ftOraBlob:
                case TFieldType.ftOraClob:
                    {
                        // The byte array comes from BytesOf, but the copy length is the string's
                        // character count, which is also what GetDataSize reports for blobs.
                        System.Runtime.InteropServices.Marshal.Copy(Borland.Delphi.Units.System.BytesOf(GetAsString()) ?? new byte[] { }, 0, Buffer, GetAsString() != null ? GetAsString().Length : 0);
                        break;
                    }

                case TFieldType.ftCursor:
                case TFieldType.ftArray:
                case TFieldType.ftReference:
                case TFieldType.ftDataSet:
                    {
                        break;
                    }

                case TFieldType.ftWideString:
                case TFieldType.ftWideMemo:
                    {
                        {
                            // Wide strings get a terminating NUL character, which WideBytesOf
                            // turns into two extra bytes, matching the +2 in GetDataSize.
                            string StrMem = GetAsString() + char.MinValue;
                            System.Runtime.InteropServices.Marshal.Copy(Borland.Delphi.Units.System.WideBytesOf(StrMem) ?? new byte[] { }, 0, Buffer, Borland.Delphi.Units.System.WideBytesOf(StrMem) != null ? Borland.Delphi.Units.System.WideBytesOf(StrMem).Length : 0);
                        }

                        break;
                    }

                case TFieldType.ftTimeStamp:
                    {
                        // The timestamp struct is marshalled in place, with fDeleteOld false, so
                        // nothing already in the buffer is freed first.
                        System.Runtime.InteropServices.Marshal.StructureToPtr(AsSQLTimeStamp, Buffer, false);
                        break;
                    }

                case TFieldType.ftFMTBcd:
                    {
                        System.Runtime.InteropServices.Marshal.Copy(TBcd.ToBytes(AsFMTBCD), 0, Buffer, 2 + 32);
                        break;
                    }

                default:
                    {
                        Borland.Vcl.Units.Db.DatabaseErrorFmt(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SBadFieldType"), new object[] { Name }, DataSet);
                        break;
                    }
            }
        }

        /// <summary>
        /// Buffer-object variant of GetData that supports only byte arrays and blob types. Scalar
        /// and string types fall to the SBadFieldType error, so those must use the IntPtr overload.
        /// </summary>
        public void GetData(DBByteBuffer.TDBByteBuffer Buffer)
        {
            switch (DataType)
            {
                case TFieldType.ftUnknown:
                    {
                        Borland.Vcl.Units.Db.DatabaseErrorFmt(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SUnknownFieldType"), new object[] { Name }, DataSet);
                        break;
                    }

                case TFieldType.ftBytes:
                case TFieldType.ftVarBytes:
                    {
                        // Appends nothing when FData is not a variant array.
                        if (Borland.Vcl.Units.Variants.VarIsArray(FData))
                            Buffer.Append(FData as byte[]);
                        break;
                    }

                case TFieldType.ftBlob:
                case TFieldType.ftGraphic:
                case TFieldType.ftFmtMemo:
                case TFieldType.ftParadoxOle:
                case TFieldType.ftDBaseOle:
                case TFieldType.ftTypedBinary:
                case TFieldType.ftOraBlob:
                case TFieldType.ftOraClob:
                    {
                        Buffer.Append(GetAsString());
                        break;
                    }

                case TFieldType.ftCursor:
                case TFieldType.ftArray:
                case TFieldType.ftReference:
                case TFieldType.ftDataSet:
                    {
                        break;
                    }

                default:
                    {
                        Borland.Vcl.Units.Db.DatabaseErrorFmt(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SBadFieldType"), new object[] { Name }, DataSet);
                        break;
                    }
            }
        }

        /// <summary>
        /// Returns the byte count GetData will write for the current type. If DatabaseErrorFmt
        /// returns normally on the error paths, the result stays 0.
        /// </summary>
        public unsafe int GetDataSize()
        {
            int Result = 0;

            switch (DataType)
            {
                case TFieldType.ftUnknown:
                    {
                        Borland.Vcl.Units.Db.DatabaseErrorFmt(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SUnknownFieldType"), new object[] { Name }, DataSet);
                        break;
                    }

                case TFieldType.ftString:
                case TFieldType.ftMemo:
                case TFieldType.ftFixedChar:
                case TFieldType.ftADT:
                    // BytesOf length plus one for the terminator. For example, if BytesOf yields
                    // one byte per character, "AB" needs 3 bytes.
                    Result = (Borland.Delphi.Units.System.BytesOf(Borland.Vcl.Units.Variants.VarToStr(FData)) != null ? Borland.Delphi.Units.System.BytesOf(Borland.Vcl.Units.Variants.VarToStr(FData)).Length : 0) + 1;
                    break;
                case TFieldType.ftWideString:
                case TFieldType.ftWideMemo:
                    // WideBytesOf length plus two bytes for the wide terminator.
                    Result = (Borland.Delphi.Units.System.WideBytesOf(Borland.Vcl.Units.Variants.VarToStr(FData)) != null ? Borland.Delphi.Units.System.WideBytesOf(Borland.Vcl.Units.Variants.VarToStr(FData)).Length : 0) + 2;
                    break;
                case TFieldType.ftBoolean:
                    Result = 2;
                    break;
                case TFieldType.ftBCD:
                case TFieldType.ftFMTBcd:
                    Result = 2 + 32;
                    break;
                case TFieldType.ftTimeStamp:
                    // sizeof on a struct is why the method is marked unsafe. The size must match
                    // what StructureToPtr writes in GetData.
                    Result = sizeof(TSQLTimeStamp);
                    break;
                case TFieldType.ftFloat:
                case TFieldType.ftCurrency:
                case TFieldType.ftDateTime:
                    Result = 8;
                    break;
                case TFieldType.ftInteger:
                case TFieldType.ftDate:
                case TFieldType.ftTime:
                case TFieldType.ftAutoInc:
                    Result = 4;
                    break;
                case TFieldType.ftSmallint:
                    Result = 2;
                    break;
                case TFieldType.ftWord:
                    Result = 2;
                    break;
                case TFieldType.ftBytes:
                case TFieldType.ftVarBytes:
                    // Uses the array's high bound plus one. For example, a high bound of 9 gives
                    // 10, and a non-array value gives 0.
                    if (Borland.Vcl.Units.Variants.VarIsArray(FData))
                        Result = Borland.Vcl.Units.Variants.VarArrayHighBound(FData, 1) + 1;
                    else
                        Result = 0;
                    break;
                case TFieldType.ftBlob:
                case TFieldType.ftGraphic:
                case TFieldType.ftFmtMemo:
                case TFieldType.ftParadoxOle:
                case TFieldType.ftDBaseOle:
                case TFieldType.ftTypedBinary:
                case TFieldType.ftOraBlob:
                case TFieldType.ftOraClob:
                    {
                        // The character count of the string form, matching the copy length GetData
                        // uses for blobs.
                        string S = Borland.Vcl.Units.Variants.VarToStr(FData);
                        Result = S != null ? S.Length : 0;
                        break;
                    }

                case TFieldType.ftCursor:
                case TFieldType.ftArray:
                case TFieldType.ftReference:
                case TFieldType.ftDataSet:
                    Result = 0;
                    break;
                default:
                    Borland.Vcl.Units.Db.DatabaseErrorFmt(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SBadFieldType"), new object[] { Name }, DataSet);
                    break;
            }

            return Result;
        }

        /// <summary>
        /// Opens the file with a TFileStream, loads it as the given blob type, and frees the stream
        /// in finally even if loading throws.
        /// </summary>
        public void LoadFromFile([In] string FileName, TBlobType BlobType)
        {
            TStream Stream = new TFileStream(FileName, (ushort)0);
            try
            {
                LoadFromStream(Stream, BlobType);
            }
            finally
            {
                Stream.Free();
            }
        }

        /// <summary>
        /// Replaces the value with the whole stream content as a string typed by BlobType.
        /// FDataType is set first so SetAsVariant keeps that type. The stream is rewound to 0, so
        /// the caller's position does not matter. A size beyond int range is truncated by the
        /// unchecked cast. An empty stream gives a zero-length array and an empty string.
        /// </summary>
        public void LoadFromStream(TStream Stream, TBlobType BlobType)
        {
            FDataType = (TFieldType)BlobType;
            Stream.Position = 0;
            int TempI = unchecked((int)Stream.Size);

            byte[] TempA = new byte[TempI > 0 ? TempI : 0];
            Stream.ReadBuffer(TempA, TempI);
            // The bytes pass through AnsiBytesToString and back through AnsiEncoding before
            // StringOf builds the stored string.
            Value = Borland.Delphi.Units.System.StringOf(Borland.Delphi.Units.System.AnsiEncoding.GetBytes(Borland.Delphi.Units.System.AnsiBytesToString(TempA)));
        }

        /// <summary>
        /// Decodes the first Size bytes with the platform default encoding. Going through AsBlob
        /// retypes the parameter as ftBlob.
        /// </summary>
        public void SetBlobData(byte[] Buffer, int Size)
        {
            AsBlob = System.Text.Encoding.Default.GetString(Buffer, 0, Size);
        }

        /// <summary>
        /// Reads a NUL-terminated ANSI string from the pointer, so the data must not contain
        /// embedded zero bytes. The parameter is retyped as ftBlob.
        /// </summary>
        public void SetBlobData(IntPtr Buffer)
        {
            AsBlob = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(Buffer);
        }

        /// <summary>
        /// Inverse of GetData: reads a value from a byte array according to the current DataType.
        /// Most cases go through a typed setter, which restamps the type. For example, ftAutoInc
        /// becomes ftInteger, and every blob type becomes ftBlob. String and fixed-char values go
        /// through Value and keep their type.
        /// </summary>
        public void SetData(byte[] Buffer)
        {
            switch (DataType)
            {
                case TFieldType.ftUnknown:
                    {
                        Borland.Vcl.Units.Db.DatabaseErrorFmt(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SUnknownFieldType"), new object[] { Name }, DataSet);
                        break;
                    }

                case TFieldType.ftString:
                case TFieldType.ftFixedChar:
                    Value = Borland.Delphi.Units.System.StringOf(Buffer);
                    break;
                case TFieldType.ftSmallint:
                    AsSmallInt = BitConverter.ToInt16(Buffer, 0);
                    break;
                case TFieldType.ftInteger:
                case TFieldType.ftAutoInc:
                    AsInteger = BitConverter.ToInt32(Buffer, 0);
                    break;
                case TFieldType.ftWord:
                    AsWord = BitConverter.ToUInt16(Buffer, 0);
                    break;
                case TFieldType.ftBoolean:
                    // Any nonzero 16-bit value reads as true.
                    AsBoolean = BitConverter.ToUInt16(Buffer, 0) != 0;
                    break;
                case TFieldType.ftFloat:
                    AsFloat = BitConverter.ToDouble(Buffer, 0);
                    break;
                case TFieldType.ftCurrency:
                    // The 8 bytes are read as a double and converted to Currency.
                    AsCurrency = (Currency)BitConverter.ToDouble(Buffer, 0);
                    break;
                case TFieldType.ftBCD:
                    AsBCD = (Currency)TBcd.FromBytes(Buffer);
                    break;
                case TFieldType.ftDate:
                    {
                        // Only the day count is read. The time part is zero, giving midnight of
                        // that day.
                        TTimeStamp TempBook;
                        TempBook.Time = 0;
                        TempBook.Date = BitConverter.ToInt32(Buffer, 0);
                        AsDate = Borland.Vcl.Units.SysUtils.TimeStampToDateTime(TempBook);
                        break;
                    }

                case TFieldType.ftTime:
                    {
                        TTimeStamp TempBook;
                        // The time part is read from the buffer and combined with the fixed date
                        // 693594 before conversion.
                        TempBook.Time = BitConverter.ToInt32(Buffer, 0);
                        TempBook.Date = 693594;
                        AsTime = Borland.Vcl.Units.SysUtils.TimeStampToDateTime(TempBook);
                        break;
                    }

                case TFieldType.ftDateTime:
                    {
                        // The stored millisecond double is truncated to whole milliseconds before
                        // becoming a timestamp.
                        AsDateTime = Borland.Vcl.Units.SysUtils.TimeStampToDateTime(Borland.Vcl.Units.SysUtils.MSecsToTimeStamp(Borland.Delphi.Units.System.Trunc(BitConverter.ToDouble(Buffer, 0))));
                        break;
                    }

                case TFieldType.ftBlob:
                case TFieldType.ftGraphic:
                case TFieldType.ftFmtMemo:
                case TFieldType.ftParadoxOle:
                case TFieldType.ftDBaseOle:
                case TFieldType.ftTypedBinary:
                case TFieldType.ftOraBlob:
                case TFieldType.ftOraClob:
                    SetBlobData(Buffer, Buffer != null ? Buffer.Length : 0);
                    break;
                case TFieldType.ftMemo:
                    AsMemo = Borland.Delphi.Units.System.StringOf(Buffer);
                    break;
                case TFieldType.ftCursor:
                    // Cursors store a zero sbyte directly. This bypasses SetAsVariant, so FNull
                    // and FBound are not changed.
                    FData = (sbyte)0;
                    break;
                case TFieldType.ftTimeStamp:
                    AsSQLTimeStamp = TSQLTimeStamp.FromBytes(Buffer);
                    break;
                case TFieldType.ftFMTBcd:
                    AsFMTBCD = TBcd.FromBytes(Buffer);
                    break;
                default:
                    Borland.Vcl.Units.Db.DatabaseErrorFmt(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SBadFieldType"), new object[] { Name }, DataSet);
                    break;
            }
        }

        /// <summary>
        /// Unmanaged-memory counterpart of SetData(byte[]), with the same per-type handling. BCD
        /// values are first copied into a 34-byte array.
        /// </summary>
        public void SetData(IntPtr Buffer)
        {
            switch (DataType)
            {
                case TFieldType.ftUnknown:
                    {
                        Borland.Vcl.Units.Db.DatabaseErrorFmt(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SUnknownFieldType"), new object[] { Name }, DataSet);
                        break;
                    }

                case TFieldType.ftString:
                case TFieldType.ftFixedChar:
                    // Reads up to the first NUL as an ANSI string. Going through Value keeps
                    // ftString or ftFixedChar unchanged.
                    Value = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(Buffer);
                    break;
                case TFieldType.ftSmallint:
                    AsSmallInt = System.Runtime.InteropServices.Marshal.ReadInt16(Buffer);
                    break;
                case TFieldType.ftInteger:
                case TFieldType.ftAutoInc:
                    AsInteger = System.Runtime.InteropServices.Marshal.ReadInt32(Buffer);
                    break;
                case TFieldType.ftWord:
                    // The signed 16-bit read is reinterpreted as unsigned. For example, the bytes
                    // 0xFFFF give 65535 rather than -1.
                    AsWord = unchecked((ushort)System.Runtime.InteropServices.Marshal.ReadInt16(Buffer));
                    break;
                case TFieldType.ftBoolean:
                    AsBoolean = System.Runtime.InteropServices.Marshal.ReadInt16(Buffer) != 0;
                    break;
                case TFieldType.ftFloat:
                    AsFloat = BitConverter.Int64BitsToDouble(System.Runtime.InteropServices.Marshal.ReadInt64(Buffer));
                    break;
                case TFieldType.ftCurrency:
                    AsCurrency = (Currency)BitConverter.Int64BitsToDouble(System.Runtime.InteropServices.Marshal.ReadInt64(Buffer));
                    break;
                case TFieldType.ftBCD:
                    {
                        byte[] Buf = new byte[2 + 32];
                        System.Runtime.InteropServices.Marshal.Copy(Buffer, Buf, 0, Buf.Length);
                        AsBCD = (Currency)TBcd.FromBytes(Buf);
                        break;
                    }

                case TFieldType.ftDate:
                    {
                        TTimeStamp TempBook;
                        TempBook.Time = 0;
                        TempBook.Date = System.Runtime.InteropServices.Marshal.ReadInt32(Buffer);
                        AsDate = Borland.Vcl.Units.SysUtils.TimeStampToDateTime(TempBook);
                        break;
                    }

                case TFieldType.ftTime:
                    {
                        TTimeStamp TempBook;
                        TempBook.Time = System.Runtime.InteropServices.Marshal.ReadInt32(Buffer);
                        TempBook.Date = 693594;
                        AsTime = Borland.Vcl.Units.SysUtils.TimeStampToDateTime(TempBook);
                        break;
                    }

                case TFieldType.ftDateTime:
                    {
                        AsDateTime = Borland.Vcl.Units.SysUtils.TimeStampToDateTime(Borland.Vcl.Units.SysUtils.MSecsToTimeStamp(Borland.Delphi.Units.System.Trunc(BitConverter.Int64BitsToDouble(System.Runtime.InteropServices.Marshal.ReadInt64(Buffer)))));
                        break;
                    }

                case TFieldType.ftBlob:
                case TFieldType.ftGraphic:
                case TFieldType.ftFmtMemo:
                case TFieldType.ftParadoxOle:
                case TFieldType.ftDBaseOle:
                case TFieldType.ftTypedBinary:
                case TFieldType.ftOraBlob:
                case TFieldType.ftOraClob:
                    SetBlobData(Buffer);
                    break;
                case TFieldType.ftMemo:
                    AsMemo = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(Buffer);
                    break;
                case TFieldType.ftCursor:
                    FData = (sbyte)0;
                    break;
                case TFieldType.ftTimeStamp:
                    // The struct is read with the same marshalled layout that GetData writes.
                    AsSQLTimeStamp = (TSQLTimeStamp)System.Runtime.InteropServices.Marshal.PtrToStructure(Buffer, typeof(TSQLTimeStamp));
                    break;
                case TFieldType.ftFMTBcd:
                    {
                        byte[] Buf = new byte[2 + 32];
                        System.Runtime.InteropServices.Marshal.Copy(Buffer, Buf, 0, Buf.Length);
                        AsFMTBCD = TBcd.FromBytes(Buf);
                        break;
                    }

                default:
                    Borland.Vcl.Units.Db.DatabaseErrorFmt(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SBadFieldType"), new object[] { Name }, DataSet);
                    break;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public Currency AsBCD
        {
            get => GetAsBCD();
            [param: In]
            set => SetAsBCD(value);
        }

        /// <summary>
        /// The getter applies UnshareFraction a second time to the result of GetAsFMTBCD.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public TBcd AsFMTBCD
        {
            get
            {
                TBcd Result = default;

                Result = GetAsFMTBCD();
                Result.UnshareFraction();

                return Result;
            }

            [param: In]
            set => SetAsFMTBCD(value);
        }

        /// <summary>
        /// Reads back through GetAsString, so a boolean blob would read as the resource text.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string AsBlob
        {
            get => GetAsString();
            [param: In]
            set => SetAsBlob(value);
        }

        [System.ComponentModel.Browsable(false)]
        public bool AsBoolean
        {
            get => GetAsBoolean();
            set => SetAsBoolean(value);
        }

        [System.ComponentModel.Browsable(false)]
        public Currency AsCurrency
        {
            get => GetAsCurrency();
            [param: In]
            set => SetAsCurrency(value);
        }

        /// <summary>
        /// AsDate, AsDateTime and AsTime share one getter. Only their setters differ, in the field
        /// type they stamp.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public TDateTime AsDate
        {
            get => GetAsDateTime();
            [param: In]
            set => SetAsDate(value);
        }

        [System.ComponentModel.Browsable(false)]
        public TDateTime AsDateTime
        {
            get => GetAsDateTime();
            [param: In]
            set => SetAsDateTime(value);
        }

        [System.ComponentModel.Browsable(false)]
        public double AsFloat
        {
            get => GetAsFloat();
            [param: In]
            set => SetAsFloat(value);
        }

        [System.ComponentModel.Browsable(false)]
        public int AsInteger
        {
            get => GetAsInteger();
            set => SetAsInteger(value);
        }

        /// <summary>
        /// AsSmallInt and AsWord read through GetAsInteger, so FData must hold a boxed int.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public int AsSmallInt
        {
            get => GetAsInteger();
            set => SetAsSmallInt(value);
        }

        [System.ComponentModel.Browsable(false)]
        public TSQLTimeStamp AsSQLTimeStamp
        {
            get => GetAsSQLTimeStamp();
            [param: In]
            set => SetAsSQLTimeStamp(value);
        }

        [System.ComponentModel.Browsable(false)]
        public string AsMemo
        {
            get => GetAsMemo();
            [param: In]
            set => SetAsMemo(value);
        }

        [System.ComponentModel.Browsable(false)]
        public string AsString
        {
            get => GetAsString();
            [param: In]
            set => SetAsString(value);
        }

        [System.ComponentModel.Browsable(false)]
        public TDateTime AsTime
        {
            get => GetAsDateTime();
            [param: In]
            set => SetAsTime(value);
        }

        [System.ComponentModel.Browsable(false)]
        public int AsWord
        {
            get => GetAsInteger();
            set => SetAsWord(value);
        }

        [System.ComponentModel.Browsable(false)]
        public bool Bound
        {
            get => FBound;
            set => FBound = value;
        }

        /// <summary>
        /// Read-only. It becomes true through Clear or by assigning an Unassigned or null value.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool IsNull
        {
            get => GetIsNull();
        }

        [System.ComponentModel.Browsable(false)]
        public string NativeStr
        {
            get => FNativeStr;
            set => FNativeStr = value;
        }

        [System.ComponentModel.Browsable(false)]
        public string Text
        {
            get => GetAsString();
            [param: In]
            set => SetText(value);
        }

        /// <summary>
        /// The setter may convert or clear the current value (see SetDataType).
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public TFieldType DataType
        {
            get => GetDataType();
            set => SetDataType(value);
        }

        [System.ComponentModel.DefaultValue(0)]
        [System.ComponentModel.Browsable(true)]
        public int Precision
        {
            get => FPrecision;
            set => FPrecision = value;
        }

        [System.ComponentModel.DefaultValue(0)]
        [System.ComponentModel.Browsable(true)]
        public int NumericScale
        {
            get => FNumericScale;
            set => FNumericScale = value;
        }

        [System.ComponentModel.Browsable(true)]
        public string Name
        {
            get => FName;
            set => FName = value;
        }

        [System.ComponentModel.Browsable(true)]
        public TParamType ParamType
        {
            get => GetParamType();
            set => SetParamType(value);
        }

        [System.ComponentModel.DefaultValue(0)]
        [System.ComponentModel.Browsable(true)]
        public int Size
        {
            get => FSize;
            set => FSize = value;
        }

        /// <summary>
        /// Reads and writes go to ParamRef. Every typed setter ends up here.
        /// </summary>
        public object Value
        {
            [return: Variant()]
            get => GetAsVariant();
            [param: In, Variant()]
            set => SetAsVariant(value);
        }

        /// <summary>
        /// Tells the streaming system whether to persist Value, which it should do only when the
        /// parameter is bound.
        /// </summary>
        public bool stored_Value()
        {
            return IsParamStored();
        }

        /// <summary>
        /// Factory that the collection uses to build TParam items instead of calling the
        /// constructors directly.
        /// </summary>
        [CLSCompliant(false)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public class ParamFactory : TCollectionItem.ItemFactory
        {
            public static ParamFactory Instance;
            /// <summary>
            /// Creates the shared Instance and forces TParam's static constructor to run, which in
            /// turn forces the Db unit's static constructor.
            /// </summary>
            static ParamFactory()
            {
                Instance = new ParamFactory();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TParam).TypeHandle);
            }


            /// <summary>
            /// Records TParam as the type this factory produces and links to the base item factory
            /// as its parent.
            /// </summary>
            public ParamFactory()
            {
                FInstanceTypeHandle = typeof(TParam).TypeHandle;
                FClassParent = TCollectionItem.ItemFactory.Instance;
            }


            public override object Create(TCollection Collection)
            {
                return new TParam(Collection);
            }

            public virtual object CreateItem(TParams AParams, TParamType AParamType)
            {
                return new TParam(AParams, AParamType);
            }
        }

        /// <summary>
        /// Forces the Db unit's static initialisation before any TParam code runs, so its members
        /// such as VarTypeMap are ready for SetDataType.
        /// </summary>
        static TParam()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
        }

        /// <summary>
        /// Saves the source into a memory stream and loads it as an ftGraphic blob. LoadFromStream
        /// rewinds the stream, so the write position left by SaveToStream does not matter. The
        /// stream is freed in finally.
        /// </summary>
        private static void Assign(TParam Self, [In] IStreamPersist StreamPersist)
        {
            TMemoryStream Stream = new TMemoryStream();
            try
            {
                StreamPersist.SaveToStream(Stream);
                Self.LoadFromStream(Stream, TBlobType.ftGraphic);
            }
            finally
            {
                Stream.Free();
            }
        }

        /// <summary>
        /// Takes the list's whole text as the value and types it ftMemo.
        /// </summary>
        private static void Assign(TParam Self, TStrings Source)
        {
            Self.AsMemo = Source.Text;
        }
    }
}
