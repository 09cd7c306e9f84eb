/*
 * Keeps an ordered collection of TParam items whose names are matched case-insensitively, with an
 * optional owner that error reports pass on as the data set. Values are read and written by name,
 * and a name list separated by ';' is handled as one variant array whose elements map in order to
 * the listed parameters. ParseSQL rewrites ':name' markers in SQL text to '?' and can rebuild the
 * collection from them in order of appearance. Streamed form data is loaded through the binary
 * "Data" property, which clears and refills the items.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl.Units;

namespace Borland.Vcl
{
    [TUnitName("Borland.Vcl.Db")]
    public partial class TParams : TCollection
    {

        /// <summary>
        /// Set only by the owner constructor; GetOwner returns it, and GetDataSet exposes it only
        /// when it is a TDataSet.
        /// </summary>
        internal MarshalByRefObject FOwner = null;

        [return: Variant]
        internal object GetParamValue([In] string ParamName)
        {
            object result;
            TObjectList List;
            int I;
            // With a ';' in the name, GetParamList looks up each listed parameter and its Value
            // goes into a new variant array, bounded 0 to Count-1 with type code 12. For "A;B",
            // element 0 is A's value and element 1 is B's. Otherwise the single parameter's Value
            // is returned, and any unknown name goes through ParamByName's not-found error.
            if (Borland.Delphi.Units.System.Pos(";", ParamName) != 0)
            {
                List = new TObjectList(false);
                try
                {
                    GetParamList(List, ParamName);
                    result = Borland.Vcl.Units.Variants.VarArrayCreate(new int[] {0, List.Count - 1}, 12);
                    for (I = 0 ; I < List.Count; I++) 
                        VariantHelper.set_Items(result, new int[] {I}, ((TParam)List[I]).Value);
                }
                finally
                {
                    // Freed in finally, so the list is released even when a lookup fails part way.
                    List.Free();
                }
            }
            else
                result = ParamByName(ParamName).Value;
            return result;
        }

        internal void ReadBinaryData(TStream Stream)
        {
            byte[] Buffer = default(byte[]);
            ushort Version = default(ushort);
            TParam NewParam;
            int I;
            int Size;
            // Existing items are cleared first, so the stream's parameters replace the collection
            // rather than extend it.
            Clear();
            // Stream layout: a 2-byte version, where anything above 2 is rejected with
            // SInvalidVersion, then a parameter count. Each parameter follows as a name length and
            // name bytes, one byte each for ParamType and DataType, and a data length and data
            // unless DataType is ftUnknown, then a null flag byte and a bound flag byte. Version 2
            // uses 4-byte counts and lengths; older versions use 2 bytes for the count and data
            // length and 1 byte for the name length.
            Stream.ReadBuffer(ref Version, 2);
            if (Version > 2)
                Borland.Vcl.Units.Db.DatabaseError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SInvalidVersion"), null);
            Size = 0;
            if (Version == 2)
                Stream.ReadBuffer(ref Size, 4);
            else
                Stream.ReadBuffer(ref Size, 2);
            for (I = 0 ; I < Size; I++) 
            {
                NewParam = (object)Add() as TParam;
                int Size_1 = 0;
                if (Version == 2)
                    Stream.ReadBuffer(ref Size_1, 4);
                else
                    Stream.ReadBuffer(ref Size_1, 1);
                // A negative length read from the stream allocates an empty buffer instead of
                // failing at allocation.
                Buffer = new byte[Size_1 < 0 ? 0 : Size_1];
                Stream.ReadBuffer(Buffer, Size_1);
                NewParam.Name = Borland.Delphi.Units.System.StringOf(Buffer);
                Buffer = new byte[1];
                Stream.ReadBuffer(Buffer, 1);
                // The type bytes are written straight into the fields, bypassing the ParamType and
                // DataType setters.
                NewParam.FParamType = (TParamType) Buffer[0];
                Buffer = new byte[1];
                Stream.ReadBuffer(Buffer, 1);
                NewParam.FDataType = (TFieldType) Buffer[0];
                if (NewParam.DataType != TFieldType.ftUnknown)
                {
                    Size_1 = 0;
                    if (Version == 2)
                        Stream.ReadBuffer(ref Size_1, 4);
                    else
                        Stream.ReadBuffer(ref Size_1, 2);
                    Buffer = new byte[Size_1 < 0 ? 0 : Size_1];
                    Stream.ReadBuffer(Buffer, Size_1);
                    // Blob-like types go through SetBlobData with the byte count; every other type
                    // takes the raw buffer through SetData.
                    switch (NewParam.DataType)
                    {
                        case TFieldType.ftBlob:
                        case TFieldType.ftGraphic:
                        case TFieldType.ftFmtMemo:
                        case TFieldType.ftParadoxOle:
                        case TFieldType.ftDBaseOle:
                        case TFieldType.ftTypedBinary:
                        case TFieldType.ftOraBlob:
                        case TFieldType.ftOraClob:
                            
                            NewParam.SetBlobData(Buffer, Size_1);
                            break;
                        default:
                            
                            NewParam.SetData(Buffer);
                            break;
                    }
                }
                // After a zero-length data block the buffer is empty, so it is regrown to hold the
                // single flag bytes that follow.
                if (Buffer.Length < 1)
                    Buffer = new byte[1];
                Stream.ReadBuffer(Buffer, 1);
                // A nonzero null flag overwrites FData with Null after any data was loaded; the
                // next byte sets FBound.
                if (Buffer[0] != 0)
                    NewParam.FData = Borland.Vcl.Units.Variants.Null();
                Stream.ReadBuffer(Buffer, 1);
                NewParam.FBound = Buffer[0] != 0;
            }
        }

        internal void SetParamValue([In] string ParamName, [Variant, In]  object Value)
        {
            int I;
            TObjectList List;
            if (Borland.Delphi.Units.System.Pos(";", ParamName) != 0)
            {
                List = new TObjectList(false);
                try
                {
                    GetParamList(List, ParamName);
                    for (int _I = 0, _end = List.Count - 1; _I <= _end; _I++) 
                    {
                        I = _I;
                        (List[I] as TParam).Value = VariantHelper.get_Items(Value, new int[] {I});
                    }
                }
                finally
                {
                    List.Free();
                }
            }
            else
                ParamByName(ParamName).Value = Value;
        }
        
        internal TParam GetItem(int Index)
        {
            TParam result;
            result = (object)base[Index] as TParam;
            // Indexed access returns ParamRef() of the stored item rather than the item itself;
            // FindParam reads the base items directly and skips that step.
            result = result.ParamRef();
            return result;
        }
        
        internal void SetItem(int Index, TParam Value)
        {
            base.SetItem(Index, Value);
        }

        protected internal override void AssignTo(MarshalByRefObject Dest)
        {
            // A TParams destination takes its copy through its own Assign, with this collection as
            // the source; other destinations fall through to the base.
            if (Dest is TParams)
                (Dest as TParams).Assign(this);
            else
                base.AssignTo(Dest);
        }

        protected internal override void DefineProperties(TFiler Filer)
        {
            base.DefineProperties(Filer);
            // Only a reader is registered for "Data", with no writer, so that binary form is
            // loaded through ReadBinaryData but not written back.
            Filer.DefineBinaryProperty("Data", new TStreamProc(ReadBinaryData), null, false);
        }

        protected internal TDataSet GetDataSet()
        {
            if (FOwner is TDataSet)
                return (object)FOwner as TDataSet; 
            else
                return null;
        }

        protected internal override MarshalByRefObject GetOwner()
        {
            return FOwner;
        }

        protected internal override void Update(TCollectionItem Item)
        {
            int I;
            for (int _I = 0, _end = Count - 1; _I <= _end; _I++) 
            {
                I = _I;
                // Every item's FParamRef is reset whenever the collection reports an update,
                // whichever item changed, before the base update runs.
                this[I].FParamRef = null;
            }
            base.Update(Item);
        }
        
        public void AssignValues(TParams Value)
        {
            int I;
            TParam P;
            for (int _I = 0, _end = Value.Count - 1; _I <= _end; _I++) 
            {
                I = _I;
                // Parameters are matched by name, not by position, through FindParam's
                // case-insensitive search. Names with no match here are skipped, and with
                // duplicate names only the first match receives the copy.
                P = FindParam(Value[I].Name);
                if (P != null)
                    P.Assign(Value[I]);
            }
        }
        
        static TParams()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
        }
        /// <summary>
        /// No owner is set, so GetOwner and GetDataSet return null for this collection.
        /// </summary>
        public TParams() : base(TParam.ParamFactory.Instance)
        {
        }
        
        /// <summary>
        /// Owner is the object the parameters belong to, usually a data set; GetOwner returns it.
        /// </summary>
        public TParams(MarshalByRefObject Owner) : base(TParam.ParamFactory.Instance)
        {
            FOwner = Owner;
        }
        
        public TParams([TAliasType(typeof(TCollectionItem.ItemFactory))] TCollectionItem.ItemFactory ItemClass) : base(ItemClass)
        {
        }
        
        public void AddParam(TParam Value)
        {
            // The parameter's Collection setter does the move into this collection; RemoveParam
            // detaches it the same way by setting null.
            Value.Collection = this;
        }

        public void RemoveParam(TParam Value)
        {
            Value.Collection = null;
        }

        public TParam CreateParam(TFieldType FldType, [In] string ParamName, TParamType ParamType)
        {
            TParam result;
            result = (TParam)Add();
            result.ParamType = ParamType;
            result.Name = ParamName;
            result.DataType = FldType;
            return result;
        }

        public void GetParamList(TObjectList List, [In] string ParamNames)
        {
            int Pos = 1;
            // Pos is 1-based, and the loop ends only once ExtractFieldName has moved Pos past the
            // end, adding one looked-up parameter per name in order. A null or empty name list
            // adds nothing.
            while (Pos <= (ParamNames?.Length ?? 0)) 
                List.Add(ParamByName(Borland.Vcl.Units.Db.ExtractFieldName(ParamNames, ref Pos)));
        }
        
        public bool IsEqual(TParams Value)
        {
            int I;
            // Equal only with the same count and with each pair at the same index equal by
            // TParam.IsEqual, so the same parameters in another order differ. Two empty
            // collections are equal, and the loop stops at the first mismatch.
            bool result = Count == Value.Count;
            if (result)
                for (int _I = 0, _end = Count - 1; _I <= _end; _I++) 
                {
                    I = _I;
                    result = (this[I] as TParam).IsEqual(Value[I]);
                    if (!result)
                        break;
                }
            return result;
        }

        
        public string ParseSQL(string SQL, bool DoCreate)
        {
            int I;
            char C;
            System.Text.StringBuilder SB = new System.Text.StringBuilder(SQL);
            int Len;
            string result = SQL;
            if (DoCreate)
                Clear();
            Len = SQL?.Length ?? 0;
            if (Len != 0)
            {
                I = 1;
                int StartPos;
                bool InQuote = false;
                bool IsQuoted = false;
                do {
                    C = (char) SB[I - 1];
                    // A ':' outside a literal, not at the very end and not followed by another
                    // ':', starts a parameter name.
                    if (C == ':' && !InQuote && I <= Len - 1 && SB[I] != ':')
                    {
                        StartPos = I;
                        // The name runs until NameDelimiter accepts a character outside a literal,
                        // or until the end of the text is reached.
                        while (C != '\0' && I < Len && (InQuote || ! Units.Db.NameDelimiter(C)))
                        {
                            I++;
                            C = (char) SB[I - 1];
                            if (Units.Db.IsLiteral(C))
                            {
                                InQuote = !InQuote;
                                // A literal directly after the colon marks the name as quoted, so
                                // UnpackQuotedParam strips the quotes.
                                if (I == StartPos + 1)
                                    IsQuoted = true;
                            }
                        }
                        if (I == Len && !Units.Db.NameDelimiter(C))
                            I++;
                        string ParamName;
                        if (IsQuoted)
                        {
                            ParamName = UnpackQuotedParam(SB, StartPos + 1, I);
                            IsQuoted = false;
                        }
                        else
                            ParamName = SB.ToString(StartPos, I - StartPos - 1);
                        if (DoCreate)
                            (Add() as TParam).Name = ParamName;
                        SB.Remove(StartPos - 1, I - StartPos);
                        SB.Insert(StartPos - 1, '?');
                        Len -= I - StartPos - 1;
                        I = StartPos + 1;
                    }
                    else
                        if (C == ':' && !InQuote && I <= Len - 1 && SB[I] == ':')
                    {
                        // A doubled "::" collapses to one ':' and is not taken as a parameter; the
                        // I++ below steps past the remaining colon.
                        SB.Remove(I - 1, 1);
                        Len--;
                    }
                    else
                        if (Units.Db.IsLiteral(C))
                        InQuote = !InQuote;
                    I++;
                } while (!(C == '\0' || I > Len));
                result = SB.ToString();
            }
            return result;
        }
        
        public TParam ParamByName([In] string Value)
        {
            TParam result;
            result = FindParam(Value);
            // If DatabaseErrorFmt returns, the result is null. The owning data set, if any, is
            // passed along with the SParameterNotFound message.
            if (result == null)
                Borland.Vcl.Units.Db.DatabaseErrorFmt(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SParameterNotFound"), new object[] {Value}, GetDataSet());
            return result;
        }

        public TParam FindParam([In] string Value)
        {
            TParam result;
            for (int _I = 0, _end = Count - 1; _I <= _end; _I++) 
            {
                int I = _I;
                result = (object)base[I] as TParam;
                string S = result.Name;
                // SysUtils.CompareText compares case-insensitively, so "ID" and "id" match; the
                // first matching item wins, and no match gives null.
                if (SysUtils.CompareText(S, Value) == 0)
                    return result;
            }
            return null;
        }
        
        [IndexerName("Items")]
        [Browsable(false)]
        public TParam this[int Index]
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
        
        [SpecialName]
        [return: Variant]
        public object get_ParamValues([In] string ParamName)
        {
            return GetParamValue(ParamName);
        }

        [SpecialName]
        public void set_ParamValues([In] string ParamName, [Variant, In] object Value)
        {
            SetParamValue(ParamName, Value);
        }

        private static string UnpackQuotedParam(System.Text.StringBuilder SB, int StartPos, int EndPos)
        {
            string result;
            // StartPos is the 1-based position of the character after the colon; when that is a
            // literal, the copy starts just past it. For :"a b" scanned to EndPos 7, the copy is a
            // b" and the trailing literal is removed below, leaving a b.
            if (Borland.Vcl.Units.Db.IsLiteral(SB[StartPos - 1]))
            {
                result = SB.ToString(StartPos, EndPos - StartPos - 1);
            }
            else
            {
                result = SB.ToString(StartPos - 1, EndPos - StartPos);
            }
            // A trailing literal is dropped by keeping the first Length - 1 characters.
            if (Borland.Vcl.Units.Db.IsLiteral((char)result[(result?.Length ?? 0) - 1]))
            {
                int N = (result?.Length ?? 0) - 1;
                if (result == null)
                    result = string.Empty;
                if (N > result.Length)
                    result = result.PadRight(N);
                else
                    result = result.Substring(0, N);
            }
            return result;
        }
        
        [CLSCompliant(false)]
        [ComVisible(false)]
        public class MetaTParams : TCollection.MetaTCollection
        {
            /// <summary>
            /// Factory for TParams. Its static constructor forces TParams' class constructor, which
            /// in turn runs the Db unit's, and each Create overload matches one TParams
            /// constructor.
            /// </summary>
            public static MetaTParams Instance = new MetaTParams();
            public MetaTParams()
            {
                FInstanceTypeHandle = typeof(TParams).TypeHandle;
                FClassParent = TCollection.MetaTCollection.Instance;
            }
            static MetaTParams()
            {
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TParams).TypeHandle);
            }
            public virtual object Create(MarshalByRefObject Owner)
            {
                return new TParams(Owner);
            }
            public virtual object Create()
            {
                return new TParams();
            }
            public virtual object Create([Borland.Delphi.TAliasType(typeof(TCollectionItem.ItemFactory))] TCollectionItem.ItemFactory ItemClass)
            {
                return new TParams(ItemClass);
            }
        }
    }
}
