/*
 * Abstract base for pictures that draw onto a TCanvas and persist through streams, files and the
 * clipboard. Subclasses supply drawing, size, emptiness and the stream and clipboard formats. The
 * base keeps the Modified flag and a single OnChange handler, which changes reach through Changed,
 * and passes progress reports on to OnProgress. Component streaming uses a binary "Data" property
 * whose reader and writer call LoadFromStream and SaveToStream, and equality compares the bytes
 * WriteData produces. Persistence and object services go to TPersistentHelper and TObjectHelper,
 * and the nested GraphicClass serves as the class reference for TGraphic.
 */
namespace Borland.Vcl
{
	using System.Drawing;
	using System.Reflection;
	using Borland.Delphi;
	using Borland.Vcl;

	[Borland.Delphi.TUnitName("Borland.Vcl.Graphics")]
	public abstract class TGraphic: System.MarshalByRefObject, IStreamPersist, IPersistentNamed
	{
		/// <summary>
		/// Class reference for TGraphic: FInstanceTypeHandle names the class it stands for, and
		/// CreateInstance returns null here, while subclass references such as
		/// TMetafile.MetafileClass override it to build an instance.
		/// </summary>
		[System.Runtime.InteropServices.ComVisible(false)]
		[System.CLSCompliant(false)]
		public class GraphicClass: ClassReference
		{
			public static TGraphic.GraphicClass Instance;
			public GraphicClass(): base()
			{
				this.FInstanceTypeHandle = typeof(TGraphic).TypeHandle;
			}
			
			/// <summary>
			/// Creates Instance first, then forces TGraphic's static constructor, which in turn
			/// runs the Graphics unit's, before the class reference is used.
			/// </summary>
			static GraphicClass()
			{
				Instance = new TGraphic.GraphicClass();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TGraphic).TypeHandle);
			}
			
