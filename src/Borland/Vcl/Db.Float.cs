/*
 * Stores a double-precision value in a dataset field, with optional range checking and with
 * precision and currency settings for display. Reads go through GetData and writes through
 * SetAsFloat. Each picks either a boxed object for managed datasets or an eight-byte native buffer
 * holding the double's bit pattern, freed in finally. The integer, string and variant setters all
 * end in SetAsFloat, so the MinValue/MaxValue check applies to them too. Text output hands the
 * value, the chosen format, the precision and the currency flag to Db.FormatFloatText.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl.Units;
namespace Borland.Vcl
{
  [TUnitName("Borland.Vcl.Db")]
  public partial class TFloatField: Borland.Vcl.TNumericField
  {
    /// <summary>
    /// Passed to FormatFloatText as its currency flag.
    /// </summary>
    internal bool FCurrency;
    /// <summary>
    /// Derived from the two bounds by UpdateCheckRange whenever either bound is set.
    /// </summary>
    internal bool FCheckRange;
    /// <summary>
    /// Significant digits, kept between 2 and 15 by SetPrecision.
    /// </summary>
    internal int FPrecision;
    internal double FMinValue;
    internal double FMaxValue;
    internal void SetCurrency(bool Value)
    {
      if (FCurrency != Value)
      {
        FCurrency = Value;
        PropertyChanged(false);
      }
    }
    
    internal void SetMaxValue(double Value)
    {
      FMaxValue = Value;
      UpdateCheckRange();
    }
    
    internal void SetMinValue(double Value)
    {
      FMinValue = Value;
      UpdateCheckRange();
    }
    
    internal void SetPrecision(int Value)
    {
      // Out-of-range values are clamped, not rejected: 1 becomes 2 and 20 becomes 15.
      if (Value < 2) Value = 2;
      if (Value > 15) Value = 15;
      if (FPrecision != Value)
      {
        FPrecision = Value;
        PropertyChanged(false);
      }
    }
    
    internal void UpdateCheckRange()
    {
      // Range checking is on whenever either bound is nonzero, and both at zero means no limit.
      // Setting only MinValue to -5 leaves MaxValue at 0, and any positive value then fails the
      // check.
      FCheckRange = ((FMinValue != 0) || (FMaxValue != 0));
    }
    
    protected internal override double GetAsFloat()
    {
      if (IsManaged)
      {
        GetData(out Object Value, true);
        return Convert.ToDouble(Value);
      }
      else
      {
        IntPtr tempBuf = Marshal.AllocHGlobal(8);
        try
        {
          if (GetData(tempBuf, true))
          {
            return BitConverter.Int64BitsToDouble(Marshal.ReadInt64(tempBuf));
          }
          // An empty field reads as 0.
          return default(double);
        }
        finally
        {
          Marshal.FreeHGlobal(tempBuf);
        }
      }
    }
    
    protected internal override int GetAsInteger()
    {
      // Math.Round rounds halves to even, so 2.5 gives 2 and 3.5 gives 4 before the conversion to
      // int.
      return (int) checked((long) System.Math.Round(GetAsFloat()));
    }
    
    protected internal override string GetAsString()
    {
      if (IsManaged)
      {
        GetData(out Object Value, true);
        // Managed values are formatted by Convert.ToString with the current culture, while the
        // unmanaged path uses FloatToStrF with 15 general digits.
        return Convert.ToString(Value);
      }
      else
      {
        IntPtr tempBuf = Marshal.AllocHGlobal(8);
        try
        {
          if (GetData(tempBuf, true))
          {
            double R = BitConverter.Int64BitsToDouble(Marshal.ReadInt64(tempBuf));
            return SysUtils.FloatToStrF(R, TFloatFormat.ffGeneral, 15, 0);
          }
          return "";
        }
        finally
        {
          Marshal.FreeHGlobal(tempBuf);
        }
      }
    }
    
    [return: Variant]
    protected internal override Object GetAsVariant()
    {
      if (IsManaged)
      {
        GetData(out Object R, true);
        return R;
      }
      else
      {
        IntPtr tempBuf = Marshal.AllocHGlobal(8);
        try
        {
          if (GetData(tempBuf, true))
          {
            return BitConverter.Int64BitsToDouble(Marshal.ReadInt64(tempBuf));
          }
          // An empty field yields a Null variant rather than zero.
          return Borland.Vcl.Units.Variants.Null();
        }
        finally
        {
          Marshal.FreeHGlobal(tempBuf);
        }
      }
    }
    
    protected internal override int GetDataSize()
    {
      return 8;
    }
    
    protected internal override void GetText(ref string Text, bool DisplayText)
    {
      string Format;
      // Display text, or edit text when EditFormat is empty, uses the display format; only edit
      // text with an EditFormat set uses the edit format.
      if (DisplayText || Borland.Delphi.Units.System.CompareStrings(EditFormat, "") == 0)
        Format = FDisplayFormat;
      else
        Format = FEditFormat;
      if (IsManaged)
      {
        GetData(out Object Value, true);
        Text = Db.FormatFloatText(Convert.ToDouble(Value), Format, FPrecision, FCurrency, DisplayText);
      }
      else
      {
        IntPtr tempBuf = Marshal.AllocHGlobal(8);
        try
        {
          if (GetData(tempBuf, true))
          {
            double R = BitConverter.Int64BitsToDouble(Marshal.ReadInt64(tempBuf));
            Text = Db.FormatFloatText(R, Format, FPrecision, FCurrency, DisplayText);
          }
          else
            Text = "";
        }
        finally
        {
          Marshal.FreeHGlobal(tempBuf);
        }
      }
    }
    
    protected internal override void SetAsFloat(double Value)
    {
      // The check runs before anything is stored: with MinValue 1 and MaxValue 10, writing 11
      // calls RangeError(11, 1, 10).
      if (FCheckRange)
        if ((Value < FMinValue) || (Value > FMaxValue))
          RangeError(Value, FMinValue, FMaxValue);
      if (DataSet.IsManaged)
        SetData(Value, true);
      else
      {
        IntPtr tempBuf = Marshal.AllocHGlobal(8);
        try
        {
          Marshal.WriteInt64(tempBuf, BitConverter.DoubleToInt64Bits(Value));
          SetData(tempBuf, true);
        }
        finally
        {
          Marshal.FreeHGlobal(tempBuf);
        }
      }
    }
    
    protected internal override void SetAsInteger(int Value)
    {
      // Widening to double sends integers through the same range check.
      SetAsFloat(Value);
    }
    
    protected internal override void SetAsString(string Value)
    {
      // Empty text clears the field rather than being parsed.
      if (Borland.Delphi.Units.System.CompareStrings(Value, "") == 0)
        Clear();
      else
      {
        double F;
        if (!SysUtils.TryStrToFloat(Value, out F))
        {
          // Text that does not parse is reported together with the field's DisplayName.
          Db.DatabaseErrorFmt(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SInvalidFloatValue"), new Object[]{Value, DisplayName}, null);
        }
        SetAsFloat(F);
      }
    }
    
    protected internal override void SetVarValue([Variant] Object Value)
    {
      SetAsFloat(Convert.ToDouble(Value));
    }
    
    [Browsable(false)]
    public double Value
    {
      get
      {
        return GetAsFloat();
      }
      
      set
      {
        SetAsFloat(value);
      }
    }
    
    [Browsable(true)]
    [DefaultValue((short)0)]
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
    
    [Browsable(true)]
    public double MaxValue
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
    public double MinValue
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
    
    [Browsable(true)]
    [DefaultValue(15)]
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
    
    public override bool IsValidChar(char InputChar)
    {
      bool R = base.IsValidChar(InputChar);
      // The decimal separator is checked separately because it depends on the locale and is not in
      // the fixed ValidChars set from the constructor.
      if (!R)
        R = Borland.Delphi.Units.System.CompareStrings(InputChar.ToString(), SysUtils.DecimalSeparator) == 0;
      return R;
    }
    
    
    /// <summary>
    /// Fifteen significant digits by default; typing accepts signs, digits and an exponent.
    /// </summary>
    public TFloatField(System.ComponentModel.Component AOwner) : base(AOwner)
    {
      SetDataType(TFieldType.ftFloat);
      FPrecision = 15;
      ValidChars = Borland.Vcl.Units.Db.CharSet("+-0123456789Ee");
    }

    static TFloatField()
    {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
    }
    [System.CLSCompliant(false)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class _Class: Borland.Vcl.TNumericField.TNumericFieldMeta
    {
      public static Borland.Vcl.TFloatField._Class Create = new Borland.Vcl.TFloatField._Class();
      public _Class() : base()
      {
        FInstanceTypeHandle = typeof(TFloatField).TypeHandle;
        // Chains this metaclass to the numeric field's metaclass.
        FClassParent = TNumericField.TNumericFieldMeta.Instance;
      }
      static _Class()
      {
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.TFloatField).TypeHandle);
      }
      public override object CreateInstance(System.ComponentModel.Component AOwner)
      {
        return new TFloatField(AOwner);
      }
    }
  }
}
