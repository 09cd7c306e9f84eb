namespace Borland.Delphi
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The root class reference (Delphi's TClass): one instance stands for one type. Each
    /// metaclass sets FInstanceTypeHandle to its type and FClassParent to the reference of the
    /// parent type; where FClassParent is not set, ClassParent looks the base type up.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(false)]
    [TUnitName("Borland.Delphi.System")]
    public class ClassReference
    {
        protected RuntimeTypeHandle FInstanceTypeHandle;
        protected ClassReference FClassParent;

        public ClassReference() { }

        public ClassReference(RuntimeTypeHandle ATypeHandle) => FInstanceTypeHandle = ATypeHandle;

        public void SetInstanceType(RuntimeTypeHandle ATypeHandle) => FInstanceTypeHandle = ATypeHandle;

        public Type InstanceType() => Type.GetTypeFromHandle(FInstanceTypeHandle);

        public ClassReference ClassParent()
        {
            if (FClassParent == null)
            {
                Type t = InstanceType();
                if (t != null && t.BaseType != null)
                    FClassParent = Borland.Delphi.Units.System.GetMetaClass(t.BaseType.TypeHandle);
            }
            return FClassParent;
        }
    }
}