			public virtual object CreateInstance()
			{
				return null;
			}
		}
		
		protected internal abstract void Draw(TCanvas ACanvas, [System.Runtime.InteropServices.In()] TRect Rect);
		
		protected internal abstract bool GetEmpty();
		
		protected internal abstract int GetHeight();
		
		protected internal abstract int GetWidth();
		
		protected internal abstract void SetHeight(int Value);
		
		protected internal abstract void SetWidth(int Value);
		
		public abstract void LoadFromStream(TStream Stream);
		
		public abstract void SaveToStream(TStream Stream);
		
		public abstract void LoadFromClipboardFormat(ushort AFormat, [THandle()] nint AData, [THandle()] nint APalette);
		
		public abstract void SaveToClipboardFormat(ref ushort AFormat, [THandle()] ref nint AData, [THandle()] ref nint APalette);
		
		/// <summary>
		/// Holds one change handler; the OnChange add accessor replaces it rather than chaining.
		/// </summary>
		internal TNotifyEvent FOnChange;
		
		internal TProgressEvent FOnProgress;
		
		/// <summary>
		/// Set by Changed and cleared only by assigning Modified = false.
		/// </summary>
		internal bool FModified;
		
		internal bool FTransparent;
		
		/// <summary>
		/// Plain flag with no event; TMetafile sets it after loads and Assign when a nonzero
		/// palette is present.
		/// </summary>
		internal bool FPaletteModified;
		
		/// <summary>
		/// Setting true goes through Changed, so OnChange fires even when the flag was already
		/// true; setting false only clears the flag and raises no event.
		/// </summary>
		internal void SetModified(bool Value)
		{
			if (Value) {
				this.Changed(this);
			}
			else {
				this.FModified = false;
			}
		}
		
		/// <summary>
		/// Change paths end here. The flag is set before the handler runs, so a handler that reads
		/// Modified sees true. The handler receives this graphic, not Sender.
		/// </summary>
		protected internal virtual void Changed(object Sender)
		{
			this.FModified = true;
			if (!(this.FOnChange == null)) this.FOnChange(this);
		}
		
		[System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Assert, UnmanagedCode = true)]
		protected internal virtual void DefineProperties(TFiler Filer)
		{
			FilerHolder Stor = default(FilerHolder);
			Stor.Filer = Filer;
			Stor.Filer.DefineBinaryProperty("Data", new TStreamProc(this.ReadData), new TStreamProc(this.WriteData), TGraphic.ShouldWriteData(this, ref Stor));
		}
		
		void IPersistentNamed.DefineProperties(TFiler Filer)
		{
			this.DefineProperties(Filer);
		}
		
		/// <summary>
		/// Graphics of different class types are unequal, except when either side is empty: then
		/// the answer is whether both are empty, so two empty graphics compare equal whatever their
		/// class. Otherwise both are serialized with WriteData into memory streams and compared
		/// byte for byte, and streams of different sizes are unequal without a compare. A null
		/// argument gives false.
		/// </summary>
		protected internal virtual bool Equals(TGraphic Graphic)
		{
			TMemoryStream G1;
			TMemoryStream G2;
			bool Result = !((Graphic == null) || !object.Equals(this.ClassType(), Graphic.ClassType()));
			if ((Graphic != null) && (this.Empty || Graphic.Empty)) {
				Result = this.Empty && Graphic.Empty;
			}
			else if (Result) {
				G1 = new TMemoryStream();
				try
				{
					this.WriteData(G1);
					G2 = new TMemoryStream();
					try
					{
						Graphic.WriteData(G2);
						if ((G1.Size != G2.Size) || ! Borland.Vcl.Units.Graphics.CompareMem(G1.Memory, G2.Memory, (int) G1.Size)) {
							Result = false;
						}
						else {
							Result = true;
						}
					}
					finally
					{
						G2.Free();
					}
				}
				finally
				{
					G1.Free();
				}
			}
			return Result;
		}
		
		/// <summary>
		/// Default for graphics without a palette: returns zero. TMetafile overrides it.
		/// </summary>
		[return: THandle()]
		protected internal virtual nint GetPalette()
		{
			nint Result = System.IntPtr.Zero;
			return Result;
		}
		
		protected internal virtual bool GetTransparent()
		{
			return this.FTransparent;
		}
		
		/// <summary>
		/// Passes Sender through unchanged, unlike Changed, which passes this graphic.
		/// </summary>
		protected internal virtual void Progress(object Sender, TProgressStage Stage, byte PercentDone, bool RedrawNow, [System.Runtime.InteropServices.In()] TRect R, [System.Runtime.InteropServices.In()] string Msg)
		{
			if (!(this.FOnProgress == null)) this.FOnProgress(Sender, Stage, PercentDone, RedrawNow, R, Msg);
		}
		
		protected internal virtual void ReadData(TStream Stream)
		{
			this.LoadFromStream(Stream);
		}
		
		/// <summary>
		/// Ignored in the base class.
		/// </summary>
		protected internal virtual void SetPalette([THandle()] nint Value)
		{
		}
		
		/// <summary>
		/// Fires Changed only when the value really changes; TMetafile overrides this with an empty
		/// body.
		/// </summary>
		protected internal virtual void SetTransparent(bool Value)
		{
			if (Value != this.FTransparent) {
				this.FTransparent = Value;
				this.Changed(this);
			}
		}
		
		protected internal virtual void WriteData(TStream Stream)
		{
			this.SaveToStream(Stream);
		}
		
		public TGraphic(): base()
		{
			TPersistentHelper.Create(this);
		}
		
		/// <summary>
		/// The stream is freed in finally, so a load that fails still frees the file stream. The
		/// numeric mode is passed to TFileStream as given.
		/// </summary>
		public virtual void LoadFromFile([System.Runtime.InteropServices.In()] string Filename)
		{
			TStream Stream;
			Stream = new TFileStream(Filename, 32);
			try
			{
				this.LoadFromStream(Stream);
			}
			finally
			{
				Stream.Free();
			}
		}
		
		/// <summary>
		/// Same pattern as LoadFromFile with a different TFileStream mode; TMetafile overrides this
		/// to pick its format from the extension.
		/// </summary>
		public virtual void SaveToFile([System.Runtime.InteropServices.In()] string Filename)
		{
			TStream Stream;
			Stream = new TFileStream(Filename, 65535);
			try
			{
				this.SaveToStream(Stream);
			}
			finally
			{
				Stream.Free();
			}
		}
		
		/// <summary>
		/// Width is set before Height, each through the subclass setter; TMetafile overrides this
		/// to convert both at once.
		/// </summary>
		public virtual void SetSize(int AWidth, int AHeight)
		{
			this.Width = AWidth;
			this.Height = AHeight;
		}
		
		[System.ComponentModel.Browsable(false)]
		public bool Empty
		{
			get
			{
				bool Result = this.GetEmpty();
				return Result;
			}
		}
		
		[System.ComponentModel.Browsable(false)]
		public int Height
		{
			get
			{
				int Result = this.GetHeight();
				return Result;
			}
			set
			{
				this.SetHeight(value);
			}
		}
		
		[System.ComponentModel.Browsable(false)]
		public bool Modified
		{
			get
			{
				return this.FModified;
			}
			set
			{
				this.SetModified(value);
			}
		}
		
		[System.ComponentModel.Browsable(false)]
		[THandle()]
		public nint Palette
		{
			[return: THandle()]
			get
			{
				nint Result = this.GetPalette();
				return Result;
			}
			
			[param: THandle()]
			set
			{
				this.SetPalette(value);
			}
		}
		
		[System.ComponentModel.Browsable(false)]
		public bool PaletteModified
		{
			get
			{
				return this.FPaletteModified;
			}
			set
			{
				this.FPaletteModified = value;
			}
		}
		
		[System.ComponentModel.Browsable(false)]
		public bool Transparent
		{
			get
			{
				bool Result = this.GetTransparent();
				return Result;
			}
			set
			{
				this.SetTransparent(value);
			}
		}
		
		[System.ComponentModel.Browsable(false)]
		public int Width
		{
			get
			{
				int Result = this.GetWidth();
				return Result;
			}
			set
			{
				this.SetWidth(value);
			}
		}
		
		/// <summary>
		/// The handler accessors are synchronized on the instance, so concurrent callers see the
		/// handler swapped as a whole.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public TNotifyEvent get_OnChange()
		{
			return this.FOnChange;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void set_OnChange(TNotifyEvent Value)
		{
			this.FOnChange = Value;
		}
		
		[System.ComponentModel.Browsable(false)]
		public event TNotifyEvent OnChange
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				this.set_OnChange(value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				if (this.FOnChange == value) this.set_OnChange(null);
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public TProgressEvent get_OnProgress()
		{
			return this.FOnProgress;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void set_OnProgress(TProgressEvent Value)
		{
			this.FOnProgress = Value;
		}
		
		[System.ComponentModel.Browsable(false)]
		public event TProgressEvent OnProgress
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				this.set_OnProgress(value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				if (this.FOnProgress == value) this.set_OnProgress(null);
			}
		}
		
		/// <summary>
		/// AssignTo, GetOwner, Assign, GetNamePath and GetRootDesigner defer to TPersistentHelper;
		/// the explicit IPersistentNamed members route to these virtual methods, so overrides apply
		/// through the interface too.
		/// </summary>
		protected internal virtual void AssignTo(System.MarshalByRefObject Dest)
		{
			TPersistentHelper.AssignTo(this, Dest);
		}
		
		void IPersistentNamed.AssignTo(System.MarshalByRefObject Dest)
		{
			this.AssignTo(Dest);
		}
		
		protected internal virtual System.MarshalByRefObject GetOwner()
		{
			return TPersistentHelper.GetOwner(this);
		}
		
		System.MarshalByRefObject IPersistentNamed.GetOwner()
		{
			return this.GetOwner();
		}
		
		public virtual void Assign(System.MarshalByRefObject Source)
		{
			TPersistentHelper.Assign(this, Source);
		}
		
		public virtual string GetNamePath()
		{
			return TPersistentHelper.GetNamePath(this);
		}
		
		public virtual IDesignerNotify GetRootDesigner()
		{
			return TPersistentHelper.GetRootDesigner(this);
		}
		
		/// <summary>
		/// Free, ClassType and the static class methods below pass straight to TObjectHelper; the
		/// static ones take the class reference as Self instead of an instance.
		/// </summary>
		public void Free()
		{
			Borland.Delphi.TObjectHelper.Free(this);
		}
		
		[return: Borland.Delphi.TAliasType(typeof(ClassReference))]
		public ClassReference ClassType()
		{
			return Borland.Delphi.TObjectHelper.ClassType(this);
		}
		
		[Borland.Delphi.TMethodAttribute(4u)]
		public static string ClassName(TGraphic.GraphicClass Self)
		{
			string Result = Borland.Delphi.TObjectHelper.ClassName(Self);
			return Result;
		}
		
		[Borland.Delphi.TMethodAttribute(4u)]
		public static bool ClassNameIs(TGraphic.GraphicClass Self, [System.Runtime.InteropServices.In()] string Name)
		{
			bool Result = Borland.Delphi.TObjectHelper.ClassNameIs(Self, Name);
			return Result;
		}
		
		[Borland.Delphi.TMethodAttribute(4u)]
		[return: Borland.Delphi.TAliasType(typeof(ClassReference))]
		public static ClassReference ClassParent(TGraphic.GraphicClass Self)
		{
			ClassReference Result = Borland.Delphi.TObjectHelper.ClassParent(Self);
			return Result;
		}
		
		[Borland.Delphi.TMethodAttribute(4u)]
		public static System.Type ClassInfo(TGraphic.GraphicClass Self)
		{
			System.Type Result = Borland.Delphi.TObjectHelper.ClassInfo(Self);
			return Result;
		}
		
		[Borland.Delphi.TMethodAttribute(4u)]
		public static bool InheritsFrom(TGraphic.GraphicClass Self, ClassReference AClass)
		{
			bool Result = Borland.Delphi.TObjectHelper.InheritsFrom(Self, AClass);
			return Result;
		}
		
		[Borland.Delphi.TMethodAttribute(4u)]
		public static MemberInfo MethodAddress(TGraphic.GraphicClass Self, [System.Runtime.InteropServices.In()] string AName)
		{
			MemberInfo Result = Borland.Delphi.TObjectHelper.MethodAddress(Self, AName);
			return Result;
		}
		
		[Borland.Delphi.TMethodAttribute(4u)]
		public static string MethodName(TGraphic.GraphicClass Self, MemberInfo ACode)
		{
			string Result = Borland.Delphi.TObjectHelper.MethodName(Self, ACode);
			return Result;
		}
		
		public object FieldAddress([System.Runtime.InteropServices.In()] string AName)
		{
			object Result = Borland.Delphi.TObjectHelper.FieldAddress(this, AName);
			return Result;
		}
		
		public void Dispatch(ref object Message)
		{
			Borland.Delphi.TObjectHelper.Dispatch(this, ref Message);
		}
		
		/// <summary>
		/// Forces the Graphics unit's static constructor to run before TGraphic members are used.
		/// </summary>
		static TGraphic()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Graphics).TypeHandle);
		}
		
		/// <summary>
		/// With an ancestor to compare against, data is written unless the ancestor is a TGraphic
		/// that Equals this one; without an ancestor, only a non-empty graphic is written. Example:
		/// an empty graphic with no ancestor stores no "Data".
		/// </summary>
		private static bool ShouldWriteData([System.Runtime.InteropServices.In()] TGraphic Self, [System.Runtime.InteropServices.In()] ref FilerHolder f)
		{
			bool Result;
			if (!(f.Filer.Ancestor == null)) {
				Result = !((f.Filer.Ancestor is TGraphic) && Self.Equals(f.Filer.Ancestor as TGraphic));
				return Result;
			}
			else {
				Result = ! Self.Empty;
				return Result;
			}
		}
	}
}
