/*
 * Attribute types that record helper, alias and method-kind data as plain values, an empty alias
 * base class, and MethodTable, which indexes one class's message handlers. MethodTable reflects
 * once over the instance methods a type declares itself, keying each one-parameter method tagged
 * with MessageMethodAttribute by its message ID and separately picking out a public one-parameter
 * DefaultHandler. TObjectHelper.Dispatch builds one table per type in a hierarchy and caches it,
 * so a table never holds inherited handlers. The table's remaining members forward to
 * TObjectHelper with the table or its metaclass as Self.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace Borland.Delphi
{
    [TUnitName("Borland.Delphi.System")]
    [AttributeUsage(AttributeTargets.Class)]
    public class TClassHelperAttribute : Attribute
    {
        private Type FHelperFor;
        /// <summary>
        /// Stays null when the one-argument constructor is used, so readers of HelperIntf must
        /// handle a missing interface type.
        /// </summary>
        private Type FHelperIntf;

        public TClassHelperAttribute(Type AHelperFor)
        {
            FHelperFor = AHelperFor;
            FHelperIntf = null;
        }
        public TClassHelperAttribute(Type AHelperFor, Type AHelperIntf)
        {
            FHelperFor = AHelperFor;
            FHelperIntf = AHelperIntf;
        }

        [Browsable(false)]
        public Type HelperFor
        {
            get { return FHelperFor; }
        }
        [Browsable(false)]
        public Type HelperIntf
        {
            get { return FHelperIntf; }
        }

        [CLSCompliant(false)]
        [ComVisible(false)]
        public class ClassHelperAttributeMetaclass : ClassReference
        {
            /// <summary>
            /// Single shared metaclass, created when the nested type is initialized; the other
            /// metaclasses here follow the same pattern.
            /// </summary>
            public static ClassHelperAttributeMetaclass Instance = new ClassHelperAttributeMetaclass();

            public ClassHelperAttributeMetaclass()
            {
                FInstanceTypeHandle = typeof(TClassHelperAttribute).TypeHandle;
            }

            public virtual object CreateInstance(Type AHelperFor)
            {
                return new TClassHelperAttribute(AHelperFor);
            }

            public virtual object CreateInstance(Type AHelperFor, Type AHelperIntf)
            {
                return new TClassHelperAttribute(AHelperFor, AHelperIntf);
            }
        }
    }

    /// <summary>
    /// TAliasTypeAttribute allows an alias type to be specified for a field's data type.
    /// </summary>
    [TUnitName("Borland.Delphi.System")]
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public class TAliasTypeAttribute : Attribute
    {
        private Type FAliasType;

        public TAliasTypeAttribute(Type AAliasType)
        {
            FAliasType = AAliasType;
        }
        /// <summary>
        /// Alias Class type
        /// </summary>
        [Browsable(false)]
        public Type AliasType
        {
            get { return FAliasType; }
        }

        [CLSCompliant(false)]
        [ComVisible(false)]
        public class AliasTypeAttributeMetaclass : ClassReference
        {
            public static AliasTypeAttributeMetaclass Instance = new AliasTypeAttributeMetaclass();

            public AliasTypeAttributeMetaclass()
            {
                FInstanceTypeHandle = typeof(TAliasTypeAttribute).TypeHandle;
            }

            public virtual object CreateInstance(Type AAliasType)
            {
                return new TAliasTypeAttribute(AAliasType);
            }
        }
    }

    /// <summary>
    /// Has no members of its own beyond its metaclass; TClass derives from it.
    /// </summary>
    [TUnitName("Borland.Delphi.System")]
    public class TAliasTypeBase
    {
        [ComVisible(false)]
        [CLSCompliant(false)]
        public class AliasTypeBaseMetaclass : ClassReference
        {
            public static AliasTypeBaseMetaclass Instance = new AliasTypeBaseMetaclass();

            public AliasTypeBaseMetaclass()
            {
                FInstanceTypeHandle = typeof(TAliasTypeBase).TypeHandle;
            }

            public virtual object CreateInstance()
            {
                return new TAliasTypeBase();
            }
        }
    }

    public class TClass : TAliasTypeBase
    {
        public TClass() : base()
        { }
        /// <summary>
        /// Returns typeof(ClassReference) for every instance, matching how ClassName reports
        /// ClassReference under the traditional name TClass.
        /// </summary>
        public Type GetOriginalType()
        {
            return typeof(ClassReference);
        }

    }

    /// <summary>
    /// TMethodAttribute describes the type of method kind for Method, constructor and destructor
    /// </summary>
    [TUnitName("Borland.Delphi.System")]
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor)]
    public class TMethodAttribute : Attribute
    {
        /// <summary>
        /// Stored and returned unchanged; this type gives the number no meaning of its own.
        /// </summary>
        private uint FValue;

        public TMethodAttribute(uint AValue)
        {
            FValue = AValue;
        }

        [Browsable(false)]
        public uint Value
        {
            get { return FValue; }
        }

        [ComVisible(false)]
        [CLSCompliant(false)]
        public class MethodAttributeMetaclass : ClassReference
        {
            public static MethodAttributeMetaclass Instance = new MethodAttributeMetaclass();

            public MethodAttributeMetaclass()
            {
                FInstanceTypeHandle = typeof(TMethodAttribute).TypeHandle;
            }

            public virtual object CreateInstance(uint AValue)
            {
                return new TMethodAttribute(AValue);
            }
        }
    }

    internal class MethodTable
    {
        /// <summary>
        /// Maps boxed int message IDs to MethodInfo; only methods declared on the one type passed
        /// to the constructor are present.
        /// </summary>
        internal Hashtable FMethods;
        /// <summary>
        /// Under code access security, the Assert lets the lookup of non-public methods below
        /// proceed even when callers lack that reflection permission.
        /// </summary>
        [ReflectionPermission(SecurityAction.Assert, MemberAccess = true, TypeInformation = true)]
        public MethodTable(Type ClassType)
        {
            MethodInfo m;
            int m2;
            int i2;
            int i3;

            FMethods = new Hashtable();
            // DeclaredOnly with Instance leaves out static and inherited methods, so base-class
            // handlers are found only through the base type's own table.
            MethodInfo[] mi = ClassType.GetMethods(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            // cba is the last index; a null array gives -1 and the loop body never runs.
            for (int i1 = 0, cba = (mi != null ? mi.Length : 0) - 1; i1 <= cba; i1++)
            {
                m = mi[i1];
                object[] ca = m.GetCustomAttributes(typeof(MessageMethodAttribute), false);
                if ((ca != null ? ca.Length : 0) > 0)
                {
                    object a;
                    ParameterInfo[] mi2;
                    if ((mi2 = m.GetParameters()) != null)
                        m2 = mi2.Length;
                    else
                        m2 = 0;
                    // Only handlers taking exactly one parameter are registered, since Dispatch
                    // passes a single argument and reads GetParameters()[0]; tagged methods with
                    // zero or two parameters are skipped without notice.
                    if (m2 == 1)
                    {
                        // AllowMultiple is false, so there is at most one attribute here, but each
                        // one found is registered.
                        for (i2 = 0, i3 = (ca != null ? ca.Length : 0) - 1; i2 <= i3; i2++)
                        {
                            a = ca[i2];
                            // A later method with an ID already present overwrites the earlier
                            // entry.
                            FMethods[((MessageMethodAttribute)a).ID] = m;
                        }
                    }
                }
            }
            // BindingFlags.Default is zero and adds nothing; the handler must be public, instance
            // and declared on this exact type.
            m = ClassType.GetMethod("DefaultHandler",
              BindingFlags.Default | BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
            if (m != null)
            {
                ParameterInfo[] mi1 = m.GetParameters();
                if (mi1 != null)
                    m2 = mi1.Length;
                else
                    m2 = 0;
                // A DefaultHandler with any parameter count other than one is treated as absent,
                // leaving Default null.
                if (m2 != 1)
                    m = null;
            }
            FDefault = m;
        }
        internal MethodInfo FDefault;
        /// <summary>Items</summary>
        [IndexerName("Items")]
        [Browsable(false)]
        public MethodInfo this[int Index] { get { return GetItems(Index); } }
        /// <summary>
        /// Hashtable returns null for a missing key, so an ID with no registered handler yields
        /// null rather than throwing; Dispatch relies on this to move on to the base type.
        /// </summary>
        internal MethodInfo GetItems(int Index) { return (MethodInfo)FMethods[Index]; }
        [Browsable(false)]
        public MethodInfo Default { get { return FDefault; } }

        /// <summary>
        /// This and the following members only forward to TObjectHelper, passing the table itself
        /// or its metaclass as Self.
        /// </summary>
        public void Free() { TObjectHelper.Free(this); }

        [return: TAliasType(typeof(ClassReference))]
        public ClassReference ClassType() { return TObjectHelper.ClassType(this); }

        [TMethodAttribute(4u)]
        public static string ClassName(MethodTableMetaclass Self) { return TObjectHelper.ClassName(Self); }

        [TMethodAttribute(4u)]
        public static bool ClassNameIs(MethodTableMetaclass Self, [In] string Name) { return TObjectHelper.ClassNameIs(Self, Name); }

        [TMethodAttribute(4u)]
        [return: TAliasType(typeof(ClassReference))]
        public static ClassReference ClassParent(MethodTableMetaclass Self) { return TObjectHelper.ClassParent(Self); }

        [TMethodAttribute(4u)]
        public static Type ClassInfo(MethodTableMetaclass Self) { return TObjectHelper.ClassInfo(Self); }

        [TMethodAttribute(4u)]
        public static bool InheritsFrom(MethodTableMetaclass Self, ClassReference AClass) { return TObjectHelper.InheritsFrom(Self, AClass); }

        [TMethodAttribute(4u)]
        public static MemberInfo MethodAddress(MethodTableMetaclass Self, [In] string AName) { return TObjectHelper.MethodAddress(Self, AName); }

        [TMethodAttribute(4u)]
        public static string MethodName(MethodTableMetaclass Self, MemberInfo ACode) { return TObjectHelper.MethodName(Self, ACode); }

        public object FieldAddress([In] string AName) { return TObjectHelper.FieldAddress(this, AName); }

        public void Dispatch(ref object Message) { TObjectHelper.Dispatch(this, ref Message); }

        [ComVisible(false)]
        [CLSCompliant(false)]
        public class MethodTableMetaclass : ClassReference
        {
            public static MethodTableMetaclass Instance = new MethodTableMetaclass();

            public MethodTableMetaclass()
            {
                FInstanceTypeHandle = typeof(MethodTable).TypeHandle;
            }

            /// <summary>
            /// Builds a new, uncached table; Dispatch caches the tables it builds itself.
            /// </summary>
            public virtual object CreateInstance(Type ClassType)
            {
                return new MethodTable(ClassType);
            }
        }
    }
}
