/*
 * Defines data set field classes: a 64-bit integer field, composite object fields (ADT, array,
 * reference) built on a list of child fields, a GUID text field, an SQL time-stamp field and a
 * UTF-16 memo blob field, plus a default screen object that only stores a cursor and a title. The
 * scalar fields read through a GetValue helper and write through SetData. When the data set is
 * managed they pass a boxed object; otherwise they pass a temporary unmanaged buffer that is freed
 * in a finally block. The As... getters and setters of each class funnel into one typed getter and
 * one typed setter. Object fields keep their children in an owned TFields list and expose their
 * value as an array of child values. Each field class has a nested metaclass whose singleton links
 * to its parent metaclass and builds instances through CreateInstance, and each field class's
 * static constructor runs the Db unit's class constructor.
 */
#pragma warning disable
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Permissions;
using System.Security.Principal;
using System.Text;
using System.Reflection;
using Borland.Delphi;
using Borland.Vcl;

namespace Borland.Vcl
{
    [TUnitName("Borland.Vcl.Db")]
    public partial class TLargeintField : TNumericField
    {
        /// <summary>
        /// Inclusive bounds used by SetAsLargeint; when both are 0 no range check is made at all.
        /// </summary>
        internal long FMinValue;
        internal long FMaxValue;
        /// <summary>
        /// Inclusive check: with Min 1 and Max 100, a Value of 150 calls RangeError with 150.0, 1.0
        /// and 100.0, while 1 and 100 themselves pass.
        /// </summary>
        internal void CheckRange(long Value, long Min, long Max)
        {
            double f = default, l = default, p = default;
            // Value and both bounds are converted to double only for the RangeError call; the
            // comparison itself is done on the long values.
            if (Value < Min || Value > Max) RangeError(!double.IsInfinity(f = (double)Value) ? f : throw new OverflowException(), !double.IsInfinity(l = (double)Min) ? l : throw new OverflowException(), !double.IsInfinity(p = (double)Max) ? p : throw new OverflowException());
        }
        /// <summary>
        /// A null field reads as 0.0, because GetAsLargeint returns 0 when GetValue finds no data.
        /// </summary>
        protected internal override double GetAsFloat()
        {
            double f = default;
            return !double.IsInfinity(f = (double)GetAsLargeint()) ? f : throw new OverflowException();
        }
        /// <summary>
        /// A null field reads as 0; otherwise the long is cast to int.
        /// </summary>
        protected internal override int GetAsInteger()
        {
            long f = default;
            if (this.GetValue(ref f)) return (int)f;
            else return 0;
        }
        /// <summary>
        /// GetValue leaves f untouched when it reports no data, so the explicit reset keeps the
        /// null result at 0.
        /// </summary>
        protected internal long GetAsLargeint()
        {
            long f = default;
            if (!this.GetValue(ref f)) f = 0L;
            return f;
        }
        /// <summary>
        /// A null field gives empty text; otherwise the plain decimal digits, with no display or
        /// edit format applied.
        /// </summary>
        protected internal override string GetAsString()
        {
            long f = default;
            if (this.GetValue(ref f)) return Convert.ToString(f);
            else return "";
        }
        /// <summary>
        /// A null field gives the Variants Null value; otherwise a boxed long, which is exactly the
        /// type SetVarValue unboxes.
        /// </summary>
        [return: Variant]
        protected internal override object GetAsVariant()
        {
            object f;
            if (IsNull)
            {
                f = Borland.Vcl.Units.Variants.Null();
            }
            else
            {
                f = (object)this.GetAsLargeint();
            }
            return f;
        }
        /// <summary>
        /// Eight bytes, matching the ReadInt64 and WriteInt64 buffers used by GetValue and
        /// SetAsLargeint.
        /// </summary>
        protected internal override int GetDataSize() => 8;
        protected internal override int GetDefaultWidth() => 15;
        protected internal override void GetText(ref string Text, bool DisplayText)
        {
            long f = default;
            double p = default;
            if (this.GetValue(ref f))
            {
                string l;
                // Edit text (DisplayText false) uses EditFormat but falls back to DisplayFormat
                // when EditFormat is empty; display text always uses DisplayFormat.
                if (DisplayText || Borland.Delphi.Units.System.CompareStrings(FEditFormat, "") == 0) l = FDisplayFormat;
                else l = FEditFormat;
                // With no format the digits come from Convert.ToString; otherwise FormatFloat
                // formats the value as a double, e.g. format "#,##0" turns 1234567 into 1,234,567
                // under a comma thousands separator.
                if (Borland.Delphi.Units.System.CompareStrings(l, "") == 0) Text = Convert.ToString(f);
                else Text = Borland.Vcl.Units.SysUtils.FormatFloat(l, !double.IsInfinity(p = (double)f) ? p : throw new OverflowException());
            }
            else Text = "";
        }
        /// <summary>
        /// Returns GetData's result and sets Value only when that result is true, so callers preset
        /// the value they want for the null case.
        /// </summary>
        protected internal bool GetValue(ref long Value)
        {
            bool f;
            if (this.IsManaged)
            {
                object l;
                f = this.GetData(out l, true);
                if (f)
                {
                    Value = (long)l;
                }
            }
            else
            {
                // The unmanaged path allocates an 8-byte buffer for GetData to fill and reads the
                // long back from it; the finally block frees the buffer even when GetData throws.
                IntPtr p = Marshal.AllocHGlobal(8);
                try
                {
                    f = this.GetData(p, true);
                    if (f)
                    {
                        Value = Marshal.ReadInt64(p);
                    }
                }
                finally
                {
                    Marshal.FreeHGlobal(p);
                }
            }
            return f;
        }
        /// <summary>
        /// Math.Round uses banker's rounding by default, so 2.5 stores 2 and 3.5 stores 4; the
        /// checked cast throws OverflowException for values outside the long range.
        /// </summary>
        protected internal override void SetAsFloat(double Value) => SetAsLargeint(checked((long)Math.Round(Value)));
        /// <summary>
        /// The int widens to long without loss, so integer writes get the same range check as any
        /// other write.
        /// </summary>
        protected internal override void SetAsInteger(int Value) => SetAsLargeint(Value);
        /// <summary>
        /// Every typed setter of this class ends here, so the range check and the managed/unmanaged
        /// choice apply to float, integer, string and variant writes alike.
        /// </summary>
        protected internal void SetAsLargeint(long Value)
        {
            // A single non-zero bound turns checking on: MinValue 0 with MaxValue 10 rejects 11
            // and also rejects -1.
            if (FMinValue != 0L || FMaxValue != 0L)
            {
                CheckRange(Value, FMinValue, FMaxValue);
            }
            // This choice reads DataSet.IsManaged, while GetValue reads the field's own IsManaged.
            if (DataSet.IsManaged)
            {
                this.SetData((object)Value, true);
            }
            else
            {
                // The long is written into a temporary 8-byte unmanaged buffer that SetData reads,
                // and the buffer is freed in finally.
                IntPtr f = Marshal.AllocHGlobal(8);
                try
                {
                    Marshal.WriteInt64(f, Value);
                    this.SetData(f, true);
                }
                finally
                {
                    Marshal.FreeHGlobal(f);
                }
            }
        }
        protected internal override void SetAsString([In] string Value)
        {
            // Empty text clears the field to null instead of storing 0.
            if (Borland.Delphi.Units.System.CompareStrings(Value, "") == 0) Clear();
            else
            {
                // Any exception from parsing or from SetAsLargeint, a range error included, is
                // reported as the invalid-integer message naming the text and DisplayName.
                try
                {
                    SetAsLargeint(Convert.ToInt64(Value));
                }
                catch (Exception r)
                {
                    // A non-Exception object thrown by other code arrives wrapped in
                    // RuntimeWrappedException, so it is unwrapped to record the object that was
                    // actually thrown.
                    object l = r is RuntimeWrappedException wrappedException ? wrappedException.WrappedException : r;
                    // CurrentException holds the caught object during the DatabaseErrorFmt call.
                    Borland.Delphi.Units.System.CurrentException = l;
                    string p = Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SInvalidIntegerValue");
                    object[] f = new object[2];
                    f[0] = (object)Value;
                    f[1] = (object)DisplayName;
                    Borland.Vcl.Units.Db.DatabaseErrorFmt(p, f, null);
                    Borland.Delphi.Units.System.CurrentException = null;
                }
            }
        }
        /// <summary>
        /// Value must be a boxed long; unboxing a boxed int or double here throws
        /// InvalidCastException.
        /// </summary>
        protected internal override void SetVarValue([In, Variant] object Value)
        {
            SetAsLargeint((long)Value);
        }
        /// <summary>
        /// AsLargeInt and Value are two names for the same getter and setter.
        /// </summary>
        [Browsable(false)]
        public long AsLargeInt { get => GetAsLargeint(); set => SetAsLargeint(value); }
        [Browsable(false)]
        public long Value { get => GetAsLargeint(); set => SetAsLargeint(value); }
        /// <summary>
        /// The bound setters only store the value; the current field value is not re-checked
        /// against a new bound.
        /// </summary>
        [Browsable(true), DefaultValue(0L)]
        public long MaxValue { get => FMaxValue; set => FMaxValue = value; }
        [Browsable(true), DefaultValue(0L)]
        public long MinValue { get => FMinValue; set => FMinValue = value; }
        public TLargeintField(System.ComponentModel.Component AOwner) : base(AOwner)
        {
            SetDataType(TFieldType.ftLargeint);
            // These characters limit what may be typed into the field: digits and a sign.
            ValidChars = Borland.Vcl.Units.Db.CharSet("+-0123456789");
        }
        /// <summary>
        /// Running the Db unit's class constructor first makes its initialization happen before
        /// this class is used.
        /// </summary>
        static TLargeintField() => RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
        /// <summary>
        /// Metaclass for TLargeintField: its singleton names the instance type and links to its
        /// parent metaclass.
        /// </summary>
        [CLSCompliant(false), ComVisible(false)]
        public class TLargeintFieldClass : TNumericField.TNumericFieldMeta
        {
            public TLargeintFieldClass()
            {
                FInstanceTypeHandle = typeof(TLargeintField).TypeHandle;
                FClassParent = TNumericField.TNumericFieldMeta.Instance;
            }
            /// <summary>
            /// Creates the singleton InstanceRef, then runs TLargeintField's static constructor,
            /// which in turn runs the Db unit's.
            /// </summary>
            static TLargeintFieldClass()
            {
                InstanceRef = new Borland.Vcl.TLargeintField.TLargeintFieldClass();
                RuntimeHelpers.RunClassConstructor(typeof(TLargeintField).TypeHandle);
            }
            public new static TLargeintField.TLargeintFieldClass InstanceRef;
            /// <summary>
            /// Lets code that holds only the metaclass build a field for a given owner.
            /// </summary>
            public override object CreateInstance(System.ComponentModel.Component AOwner) => new TLargeintField(AOwner);
        }
    }
}

