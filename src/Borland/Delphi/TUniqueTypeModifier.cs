/*
 * Declares a data-free attribute used as the base class of type modifiers such as Extended, with a
 * factory that creates plain instances.
 */
namespace Borland.Delphi
{


using System;

  [Borland.Delphi.TUnitName("Borland.Delphi.System")]
  public class TUniqueTypeModifier : Attribute
  {
    [System.Runtime.InteropServices.ComVisible(false)]
    [CLSCompliant(false)]
    public class  UniqueTypeModifierFactory : ClassReference
    {public virtual Object Create(){return new TUniqueTypeModifier();}public static TUniqueTypeModifier.UniqueTypeModifierFactory Instance ;public UniqueTypeModifierFactory() {this.FInstanceTypeHandle = typeof(TUniqueTypeModifier).TypeHandle;}static  UniqueTypeModifierFactory(){Instance=new UniqueTypeModifierFactory();}
    }
  }
}
