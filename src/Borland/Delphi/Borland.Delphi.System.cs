/*
 * TMethod models a method pointer as a pair: a target object (Data) and a reflected member (Code).
 * It can be built three ways: from explicit parts, from an object plus a method name looked up on
 * that object's metaclass, or implicitly from a delegate with one invocation entry. Invoke runs
 * Code against Data through reflection, but only when CanInvoke passes. Otherwise it throws
 * EMethodInvokeError. Converting a delegate with more than one entry throws EMethodMultiError.
 * Both error types derive from EMethodError, and each has a nested metaclass that creates
 * instances and points to its parent metaclass.
 */
namespace Borland.Delphi
{
    using System;
    using System.Reflection;
    using System.Resources;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Value type, so copying a TMethod copies both references. Equality compares the two fields
    /// with Object.Equals.
    /// </summary>
    [StructLayout(LayoutKind.Auto)]
    public struct TMethod
    {
        /// <summary>
        /// Target instance for the call. It is null when built from a delegate over a static
        /// method, because Delegate.Target is null in that case.
        /// </summary>
        public object Data;
        /// <summary>
        /// Reflected member to call. Only a MethodInfo can be invoked; any other MemberInfo makes
        /// CanInvoke false.
        /// </summary>
        public MemberInfo Code;
        public TMethod(object AData, MemberInfo ACode)
        {
            this.Data = AData;
            this.Code = ACode;
        }

        /// <summary>
        /// Resolves AName against the runtime class of AData through MethodAddress, and stores
        /// whatever that lookup returns as Code.
        /// </summary>
        public TMethod(object AData, [In] string AName)
        {
            this.Data = AData;
            this.Code = TObjectHelper.MethodAddress(Borland.Delphi.Units.System.GetMetaClassOf(AData), AName);
        }

        /// <summary>
        /// Shallow copy: the clone shares the same Data object and the same MemberInfo.
        /// </summary>
        public TMethod Clone()
        {
            return new TMethod(this.Data, this.Code);
        }

        /// <summary>
        /// True only when the pair is not fully empty and Code is a MethodInfo. Data may still be
        /// null, so a static method with Data null passes, while Data set with Code null fails.
        /// </summary>
        public bool CanInvoke()
        {
            int ifExpressionResult;
            if ((this.IsEmpty() || !(this.Code is MethodInfo)))
            {
                ifExpressionResult = 0;
            }
            else
            {
                ifExpressionResult = 1;
            }

            return (ifExpressionResult != 0);
        }

