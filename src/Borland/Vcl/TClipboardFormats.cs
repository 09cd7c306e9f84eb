/*
 * Maps clipboard format numbers to graphic classes using two lists kept the same length and
 * index-aligned: FClasses holds class references and FFormats the boxed format numbers at the same
 * index. The constructor registers three pairs, two for the metafile class and one for the bitmap
 * class. Add appends to both lists, FindFormat looks a format up and Remove drops classes. Dispose
 * frees both lists only on its first call.
 */
#pragma warning disable
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Permissions;
using System.Security.Principal;
using System.Text;
using System.Reflection;
using Borland.Delphi;
using Borland.Vcl;

namespace Borland.Vcl {
    internal class TClipboardFormats : IDisposable
    {
        internal TList FClasses;
        internal TList FFormats;
        protected internal bool Disposed_;
        public TClipboardFormats()
        {
            FClasses = new TList();
            FFormats = new TList();
            Add(3, TMetafile.MetafileClass.Instance5);
            Add(14, TMetafile.MetafileClass.Instance5);
            Add(2, TBitmap.MetaTBitmap.BitmapInstance);
        }
        public virtual void Dispose()
        {
            if (!Disposed_)
            {
                FClasses.Free();
                FFormats.Free();
                Disposed_ = true;
            }
        }
        /// <summary>
        /// Appends the class, then the format. If the format append throws, the exception
        /// (unwrapped when a non-Exception object was thrown) is stored as the current exception,
        /// the class just added is deleted again and the exception is rethrown, so the lists never
        /// differ in length.
        /// </summary>
        public void Add(ushort Fmt, [TAliasType(typeof(TGraphic.GraphicClass))] TGraphic.GraphicClass AClass)
        {
            int f = FClasses.Add(AClass);
            try
            {
                // Stored boxed as int rather than ushort, so the (int) unboxing cast in FindFormat
                // matches the boxed type.
                FFormats.Add((object)(int)Fmt);
            }
            catch (Exception p)
            {
                object l = p is RuntimeWrappedException wrappedException ? wrappedException.WrappedException : p;
                Borland.Delphi.Units.System.CurrentException = l;
                FClasses.Delete(f);
                throw;
            }
        }
        [return: TAliasType(typeof(TGraphic.GraphicClass))]
        public TGraphic.GraphicClass FindFormat(ushort Fmt)
        {
            // Scans from the newest entry back to index 0, so when a format was added twice the
            // later class wins. On an empty list f starts at -1, the loop is skipped and null is
            // returned. Example after the constructor (formats 3, 14, 2 at indexes 0–2):
            // FindFormat(14) checks index 2, which holds 2, then index 1, which matches and
            // returns the metafile class.
            int f = FFormats.Count - 1;
            if (f >= 0) do
                {
                    if ((int)FFormats[f] == Fmt) return FClasses[f] as TGraphic.GraphicClass;
                    f--;
                } while (f != -1);
            return null;
        }
        public void Remove([TAliasType(typeof(TGraphic.GraphicClass))] TGraphic.GraphicClass AClass)
        {
            // Walks backwards so that deleting at f leaves the indexes still to visit, all below
            // f, unchanged. A class that is AClass or derives from it is dropped together with its
            // format at the same index. Every match is removed, not just the first.
            int f = FClasses.Count - 1;
            if (f >= 0) do
                {
                    if (TGraphic.InheritsFrom(FClasses[f] as TGraphic.GraphicClass, AClass))
                    {
                        FClasses.Delete(f);
                        FFormats.Delete(f);
                    }
                    f--;
                } while (f != -1);
        }
        public void Free() => TObjectHelper.Free(this);
        [return: TAliasType(typeof(Borland.Delphi.ClassReference))]
        public Borland.Delphi.ClassReference ClassType() => TObjectHelper.ClassType(this);
        [TMethod(4)]
        public static string ClassName(TClipboardFormats.TClipboardFormatsClass Self) => TObjectHelper.ClassName(Self);
        [TMethod(4)]
        public static bool ClassNameIs(TClipboardFormats.TClipboardFormatsClass Self, [In] string Name) => TObjectHelper.ClassNameIs(Self, Name);
        [TMethod(4)]
        [return: TAliasType(typeof(Borland.Delphi.ClassReference))]
        public static Borland.Delphi.ClassReference ClassParent(TClipboardFormats.TClipboardFormatsClass Self) => TObjectHelper.ClassParent(Self);
        [TMethod(4)]
        public static Type ClassInfo(TClipboardFormats.TClipboardFormatsClass Self) => TObjectHelper.ClassInfo(Self);
        [TMethod(4)]
        public static bool InheritsFrom(TClipboardFormats.TClipboardFormatsClass Self, Borland.Delphi.ClassReference AClass) => TObjectHelper.InheritsFrom(Self, AClass);
        [TMethod(4)]
        public static MemberInfo MethodAddress(TClipboardFormats.TClipboardFormatsClass Self, [In] string AName) => TObjectHelper.MethodAddress(Self, AName);
        [TMethod(4)]
        public static string MethodName(TClipboardFormats.TClipboardFormatsClass Self, MemberInfo ACode) => TObjectHelper.MethodName(Self, ACode);
        public object FieldAddress([In] string AName) => TObjectHelper.FieldAddress(this, AName);
        public void Dispatch(ref object Message) => TObjectHelper.Dispatch(this, ref Message);
        static TClipboardFormats() => RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Graphics).TypeHandle);
        [CLSCompliant(false), ComVisible(false)]
        public class TClipboardFormatsClass : Borland.Delphi.ClassReference
        {
            public TClipboardFormatsClass() => FInstanceTypeHandle = typeof(TClipboardFormats).TypeHandle;
            static TClipboardFormatsClass()
            {
                InstanceRef = new TClipboardFormats.TClipboardFormatsClass();
                RuntimeHelpers.RunClassConstructor(typeof(TClipboardFormats).TypeHandle);
            }
            public new static TClipboardFormats.TClipboardFormatsClass InstanceRef;
            public virtual object NewInstance() => new TClipboardFormats();
        }
    }

}
