/*
 * Provides a time-only variant of the date-time field: it sets data type ftTime, so the inherited
 * code formats with LongTimeFormat and parses with StrToTime, and it reports a smaller storage
 * size. A nested metaclass builds instances and chains to the date-time metaclass.
 */
using System;
using Borland.Delphi;
using Borland.Vcl.Units;
namespace Borland.Vcl
{
  [TUnitName("Borland.Vcl.Db")]
  public class TTimeField: Borland.Vcl.TDateTimeField
  {
    protected internal override int GetDataSize()
    {
      // Reports four bytes instead of the base's sizeof(TDateTime).
      return 4;
    }
    
    public TTimeField(System.ComponentModel.Component AOwner) : base(AOwner)
    {
      SetDataType(TFieldType.ftTime);
    }
    
    
    static TTimeField()
    {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
    }
    [System.CLSCompliant(false)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class _Class: Borland.Vcl.TDateTimeField._Class
    {
      public static Borland.Vcl.TTimeField._Class Create = new Borland.Vcl.TTimeField._Class();
      public _Class() : base()
      {
        FInstanceTypeHandle = typeof(TTimeField).TypeHandle;
        FClassParent = TDateTimeField._Class.Create;
      }
      static _Class()
      {
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.TTimeField).TypeHandle);
      }
      public override object CreateInstance(System.ComponentModel.Component AOwner)
      {
        return new TTimeField(AOwner);
      }
    }
  }
}
