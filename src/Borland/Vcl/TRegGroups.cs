/*
 * TRegGroups keeps an ordered list of ClassRegistry groups, starting with an active default group
 * rooted at MarshalByRefObject. FindGroup asks ClassRegistry.BestGroup to choose among all groups
 * for a class. Registration calls go to that chosen group, while GetClass searches only the groups
 * marked active by the last Activate call, in list order. GroupWith adds a class to a group,
 * creating the group if needed, and moves descendant entries from other groups into it. Lock and
 * Unlock wrap Monitor on this instance, so callers must pair them on one thread.
 */
namespace Borland.Vcl
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Reflection;
    using System.Resources;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Threading;
    using Borland.Delphi;

    internal class TRegGroups
    {
        /// <summary>
        /// List of ClassRegistry groups. Index 0 is the default group from the constructor, unless
        /// UnregisterClass later deletes it.
        /// </summary>
        internal TList FGroups;
        /// <summary>
        /// Class passed to the most recent Activate call. It stays null until the first call.
        /// </summary>
        internal ClassReference FActiveClass;
        /// <summary>
        /// Folds over every group, feeding the current best into BestGroup each time, starting from
        /// null. The winner therefore depends on BestGroup's comparison and on list order.
        /// </summary>
        internal ClassRegistry FindGroup([TAliasType(typeof(ClassReference))] ClassReference AClass)
        {
            ClassRegistry result = null;
            for (int Index = 0; Index < FGroups.Count; Index++)
            {
                ClassRegistry G = FGroups[Index] as ClassRegistry;
                result = ClassRegistry.BestGroup(ClassRegistry.ClassRegistryClass.RegistryPrototype, G, result, AClass);
            }

            return result;
        }

        /// <summary>
        /// Creates the default group and marks it active, so GetClass works before any Activate
        /// call.
        /// </summary>
        public TRegGroups()
        {
            FGroups = new TList();
            ClassRegistry g = new ClassRegistry(Borland.Delphi.Units.System.GetMetaClass(typeof(MarshalByRefObject).TypeHandle));
            FGroups.Add(g);
            g.Active = true;
        }

        /// <summary>
        /// Does nothing when AClass equals the current active class. Otherwise every group's Active
        /// flag is recomputed from InGroup(AClass).
        /// </summary>
        public void Activate([TAliasType(typeof(ClassReference))] ClassReference AClass)
        {
            if (Object.Equals(FActiveClass, AClass) == false)
            {
                FActiveClass = AClass;
                for (int Index = 0; Index < FGroups.Count; Index++)
                {
                    ClassRegistry gG;
                    gG = FGroups[Index] as ClassRegistry;
                    gG.Active = gG.InGroup(AClass);
                }

            }

        }

        /// <summary>
        /// The first active group that returns a class wins. For example, if groups 0 and 2 are
        /// active and both know "TFoo", group 0's class is returned. Returns null when no active
        /// group knows the name.
        /// </summary>
        [return: TAliasType(typeof(ClassReference))]
        public ClassReference GetClass([In] string AClassName)
        {
            ClassRegistry G;
            ClassReference result = null;
            for (int Index = 0; Index < FGroups.Count; Index++)
            {
                G = FGroups[Index] as ClassRegistry;
                if (G.Active)
                {
                    result = G.GetClass(AClassName);
                }

                if ((result != null))
                {
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the metaclass of the first entry in FGroupClasses of the group chosen for
        /// AClass, or null when FindGroup chooses none.
        /// </summary>
        [return: TAliasType(typeof(ClassReference))]
        public ClassReference GroupedWith([TAliasType(typeof(ClassReference))] ClassReference AClass)
        {
            ClassRegistry GroupObj;
            ClassReference result = default(ClassReference);
            result = null;
            GroupObj = FindGroup(AClass);
            if ((GroupObj != null))
            {
                result = Borland.Delphi.Units.System.GetMetaClassOf(GroupObj.FGroupClasses[0]);
            }

            return result;
        }

        /// <summary>
        /// After adding AClass to the group of AGroupClass, scans every other group for entries
        /// whose class descends from AClass and that FindGroup now assigns to G. Those entries move
        /// into G under their class name.
        /// </summary>
        public void GroupWith([TAliasType(typeof(ClassReference))] ClassReference AClass, [TAliasType(typeof(ClassReference))] ClassReference AGroupClass)
        {
            #region Variable Declarations
            // Held in a struct so it can be passed by reference to RaiseUnknownGroup.
            GroupClassHolder StackFrame;
            ClassEntry[] Items;
            int Index;
            ClassReference CompareClass;
            #endregion
            StackFrame.AGroupClass = AGroupClass;
            ClassRegistry G = FindGroup(StackFrame.AGroupClass);
            if (G == null)
            {
                // StartGroup is a no-op if some group already lists AGroupClass, so the second
                // FindGroup can still return null.
                StartGroup(StackFrame.AGroupClass);
                G = FindGroup(StackFrame.AGroupClass);
                if (G == null)
                {
                    // RaiseUnknownGroup always throws, so G is non-null at AddClass.
                    RaiseUnknownGroup(ref StackFrame);
                }

            }

            // Must run before the scan, because the FindGroup test inside the loop relies on G
            // already holding AClass.
            G.AddClass(AClass);
            ClassRegistry OtherGroup;
            for (int GroupIndex = 0; GroupIndex < FGroups.Count; GroupIndex++)
            {
                OtherGroup = FGroups[GroupIndex] as ClassRegistry;
                if (Object.Equals(OtherGroup, G) == false)
                {
                    // Entries are copied to an array first, so removing keys from FClassList does
                    // not disturb the iteration.
                    Items = new ClassEntry[OtherGroup.FClassList.Count];
                    OtherGroup.FClassList.Values.CopyTo(Items, 0);
                    for (Index = Items.Length - 1; Index >= 0; Index--)
                    {
                        // Entries without a valid class reference are skipped, since there is no
                        // class to test.
                        if (Items[Index].ClassRefValid())
                        {
                            CompareClass = Items[Index].GetClassRef();
                            // Both tests are needed: inheritance alone would pull in descendants
                            // that BestGroup still places elsewhere.
                            if (TObjectHelper.InheritsFrom(CompareClass, AClass) 
                                        && Object.Equals(FindGroup(CompareClass), G))
                            {
                                // The entry is removed and re-added under CompareClass's name.
                                OtherGroup.FClassList.Remove(TObjectHelper.ClassName(CompareClass));
                                G.FClassList[TObjectHelper.ClassName(CompareClass)] = Items[Index];
                            }
                        }
                    }

                }
            }

        }

        /// <summary>
        /// Monitor locks are reentrant and thread-owned. Each Lock needs a matching Unlock on the
        /// same thread.
        /// </summary>
        public void Lock()
        {
            Monitor.Enter(this);
            return;
        }

        /// <summary>
        /// Silently ignored when no group is chosen for AClass. The same holds for
        /// RegisterClassAlias.
        /// </summary>
        public void RegisterClass([TAliasType(typeof(ClassReference))] ClassReference AClass)
        {
            ClassRegistry G = FindGroup(AClass);
            if ((G != null))
            {
                G.RegisterClass(AClass);
            }

        }

        public void RegisterClassAlias([TAliasType(typeof(ClassReference))] ClassReference AClass, [In] string Alias)
        {
            ClassRegistry G = FindGroup(AClass);
            if ((G != null))
            {
                G.RegisterClassAlias(AClass, Alias);
            }

        }

        /// <summary>
        /// Walks from the last group to the first, so deleting the current index does not shift
        /// groups not yet visited. Every group receives the unregister call. For example, with
        /// three groups, if group 1's FGroupClasses becomes empty it is deleted and the loop
        /// continues at 0. The default group can also be removed this way.
        /// </summary>
        public void UnregisterClass([TAliasType(typeof(ClassReference))] ClassReference AClass)
        {
            int Index = FGroups.Count - 1;
            if ((Index >= 0))
            {
                do
                {
                    ClassRegistry G = FGroups[Index] as ClassRegistry;
                    G.UnregisterClass(AClass);
                    if ((G.FGroupClasses.Count == 0))
                    {
                        FGroups.Delete(Index);
                    }

                    Index--;
                }
                while (!(Index == -1));
            }

        }

        /// <summary>
        /// True if any group reports AClass as registered.
        /// </summary>
        public bool Registered([TAliasType(typeof(ClassReference))] ClassReference AClass)
        {
            for (int Index = 0; Index < FGroups.Count; Index++)
            {
                if ((FGroups[Index] as ClassRegistry).Registered(AClass))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Appends a new group for AClass unless some group already lists it in FGroupClasses. The
        /// new group's Active flag is not set here.
        /// </summary>
        public void StartGroup([TAliasType(typeof(ClassReference))] ClassReference AClass)
        {
            for (int Index = 0; Index < FGroups.Count; Index++)
            {
                if (((FGroups[Index] as ClassRegistry).FGroupClasses.IndexOf(AClass)) >= 0)
                {
                    return;
                }
            }

            FGroups.Add(new ClassRegistry(AClass));
        }

        /// <summary>
        /// Monitor.Exit throws SynchronizationLockException if the calling thread does not hold the
        /// lock.
        /// </summary>
        public void Unlock()
        {
            Monitor.Exit(this);
            return;
        }

        #region Properties
        [Browsable(false)]
        [TAliasType(typeof(ClassReference))]
        public ClassReference ActiveClass
        {
            [return: TAliasType(typeof(ClassReference))] get
            {
                return FActiveClass;
            }
        }

        #endregion
        #region Wrapper Classes

        [ComVisible(false)]
        [CLSCompliant(false)]
        public class MetaTRegGroups : ClassReference
        {

            public static MetaTRegGroups Instance = new MetaTRegGroups();
            public MetaTRegGroups()
            {
                this.FInstanceTypeHandle = typeof(TRegGroups).TypeHandle;
            }

            static MetaTRegGroups()
            {
                RuntimeHelpers.RunClassConstructor(typeof(TRegGroups).TypeHandle);
            }

            /// <summary>
            /// Returns a fresh registry holding only the default group.
            /// </summary>
            public virtual object CreateInstance()
            {
                return new TRegGroups();
            }
        }
        #endregion
        public void Free()
        {
            TObjectHelper.Free(this);
        }

        [return: TAliasType(typeof(ClassReference))]
        public ClassReference ClassType()
        {
            return TObjectHelper.ClassType(this);
        }

        [TMethod(4)]
        public static string ClassName(MetaTRegGroups Self)
        {
            return TObjectHelper.ClassName(Self);
        }

        [TMethod(4)]
        public static bool ClassNameIs(MetaTRegGroups Self, [In] string Name)
        {
            return TObjectHelper.ClassNameIs(Self, Name);
        }

        [TMethod(4)]
        [return: TAliasType(typeof(ClassReference))]
        public static ClassReference ClassParent(MetaTRegGroups Self)
        {
            return TObjectHelper.ClassParent(Self);
        }

        [TMethod(4)]
        public static Type ClassInfo(MetaTRegGroups Self)
        {
            return TObjectHelper.ClassInfo(Self);
        }

        [TMethod(4)]
        public static bool InheritsFrom(MetaTRegGroups Self, ClassReference AClass)
        {
            return TObjectHelper.InheritsFrom(Self, AClass);
        }

        [TMethod(4)]
        public static MemberInfo MethodAddress(MetaTRegGroups Self, [In] string AName)
        {
            return TObjectHelper.MethodAddress(Self, AName);
        }

        [TMethod(4)]
        public static string MethodName(MetaTRegGroups Self, MemberInfo ACode)
        {
            return TObjectHelper.MethodName(Self, ACode);
        }

        public object FieldAddress([In] string AName)
        {
            return TObjectHelper.FieldAddress(this, AName);
        }

        public void Dispatch(ref Object Message)
        {
            TObjectHelper.Dispatch(this, ref Message);
        }

        /// <summary>
        /// Runs the Classes unit's initializer before TRegGroups is first used.
        /// </summary>
        static TRegGroups()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
        }

        /// <summary>
        /// Always throws. It formats the SUnknownGroup resource string with the group class name
        /// and builds the exception through CreateFmt, passing the EFilerError metaclass as Self.
        /// </summary>
        private static void RaiseUnknownGroup([In] ref GroupClassHolder Frame)
        {
            EFilerError.MetaEFilerError eFilerError = EFilerError.MetaEFilerError.Instance;
            string S = Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SUnknownGroup");
            object[] Args = new object[1];
            Args[0] = TObjectHelper.ClassName(Frame.AGroupClass);
            throw EStreamError.CreateFmt(eFilerError, S, Args);
        }
    }
}
