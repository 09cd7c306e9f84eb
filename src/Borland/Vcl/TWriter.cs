/*
 * Serializes a component tree into a tagged binary stream. WriteRootComponent or WriteDescendent
 * set the root and ancestor, write a signature, then call WriteComponent, which resolves the
 * component's ancestor and hands off to the component's WriteState. WriteData writes a component's
 * flags prefix, class and name, then its properties through WriteProperties and WriteProperty,
 * then recurses into its children while saving and restoring the ancestor-tracking fields. Most
 * values go out as a one-byte TValueType tag followed by a little-endian or encoded payload. All
 * bytes collect in FBuffer, which is flushed to FStream when full, on FlushBuffer or on Dispose.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl.Units;
using Borland.Delphi.Units;


namespace Borland.Vcl
{
    [Borland.Delphi.TUnitName("Borland.Vcl.Classes")]
    public partial class TWriter : TFiler, IDisposable
    {
        /// <summary>
        /// Root of the ancestor form that the current subtree is compared against; swapped while
        /// inline children are written and restored afterwards.
        /// </summary>
        internal Component FRootAncestor;
        /// <summary>
        /// Text prepended to every property name written by WritePropName.
        /// </summary>
        internal string FPropPath;
        /// <summary>
        /// Children of the current ancestor, gathered by AddAncestor; null when no ancestor is in
        /// effect for this nesting level.
        /// </summary>
        internal TList FAncestorList;
        /// <summary>
        /// Index into FAncestorList of the ancestor expected to match the next child written; it
        /// moves only when that child had an ancestor.
        /// </summary>
        internal int FAncestorPos;
        /// <summary>
        /// Ordinal of the next child at this level, written after the prefix byte when ffChildPos
        /// is set.
        /// </summary>
        internal int FChildPos;
        internal TFindAncestorEvent FOnFindAncestor;
        internal TFindMethodNameEvent FOnFindMethodName;
        internal bool FUseQualifiedNames;
        /// <summary>
        /// Set once Dispose has flushed the buffer, so a second Dispose does not flush again.
        /// </summary>
        protected internal bool Disposed_;

        /// <summary>
        /// Class-reference object for TWriter, used to create writers without naming the type
        /// directly.
        /// </summary>
        [CLSCompliant(false)]
        [ComVisible(false)]
        public class MetaClass : TFiler.MetaTFiler
        {
            /// <summary>
            /// Singleton created by the static constructor.
            /// </summary>
            public static MetaClass Instance;

            public MetaClass() : base()
            {
                // Ties this metaclass to the TWriter type and links it to the TFiler metaclass as
                // its parent.
                FInstanceTypeHandle = typeof(TWriter).TypeHandle;
                FClassParent = TFiler.MetaTFiler.Instance;
            }

            /// <summary>
            /// Builds a writer over Stream with a buffer of BufSize bytes.
            /// </summary>
            public virtual object CreateInstance(TStream Stream, int BufSize)
            {
                return new TWriter(Stream, BufSize);
            }

            /// <summary>
            /// Creates the singleton first, then forces TWriter's own static constructor to run so
            /// the class is fully initialised before use.
            /// </summary>
            static MetaClass()
            {
                Instance = new MetaClass();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TWriter).TypeHandle);
            }
        }

        //
        // Property Position: Longint
        //
        // property Position: Longint read GetPosition write SetPosition;
        //
        [Browsable(false)]
        public int Position { get => GetPosition(); set => SetPosition(value); }

        //
        // Property RootAncestor: TComponent
        //
        // property RootAncestor: TComponent read FRootAncestor write FRootAncestor;
        //
        [Browsable(false)]
        public Component RootAncestor { get => FRootAncestor; set => FRootAncestor = value; }

        //
        // Property OnFindAncestor: TFindAncestorEvent
        //
        // property OnFindAncestor: TFindAncestorEvent read FOnFindAncestor write FOnFindAncestor;
        //
        [Browsable(false)]
        public event TFindAncestorEvent OnFindAncestor
        {
            // Single-cast event: adding replaces any existing handler instead of combining, and
            // removing clears the field whatever handler is passed.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.set_OnFindAncestor(value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.set_OnFindAncestor(null); }
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TFindAncestorEvent get_OnFindAncestor() => FOnFindAncestor;
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnFindAncestor(TFindAncestorEvent Value)
        {
            FOnFindAncestor = Value;
        }

        //
        // Property OnFindMethodName: TFindMethodNameEvent
        //
        // property OnFindMethodName: TFindMethodNameEvent read FOnFindMethodName write FOnFindMethodName;
        //
        [Browsable(false)]
        public event TFindMethodNameEvent OnFindMethodName
        {
            // Same single-handler rule as OnFindAncestor: add overwrites and remove always sets
            // null.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.set_OnFindMethodName(value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.set_OnFindMethodName(null); }
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TFindMethodNameEvent get_OnFindMethodName() => FOnFindMethodName;
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnFindMethodName(TFindMethodNameEvent Value)
        {
            FOnFindMethodName = Value;
        }

        //
        // Property UseQualifiedNames: Boolean
        //
        // property UseQualifiedNames: Boolean read FUseQualifiedNames write FUseQualifiedNames;
        //
        [Browsable(false)]
        public bool UseQualifiedNames { get => FUseQualifiedNames; set => FUseQualifiedNames = value; }

// ----- Methods -------------------------------------------------------

        internal void AddAncestor(Component Component)
        {
            // Callback for the ancestor's GetChildren, collecting its children in order so
            // WriteData can compare them with the instance's children.
            FAncestorList.Add(Component);
        }

        /// <summary>
        /// Flushes first if Amount more bytes would run past the end of FBuffer, so the caller can
        /// then index FBuffer directly; Amount is assumed not to exceed the buffer length.
        /// </summary>
        internal void EnsureAtLeast(int Amount)
        {
            int fb = (FBuffer != null ? FBuffer.Length : 0);
            if (FBufPos + Amount > fb) WriteBuffer();
        }

        /// <summary>
        /// Logical write position: bytes already flushed to the stream plus bytes still waiting in
        /// the buffer.
        /// </summary>
        internal int GetPosition()
        {
            return (int)(FStream.Position + FBufPos);
        }

        /// <summary>
        /// Moves the logical position; a target inside the unflushed region only moves FBufPos. For
        /// example, with the stream at 100 and FBufPos 20, setting 110 makes FBufPos 10, and the
        /// ten bytes after it are dropped at the next flush unless they are overwritten.
        /// </summary>
        internal void SetPosition(int Value)
        {
            int P = (int)(FStream.Position);
            if ((Value >= P) && (Value <= P + FBufPos))
                FBufPos = Value - P;
            else
            {
                // Targets outside the buffered range need the pending bytes written out before the
                // stream is seeked.
                WriteBuffer();
                FStream.Position = Value;
            };
        }

        /// <summary>
        /// Writes exactly FBufPos bytes, so anything past FBufPos after a backwards SetPosition is
        /// discarded.
        /// </summary>
        internal void WriteBuffer()
        {
            FStream.WriteBuffer(FBuffer, FBufPos);
            FBufPos = 0;
        }

        /// <summary>
        /// Streams one component: flags prefix, class name, component name, properties, a list end,
        /// the children, and a final list end.
        /// </summary>
        internal virtual void WriteData(Component Instance)
        {
            TFilerFlags Flags;
            int SaveChildPos;
            TList SaveAncestorList;
            int SaveAncestorPos;
            Component SaveRoot;
            Component SaveRootAncestor;
            byte[] fb = FBuffer;
            // Space still free in the buffer.
            int Avail = ((fb != null ? fb.Length : 0) - FBufPos);
            string sb = Borland.Delphi.TObjectHelper.ClassName(Borland.Delphi.Units.System.GetMetaClassOf(Instance));
            int l1 = sb?.Length ?? 0;
            String cb = TComponentHelper.get_Name(Instance);
            // Flushes ahead when the header (two names with their length bytes plus prefix and tag
            // overhead) might not fit. This keeps SavePos and the header in the buffer, so the
            // rewind at the end can usually be done by moving FBufPos.
            if (Avail < ((l1 + (cb?.Length ?? 0) + 1) + (2 + 3) + 3)) WriteBuffer();
            int SavePos = Position;
            Flags = 0;
            // An inline frame is marked inherited only when it comes from an ancestor and an
            // ancestor list exists; otherwise it is marked inline. Ordinary components are
            // inherited exactly when an ancestor was found for them.
            if ((TComponentHelper.get_ComponentState(Instance) & TComponentState.csInline) != 0)
                if ((Ancestor != null) && ((TComponentHelper.get_ComponentState(Instance) & TComponentState.csAncestor) != 0) &&
                (FAncestorList != null)) Flags |= TFilerFlags.ffInherited;
                else Flags |= TFilerFlags.ffInline;
            else if (Ancestor != null) Flags |= TFilerFlags.ffInherited;
            // ffChildPos is added when ancestor children remain but this component is not the one
            // expected at FAncestorPos, meaning the order differs from the ancestor's.
            if ((FAncestorList != null) && (FAncestorPos < FAncestorList.Count))
                if ((Ancestor == null) || !object.Equals(FAncestorList[FAncestorPos], Ancestor)) Flags |= TFilerFlags.ffChildPos;
            // WritePrefix writes nothing at all when Flags is zero.
            WritePrefix(Flags, FChildPos);
            // Qualified names put the unit name and a dot in front of the class name.
            if (UseQualifiedNames)
                WriteStr(Borland.Vcl.Units.TypInfo.GetTypeData(Borland.Delphi.TObjectHelper.ClassInfo(Borland.Delphi.TObjectHelper.ClassType(Instance))).UnitName() + "." +
                Borland.Delphi.TObjectHelper.ClassName(Borland.Delphi.Units.System.GetMetaClassOf(Instance)));
            else WriteStr(Borland.Delphi.TObjectHelper.ClassName(Borland.Delphi.Units.System.GetMetaClassOf(Instance)));
            WriteStr(TComponentHelper.get_Name(Instance));
            // Position after the header; used below to detect an entry that wrote nothing beyond
            // its two list ends.
            int L = Position;
            if ((FAncestorList != null) && (FAncestorPos < FAncestorList.Count))
            {
                // The ancestor cursor moves only past matched ancestors, while the child ordinal
                // counts every child.
                if (Ancestor != null) FAncestorPos++;
                FChildPos++;
            };
            WriteProperties(Instance);
            WriteListEnd();
            // Children form their own nesting level, so the caller's ancestor list, cursors, root
            // and root ancestor are saved here and restored in the finally block.
            SaveAncestorList = FAncestorList;
            SaveAncestorPos = FAncestorPos;
            SaveChildPos = FChildPos;
            SaveRoot = FRoot;
            SaveRootAncestor = FRootAncestor;
            try
            {
                FAncestorList = null;
                FAncestorPos = 0;
                FChildPos = 0;
                if (!IgnoreChildren)
                {
                    try
                    {
                        // When this component has an ancestor, its children are gathered into a
                        // fresh FAncestorList so WriteComponent can match each child by name.
                        if ((Ancestor != null) && (Ancestor is Component))
                        {
                            // An inline ancestor becomes the root ancestor for its own children.
                            if ((Ancestor is Component) && ((TComponentHelper.get_ComponentState(Ancestor as Component) & TComponentState.csInline) != 0))
                                FRootAncestor = Ancestor as Component;
                            FAncestorList = new TList();
                            (Borland.Delphi.Units.System.GetClassHelper(Ancestor as Component, typeof(TComponentHelper)) as IComponentHost).GetChildren(AddAncestor, FRootAncestor);
                        };
                        // An inline instance becomes the root for its children, and its
                        // GetChildren calls WriteComponent on each child.
                        if ((TComponentHelper.get_ComponentState(Instance) & TComponentState.csInline) != 0)
                            FRoot = Instance;
                        (Borland.Delphi.Units.System.GetClassHelper(Instance, typeof(TComponentHelper)) as IComponentHost).GetChildren(WriteComponent, FRoot);
                    }
                    finally
                    {
                        FAncestorList.Free();
                    };
                };
            }
            finally
            {
                FAncestorList = SaveAncestorList;
                FAncestorPos = SaveAncestorPos;
                FChildPos = SaveChildPos;
                FRoot = SaveRoot;
                FRootAncestor = SaveRootAncestor;
            };
            WriteListEnd();
            // Drops an inherited child that contributed nothing. If only the two one-byte list
            // ends follow the header (Position equals L + 2), the position is reset to SavePos and
            // the entry disappears. The root is always kept.
            if (!object.Equals(Instance, Root) && (Flags == TFilerFlags.ffInherited) && ((Position) == (L + 2)))
                Position = SavePos;
        }

        /// <summary>
        /// Picks the smallest string encoding. If SameBytes reports that the ANSI and UTF-8 bytes
        /// match, the ANSI bytes are written. Otherwise UTF-16 is written when UTF-8 would be
        /// longer than two bytes per character, and UTF-8 is written when it is not.
        /// </summary>
        internal void WriteMinStr([In] string Value)
        {
            int L;
            byte[] B1 = Borland.Delphi.Units.System.AnsiEncoding.GetBytes(Value);
            byte[] B2 = System.Text.Encoding.UTF8.GetBytes(Value);
            if (!SameBytes(B1, B2))
            {
                L = (B2 != null ? B2.Length : 0);
                // Example: 3 characters that take 9 UTF-8 bytes give 9 > 6, so UTF-16 is written
                // with 6 bytes and a count of 3. 2 characters that take 4 UTF-8 bytes give 4 > 4
                // false, so UTF-8 is written with a count of 4.
                if (L > (Value?.Length ?? 0) << 1)
                {
                    WriteValue(TValueType.vaWString);
                    B2 = Borland.Delphi.Units.System.WideBytesOf(Value);
                    L = (B2 != null ? B2.Length : 0);
                    // The wide form records its length in characters, not bytes.
                    Write(L / 2, 4);
                }
                else
                {
                    WriteValue(TValueType.vaUTF8String);
                    Write(L, 4);
                };
                Write(B2, L);
            }
            else
            {
                L = (B1 != null ? B1.Length : 0);
                // Up to 255 bytes fit the one-byte length of vaString; longer strings use
                // vaLString with a four-byte length.
                if (L <= 255)
                {
                    WriteValue(TValueType.vaString);
                    Write(L, 1);
                }
                else
                {
                    WriteValue(TValueType.vaLString);
                    Write(L, 4);
                };
                Write(B1, L);
            };
        }

        /// <summary>
        /// Callback handed to IsDefaultPropertyValue, which reads the writer's current ancestor,
        /// root, lookup root and root ancestor through it.
        /// </summary>
        internal void GetLookupInfo(ref MarshalByRefObject Ancestor, ref Component Root, ref Component LookupRoot, ref Component RootAncestor)
        {
            Ancestor = this.Ancestor;
            Root = this.Root;
            LookupRoot = this.LookupRoot;
            RootAncestor = this.RootAncestor;
        }

        /// <summary>
        /// The OnFindMethodName handler may supply a name. If it leaves the result empty, the
        /// method is looked up by code address on the class of FLookupRoot.
        /// </summary>
        protected internal virtual string FindMethodName(TMethod Method)
        {
            string Result = "";
            if (FOnFindMethodName != null) FOnFindMethodName(this, Method, ref Result);
            if (Borland.Delphi.Units.System.CompareStrings(Result, "") == 0) Result = Borland.Delphi.TObjectHelper.MethodName(Borland.Delphi.Units.System.GetMetaClassOf(FLookupRoot), Method.Code);
            return Result;
        }

        /// <summary>
        /// Keeps the lookup root in step with the root, so method names resolve against the
        /// component being written.
        /// </summary>
        protected internal override void SetRoot(Component Value)
        {
            base.SetRoot(Value);
            FLookupRoot = Value;
        }

        /// <summary>
        /// The data is first written into a memory stream, because the four-byte length must come
        /// before the bytes. Output is vaBinary, length, then the raw bytes.
        /// </summary>
        protected internal void WriteBinary(TStreamProc WriteData)
        {
            TMemoryStream MemBuf = new TMemoryStream();
            try
            {
                WriteData(MemBuf);
                WriteValue(TValueType.vaBinary);
                int L = (int)(MemBuf.Size);
                Write(L, 4);
                Write(MemBuf.Memory, L);
            }
            finally
            {
                MemBuf.Free();
            };
        }

        /// <summary>
        /// The prefix byte puts the flags in the low bits under a fixed high nibble of 0xF0. A
        /// child position follows only when ffChildPos is set.
        /// </summary>
        protected internal void WritePrefix(TFilerFlags Flags, int AChildPos)
        {
            if (Flags == 0) return;
            byte B = (byte)(0xF0U | (byte)Flags);
            Write(B, 1);
            if ((Flags & TFilerFlags.ffChildPos) != 0) WriteInteger(AChildPos);
        }

        /// <summary>
        /// Writes one property unless it is skipped. Properties that cannot be read are skipped.
        /// Read-only properties are skipped unless they hold a sub-component. Values that
        /// IsDefaultPropertyValue reports as default are skipped. Everything else goes to a writer
        /// chosen by type kind.
        /// </summary>
        protected internal void WriteProperty(MarshalByRefObject Instance, MemberInfo PropInfo)
        {
            PropertyAncestorState f = default(PropertyAncestorState);

            f.PropInfo = PropInfo;
            f.Instance = Instance;
            if (!TypInfo.CanRead(f.PropInfo)) return;
            if ((!TypInfo.CanWrite(f.PropInfo)) && ((TTypeInfoHelper.Kind(TPropInfoHelper.PropType(f.PropInfo)) != TTypeKind.tkClass) ||
              !(TypInfo.GetObjectProp(f.Instance, f.PropInfo, null) is Component) ||
              ((TComponentHelper.get_ComponentStyle(TypInfo.GetObjectProp(f.Instance, f.PropInfo, null) as Component) & TComponentStyle.csSubComponent) == 0))) return;
            if (Borland.Vcl.Units.Classes.IsDefaultPropertyValue(f.Instance, f.PropInfo, GetLookupInfo, this,
            FOnFindMethodName)) return;
            // Works out once whether ancestor comparison applies; the type-specific writers
            // receive this flag through f.
            f.AncestorValid = Borland.Vcl.Units.Classes.AncestorIsValid(Ancestor, Root, RootAncestor);
            f.PropType = TPropInfoHelper.PropType(f.PropInfo);
            // tkUnknown and any kind not listed write nothing.
            switch (TTypeInfoHelper.Kind(f.PropType))
            {
                case TTypeKind.tkUnknown:
                    return;
                case TTypeKind.tkInteger:
                case TTypeKind.tkChar:
                case TTypeKind.tkEnumeration:
                case TTypeKind.tkSet:
                case TTypeKind.tkWChar:
                    WriteOrdProp(this, ref f);
                    break;
                case TTypeKind.tkFloat:
                    WriteFloatProp(this, ref f);
                    break;
                case TTypeKind.tkString:
                case TTypeKind.tkLString:
                case TTypeKind.tkWString:
                    WriteWideStrProp(this, ref f);
                    break;
                case TTypeKind.tkClass:
                    WriteComponentProp(this, ref f);
                    break;
                case TTypeKind.tkMethod:
                    WriteMethodProp(this, ref f);
                    break;
                case TTypeKind.tkVariant:
                    WriteVariantProp(this, ref f);
                    break;
                case TTypeKind.tkInt64:
                    WriteInt64Prop(this, ref f);
                    break;
                case TTypeKind.tkInterface:
                    WriteInterfaceProp(this, ref f);
                    break;
            };
        }

        /// <summary>
        /// Walks the property list in order and stops at the first null entry. Only stored
        /// properties are written. Afterwards DefineProperties lets the object add custom entries
        /// through DefineProperty and DefineBinaryProperty.
        /// </summary>
        protected internal void WriteProperties(MarshalByRefObject Instance)
        {
            MemberInfo PropInfo;
            MemberInfo[] PropList = TypInfo.GetPropList(Instance);
            {
                int stop = (PropList != null ? PropList.Length : 0) - 1;
                for (int I = 0; I <= stop; I++)
                {
                    PropInfo = PropList[I];
                    if (PropInfo == null)
                    {
                        break;
                    };
                    if (TypInfo.IsStoredProp(Instance, PropInfo))
                        WriteProperty(Instance, PropInfo);
                }
            }
            (Borland.Delphi.Units.System.GetClassHelper(Instance, typeof(TPersistentHelper)) as IPersistentNamed).DefineProperties(this);
        }

        protected internal void WritePropName([In] string PropName)
        {
            WriteStr(FPropPath + PropName);
        }

        /// <summary>
        /// Each tag is a single byte.
        /// </summary>
        protected internal void WriteValue(TValueType Value)
        {
            Write((byte)Value, 1);
        }

        /// <summary>
        /// Flushes pending bytes; it does not close or free FStream.
        /// </summary>
        public virtual void Dispose()
        {
            if (Disposed_) return;
            WriteBuffer();
            Disposed_ = true;
        }

        /// <summary>
        /// A custom property appears only when HasData is true and a write callback is given. The
        /// name comes first, then the callback writes the value through this writer.
        /// </summary>
        public override void DefineProperty([In] string Name, TReaderProc ReadData, TWriterProc WriteData, Boolean HasData)
        {
            if (HasData && (WriteData != null))
            {
                WritePropName(Name);
                WriteData(this);
            };
        }

        /// <summary>
        /// Same rule as DefineProperty, but the value is stored as a vaBinary block built by
        /// WriteBinary.
        /// </summary>
        public override void DefineBinaryProperty([In] string Name, TStreamProc ReadData, TStreamProc WriteData, Boolean HasData)
        {
            if (HasData && (WriteData != null))
            {
                WritePropName(Name);
                WriteBinary(WriteData);
            };
        }

        public override void FlushBuffer()
        {
            WriteBuffer();
        }

        /// <summary>
        /// Copies Count bytes from Offset in chunks, flushing whenever the buffer fills. Bytes
        /// requested past the end of Buffer are written as zeros. For example, a 4-byte array
        /// written with Count 8 yields those 4 bytes and then 4 zeros.
        /// </summary>
        public void Write([In] byte[] Buffer, int Offset, int Count)
        {
            int N;
            int NZeros;
            int Avail;
            int I = Offset;
            {
                var ctr = (Buffer != null ? Buffer.Length - 1 : -1);
                if ((Offset + Count) > (ctr + 1))
                {
                    // N is the number of real bytes available from Offset; the remainder becomes
                    // zero padding.
                    N = ((Buffer != null ? Buffer.Length - 1 : -1) + 1) - Offset;
                    NZeros = (Count - N);
                    Count = N;
                }
                else NZeros = 0;
            };
            if (Count > 0)
                do
                {
                    byte[] fb = FBuffer;
                    Avail = ((fb != null ? fb.Length : 0) - FBufPos);
                    // A full buffer is flushed, after which the whole buffer length is free again.
                    if (Avail <= 0)
                    {
                        WriteBuffer();
                        byte[] fb1 = FBuffer;
                        Avail = (fb1 != null ? fb1.Length : 0);
                    };
                    if (Avail > Count) Avail = Count;
                    System.Array.Copy(Buffer, I, FBuffer, FBufPos, Avail);
                    I += Avail;
                    FBufPos += Avail;
                    Count -= Avail;
                } while (Count > 0);
            // The padding loop fills zeros chunk by chunk under the same flush rule as the copy
            // loop.
            if (NZeros > 0)
                do
                {
                    byte[] fb3 = FBuffer;
                    Avail = ((fb3 != null ? fb3.Length : 0) - FBufPos);
                    if (Avail <= 0)
                    {
                        WriteBuffer();
                        byte[] fb4 = FBuffer;
                        Avail = (fb4 != null ? fb4.Length : 0);
                    };
                    if (Avail > NZeros) Avail = NZeros;
                    {
                        int stop = Avail - 1;
                        for (int j = 0; j <= stop; j++) FBuffer[FBufPos + j] = 0;
                    };
                    FBufPos += Avail;
                    NZeros -= Avail;
                } while (NZeros > 0);
        }

        public void Write([In] byte[] Buffer, int Count)
        {
            Write(Buffer, 0, Count);
        }

        /// <summary>
        /// Stores the low Count bytes of Buffer in little-endian order. A Count above 4 is padded
        /// with zero bytes through a recursive call.
        /// </summary>
        public void Write([In] int Buffer, int Count)
        {
            EnsureAtLeast(Count);
            FBuffer[FBufPos] = (byte)(Buffer & 0xFF);
            if (Count > 1)
            {
                FBuffer[FBufPos + 1] = (byte)((uint)Buffer >> 8);
                if (Count > 2)
                {
                    FBuffer[FBufPos + 2] = (byte)(((uint)Buffer >> 16) & 0xFF);
                    if (Count > 3)
                    {
                        FBuffer[FBufPos + 3] = (byte)(((uint)Buffer >> 24) & 0xFF);
                        if (Count > 4)
                        {
                            FBufPos += 4;
                            Write(0, Count - 4);
                            return;
                        };
                    };
                };
            };
            FBufPos += Count;
        }

        /// <summary>
        /// Stores a single byte.
        /// </summary>
        public void Write([In] System.Byte Buffer, int Count)
        {
            EnsureAtLeast(1);
            FBuffer[FBufPos] = Buffer;
            FBufPos += Count;
        }

        /// <summary>
        /// Little-endian like the int overload, but always reserves four bytes of space first.
        /// </summary>
        public void Write([In] uint Buffer, int Count)
        {
            EnsureAtLeast(4);
            FBuffer[FBufPos] = (byte)(Buffer & 0xFFU);
            if (Count > 1)
            {
                FBuffer[FBufPos + 1] = (byte)((Buffer >> 8) & 0xFFU);
                if (Count > 2)
                {
                    FBuffer[FBufPos + 2] = (byte)((Buffer >> 16) & 0xFFU);
                    if (Count > 3)
                    {
                        FBuffer[FBufPos + 3] = (byte)((Buffer >> 24) & 0xFFU);
                        if (Count > 4)
                        {
                            FBufPos += 4;
                            Write(0, Count - 4);
                            return;
                        };
                    };
                };
            };
            FBufPos += Count;
        }

        /// <summary>
        /// Counts up to 4 go through the int overload. Larger counts take the BitConverter bytes of
        /// the value, padded with zeros past 8 bytes.
        /// </summary>
        public void Write([In] long Buffer, int Count)
        {
            if (Count <= 4)
                Write((int)Buffer, Count);
            else
            {
                byte[] B = BitConverter.GetBytes(Buffer);
                Write(B, Count);
            };
        }

        /// <summary>
        /// The size picks the format: 4 is single precision, 8 is double, 10 is the extended layout
        /// from DoubleToExtendedAsBytes, and any other size writes Count zero bytes.
        /// </summary>
        public void Write([In] [Extended] double Buffer, int Count)
        {
            switch (Count)
            {
                case 4:
                    {
                        float f = (float)Buffer;
                        // Narrowing can overflow, as 1e40 becomes infinity as a float; infinite or
                        // NaN results raise OverflowException instead of being written.
                        if (float.IsInfinity(f) || float.IsNaN(f)) throw new OverflowException();
                        byte[] B = BitConverter.GetBytes(f);
                        Write(B, Count);
                    }
                    break;
                case 8:
                    {
                        byte[] B = BitConverter.GetBytes(Buffer);
                        Write(B, Count);
                    }
                    break;
                case 10:
                    {
                        byte[] B = Borland.Delphi.Units.System.DoubleToExtendedAsBytes(Buffer);
                        Write(B, Count);
                    }
                    break;
                default:
                    {
                        byte[] B = new byte[0];
                        Write(B, Count);
                    }
                    break;
            };
        }

        public void WriteBoolean(bool Value)
        {
            if (Value) WriteValue(TValueType.vaTrue);
            else WriteValue(TValueType.vaFalse);
        }

        /// <summary>
        /// Writes vaCollection, then each item's properties between vaList and vaNull, then a
        /// closing vaNull. A null collection produces just the tag and the closing vaNull. Ancestor
        /// is cleared so that items are not compared against it, and restored afterwards.
        /// </summary>
        public void WriteCollection(TCollection Value)
        {
            MarshalByRefObject SaveAncestor;
            int I;
            SaveAncestor = Ancestor;
            Ancestor = null;
            try
            {
                WriteValue(TValueType.vaCollection);
                if (Value != null)
                {
                    int stop = Value.Count - 1;
                    for (I = 0; I <= stop; I++)
                    {
                        WriteListBegin();
                        WriteProperties(Value[I]);
                        WriteListEnd();
                    };
                };
                WriteListEnd();
            }
            finally
            {
                Ancestor = SaveAncestor;
            };
        }

        /// <summary>
        /// Flags the component and its sub-components with csWriting, resolves its ancestor, calls
        /// its WriteState, then clears the flags. The caller's Ancestor and root ancestor are
        /// restored even if writing throws.
        /// </summary>
        public void WriteComponent(Component Component)
        {
            int I;
            MarshalByRefObject SaveAncestor;
            Component SaveRootAncestor;
            SaveAncestor = Ancestor;
            SaveRootAncestor = RootAncestor;
            try
            {
                TComponentHelper.set_FComponentState(Component, TComponentHelper.get_FComponentState(Component) | TComponentState.csWriting);
                {
                    int stop = TComponentHelper.get_ComponentCount(Component) - 1;
                    for (I = 0; I <= stop; I++)
                        if ((TComponentHelper.get_ComponentStyle(TComponentHelper.get_Components(Component, I)) & TComponentStyle.csSubComponent) != 0)
                            TComponentHelper.set_FComponentState(TComponentHelper.get_Components(Component, I),
                              TComponentHelper.get_FComponentState(TComponentHelper.get_Components(Component, I)) | TComponentState.csWriting);
                };
                // Inside an ancestor's child list, the ancestor is looked up by the component's
                // name.
                if (FAncestorList != null) Ancestor = FindAncestor(this, TComponentHelper.get_Name(Component));
                // The OnFindAncestor handler may replace both the ancestor and FRootAncestor. It
                // is called only when the current ancestor is null or a Component, because the
                // handler takes a Component by reference.
                if (FOnFindAncestor != null)
                    if ((Ancestor == null) || (Ancestor is Component))
                    {
                        Component tempref_Ancestor = Ancestor as Component;
                        FOnFindAncestor(this, Component, TComponentHelper.get_Name(Component), ref tempref_Ancestor, ref
                        FRootAncestor);
                        Ancestor = tempref_Ancestor;
                    };
                (Borland.Delphi.Units.System.GetClassHelper(Component, typeof(TComponentHelper)) as IComponentHost).WriteState(this);
                TComponentHelper.set_FComponentState(Component, TComponentHelper.get_FComponentState(Component) & ~TComponentState.csWriting);
                {
                    int stop = TComponentHelper.get_ComponentCount(Component) - 1;
                    for (I = 0; I <= stop; I++)
                        if ((TComponentHelper.get_ComponentStyle(TComponentHelper.get_Components(Component, I)) & TComponentStyle.csSubComponent) != 0)
                            TComponentHelper.set_FComponentState(TComponentHelper.get_Components(Component, I),
                              TComponentHelper.get_FComponentState(TComponentHelper.get_Components(Component, I)) & ~TComponentState.csWriting);
                };
            }
            finally
            {
                Ancestor = SaveAncestor;
                FRootAncestor = SaveRootAncestor;
            };
        }

        public void WriteChar(AnsiChar Value)
        {
            WriteString(Borland.Delphi.Units.System.AnsiCharToString(Value));
        }

        public void WriteChar(char Value)
        {
            WriteString(Borland.Delphi.Units.System.CharToString(Value));
        }

        /// <summary>
        /// Entry point for writing a form relative to an ancestor form. Ancestor, root and lookup
        /// root are set before the signature and the root component are written.
        /// </summary>
        public void WriteDescendent(Component Root, Component AAncestor)
        {
            FRootAncestor = AAncestor;
            FAncestor = AAncestor;
            FRoot = Root;
            FLookupRoot = Root;
            WriteSignature();
            // Example: with AAncestor null, as WriteRootComponent passes, no child gets
            // ffInherited and no ancestor list is built.
            WriteComponent(Root);
        }

        public void WriteFloat([In] [Extended] double Value)
        {
            WriteDouble(Value);
        }

        public void WriteSingle([In] float Value)
        {
            WriteValue(TValueType.vaSingle);
            Write(Value, 4);
        }

        public void WriteDouble([In] double Value)
        {
            WriteValue(TValueType.vaDouble);
            Write(Value, 8);
        }

        /// <summary>
        /// Currency is written as its eight-byte OLE Automation integer form.
        /// </summary>
        public void WriteCurrency([In] Currency Value)
        {
            WriteValue(TValueType.vaCurrency);
            Write(Value.ToOACurrency(), 8);
        }

        /// <summary>
        /// The date is written as its eight-byte OLE Automation double form.
        /// </summary>
        public void WriteDate([In] TDateTime Value)
        {
            WriteValue(TValueType.vaDate);
            Write(Value.ToOADate(), 8);
        }

        /// <summary>
        /// The words False, True, Null and nil in any letter case become their one-byte tags. Other
        /// identifiers are written as vaIdent followed by a short string.
        /// </summary>
        public void WriteIdent([In] string Ident)
        {
            if (Borland.Vcl.Units.SysUtils.SameText(Ident, "False", TLocaleOptions.loInvariantLocale)) WriteValue(TValueType.vaFalse);
            else if (Borland.Vcl.Units.SysUtils.SameText(Ident, "True", TLocaleOptions.loInvariantLocale)) WriteValue(TValueType.vaTrue);
            else if (Borland.Vcl.Units.SysUtils.SameText(Ident, "Null", TLocaleOptions.loInvariantLocale)) WriteValue(TValueType.vaNull);
            else if (Borland.Vcl.Units.SysUtils.SameText(Ident, "nil", TLocaleOptions.loInvariantLocale)) WriteValue(TValueType.vaNil);
            else
            {
                WriteValue(TValueType.vaIdent);
                WriteStr(Ident);
            };
        }

        /// <summary>
        /// Uses the smallest fitting tag. For example, 100 gives vaInt8 plus 1 byte, 200 gives
        /// vaInt16 plus 2 bytes, and 70000 gives vaInt32 plus 4 bytes.
        /// </summary>
        public void WriteInteger(int Value)
        {
            if ((Value >= (-128)) && (Value <= 127))
            {
                WriteValue(TValueType.vaInt8);
                Write(Value, 1);
            }
            else
            {
                if ((Value >= (-32768)) && (Value <= 32767))
                {
                    WriteValue(TValueType.vaInt16);
                    Write(Value, 2);
                }
                else
                {
                    WriteValue(TValueType.vaInt32);
                    Write(Value, 4);
                };
            };
        }

        /// <summary>
        /// Values within int range fall back to the compact forms, so 5 still costs two bytes. Only
        /// values outside that range use vaInt64 with eight bytes.
        /// </summary>
        public void WriteInteger([In] long Value)
        {
            if ((Value >= int.MinValue) & (Value <= int.MaxValue))
                WriteInteger((int)Value);
            else
            {
                WriteValue(TValueType.vaInt64);
                Write(Value, 8);
            };
        }

        public void WriteInt64([In] long Value)
        {
            WriteInteger(Value);
        }

        public void WriteListBegin()
        {
            WriteValue(TValueType.vaList);
        }

        /// <summary>
        /// vaNull is also the terminator of property lists, child lists and collections.
        /// </summary>
        public void WriteListEnd()
        {
            WriteValue(TValueType.vaNull);
        }

        public void WriteRootComponent(Component Root)
        {
            WriteDescendent(Root, null);
        }

        /// <summary>
        /// Writes a fixed four-byte signature ahead of the root component.
        /// </summary>
        public void WriteSignature()
        {
            Write(0x30465054, 4);
        }

        /// <summary>
        /// Writes a short string: one length byte and then the ANSI bytes. Null or empty input
        /// writes a single zero byte.
        /// </summary>
        public void WriteStr([In] string Value)
        {
            int L = (Value?.Length ?? 0);
            byte[] B = null;
            if (L > 0)
            {
                B = Borland.Delphi.Units.System.AnsiEncoding.GetBytes(Value);
                L = (B != null ? B.Length : 0);
            }
            else
            {
                byte[] b = B;
                byte[] r = new byte[0];
                if (b != null)
                {
                    int ln;
                    if ((ln = b.Length) > 0) ln = 0;
                    if (ln > 0) System.Array.Copy(b, r, ln);
                }
                B = r;
            };
            // (2 << 7) - 1 is 255. Longer strings are cut to their first 255 bytes, so the length
            // fits in one byte.
            if (L > (2 << 7) - 1) L = (2 << 7) - 1;
            Write(L, 1);
            Write(B, L);
        }

        public void WriteString([In] string Value)
        {
            WriteMinStr(Value);
        }

        public void WriteWideString([In] string Value)
        {
            WriteMinStr(Value);
        }

        /// <summary>
        /// Array variants raise EWriteError. Other variants are written by their type code, and
        /// unknown codes are converted to a string.
        /// </summary>
        public void WriteVariant([In] [Variant] object Value)
        {
            int VT;
            if (Variants.VarIsArray(Value)) throw new EWriteError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SWriteError"));
            // Keeps only the low 12 bits of the type code before the switch.
            VT = Variants.VarType(Value) & 0x0FFF;
            switch (VT)
            {
                case 0:
                    WriteValue(TValueType.vaNil);
                    break;
                case 1:
                    WriteValue(TValueType.vaNull);
                    break;
                case 2:
                case 3:
                case 16:
                case 17:
                case 18:
                    // These type codes are narrowed to int and then take the compact integer
                    // forms.
                    WriteInteger(Convert.ToInt32(Value));
                    break;
                case 4:
                    WriteSingle(Convert.ToSingle(Value));
                    break;
                case 5:
                    WriteDouble(Convert.ToDouble(Value)); 
                    break;
                case 6:
                    WriteCurrency((Borland.Delphi.Currency)Value);
                    break;
                case 7:
                    WriteDate((Borland.Delphi.TDateTime)Value);
                    break;
                case 11:
                    WriteBoolean(Convert.ToBoolean(Value));
                    break;
                case 19:
                case 20:
                    // These codes go through WriteInt64, which still uses the short forms when the
                    // value fits in an int.
                    WriteInt64(Convert.ToInt64(Value));
                    break;
                default:
                    // Any other type code is converted to text and written with WriteMinStr's
                    // encoding choice.
                    WriteWideString(Convert.ToString(Value));
                    break;
            };
        }
    }//TWriter

}//Borland.Vcl
