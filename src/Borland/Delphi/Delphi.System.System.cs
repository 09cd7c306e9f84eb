/*
 * Gives any object the class-level operations of a Delphi-style root object, as static
 * TObjectHelper methods taking the object or its ClassReference as Self: freeing, class name,
 * parent and type queries, lookup of methods and fields by name, and message dispatch. Dispatch
 * walks from the object's runtime type up through its base types, caching one MethodTable per type
 * handle in the shared MethodMaps hashtable, runs the first handler registered for the message ID,
 * and otherwise falls back to the most-derived DefaultHandler. TObjectHelper's instance methods
 * apply the static ones to the FInstance field inherited from TClassHelperBase.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Borland.Delphi
{
    #region Abstract
    [TClassHelper(typeof(object))]
    [ComVisible(false)]
    [CLSCompliant(false)]
    [TUnitName("Borland.Delphi.System")]
    public class TObjectHelper : TClassHelperBase
    {
        [TMethodAttribute(32u)]
        public static void Free(object Self)
        {
            var iFreeNotify = Self as IFreeNotify;
            // Only disposable objects are acted on; null or non-disposable objects are left alone.
            // The order is BeforeFree, then the VCLFreeNotify hook if set, then Dispose.
            if (Self != null && Self is IDisposable)
            {
                if (iFreeNotify != null)
                    iFreeNotify.BeforeFree();
                Borland.Delphi.Units.System.VCLFreeNotify?.Invoke(Self);
                ((IDisposable)Self).Dispose();
            }
        }
        [TMethodAttribute(32u)]
        public static ClassReference ClassType(object Self)
        {
            // Self is mapped to its metaclass, ClassInfo turns that into the instance Type, and
            // GetMetaClass looks up a metaclass by that Type's handle.
            return Borland.Delphi.Units.System.GetMetaClass(ClassInfo(Borland.Delphi.Units.System.GetMetaClassOf(Self)).TypeHandle);
        }

        [TMethodAttribute(36u)]
        public static string ClassName(ClassReference Self)
        {
            Type t = Self.InstanceType();
            string s = t.Name;
            // Type.Name has no namespace, so System.Object normally reports Object; with
            // traditional names on, three types take Delphi names (object becomes TObject), and
            // then the VCLGetClassName hook, if set, gets the type and the name so far and may
            // replace it.
            if (Borland.Delphi.Units.System.TraditionalClassNames)
            {
                if (t.Equals(typeof(object)))
                    s = "TObject";
                else if (t.Equals(typeof(Guid)))
                    s = "TGUID";
                else if (t.Equals(typeof(ClassReference)))
                    s = "TClass";
                if (Borland.Delphi.Units.System.VCLGetClassName != null)
                    s = Borland.Delphi.Units.System.VCLGetClassName(t, s);
            }
            return s;
        }

        [TMethodAttribute(36u)]
        public static bool ClassNameIs(ClassReference Self, [In] string Name)
        {
            // The comparison ignores case, so tobject matches TObject.
            return (string.Compare(ClassName(Self), Name, true) == 0);
        }

        [TMethodAttribute(36u)]
        public static ClassReference ClassParent(ClassReference Self)
        {
            return Self.ClassParent();
        }
        
        [TMethodAttribute(36u)]
        public static Type ClassInfo(ClassReference Self)
        {
            return Self.InstanceType();
        }

        [TMethodAttribute(36u)]
        public static bool InheritsFrom(ClassReference Self, ClassReference AClass)
        {
            var result = false;
            if (Self == null || AClass == null)
                return result;
            Type t1 = ClassInfo(Self);
            Type t2 = ClassInfo(AClass);
            // IsAssignableFrom is true for the same type, any base class and implemented
            // interfaces, so a class inherits from itself; either argument null already returned
            // false.
            result = t2.IsAssignableFrom(t1);
            return result;
        }

        [TMethodAttribute(36u)]
        public static MemberInfo MethodAddress(ClassReference Self, [In] string AName)
        {
            Type t;
            MemberInfo m = null;
            // A ProxySystemSupport hook, when set and when it reports success, supplies the
            // result; otherwise ordinary reflection is used.
            if ((Borland.Delphi.Units.System.ProxySystemSupport == null) || !Borland.Delphi.Units.System.ProxySystemSupport.GetMethodAddress(Self, AName, out m))
            {
                // A null or empty name gives null, also discarding anything the hook wrote to m.
                if ((AName != null) && (AName.Length > 0))
                {
                    try
                    {
                        // GetMethod throws AmbiguousMatchException when more than one method has
                        // this name, such as overloads or a method redeclared in a subclass.
                        m = Self.InstanceType().GetMethod(AName,
                          BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.InvokeMethod);
                    }
                    catch (AmbiguousMatchException e)
                    {
                        // CurrentException holds the caught exception only while the fallback
                        // search runs and is cleared afterwards.
                        Borland.Delphi.Units.System.CurrentException = e;
                        t = Self.InstanceType();
                        // Searches one type at a time from the most derived upward, declared
                        // members only, so the first class in the chain that declares the name
                        // wins.
                        while ((m == null) && (t != null))
                        {
                            m = t.GetMethod(AName,
                                BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.InvokeMethod);
                            t = t.BaseType;
                        }
                        Borland.Delphi.Units.System.CurrentException = null;
                    }
                }
                else
                    m = null;
            }
            return m;
        }

        /// <summary>MethodName()</summary>
        [TMethodAttribute(36u)]
        public static string MethodName(ClassReference Self, MemberInfo ACode)
        {
            // Returns an empty string for a null member, an empty name, no declaring type, or a
            // member whose declaring type is neither Self's class nor one of its ancestors or
            // interfaces.
            if ((ACode == null) || (System.String.Compare(ACode.Name, "") == 0) || (ACode.DeclaringType == null) ||
              ((!ACode.DeclaringType.Equals(ClassInfo(Self))) && (!ACode.DeclaringType.IsAssignableFrom(ClassInfo(Self)))))
                return "";
            else
                return ACode.Name;
        }

        /// <summary>
        /// Instance form: applies FieldAddress to the object in FInstance.
        /// </summary>
        [TMethodAttribute(129u)]
        public object GetFieldAddressOf([In] string AName) { return FieldAddress(FInstance, AName); }
        [TMethodAttribute(32u)]
        public static object FieldAddress(object Self, [In] string AName)
        {
            // The result is a FieldInfo found with Type.GetField, which matches only public
            // fields, not an address; a null or empty name gives null.
            if ((AName != null) && (AName.Length > 0))
                return Self.GetType().GetField(AName);
            else
                return null;
        }

        [TMethodAttribute(129u)]
        public void DispatchToInstance(ref object Message) { Dispatch(FInstance, ref Message); }
        [TMethodAttribute(32u)]
        public static void Dispatch(object Self, ref object Message)
        {
            int id;
            Type t;
            Exception e;
            MethodTable mm;
            MethodInfo DefaultMethodInfo;
            MethodInfo mi;
            Type ParameterType;
            bool ChangeType;

            // msg keeps the original message; Message itself is only reassigned after a handler
            // runs.
            object msg = Message;
            id = Borland.Delphi.Units.System.GetMessageID(msg);
            t = Self.GetType();
            // One-element argument array reused for whichever handler runs; MethodInfo.Invoke
            // copies a by-ref parameter's final value back into it, which is how a handler's
            // changes to the message reach the caller.
            object[] invokeArgs = new object[1];
            DefaultMethodInfo = null;
            if (t != null)
                do
                {
                    if (Borland.Delphi.Units.System.MethodMaps == null)
                        Borland.Delphi.Units.System.MethodMaps = new Hashtable();

                    // Tables are keyed by type handle and built per type in the chain, because
                    // each table only lists methods that type declares.
                    mm = (MethodTable)Borland.Delphi.Units.System.MethodMaps[t.TypeHandle];
                    if (mm == null)
                    {
                        mm = new MethodTable(t);
                        Borland.Delphi.Units.System.MethodMaps[t.TypeHandle] = mm;
                    }
                    // Null means this type declares no handler for the ID; then its DefaultHandler
                    // is remembered only if none was found lower in the chain, so the most-derived
                    // DefaultHandler wins.
                    mi = mm[id];
                    if (mi != null)
                    {
                        // A var or ref parameter reports a by-ref type; its element type is used
                        // so the instance test below can match the message.
                        ParameterType = mi.GetParameters()[0].ParameterType;
                        if (ParameterType.IsByRef)
                            ParameterType = ParameterType.GetElementType();
                        ChangeType = false;
                        // A message already of the parameter type is passed as is; otherwise
                        // Convert.ChangeType converts it with invariant formatting, such as a
                        // boxed long into an int parameter, and throws if the message is not
                        // IConvertible or the value does not fit.
                        if (ParameterType.IsInstanceOfType(msg))
                            invokeArgs[0] = msg;
                        else
                        {
                            ChangeType = true;
                            invokeArgs[0] = Convert.ChangeType(msg, ParameterType, System.Globalization.NumberFormatInfo.InvariantInfo);
                        }
                        try
                        {
                            mi.Invoke(Self, invokeArgs);
                        }
                        catch (Exception exc)
                        {
                            // TargetInvocationException layers added by Invoke are stripped so the
                            // caller sees the exception the handler itself raised.
                            Borland.Delphi.Units.System.CurrentException = exc;
                            e = exc;
                            while ((e is System.Reflection.TargetInvocationException) && ((e as System.Reflection.TargetInvocationException).InnerException != null))
                                e = (e as System.Reflection.TargetInvocationException).InnerException;
                            throw (e);
                        }

                        // After a conversion the converted copy is not written back, so Message
                        // keeps its original type.
                        if (!ChangeType)
                            Message = invokeArgs[0];
                        // The first handler found, starting at the most derived type, is the only
                        // one run; base-class handlers for the same ID are not called.
                        return;
                    }
                    else if (DefaultMethodInfo == null)
                        DefaultMethodInfo = mm.Default;
                    t = t.BaseType;
                } while (t != null);

            // Runs only when no type in the chain had a handler for the ID; the message is passed
            // unconverted and whatever the argument slot holds afterwards is written back to
            // Message.
            if (DefaultMethodInfo != null)
            {
                invokeArgs[0] = msg;
                try
                {
                    DefaultMethodInfo.Invoke(Self, invokeArgs);
                }
                catch (Exception exc)
                {
                    Borland.Delphi.Units.System.CurrentException = exc;
                    e = exc;
                    while ((e is System.Reflection.TargetInvocationException) && ((e as System.Reflection.TargetInvocationException).InnerException != null))
                        e = (e as System.Reflection.TargetInvocationException).InnerException;
                    throw (e);
                }
                Message = invokeArgs[0];
            }
        }

        [TMethodAttribute(129u)]
        public ClassReference GetClassTypeOf() { return ClassType(FInstance); }

        [TMethodAttribute(129u)]
        public void FreeInstance() { Free(FInstance); }
    }
    #endregion



    #region Nested
    [TUnitName("Borland.Delphi.System")]
    public class TClassHelperBase
    {
        /// <summary>
        /// The object that TObjectHelper's instance methods (GetFieldAddressOf, DispatchToInstance,
        /// GetClassTypeOf, FreeInstance) act on; it must be assigned before those are called.
        /// </summary>
        public object FInstance;

        [CLSCompliant(false)]
        [ComVisible(false)]
        public class ClassHelperBaseMetaclass : ClassReference
        {
            public static ClassHelperBaseMetaclass Instance = new ClassHelperBaseMetaclass();

            public ClassHelperBaseMetaclass()
            {
                FInstanceTypeHandle = typeof(TClassHelperBase).TypeHandle;
            }

            public virtual object CreateInstance()
            {
                return new TClassHelperBase();
            }
        }
    }
    #endregion

    internal class DelphiObject
    {
        public void Free() { TObjectHelper.Free(this); }

        [return: TAliasType(typeof(ClassReference))]
        public ClassReference ClassType() { return TObjectHelper.ClassType(this); }

        [TMethodAttribute(4u)]
        public static string ClassName(DelphiObjectMetaclass Self) { return TObjectHelper.ClassName(Self); }

        [TMethodAttribute(4u)]
        public static bool ClassNameIs(DelphiObjectMetaclass Self, [In] string Name) { return TObjectHelper.ClassNameIs(Self, Name); }

        [TMethodAttribute(4u)]
        [return: TAliasType(typeof(ClassReference))]
        public static ClassReference ClassParent(DelphiObjectMetaclass Self) { return TObjectHelper.ClassParent(Self); }

        [TMethodAttribute(4u)]
        public static Type ClassInfo(DelphiObjectMetaclass Self) { return TObjectHelper.ClassInfo(Self); }

        [TMethodAttribute(4u)]
        public static bool InheritsFrom(DelphiObjectMetaclass Self, ClassReference AClass) { return TObjectHelper.InheritsFrom(Self, AClass); }

        [TMethodAttribute(4u)]
        public static MemberInfo MethodAddress(DelphiObjectMetaclass Self, [In] string AName) { return TObjectHelper.MethodAddress(Self, AName); }

        [TMethodAttribute(4u)]
        public static string MethodName(DelphiObjectMetaclass Self, MemberInfo ACode) { return TObjectHelper.MethodName(Self, ACode); }

        public object FieldAddress([In] string AName) { return TObjectHelper.FieldAddress(this, AName); }

        public void Dispatch(ref object Message) { TObjectHelper.Dispatch(this, ref Message); }

        [ComVisible(false)]
        [CLSCompliant(false)]
        public class DelphiObjectMetaclass : ClassReference
        {
            public static DelphiObjectMetaclass Instance = new DelphiObjectMetaclass();

            public DelphiObjectMetaclass()
            {
                FInstanceTypeHandle = typeof(DelphiObject).TypeHandle;
            }

            public virtual object CreateInstance()
            {
                return new DelphiObject();
            }
        }
    }
}