namespace Borland.Vcl
{
    /// <summary>
    /// A field made of child fields (ADT, array, nested dataset, reference). The children live in
    /// FOwnedFields; FFields is the list in use, which a nested dataset field may point at its
    /// dataset's Fields instead.
    /// </summary>
    [TUnitName("Borland.Vcl.Db")]
    public class TObjectField : TField
    {
        /// <summary>
        /// new hides the base field of the same name; the members here use this one, which starts
        /// out as an alias of FOwnedFields.
        /// </summary>
        internal new TFields FFields;
        internal TFields FOwnedFields;
        internal string FObjectType;
        internal bool FUnNamed;
        /// <summary>
        /// Cached count of all nested child fields; 0 means not counted yet (see TADTField).
        /// </summary>
        internal int FTotalSize;

        /// <summary>
        /// The owned list is created with no owner, and FFields is aimed at it, so an object field
        /// starts out owning and using the same children.
        /// </summary>
        public TObjectField(System.ComponentModel.Component AOwner) : base(AOwner)
        {
            FOwnedFields = new TFields(null);
            FFields = FOwnedFields;
        }

        /// <summary>
        /// The owned child fields go with this field.
        /// </summary>
        public override void Dispose()
        {
            // The Disposed_ guard makes a second Dispose do nothing; base disposal runs first, and
            // setting FOwnedFields to null afterwards keeps the children from being disposed
            // twice.
            if (!Disposed_)
            {
                base.Dispose();
                if (FOwnedFields != null)
                {
                    FOwnedFields.Dispose();
                    FOwnedFields = null;
                }
            }
        }

