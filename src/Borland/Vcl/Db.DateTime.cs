/*
 * Holds a date-time value in a dataset field and converts it to and from floats, strings and
 * variants. Every read goes through GetValue and every write through SetAsDateTime, each choosing
 * between an object path for managed datasets and a native buffer carrying the value as the 64-bit
 * pattern of a double. Text output picks its format from DisplayFormat or from the data type that
 * the ftDate and ftTime subclasses set, and parsing picks StrToDate, StrToTime or StrToDateTime
 * the same way.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl.Units;
namespace Borland.Vcl
{
  [TUnitName("Borland.Vcl.Db")]
  public class TDateTimeField: Borland.Vcl.TField
  {
    /// <summary>
    /// When this compares equal to an empty string, GetText falls back to a format chosen by data
    /// type.
    /// </summary>
    internal string FDisplayFormat;
    /// <summary>
    /// Returns false when the record holds no value and leaves Value untouched; callers start from
    /// a default and substitute zero or Null.
    /// </summary>
    internal unsafe bool GetValue(ref Borland.Delphi.TDateTime Value)
    {
      bool R;
      if (IsManaged)
      {
        // Managed datasets hand back a boxed value that is unboxed directly.
        R = GetData(out Object Buf, true);
        if (R)
          Value = (Borland.Delphi.TDateTime) Buf;
      }
      else
      {
        // The native buffer lives only for this call and is freed in finally even if GetData
        // throws; its eight bytes are reinterpreted as a double before the cast.
        IntPtr tempBuf = Marshal.AllocHGlobal(sizeof (Borland.Delphi.TDateTime));
        try
        {
          R = GetData(tempBuf, false);
          if (R)
            Value = (Borland.Delphi.TDateTime) BitConverter.Int64BitsToDouble(Marshal.ReadInt64(tempBuf));
        }
        finally
        {
          Marshal.FreeHGlobal(tempBuf);
        }
      }
      return R;
    }
    
    internal void SetDisplayFormat(string Value)
    {
      // Only a real change stores the format and calls PropertyChanged, so reassigning the same
      // text sends no notification.
      if (Borland.Delphi.Units.System.CompareStrings(FDisplayFormat, Value) != 0)
      {
        FDisplayFormat = Value;
        PropertyChanged(false);
      }
    }
    
    protected internal override void CopyData(IntPtr Source, IntPtr Dest)
    {
      // Copies the value as one 64-bit word, the same layout GetValue reads.
      Marshal.WriteInt64(Dest, Marshal.ReadInt64(Source));
    }
    
    protected internal override Borland.Delphi.TDateTime GetAsDateTime()
    {
      Borland.Delphi.TDateTime Value = default(Borland.Delphi.TDateTime);
      // A missing value reads as 0.0 rather than failing.
      if (!GetValue(ref Value))
        Value = (Borland.Delphi.TDateTime) 0.0;
      return Value;
    }
    
    protected internal override double GetAsFloat()
    {
      return (double) GetAsDateTime();
    }
    
    protected internal override string GetAsString()
    {
      string RetVal = default(string);
      // Passes DisplayText false, so DisplayFormat is ignored and the text uses the format chosen
      // by data type.
      GetText(ref RetVal, false);
      return RetVal;
    }
    
    [return: Variant]
    protected internal override Object GetAsVariant()
    {
      Borland.Delphi.TDateTime R = default(Borland.Delphi.TDateTime);
      if (GetValue(ref R))
        return R;
      // An empty field becomes a Null variant instead of a zero date.
      return Borland.Vcl.Units.Variants.Null();
    }
    
    protected internal unsafe override int GetDataSize()
    {
      return sizeof (Borland.Delphi.TDateTime);
    }
    
    protected internal override int GetDefaultWidth()
    {
      // Twice the storage size plus two: a DataSize of 8 gives 18 characters, and 4 gives 10.
      return (DataSize << 1) + 2;
    }
    
    protected internal override void GetText(ref string Text, bool DisplayText)
    {
      string Format = default(string);
      Borland.Delphi.TDateTime R = default(Borland.Delphi.TDateTime);
      if (GetValue(ref R))
      {
        // DisplayFormat applies only to display text and only when set; edit text always uses the
        // type-based format.
        if (DisplayText && (Borland.Delphi.Units.System.CompareStrings(FDisplayFormat, "") != 0))
          Format = FDisplayFormat;
        else
          switch(DataType)
          {
            case TFieldType.ftDate:
              Format = SysUtils.ShortDateFormat;
            break;
            
            case TFieldType.ftTime:
              Format = SysUtils.LongTimeFormat;
            break;
            
            case TFieldType.ftDateTime:
              // A value whose time part is zero, such as midnight on any date, is shown with the
              // short date format alone; otherwise Format stays null and is passed that way to
              // DateTimeToString.
              if (R.Time() == (Borland.Delphi.TDateTime) 0.0)
                Format = SysUtils.ShortDateFormat;
            break;
          }
        SysUtils.DateTimeToString(ref Text, Format, R);
      }
      else
        Text = "";
    }
    
    protected internal unsafe override void SetAsDateTime(Borland.Delphi.TDateTime Value)
    {
      // Mirrors GetValue: a boxed value for managed datasets, otherwise the double's bit pattern
      // in a temporary eight-byte native buffer that is freed after SetData.
      if (DataSet.IsManaged)
        SetData((object) Value, true);
      else
      {
        IntPtr tempBuf = Marshal.AllocHGlobal(sizeof (Borland.Delphi.TDateTime));
        try
        {
          Marshal.WriteInt64(tempBuf, BitConverter.DoubleToInt64Bits((double) Value));
          SetData(tempBuf, false);
        }
        finally
        {
          Marshal.FreeHGlobal(tempBuf);
        }
      }
    }
    
    protected internal override void SetAsFloat(double Value)
    {
      SetAsDateTime((Borland.Delphi.TDateTime) Value);
    }
    
    protected internal override void SetAsString(string Value)
    {
      // Empty text clears the field rather than being parsed.
      if (Borland.Delphi.Units.System.CompareStrings(Value, "") == 0)
        Clear();
      else
      {
        Borland.Delphi.TDateTime R;
        switch(DataType)
        {
          case TFieldType.ftDate:
            R = SysUtils.StrToDate(Value);
          break;
          
          case TFieldType.ftTime:
            R = SysUtils.StrToTime(Value);
          break;
          
          // ftDateTime and any other type parse both date and time.
          default:
            R = SysUtils.StrToDateTime(Value);
          break;
        }
        SetAsDateTime(R);
      }
    }
    
    protected internal override void SetVarValue([Variant] Object Value)
    {
      SetAsDateTime((Borland.Delphi.TDateTime) Value);
    }
    
    public TDateTimeField(System.ComponentModel.Component AOwner) : base(AOwner)
    {
      SetDataType(TFieldType.ftDateTime);
    }
    
    [Browsable(false)]
    public Borland.Delphi.TDateTime Value
    {
      get
      {
        return GetAsDateTime();
      }
      
      set
      {
        SetAsDateTime(value);
      }
    }
    
    [Browsable(true)]
    public string DisplayFormat
    {
      get
      {
        return FDisplayFormat;
      }
      
      set
      {
        SetDisplayFormat(value);
      }
    }
    
    [Browsable(true)]
    [TEditMask]
    public new string EditMask
    {
      [return: TEditMask]
      get
      {
        return base.EditMask;
      }
      
      [param: TEditMask]
      set
      {
        base.EditMask = value;
      }
    }
    
    
    static TDateTimeField()
    {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
    }
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.CLSCompliant(false)]
    public class _Class: Borland.Vcl.TField.TFieldClass
    {
      public static Borland.Vcl.TDateTimeField._Class Create = new Borland.Vcl.TDateTimeField._Class();
      public _Class() : base()
      {
        FInstanceTypeHandle = typeof(TDateTimeField).TypeHandle;
        // Chains this metaclass to the base field metaclass.
        FClassParent = TField.TFieldClass.ClassRef;
      }
      static _Class()
      {
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.TDateTimeField).TypeHandle);
      }
      public override object CreateInstance(System.ComponentModel.Component AOwner)
      {
        return new TDateTimeField(AOwner);
      }
    }
  }
}
