/*
 * Declares an attribute for classes, structs and enums that records the type they stand for,
 * readable through OriginalType, and a factory that builds it from that type. Extended is tagged
 * as an alias of Double, and its GetImplType returns Double; Currency marks its implicit Double
 * conversion result with Extended.
 */
namespace Borland.Delphi
{
  using System;
  using System.ComponentModel;


  [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum)]
  [Borland.Delphi.TUnitName("Borland.Delphi.System")]
  public class TAliasAttribute : Attribute
  {
    private Type FOriginalType;

    public TAliasAttribute(Type AOriginalType) { FOriginalType = AOriginalType; }

    [Browsable(false)]
    public Type OriginalType { get { return FOriginalType; } }
    [System.Runtime.InteropServices.ComVisible(false)]
    [CLSCompliant(false)]
    public class  AliasAttributeFactory : ClassReference
    {public virtual Object Create(Type AOriginalType){return new TAliasAttribute(AOriginalType);}public static TAliasAttribute.AliasAttributeFactory Instance ;public AliasAttributeFactory() {this.FInstanceTypeHandle = typeof(TAliasAttribute).TypeHandle;}static  AliasAttributeFactory(){Instance=new AliasAttributeFactory();}
    }
  }
    [Borland.Delphi.TAliasAttribute(typeof(Double))]
    public class Extended : Borland.Delphi.TUniqueTypeModifier
    {
        public static Type GetImplType() { return typeof(Double); }
    }
}
