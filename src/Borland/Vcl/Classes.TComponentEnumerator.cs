/*
 * Steps through the components owned by a Component by index, reading the count and each item
 * through TComponentHelper, in the MoveNext/Current shape that foreach expects. The index starts
 * before the first item, so MoveNext must return true before Current is read. The remaining
 * members forward object-level operations such as freeing, class identity, method and field
 * lookup, and message dispatch to TObjectHelper. The static members take the nested factory as
 * Self, so they act on the class rather than on an instance. The factory's static constructor sets
 * Instance and then forces the enumerator's type initializer.
 */
namespace Borland.Vcl
{
    using Borland.Delphi;
    using System;
    using System.ComponentModel;
    using System.Reflection;
    using System.Runtime.InteropServices;

    [TUnitName("Borland.Vcl.Classes")]
    public class TComponentEnumerator
    {
        internal int FIndex;

        internal Component FComponent;

        public TComponentEnumerator(Component AComponent)
        {
            // Starting at -1 means the first successful MoveNext lands on index 0.
            FIndex = -1;
            FComponent = AComponent;
        }

        public Component GetCurrent()
        {
            // There is no range check here, and FIndex is passed as it stands, so read this only
            // after MoveNext has returned true.
            return TComponentHelper.get_Components(FComponent, FIndex);
        }

        public bool MoveNext()
        {
            bool ok;
            // The count is read again on every call. With 3 components, FIndex goes -1→0→1→2, and
            // at 2 the test 2 < 2 fails, so the method returns false and leaves the index at 2.
            // With 0 components, -1 < -1 fails at once and nothing is enumerated.
            ok = FIndex < (TComponentHelper.get_ComponentCount(FComponent) - 1);
            if (ok)
            {
                FIndex++;
            }
            return ok;
        }

        [Browsable(false)]
        public Component Current
        {
            get { return GetCurrent(); }
        }

        public void Free()
        {
            TObjectHelper.Free(this);
        }

        [return: TAliasType(typeof(ClassReference))]
        public ClassReference ClassType()
        {
            return TObjectHelper.ClassType(this);
        }

        /// <summary>
        /// Self is the class reference rather than an enumerator, so each of these static methods
        /// reports on the class itself.
        /// </summary>
        [TMethodAttribute(4u)]
        public static string ClassName(ComponentEnumeratorFactory Self)
        {
            return TObjectHelper.ClassName(Self);
        }

        [TMethodAttribute(4u)]
        public static bool ClassNameIs(ComponentEnumeratorFactory Self, [In] string Name)
        {
            return TObjectHelper.ClassNameIs(Self, Name);
        }

        [TMethodAttribute(4u)]
        [return: TAliasType(typeof(ClassReference))]
        public static ClassReference ClassParent(ComponentEnumeratorFactory Self)
        {
            return TObjectHelper.ClassParent(Self);
        }

        [TMethodAttribute(4u)]
        public static Type ClassInfo(ComponentEnumeratorFactory Self)
        {
            return TObjectHelper.ClassInfo(Self);
        }

        [TMethodAttribute(4u)]
        public static bool InheritsFrom(ComponentEnumeratorFactory Self, ClassReference AClass)
        {
            return TObjectHelper.InheritsFrom(Self, AClass);
        }

        [TMethodAttribute(4u)]
        public static MemberInfo MethodAddress(ComponentEnumeratorFactory Self, [In] string AName)
        {
            return TObjectHelper.MethodAddress(Self, AName);
        }

        [TMethodAttribute(4u)]
        public static string MethodName(ComponentEnumeratorFactory Self, MemberInfo ACode)
        {
            return TObjectHelper.MethodName(Self, ACode);
        }

        /// <summary>
        /// Unlike the static members above, this method and Dispatch work on this instance.
        /// </summary>
        public object FieldAddress([In] string AName)
        {
            return TObjectHelper.FieldAddress(this, AName);
        }

        public void Dispatch(ref object Message)
        {
            TObjectHelper.Dispatch(this, ref Message);
        }

        static TComponentEnumerator()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
        }

        [ComVisible(false), CLSCompliant(false)]
        public class ComponentEnumeratorFactory : ClassReference
        {
            public static ComponentEnumeratorFactory Instance;

            public ComponentEnumeratorFactory()
            {
                FInstanceTypeHandle = typeof(TComponentEnumerator).TypeHandle;
            }

            /// <summary>
            /// The component is only stored; nothing is read from it until MoveNext or Current is
            /// called.
            /// </summary>
            public virtual object Create(Component AComponent)
            {
                return new TComponentEnumerator(AComponent);
            }

            static ComponentEnumeratorFactory()
            {
                Instance = new TComponentEnumerator.ComponentEnumeratorFactory();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TComponentEnumerator).TypeHandle);
            }
        }
    }
}