        /// <summary>
        /// Virtual so that a subclass can supply another list; FieldCount, Fields, the indexer and
        /// the variant conversion go through it, while SetFieldKind, GetChildren and SetDataSet use
        /// FOwnedFields directly.
        /// </summary>
        protected internal virtual TFields GetFields() => FFields;

        protected internal int GetFieldCount() => GetFields().Count;

        /// <summary>
        /// Index is passed straight to the list with no check here.
        /// </summary>
        [return: Variant]
        protected internal virtual object GetFieldValue(int Index) => GetFields()[Index].Value;

        protected internal virtual void SetFieldValue(int Index, [In, Variant] object Value) => GetFields()[Index].Value = Value;

        internal void SetUnNamed(bool Value) => FUnNamed = Value;

        internal void ReadUnNamed(TReader Reader) => SetUnNamed(Reader.ReadBoolean());

        /// <summary>
        /// Writes the UnNamed property value; ReadUnNamed restores it through SetUnNamed.
        /// </summary>
        internal void WriteUnNamed(TWriter Writer) => Writer.WriteBoolean(UnNamed);

        /// <summary>
        /// UnNamed is streamed when it differs from the ancestor's, or, with no ancestor, when set.
        /// </summary>
        protected internal override void DefineProperties(TFiler Filer)
        {
            base.DefineProperties(Filer);
            bool Stored;
            // The ancestor is cast to TObjectField, so an inherited form must hold a field of this
            // kind at that position.
            if (Filer.Ancestor != null)
                Stored = UnNamed != ((TObjectField)Filer.Ancestor).UnNamed;
            else
                Stored = UnNamed;
            Filer.DefineProperty("UnNamed", new TReaderProc(ReadUnNamed), new TWriterProc(WriteUnNamed), Stored);
        }

        /// <summary>
        /// The child list knows the data set, for its name checks and error messages.
        /// </summary>
        protected internal override void SetDataSet(TDataSet ADataSet)
        {
            // The child list receives the data set before the base setter runs.
            FOwnedFields.FDataSet = ADataSet;
            base.SetDataSet(ADataSet);
        }

        protected internal override void SetParentField(TObjectField AField)
        {
            base.SetParentField(AField);
            // DataSet is read again after reparenting and copied into the child list, so the
            // children follow the data set the field reports after the base call.
            FOwnedFields.FDataSet = DataSet;
        }

        /// <summary>
        /// Children are always of the same kind as their object field.
        /// </summary>
        protected internal override void SetFieldKind(TFieldKind Value)
        {
            base.SetFieldKind(Value);
            // Only owned children change kind; if FFields points at another list, those fields
            // keep their own kind.
            for (int I = 0; I < FOwnedFields.Count; I++)
                FOwnedFields[I].FieldKind = Value;
        }

        protected internal override void GetChildren(TGetChildProc Proc, System.ComponentModel.Component Root)
        {
            for (int I = 0; I < FOwnedFields.Count; I++)
            {
                TField Field = FOwnedFields[I];
                // Only children whose Owner is Root are passed to Proc; children owned by another
                // component are skipped.
                if (object.Equals(TComponentHelper.get_Owner(Field), Root))
                    Proc(Field);
            }
        }

        protected internal override void SetChildOrder(System.ComponentModel.Component Child, int Order)
        {
            TField F = (TField)Child;
            // A child that is not in FFields is ignored; otherwise its Index becomes Order.
            if (FFields.IndexOf(F) >= 0)
                F.set_Index(Order);
        }

        /// <summary>
        /// The value is an array holding each child's value, or null when the field is null.
        /// </summary>
        [return: Variant]
        protected internal override object GetAsVariant()
        {
            if (IsNull)
                return null;
            // Goes through GetFieldCount and GetFieldValue so that a subclass's list and value
            // access apply, e.g. two children holding 7 and "x" give object[] {7, "x"}.
            object[] Result = new object[GetFieldCount()];
            for (int I = 0; I < Result.Length; I++)
                Result[I] = GetFieldValue(I);
            return Result;
        }

