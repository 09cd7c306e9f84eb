/*
 * Keeps a font's settings in a shared, reference-counted description and turns that description
 * into a Windows font handle when one is asked for. TFont keeps its description in the inherited
 * FResource slot, which the FontManager hands out. Each setter clones the description, edits the
 * copy and passes it back through FontManager.ChangeResource, so fonts with equal settings can end
 * up sharing one record. GetHandle builds a LOGFONT from the record and calls CreateFontIndirect
 * only while the record has no handle yet. TGraphicsObject supplies the change event and an
 * optional owner lock, and TResData supplies handle cleanup and the handle-free Clone that the
 * setters rely on.
 */
using Borland.Delphi;
using Borland.Vcl.Units;
using System;
using System.Drawing;

namespace Borland.Vcl
{
	#region TFont
	[TUnitName("Borland.Vcl.Graphics")]
	public class TFont : Borland.Vcl.TGraphicsObject, IDisposable
	{
		#region Types
		/// <summary>
		/// Class reference for TFont: CreateInstance builds a default TFont, and FClassParent links
		/// it to the graphics-object class reference so class queries can walk up to the parent.
		/// </summary>
		[System.CLSCompliant(false), System.Runtime.InteropServices.ComVisible(false)]
		public class FontMetaClass : TGraphicsObject.GraphicsObjectMetaClass
		{
			/// <summary>
			/// The new modifier hides the parent's Instance, so code reaching Instance through
			/// FontMetaClass gets this subclass reference.
			/// </summary>
			public new static FontMetaClass Instance = new FontMetaClass();
			public FontMetaClass()
				: base()
			{
				this.FInstanceTypeHandle = typeof(Borland.Vcl.TFont).TypeHandle;
				this.FClassParent = TGraphicsObject.GraphicsObjectMetaClass.Instance;
			}

			/// <summary>
			/// Runs TFont's static constructor, which in turn initializes the Graphics unit, so the
			/// unit's defaults exist before an instance is created through this reference.
			/// </summary>
			static FontMetaClass()
			{
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.TFont).TypeHandle);
			}

