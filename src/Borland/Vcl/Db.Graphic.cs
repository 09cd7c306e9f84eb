/*
 * Provides a blob field that differs from its base only by setting data type ftGraphic when it is
 * built, with a nested metaclass that builds instances and chains to the blob field metaclass.
 * Static constructors make the Db unit's class constructor run before either type is used.
 */
using System;
using Borland.Delphi;
using Borland.Vcl.Units;
namespace Borland.Vcl
{
  [TUnitName("Borland.Vcl.Db")]
  public class TGraphicField: Borland.Vcl.TBlobField
  {
    public TGraphicField(System.ComponentModel.Component AOwner) : base(AOwner)
    {
      SetDataType(TFieldType.ftGraphic);
    }
    
    
    static TGraphicField()
    {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
    }
    [System.CLSCompliant(false)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class _Class: Borland.Vcl.TBlobField.BlobFieldClass
    {
      public static Borland.Vcl.TGraphicField._Class Create = new Borland.Vcl.TGraphicField._Class();
      public _Class() : base()
      {
        FInstanceTypeHandle = typeof(TGraphicField).TypeHandle;
        FClassParent = TBlobField.BlobFieldClass.BlobFieldClassInstance;
      }
      static _Class()
      {
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.TGraphicField).TypeHandle);
      }
      public override object CreateInstance(System.ComponentModel.Component AOwner)
      {
        return new TGraphicField(AOwner);
      }
    }
  }
}
