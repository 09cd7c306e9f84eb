/*
 * Supports Delphi-style component streaming with three classes. TClassFinder takes a snapshot of
 * registry groups at construction: those containing a given class, plus the active ones when
 * asked. Later it looks classes up by name only in that snapshot, holding the RegGroups lock
 * around each pass. TPropertyFixup records one unresolved object-property reference and writes the
 * found object in through SetObjectProp; Classes.GlobalFixupReferences finds the root with
 * FindGlobalComponent and the component with FindNestedComponent before calling ResolveReference.
 * OleVariant marks object as a distinct alias type. Each class's static constructor initializes
 * the Classes unit first.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;

namespace Borland.Vcl
{
    [TUnitName("Borland.Vcl.Classes")]
    public class TClassFinder
    {
        /// <summary>
        /// Groups matching at construction, in RegGroups order. It is never refreshed, so groups
        /// added later are not searched.
        /// </summary>
        internal TList FGroups;

        /// <summary>
        /// A null AClass falls back to RegGroups.ActiveClass. With AIncludeActiveGroups true, a
        /// group that contains the class and is also active is added twice.
        /// </summary>
        public TClassFinder([TAliasType(typeof(TClass))] ClassReference AClass = null, bool AIncludeActiveGroups = false)
        {
            FGroups = new TList();
            // The lock covers both reading ActiveClass and walking the group list. The finally
            // block unlocks even if InGroup throws.
            Borland.Vcl.Units.Classes.RegGroups.Lock();
            try
            {
                if (AClass == null) AClass = Borland.Vcl.Units.Classes.RegGroups.ActiveClass;

                for (int index = 0; index < Borland.Vcl.Units.Classes.RegGroups.FGroups.Count; index++)
                {
                    ClassRegistry group = Borland.Vcl.Units.Classes.RegGroups.FGroups[index] as ClassRegistry;
                    if (group.InGroup(AClass)) FGroups.Add(group);
                }

                if (AIncludeActiveGroups)
                {
                    for (int index = 0; index < Borland.Vcl.Units.Classes.RegGroups.FGroups.Count; index++)
                    {
                        ClassRegistry group = Borland.Vcl.Units.Classes.RegGroups.FGroups[index] as ClassRegistry;
                        if (group.Active) FGroups.Add(group);
                    }
                }
            }
            finally
            {
                Borland.Vcl.Units.Classes.RegGroups.Unlock();
            }
        }

        /// <summary>
        /// Groups are tried in snapshot order and the first non-null result wins. The result is
        /// null when no group knows the name or the snapshot is empty.
        /// </summary>
        [return: TAliasType(typeof(TClass))]
        public ClassReference GetClass(string AClassName)
        {
            ClassReference result = null;
            Borland.Vcl.Units.Classes.RegGroups.Lock();
            try
            {
                for (int index = 0; index < FGroups.Count; index++)
                {
                    ClassRegistry group = FGroups[index] as ClassRegistry;
                    result = group.GetClass(AClassName);
                    if (result != null)
                    {
                        // CurrentException is cleared only on a hit; after a miss it stays as the
                        // group lookups left it.
                        Borland.Delphi.Units.System.CurrentException = null;
                        break;
                    }
                }
            }
            finally
            {
                Borland.Vcl.Units.Classes.RegGroups.Unlock();
            }
            return result;
        }

        /// <summary>
        /// Proc is called while the RegGroups lock is held, once for each class each snapshot group
        /// reports.
        /// </summary>
        public void GetClasses(TGetClass Proc)
        {
            Borland.Vcl.Units.Classes.RegGroups.Lock();
            try
            {
                for (int index = 0; index < FGroups.Count; index++)
                {
                    (FGroups[index] as ClassRegistry).GetClasses(Proc);
                }
            }
            finally
            {
                Borland.Vcl.Units.Classes.RegGroups.Unlock();
            }
        }

        /// <summary>
        /// Free and the members below give the class Delphi's TObject surface by forwarding to
        /// TObjectHelper. The static ones take the metaclass as Self in place of a class method's
        /// implicit class.
        /// </summary>
        public void Free() => TObjectHelper.Free(this);

        [return: TAliasType(typeof(TClass))]
        public ClassReference ClassType() => TObjectHelper.ClassType(this);

        [TMethodAttribute(4u)]
        public static string ClassName(TClassFinder.TClassFinderMeta Self) => TObjectHelper.ClassName(Self);

        [TMethodAttribute(4u)]
        public static bool ClassNameIs(TClassFinder.TClassFinderMeta Self, string Name) => TObjectHelper.ClassNameIs(Self, Name);

        [TMethodAttribute(4u)]
        [return: TAliasType(typeof(TClass))]
        public static ClassReference ClassParent(TClassFinder.TClassFinderMeta Self) => TObjectHelper.ClassParent(Self);

        [TMethodAttribute(4u)]
        public static Type ClassInfo(TClassFinder.TClassFinderMeta Self) => TObjectHelper.ClassInfo(Self);

        [TMethodAttribute(4u)]
        public static bool InheritsFrom(TClassFinder.TClassFinderMeta Self, ClassReference AClass) => TObjectHelper.InheritsFrom(Self, AClass);

        [TMethodAttribute(4u)]
        public static MemberInfo MethodAddress(TClassFinder.TClassFinderMeta Self, string AName) => TObjectHelper.MethodAddress(Self, AName);

        [TMethodAttribute(4u)]
        public static string MethodName(TClassFinder.TClassFinderMeta Self, MemberInfo ACode) => TObjectHelper.MethodName(Self, ACode);

        public object FieldAddress(string AName) => TObjectHelper.FieldAddress(this, AName);

        public void Dispatch(ref object Message) => TObjectHelper.Dispatch(this, ref Message);

        /// <summary>
        /// Running the Classes unit's class constructor first creates RegGroups, which the
        /// constructor and both lookups use.
        /// </summary>
        static TClassFinder() => RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);

        [ComVisible(false)]
        [CLSCompliant(false)]
        public class TClassFinderMeta : ClassReference
        {
            public static TClassFinder.TClassFinderMeta Instance;

            public TClassFinderMeta() => FInstanceTypeHandle = typeof(TClassFinder).TypeHandle;

            static TClassFinderMeta()
            {
                Instance = new TClassFinder.TClassFinderMeta();
                RuntimeHelpers.RunClassConstructor(typeof(TClassFinder).TypeHandle);
            }

            public virtual object Create([TAliasType(typeof(TClass))] ClassReference AClass = null, bool AIncludeActiveGroups = false) => new TClassFinder(AClass, AIncludeActiveGroups);
        }
    }

    /// <summary>
    /// One pending assignment: property FPropInfo of FInstance should receive the component named
    /// FName inside the top-level root named FRootName, once that root can be found.
    /// </summary>
    internal class TPropertyFixup
    {
        public MarshalByRefObject FInstance;
        /// <summary>
        /// Classes.RemoveFixupReferences compares this field to drop all fixups belonging to one
        /// root.
        /// </summary>
        public Component FInstanceRoot;
        public MemberInfo FPropInfo;
        public string FRootName;
        public string FName;

        public TPropertyFixup(MarshalByRefObject Instance, Component InstanceRoot, MemberInfo PropInfo, string RootName, string Name)
        {
            FInstance = Instance;
            FInstanceRoot = InstanceRoot;
            FPropInfo = PropInfo;
            FRootName = RootName;
            FName = Name;
        }

        /// <summary>
        /// Finds the first '.' using a 1-based position. For "Form2.Button1", dotPos stops at 6, so
        /// 5 characters from position 1 go to FRootName and the rest from position 7 go to FName.
        /// Only the first dot splits, so "A.B.C" gives name "B.C". With no dot, or a null or empty
        /// FName, nothing changes and the result is false.
        /// </summary>
        public bool MakeGlobalReference()
        {
            int dotPos = 1;
            while (dotPos <= (FName?.Length ?? 0) && FName[dotPos - 1] != '.')
            {
                dotPos++;
            }

            if (dotPos <= (FName?.Length ?? 0))
            {
                FRootName = Borland.Delphi.Units.System.CopyString(FName, 1, dotPos - 1);
                FName = Borland.Delphi.Units.System.CopyString(FName, dotPos + 1, int.MaxValue);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reference is null when FindNestedComponent found no component, and that null is passed
        /// on. Virtual, so a subclass can resolve differently.
        /// </summary>
        public virtual void ResolveReference(object Reference) => Borland.Vcl.Units.TypInfo.SetObjectProp(FInstance, FPropInfo, Reference, true);

        public void Free() => TObjectHelper.Free(this);

        [return: TAliasType(typeof(TClass))]
        public ClassReference ClassType() => TObjectHelper.ClassType(this);

        [TMethodAttribute(4u)]
        public static string ClassName(TPropertyFixup.TPropertyFixupMeta Self) => TObjectHelper.ClassName(Self);

        [TMethodAttribute(4u)]
        public static bool ClassNameIs(TPropertyFixup.TPropertyFixupMeta Self, string Name) => TObjectHelper.ClassNameIs(Self, Name);

        [TMethodAttribute(4u)]
        [return: TAliasType(typeof(TClass))]
        public static ClassReference ClassParent(TPropertyFixup.TPropertyFixupMeta Self) => TObjectHelper.ClassParent(Self);

        [TMethodAttribute(4u)]
        public static Type ClassInfo(TPropertyFixup.TPropertyFixupMeta Self) => TObjectHelper.ClassInfo(Self);

        [TMethodAttribute(4u)]
        public static bool InheritsFrom(TPropertyFixup.TPropertyFixupMeta Self, ClassReference AClass) => TObjectHelper.InheritsFrom(Self, AClass);

        [TMethodAttribute(4u)]
        public static MemberInfo MethodAddress(TPropertyFixup.TPropertyFixupMeta Self, string AName) => TObjectHelper.MethodAddress(Self, AName);

        [TMethodAttribute(4u)]
        public static string MethodName(TPropertyFixup.TPropertyFixupMeta Self, MemberInfo ACode) => TObjectHelper.MethodName(Self, ACode);

        public object FieldAddress(string AName) => TObjectHelper.FieldAddress(this, AName);

        public void Dispatch(ref object Message) => TObjectHelper.Dispatch(this, ref Message);

        static TPropertyFixup() => RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);

        [CLSCompliant(false)]
        [ComVisible(false)]
        public class TPropertyFixupMeta : ClassReference
        {
            public static TPropertyFixup.TPropertyFixupMeta Instance;

            public TPropertyFixupMeta() => FInstanceTypeHandle = typeof(TPropertyFixup).TypeHandle;

            static TPropertyFixupMeta()
            {
                Instance = new TPropertyFixup.TPropertyFixupMeta();
                RuntimeHelpers.RunClassConstructor(typeof(TPropertyFixup).TypeHandle);
            }

            public virtual object Create(MarshalByRefObject Instance, Component InstanceRoot, MemberInfo PropInfo, string RootName, string Name) => new TPropertyFixup(Instance, InstanceRoot, PropInfo, RootName, Name);
        }
    }

    /// <summary>
    /// Names object, through GetImplType, as the type actually used for OleVariant values; the
    /// class has no state.
    /// </summary>
    [TAlias(typeof(object))]
    public class OleVariant : TUniqueTypeModifier
    {
        public static Type GetImplType() => typeof(object);

        public OleVariant()
        {
        }
    }
}
