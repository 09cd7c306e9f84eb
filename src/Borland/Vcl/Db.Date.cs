/*
 * Provides a date-only variant of the date-time field: it sets data type ftDate and reports a
 * smaller storage size. Reading, formatting and parsing stay in TDateTimeField, which picks
 * ShortDateFormat and StrToDate from that data type. A nested metaclass builds instances and
 * chains to the date-time metaclass.
 */
using System;
using Borland.Delphi;
using Borland.Vcl.Units;
namespace Borland.Vcl
{
  [TUnitName("Borland.Vcl.Db")]
  public class TDateField: Borland.Vcl.TDateTimeField
  {
    protected internal override int GetDataSize()
    {
      // Reports four bytes instead of the base's sizeof(TDateTime).
      return 4;
    }
    
    public TDateField(System.ComponentModel.Component AOwner) : base(AOwner)
    {
      SetDataType(TFieldType.ftDate);
    }
    
    
    static TDateField()
    {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
    }
    [System.CLSCompliant(false)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class _Class: Borland.Vcl.TDateTimeField._Class
    {
      public static Borland.Vcl.TDateField._Class Create = new Borland.Vcl.TDateField._Class();
      public _Class() : base()
      {
        FInstanceTypeHandle = typeof(TDateField).TypeHandle;
        FClassParent = TDateTimeField._Class.Create;
      }
      static _Class()
      {
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.TDateField).TypeHandle);
      }
      public override object CreateInstance(System.ComponentModel.Component AOwner)
      {
        return new TDateField(AOwner);
      }
    }
  }
}
