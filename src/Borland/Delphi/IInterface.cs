namespace Borland.Delphi
{
    using System;

    /// <summary>
    /// Marks an object parameter that holds an interface reference (Delphi's IInterface). On .NET
    /// an interface reference is a plain object, so GetImplType returns Object.
    /// </summary>
    [Borland.Delphi.TAliasAttribute(typeof(Object))]
    public class IInterface : Borland.Delphi.TUniqueTypeModifier
    {
        public static Type GetImplType() { return typeof(Object); }
    }
}
