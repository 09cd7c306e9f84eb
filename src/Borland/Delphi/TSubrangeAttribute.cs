/*
 * Declares a data-free marker attribute limited to enum types, plus a factory that creates it and
 * keeps a single shared Instance built in its static constructor.
 */
namespace Borland.Delphi
{
    using System;
    

    [AttributeUsage(AttributeTargets.Enum)]
    [Borland.Delphi.TUnitName("Borland.Delphi.System")]
    public class TSubrangeAttribute : Attribute
    {
        [CLSCompliant(false)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public class SubrangeAttributeFactory : ClassReference
        {public virtual Object Create(){return new TSubrangeAttribute();}public static TSubrangeAttribute.SubrangeAttributeFactory Instance ;public SubrangeAttributeFactory() {this.FInstanceTypeHandle = typeof(TSubrangeAttribute).TypeHandle;}static  SubrangeAttributeFactory(){Instance=new SubrangeAttributeFactory();}
        }
    }
}
