/*
 * Holds at most one TGraphic and routes loading, saving, streaming and assignment through it. The
 * load methods build and fill a new graphic before they free the old one. The typed accessors
 * Bitmap, Icon and Metafile call ForceType, which swaps the held graphic for an empty instance of
 * the requested class whenever the current one is of a different class. Each new graphic gets the
 * picture's Changed and Progress handlers, and then Changed raises OnChange and notifies
 * PictureAdapter. Form streaming uses a "Data" binary property: WriteData writes a length byte,
 * the class-name bytes and the graphic's own data, and ReadData reads them back in that order.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using Borland.Delphi;

namespace Borland.Vcl
{
	[TUnitName("Borland.Vcl.Graphics")]
	public class TPicture : MarshalByRefObject, IStreamPersist, IDisposable, IPersistentNamed
	{
		/// <summary>
		/// The state DefineProperties shares with ShouldWriteData: the filer asking.
		/// </summary>
		private struct DefinePropertiesFrame
		{
			/// <summary>
			/// The filer passed to DefineProperties; ShouldWriteData reads its Ancestor through
			/// this.
			/// </summary>
			public TFiler Filer;
		}

		[CLSCompliant(false)]
		[ComVisible(false)]
		public class MetaTPicture : ClassReference
		{
			/// <summary>
			/// Single metaclass object, created once by the static constructor below.
			/// </summary>
			public static MetaTPicture Instance;

			public MetaTPicture()
			{
				FInstanceTypeHandle = typeof(TPicture).TypeHandle;
			}

			static MetaTPicture()
			{
				Instance = new MetaTPicture();
				// Runs TPicture's static constructor so that the Graphics unit's static state
				// exists before the metaclass is used.
				RuntimeHelpers.RunClassConstructor(typeof(TPicture).TypeHandle);
			}

			public virtual object Create()
			{
				// Always yields a new, empty picture with no graphic.
				return new TPicture();
			}
		}

		/// <summary>
		/// The one graphic owned by the picture, null when empty; every replacement frees the
		/// previous instance before storing the new one.
		/// </summary>
		internal TGraphic FGraphic;

		internal TNotifyEvent FOnChange;

		/// <summary>
		/// Optional second listener set through PictureAdapter; Changed notifies it after OnChange.
		/// </summary>
		internal IChangeNotifier FNotify;

		internal TProgressEvent FOnProgress;

		/// <summary>
		/// Guards Dispose so the held graphic is freed only on the first call.
		/// </summary>
		protected internal bool Disposed_ = false;

		/// <summary>
		/// Does nothing when Graphic is already of GraphicType or a subclass. Otherwise the current
		/// content is dropped, not converted: reading Bitmap while an icon is held leaves an empty
		/// bitmap. An empty picture fails IsInstanceOfType(null) and so gets a new instance.
		/// </summary>
		internal void ForceType([TAliasType(typeof(TGraphic.GraphicClass))] TGraphic.GraphicClass GraphicType)
		{
			if (!GraphicType.InstanceType().IsInstanceOfType(Graphic))
			{
				FGraphic.Free();
				FGraphic = null;
				FGraphic = GraphicType.CreateInstance() as TGraphic;
				FGraphic.OnChange += Changed;
				FGraphic.OnProgress += Progress;
				Changed(this);
			}
		}

		internal TBitmap GetBitmap()
		{
			ForceType(TBitmap.MetaTBitmap.BitmapInstance);
			return Graphic as TBitmap;
		}

		internal int GetHeight()
		{
			// Height and Width report 0 for an empty picture instead of failing.
			int result = 0;
			if (FGraphic != null)
			{
				result = FGraphic.Height;
			}
			return result;
		}

		internal TIcon GetIcon()
		{
			ForceType(TIcon.MetaTIcon.Instance);
			return Graphic as TIcon;
		}

		internal TMetafile GetMetafile()
		{
			ForceType(TMetafile.MetafileClass.Instance5);
			return Graphic as TMetafile;
		}

		internal int GetWidth()
		{
			int result = 0;
			if (FGraphic != null)
			{
				result = FGraphic.Width;
			}
			return result;
		}

		internal void ReadData(TStream Stream)
		{
			// Reads the layout WriteData produces: one length byte (0 to 255), that many
			// class-name bytes, then the graphic's own data. If FindClassName returns null, no
			// graphic data is read and the picture is cleared.
			TGraphic graphic = null;
			byte B = 0;
			Stream.Read(ref B, 1);
			// Example: a length byte of 7 is followed by 7 name bytes, which give the class name
			// passed to FindClassName.
			byte[] Value = new byte[B];
			Stream.Read(ref Value, (int)B);
			string Str = Borland.Delphi.Units.System.StringOf(Value);
			TGraphic.GraphicClass lt = Borland.Vcl.Units.Graphics.FileFormats.FindClassName(Str);
			if (lt != null)
			{
				graphic = lt.CreateInstance() as TGraphic;
				try
				{
					graphic.ReadData(Stream);
				}
				catch (Exception ex)
				{
					// Records the exception as current, unwrapping a non-Exception throw. It then
					// frees the half-read graphic and rethrows, leaving FGraphic untouched.
					Borland.Delphi.Units.System.CurrentException = (ex is RuntimeWrappedException) ? ((RuntimeWrappedException)ex).WrappedException : ex;
					graphic.Free();
					throw;
				}
			}
			// The old graphic is freed and replaced only after the new one has read its data
			// without error.
			FGraphic.Free();
			FGraphic = graphic;
			if (graphic != null)
			{
				graphic.OnChange += Changed;
				graphic.OnProgress += Progress;
			}
			Changed(this);
		}

		internal void SetBitmap(TBitmap Value)
		{
			SetGraphic(Value);
		}

		internal void SetGraphic(TGraphic Value)
		{
			// Stores a copy, never Value itself: a new instance of Value's exact class is created
			// and filled by Assign, so the caller keeps ownership of Value. A null Value clears
			// the picture.
			TGraphic graphic = null;
			if (Value != null)
			{
				graphic = ((Value.ClassType() as TGraphic.GraphicClass).CreateInstance() as TGraphic);
				graphic.Assign(Value);
				graphic.OnChange += Changed;
				graphic.OnProgress += Progress;
			}
			// If freeing the old graphic or a change handler throws, the new copy is freed and the
			// exception rethrown.
			try
			{
				FGraphic.Free();
				FGraphic = graphic;
				Changed(this);
			}
			catch (Exception ex)
			{
				Borland.Delphi.Units.System.CurrentException = (ex is RuntimeWrappedException) ? ((RuntimeWrappedException)ex).WrappedException : ex;
				graphic.Free();
				throw;
			}
		}

		internal void SetIcon(TIcon Value)
		{
			SetGraphic(Value);
		}

		internal void SetMetafile(TMetafile Value)
		{
			SetGraphic(Value);
		}

		internal void WriteData(TStream Stream)
		{
			int num = 0;
			// An empty picture writes a zero length byte and nothing else. Otherwise the byte
			// count of the class name goes first as a single byte, then the name bytes, then the
			// graphic's data; ReadData expects this exact order.
			string Str = ((Graphic == null) ? "" : TGraphic.ClassName(Borland.Delphi.Units.System.GetMetaClassOf(Graphic) as TGraphic.GraphicClass));
			byte[] Bytes = Borland.Delphi.Units.System.BytesOf(Str);
			num = ((Bytes != null) ? Bytes.Length : 0);
			Stream.Write(num, 1);
			Stream.Write(Bytes, num);
			if (Graphic != null)
			{
				Graphic.WriteData(Stream);
			}
		}

		protected internal virtual void AssignTo(MarshalByRefObject Dest)
		{
			// When Dest's class matches the held graphic (Dest's class is Graphic's class or one
			// of its bases), Dest receives the graphic through its own Assign. Otherwise the
			// generic persistent handling runs, and a null Graphic always takes that generic path.
			if (TObjectHelper.ClassType(Dest).InstanceType().IsInstanceOfType(Graphic))
			{
				(Borland.Delphi.Units.System.GetClassHelper(Dest, typeof(TPersistentHelper)) as IPersistentNamed).Assign(Graphic);
			}
			else
			{
				TPersistentHelper.AssignTo(this, Dest);
			}
		}

		void IPersistentNamed.AssignTo(MarshalByRefObject Dest)
		{
			AssignTo(Dest);
		}

		/// <summary>
		/// Sink for every held graphic's OnChange and the last step of each replacement. Sender is
		/// ignored, and OnChange always receives the picture itself.
		/// </summary>
		protected internal virtual void Changed(object Sender)
		{
			if (FOnChange != null)
			{
				FOnChange(this);
			}
			if (FNotify != null)
			{
				FNotify.Changed();
			}
		}

		[SecurityPermission(SecurityAction.Assert, UnmanagedCode = true)]
		protected internal virtual void DefineProperties(TFiler Filer)
		{
			// The frame carries the filer into the static ShouldWriteData, whose result decides
			// whether "Data" is written; ReadData and WriteData are the read and write callbacks.
			DefinePropertiesFrame frame = default(DefinePropertiesFrame);
			frame.Filer = Filer;
			frame.Filer.DefineBinaryProperty("Data", ReadData, WriteData, ShouldWriteData(this, ref frame));
		}

		void IPersistentNamed.DefineProperties(TFiler Filer)
		{
			DefineProperties(Filer);
		}

		/// <summary>
		/// Relays a held graphic's progress unchanged, keeping that graphic as Sender rather than
		/// the picture.
		/// </summary>
		protected internal virtual void Progress(object Sender, TProgressStage Stage, byte PercentDone, bool RedrawNow, [In] TRect R, [In] string Msg)
		{
			if (FOnProgress != null)
			{
				FOnProgress(Sender, Stage, PercentDone, RedrawNow, R, Msg);
			}
		}

		protected internal void LoadFromStream(TStream Stream)
		{
			// LoadFromStream and SaveToStream go through Bitmap, so both first force the picture
			// to a bitmap, discarding any other graphic type.
			Bitmap.LoadFromStream(Stream);
		}

		void IStreamPersist.LoadFromStream(TStream Stream)
		{
			LoadFromStream(Stream);
		}

		protected internal void SaveToStream(TStream Stream)
		{
			Bitmap.SaveToStream(Stream);
		}

		void IStreamPersist.SaveToStream(TStream Stream)
		{
			SaveToStream(Stream);
		}

		public TPicture()
		{
			// Obtains both format registries so they exist before LoadFromFile, ReadData or
			// LoadFromClipboardFormat look anything up.
			TPersistentHelper.Create(this);
			Borland.Vcl.Units.Graphics.GetFileFormats();
			Borland.Vcl.Units.Graphics.GetClipboardFormats();
		}

		/// <summary>
		/// Frees the held graphic once; later calls do nothing, and FGraphic itself is not cleared.
		/// </summary>
		public virtual void Dispose()
		{
			if (!Disposed_)
			{
				FGraphic.Free();
				Disposed_ = true;
			}
		}

		public void LoadFromFile([In] string Filename)
		{
			// GetExtension keeps the dot, e.g. "photo.bmp" gives ".bmp", and deleting the first
			// character leaves "bmp" for FindExt. An unknown extension raises EInvalidGraphic with
			// the SUnknownExtension message before anything is created.
			string ext = System.IO.Path.GetExtension(Filename);
			Borland.Delphi.Units.System.DeleteString(ref ext, 1, 1);
			TGraphic.GraphicClass graphicType = Borland.Vcl.Units.Graphics.FileFormats.FindExt(ext);
			if (graphicType == null)
			{
				EInvalidGraphic.MetaEInvalidGraphic eInvalidGraphic = EInvalidGraphic.MetaEInvalidGraphic.Instance;
				string msg = Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.Consts), "Borland.Vcl.Consts:SUnknownExtension");
				object[] args = new object[1] { ext };
				throw EInvalidGraphic.CreateFmt(eInvalidGraphic, msg, args);
			}
			TGraphic graphic = null;
			graphic = graphicType.CreateInstance() as TGraphic;
			try
			{
				// Progress is hooked before loading so that progress during the load reaches
				// OnProgress; Changed is hooked only after the load succeeds.
				graphic.OnProgress += Progress;
				graphic.LoadFromFile(Filename);
			}
			catch (Exception ex)
			{
				Borland.Delphi.Units.System.CurrentException = (ex is RuntimeWrappedException) ? ((RuntimeWrappedException)ex).WrappedException : ex;
				graphic.Free();
				throw;
			}
			// The old graphic is freed only after the new one has loaded; if the load fails, the
			// picture keeps its previous graphic.
			FGraphic.Free();
			FGraphic = graphic;
			FGraphic.OnChange += Changed;
			Changed(this);
		}

		public void SaveToFile([In] string Filename)
		{
			// SaveToFile and SaveToClipboardFormat do nothing for an empty picture, and the ref
			// arguments then keep their incoming values.
			if (FGraphic != null)
			{
				FGraphic.SaveToFile(Filename);
			}
		}

		[UIPermission(SecurityAction.LinkDemand, Clipboard = UIPermissionClipboard.AllClipboard)]
		public void LoadFromClipboardFormat(ushort AFormat, [THandle] IntPtr AData, [THandle] IntPtr APalette)
		{
			// Follows the same build-then-swap order as LoadFromFile, with the graphic class
			// chosen by the clipboard format id.
			TGraphic.GraphicClass lt = Borland.Vcl.Units.Graphics.ClipboardFormats.FindFormat(AFormat);
			if (lt == null)
			{
				Borland.Vcl.Units.Graphics.InvalidGraphic(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.Consts), "Borland.Vcl.Consts:SUnknownClipboardFormat"));
			}
			TGraphic graphic = lt.CreateInstance() as TGraphic;
			try
			{
				graphic.OnProgress += Progress;
				graphic.LoadFromClipboardFormat(AFormat, AData, APalette);
			}
			catch (Exception ex)
			{
				Borland.Delphi.Units.System.CurrentException = (ex is RuntimeWrappedException) ? ((RuntimeWrappedException)ex).WrappedException : ex;
				graphic.Free();
				throw;
			}
			FGraphic.Free();
			FGraphic = graphic;
			FGraphic.OnChange += Changed;
			Changed(this);
		}

		public void SaveToClipboardFormat(ref ushort AFormat, [THandle] ref IntPtr AData, [THandle] ref IntPtr APalette)
		{
			if (FGraphic != null)
			{
				FGraphic.SaveToClipboardFormat(ref AFormat, ref AData, ref APalette);
			}
		}

		[TMethod(MethodKind.mkClassProcedure)]
		public static bool SupportsClipboardFormat(MetaTPicture Self, ushort AFormat)
		{
			// Answers from the clipboard registry alone, without creating a graphic; Self is not
			// used.
			return Borland.Vcl.Units.Graphics.GetClipboardFormats().FindFormat(AFormat) != null;
		}

		/// <summary>
		/// Null clears the picture, and a TPicture or TGraphic source is copied through SetGraphic,
		/// so the source keeps its own graphic. Any other source goes to the generic persistent
		/// handling.
		/// </summary>
		public virtual void Assign(MarshalByRefObject Source)
		{
			if (Source == null)
			{
				SetGraphic(null);
			}
			else if (Source is TPicture)
			{
				SetGraphic((Source as TPicture).Graphic);
			}
			else if (Source is TGraphic)
			{
				SetGraphic(Source as TGraphic);
			}
			else
			{
				TPersistentHelper.Assign(this, Source);
			}
		}

		[TMethod(MethodKind.mkClassProcedure)]
		public static void RegisterFileFormat(MetaTPicture Self, [In] string AExtension, [In] string ADescription, [TAliasType(typeof(TGraphic.GraphicClass))] TGraphic.GraphicClass AGraphicClass)
		{
			// Passes the description directly with an empty resource id; RegisterFileFormatRes
			// does the reverse.
			Borland.Vcl.Units.Graphics.GetFileFormats().Add(AExtension, ADescription, "", AGraphicClass);
		}

		[TMethod(MethodKind.mkClassProcedure)]
		public static void RegisterClipboardFormat(MetaTPicture Self, ushort AFormat, [TAliasType(typeof(TGraphic.GraphicClass))] TGraphic.GraphicClass AGraphicClass)
		{
			Borland.Vcl.Units.Graphics.GetClipboardFormats().Add(AFormat, AGraphicClass);
		}

		[TMethod(MethodKind.mkClassProcedure)]
		public static void UnregisterGraphicClass(MetaTPicture Self, [TAliasType(typeof(TGraphic.GraphicClass))] TGraphic.GraphicClass AClass)
		{
			// Unlike the registration procedures, this reads the registry fields directly, so each
			// one is null-checked before Remove.
			if (Borland.Vcl.Units.Graphics.FileFormats != null)
			{
				Borland.Vcl.Units.Graphics.FileFormats.Remove(AClass);
			}
			if (Borland.Vcl.Units.Graphics.ClipboardFormats != null)
			{
				Borland.Vcl.Units.Graphics.ClipboardFormats.Remove(AClass);
			}
		}

		[TMethod(MethodKind.mkClassProcedure)]
		public static void RegisterFileFormatRes(MetaTPicture Self, [In] string AExtension, string ADescriptionResID, [TAliasType(typeof(TGraphic.GraphicClass))] TGraphic.GraphicClass AGraphicClass)
		{
			Borland.Vcl.Units.Graphics.GetFileFormats().Add(AExtension, "", ADescriptionResID, AGraphicClass);
		}

		[Browsable(false)]
		public TBitmap Bitmap
		{
			get { return GetBitmap(); }
			set { SetBitmap(value); }
		}

		[Browsable(false)]
		public TGraphic Graphic
		{
			get { return FGraphic; }
			set { SetGraphic(value); }
		}

		[Browsable(false)]
		public IChangeNotifier PictureAdapter
		{
			get { return FNotify; }
			// Setting this replaces any earlier notifier; null turns the second notification off.
			set { FNotify = value; }
		}

		[Browsable(false)]
		public int Height
		{
			get { return GetHeight(); }
		}

		[Browsable(false)]
		public TIcon Icon
		{
			get { return GetIcon(); }
			set { SetIcon(value); }
		}

		[Browsable(false)]
		public TMetafile Metafile
		{
			get { return GetMetafile(); }
			set { SetMetafile(value); }
		}

		[Browsable(false)]
		public int Width
		{
			get { return GetWidth(); }
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TNotifyEvent get_OnChange()
		{
			return FOnChange;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnChange(TNotifyEvent Value)
		{
			FOnChange = Value;
		}

		/// <summary>
		/// Holds one handler only: add replaces any earlier handler instead of chaining, and remove
		/// clears it only when the given handler is the current one.
		/// </summary>
		[Browsable(false)]
		public event TNotifyEvent OnChange
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnChange(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if (FOnChange == value)
				{
					set_OnChange(null);
				}
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TProgressEvent get_OnProgress()
		{
			return FOnProgress;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnProgress(TProgressEvent Value)
		{
			FOnProgress = Value;
		}

		/// <summary>
		/// Same single-handler rule as OnChange: add replaces, and remove clears only a matching
		/// handler.
		/// </summary>
		[Browsable(false)]
		public event TProgressEvent OnProgress
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnProgress(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if (FOnProgress == value)
				{
					set_OnProgress(null);
				}
			}
		}

		static TPicture()
		{
			// Runs the Graphics unit's class constructor before TPicture is first used, so its
			// static state is initialized.
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Graphics).TypeHandle);
		}

		/// <summary>
		/// Without an ancestor, data is written only when a graphic is held. With a TPicture
		/// ancestor, it is written only when the graphics differ: both null, the same reference, or
		/// Equals returning true all skip writing. An ancestor of any other type always writes.
		/// </summary>
		private static bool ShouldWriteData([In] TPicture Self, [In] ref DefinePropertiesFrame frame)
		{
			if (frame.Filer.Ancestor != null)
			{
				bool result = true;
				if (frame.Filer.Ancestor is TPicture)
				{
					TPicture tPicture = frame.Filer.Ancestor as TPicture;
					int num2;
					if (object.Equals(Self.Graphic, tPicture.Graphic) || (Self.Graphic != null && tPicture.Graphic != null && Self.Graphic.Equals(tPicture.Graphic)))
					{
						num2 = 0;
					}
					else
					{
						num2 = 1;
					}
					result = num2 != 0;
				}
				return result;
			}
			return Self.Graphic != null;
		}

		protected internal virtual MarshalByRefObject GetOwner()
		{
			return TPersistentHelper.GetOwner(this);
		}

		MarshalByRefObject IPersistentNamed.GetOwner()
		{
			return GetOwner();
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
		/// The object-level helpers below forward to TObjectHelper. The class procedures take the
		/// metaclass as Self and pass it on unchanged.
		/// </summary>
		public void Free()
		{
			TObjectHelper.Free(this);
		}

		[return: TAliasType(typeof(ClassReference))]
		public ClassReference ClassType()
		{
			return TObjectHelper.ClassType(this);
		}

		[TMethod(MethodKind.mkClassProcedure)]
		public static string ClassName(MetaTPicture Self)
		{
			return TObjectHelper.ClassName(Self);
		}

		[TMethod(MethodKind.mkClassProcedure)]
		public static bool ClassNameIs(MetaTPicture Self, [In] string Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}

		[TMethod(MethodKind.mkClassProcedure)]
		[return: TAliasType(typeof(ClassReference))]
		public static ClassReference ClassParent(MetaTPicture Self)
		{
			return TObjectHelper.ClassParent(Self);
		}

		[TMethod(MethodKind.mkClassProcedure)]
		public static Type ClassInfo(MetaTPicture Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}

		[TMethod(MethodKind.mkClassProcedure)]
		public static bool InheritsFrom(MetaTPicture Self, ClassReference AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
		}

		[TMethod(MethodKind.mkClassProcedure)]
		public static System.Reflection.MemberInfo MethodAddress(MetaTPicture Self, [In] string AName)
		{
			return TObjectHelper.MethodAddress(Self, AName);
		}

		[TMethod(MethodKind.mkClassProcedure)]
		public static string MethodName(MetaTPicture Self, System.Reflection.MemberInfo ACode)
		{
			return TObjectHelper.MethodName(Self, ACode);
		}

		public object FieldAddress([In] string AName)
		{
			return TObjectHelper.FieldAddress(this, AName);
		}

		public void Dispatch(ref object Message)
		{
			TObjectHelper.Dispatch(this, ref Message);
		}
	}
}
