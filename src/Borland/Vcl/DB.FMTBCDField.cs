/*
 * Implements a dataset field whose value is a TBcd, stored as 34 bytes in unmanaged record buffers
 * or as an object in managed datasets. Reads go through GetValue; GetAsFloat converts its result
 * to double, and GetAsCurrency and GetAsInteger build on GetAsFloat. Float, integer and currency
 * writes pass through SetAsCurrency into SetAsBCD, while strings and variants reach SetAsBCD
 * directly, where the optional range check is made. Range bounds are kept as strings and parsed
 * again on every checked write. The nested FmtBcdFieldDescriptor creates instances and rejects
 * sizes above 64.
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
    public partial class TFMTBCDField : TNumericField
    {
        /// <summary>
        /// When set, GetText uses currency-style or fixed formatting with CurrencyDecimals instead
        /// of ffGeneral.
        /// </summary>
        internal bool FCurrency;
        
        internal bool FCheckRange;
        
        /// <summary>
        /// Bounds are stored as text and parsed with TBcd.Parse each time SetAsBCD checks a value.
        /// </summary>
        internal string FMinValue;
        
        internal string FMaxValue;
        
        /// <summary>
        /// Kept within 0..64. It is also passed to TBcd.ToString by GetText and sets the default
        /// width.
        /// </summary>
        internal int FPrecision;
        
        internal void BcdRangeError([Variant] object Value, string Max, string Min)
        {
            // Formats SBcdFieldRangeError with the value, FieldName and the two bound strings in
            // the order the caller passes them.
            Db.DatabaseErrorFmt(DelphiSystem.LoadTypeResString(typeof(DBConsts), "Borland.Vcl.DBConsts:SBcdFieldRangeError"), new object[]{Value, FieldName, Max, Min}, null);
        }
        
        internal void BcdRangeError(TBcd Value, string Max, string Min)
        {
            // In this overload, UnshareFraction is called first and the value is shown through
            // ToString.
            Value.UnshareFraction();
            Db.DatabaseErrorFmt(DelphiSystem.LoadTypeResString(typeof(DBConsts), "Borland.Vcl.DBConsts:SBcdFieldRangeError"), new object[]{Value.ToString(), FieldName, Max, Min}, null);
        }
        
        internal void SetCurrency(bool Value)
        {
            // PropertyChanged is raised only when the flag actually changes.
            if (FCurrency != Value)
            {
                FCurrency = Value;
                PropertyChanged(false);
            }
        }
        
        internal void SetMaxValue(string Value)
        {
            FMaxValue = Value;
            // Each bound setter recomputes FCheckRange from the new text.
            UpdateCheckRange();
        }
        
        internal void SetMinValue(string Value)
        {
            FMinValue = Value;
            UpdateCheckRange();
        }
        
        internal void SetPrecision(int Value)
        {
            // Same rules as TBCDField's precision but with a ceiling of 64: the dataset goes
            // through CheckInactive, 70 becomes 64, -1 becomes 0, and PropertyChanged fires only
            // on change.
            if (DataSet != null)
                DataSet.CheckInactive();
            if (Value < 0)
                Value = 0;
            if (Value > 64)
                Value = 64;
            if (FPrecision != Value)
            {
                FPrecision = Value;
                PropertyChanged(false);
            }
        }
        
        internal void UpdateCheckRange()
        {
            // Checking is on when either bound string is non-empty; SetAsBCD then parses both
            // bounds.
            FCheckRange = (DelphiSystem.CompareStrings(FMinValue, "") != 0) || (DelphiSystem.CompareStrings(FMaxValue, "") != 0);
        }
        
        protected internal override void CopyData(IntPtr Source, IntPtr Dest)
        {
            // Copies 34 bytes one at a time, matching GetDataSize.
            int i = 0;
            do
            {
                Marshal.WriteByte(Dest, i, Marshal.ReadByte(Source, i));
                i++;
            }
            while (!(i == 34));
        }
        
        protected internal override Currency GetAsCurrency()
        {
            // Goes through double, so digits beyond a double's roughly 15 to 17 significant digits
            // are lost before the Currency conversion.
            return (Currency)(GetAsFloat());
        }
        
        protected internal override TBcd GetAsBCD()
        {
            TBcd Result = default(TBcd);
            Result.__Initialize__();
            // A null field yields TBcd.Empty instead of zero.
            if (!GetValue(ref Result))
            {
                Result = TBcd.Empty();
                Result.UnshareFraction();
            }
            return Result;
        }
        
        protected internal override double GetAsFloat()
        {
            TBcd T = default(TBcd);
            T.__Initialize__();
            // A null field reads as 0.
            if (!GetValue(ref T))
                return 0;
            else
                return (double)(T);
        }
        
        protected internal override int GetAsInteger()
        {
            // Math.Round rounds half to even, so 2.5 gives 2 and 3.5 gives 4. The checked cast
            // throws OverflowException when the double lies outside the range of long.
            return (int)checked((long)Math.Round(GetAsFloat()));
        }
        
        protected internal override string GetAsString()
        {
            TBcd T = default(TBcd);
            T.__Initialize__();
            // Uses TBcd.ToString with no format; a null field gives the empty string.
            if (GetValue(ref T))
                return (string)(T.ToString());
            else
                return "";
        }
        
        [return: Variant]
        protected internal override object GetAsVariant()
        {
            TBcd V = default(TBcd);
            V.__Initialize__();
            // A non-null value becomes an FMTBcd variant through VarFMTBcdCreate; a null field
            // becomes variant Null.
            if (GetValue(ref V))
                return FMTBcd.VarFMTBcdCreate(V);
            else
                return Variants.Null();
        }
        
        protected internal override int GetDataSize()
        {
            return 34;
        }
        
        protected internal override int GetDefaultWidth()
        {
            // For example, Precision 20 gives a default width of 21.
            if (FPrecision > 0)
                return (FPrecision + 1);
            else
                return base.GetDefaultWidth();
        }
        
        protected internal override void GetText(ref string Text, bool DisplayText)
        {
            try
            {
                TBcd V = default(TBcd);
                V.__Initialize__();
                if (GetValue(ref V))
                {
                    // DisplayFormat applies for display or when EditFormat is empty; EditFormat is
                    // used only while editing and only when it is set.
                    string Format = (DisplayText || (DelphiSystem.CompareStrings(EditFormat, "") == 0)) ? 
                        DisplayFormat : EditFormat;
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
                        // Without a format string, TBcd.ToString gets the chosen float format,
                        // FPrecision and the decimal count. That means ffCurrency or ffFixed with
                        // CurrencyDecimals under the currency flag, else ffGeneral with 0.
                        Text = V.ToString(Format2, FPrecision, Decimals);
                    }
                    else
                        Text = V.Format(Format);
                }
                else
                    Text = "";
            }
            catch (Exception E)
            {
                // A formatting failure becomes the SBcdOverflow resource text instead of
                // propagating.
                DelphiSystem.CurrentException = E;
                Text = DelphiSystem.LoadTypeResString(typeof(DBConsts), "Borland.Vcl.DBConsts:SBcdOverflow");
                DelphiSystem.CurrentException = null;
            }
        }
        
        protected internal override void SetAsCurrency(Currency Value)
        {
            TBcd cd = default(TBcd); cd.__Initialize__();
            // Converts the Currency through the (Value, 18, 4) TBcd constructor, then hands it to
            // SetAsBCD for the range check and storage.
            cd = new TBcd(Value, 18, 4);
            cd.UnshareFraction();
            SetAsBCD(cd);
        }
        
        protected internal override void SetAsBCD([In] TBcd Value)
        {
            if (FCheckRange)
            {
                // Both bound strings are parsed on every checked write. Values equal to a bound
                // pass, and anything above the parsed maximum or below the parsed minimum goes to
                // BcdRangeError.
                if ((TBcd.Compare(Value, TBcd.Parse(FMaxValue)) > 0) || (TBcd.Compare(Value, TBcd.Parse(FMinValue)) <
                    0))
                    BcdRangeError(Value, FMinValue, FMaxValue);
            }
            // A managed dataset takes the TBcd as an object, matching the managed branch of
            // GetValue.
            if (DataSet.IsManaged)
                SetData((object)(Value), true);
            else
            {
                // An unmanaged dataset gets the serialized TBcd from TBcd.ToBytes in a 34-byte
                // buffer, which is freed in the finally block.
                IntPtr Data = Marshal.AllocHGlobal(34);
                try
                {
                    byte[] LocalBytes;
                    LocalBytes = TBcd.ToBytes(Value);
                    // Copies as many bytes as ToBytes returned, and none when it returns null.
                    Marshal.Copy(LocalBytes, 0, Data, LocalBytes != null ? LocalBytes.Length : 0);
                    SetData(Data, true);
                }
                finally
                {
                    Marshal.FreeHGlobal(Data);
                }
            }
        }
        
        protected internal override void SetAsFloat(double Value)
        {
            // Float and integer input pass through Currency first, so they share SetAsCurrency's
            // (Value, 18, 4) conversion.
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
                TBcd TempBcd = default(TBcd);
                TempBcd.__Initialize__();
                // Non-empty text goes straight through TBcd.Parse; there is no TryStrToCurr-style
                // check with a field-named error as in TBCDField.
                TempBcd = TBcd.Parse(Value);
                SetAsBCD(TempBcd);
            }
        }
        
        protected internal override void SetVarValue([In] [Variant] object Value)
        {
            // Variants are converted with TBcd.op_Implicit and stored through SetAsBCD with its
            // range check.
            SetAsBCD(TBcd.op_Implicit(Value));
        }
        
        public override bool IsValidChar(char InputChar)
        {
            // Adds the current DecimalSeparator to the characters the base class accepts.
            bool Result = base.IsValidChar(InputChar);
            if (!Result)
                Result = (DelphiSystem.CompareStrings(DelphiSystem.CharToString(InputChar), SysUtils.DecimalSeparator) == 0);
            return Result;
        }
        
        /// <summary>
        /// Runs the Db unit's class constructor before this type is used.
        /// </summary>
        /// <summary>
        /// Size is the number of decimal places, 8 by default.
        /// </summary>
        public TFMTBCDField(System.ComponentModel.Component AOwner) : base(AOwner)
        {
            SetDataType(TFieldType.ftFMTBcd);
            Size = 8;
            // Holds only signs and digits; IsValidChar adds the decimal separator.
            ValidChars = Borland.Vcl.Units.Db.CharSet("+-0123456789");
        }
        
        /// <summary>
        /// Returns false for a null field and leaves Value unchanged. Managed datasets hand back the
        /// value itself; otherwise the record holds the 34 bytes of a TBcd.
        /// </summary>
        protected internal bool GetValue(ref TBcd Value)
        {
            bool Result;
            if (IsManaged)
            {
                object V;
                // A managed dataset returns an object, which TBcd.FromObject turns into the value.
                Result = GetData(out V, true);
                if (Result)
                    Value = TBcd.FromObject(V);
            }
            else
            {
                // The unmanaged record value is copied from a 34-byte buffer into a managed array
                // and rebuilt with TBcd.FromBytes. The buffer is freed in the finally block.
                IntPtr Buffer = Marshal.AllocHGlobal(34);
                try
                {
                    Result = GetData(Buffer, true);
                    if (Result)
                    {
                        byte[] Bytes = new byte[34];
                        Marshal.Copy(Buffer, Bytes, 0, 34);
                        Value = TBcd.FromBytes(Bytes);
                    }
                }
                finally
                {
                    Marshal.FreeHGlobal(Buffer);
                }
            }
            return Result;
        }
        
        static TFMTBCDField()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
        }
        
        /// <summary>
        /// Reads go through GetAsBCD, so a null field gives TBcd.Empty; writes go through SetAsBCD
        /// and its range check.
        /// </summary>
        [Browsable(false)]
        public TBcd Value
        {
            get
            {
                TBcd Result = default(TBcd);
                Result.__Initialize__();
                Result = GetAsBCD();
                Result.UnshareFraction();
                return Result;
            }
            [param: In]
            set
            {
                SetAsBCD(value);
            }
        }
        
        /// <summary>
        /// Switches currency-style formatting in GetText; the stored value is not affected.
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
        /// Bound text for range checking. A non-empty value here turns checking on.
        /// </summary>
        [Browsable(true)]
        public string MaxValue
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
        public string MinValue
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
        /// Clamped to 0..64, and the owning dataset goes through CheckInactive whenever it is set.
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
        
        [DefaultValue(8)]
        [Browsable(true)]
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
        
        [global::System.CLSCompliant(false), global::System.Runtime.InteropServices.ComVisible(false)]
        public class FmtBcdFieldDescriptor : TNumericField.TNumericFieldMeta
        {
            public FmtBcdFieldDescriptor()
            {
                FInstanceTypeHandle = typeof(TFMTBCDField).TypeHandle;
                FClassParent = TNumericField.TNumericFieldMeta.Instance;
            }
            
            public static FmtBcdFieldDescriptor Descriptor;
            static FmtBcdFieldDescriptor()
            {
                Descriptor = new FmtBcdFieldDescriptor();
                // Creating the descriptor also runs TFMTBCDField's static constructor, and with it
                // the Db unit's initialisation.
                global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TFMTBCDField).TypeHandle);
            }
            
            protected internal override void CheckTypeSize(int Value)
            {
                // Sizes up to 64 are accepted; 65 or more raises SInvalidFieldSize through
                // DatabaseError.
                if (Value > 64)
                    Db.DatabaseError(DelphiSystem.LoadTypeResString(typeof(DBConsts), "Borland.Vcl.DBConsts:SInvalidFieldSize"), null);
            }
            
            public override object CreateInstance(Component AOwner)
            {
                // Creates a field with the constructor defaults of ftFMTBcd and Size 8.
                return new TFMTBCDField(AOwner);
            }
        }
    }
}