        /// <summary>
        /// Value must be an array with one element per child field.
        /// </summary>
        protected internal override void SetVarValue([In, Variant] object Value)
        {
            // A value that is not an object array throws InvalidCastException here; a shorter
            // array throws IndexOutOfRangeException in the loop, and extra elements are ignored.
            object[] Values = (object[])Value;
            for (int I = 0; I < GetFieldCount(); I++)
                SetFieldValue(I, Values[I]);
        }

        /// <summary>
        /// With its own children, the text lists their texts in parentheses, e.g. "(1, abc)";
        /// otherwise it is the class description.
        /// </summary>
        protected internal override string GetAsString()
        {
            // object.Equals compares the list references, so children are listed only while
            // FFields is still the owned list and holds at least one field.
            if (object.Equals(FFields, FOwnedFields) && FFields.Count > 0)
            {
                string Result = "";
                for (int I = 0; I < FFields.Count; I++)
                {
                    if (I > 0)
                        Result = Result + Borland.Vcl.Units.SysUtils.ListSeparator + " ";
                    Result = Result + FFields[I].AsString;
                }
                return "(" + Result + ")";
            }
            return base.GetAsString();
        }

        [Browsable(false)]
        public int FieldCount => GetFieldCount();

        [Browsable(false)]
        public TFields Fields => GetFields();

        /// <summary>
        /// Reads and writes the child value at Index through the same virtual methods, so a
        /// subclass's rerouting applies here as well.
        /// </summary>
        public object this[int Index] { [return: Variant] get => GetFieldValue(Index); [param: In, Variant] set => SetFieldValue(Index, value); }

        [Browsable(false)]
        public bool UnNamed => FUnNamed;

        [Browsable(true)]
        public string ObjectType { get => FObjectType; set => FObjectType = value; }

        static TObjectField() => RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);

        [CLSCompliant(false), ComVisible(false)]
        public class TObjectFieldClass : TField.TFieldClass
        {
            /// <summary>
            /// The singleton is created by the static constructor; the metaclasses of TADTField and
            /// TArrayField use it as their FClassParent.
            /// </summary>
            public static TObjectField.TObjectFieldClass Instance;
            public TObjectFieldClass()
            {
                FInstanceTypeHandle = typeof(TObjectField).TypeHandle;
                FClassParent = TField.TFieldClass.ClassRef;
            }
            static TObjectFieldClass()
            {
                Instance = new TObjectField.TObjectFieldClass();
                RuntimeHelpers.RunClassConstructor(typeof(TObjectField).TypeHandle);
            }
            /// <summary>
            /// The size of an object field is its child count, so any size is accepted.
            /// </summary>
            protected internal override void CheckTypeSize(int Value)
            {
            }
            public override object CreateInstance(System.ComponentModel.Component AOwner) => new TObjectField(AOwner);
        }
    }
}

namespace Borland.Vcl
{
    /// <summary>
    /// Object field whose size is the number of fields in its whole child tree. The count is made
    /// lazily and made again after the child list changes.
    /// </summary>
    [TUnitName("Borland.Vcl.Db")]
    public class TADTField : TObjectField
    {
        /// <summary>
        /// OnChange handler: zeroing the cache makes the next GetSize call recount.
        /// </summary>
        internal void FieldsChanged(object Sender) => FTotalSize = 0;
        protected internal override int GetSize()
        {
            // 0 doubles as "not counted", so an ADT with no children recounts on every call; the
            // tally adds into FTotalSize, which is 0 at this point.
            if (FTotalSize == 0) TallyTotalSize(FFields, ref FTotalSize);
            return FTotalSize;
        }
        public TADTField(System.ComponentModel.Component AOwner) : base(AOwner)
        {
            // FFields is still the owned list in the constructor, so this hook watches the owned
            // children.
            FFields.set_OnChange(new TNotifyEvent(FieldsChanged));
            SetDataType(TFieldType.ftADT);
        }
        static TADTField() => RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
        /// <summary>
        /// Adds this level's count, then recurses into each ftADT child. For example, children A, B
        /// (an ADT with 2 children) and C give 3 + 2 = 5, and array or reference children count as
        /// one each.
        /// </summary>
        private static void TallyTotalSize(TFields Fields, ref int TotalSize)
        {
            TotalSize = TotalSize + Fields.Count;
            int p = 0;
            int f;
            int l = Fields.Count - 1;
            f = p;
            // The loop runs f from 0 to Count-1; the check skips an empty list, and l is raised by
            // one to act as the do-while stop value.
            if (l >= f)
            {
                l++;
                do
                {
                    // The cast assumes any child whose DataType is ftADT is a TADTField; its
                    // Fields list is the one descended.
                    if (Fields[f].DataType == TFieldType.ftADT) TallyTotalSize(((TADTField)Fields[f]).Fields, ref TotalSize);
                    f++;
                } while (f != l);
            }
        }
        [CLSCompliant(false), ComVisible(false)]
        public class TADTFieldClass : TObjectField.TObjectFieldClass
        {
            public TADTFieldClass()
            {
                FInstanceTypeHandle = typeof(TADTField).TypeHandle;
                // Reading TObjectFieldClass.Instance runs that class's static constructor first,
                // so the parent singleton exists before it is linked here.
                FClassParent = TObjectField.TObjectFieldClass.Instance;
            }
            static TADTFieldClass()
            {
                InstanceRef = new Borland.Vcl.TADTField.TADTFieldClass();
                RuntimeHelpers.RunClassConstructor(typeof(TADTField).TypeHandle);
            }
            public new static TADTField.TADTFieldClass InstanceRef;
            public override object CreateInstance(System.ComponentModel.Component AOwner) => new TADTField(AOwner);
        }
    }
}

