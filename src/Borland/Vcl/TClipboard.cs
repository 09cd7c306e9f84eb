/*
 * Wraps the Windows clipboard for the VCL object model: it reads and writes text, graphics,
 * pictures, raw handles and serialized components. Every public operation brackets its work in
 * Open and Close, which share a reference count, so nested calls open the system clipboard only
 * once and close it when the outermost caller finishes. Writes go through Adding, which empties
 * the clipboard once per open session, so that several formats can be placed together. Graphic
 * transfers are routed from Assign and AssignTo to the typed helpers by the runtime type of the
 * other object.
 */
using Borland.Delphi;
using Borland.Vcl.Units;
using System;
using System.ComponentModel;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Reflection;
using System.Security.Permissions;
using SystemUnit = Borland.Delphi.Units.System;
using TAliasTypeAttribute = Borland.Delphi.TAliasTypeAttribute;
using TMethodAttribute = Borland.Delphi.TMethodAttribute;
namespace Borland.Vcl
{
    using Windows = Borland.Vcl.Units.Windows;
    /// <summary>
    /// The link demand requires callers to hold full clipboard UI permission before they can touch
    /// any member.
    /// </summary>
    [TUnitName("Borland.Vcl.Clipbrd")]
    [UIPermissionAttribute(SecurityAction.LinkDemand, Clipboard = UIPermissionClipboard.AllClipboard)]
    public class TClipboard : MarshalByRefObject, IDisposable, IPersistentNamed
    {
        #region Fields
        /// <summary>
        /// Nesting depth of Open calls; zero means this instance does not hold the system clipboard
        /// open.
        /// </summary>
        internal int FOpenRefCount;
        /// <summary>
        /// Window that owns the open clipboard: the application handle, or a window allocated here
        /// when that handle is zero.
        /// </summary>
        internal IntPtr FClipboardWindow;
        /// <summary>
        /// Set when FClipboardWindow came from AllocateHWnd, so Close knows it must deallocate that
        /// window.
        /// </summary>
        internal bool FAllocated;
        /// <summary>
        /// Reset on each outermost Open and set by Adding, so the clipboard is emptied at most once
        /// per open session.
        /// </summary>
        internal bool FEmptied;
        #endregion
        #region Methods
        /// <summary>
        /// Empties the clipboard before the first write of a session, so that later writes in the
        /// same session add formats instead of wiping earlier ones. It does nothing outside an
        /// Open/Close pair. Clear opens again nested, so the count only goes up and down by one and
        /// the clipboard stays open.
        /// </summary>
        internal void Adding()
        {
            if (FOpenRefCount != 0 && !FEmptied)
            {
                Clear();
                FEmptied = true;
            }
        }
        /// <summary>
        /// Lets the graphic fill in its own clipboard format and data handle, and optionally a
        /// palette handle, then places them on the clipboard.
        /// </summary>
        internal void AssignGraphic([In] TGraphic Source)
        {
            Open();
            IntPtr Data = default;
            ushort Format = default;
            try
            {
                Adding();
                IntPtr Palette = IntPtr.Zero;
                Source.SaveToClipboardFormat(ref Format, ref Data, ref Palette);
                Windows.SetClipboardData(Format, Data);
                // A palette is stored as a second entry under format 9 only when the graphic
                // produced one.
                if (Palette != IntPtr.Zero) Windows.SetClipboardData(9, Palette);
            }
            finally
            {
                Close();
            }
        }
        /// <summary>
        /// Same flow as AssignGraphic, but the TPicture chooses the format of the graphic it holds.
        /// </summary>
        internal void AssignPicture([In] TPicture Source)
        {
            Open();
            IntPtr Data = default;
            ushort Format = default;
            try
            {
                Adding();
                IntPtr Palette = IntPtr.Zero;
                Source.SaveToClipboardFormat(ref Format, ref Data, ref Palette);
                Windows.SetClipboardData(Format, Data);
                if (Palette != IntPtr.Zero) Windows.SetClipboardData(9, Palette);
            }
            finally
            {
                Close();
            }
        }
        /// <summary>
        /// Reads the data under format 2 together with any palette under format 9 and hands both to
        /// the bitmap. A missing format is passed on as a zero handle.
        /// </summary>
        internal void AssignToBitmap([In] TBitmap Dest)
        {
            Open();
            try
            {
                IntPtr Data = Windows.GetClipboardData(2);
                IntPtr Palette = Windows.GetClipboardData(9);
                Dest.LoadFromClipboardFormat(2, Data, Palette);
            }
            finally
            {
                Close();
            }
        }
        /// <summary>
        /// Reads format 3 plus the format 9 palette into the metafile.
        /// </summary>
        internal void AssignToMetafile([In] TMetafile Dest)
        {
            Open();
            try
            {
                IntPtr Data = Windows.GetClipboardData(3);
                IntPtr Palette = Windows.GetClipboardData(9);
                Dest.LoadFromClipboardFormat(3, Data, Palette);
            }
            finally
            {
                Close();
            }
        }
        /// <summary>
        /// Walks the clipboard formats in their enumeration order and loads the first one TPicture
        /// reports it can read. If none match, it raises the invalid-format error.
        /// </summary>
        internal void AssignToPicture([In] TPicture Dest)
        {
            Open();
            try
            {
                // EnumClipboardFormats(0) yields the first format, passing the previous format
                // yields the next, and 0 ends the list.
                ushort I = (ushort)Windows.EnumClipboardFormats(0);
                if (I != 0) do
                    {
                        if (TPicture.SupportsClipboardFormat(TPicture.MetaTPicture.Instance, I))
                        {
                            IntPtr Data = Windows.GetClipboardData(I);
                            IntPtr Palette = Windows.GetClipboardData(9);
                            Dest.LoadFromClipboardFormat(I, Data, Palette);
                            // Clears the pending-exception slot before the early return. The
                            // finally block still runs Close.
                            SystemUnit.CurrentException = null;
                            return;
                        }
                        I = (ushort)Windows.EnumClipboardFormats(I);
                    }
                    while (I != 0);
                throw ExceptionHelper.CreateRes(SystemUnit.GetMetaClass(typeof(Exception).TypeHandle), SystemUnit.LoadTypeResString(typeof(Consts), "Borland.Vcl.Consts:SInvalidClipFmt"));
            }
            finally
            {
                Close();
            }
        }
        /// <summary>
        /// Prefers format 13, read as UTF-16 via PtrToStringUni, then falls back to format 1, read
        /// as ANSI. Returns an empty string when neither is present.
        /// </summary>
        internal string GetAsText()
        {
            Open();
            IntPtr Data = default;
            try
            {
                Data = Windows.GetClipboardData(13);
                if (Data != IntPtr.Zero) return Marshal.PtrToStringUni(Windows.GlobalLock(Data));
                else
                {
                    Data = Windows.GetClipboardData(1);
                    if (Data != IntPtr.Zero) return Marshal.PtrToStringAnsi(Windows.GlobalLock(Data));
                    else return "";
                }
            }
            finally
            {
                // Data holds whichever handle was read last, so the lock taken in the try is
                // released here.
                if (Data != IntPtr.Zero) Windows.GlobalUnlock(Data);
                Close();
            }
        }
        /// <summary>
        /// Opens the clipboard when no window is held, so that FClipboardWindow is set by Open
        /// before it is returned.
        /// </summary>
        [return: THandle]
        internal IntPtr GetClipboardWindow()
        {
            if (FClipboardWindow == IntPtr.Zero) Open();
            return FClipboardWindow;
        }
        /// <summary>
        /// Counts formats without opening the clipboard, unlike GetFormats.
        /// </summary>
        internal int GetFormatCount() => Windows.CountClipboardFormats();
        /// <summary>
        /// Returns the format at position Index by stepping the enumeration Index times from the
        /// first. For example, Index 2 gives first, then second, then third. Index 0 or a negative
        /// Index returns the first format.
        /// </summary>
        internal ushort GetFormats(int Index)
        {
            Open();
            ushort Result;
            try
            {
                Result = (ushort)Windows.EnumClipboardFormats(0);
                if (Index > 0) do
                    {
                        Index -= 1;
                        Result = (ushort)Windows.EnumClipboardFormats(Result);
                    }
                    while (Index > 0);
            }
            finally
            {
                Close();
            }
            return Result;
        }
        /// <summary>
        /// Writes the string twice, once as bytes under format 1 and once as wide bytes under
        /// format 13, inside one session. Adding empties the clipboard first, so both entries
        /// survive together.
        /// </summary>
        internal void SetAsText([In] string Value)
        {
            Open();
            try
            {
                Adding();
                // The explicit "\0" makes the copied buffer carry a terminator. For "Hi", three
                // characters are encoded.
                byte[] Bytes = SystemUnit.BytesOf(Value + "\0");
                SetClipboardBuffer((ushort)1, Bytes, Bytes != null ? Bytes.Length : 0);
                Bytes = SystemUnit.WideBytesOf(Value + "\0");
                SetClipboardBuffer((ushort)13, Bytes, Bytes != null ? Bytes.Length : 0);
            }
            finally
            {
                Close();
            }
        }
        /// <summary>
        /// Copies clipboard content into a picture, bitmap or metafile. TPicture is tested first,
        /// so a picture never reaches the bitmap or metafile branches. Any other target falls back
        /// to the generic persistent behaviour.
        /// </summary>
        protected internal virtual void AssignTo(MarshalByRefObject Dest)
        {
            if (Dest is TPicture) AssignToPicture(Dest as TPicture);
            else if (Dest is TBitmap) AssignToBitmap(Dest as TBitmap);
            else if (Dest is TMetafile) AssignToMetafile(Dest as TMetafile);
            else TPersistentHelper.AssignTo(this, Dest);
        }
        void IPersistentNamed.AssignTo(MarshalByRefObject Dest)
        {
            AssignTo(Dest);
        }
        /// <summary>
        /// Default handling for the allocated window: every message is passed to DefWindowProc for
        /// FClipboardWindow.
        /// </summary>
        [SecurityPermissionAttribute(SecurityAction.InheritanceDemand, UnmanagedCode = true)]
        protected internal virtual void WndProc(ref TMessage Message)
        {
            Message.Result = (IntPtr)Windows.DefWindowProc(FClipboardWindow, (uint)Message.Msg, Message.WParam, Message.LParam);
        }
        /// <summary>
        /// Entry point registered with AllocateHWnd in Open. It keeps exceptions raised by WndProc
        /// from escaping into the window procedure.
        /// </summary>
        protected internal void MainWndProc(ref TMessage Message)
        {
            try
            {
                WndProc(ref Message);
            }
            catch (Exception E)
            {
                object Ex = E is RuntimeWrappedException runtimeWrappedException ? runtimeWrappedException.WrappedException : E;
                SystemUnit.CurrentException = Ex;
                // When the application exception hook is set, the error is reported through it and
                // swallowed. Without the hook, the exception is rethrown.
                if (Classes.ApplicationHandleException != null) Classes.ApplicationHandleException(this);
                else throw;
                SystemUnit.CurrentException = null;
            }
        }
        /// <summary>
        /// Copies Size bytes of Buffer into newly allocated global memory and puts that memory on
        /// the clipboard under Format. On failure the memory is freed and the exception rethrown.
        /// </summary>
        protected internal void SetBuffer(ushort Format, byte[] Buffer, int Size)
        {
            Open();
            try
            {
                // Flags 8194 are passed unchanged to GlobalAlloc. Size must not exceed
                // Buffer.Length, or Marshal.Copy throws.
                IntPtr Data = Windows.GlobalAlloc(8194, (uint)Size);
                try
                {
                    IntPtr DataPtr = Windows.GlobalLock(Data);
                    try
                    {
                        Marshal.Copy(Buffer, 0, DataPtr, Size);
                        // Adding comes after the copy, so the clipboard is emptied only once the
                        // data is ready.
                        Adding();
                        Windows.SetClipboardData(Format, Data);
                    }
                    finally
                    {
                        Windows.GlobalUnlock(Data);
                    }
                }
                catch (Exception E)
                {
                    object Ex = E is RuntimeWrappedException runtimeWrappedException ? runtimeWrappedException.WrappedException : E;
                    SystemUnit.CurrentException = Ex;
                    // The block is freed only on failure. After a successful SetClipboardData,
                    // this code no longer frees it.
                    Windows.GlobalFree(Data);
                    throw;
                }
            }
            finally
            {
                Close();
            }
        }
        protected internal virtual void DefineProperties(TFiler Filer) => TPersistentHelper.DefineProperties(this, Filer);
        void IPersistentNamed.DefineProperties(TFiler Filer)
        {
            DefineProperties(Filer);
        }
        protected internal virtual MarshalByRefObject GetOwner() => TPersistentHelper.GetOwner(this);
        MarshalByRefObject IPersistentNamed.GetOwner()
        {
            return GetOwner();
        }
        #endregion
        #region Properties
        [THandle]
        protected internal IntPtr Handle { [return: THandle] get => GetClipboardWindow(); }
        protected internal int OpenRefCount => FOpenRefCount;
        [Browsable(false)]
        public string AsText { get => GetAsText(); [param: In] set => SetAsText(value); }
        [Browsable(false)]
        public int FormatCount => GetFormatCount();
        #endregion
        #region Indexers
        [IndexerName("Formats")]
        [Browsable(false)]
        public ushort this[int Index] => GetFormats(Index);
        #endregion
        #region Types
        [ComVisible(false)]
        [CLSCompliant(false)]
        public class MetaTClipboard : Borland.Delphi.ClassReference
        {
            public static MetaTClipboard Instance;
            public MetaTClipboard() => this.FInstanceTypeHandle = typeof(TClipboard).TypeHandle;
            static MetaTClipboard()
            {
                Instance = new MetaTClipboard();
                RuntimeHelpers.RunClassConstructor(typeof(TClipboard).TypeHandle);
            }
            public virtual object Create() => new TClipboard();
        }
        #endregion
        #region Protected Fields
        protected internal bool Disposed_;
        #endregion
        #region Public Methods
        public TClipboard() => TPersistentHelper.Create(this);
        /// <summary>
        /// Marks the instance disposed once. If the shared Clipbrd.FClipboard still points here,
        /// that reference is cleared. Repeated calls do nothing.
        /// </summary>
        public virtual void Dispose()
        {
            if (!Disposed_)
            {
                if (Object.Equals(Clipbrd.FClipboard, this)) Clipbrd.FClipboard = null;
                Disposed_ = true;
            }
        }
        /// <summary>
        /// Writes to the clipboard from a picture or graphic. TPicture is tested before TGraphic so
        /// that pictures take the picture path.
        /// </summary>
        public virtual void Assign(MarshalByRefObject Source)
        {
            if (Source is TPicture) AssignPicture(Source as TPicture);
            else if (Source is TGraphic) AssignGraphic(Source as TGraphic);
            else TPersistentHelper.Assign(this, Source);
        }
        /// <summary>
        /// Empties the system clipboard inside its own Open/Close pair, which also nests safely
        /// within an outer session.
        /// </summary>
        public virtual void Clear()
        {
            Open();
            try
            {
                Windows.EmptyClipboard();
            }
            finally
            {
                Close();
            }
        }
        /// <summary>
        /// Decrements the nesting count. Only the call that reaches zero closes the clipboard and
        /// releases any allocated window. A Close without a matching Open does nothing.
        /// </summary>
        public virtual void Close()
        {
            if (FOpenRefCount != 0)
            {
                FOpenRefCount -= 1;
                if (FOpenRefCount == 0)
                {
                    Windows.CloseClipboard();
                    if (FAllocated) WinUtils.DeallocateHWnd(FClipboardWindow);
                    FClipboardWindow = IntPtr.Zero;
                }
            }
        }
        /// <summary>
        /// Deserializes a component stored under CF_COMPONENT and returns it. Returns null when
        /// that format is absent or the memory cannot be locked. Owner, when given, receives the
        /// component; Parent is set on the reader before reading.
        /// </summary>
        public Component GetComponent(Component Owner, Component Parent)
        {
            Component Result = null;
            Open();
            try
            {
                IntPtr Data = Windows.GetClipboardData(Clipbrd.CF_COMPONENT);
                if (Data == IntPtr.Zero)
                {
                    SystemUnit.CurrentException = null;
                    return Result;
                }
                IntPtr DataPtr = Windows.GlobalLock(Data);
                if (DataPtr == IntPtr.Zero)
                {
                    SystemUnit.CurrentException = null;
                    return Result;
                }
                try
                {
                    TMemoryStream Stream = new TMemoryStream();
                    try
                    {
                        // GlobalSize can report more than was written, so the reader works from
                        // the whole block. A negative size is treated as zero.
                        int Size = (int)Windows.GlobalSize(Data);
                        byte[] Buffer = new byte[Size < 0 ? 0 : Size];
                        Marshal.Copy(DataPtr, Buffer, 0, Buffer.Length);
                        Stream.WriteBuffer(Buffer, Buffer.Length);
                        Stream.Position = 0;
                        // 256 is the reader's buffer size.
                        TReader Reader = new TReader(Stream, 256);
                        try
                        {
                            Reader.Parent = Parent;
                            Result = Reader.ReadRootComponent(null);
                            try
                            {
                                // If inserting into Owner fails, the freshly read component is
                                // freed before the exception propagates, so no orphan is left.
                                if (Owner != null) TComponentHelper.InsertComponent(Owner, Result);
                            }
                            catch (Exception E)
                            {
                                object Ex = E is RuntimeWrappedException runtimeWrappedException ? runtimeWrappedException.WrappedException : E;
                                SystemUnit.CurrentException = Ex;
                                TObjectHelper.Free(Result);
                                throw;
                            }
                        }
                        finally
                        {
                            Reader.Free();
                        }
                    }
                    finally
                    {
                        Stream.Free();
                    }
                }
                finally
                {
                    Windows.GlobalUnlock(Data);
                }
            }
            finally
            {
                Close();
            }
            return Result;
        }
        /// <summary>
        /// Returns the raw handle for Format, or zero if absent. Open and Close wrap the read.
        /// </summary>
        [return: THandle]
        public IntPtr GetAsHandle(ushort Format)
        {
            Open();
            try
            {
                return Windows.GetClipboardData(Format);
            }
            finally
            {
                Close();
            }
        }
        /// <summary>
        /// Asks Windows directly first. For CF_PICTURE, it also accepts any format TPicture can
        /// load, found by scanning the list in HasPictureFormat.
        /// </summary>
        public bool HasFormat(ushort Format)
        {
            return (int)Windows.IsClipboardFormatAvailable(Format) != 0 || (Format == Clipbrd.CF_PICTURE && HasPictureFormat(this));
        }
        /// <summary>
        /// Only the outermost call acquires the clipboard. Nested calls just increase the count, so
        /// each Open must be balanced by one Close.
        /// </summary>
        public virtual void Open()
        {
            if (FOpenRefCount == 0)
            {
                // Uses the application window as owner when one exists, otherwise a private window
                // routed to MainWndProc.
                FClipboardWindow = Forms.Application.Handle;
                if (FClipboardWindow == IntPtr.Zero)
                {
                    FClipboardWindow = WinUtils.AllocateHWnd(new TWndMethod(MainWndProc));
                    FAllocated = true;
                }
                // A failed OpenClipboard raises before the count is incremented, so no Close is
                // needed after this error.
                if ((int)Windows.OpenClipboard(FClipboardWindow) == 0) throw ExceptionHelper.CreateRes(SystemUnit.GetMetaClass(typeof(Exception).TypeHandle), SystemUnit.LoadTypeResString(typeof(Consts), "Borland.Vcl.Consts:SCannotOpenClipboard"));
                // A new session starts unemptied, so the next Adding clears the clipboard.
                FEmptied = false;
            }
            FOpenRefCount += 1;
        }
        /// <summary>
        /// Streams the component into memory and stores those bytes under CF_COMPONENT through
        /// SetBuffer.
        /// </summary>
        public void SetComponent(Component Component)
        {
            TMemoryStream Stream = new TMemoryStream();
            try
            {
                Stream.WriteComponent(Component);
                SetBuffer(Clipbrd.CF_COMPONENT, Stream.Memory, (int)Stream.Size);
            }
            finally
            {
                Stream.Free();
            }
        }
        /// <summary>
        /// Places a caller-supplied handle on the clipboard under Format after the once-per-session
        /// empty.
        /// </summary>
        public void SetAsHandle(ushort Format, [THandle] IntPtr Value)
        {
            Open();
            try
            {
                Adding();
                Windows.SetClipboardData(Format, Value);
            }
            finally
            {
                Close();
            }
        }
        public void SetTextBuf(string Buffer) => SetAsText(Buffer);
        public virtual string GetNamePath() => TPersistentHelper.GetNamePath(this);
        public virtual IDesignerNotify GetRootDesigner() => TPersistentHelper.GetRootDesigner(this);
        public void Free() => TObjectHelper.Free(this);
        [return: TAliasType(typeof(ClassReference))]
        public ClassReference ClassType() => TObjectHelper.ClassType(this);
        public object FieldAddress([In] string AName) => TObjectHelper.FieldAddress(this, AName);
        public void Dispatch(ref object Message) => TObjectHelper.Dispatch(this, ref Message);
        #endregion
        #region Nested
        /// <summary>
        /// Ensures the Clipbrd unit's static state is initialized before this type is used.
        /// </summary>
        static TClipboard()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Clipbrd).TypeHandle);
        }
        #endregion
        #region Static Methods
        [TMethod(4u)]
        public static string ClassName(MetaTClipboard Self) => TObjectHelper.ClassName(Self);
        [TMethod(4u)]
        public static bool ClassNameIs(MetaTClipboard Self, [In] string Name) => TObjectHelper.ClassNameIs(Self, Name);
        [TMethod(4u)]
        [return: TAliasType(typeof(ClassReference))]
        public static ClassReference ClassParent(MetaTClipboard Self) => TObjectHelper.ClassParent(Self);
        [TMethod(4u)]
        public static Type ClassInfo(MetaTClipboard Self) => TObjectHelper.ClassInfo(Self);
        [TMethod(4u)]
        public static bool InheritsFrom(MetaTClipboard Self, ClassReference AClass) => TObjectHelper.InheritsFrom(Self, AClass);
        [TMethod(4u)]
        public static MemberInfo MethodAddress(MetaTClipboard Self, [In] string AName) => TObjectHelper.MethodAddress(Self, AName);
        [TMethod(4u)]
        public static string MethodName(MetaTClipboard Self, MemberInfo ACode) => TObjectHelper.MethodName(Self, ACode);
        /// <summary>
        /// Same allocate, copy and free-on-failure sequence as SetBuffer, but it neither opens the
        /// clipboard nor calls Adding. The caller must already hold an open, emptied session, as
        /// SetAsText does.
        /// </summary>
        static void SetClipboardBuffer(ushort Format, byte[] Buffer, int Size)
        {
            IntPtr Data = Windows.GlobalAlloc(8194, (uint)Size);
            try
            {
                IntPtr DataPtr = Windows.GlobalLock(Data);
                try
                {
                    Marshal.Copy(Buffer, 0, DataPtr, Size);
                    Windows.SetClipboardData(Format, Data);
                }
                finally
                {
                    Windows.GlobalUnlock(Data);
                }
            }
            catch (Exception E)
            {
                object Ex = E is RuntimeWrappedException runtimeWrappedException ? runtimeWrappedException.WrappedException : E;
                SystemUnit.CurrentException = Ex;
                Windows.GlobalFree(Data);
                throw;
            }
        }
        /// <summary>
        /// Scans the format list and stops at the first format TPicture supports. Returns false on
        /// an empty clipboard.
        /// </summary>
        static bool HasPictureFormat([In] TClipboard Self)
        {
            Self.Open();
            bool Result;
            ushort I;
            try
            {
                Result = false;
                I = (ushort)Windows.EnumClipboardFormats(0);
                if (I != 0) do
                    {
                        if (TPicture.SupportsClipboardFormat(TPicture.MetaTPicture.Instance, I))
                        {
                            Result = true;
                            break;
                        }
                        I = (ushort)Windows.EnumClipboardFormats(I);
                    }
                    while (I != 0);
            }
            finally
            {
                Self.Close();
            }
            return Result;
        }
        #endregion
    }
}
