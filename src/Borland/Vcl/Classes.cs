/*
 * Keeps a registry of classes that can be looked up by case-insensitive name or alias, and also
 * defines a list exception type and a forward-only enumerator over a TList. A ClassRegistry holds
 * one or more group root classes, and BestGroup chooses between two registries by comparing how
 * specific those roots are for a given class. RegisterClass and RegisterClassAlias store
 * ClassEntry objects under names, GetClass resolves them, and UnregisterClass removes a class
 * together with its aliases. Each type also has static helpers that take a metaclass Self and
 * forward to TObjectHelper, plus a nested ClassReference subclass whose prototype creates
 * instances.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Borland.Delphi;

namespace Borland.Vcl
{
#pragma warning disable 672, 628, 108

    /// <summary>
    /// A group of classes defined by its root classes: a class belongs to the group when it
    /// descends from any root. Names and aliases map to shared ClassEntry objects.
    /// </summary>
    internal class ClassRegistry
    {
        /// <summary>
        /// Keys are class names and aliases, so several keys can point to one ClassEntry.
        /// </summary>
        internal Hashtable FClassList;
        /// <summary>
        /// Holds only the alias keys, each mapped to the same entry as in FClassList, so that
        /// UnregisterClass can find the aliases of an entry.
        /// </summary>
        internal Hashtable FAliasList;
        /// <summary>
        /// Root classes of the group, stored as untyped list items; the constructor always adds the
        /// first one.
        /// </summary>
        internal TList FGroupClasses;
        internal bool FActive;

        /// <summary>
        /// Returns the most derived root that AClass descends from, or null when it is outside the
        /// group. With roots TPersistent then TComponent and AClass TButton, best becomes
        /// TPersistent and is then replaced by TComponent, because TComponent descends from
        /// TPersistent.
        /// </summary>
        [return: TAliasType(typeof(ClassReference))]
        internal ClassReference BestClass([TAliasType(typeof(ClassReference))] ClassReference AClass)
        {
            ClassReference best = null;
            for (int index = 0; index < FGroupClasses.Count; index++)
            {
                // List items are untyped, so each is turned back into a class reference before it
                // is compared.
                ClassReference groupClass = Borland.Delphi.Units.System.GetMetaClassOf(FGroupClasses[index]);
                // A later matching root replaces the current best only if it descends from it, so
                // when two matching roots are unrelated, the one found first is kept.
                if (TObjectHelper.InheritsFrom(AClass, groupClass))
                    if (best == null || TObjectHelper.InheritsFrom(groupClass, best)) best = groupClass;
            }
            return best;
        }

        /// <summary>
        /// Both tables compare keys case-insensitively, so "TButton" and "tbutton" are the same
        /// key.
        /// </summary>
        public ClassRegistry([TAliasType(typeof(ClassReference))] ClassReference AClass)
        {
            FClassList = new Hashtable(CaseInsensitiveHashCodeProvider.Default, CaseInsensitiveComparer.Default);
            FAliasList = new Hashtable(CaseInsensitiveHashCodeProvider.Default, CaseInsensitiveComparer.Default);
            FGroupClasses = new TList();
            FGroupClasses.Add(AClass);
        }

        /// <summary>
        /// Picks the registry whose best matching root for AClass is more specific. Either group
        /// may be null, and null is returned only when neither group contains AClass.
        /// </summary>
        [TMethodAttribute(4u)]
        public static ClassRegistry BestGroup(ClassRegistryClass Self, ClassRegistry Group1, ClassRegistry Group2, [TAliasType(typeof(ClassReference))] ClassReference AClass)
        {
            ClassReference best2;
            ClassReference best1;
            if (Group1 != null) best1 = Group1.BestClass(AClass);
            else best1 = null;

            if (Group2 != null) best2 = Group2.BestClass(AClass);
            else best2 = null;

            // Example: if best1 is TComponent and best2 is TPersistent, Group1 wins because
            // TComponent descends from TPersistent. If the two roots are unrelated, the last
            // branch returns Group2.
            if (best1 == null)
                if (best2 == null) return null;
                else return Group2;
            else if (best2 == null) return Group1;
            else if (TObjectHelper.InheritsFrom(best1, best2)) return Group1;
            else return Group2;
        }

        /// <summary>
        /// Adds another root without checking for duplicates.
        /// </summary>
        public void AddClass([TAliasType(typeof(ClassReference))] ClassReference AClass) => FGroupClasses.Add(AClass);

        /// <summary>
        /// Returns null for an unknown name, and also for a name whose entry no longer holds a
        /// class.
        /// </summary>
        [return: TAliasType(typeof(ClassReference))]
        public ClassReference GetClass([In] String AClassName)
        {
            ClassEntry entry = FClassList[AClassName] as ClassEntry;
            ClassReference result;
            if (entry != null)
            {
                result = entry.GetClassRef();
                // A stale entry is pruned at lookup time, so a later Registered call for that name
                // returns false.
                if (result == null) FClassList.Remove(AClassName);
            }
            else
                result = null;
            return result;
        }

        /// <summary>
        /// Calls Proc once per key, so a class that also has aliases is reported once for its name
        /// and once for each alias, in Hashtable order.
        /// </summary>
        public void GetClasses(TGetClass Proc)
        {
            if (FClassList.Count > 0)
            {
                ClassReference classRef;
                ClassEntry entry;
                IEnumerator Enum = FClassList.Values.GetEnumerator();
                while (Enum.MoveNext())
                {
                    // Entries without a class are skipped but not removed here, because changing
                    // the Hashtable during enumeration would make MoveNext throw.
                    entry = Enum.Current as ClassEntry;
                    classRef = entry.GetClassRef();
                    if (classRef != null) Proc(classRef);
                }
            }
        }

        /// <summary>
        /// True when AClass descends from at least one root.
        /// </summary>
        public bool InGroup([TAliasType(typeof(ClassReference))] ClassReference AClass)
        {
            for (int index = 0; index < FGroupClasses.Count; index++)
            {
                if (TObjectHelper.InheritsFrom(AClass, Borland.Delphi.Units.System.GetMetaClassOf(FGroupClasses[index]))) return true;
            }
            return false;
        }

        /// <summary>
        /// The key is the class name. Registering a second class with the same name reuses the
        /// existing entry, so every alias that points to that entry now resolves to the new class.
        /// </summary>
        public void RegisterClass([TAliasType(typeof(ClassReference))] ClassReference AClass)
        {
            ClassEntry entry;
            String className = TObjectHelper.ClassName(AClass);
            entry = FClassList[className] as ClassEntry;
            if (entry == null) FClassList[className] = new ClassEntry(AClass);
            else entry.SetClassRef(AClass);
        }

        /// <summary>
        /// Clears the entry, removes its name key and every alias key that maps to the same entry,
        /// and then drops AClass from the roots if it is one. The root removal runs even when no
        /// name was registered.
        /// </summary>
        public void UnregisterClass([TAliasType(typeof(ClassReference))] ClassReference AClass)
        {
            int index;
            ClassEntry entry = FClassList[TObjectHelper.ClassName(AClass)] as ClassEntry;
            if (entry != null)
            {
                // Clearing the reference first means any other holder of this entry sees no class
                // from now on.
                entry.SetClassRef(null);
                FClassList.Remove(TObjectHelper.ClassName(AClass));
                if (FAliasList.Count > 0)
                {
                    // The alias keys are copied into an array first, because removing from a
                    // Hashtable while enumerating its Keys would throw.
                    String[] aliases = new String[FAliasList.Count];
                    FAliasList.Keys.CopyTo(aliases, 0);
                    for (index = 0; index < aliases.Length; index++)
                    {
                        if (Object.Equals(FAliasList[aliases[index]], entry))
                        {
                            FClassList.Remove(aliases[index]);
                            FAliasList.Remove(aliases[index]);
                        }
                    }
                }
            }
            // IndexOf returns -1 when AClass is not a root, and in that case nothing is deleted.
            index = FGroupClasses.IndexOf(AClass);
            if (index != -1) FGroupClasses.Delete(index);
        }

        /// <summary>
        /// Registers the class first so that its entry exists, then stores that same entry under
        /// Alias in both tables. An existing key equal to Alias is overwritten. Example: after
        /// RegisterClassAlias(TFoo, "OldFoo"), GetClass("oldfoo") returns TFoo.
        /// </summary>
        public void RegisterClassAlias([TAliasType(typeof(ClassReference))] ClassReference AClass, [In] String Alias)
        {
            ClassEntry entry;
            RegisterClass(AClass);
            entry = FClassList[TObjectHelper.ClassName(AClass)] as ClassEntry;
            if (entry != null)
            {
                FClassList[Alias] = entry;
                FAliasList[Alias] = entry;
            }
        }

        /// <summary>
        /// Checks only the name key, so any registered class with the same ClassName makes this
        /// true.
        /// </summary>
        public bool Registered([TAliasType(typeof(ClassReference))] ClassReference AClass) => FClassList.Contains(TObjectHelper.ClassName(AClass));

        [Browsable(false)]
        public bool Active { get => FActive; set => FActive = value; }

        public void Free() => TObjectHelper.Free(this);

        [return: TAliasType(typeof(ClassReference))]
        public ClassReference ClassType() => TObjectHelper.ClassType(this);

        /// <summary>
        /// These static members receive the metaclass as Self and pass it on to TObjectHelper
        /// unchanged.
        /// </summary>
        [TMethodAttribute(4u)]
        public static String ClassName(ClassRegistryClass Self)
            => TObjectHelper.ClassName(Self);


        [TMethodAttribute(4u)]
        public static bool ClassNameIs(ClassRegistryClass Self, [In] String Name)
            => TObjectHelper.ClassNameIs(Self, Name);


        [TMethodAttribute(4u)]
        [return: TAliasType(typeof(ClassReference))]
        public static ClassReference ClassParent(ClassRegistryClass Self)
            => TObjectHelper.ClassParent(Self);


        [TMethodAttribute(4u)]
        public static System.Type ClassInfo(ClassRegistryClass Self)
            => TObjectHelper.ClassInfo(Self);


        [TMethodAttribute(4u)]
        public static bool InheritsFrom(ClassRegistryClass Self, ClassReference AClass)
            => TObjectHelper.InheritsFrom(Self, AClass);


        [TMethodAttribute(4u)]
        public static System.Reflection.MemberInfo MethodAddress(ClassRegistryClass Self, [In] String AName)
            => TObjectHelper.MethodAddress(Self, AName);


        [TMethodAttribute(4u)]
        public static String MethodName(ClassRegistryClass Self, System.Reflection.MemberInfo ACode)
            => TObjectHelper.MethodName(Self, ACode);


        public object FieldAddress([In] String AName)
            => TObjectHelper.FieldAddress(this, AName);


        public void Dispatch(ref object Message)
            => TObjectHelper.Dispatch(this, ref Message);

        [CLSCompliant(false)]
        [ComVisible(false)]
        public class ClassRegistryClass : ClassReference
        {
            public static ClassRegistryClass RegistryPrototype;

            static ClassRegistryClass() => RegistryPrototype = new ClassRegistryClass();
            public ClassRegistryClass() => FInstanceTypeHandle = typeof(ClassRegistry).TypeHandle;

            public virtual object CreateInstance([TAliasType(typeof(ClassReference))] ClassReference AClass)
            {
                return new ClassRegistry(AClass);
            }
        }
    }

    /// <summary>
    /// Exception raised for list errors. Its static Create* members pass the metaclass and
    /// arguments on to ExceptionHelper.
    /// </summary>
    [TUnitName("Borland.Vcl.Classes")]
    public class EListError : global::System.Exception
    {
        [TMethodAttribute(4u)]
        public static Exception CreateFmt(EListErrorClass Self, [In] string Msg, [In] params object[] Args)
            => ExceptionHelper.CreateFmt(Self, Msg, Args);


        [TMethodAttribute(4u)]
        public static Exception CreateHelp(EListErrorClass Self, [In] string Msg, int AHelpContext)
            => ExceptionHelper.CreateHelp(Self, Msg, AHelpContext);


        [TMethodAttribute(4u)]
        public static Exception CreateFmtHelp(EListErrorClass Self, [In] string Msg, [In] object[] Args, int AHelpContext)
            => ExceptionHelper.CreateFmtHelp(Self, Msg, Args, AHelpContext);


        [TMethodAttribute(4u)]
        public static Exception CreateRes(EListErrorClass Self, [In] string Msg)
            => ExceptionHelper.CreateRes(Self, Msg);


        [TMethodAttribute(4u)]
        public static Exception CreateResFmt(EListErrorClass Self, [In] string Msg, [In] params object[] Args)
            => ExceptionHelper.CreateResFmt(Self, Msg, Args);


        public void Free()
            => TObjectHelper.Free(this);


        [return: TAliasType(typeof(ClassReference))]
        public ClassReference ClassType()
            => TObjectHelper.ClassType(this);


        [TMethodAttribute(4u)]
        public static String ClassName(EListErrorClass Self)
            => TObjectHelper.ClassName(Self);


        [TMethodAttribute(4u)]
        public static bool ClassNameIs(EListErrorClass Self, [In] String Name)
            => TObjectHelper.ClassNameIs(Self, Name);


        [TMethodAttribute(4u)]
        [return: TAliasType(typeof(ClassReference))]
        public static ClassReference ClassParent(EListErrorClass Self)
            => TObjectHelper.ClassParent(Self);


        [TMethodAttribute(4u)]
        public static System.Type ClassInfo(EListErrorClass Self)
            => TObjectHelper.ClassInfo(Self);


        [TMethodAttribute(4u)]
        public static bool InheritsFrom(EListErrorClass Self, ClassReference AClass)
            => TObjectHelper.InheritsFrom(Self, AClass);


        [TMethodAttribute(4u)]
        public static System.Reflection.MemberInfo MethodAddress(EListErrorClass Self, [In] String AName)
            => TObjectHelper.MethodAddress(Self, AName);


        [TMethodAttribute(4u)]
        public static String MethodName(EListErrorClass Self, System.Reflection.MemberInfo ACode)
            => TObjectHelper.MethodName(Self, ACode);


        public object FieldAddress([In] String AName)
            => TObjectHelper.FieldAddress(this, AName);


        public void Dispatch(ref object Message)
            => TObjectHelper.Dispatch(this, ref Message);

        /// <summary>
        /// The three constructors match the standard Exception constructors, and the CreateInstance
        /// overloads of the metaclass call each of them.
        /// </summary>
        public EListError()
        {

        }

        public  EListError(string message)
            : base(message)
        {
        }
       
        public EListError(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Metaclass for EListError; its prototype is created once in the static constructor.
        /// </summary>
        [CLSCompliant(false)]
        [ComVisible(false)]
        public class EListErrorClass : ClassReference
        {
            public static EListErrorClass EListErrorPrototype;

            static EListErrorClass() => EListErrorPrototype = new EListErrorClass();
            public EListErrorClass() => FInstanceTypeHandle = typeof(EListError).TypeHandle;

            public virtual object CreateInstance()
            {
                return new EListError();
            }
            public virtual object CreateInstance(string message)
            {
                return new EListError(message);
            }
            public virtual object CreateInstance(string message, Exception innerException)
            {
                return new EListError(message, innerException);
            }
        }
    }

    /// <summary>
    /// Walks a TList from the first item to the last. MoveNext must return true before Current is
    /// read.
    /// </summary>
    [TUnitName("Borland.Vcl.Classes")]
    public class TListEnumerator
    {
        public void Free()
            => TObjectHelper.Free(this);


        [return: TAliasType(typeof(ClassReference))]
        public ClassReference ClassType()
            => TObjectHelper.ClassType(this);


        [TMethodAttribute(4u)]
        public static String ClassName(TListEnumeratorClass Self)
            => TObjectHelper.ClassName(Self);


        [TMethodAttribute(4u)]
        public static bool ClassNameIs(TListEnumeratorClass Self, [In] String Name)
            => TObjectHelper.ClassNameIs(Self, Name);


        [TMethodAttribute(4u)]
        [return: TAliasType(typeof(ClassReference))]
        public static ClassReference ClassParent(TListEnumeratorClass Self)
            => TObjectHelper.ClassParent(Self);


        [TMethodAttribute(4u)]
        public static System.Type ClassInfo(TListEnumeratorClass Self)
            => TObjectHelper.ClassInfo(Self);


        [TMethodAttribute(4u)]
        public static bool InheritsFrom(TListEnumeratorClass Self, ClassReference AClass)
            => TObjectHelper.InheritsFrom(Self, AClass);


        [TMethodAttribute(4u)]
        public static System.Reflection.MemberInfo MethodAddress(TListEnumeratorClass Self, [In] String AName)
            => TObjectHelper.MethodAddress(Self, AName);


        [TMethodAttribute(4u)]
        public static String MethodName(TListEnumeratorClass Self, System.Reflection.MemberInfo ACode)
            => TObjectHelper.MethodName(Self, ACode);


        public object FieldAddress([In] String AName)
            => TObjectHelper.FieldAddress(this, AName);


        public void Dispatch(ref object Message)
            => TObjectHelper.Dispatch(this, ref Message);

        [CLSCompliant(false)]
        [ComVisible(false)]
        public class TListEnumeratorClass : ClassReference
        {
            /// <summary>
            /// Shared metaclass instance, created once by the static constructor.
            /// </summary>
            public static TListEnumeratorClass TListEnumeratorPrototype;

            static TListEnumeratorClass() => TListEnumeratorPrototype = new TListEnumeratorClass();
            public TListEnumeratorClass() => FInstanceTypeHandle = typeof(TListEnumerator).TypeHandle;

            public virtual object CreateInstance(TList AList)
            {
                return new TListEnumerator(AList);
            }
        }

        /// <summary>
        /// Starts at -1, one place before the first item, so the first MoveNext moves to index 0.
        /// </summary>
        internal int FIndex;
        internal TList FList;

        public TListEnumerator(TList AList)
        {
            FIndex = -1;
            FList = AList;
        }

        /// <summary>
        /// Reading before the first MoveNext uses index -1, and reading after MoveNext has returned
        /// false still gives the last item.
        /// </summary>
        public object GetCurrent() => FList[FIndex];

        /// <summary>
        /// Count is read on each call, so items added during the walk are visited. For a list of 3,
        /// the index goes -1, 0, 1, 2 with true each time; then 2 &lt; 2 is false, and the index
        /// stays at 2. An empty list gives -1 &lt; -1, so false on the first call.
        /// </summary>
        public bool MoveNext()
        {
            bool hasNext = FIndex < FList.Count - 1;
            if (hasNext) FIndex++;
            return hasNext;
        }

        /// <summary>
        /// Shows the item at the current position through GetCurrent.
        /// </summary>
        [Browsable(false)]
        public object Current { get=> GetCurrent(); }
    }
    #pragma warning restore 672, 628, 108
}