        /// <summary>
        /// Data is passed as the reflection target, so an instance method with null Data fails
        /// inside MethodInfo.Invoke. Exceptions raised by the called method come back wrapped in
        /// TargetInvocationException.
        /// </summary>
        public object Invoke([In] params object[] AParams)
        {
            if (this.CanInvoke())
            {
                return ((MethodInfo) this.Code).Invoke(this.Data, AParams);
            }
            else
            {
                // The message text comes from the unit's resource string rather than a literal.
                throw new EMethodInvokeError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Delphi.Units.System), "Borland.Delphi.System:SMethodInvokeError"));
            }
        }

        /// <summary>
        /// Produces one of three shapes: "{Empty}" when both fields are null, "{NIL}." plus the
        /// method name when only Data is null, and otherwise the target's full type name followed
        /// immediately by the method name.
        /// </summary>
        public override string ToString()
        {
            string Result;
            if ((this.Data == null))
            {
                if ((this.Code == null))
                {
                    Result = "{Empty}";
                }
                else
                {
                    // The method name is resolved against the metaclass of object, the root class,
                    // not the target's own class.
                    Result = TObjectHelper.MethodName(Borland.Delphi.Units.System.GetMetaClass(typeof(object).TypeHandle), this.Code);
                    // When the name comes back empty it becomes "{NIL}", and the prefix below then
                    // yields "{NIL}.{NIL}".
                    if ((Borland.Delphi.Units.System.CompareStrings(Result, string.Empty) == 0))
                    {
                        Result = "{NIL}";
                    }

                    Result = "{NIL}." + Result;
                }

            }
            else
            {
                Result = TObjectHelper.ClassInfo(Borland.Delphi.Units.System.GetMetaClassOf(this.Data)).FullName + TObjectHelper.MethodName(Borland.Delphi.Units.System.GetMetaClass(typeof(object).TypeHandle), this.Code);
            }

            return Result;
        }

        /// <summary>
        /// Empty means both fields are null. A pair with Data set and Code null is not empty, but
        /// it still cannot be invoked.
        /// </summary>
        public bool IsEmpty()
        {
            int ifExpressionResult;
            if (((this.Data == null) 
                        && (this.Code == null)))
            {
                ifExpressionResult = 1;
            }
            else
            {
                ifExpressionResult = 0;
            }

            return (ifExpressionResult != 0);
        }

        public static TMethod Empty()
        {
            return new TMethod(null, (MemberInfo) null);
        }

        /// <summary>
        /// A null delegate maps to Empty(). A one-entry invocation list becomes (Target, Method). A
        /// combined delegate such as a + b has two entries and falls through to the throw.
        /// </summary>
        public static implicit operator TMethod(Delegate ADelegate)
        {
            if ((ADelegate == null))
            {
                return Empty();
            }

            Delegate[] DelegateList = ADelegate.GetInvocationList();
            switch (DelegateList != null ? DelegateList.Length : 0)
            {
                case 0:
                {
                    return Empty();
                }

                case 1:
                {
                    return new TMethod(DelegateList[0].Target, DelegateList[0].Method);
                }
            }

            throw new EMethodMultiError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Delphi.Units.System), "Borland.Delphi.System:SMethodMultiError"));
        }

        /// <summary>
        /// Both fields must match under Object.Equals, so Data is compared by its own Equals
        /// override. Two empty pairs are equal because Object.Equals(null, null) is true.
        /// </summary>
        public static bool operator ==([In] TMethod ALeft, [In] TMethod ARight)
        {
            int ifExpressionResult;
            if (((Object.Equals(ALeft.Data, ARight.Data) 
                        && Object.Equals(ALeft.Code, ARight.Code)) 
                        == false))
            {
                ifExpressionResult = 0;
            }
            else
            {
                ifExpressionResult = 1;
            }

            return (ifExpressionResult != 0);
        }

        /// <summary>
        /// Exact negation of the == test above.
        /// </summary>
        public static bool operator !=([In] TMethod ALeft, [In] TMethod ARight)
        {
            int ifExpressionResult;
            if ((Object.Equals(ALeft.Data, ARight.Data) && Object.Equals(ALeft.Code, ARight.Code)))
            {
                ifExpressionResult = 0;
            }
            else
            {
                ifExpressionResult = 1;
            }

            return (ifExpressionResult != 0);
        }

        /// <summary>
        /// Forces the unit class's type initializer to run before any TMethod member is used, so
        /// LoadTypeResString and metaclass lookups act on an initialized unit.
        /// </summary>
        static TMethod()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
        }
    }

    /// <summary>
    /// Thrown by TMethod.Invoke when the pair cannot be invoked.
    /// </summary>
    [TUnitName("Borland.Delphi.System")]
    public class EMethodInvokeError : EMethodError
    {

        #region Wrapper Classes

        /// <summary>
        /// Metaclass for EMethodInvokeError. FInstanceTypeHandle names the exception type, and
        /// FClassParent links to MetaEMethodError.Instance so the metaclass chain mirrors the
        /// inheritance chain.
        /// </summary>
        [ComVisible(false)]
        [CLSCompliant(false)]
        public class MetaEMethodInvokeError : MetaEMethodError
        {

            /// <summary>
            /// Singleton metaclass. The `new` modifier hides the base class's Instance field rather
            /// than replacing it.
            /// </summary>
            public static new MetaEMethodInvokeError Instance = new MetaEMethodInvokeError();
            public MetaEMethodInvokeError()
            {
                this.FInstanceTypeHandle = typeof(EMethodInvokeError).TypeHandle;
                this.FClassParent = MetaEMethodError.Instance;
            }

            /// <summary>
            /// Running EMethodInvokeError's initializer here also triggers its own static
            /// constructor, which runs the unit's initializer.
            /// </summary>
            static MetaEMethodInvokeError()
            {
                RuntimeHelpers.RunClassConstructor(typeof(EMethodInvokeError).TypeHandle);
            }

            /// <summary>
            /// Declared `new virtual`, so this hides the base method rather than overriding it. A
            /// call through a MetaEMethodError-typed reference runs the base version and builds an
            /// EMethodError instead.
            /// </summary>
            public new virtual object CreateInstance()
            {
                return new EMethodInvokeError();
            }

            public new virtual object CreateInstance(string message)
            {
                return new EMethodInvokeError(message);
            }

            public new virtual object CreateInstance(string message, Exception innerException)
            {
                return new EMethodInvokeError(message, innerException);
            }
        }
        #endregion
        static EMethodInvokeError()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
        }

        public EMethodInvokeError()
        {
        }

        public EMethodInvokeError(string message)
            : base(message)
        {
        }

        public EMethodInvokeError(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// Common base for the method-pointer errors.
    /// </summary>
    [TUnitName("Borland.Delphi.System")]
    public class EMethodError : System.Exception
    {

        #region Wrapper Classes

        /// <summary>
        /// Root metaclass of this family. It sets no FClassParent here.
        /// </summary>
        [ComVisible(false)]
        [CLSCompliant(false)]
        public class MetaEMethodError : ClassReference
        {

            public static MetaEMethodError Instance = new MetaEMethodError();
            public MetaEMethodError()
            {
                this.FInstanceTypeHandle = typeof(EMethodError).TypeHandle;
            }

            static MetaEMethodError()
            {
                RuntimeHelpers.RunClassConstructor(typeof(EMethodError).TypeHandle);
            }

            /// <summary>
            /// Each overload maps one-to-one onto the matching exception constructor.
            /// </summary>
            public virtual object CreateInstance()
            {
                return new EMethodError();
            }

            public virtual object CreateInstance(string message)
            {
                return new EMethodError(message);
            }

            public virtual object CreateInstance(string message, Exception innerException)
            {
                return new EMethodError(message, innerException);
            }
        }
        #endregion
        static EMethodError()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
        }

        public EMethodError()
        {
        }

        public EMethodError(string message)
            : base(message)
        {
        }

        public EMethodError(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// Thrown by the implicit delegate conversion when the invocation list has more than one entry.
    /// </summary>
    [TUnitName("Borland.Delphi.System")]
    public class EMethodMultiError : EMethodError
    {

        #region Wrapper Classes

        /// <summary>
        /// Same pattern as MetaEMethodInvokeError: the `new virtual` CreateInstance overloads hide
        /// the base ones, and the parent link points to MetaEMethodError.Instance.
        /// </summary>
        [CLSCompliant(false)]
        [ComVisible(false)]
        public class MetaEMethodMultiError : MetaEMethodError
        {

            public static new MetaEMethodMultiError Instance = new MetaEMethodMultiError();
            public MetaEMethodMultiError()
            {
                this.FInstanceTypeHandle = typeof(EMethodMultiError).TypeHandle;
                this.FClassParent = MetaEMethodError.Instance;
            }

            static MetaEMethodMultiError()
            {
                RuntimeHelpers.RunClassConstructor(typeof(EMethodMultiError).TypeHandle);
            }

            public new virtual object CreateInstance()
            {
                return new EMethodMultiError();
            }

            public new virtual object CreateInstance(string message)
            {
                return new EMethodMultiError(message);
            }

            public new virtual object CreateInstance(string message, Exception innerException)
            {
                return new EMethodMultiError(message, innerException);
            }
        }
        #endregion
        static EMethodMultiError()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
        }

        public EMethodMultiError()
        {
        }

        public EMethodMultiError(string message)
            : base(message)
        {
        }

        public EMethodMultiError(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
