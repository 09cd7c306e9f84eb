/*
 * Declares a data-free marker attribute that may only be placed on fields. Its nested factory
 * stores the attribute's type handle and exposes one shared Instance, created by its static
 * constructor, whose Create returns a new attribute.
 */
namespace Borland.Delphi
{
    using System;
    

    [AttributeUsage(AttributeTargets.Field)]
    [Borland.Delphi.TUnitName("Borland.Delphi.System")]
    public class TResourceKeyStringAttribute : Attribute
    {
        [CLSCompliant(false)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public class ResourceKeyStringAttributeFactory : ClassReference
        {public virtual Object Create(){return new TResourceKeyStringAttribute();}public static TResourceKeyStringAttribute.ResourceKeyStringAttributeFactory Instance ;public ResourceKeyStringAttributeFactory() {this.FInstanceTypeHandle = typeof(TResourceKeyStringAttribute).TypeHandle;}static  ResourceKeyStringAttributeFactory(){Instance=new ResourceKeyStringAttributeFactory();}
        }
    }
}