namespace Borland.Vcl
{
    /// <summary>
    /// Object field whose element count is held in Size, 10 by default.
    /// </summary>
    [TUnitName("Borland.Vcl.Db")]
    public class TArrayField : TObjectField
    {
        protected internal override void Bind(bool Binding)
        {
            base.Bind(Binding);
            // When the data set uses sparse arrays, the child list's FSparseFields is set to the
            // element count; this runs for both values of Binding.
            if (DataSet.SparseArrays) FFields.FSparseFields = FSize;
        }
        protected internal override void SetSize(int Value)
        {
            // CheckInactive runs before the new size is stored; no size check is made on the
            // value.
            CheckInactive();
            FSize = Value;
        }
        public TArrayField(System.ComponentModel.Component AOwner) : base(AOwner)
        {
            this.SetDataType(TFieldType.ftArray);
            // Set through the property, so even the constructor goes through SetSize and its
            // CheckInactive call.
            Size = 10;
        }
        /// <summary>
        /// Hidden from browsing; it reads and writes the inherited Size.
        /// </summary>
        [Browsable(false)]
        public new int Size { get => base.Size; set => base.Size = value; }
        static TArrayField() => RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
        [CLSCompliant(false), ComVisible(false)]
        public class TArrayFieldClass : TObjectField.TObjectFieldClass
        {
            public TArrayFieldClass()
            {
                FInstanceTypeHandle = typeof(TArrayField).TypeHandle;
                FClassParent = TObjectField.TObjectFieldClass.Instance;
            }
            static TArrayFieldClass()
            {
                InstanceRef = new Borland.Vcl.TArrayField.TArrayFieldClass();
                RuntimeHelpers.RunClassConstructor(typeof(TArrayField).TypeHandle);
            }
            public new static TArrayField.TArrayFieldClass InstanceRef;
            public override object CreateInstance(System.ComponentModel.Component AOwner) => new TArrayField(AOwner);
        }
    }
}

namespace Borland.Vcl
{
    /// <summary>
    /// Data set field whose value is handled as a raw byte array.
    /// </summary>
    [TUnitName("Borland.Vcl.Db")]
    public class TReferenceField : TDataSetField
    {
        internal string FReferenceTableName;
        [return: Variant]
        protected internal override object GetAsVariant()
        {
            object f = this.GetAsByteArray();
            return f;
        }
        /// <summary>
        /// The data buffer is the declared Size plus two bytes, e.g. Size 16 gives 18.
        /// </summary>
        protected internal override int GetDataSize() => FSize + 2;
        protected internal override void SetVarValue([In, Variant] object Value)
        {
            // Only a byte[] is accepted; any other value, null included, raises the
            // invalid-byte-array error naming DisplayName.
            if (Value is byte[]) this.SetAsByteArray(Value as byte[]);
            else
            {
                string l = Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SInvalidVarByteArray");
                object[] f = new object[1];
                f[0] = (object)DisplayName;
                Borland.Vcl.Units.Db.DatabaseErrorFmt(l, f, null);
            }
        }
        public TReferenceField(System.ComponentModel.Component AOwner) : base(AOwner) => this.SetDataType(TFieldType.ftReference);
        public override void Assign(System.MarshalByRefObject Source)
        {
            // Assigning from a data set copies from its first field, Fields[0], instead of from
            // the data set itself.
            if (Source is TDataSet) base.Assign(((TDataSet)Source).Fields[0]);
            else base.Assign(Source);
        }
        [Browsable(true)]
        public string ReferenceTableName { get => FReferenceTableName; set => FReferenceTableName = value; }
        /// <summary>
        /// Shown for browsing again, with a default of 0.
        /// </summary>
        [Browsable(true), DefaultValue(0)]
        public new int Size { get => base.Size; set => base.Size = value; }
        static TReferenceField() => RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
        [CLSCompliant(false), ComVisible(false)]
        public class TReferenceFieldClass : TDataSetField.TDataSetFieldClass
        {
            public TReferenceFieldClass()
            {
                FInstanceTypeHandle = typeof(TReferenceField).TypeHandle;
                FClassParent = TDataSetField.TDataSetFieldClass.Instance;
            }
            static TReferenceFieldClass()
            {
                InstanceRef = new Borland.Vcl.TReferenceField.TReferenceFieldClass();
                RuntimeHelpers.RunClassConstructor(typeof(TReferenceField).TypeHandle);
            }
            public new static TReferenceField.TReferenceFieldClass InstanceRef;
            public override object CreateInstance(System.ComponentModel.Component AOwner) => new TReferenceField(AOwner);
        }
    }
}

