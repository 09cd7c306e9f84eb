/*
 * Implements a dataset field whose value is held as a Currency. Every typed getter reads through
 * GetValue, and every typed setter ends in SetAsCurrency, which applies the optional
 * MinValue/MaxValue range check before storing. GetValue and SetAsCurrency each pick one of two
 * storage paths: a managed dataset passes the value as an object, while otherwise an 8-byte
 * unmanaged buffer carries the 64-bit OLE Automation currency integer. GetText builds display and
 * edit text from DisplayFormat, EditFormat or the currency flag. The nested BcdFieldDescriptor
 * creates instances and rejects sizes above 32.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl.Units;
using DelphiSystem = Borland.Delphi.Units.System;
namespace Borland.Vcl
{
    [TUnitName("Borland.Vcl.Db")]
    public partial class TBCDField : TNumericField
    {
        /// <summary>
        /// When set, GetText uses currency-style or fixed formatting with CurrencyDecimals instead
        /// of ffGeneral; the stored value is not affected.
        /// </summary>
        internal bool FCurrency;
        
        /// <summary>
        /// Kept in step with the bounds by UpdateCheckRange; SetAsCurrency compares against
        /// MinValue and MaxValue only while this is true.
        /// </summary>
        internal bool FCheckRange;
        
        /// <summary>
        /// Inclusive lower bound. Together with FMaxValue it is active only when at least one of
        /// the two is nonzero.
        /// </summary>
        internal Currency FMinValue;
        
        internal Currency FMaxValue;
        
        /// <summary>
        /// Kept within 0..32 by SetPrecision. A value of 0 leaves the default display width to the
        /// base class.
        /// </summary>
        internal int FPrecision;
        
        internal void SetCurrency(bool Value)
        {
            // PropertyChanged is raised only on an actual change, so setting the same flag again
            // does nothing.
            if (FCurrency != Value)
            {
                FCurrency = Value;
                PropertyChanged(false);
            }
        }
        
        internal void SetMaxValue(Currency Value)
        {
            FMaxValue = Value;
            // Each bound setter recomputes FCheckRange, so setting both bounds back to zero turns
            // checking off again.
            UpdateCheckRange();
        }
        
        internal void SetMinValue(Currency Value)
        {
            FMinValue = Value;
            UpdateCheckRange();
        }
        
        internal void SetPrecision(int Value)
        {
            // The owning dataset, if any, goes through CheckInactive before anything changes.
            // Out-of-range input is clamped, so 40 becomes 32 and -3 becomes 0.
            if (DataSet != null)
                DataSet.CheckInactive();
            if (Value < 0)
                Value = 0;
            if (Value > 32)
                Value = 32;
            if (FPrecision != Value)
            {
                FPrecision = Value;
                PropertyChanged(false);
            }
        }
        
        internal void UpdateCheckRange()
        {
            // For example, MaxValue 100 with MinValue left at 0 turns checking on, so -5 is
            // rejected as well as 150.
            FCheckRange = (FMinValue != (Currency)0) || (FMaxValue != (Currency)0);
        }
        
        protected internal override void CopyData(IntPtr Source, IntPtr Dest)
        {
            // Copies the 8 bytes of one stored currency integer.
            Marshal.WriteInt64(Dest, Marshal.ReadInt64(Source));
        }
        
        protected internal override TBcd GetAsBCD()
        {
            TBcd Result = default(TBcd);
            Result.__Initialize__();
            Currency V = default(Currency);
            // A null field yields TBcd.Empty rather than a zero value. UnshareFraction is called
            // on the result in both branches.
            if (!GetValue(ref V))
            {
                Result = TBcd.Empty();
                Result.UnshareFraction();
            }
            else
            {
                Result = (TBcd)(V);
                Result.UnshareFraction();
            }
            return Result;
        }
        
        protected internal override Currency GetAsCurrency()
        {
            Currency Result = default(Currency);
            // A null field and a stored 0 give the same result here.
            if (!GetValue(ref Result))
                Result = (Currency)0;
            return Result;
        }
        
        protected internal override double GetAsFloat()
        {
            return (double)(GetAsCurrency());
        }
        
        protected internal override int GetAsInteger()
        {
            // Rounds with Currency.op_Round before narrowing to int.
            return (int)Currency.op_Round(GetAsCurrency());
        }
        
        protected internal override string GetAsString()
        {
            Currency V = default(Currency);
            // Unlike GetText, this ignores DisplayFormat, EditFormat and the currency flag and
            // always uses ffGeneral with 0 digits.
            if (GetValue(ref V))
                return SysUtils.CurrToStrF(V, TFloatFormat.ffGeneral, 0);
            else
                return "";
        }
        
        [return: Variant]
        protected internal override object GetAsVariant()
        {
            object Result = default(object);
            Currency V = default(Currency);
            // A null field becomes a variant Null rather than zero.
            if (GetValue(ref V))
            {
                Result = VariantHelper.op_Implicit(V);
            }
            else
            {
                Result = Variants.Null();
            }
            return Result;
        }
        
        protected internal override int GetDataSize()
        {
            return 34;
        }
        
        protected internal override int GetDefaultWidth()
        {
            // For example, Precision 10 gives a default width of 11.
            if (FPrecision > 0)
                return (FPrecision + 1);
            else
                return base.GetDefaultWidth();
        }
        
        protected internal override void GetText(ref string Text, bool DisplayText)
        {
            try
            {
                Currency V = default(Currency);
                if (GetValue(ref V))
                {
                    // DisplayFormat applies when rendering for display or when EditFormat is
                    // empty; EditFormat is used only for editing and only when it is set.
                    string Format = (DisplayText || (DelphiSystem.CompareStrings(EditFormat, "") == 0)) ? 
                        DisplayFormat : EditFormat;
                    // With no format string, the currency flag chooses: ffCurrency for display and
                    // ffFixed for editing, both with CurrencyDecimals digits. Without the flag the
                    // field uses ffGeneral.
                    if (DelphiSystem.CompareStrings(Format, "") == 0)
                    {
                        TFloatFormat Format2;
                        int Decimals;
                        if (FCurrency)
                        {
                            if (DisplayText) Format2 = TFloatFormat.ffCurrency;
                            else Format2 = TFloatFormat.ffFixed;
                            Decimals = SysUtils.CurrencyDecimals;
                        }
                        else
                        {
                            Format2 = TFloatFormat.ffGeneral;
                            Decimals = 0;
                        }
                        Text = SysUtils.CurrToStrF(V, Format2, Decimals);
                    }
                    else
                        Text = SysUtils.FormatCurr(Format, V);
                }
                else
                    Text = "";
            }
            catch (Exception E)
            {
                // A formatting failure becomes the SBcdOverflow resource text instead of
                // propagating. CurrentException holds the exception only while that string is
                // loaded.
                DelphiSystem.CurrentException = E;
                Text = DelphiSystem.LoadTypeResString(typeof(DBConsts), "Borland.Vcl.DBConsts:SBcdOverflow");
                DelphiSystem.CurrentException = null;
            }
        }
        
        protected internal bool GetValue(ref Currency Value)
        {
            // Stays false for a null field, and in that case Value is left untouched, so callers
            // pass a default-initialised Currency.
            bool Result = false;
            if (IsManaged)
            {
                object V = null;
                // A managed dataset returns the value as an object, which VariantHelper.ToCurrency
                // converts.
                Result = GetData(out V, true);
                if (Result)
                {
                    Value = VariantHelper.ToCurrency(V);
                }
            }
            else
            {
                // Unmanaged record data arrives as the OLE Automation currency integer in an
                // 8-byte buffer. The finally block frees the buffer even if GetData throws.
                IntPtr Buffer = Marshal.AllocHGlobal(8);
                try
                {
                    Result = GetData(Buffer, false);
                    if (Result)
                    {
                        Value = Currency.FromOACurrency(Marshal.ReadInt64(Buffer));
                    }
                }
                finally
                {
                    Marshal.FreeHGlobal(Buffer);
                }
            }
            return Result;
        }
        
        protected internal override void SetAsBCD([In] TBcd Value)
        {
            // BCD input is narrowed to Currency so it takes the same range check and storage path
            // as every other setter.
            SetAsCurrency((Currency)(Value));
        }
        
        protected internal override void SetAsCurrency(Currency Value)
        {
            if (FCheckRange)
            {
                // Bounds are inclusive: a value equal to MinValue or MaxValue is accepted.
                if ((Value < FMinValue) || (Value > FMaxValue))
                    RangeError((double)(Value), (double)(FMinValue), (double)(FMaxValue));
            }
            // Storage mirrors GetValue: an object for managed datasets, otherwise the OLE
            // Automation integer in an 8-byte buffer that is freed afterwards.
            if (DataSet.IsManaged)
                SetData((object)(Value), true);
            else
            {
                IntPtr Data = Marshal.AllocHGlobal(8);
                try
                {
                    Marshal.WriteInt64(Data, Value.ToOACurrency());
                    SetData(Data, false);
                }
                finally
                {
                    Marshal.FreeHGlobal(Data);
                }
            }
        }
        
        protected internal override void SetAsFloat(double Value)
        {
            // Float and integer input are converted to Currency first and then range-checked like
            // any other value.
            SetAsCurrency((Currency)(Value));
        }
        
        protected internal override void SetAsInteger(int Value)
        {
            SetAsCurrency((Currency)(Value));
        }
        
        protected internal override void SetAsString([In] string Value)
        {
            // An empty string clears the field instead of storing zero.
            if (DelphiSystem.CompareStrings(Value, "") == 0)
                Clear();
            else 
            {
                Currency V;
                // If parsing fails, DatabaseErrorFmt is called with SInvalidFloatValue, the
                // original text and the field's DisplayName.
                if (!SysUtils.TryStrToCurr(Value, out V))
                    Db.DatabaseErrorFmt(DelphiSystem.LoadTypeResString(typeof(DBConsts), "Borland.Vcl.DBConsts:SInvalidFloatValue"), new object[]{Value, DisplayName}, null);
                SetAsCurrency(V);
            }
        }
        
        protected internal override void SetVarValue([In] [Variant] object Value)
        {
            SetAsCurrency(VariantHelper.ToCurrency(Value));
        }
        
        public override bool IsValidChar(char InputChar)
        {
            // Accepts whatever the base class accepts, plus the current DecimalSeparator, which
            // the sign-and-digit ValidChars set does not contain.
            bool Result = base.IsValidChar(InputChar);
            if (!Result)
                Result = (DelphiSystem.CompareStrings(DelphiSystem.CharToString(InputChar), SysUtils.DecimalSeparator) == 0);
            return Result;
        }
        
        /// <summary>
        /// Runs the Db unit's class constructor before this type is used.
        /// </summary>
        /// <summary>
        /// Size is the number of decimal places, 4 by default as in a currency value.
        /// </summary>
        public TBCDField(System.ComponentModel.Component AOwner) : base(AOwner)
        {
            SetDataType(TFieldType.ftBCD);
            Size = 4;
            // Holds only signs and digits; IsValidChar adds the decimal separator on its own.
            ValidChars = Borland.Vcl.Units.Db.CharSet("+-0123456789");
        }
        
        static TBCDField()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
        }
        
        /// <summary>
        /// Typed access as Currency. A null field reads as 0, and writes pass through the range
        /// check.
        /// </summary>
        [Browsable(false)]
        public Currency Value
        {
            get
            {
                return GetAsCurrency();
            }
            set
            {
                SetAsCurrency(value);
            }
        }
        
        /// <summary>
        /// Switches currency-style formatting in GetText on or off; it never changes the stored
        /// value.
        /// </summary>
        [DefaultValue((short)0)]
        [Browsable(true)]
        public bool currency
        {
            get
            {
                return FCurrency;
            }
            set
            {
                SetCurrency(value);
            }
        }
        
        /// <summary>
        /// Setting either bound re-evaluates whether range checking is active.
        /// </summary>
        [Browsable(true)]
        public Currency MaxValue
        {
            get
            {
                return FMaxValue;
            }
            set
            {
                SetMaxValue(value);
            }
        }
        
        [Browsable(true)]
        public Currency MinValue
        {
            get
            {
                return FMinValue;
            }
            set
            {
                SetMinValue(value);
            }
        }
        
        /// <summary>
        /// Clamped to 0..32, and the owning dataset goes through CheckInactive whenever it is set.
        /// </summary>
        [Browsable(true)]
        [DefaultValue(0)]
        public int Precision
        {
            get
            {
                return FPrecision;
            }
            set
            {
                SetPrecision(value);
            }
        }
        
        [Browsable(true)]
        [DefaultValue(4)]
        public new int Size
        {
            get
            {
                return base.Size;
            }
            set
            {
                base.Size = value;
            }
        }
        
        [global::System.Runtime.InteropServices.ComVisible(false), global::System.CLSCompliant(false)]
        public class BcdFieldDescriptor : TNumericField.TNumericFieldMeta
        {
            public static BcdFieldDescriptor Descriptor;
            static BcdFieldDescriptor()
            {
                Descriptor = new BcdFieldDescriptor();
                // Creating the descriptor also runs TBCDField's static constructor, and through it
                // the Db unit's initialisation.
                global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TBCDField).TypeHandle);
            }
            
            public BcdFieldDescriptor()
            {
                FInstanceTypeHandle = typeof(TBCDField).TypeHandle;
                FClassParent = TNumericField.TNumericFieldMeta.Instance;
            }
            
            protected internal override void CheckTypeSize(int Value)
            {
                // Sizes up to 32 are accepted; 33 or more raises SInvalidFieldSize through
                // DatabaseError.
                if (Value > 32)
                    Db.DatabaseError(DelphiSystem.LoadTypeResString(typeof(DBConsts), "Borland.Vcl.DBConsts:SInvalidFieldSize"), null);
            }
            
            public override object CreateInstance(Component AOwner)
            {
                return new TBCDField(AOwner);
            }
        }
    }
}
