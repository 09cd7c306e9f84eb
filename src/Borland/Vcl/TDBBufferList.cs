/*
 * Keeps a record of each block of unmanaged global memory it hands out, so that all of them can be
 * released in one step. Each allocating method gets memory from Marshal, adds the pointer to the
 * shared FList and returns it. FreeHGlobal releases one block early and drops it from the list.
 * Dispose frees whatever is still recorded and leaves FList null, so allocation belongs before
 * disposal.
 */
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Units;
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Borland.Vcl
{
    [TUnitName("Borland.Vcl.Db")]
    public class TDBBufferList : IDisposable
    {
        [ComVisible(false), CLSCompliant(false)]
        public class TDBBufferListMeta : ClassReference
        {
            public static TDBBufferListMeta Instance = null;

            public TDBBufferListMeta()
            {
                FInstanceTypeHandle = typeof(TDBBufferList).TypeHandle;
            }

            static TDBBufferListMeta()
            {
                Instance = new TDBBufferListMeta();
                // Running TDBBufferList's static constructor here also brings in the Db unit's
                // initialisation before the metaclass is used.
                RuntimeHelpers.RunClassConstructor(typeof(TDBBufferList).TypeHandle);
            }

            public virtual object Create() => new TDBBufferList();
        }

        /// <summary>
        /// Holds each tracked pointer boxed as an object, and is null once FreeList has run.
        /// </summary>
        internal TList FList = null;

        protected internal bool Disposed_ = false;

        /// <summary>This procedure frees the buffers</summary>
        protected void FreeList()
        {
            if (FList != null)
            {
                int last = FList.Count - 1;
                for (int index = 0; index <= last; index++)
                    Marshal.FreeHGlobal((IntPtr)FList[index]);
                // FreeAndNil takes its argument by ref as object, so the list goes through an
                // object local and the nulled result is cast back, leaving FList null.
                object list = FList;
                Borland.Vcl.Units.SysUtils.FreeAndNil(ref list);
                FList = list as TList;
            }
        }

        public TDBBufferList() => FList = new TList();

        public virtual void Dispose()
        {
            // The flag turns a second Dispose call into a no-op, and FreeList's null check also
            // guards against freeing twice.
            if (!Disposed_)
            {
                FreeList();
                GC.SuppressFinalize(this);
                Disposed_ = true;
            }
        }

        public IntPtr AllocHGlobal(int Size)
        {
            IntPtr global = Marshal.AllocHGlobal(Size);
            FList.Add(global);
            return global;
        }

        public void FreeHGlobal(IntPtr Ptr)
        {
            // The block is released and then its entry removed, so Dispose will not free this
            // pointer a second time.
            Marshal.FreeHGlobal(Ptr);
            FList.Remove(Ptr);
        }

        public IntPtr StringToHGlobalAnsi(string S)
        {
            // Marshal returns IntPtr.Zero for a null string, and that zero pointer is recorded
            // like any other.
            IntPtr global = Marshal.StringToHGlobalAnsi(S);
            FList.Add(global);
            return global;
        }

        public IntPtr StringToHGlobalAuto(string S)
        {
            IntPtr global = Marshal.StringToHGlobalAuto(S);
            FList.Add(global);
            return global;
        }

        public IntPtr StringToHGlobalUni(string S)
        {
            IntPtr global = Marshal.StringToHGlobalUni(S);
            FList.Add(global);
            return global;
        }

        public void Free() => TObjectHelper.Free(this);

        [return: TAliasType(typeof(ClassReference))]
        public ClassReference ClassType() => TObjectHelper.ClassType(this);

        /// <summary>
        /// Class methods are static members taking the metaclass as Self and forwarding to
        /// TObjectHelper.
        /// </summary>
        [TMethod(4u)]
        public static string ClassName(TDBBufferListMeta Self) => TObjectHelper.ClassName(Self);

        [TMethod(4u)]
        public static bool ClassNameIs(TDBBufferListMeta Self, [In] string Name) => TObjectHelper.ClassNameIs(Self, Name);

        [TMethod(4u)]
        [return: TAliasType(typeof(ClassReference))]
        public static ClassReference ClassParent(TDBBufferListMeta Self) => TObjectHelper.ClassParent(Self);

        [TMethod(4u)]
        public static Type ClassInfo(TDBBufferListMeta Self) => TObjectHelper.ClassInfo(Self);

        [TMethod(4u)]
        public static bool InheritsFrom(TDBBufferListMeta Self, ClassReference AClass) => TObjectHelper.InheritsFrom(Self, AClass);

        [TMethod(4u)]
        public static MemberInfo MethodAddress(TDBBufferListMeta Self, [In] string AName) => TObjectHelper.MethodAddress(Self, AName);

        [TMethod(4u)]
        public static string MethodName(TDBBufferListMeta Self, MemberInfo ACode) => TObjectHelper.MethodName(Self, ACode);

        public object FieldAddress([In] string AName) => TObjectHelper.FieldAddress(this, AName);

        public void Dispatch(ref object Message) => TObjectHelper.Dispatch(this, ref Message);

        static TDBBufferList() => RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
    }
}