namespace Borland.Vcl
{
    /// <summary>
    /// String field that holds a GUID as its 38-character braced text and converts it to and from
    /// System.Guid.
    /// </summary>
    [TUnitName("Borland.Vcl.Db")]
    public class TGuidField : TStringField
    {
        protected internal Guid GetAsGuid()
        {
            string f = this.GetAsString();
            // Non-empty text is parsed by the Guid constructor, which throws FormatException on
            // malformed text; empty text returns the fixed Guid below instead of parsing.
            if (Borland.Delphi.Units.System.CompareStrings(f, "") != 0) return new Guid(f);
            else return new Guid("00000000-0000-0000-0000-000000000000");
        }
        protected internal override int GetDefaultWidth() => 38;
        protected internal void SetAsGuid([In] Guid Value)
        {
            Guid f = Value;
            // Guid.ToString("B") gives the 38-character hyphenated form in braces.
            string l = f.ToString("B");
            this.SetAsString(l);
        }
        public TGuidField(System.ComponentModel.Component AOwner) : base(AOwner)
        {
            // 38 matches the "B" form: 32 hex digits, 4 hyphens and 2 braces.
            Size = 38;
            this.SetDataType(TFieldType.ftGuid);
        }
        [Browsable(false)]
        public Guid AsGuid { get => GetAsGuid(); [param: In] set => SetAsGuid(value); }
        static TGuidField() => RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
        [CLSCompliant(false), ComVisible(false)]
        public class TGuidFieldClass : TStringField.MetaTStringField
        {
            public TGuidFieldClass()
            {
                FInstanceTypeHandle = typeof(TGuidField).TypeHandle;
                FClassParent = TStringField.MetaTStringField.Instance;
            }
            static TGuidFieldClass()
            {
                InstanceRef = new Borland.Vcl.TGuidField.TGuidFieldClass();
                RuntimeHelpers.RunClassConstructor(typeof(TGuidField).TypeHandle);
            }
            public new static TGuidField.TGuidFieldClass InstanceRef;
            protected internal override void CheckTypeSize(int Value)
            {
                // Any size other than 38 raises the invalid-field-size error.
                if (Value != 38) Borland.Vcl.Units.Db.DatabaseError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SInvalidFieldSize"), null);
            }
            public override object CreateInstance(System.ComponentModel.Component AOwner) => new TGuidField(AOwner);
        }
    }
}

namespace Borland.Vcl
{
    /// <summary>
    /// Field holding a TSQLTimeStamp structure. Date-time, float, text and variant access all pass
    /// through GetValue and SetAsSQLTimeStamp.
    /// </summary>
    [TUnitName("Borland.Vcl.Db")]
    public class TSQLTimeStampField : TField
    {
        /// <summary>
        /// The field's own display format; SetDisplayFormat calls PropertyChanged only when the
        /// text actually changes.
        /// </summary>
        internal string FDisplayFormat;
        /// <summary>
        /// Uses the same managed/unmanaged split as TLargeintField.GetValue. The buffer is sized by
        /// Marshal.SizeOf of the struct and read back with PtrToStructure, and Value is untouched
        /// when GetData returns false.
        /// </summary>
        internal bool GetValue(ref TSQLTimeStamp Value)
        {
            bool f;
            IntPtr l;
            if (this.IsManaged)
            {
                object p;
                f = this.GetData(out p, true);
                if (f)
                {
                    Value = (TSQLTimeStamp)p;
                }
            }
            else
            {
                l = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(TSQLTimeStamp)));
                try
                {
                    // This path passes false as GetData's second argument, just as
                    // SetAsSQLTimeStamp does for SetData.
                    f = this.GetData(l, false);
                    if (f)
                    {
                        Value = (TSQLTimeStamp)Marshal.PtrToStructure(l, typeof(TSQLTimeStamp));
                    }
                }
                finally
                {
                    Marshal.FreeHGlobal(l);
                }
            }
            return f;
        }
        internal void SetDisplayFormat([In] string Value)
        {
            if (Borland.Delphi.Units.System.CompareStrings(FDisplayFormat, Value) != 0)
            {
                FDisplayFormat = Value;
                this.PropertyChanged(false);
            }
        }
        /// <summary>
        /// Copies Marshal.SizeOf(TSQLTimeStamp) bytes one at a time from Source to Dest, so both
        /// blocks must hold at least that many bytes.
        /// </summary>
        protected internal override void CopyData(IntPtr Source, IntPtr Dest)
        {
            int p = 0;
            int f;
            int l = Marshal.SizeOf(typeof(TSQLTimeStamp)) - 1;
            f = p;
            if (l >= f)
            {
                l++;
                do
                {
                    Marshal.WriteByte(Dest, f, Marshal.ReadByte(Source, f));
                    f++;
                } while (f != l);
            }
        }
        protected internal override TSQLTimeStamp GetAsSqlTimeStamp()
        {
            TSQLTimeStamp f = default;
            // A null field gives TSQLTimeStamp.Empty() rather than the default struct.
            if (!this.GetValue(ref f)) f = TSQLTimeStamp.Empty();
            return f;
        }
        protected internal override Borland.Delphi.TDateTime GetAsDateTime()
        {
            TSQLTimeStamp f = default;
            // A null field reads as date-time 0, and SetAsDateTime treats 0 as Clear, so writing
            // back a value read from a null field keeps it null.
            if (!this.GetValue(ref f)) return (Borland.Delphi.TDateTime)0;
            else return (Borland.Delphi.TDateTime)f;
        }
        /// <summary>
        /// The numeric value of the date-time, and 0 for a null field.
        /// </summary>
        protected internal override double GetAsFloat() => (double)this.GetAsDateTime();
        /// <summary>
        /// Asks for edit text (DisplayText false), so DisplayFormat never affects this string.
        /// </summary>
        protected internal override string GetAsString()
        {
            string f = default;
            this.GetText(ref f, false);
            return f;
        }
        [return: Variant]
        protected internal override object GetAsVariant()
        {
            TSQLTimeStamp f = default;
            if (this.GetValue(ref f)) return Borland.Vcl.Units.SqlTimSt.VarSQLTimeStampCreate(f);
            else return Borland.Vcl.Units.Variants.Null();
        }
        /// <summary>
        /// unsafe is required to take sizeof of the struct.
        /// </summary>
        protected internal override unsafe int GetDataSize() => sizeof(TSQLTimeStamp);
        /// <summary>
        /// Twice DataSize plus two, e.g. a 16-byte struct gives 34.
        /// </summary>
        protected internal override int GetDefaultWidth() => (DataSize << 1) + 2;
        protected internal override void GetText(ref string Text, bool DisplayText)
        {
            string f;
            TSQLTimeStamp l = default;
            if (this.GetValue(ref l))
            {
                // Only display text uses DisplayFormat; edit text, or an empty format, passes ""
                // to ToString.
                if (DisplayText && Borland.Delphi.Units.System.CompareStrings(FDisplayFormat, "") != 0) f = FDisplayFormat;
                else f = "";
                Text = l.ToString(f);
            }
            else Text = "";
        }
        protected internal override void SetAsSQLTimeStamp([In] TSQLTimeStamp Value)
        {
            // Managed data sets take the boxed struct; otherwise it is marshaled into a temporary
            // buffer that is freed in finally.
            if (DataSet.IsManaged) this.SetData((object)Value, true);
            else
            {
                IntPtr f = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(TSQLTimeStamp)));
                try
                {
                    // fDeleteOld is false because the buffer is fresh and holds no earlier
                    // structure to release.
                    Marshal.StructureToPtr((object)Value, f, false);
                    this.SetData(f, false);
                }
                finally
                {
                    Marshal.FreeHGlobal(f);
                }
            }
        }
        protected internal override void SetAsDateTime(Borland.Delphi.TDateTime Value)
        {
            // A date-time of 0 clears the field instead of storing a time stamp.
            if (Value == (Borland.Delphi.TDateTime)0) Clear();
            else SetAsSQLTimeStamp((TSQLTimeStamp)Value);
        }
        protected internal override void SetAsFloat(double Value) => SetAsDateTime((Borland.Delphi.TDateTime)Value);
        protected internal override void SetAsString([In] string Value)
        {
            // Empty text clears the field; any other text is converted by TSQLTimeStamp.Parse.
            if (Borland.Delphi.Units.System.CompareStrings(Value, "") == 0) Clear();
            else SetAsSQLTimeStamp(TSQLTimeStamp.Parse(Value));
        }
        protected internal override void SetVarValue([In, Variant] object Value)
        {
            // An unassigned variant raises the SUnassignedVar error before the cast.
            if (Borland.Vcl.Units.Variants.VarIsClear(Value))
            {
                Borland.Vcl.Units.Db.DatabaseError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SUnassignedVar"), null);
            }
            // Casting object to the struct unboxes it, so Value must be a boxed TSQLTimeStamp,
            // else InvalidCastException.
            SetAsSQLTimeStamp((TSQLTimeStamp)Value);
        }
        public TSQLTimeStampField(System.ComponentModel.Component AOwner) : base(AOwner) => this.SetDataType(TFieldType.ftTimeStamp);
        [Browsable(false)]
        public TSQLTimeStamp Value { get => GetAsSqlTimeStamp(); [param: In] set => SetAsSQLTimeStamp(value); }
        [Browsable(true)]
        public string DisplayFormat { get => FDisplayFormat; [param: In] set => SetDisplayFormat(value); }
        [Browsable(true), TEditMask()]
        public new string EditMask { [return: TEditMask()] get => base.EditMask; [param: In, TEditMask()] set => base.EditMask = value; }
        static TSQLTimeStampField() => RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
        [CLSCompliant(false), ComVisible(false)]
        public class TSQLTimeStampFieldClass : TField.TFieldClass
        {
            public TSQLTimeStampFieldClass()
            {
                FInstanceTypeHandle = typeof(TSQLTimeStampField).TypeHandle;
                FClassParent = TField.TFieldClass.ClassRef;
            }
            static TSQLTimeStampFieldClass()
            {
                InstanceRef = new Borland.Vcl.TSQLTimeStampField.TSQLTimeStampFieldClass();
                RuntimeHelpers.RunClassConstructor(typeof(TSQLTimeStampField).TypeHandle);
            }
            public new static TSQLTimeStampField.TSQLTimeStampFieldClass InstanceRef;
            public override object CreateInstance(System.ComponentModel.Component AOwner) => new TSQLTimeStampField(AOwner);
        }
    }
}