			public override object CreateInstance() { return new Borland.Vcl.TFont(); }
		}
		#endregion

		private const byte ShiftJisCharset = 128;

		// Fields
		internal TColor FColor;
		/// <summary>
		/// Resolution used to convert between Size in points and Height in pixels; GetSize and
		/// SetSize both divide or multiply by it.
		/// </summary>
		internal int FPixelsPerInch;
		/// <summary>
		/// Optional second listener, told of each change after OnChange has run; it is read and
		/// written through FontAdapter.
		/// </summary>
		internal IChangeNotifier FNotify;
		/// <summary>
		/// Set on the first Dispose so that the resource is handed back at most once.
		/// </summary>
		protected internal bool Disposed_;

		// Methods
		internal TFontData GetFontData()
		{
			// The clone has no handle and a RefCount of 0, so callers can edit it without touching
			// the record that other fonts may share.
			return ((TFontData)FResource).Clone();
		}

		internal void SetFontData(TFontData FontData)
		{
			// The owner lock is held across the swap, so threads that use the same OwnerLock do
			// not see the font halfway through a change.
			Lock();
			try
			{
				// Hands the edited description to the FontManager; the setters check the record's
				// RefCount afterwards to decide whether they must free it.
				Borland.Vcl.Units.Graphics.FontManager.ChangeResource(this, FontData);
			}
			finally
			{
				Unlock();
			}
		}

		protected internal override void Changed()
		{
			// The OnChange handler runs before the adapter is told.
			base.Changed();
			if (this.FNotify != null)
			{
				this.FNotify.Changed();
			}
		}

		[return: THandle]
		protected internal System.IntPtr GetHandle()
		{
			// The record may be shared, so the handle created below is stored on it and is reused
			// by every font that points at the same record.
			TFontData f = (TFontData)FResource;
			tagLOGFONT r = new tagLOGFONT();
			// Double-checked: the first test skips the lock once a handle exists, and the second
			// test inside the lock stops two threads from each creating a handle for the same
			// record.
			if (THandleHelper.op_Equality(f.Handle, 0L))
			{
				Borland.Vcl.Units.Graphics.FontManager.Lock();
				try
				{
					if (THandleHelper.op_Equality(f.Handle, 0L))
					{
						// Height goes through unchanged, sign included; a width of 0 lets Windows
						// pick a width that matches the height.
						r.lfHeight = f.Height;
						r.lfWidth = 0;
						// Orientation fills both escapement and character orientation, so the
						// baseline and the glyphs turn together.
						r.lfEscapement = f.Orientation;
						r.lfOrientation = f.Orientation;
						// fsBold maps to weight 700 and any other style to 400; no weight between
						// these two can be produced.
						if ((f.Style & TFontStyles.fsBold) != ((TFontStyles)0))
						{
							r.lfWeight = 700;
						}
						else
						{
							r.lfWeight = 400;
						}
						// Italic, underline and strike-out each become 1 when their style bit is
						// set, and 0 otherwise.
						r.lfItalic = (System.Byte)(((((f.Style & TFontStyles.fsItalic) != ((TFontStyles)0))) ? 1 : 0));
						r.lfUnderline = (System.Byte)(((((f.Style & TFontStyles.fsUnderline) != ((TFontStyles)0))) ? 1 : 0));
						r.lfStrikeOut = (System.Byte)(((((f.Style & TFontStyles.fsStrikeOut) != ((TFontStyles)0))) ? 1 : 0));
						r.lfCharSet = (System.Byte)f.Charset;
						string s = f.Name;
						// CompareText ignores case, so a face name of default or DEFAULT is also
						// replaced by the name in DefFontData.
						if (SysUtils.CompareText(s, "Default") == 0)
						{
							r.lfFaceName = Borland.Vcl.Units.Graphics.DefFontData.Name;
						}
						else
						{
							r.lfFaceName = f.Name;
						}
						// When Win32Platform is 1, the default charset equals ShiftJisCharset and
						// this record is the default font, the charset is forced to that value,
						// overriding f.Charset.
						if ((SysUtils.Win32Platform == 1) && ((Borland.Vcl.Units.Graphics.GetDefFontCharSet() == (TFontCharset)ShiftJisCharset)) && ((Borland.Vcl.Units.Graphics.IsDefaultFont((TFontData)FResource))))
						{
							r.lfCharSet = 128;
						}
						// Quality and clip precision stay 0; output precision becomes 7 only when
						// orientation is nonzero, and 0 otherwise.
						r.lfQuality = 0;
						if (r.lfOrientation != 0)
						{
							r.lfOutPrecision = 7;
						}
						else
						{
							r.lfOutPrecision = 0;
						}
						r.lfClipPrecision = 0;
						// fpVariable maps to 2, fpFixed to 1, and any other pitch to 0.
						switch (f.Pitch)
						{
							case TFontPitch.fpVariable:
								r.lfPitchAndFamily = 2;
								
								break;
							case TFontPitch.fpFixed:
								r.lfPitchAndFamily = 1;
								
								break;
							default:
								r.lfPitchAndFamily = 0;
								
								break;
						}
						// The handle is stored on the shared record, not on this TFont.
						f.FontHandle = Borland.Vcl.Units.Windows.CreateFontIndirect(ref r);
					}
				}
				finally
				{
					Borland.Vcl.Units.Graphics.FontManager.Unlock();
				}
			}
			// Reads the record again, so a handle that another thread made while this one waited
			// for the lock is returned as well.
			return f.Handle;
		}

		protected internal int GetHeight()
		{
			return ((TFontData)FResource).Height;
		}
		
		[return: TFontName]
		protected internal string GetName()
		{
			return ((TFontData)FResource).Name;
		}

		protected internal int GetOrientation()
		{
			return ((TFontData)FResource).Orientation;
		}

		protected internal TFontPitch GetPitch()
		{
			return ((TFontData)FResource).Pitch;
		}

		protected internal int GetSize()
		{
			// Converts pixels to points and flips the sign: Height -12 at 96 pixels per inch gives
			// -(-12*72/96) = 9. A positive Height yields a negative Size.
			return -(Borland.Vcl.Units.Windows.MulDiv(Height, 72, FPixelsPerInch));
		}

		protected internal TFontStyles GetStyle()
		{
			return ((TFontData)FResource).Style;
		}

		protected internal TFontCharset GetCharset()
		{
			return ((TFontData)FResource).Charset;
		}

		protected internal void SetColor([System.Runtime.InteropServices.In] TColor Value)
		{
			// Color lives on the TFont itself rather than on the shared record, so it changes
			// without the FontManager; assigning the same value raises no event.
			if (FColor != Value)
			{
				FColor = Value;
				Changed();
			}
		}

		protected internal void SetHandle([System.Runtime.InteropServices.In][THandle] System.IntPtr Value)
		{
			// Reading Handle here may create a handle first; a different value is turned into a
			// description by GetHandleFontData and installed like any other edit.
			if (Handle != Value)
			{
				SetFontData(Borland.Vcl.Units.Graphics.GetHandleFontData(Value));
			}
		}

		protected internal void SetHeight([System.Runtime.InteropServices.In] int Value)
		{
			// Unchanged heights are skipped; otherwise this follows the clone, edit and hand-over
			// pattern shared by the other record setters.
			if (Value != Height)
			{
				TFontData f = GetFontData();
				f.Height = Value;
				SetFontData(f);
				// A clone whose RefCount is still 0 after SetFontData was not taken up, so it is
				// freed here; a referenced clone is left alive.
				if (f.RefCount == 0)
				{
					f.Free();
				}
			}
		}

		protected internal void SetOrientation([System.Runtime.InteropServices.In] int Value)
		{
			if (Value != Orientation)
			{
				TFontData f = GetFontData();
				f.Orientation = Value;
				SetFontData(f);
				if (f.RefCount == 0)
				{
					f.Free();
				}
			}
		}

		protected internal void SetName([System.Runtime.InteropServices.In, TFontName] string Value)
		{
			// Null or empty names are ignored and leave the font as it was; an equal name is not
			// skipped and still goes through the manager.
			if (System.String.CompareOrdinal(Value ?? "", "") != 0)
			{
				TFontData f = GetFontData();
				f.Name = Value;
				SetFontData(f);
				if (f.RefCount == 0)
				{
					f.Free();
				}
			}
		}

		protected internal void SetPitch([System.Runtime.InteropServices.In] TFontPitch Value)
		{
			if (Value != Pitch)
			{
				TFontData f = GetFontData();
				f.Pitch = Value;
				SetFontData(f);
				if (f.RefCount == 0)
				{
					f.Free();
				}
			}
		}

		protected internal void SetSize([System.Runtime.InteropServices.In] int Value)
		{
			// Inverse of GetSize: Size 9 at 96 pixels per inch gives Height -(9*96/72) = -12, and
			// assigning through Height routes the change through SetHeight.
			Height = -(Borland.Vcl.Units.Windows.MulDiv(Value, FPixelsPerInch, 72));
		}

		protected internal void SetStyle([System.Runtime.InteropServices.In] TFontStyles Value)
		{
			if (Value != Style)
			{
				TFontData f = GetFontData();
				f.Style = Value;
				SetFontData(f);
				if (f.RefCount == 0)
				{
					f.Free();
				}
			}
		}

		protected internal void SetCharset([System.Runtime.InteropServices.In] TFontCharset Value)
		{
			if (Value != Charset)
			{
				TFontData f = GetFontData();
				f.Charset = Value;
				SetFontData(f);
				if (f.RefCount == 0)
				{
					f.Free();
				}
			}
		}

		// Constructors
		public TFont()
			: base()
		{
			// The initial description comes from the FontManager for DefFontData, and the
			// resolution comes from the screen, so Size on a new font is based on the screen's
			// pixels per inch.
			FResource = Borland.Vcl.Units.Graphics.FontManager.EnterResource(Borland.Vcl.Units.Graphics.DefFontData);
			FColor = ( TColor ) ( -16777208 );
			FPixelsPerInch = Borland.Vcl.Units.Graphics.ScreenLogPixels;
		}

		static TFont()
		{
			// Runs the Graphics unit's initialization before any TFont exists, since the
			// constructor reads DefFontData and ScreenLogPixels from it.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Graphics).TypeHandle);
		}

		// Destructors
		public virtual void Dispose()
		{
			// The shared resource is handed back to FontManager, which frees it once no font holds it.
			if (!Disposed_)
			{
				Disposed_ = true;
				Borland.Vcl.Units.Graphics.FontManager.ReleaseResource(FResource);
			}
		}

		// Methods
		public override void Assign(MarshalByRefObject Source)
		{
			// Sources other than fonts fall back to the generic persistent assign.
			if (Source is TFont)
			{
				// Both owner locks are held, this font's first, so neither font changes while its
				// values are copied.
				Lock();
				try
				{
					TFont f = (TFont)Source;
					f.Lock();
					try
					{
						// The source's own record is passed, not a copy, so afterwards both fonts
						// may point at the same description and handle.
						SetFontData(( TFontData )( ( TResData )f.FResource ));
						Color = f.Color;
						// Height was copied in the source's pixels; when the resolutions differ,
						// setting Size again keeps the point size. A source at 96 with Height -12
						// gives Size 9, and at 120 this font ends with Height -15.
						if (PixelsPerInch != f.PixelsPerInch)
						{
							Size = f.Size;
						}
					}
					finally
					{
						f.Unlock();
					}
				}
				finally
				{
					Unlock();
				}
			}
			else
			{
				base.Assign(Source);
			}
		}

		// Properties
		[System.ComponentModel.Browsable(false)]
		public IChangeNotifier FontAdapter
		{
			get
			{
				return FNotify;
			}
			set
			{
				FNotify = value;
			}
		}
		
		[System.ComponentModel.Browsable(false), THandle]
		public System.IntPtr Handle
		{
			[return: THandle]
			get
			{
				return GetHandle();
			}
			[param: System.Runtime.InteropServices.In]
			[param: THandle]
			set
			{
				SetHandle(value);
			}
		}
		
		[System.ComponentModel.Browsable(false)]
		public int PixelsPerInch
		{
			get
			{
				// Changing PixelsPerInch alone leaves Height as it is, so Size reads differently
				// afterwards and no change event fires.
				return FPixelsPerInch;
			}
			set
			{
				FPixelsPerInch = value;
			}
		}

		[System.ComponentModel.Browsable(true)]
		public TFontCharset Charset
		{
			get
			{
				return GetCharset();
			}
			[param: System.Runtime.InteropServices.In]
			set
			{
				SetCharset(value);
			}
		}
		
		[System.ComponentModel.Browsable(true)]
		public TColor Color
		{
			get
			{
				return FColor;
			}
			[param: System.Runtime.InteropServices.In]
			set
			{
				SetColor(value);
			}
		}
		
		[System.ComponentModel.Browsable(true)]
		public int Height
		{
			get
			{
				return GetHeight();
			}
			[param: System.Runtime.InteropServices.In]
			set
			{
				SetHeight(value);
			}
		}
		
		[System.ComponentModel.Browsable(true), TFontName]
		public string Name
		{
			[return: TFontName]
			get
			{
				return GetName();
			}
			[param: System.Runtime.InteropServices.In]
			[param: TFontName]
			set
			{
				SetName(value);
			}
		}

		/// <summary>
		/// DefaultValue tells designers and serializers that a value of 0 need not be stored.
		/// </summary>
		[System.ComponentModel.Browsable(true), System.ComponentModel.DefaultValue(0)]
		public int Orientation
		{
		  get
		  {
			return GetOrientation();
		  }
		   [param: System.Runtime.InteropServices.In]
		  set
		  {
			SetOrientation(value);
		  }
		}
		
		[System.ComponentModel.Browsable(true), System.ComponentModel.DefaultValue((short)0)]
		public TFontPitch Pitch
		{
			get
			{
				return GetPitch();
			}
			[param: System.Runtime.InteropServices.In]
			set
			{
				SetPitch(value);
			}
		}
		
		public int Size
		{
			get
			{
				return GetSize();
			}
			[param: System.Runtime.InteropServices.In]
			set
			{
				SetSize(value);
			}
		}
		
		/// <summary>
		/// Size is left out of streaming by this check; Height holds the same setting in pixels.
		/// </summary>
		public bool stored_Size()
		{
			return false;
		}
		
		[System.ComponentModel.Browsable(true)]
		public TFontStyles Style
		{
			get
			{
				return GetStyle();
			}
			[param: System.Runtime.InteropServices.In]
			set
			{
				SetStyle(value);
			}
		}
  }
		#endregion


		#region TGraphicsObject
		[TUnitName("Borland.Vcl.Graphics")]
		public class TGraphicsObject : System.MarshalByRefObject, IPersistentNamed
		{
		#region Types
		[System.CLSCompliant(false), System.Runtime.InteropServices.ComVisible(false)]
		public class GraphicsObjectMetaClass : Borland.Delphi.ClassReference
		{
			/// <summary>
			/// Shared class reference for TGraphicsObject; unlike the TFont reference, it sets no
			/// FClassParent.
			/// </summary>
			public static Borland.Vcl.TGraphicsObject.GraphicsObjectMetaClass Instance = new Borland.Vcl.TGraphicsObject.GraphicsObjectMetaClass();
			public GraphicsObjectMetaClass()
				: base()
			{
				this.FInstanceTypeHandle = typeof(TGraphicsObject).TypeHandle;
			}

			static GraphicsObjectMetaClass()
			{
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TGraphicsObject).TypeHandle);
			}


			/// <summary>
			/// Builds a plain TGraphicsObject; FontMetaClass overrides this to build fonts.
			/// </summary>
			public virtual object CreateInstance() { return new Borland.Vcl.TGraphicsObject(); }
		}
		#endregion

		// Fields
		internal TNotifyEvent FOnChange;
		/// <summary>
		/// The description this object currently uses, which other objects may share; TFont casts
		/// it to TFontData.
		/// </summary>
		internal TResData FResource;
		/// <summary>
		/// Monitor target for Lock and Unlock; while it is null both are no-ops, so locking takes
		/// effect only once an owner sets OwnerLock.
		/// </summary>
		internal Object FOwnerLock;

		// Methods
		protected internal virtual void Changed()
		{
			// TFont overrides Changed and calls this first, so the OnChange handler runs before
			// its adapter.
			if (FOnChange != null)
				FOnChange.Invoke(this);
		}
		
		protected internal void Lock()
		{
			if (FOwnerLock != null)
				System.Threading.Monitor.Enter( FOwnerLock );
		}

		protected internal void Unlock()
		{
			if (FOwnerLock != null)
				System.Threading.Monitor.Exit( FOwnerLock );
		}

		public bool HandleAllocated()
		{
			bool TempFuncValue = false;
			// False when there is no resource or its handle is 0; it never creates a handle,
			// unlike reading TFont.Handle.
			if ((FResource != null) && ((THandleHelper.op_Inequality(FResource.Handle, 0L))))
      TempFuncValue = true; else TempFuncValue = false;
			return TempFuncValue;
		}

		public override int GetHashCode()
		{
			int TempFuncValue = base.GetHashCode();
			if (FResource != null)
			{
				// XORs the base hash with the resource's hash shifted left by one; without a
				// resource, only the base hash is used.
				TempFuncValue = TempFuncValue ^ ( FResource.GetHashCode() << 1 );
			}
			return TempFuncValue;
		}

		#region Interface Bindings
		/// <summary>
		/// The explicit interface members below forward to these virtual methods, so a subclass
		/// override is also reached through IPersistentNamed.
		/// </summary>
		protected internal virtual void AssignTo(MarshalByRefObject Dest)
		{
			TPersistentHelper.AssignTo( this, Dest );
		}

		void IPersistentNamed.AssignTo(MarshalByRefObject Dest)
		{
			AssignTo(Dest);
		}
		
		protected internal virtual void DefineProperties(TFiler Filer)
		{
			TPersistentHelper.DefineProperties( this, Filer );
		}

		void IPersistentNamed.DefineProperties(TFiler Filer)
		{
			DefineProperties(Filer);
		}

		protected internal virtual MarshalByRefObject GetOwner()
		{
			return TPersistentHelper.GetOwner( this );
		}

		MarshalByRefObject IPersistentNamed.GetOwner()
		{
			return GetOwner();
		}
		#endregion

		// Constructors
		public TGraphicsObject()
			: base()
		{
			// Registers the object with TPersistentHelper before a subclass constructor body runs.
			TPersistentHelper.Create(this);
		}

		static TGraphicsObject()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Graphics).TypeHandle);
		}
		
		// Methods
		public virtual void Assign(MarshalByRefObject Source)
		{
			TPersistentHelper.Assign( this, Source );
		}

		public virtual String GetNamePath()
		{
			return TPersistentHelper.GetNamePath( this );
		}
		
		public virtual IDesignerNotify GetRootDesigner()
		{
			return TPersistentHelper.GetRootDesigner( this );
		}

		public void Free()
		{
			TObjectHelper.Free(this);
		}

		[return: TAliasType(typeof(Borland.Delphi.ClassReference))]
		public Borland.Delphi.ClassReference ClassType()
		{
			return TObjectHelper.ClassType(this);
		}

		[TMethodAttribute(4u)]
		public static string ClassName(GraphicsObjectMetaClass Self)
		{
			return TObjectHelper.ClassName(Self);
		}

		[TMethodAttribute(4u)]
		public static bool ClassNameIs(GraphicsObjectMetaClass Self, [System.Runtime.InteropServices.In] string Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}

		[TMethodAttribute(4u)]
		[return: TAliasType(typeof(Borland.Delphi.ClassReference))]
		public static Borland.Delphi.ClassReference ClassParent(GraphicsObjectMetaClass Self)
		{
			return TObjectHelper.ClassParent(Self);
		}

		[TMethodAttribute(4u)]
		public static System.Type ClassInfo(GraphicsObjectMetaClass Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}

		[TMethodAttribute(4u)]
		public static bool InheritsFrom(GraphicsObjectMetaClass Self, Borland.Delphi.ClassReference AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
		}

		[TMethodAttribute(4u)]
		public static System.Reflection.MemberInfo MethodAddress(GraphicsObjectMetaClass Self, [System.Runtime.InteropServices.In] string AName)
		{
			return TObjectHelper.MethodAddress(Self, AName);
		}

		[TMethodAttribute(4u)]
		public static string MethodName(GraphicsObjectMetaClass Self, System.Reflection.MemberInfo ACode)
		{
			return TObjectHelper.MethodName(Self, ACode);
		}

		public object FieldAddress([System.Runtime.InteropServices.In] string AName)
		{
			return TObjectHelper.FieldAddress(this, AName);
		}

		public void Dispatch(ref object Message)
		{
			TObjectHelper.Dispatch(this, ref Message);
		}

		[System.ComponentModel.Browsable(false)]
		public Object OwnerLock
		{
		  get { return FOwnerLock; }
		  set { FOwnerLock = value; }
		}
		
		/// <summary>
		/// Synchronized locks on this instance, so reading and writing the handler are serialized
		/// with the add and remove accessors.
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
				// Only one handler is kept: adding a handler replaces any earlier one instead of
				// combining with it.
				set_OnChange(value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				// Removing clears the handler only when it equals the current one; removing any
				// other handler does nothing.
				if (this.FOnChange == value)
					set_OnChange(null);
			}
		}
  }
		#endregion
		
		#region TResData
		/// <summary>
		/// Base for shared graphics descriptions that carry a Windows handle; each subclass says
		/// how its handle is read and cleared.
		/// </summary>
		[TUnitName("Borland.Vcl.Graphics")]
		public abstract class TResData : IDisposable
		{
		#region Types
		[System.CLSCompliant(false), System.Runtime.InteropServices.ComVisible(false)]
		public class ResDataMetaClass : Borland.Delphi.ClassReference
		{
			public static Borland.Vcl.TResData.ResDataMetaClass Instance = new Borland.Vcl.TResData.ResDataMetaClass();
			public ResDataMetaClass()
				: base()
			{
				this.FInstanceTypeHandle = typeof(TResData).TypeHandle;
			}

			static ResDataMetaClass()
			{
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TResData).TypeHandle);
			}

			public virtual object CreateInstance() { return null; }
		}
		#endregion

		// Methods
		[return: THandle]
		protected internal abstract IntPtr GetHandle();

		protected internal abstract void ClearHandle();

		// Fields
		public int RefCount;
		/// <summary>
		/// Set by the first Dispose so that the handle is deleted at most once.
		/// </summary>
		protected internal bool Disposed_;

		// Constructors
		public TResData()
		{
		}

		static TResData()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Graphics).TypeHandle);
		}

		// Destructors
		public virtual void Dispose()
		{
			// Deletes the Windows object once and clears the stored handle, so Handle reads 0
			// afterwards; a zero handle is not passed to DeleteObject.
			if (!Disposed_)
			{
				System.GC.SuppressFinalize(this);
				IntPtr h = Handle;
				if (h != new IntPtr(0))
				{
					Borland.Vcl.Units.Windows.DeleteObject(h);
					ClearHandle();
				}
				Disposed_ = true;
			}
		}
		#region Methods
		public TResData Clone()
		{
			// MemberwiseClone copies every field, the handle included; clearing it keeps the copy
			// from deleting the original's Windows object, and RefCount 0 marks the copy as
			// unreferenced.
			TResData TempObject = (TResData)MemberwiseClone();
			TempObject.ClearHandle();
			TempObject.RefCount = 0;
			return TempObject;
		}

		public void Free()
		{
			TObjectHelper.Free(this);
		}

		[return: TAliasType(typeof(Borland.Delphi.ClassReference))]
		public Borland.Delphi.ClassReference ClassType()
		{
			return TObjectHelper.ClassType(this);
		}

		[TMethodAttribute(4u)]
		public static string ClassName(ResDataMetaClass Self)
		{
			return TObjectHelper.ClassName(Self);
		}

		[TMethodAttribute(4u)]
		public static bool ClassNameIs(ResDataMetaClass Self, [System.Runtime.InteropServices.In] string Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}

		[TMethodAttribute(4u)]
		[return: TAliasType(typeof(Borland.Delphi.ClassReference))]
		public static Borland.Delphi.ClassReference ClassParent(ResDataMetaClass Self)
		{
			return TObjectHelper.ClassParent(Self);
		}

		[TMethodAttribute(4u)]
		public static System.Type ClassInfo(ResDataMetaClass Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}

		[TMethodAttribute(4u)]
		public static bool InheritsFrom(ResDataMetaClass Self, Borland.Delphi.ClassReference AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
		}

		[TMethodAttribute(4u)]
		public static System.Reflection.MemberInfo MethodAddress(ResDataMetaClass Self, [System.Runtime.InteropServices.In] string AName)
		{
			return TObjectHelper.MethodAddress(Self, AName);
		}

		[TMethodAttribute(4u)]
		public static string MethodName(ResDataMetaClass Self, System.Reflection.MemberInfo ACode)
		{
			return TObjectHelper.MethodName(Self, ACode);
		}

		public object FieldAddress([System.Runtime.InteropServices.In] string AName)
		{
			return TObjectHelper.FieldAddress(this, AName);
		}

		public void Dispatch(ref object Message)
		{
			TObjectHelper.Dispatch(this, ref Message);
		}
		#endregion
		#region Properties
		/// <summary>
		/// Read-only; each read calls the subclass GetHandle.
		/// </summary>
		[THandle, System.ComponentModel.Browsable(false)]
		public IntPtr Handle { [return: THandle] get { return GetHandle(); } }
		#endregion
	}
		#endregion
}
