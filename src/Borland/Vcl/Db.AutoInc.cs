/*
 * Provides an integer field whose data type is switched to ftAutoInc when it is built, and a
 * nested metaclass object that records the instance type and its parent metaclass and builds new
 * fields on request. The static constructors make the Db unit's class constructor run before
 * either type is used, and the nested one also runs the field's own class constructor.
 */
using System;
using Borland.Delphi;
using Borland.Vcl.Units;
namespace Borland.Vcl
{
  [TUnitName("Borland.Vcl.Db")]
  public class TAutoIncField: Borland.Vcl.TIntegerField
  {
    public TAutoIncField(System.ComponentModel.Component AOwner) : base(AOwner)
    {
      SetDataType(TFieldType.ftAutoInc);
    }
    
    
    static TAutoIncField()
    {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
    }
    [System.CLSCompliant(false)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class _Class: Borland.Vcl.TIntegerField.IntegerFieldClass
    {
      public static Borland.Vcl.TAutoIncField._Class Create = new Borland.Vcl.TAutoIncField._Class();
      public _Class() : base()
      {
        FInstanceTypeHandle = typeof(TAutoIncField).TypeHandle;
        FClassParent = TIntegerField.IntegerFieldClass.IntegerFieldClassInstance;
      }
      static _Class()
      {
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.TAutoIncField).TypeHandle);
      }
      public override object CreateInstance(System.ComponentModel.Component AOwner)
      {
        return new TAutoIncField(AOwner);
      }
    }
  }
}
