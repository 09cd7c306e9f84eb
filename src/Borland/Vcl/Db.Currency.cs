/*
 * Provides a float field with data type ftCurrency that starts with its currency flag on, plus a
 * nested metaclass that builds it and chains to the float field's metaclass.
 */
using System;
using System.ComponentModel;
using Borland.Delphi;
using Borland.Vcl.Units;
namespace Borland.Vcl
{
  [TUnitName("Borland.Vcl.Db")]
  public class TCurrencyField: Borland.Vcl.TFloatField
  {
    public TCurrencyField(System.ComponentModel.Component AOwner) : base(AOwner)
    {
      SetDataType(TFieldType.ftCurrency);
      // Set on the field directly, so no PropertyChanged notification fires during construction as
      // it would through SetCurrency.
      FCurrency = true;
    }
    
    
    /// <summary>
    /// Redeclared with new only to change its designer attributes; both accessors pass straight to
    /// the base property, so storage and change notification stay in TFloatField.
    /// </summary>
    [Browsable(true)]
    [DefaultValue((short)(-1))]
    public new bool currency
    {
      get
      {
        return base.currency;
      }
      
      set
      {
        base.currency = value;
      }
    }
    
    
    static TCurrencyField()
    {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
    }
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.CLSCompliant(false)]
    public class _Class: Borland.Vcl.TFloatField._Class
    {
      public static Borland.Vcl.TCurrencyField._Class Create = new Borland.Vcl.TCurrencyField._Class();
      public _Class() : base()
      {
        FInstanceTypeHandle = typeof(TCurrencyField).TypeHandle;
        FClassParent = TFloatField._Class.Create;
      }
      static _Class()
      {
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.TCurrencyField).TypeHandle);
      }
      public override object CreateInstance(System.ComponentModel.Component AOwner)
      {
        return new TCurrencyField(AOwner);
      }
    }
  }
}