namespace Borland.Vcl
{
    /// <summary>
    /// Blob field whose text is kept in the blob stream as wide-character bytes.
    /// </summary>
    [TUnitName("Borland.Vcl.Db")]
    public class TWideMemoField : TBlobField
    {
        internal override void SaveToStrings(TStrings Strings)
        {
            // The blob is decoded as little-endian UTF-16 (Encoding.Unicode) into Strings, and the
            // stream is freed even if loading fails.
            TStream f = DataSet.CreateBlobStream(this, TBlobStreamMode.bmRead);
            try
            {
                Strings.LoadFromStream(f, System.Text.Encoding.Unicode);
            }
            finally
            {
                f.Free();
            }
        }
        protected internal override string GetAsString()
        {
            TStream f = DataSet.CreateBlobStream(this, TBlobStreamMode.bmRead);
            int l;
            byte[] r = default;
            try
            {
                // The blob size is cast to int; a negative result allocates an empty buffer.
                l = (int)f.Size;
                byte[] s = r;
                int y = l;
                if (l < 0)
                {
                    y = 0;
                }
                byte[] @as = new byte[y];
                byte[] t = @as;
                // r is still null here, so no bytes are copied and the new buffer stays zeroed
                // until ReadBuffer fills it.
                if (l > 0 && s != null)
                {
                    int x;
                    if ((x = s.Length) > l) x = l;
                    if (x > 0) Array.Copy(s, t, x);
                }
                r = @as;
                // Reads exactly l bytes, e.g. two characters stored as 4 bytes give a 4-byte
                // buffer that WideStringOf turns back into those two characters.
                f.ReadBuffer(r, l);
                return Borland.Delphi.Units.System.WideStringOf(r);
            }
            finally
            {
                f.Free();
            }
        }
        protected internal override void SetAsString([In] string Value)
        {
            TStream f = DataSet.CreateBlobStream(this, TBlobStreamMode.bmWrite);
            try
            {
                // WideBytesOf encodes the text; when it returns null, zero bytes are written.
                byte[] l = Borland.Delphi.Units.System.WideBytesOf(Value);
                f.WriteBuffer(l, l != null ? l.Length : 0);
            }
            finally
            {
                f.Free();
            }
        }
        public TWideMemoField(System.ComponentModel.Component AOwner) : base(AOwner) => this.SetDataType(TFieldType.ftWideMemo);
        public override bool IsValidChar(char InputChar)
        {
            bool f = base.IsValidChar(InputChar);
            // In Far East locales any character above 255 is accepted even when the base check
            // rejects it; elsewhere only the base rule applies.
            if (!f && Borland.Vcl.Units.SysUtils.SysLocale.FarEast) f = InputChar > 255;
            return f;
        }
        static TWideMemoField() => RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
        [CLSCompliant(false), ComVisible(false)]
        public class TWideMemoFieldClass : TBlobField.BlobFieldClass
        {
            public TWideMemoFieldClass()
            {
                FInstanceTypeHandle = typeof(TWideMemoField).TypeHandle;
                FClassParent = TBlobField.BlobFieldClass.BlobFieldClassInstance;
            }
            static TWideMemoFieldClass()
            {
                InstanceRef = new Borland.Vcl.TWideMemoField.TWideMemoFieldClass();
                RuntimeHelpers.RunClassConstructor(typeof(TWideMemoField).TypeHandle);
            }
            public new static TWideMemoField.TWideMemoFieldClass InstanceRef;
            public override object CreateInstance(System.ComponentModel.Component AOwner) => new TWideMemoField(AOwner);
        }
    }
}

