/*
 * Stores a UTF-16 string field of up to Size characters. Managed datasets exchange strings as
 * objects. Otherwise values travel through a native buffer of 2 * (Size + 1) bytes that holds the
 * characters and a zero terminator. String and variant reads and writes all pass through
 * GetAsWideString and SetAsWideString, and the metaclass accepts any non-negative size.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl.Units;
namespace Borland.Vcl
{
  [TUnitName("Borland.Vcl.Db")]
  public class TWideStringField: Borland.Vcl.TStringField
  {
    protected internal override void CopyData(IntPtr Source, IntPtr Dest)
    {
      // Copies 16-bit units up to and including the first zero, so "AB" copies three units, six
      // bytes.
      short w;
      int i = 0;
      do
      {
        w = Marshal.ReadInt16(Source, 2 * i);
        Marshal.WriteInt16(Dest, 2 * i, w);
        i++;
      }
      while (!(w == 0));
    }
    
    protected internal override string GetAsString()
    {
      return GetAsWideString();
    }
    
    [return: Variant]
    protected internal override Object GetAsVariant()
    {
      if (IsManaged)
      {
        GetData(out Object R, false);
        return R;
      }
      else
      {
        IntPtr tempBuf = Marshal.AllocHGlobal(2 * (Size + 1));
        try
        {
          if (GetData(tempBuf, false))
          {
            // The returned string ends at the first zero unit.
            return Marshal.PtrToStringUni(tempBuf);
          }
          return Borland.Vcl.Units.Variants.Null();
        }
        finally
        {
          Marshal.FreeHGlobal(tempBuf);
        }
      }
    }
    
    protected internal string GetAsWideString()
    {
      if (IsManaged)
      {
        GetData(out Object R, false);
        // A null object comes back as an empty string from Convert.ToString.
        return Convert.ToString(R);
      }
      else
      {
        IntPtr tempBuf = Marshal.AllocHGlobal(2 * (Size + 1));
        try
        {
          if (GetData(tempBuf, false))
          {
            return Marshal.PtrToStringUni(tempBuf);
          }
          return "";
        }
        finally
        {
          Marshal.FreeHGlobal(tempBuf);
        }
      }
    }
    
    protected internal override int GetDataSize()
    {
      // Room for Size characters plus the terminator: a Size of 10 gives 22 bytes.
      return 2 * (Size + 1);
    }
    
    protected internal override void SetAsString(string Value)
    {
      SetAsWideString(Value);
    }
    
    protected internal override void SetVarValue([Variant] Object Value)
    {
      SetAsWideString(Convert.ToString(Value));
    }
    
    protected internal void SetAsWideString(string Value)
    {
      // Managed datasets receive the string object unchanged, with no truncation to Size.
      if (DataSet.IsManaged)
        SetData(Value, true);
      else
      {
        int L;
        // A null value counts as length zero here.
        if (Value == null)
          L = 0;
        else
          L = Value.Length;
        byte[] D;
        // Longer text is cut to its first Size characters; CopyString is one-based, so with Size 5
        // "abcdefg" becomes "abcde", 10 bytes.
        if (L > Size)
        {
          string S = Borland.Delphi.Units.System.CopyString(Value, 1, Size);
          D = Borland.Delphi.Units.System.WideBytesOf(S);
        }
        else
          D = Borland.Delphi.Units.System.WideBytesOf(Value);
        int DataLength;
        // A null byte array is treated as no data, which leaves just the terminator.
        if (D == null)
          DataLength = 0;
        else
          DataLength = D.Length;
        // The two extra zero bytes form the terminator that the unmanaged reader stops at; 10 data
        // bytes give a 12-byte buffer.
        byte[] Data = new byte[DataLength + 2];
        if (DataLength > 0)
          Array.Copy(D, Data, DataLength);
        IntPtr tempBuf = Marshal.AllocHGlobal(Data.Length);
        try
        {
          Marshal.Copy(Data, 0, tempBuf, Data.Length);
          SetData(tempBuf, false);
        }
        finally
        {
          Marshal.FreeHGlobal(tempBuf);
        }
      }
    }
    
    public TWideStringField(System.ComponentModel.Component AOwner) : base(AOwner)
    {
      SetDataType(TFieldType.ftWideString);
    }
    
    [Browsable(false)]
    public string Value
    {
      get
      {
        return GetAsWideString();
      }
      
      set
      {
        SetAsWideString(value);
      }
    }
    
    
    static TWideStringField()
    {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
    }
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.CLSCompliant(false)]
    public class _Class: Borland.Vcl.TStringField.MetaTStringField
    {
      public static Borland.Vcl.TWideStringField._Class Create = new Borland.Vcl.TWideStringField._Class();
      public _Class() : base()
      {
        FInstanceTypeHandle = typeof(TWideStringField).TypeHandle;
        FClassParent = TStringField.MetaTStringField.Instance;
      }
      static _Class()
      {
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.TWideStringField).TypeHandle);
      }
      protected internal override void CheckTypeSize(int Value)
      {
        // Only negative sizes are rejected; zero is accepted.
        if (Value < 0)
          Db.DatabaseError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SInvalidFieldSize"), null);
      }
      
      public override object CreateInstance(System.ComponentModel.Component AOwner)
      {
        return new TWideStringField(AOwner);
      }
    }
  }
}
