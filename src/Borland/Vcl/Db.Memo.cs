/*
 * Provides a blob field for text: it sets data type ftMemo, turns transliteration on, and accepts
 * more characters in Far East locales. A nested metaclass builds instances and chains to the blob
 * field metaclass.
 */
using System;
using System.ComponentModel;
using Borland.Delphi;
using Borland.Vcl.Units;
namespace Borland.Vcl
{
  [TUnitName("Borland.Vcl.Db")]
  public class TMemoField: Borland.Vcl.TBlobField
  {
    public TMemoField(System.ComponentModel.Component AOwner) : base(AOwner)
    {
      SetDataType(TFieldType.ftMemo);
      // Assigned through the redeclared property below, which forwards to the base.
      Transliterate = true;
    }
    
    public override bool IsValidChar(char InputChar)
    {
      bool R = base.IsValidChar(InputChar);
      // In Far East locales any character above code 255 is accepted on top of the base set;
      // elsewhere only the base decides.
      if (!R)
        R = SysUtils.SysLocale.FarEast && (InputChar > 255);
      return R;
    }
    
    /// <summary>
    /// Redeclared with new only to change designer attributes; storage stays in the base property.
    /// </summary>
    [Browsable(true)]
    [DefaultValue((short)(-1))]
    public new bool Transliterate
    {
      get
      {
        return base.Transliterate;
      }
      
      set
      {
        base.Transliterate = value;
      }
    }
    
    
    static TMemoField()
    {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
    }
    [System.CLSCompliant(false)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class _Class: Borland.Vcl.TBlobField.BlobFieldClass
    {
      public static Borland.Vcl.TMemoField._Class Create = new Borland.Vcl.TMemoField._Class();
      public _Class() : base()
      {
        FInstanceTypeHandle = typeof(TMemoField).TypeHandle;
        FClassParent = TBlobField.BlobFieldClass.BlobFieldClassInstance;
      }
      static _Class()
      {
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.TMemoField).TypeHandle);
      }
      public override object CreateInstance(System.ComponentModel.Component AOwner)
      {
        return new TMemoField(AOwner);
      }
    }
  }
}