namespace Borland.Vcl
{
    internal class DBLocal : Borland.Delphi.TUniqueTypeModifier
    {
    }
}

namespace Borland.Vcl
{
    /// <summary>
    /// Minimal IDBScreen and IDBApplication implementation: the cursor and title are plain stored
    /// values, and ProcessMessages does nothing.
    /// </summary>
    internal class TDefaultDBScreen : IDBScreen, IDBApplication
    {
        public TDBScreenCursor FCursor;
        public string FTitle;
        public TDBScreenCursor GetCursor() => FCursor;
        public void SetCursor(TDBScreenCursor Cursor) => FCursor = Cursor;
        public string GetTitle() => FTitle;
        public void ProcessMessages()
        {
        }
        public void SetTitle([In] string Value) => FTitle = Value;
        public void Free() => TObjectHelper.Free(this);
        [return: TAliasType(typeof(Borland.Delphi.ClassReference))]
        public Borland.Delphi.ClassReference ClassType() => TObjectHelper.ClassType(this);
        /// <summary>
        /// These class-level methods take the metaclass as Self and forward to TObjectHelper, as
        /// the instance methods around them do.
        /// </summary>
        [TMethod(4)]
        public static string ClassName(TDefaultDBScreen.TDefaultDBScreenClass Self) => TObjectHelper.ClassName(Self);
        [TMethod(4)]
        public static bool ClassNameIs(TDefaultDBScreen.TDefaultDBScreenClass Self, [In] string Name) => TObjectHelper.ClassNameIs(Self, Name);
        [TMethod(4)]
        [return: TAliasType(typeof(Borland.Delphi.ClassReference))]
        public static Borland.Delphi.ClassReference ClassParent(TDefaultDBScreen.TDefaultDBScreenClass Self) => TObjectHelper.ClassParent(Self);
        [TMethod(4)]
        public static Type ClassInfo(TDefaultDBScreen.TDefaultDBScreenClass Self) => TObjectHelper.ClassInfo(Self);
        [TMethod(4)]
        public static bool InheritsFrom(TDefaultDBScreen.TDefaultDBScreenClass Self, Borland.Delphi.ClassReference AClass) => TObjectHelper.InheritsFrom(Self, AClass);
        [TMethod(4)]
        public static MemberInfo MethodAddress(TDefaultDBScreen.TDefaultDBScreenClass Self, [In] string AName) => TObjectHelper.MethodAddress(Self, AName);
        [TMethod(4)]
        public static string MethodName(TDefaultDBScreen.TDefaultDBScreenClass Self, MemberInfo ACode) => TObjectHelper.MethodName(Self, ACode);
        public object FieldAddress([In] string AName) => TObjectHelper.FieldAddress(this, AName);
        public void Dispatch(ref object Message) => TObjectHelper.Dispatch(this, ref Message);
        static TDefaultDBScreen() => RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
        [CLSCompliant(false), ComVisible(false)]
        public class TDefaultDBScreenClass : Borland.Delphi.ClassReference
        {
            public TDefaultDBScreenClass() => FInstanceTypeHandle = typeof(TDefaultDBScreen).TypeHandle;
            static TDefaultDBScreenClass()
            {
                InstanceRef = new TDefaultDBScreen.TDefaultDBScreenClass();
                RuntimeHelpers.RunClassConstructor(typeof(TDefaultDBScreen).TypeHandle);
            }
            public new static TDefaultDBScreen.TDefaultDBScreenClass InstanceRef;
            /// <summary>
            /// Builds a TDefaultDBScreen through its parameterless constructor.
            /// </summary>
            public virtual object NewInstance() => new TDefaultDBScreen();
        }
    }
}

namespace Borland.Vcl
{

}

namespace Borland.Vcl
{

}
