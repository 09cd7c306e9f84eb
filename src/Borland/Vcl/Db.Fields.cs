/*
 * Defines dataset field classes for binary large objects (blobs), 32-bit, 16-bit signed and 16-bit
 * unsigned integers, and booleans. Each field class has a nested metaclass: its static constructor
 * creates a singleton, links a parent metaclass, and a CreateInstance factory builds the field for
 * an owner. The blob field moves its content through streams from DataSet.CreateBlobStream, opened
 * for reading or writing and released with Free after each use. The integer fields share one path:
 * CheckRange, then either a boxed value for managed storage or a temporary unmanaged buffer of
 * GetDataSize bytes handed to SetData or GetData. The boolean field maps stored values to a pair
 * of texts, loaded from resources or parsed from DisplayValues.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;

namespace Borland.Vcl
{
	[TUnitName("Borland.Vcl.Db")] public class TBlobField : TField
	{
		/// <summary>
		/// Metaclass for TBlobField; besides the factory it reports IsBlob as true, so blob
		/// handling can be detected from the class alone.
		/// </summary>
		[CLSCompliant(false), ComVisible(false)] public class BlobFieldClass : TField.TFieldClass
		{
			public static BlobFieldClass BlobFieldClassInstance;

			public BlobFieldClass()
			{
				base.FInstanceTypeHandle = typeof(global::Borland.Vcl.TBlobField).TypeHandle;
				base.FClassParent = TField.TFieldClass.ClassRef;
			}

			/// <summary>
			/// Creates the singleton, then forces TBlobField's static constructor to run, which in
			/// turn runs the Db unit's initializer.
			/// </summary>
			static BlobFieldClass()
			{
				BlobFieldClass.BlobFieldClassInstance = new global::Borland.Vcl.TBlobField.BlobFieldClass();
				RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.TBlobField).TypeHandle);
			}

			public override object CreateInstance(Component AOwner)
			{
				return new global::Borland.Vcl.TBlobField(AOwner);
			}

			public override bool IsBlob()
			{
				return true;
			}
		}

		/// <summary>
		/// BlobType has no storage of its own; it is DataType cast to TBlobType.
		/// </summary>
		internal TBlobType GetBlobType()
		{
			return (TBlobType)DataType;
		}

		/// <summary>
		/// ActiveRecord captured when Modified was last set to true; GetModified compares against
		/// it.
		/// </summary>
		internal int FModifiedRecord = 0;

		internal bool FModified = false;

		internal bool FGraphicHeader = false;

		internal bool FTransliterate = false;

		/// <summary>
		/// A modification counts only for the record that was active when it was flagged. Example:
		/// Modified is set while record 3 is active; after moving to record 5 this returns false,
		/// although FModified stays true.
		/// </summary>
		internal bool GetModified()
		{
			int _;
			if ((FModified) && (FModifiedRecord == base.DataSet.ActiveRecord))
			{
				_ = 1;
			}
			else
			{
				_ = 0;
			}
			bool f = _ != 0;
			return f;
		}

		/// <summary>
		/// Opens a write stream on this field and lets the source field stream its bytes into it,
		/// so the source's content replaces this field's.
		/// </summary>
		internal void LoadFromBlob(TBlobField Blob)
		{
			TStream l_;
			l_ = base.DataSet.CreateBlobStream(this, TBlobStreamMode.bmWrite);
			try
			{
				Blob.SaveToStream(l_);
			}
			finally
			{
				l_.Free();
			}
		}

		internal void LoadFromStrings(TStrings Strings)
		{
			TStream l_;
			l_ = base.DataSet.CreateBlobStream(this, TBlobStreamMode.bmWrite);
			try
			{
				Strings.SaveToStream(l_);
			}
			finally
			{
				l_.Free();
			}
		}

		/// <summary>
		/// For ftGraphic with GraphicHeader on, and for ftTypedBinary whatever GraphicHeader says,
		/// a header is written first with Size 0, the object is saved after it, then the stream is
		/// rewound and the header is rewritten with the real payload length. Other types get the
		/// object's bytes with no header.
		/// </summary>
		internal unsafe void LoadFromStreamPersist(IStreamPersist StreamPersist)
		{
			TStream l_;
			l_ = base.DataSet.CreateBlobStream(this, TBlobStreamMode.bmWrite);
			try
			{
				if (((GraphicHeader) && (DataType == TFieldType.ftGraphic)) || (DataType == TFieldType.ftTypedBinary))
				{
					global::Borland.Vcl.TGraphicHeader l_0;
					l_0.Count = ((ushort)(1));
					l_0.HType = ((ushort)(256));
					l_0.Size = 0;
					byte[] p_1 = Borland.Vcl.Units.Db.GraphicHeaderToBytes(l_0);
					l_.Write(p_1, sizeof(global::Borland.Vcl.TGraphicHeader));
					StreamPersist.SaveToStream(l_);
					// Payload size is the end position minus the header length. Example: with a
					// header of H bytes and the stream ending at H + 1000, Size becomes 1000.
					l_0.Size = (int)(l_.Position - (long)(uint)sizeof(global::Borland.Vcl.TGraphicHeader));
					// Rewinding and writing a header's worth of bytes overwrites only the
					// placeholder; the payload after it stays as written.
					l_.Position = 0;
					p_1 = Borland.Vcl.Units.Db.GraphicHeaderToBytes(l_0);
					l_.Write(p_1, sizeof(global::Borland.Vcl.TGraphicHeader));
				}
				else
				{
					StreamPersist.SaveToStream(l_);
				}
			}
			finally
			{
				l_.Free();
			}
		}

		internal unsafe virtual void SaveToStrings(TStrings Strings)
		{
			TStream l_;
			l_ = base.DataSet.CreateBlobStream(this, TBlobStreamMode.bmRead);
			try
			{
				Strings.LoadFromStream(l_);
			}
			finally
			{
				l_.Free();
			}
		}

		/// <summary>
		/// Reads the blob into the object, skipping a leading header only when it is consistent
		/// with the blob's length.
		/// </summary>
		internal unsafe void SaveToStreamPersist(IStreamPersist StreamPersist)
		{
			TStream l_;
			l_ = base.DataSet.CreateBlobStream(this, TBlobStreamMode.bmRead);
			int l_0;
			global::Borland.Vcl.TGraphicHeader l_1;
			byte[] l_2 = default(byte[]);
			try
			{
				l_0 = (int)l_.Size;
				// Blobs shorter than a header cannot carry one and are read from position 0.
				if (l_0 >= sizeof(global::Borland.Vcl.TGraphicHeader))
				{
					l_2 = new byte[sizeof(global::Borland.Vcl.TGraphicHeader)];
					l_.Read(ref l_2, sizeof(global::Borland.Vcl.TGraphicHeader));
					l_1 = Borland.Vcl.Units.Db.BytesToGraphicHeader(l_2);
					// The header is skipped only if Count is 1, HType is 256 and Size equals the
					// bytes after it; otherwise the stream is rewound so the object reads
					// everything. Example: a blob of H + 500 bytes whose header says 500 is
					// skipped; one saying 499 is not.
					if (((l_1.Count != 1) || (l_1.HType != 256)) || ((int)(l_1.Size) != (l_0 - sizeof(global::Borland.Vcl.TGraphicHeader))))
					{
						l_.Position = 0;
					}
				}
				StreamPersist.LoadFromStream(l_);
			}
			finally
			{
				l_.Free();
			}
		}

		internal void SetBlobType(TBlobType Value)
		{
			SetFieldType((TFieldType)Value);
		}

		internal void SetModified(bool Value)
		{
			FModified = Value;
			if (FModified)
			{
				FModifiedRecord = base.DataSet.ActiveRecord;
			}
		}

		/// <summary>
		/// Returns true and sets StreamPersist only when Persistent implements IStreamPersist; on
		/// false, StreamPersist keeps whatever the caller passed in.
		/// </summary>
		internal bool SupportsStreamPersist([In] MarshalByRefObject Persistent, ref IStreamPersist StreamPersist)
		{
			int _;
			if ((Persistent != null) && (Persistent is IStreamPersist))
			{
				_ = 1;
			}
			else
			{
				_ = 0;
			}
			bool f = _ != 0;
			if (f)
			{
				StreamPersist = (IStreamPersist)Persistent;
			}
			return f;
		}

		/// <summary>
		/// Export order matters: a TStrings target is checked before the IStreamPersist test, and
		/// only targets matching neither fall back to the inherited AssignTo.
		/// </summary>
		protected internal override void AssignTo(MarshalByRefObject Dest)
		{
			IStreamPersist l_;
			l_ = default(IStreamPersist);
			if (Dest is TStrings)
			{
				SaveToStrings(Dest as TStrings);
			}
			else if ((bool)SupportsStreamPersist((MarshalByRefObject)Dest, ref l_))
			{
				SaveToStreamPersist(l_);
			}
			else
			{
				base.AssignTo(Dest);
			}
		}

		/// <summary>
		/// Only a pending modification makes the dataset close this blob; the flag is then cleared,
		/// so a second call does nothing.
		/// </summary>
		protected internal override void FreeBuffers()
		{
			if (FModified)
			{
				base.DataSet.CloseBlob(this);
				FModified = false;
			}
		}

		/// <summary>
		/// Reads the whole blob with one ReadBuffer call sized from the stream's Size, then
		/// converts the bytes to a string with StringOf.
		/// </summary>
		protected internal unsafe override string GetAsString()
		{
			TStream l_;
			int l_0;
			byte[] l_1 = default(byte[]);
			l_ = base.DataSet.CreateBlobStream(this, TBlobStreamMode.bmRead);
			try
			{
				l_0 = (int)l_.Size;
				l_1 = new byte[(l_0 < 0) ? 0 : l_0];
				l_.ReadBuffer(l_1, l_0);
				return Borland.Delphi.Units.System.StringOf(l_1);
			}
			finally
			{
				l_.Free();
			}
		}

		[return: Variant]
		protected internal override object GetAsVariant()
		{
			// The variant form is just the blob's text from GetAsString.
			object _ = (object)GetAsString();
			return (object)_;
		}

		/// <summary>
		/// Each call, and so each BlobSize read, opens and frees a read stream just to learn its
		/// Size.
		/// </summary>
		protected internal virtual int GetBlobSize()
		{
			TStream l_;
			l_ = base.DataSet.CreateBlobStream(this, TBlobStreamMode.bmRead);
			try
			{
				return (int)l_.Size;
			}
			finally
			{
				l_.Free();
			}
		}

		/// <summary>
		/// Formats the type name from FieldTypeNames, indexed by DataType, in parentheses, and
		/// upper-cases it when the field holds data. Example: a type name N gives "(N)" for a null
		/// field and the upper-case form of "(N)" otherwise.
		/// </summary>
		protected internal override string GetClassDesc()
		{
			string args = "(%s)";
			string f = Borland.Vcl.Units.SysUtils.Format(args, new object[] { Borland.Vcl.Units.Db.FieldTypeNames[(int)DataType] });
			if (!IsNull)
			{
				string _;
				if (Borland.Delphi.Units.System.CompareStrings(f, null) != 0)
				{
					_ = f.ToUpper();
				}
				else
				{
					_ = "";
				}
				f = _;
			}
			return f;
		}

		/// <summary>
		/// While a modification is pending for the active record, nullness is decided by the blob's
		/// current length, so zero bytes means null; otherwise the inherited TField test applies.
		/// </summary>
		protected internal override bool GetIsNull()
		{
			if (Modified)
			{
				TStream l_;
				l_ = base.DataSet.CreateBlobStream(this, TBlobStreamMode.bmRead);
				try
				{
					return l_.Size == 0;
				}
				finally
				{
					l_.Free();
				}
			}
			else
			{
				return base.GetIsNull();
			}
		}

		protected internal override void GetText(ref string Text, bool DisplayText)
		{
			Text = base.GetAsString();
		}

		/// <summary>
		/// Writes the bytes from BytesOf(Value) into a write stream; a null byte array writes zero
		/// bytes.
		/// </summary>
		protected internal unsafe override void SetAsString([In] string Value)
		{
			TStream l_;
			l_ = base.DataSet.CreateBlobStream(this, TBlobStreamMode.bmWrite);
			try
			{
				byte[] l_0 = Borland.Delphi.Units.System.BytesOf(Value);
				l_.WriteBuffer(l_0, (l_0 != null) ? l_0.Length : 0);
			}
			finally
			{
				l_.Free();
			}
		}

		protected internal unsafe override void SetText([In] string Value)
		{
			base.SetText(Value);
		}

		/// <summary>
		/// The cast to string throws InvalidCastException for a non-string variant.
		/// </summary>
		protected internal override void SetVarValue([In] [Variant] object Value)
		{
			SetAsString((string)Value);
		}

		/// <summary>
		/// New blob fields start as ftBlob with GraphicHeader on.
		/// </summary>
		public TBlobField(Component AOwner) : base((Component)AOwner)
		{
			SetDataType(TFieldType.ftBlob);
			FGraphicHeader = true;
		}

		/// <summary>
		/// Import order: another blob field is matched before the IStreamPersist test, then
		/// TStrings, then any IStreamPersist source; anything else goes to the inherited Assign.
		/// </summary>
		public override void Assign(MarshalByRefObject Source)
		{
			IStreamPersist l_;
			l_ = default(IStreamPersist);
			if (Source is TBlobField)
			{
				LoadFromBlob(Source as TBlobField);
			}
			else if (Source is TStrings)
			{
				LoadFromStrings(Source as TStrings);
			}
			else if ((bool)SupportsStreamPersist((MarshalByRefObject)Source, ref l_))
			{
				LoadFromStreamPersist(l_);
			}
			else
			{
				base.Assign((MarshalByRefObject)Source);
			}
		}

		/// <summary>
		/// Opens a write stream and frees it at once without writing anything.
		/// </summary>
		public override void Clear()
		{
			base.DataSet.CreateBlobStream(this, TBlobStreamMode.bmWrite).Free();
		}

		/// <summary>
		/// Opens the file in a TFileStream, delegates to LoadFromStream and frees the file stream
		/// afterwards.
		/// </summary>
		public void LoadFromFile([In] string FileName)
		{
			TStream l_;
			l_ = new TFileStream((string)FileName, (ushort)0);
			try
			{
				LoadFromStream(l_);
			}
			finally
			{
				l_.Free();
			}
		}

		/// <summary>
		/// CopyFrom with a count of 0 copies the whole source stream from its start into the write
		/// stream.
		/// </summary>
		public void LoadFromStream(TStream Stream)
		{
			TStream l_;
			l_ = base.DataSet.CreateBlobStream(this, TBlobStreamMode.bmWrite);
			try
			{
				l_.CopyFrom((TStream)Stream, 0L);
			}
			finally
			{
				l_.Free();
			}
		}

		public void SaveToFile([In] string FileName)
		{
			TStream l_;
			l_ = new TFileStream((string)FileName, (ushort)65535);
			try
			{
				SaveToStream(l_);
			}
			finally
			{
				l_.Free();
			}
		}

		/// <summary>
		/// The reverse of LoadFromStream: the whole blob, read through a read stream, is copied
		/// into the caller's stream.
		/// </summary>
		public void SaveToStream(TStream Stream)
		{
			TStream l_;
			l_ = base.DataSet.CreateBlobStream(this, TBlobStreamMode.bmRead);
			try
			{
				Stream.CopyFrom((TStream)l_, 0L);
			}
			finally
			{
				l_.Free();
			}
		}

		/// <summary>
		/// Values below ftBlob or above 39 are ignored without an error, so DataType keeps its old
		/// value. Example: passing ftInteger changes nothing.
		/// </summary>
		public override void SetFieldType(TFieldType Value)
		{
			if (Value < TFieldType.ftBlob)
			{
				return;
			}
			if ((byte)Value > 39)
			{
				return;
			}
			SetDataType(Value);
		}

		/// <summary>
		/// Each read opens a blob stream through GetBlobSize.
		/// </summary>
		[Browsable(false)]
		public int BlobSize
		{
			get
			{
				return GetBlobSize();
			}
		}

		/// <summary>
		/// Setting true stamps the current ActiveRecord; reads are true only while that record is
		/// still active.
		/// </summary>
		[Browsable(false)]
		public bool Modified
		{
			get
			{
				return GetModified();
			}
			set
			{
				SetModified(value);
			}
		}

		[Browsable(false)]
		public string Value
		{
			get
			{
				return GetAsString();
			}
			[param: In]
			set
			{
				SetAsString(value);
			}
		}

		/// <summary>
		/// Stored flag only; nothing in this class reads it.
		/// </summary>
		[Browsable(false)]
		public bool Transliterate
		{
			get
			{
				return FTransliterate;
			}
			set
			{
				FTransliterate = value;
			}
		}

		/// <summary>
		/// Writes go through SetFieldType, so values outside the blob range are ignored.
		/// </summary>
		[DefaultValue((short)(TFieldType.ftBlob)), Browsable(true)]
		public TBlobType BlobType
		{
			get
			{
				return GetBlobType();
			}
			set
			{
				SetBlobType(value);
			}
		}

		/// <summary>
		/// Affects writing only, and only for ftGraphic; SaveToStreamPersist checks for a header
		/// whatever this flag says.
		/// </summary>
		[DefaultValue((short)(-1)), Browsable(true)]
		public bool GraphicHeader
		{
			get
			{
				return FGraphicHeader;
			}
			set
			{
				FGraphicHeader = value;
			}
		}

		[Browsable(true), DefaultValue(0)]
		public new int Size
		{
			get
			{
				return base.Size;
			}
			set
			{
				base.Size = value;
			}
		}

		/// <summary>
		/// Forces the Db unit's initializer to run before the class is used.
		/// </summary>
		static TBlobField()
		{
			RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Db).TypeHandle);
		}
	}

	/// <summary>
	/// Header written in front of graphic and typed-binary blob payloads; it is converted with
	/// GraphicHeaderToBytes and BytesToGraphicHeader, and its sizeof sets how many bytes are
	/// written, read and skipped.
	/// </summary>
	[StructLayout(LayoutKind.Auto)] internal struct TGraphicHeader
	{
		public ushort Count;
		public ushort HType;
		public int Size;
		static TGraphicHeader()
		{
			RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Db).TypeHandle);
		}
	}

	/// <summary>
	/// 16-bit signed integer field: 2-byte storage, type range -32768..32767.
	/// </summary>
	[TUnitName("Borland.Vcl.Db")] public class TSmallintField : TIntegerField
	{
		[CLSCompliant(false), ComVisible(false)] public class SmallintFieldClass : TIntegerField.IntegerFieldClass
		{
			public static SmallintFieldClass SmallintFieldClassInstance;

			public SmallintFieldClass()
			{
				base.FInstanceTypeHandle = typeof(global::Borland.Vcl.TSmallintField).TypeHandle;
				// Parent metaclass is the integer field's singleton, so the chain runs smallint,
				// integer, numeric.
				base.FClassParent = TIntegerField.IntegerFieldClass.IntegerFieldClassInstance;
			}

			static SmallintFieldClass()
			{
				SmallintFieldClass.SmallintFieldClassInstance = new global::Borland.Vcl.TSmallintField.SmallintFieldClass();
				RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.TSmallintField).TypeHandle);
			}

			public override object CreateInstance(Component AOwner)
			{
				return new global::Borland.Vcl.TSmallintField(AOwner);
			}
		}

		protected internal override int GetDataSize()
		{
			return 2;
		}

		/// <summary>
		/// The range check matches TIntegerField's. MinValue and MaxValue are themselves checked
		/// against the type range, so any value passing CheckRange fits the 16-bit write below.
		/// </summary>
		protected internal unsafe override void SetAsInteger(int Value)
		{
			if ((FMinValue != 0) || (FMaxValue != 0))
			{
				CheckRange(Value, FMinValue, FMaxValue);
			}
			else
			{
				CheckRange(Value, FMinRange, FMaxRange);
			}
			// Managed datasets receive a boxed int; otherwise the value goes through a 2-byte
			// unmanaged buffer that is freed as soon as SetData returns, so SetData must have used
			// it by then.
			if (base.DataSet.IsManaged)
			{
				SetData((object)Value, true);
			}
			else
			{
				IntPtr l_;
				l_ = Marshal.AllocHGlobal(2);
				try
				{
					Marshal.WriteInt16((IntPtr)l_, (short)Value);
					SetData((IntPtr)l_, true);
				}
				finally
				{
					Marshal.FreeHGlobal((IntPtr)l_);
				}
			}
		}

		/// <summary>
		/// Managed storage is unboxed as int; unmanaged storage is read as a signed 16-bit value
		/// and widened.
		/// </summary>
		protected internal override bool GetValue(ref int Value)
		{
			bool f;
			if (IsManaged)
			{
				object l_;
				f = GetData(out l_, true);
				if (f)
				{
					Value = (int)(l_);
				}
			}
			else
			{
				IntPtr l_0;
				l_0 = Marshal.AllocHGlobal(4);
				try
				{
					f = GetData((IntPtr)l_0, true);
					if (f)
					{
						// Sign extension applies: the stored bits 0xFFFF read as -1.
						Value = Marshal.ReadInt16((IntPtr)l_0);
					}
				}
				finally
				{
					Marshal.FreeHGlobal((IntPtr)l_0);
				}
			}
			return f;
		}

		public TSmallintField(Component AOwner) : base((Component)AOwner)
		{
			SetDataType(TFieldType.ftSmallint);
			FMinRange = -32768;
			FMaxRange = 32767;
		}

		static TSmallintField()
		{
			RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Db).TypeHandle);
		}
	}

	[TUnitName("Borland.Vcl.Db")] public class TIntegerField : TNumericField
	{
		[CLSCompliant(false), ComVisible(false)] public class IntegerFieldClass : TNumericField.TNumericFieldMeta
		{
			public static IntegerFieldClass IntegerFieldClassInstance;

			public IntegerFieldClass()
			{
				base.FInstanceTypeHandle = typeof(global::Borland.Vcl.TIntegerField).TypeHandle;
				base.FClassParent = TNumericField.TNumericFieldMeta.Instance;
			}

			static IntegerFieldClass()
			{
				IntegerFieldClass.IntegerFieldClassInstance = new global::Borland.Vcl.TIntegerField.IntegerFieldClass();
				RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.TIntegerField).TypeHandle);
			}

			public override object CreateInstance(Component AOwner)
			{
				return new global::Borland.Vcl.TIntegerField(AOwner);
			}
		}

		/// <summary>
		/// Type limits set by each constructor; these are used when no user limits are set.
		/// </summary>
		internal int FMinRange = 0;

		internal int FMaxRange = 0;

		/// <summary>
		/// User limits from MinValue and MaxValue; both being 0 means none are set.
		/// </summary>
		internal int FMinValue = 0;

		internal int FMaxValue = 0;

		/// <summary>
		/// Bounds are inclusive; an out-of-range value is passed to RangeError together with the
		/// bounds.
		/// </summary>
		internal void CheckRange(int Value, int Min, int Max)
		{
			if ((Value < Min) || (Value > Max))
			{
				RangeError(Value, Min, Max);
			}
		}

		/// <summary>
		/// A new MaxValue must itself lie within the type range before it is stored.
		/// </summary>
		internal void SetMaxValue(int Value)
		{
			CheckRange(Value, FMinRange, FMaxRange);
			FMaxValue = Value;
		}

		internal void SetMinValue(int Value)
		{
			CheckRange(Value, FMinRange, FMaxRange);
			FMinValue = Value;
		}

		protected internal override double GetAsFloat()
		{
			return (double)GetAsInteger();
		}

		/// <summary>
		/// A null or unreadable value reads as 0, so null and zero look the same here.
		/// </summary>
		protected internal override int GetAsInteger()
		{
			int l_ = 0;
			if (!GetValue(ref l_))
			{
				l_ = 0;
			}
			return l_;
		}

		/// <summary>
		/// A null value gives an empty string; otherwise plain decimal text.
		/// </summary>
		protected internal override string GetAsString()
		{
			int l_ = 0;
			if (!GetValue(ref l_))
			{
				return "";
			}
			else
			{
				return Convert.ToString((int)l_);
			}
		}

		/// <summary>
		/// A null value becomes a Null variant rather than 0.
		/// </summary>
		[return: Variant]
		protected internal override object GetAsVariant()
		{
			object _;
			int l_ = 0;
			if (GetValue(ref l_))
			{
				_ = (object)((int)l_);
			}
			else
			{
				_ = Borland.Vcl.Units.Variants.Null();
			}
			return _;
		}

		protected internal override int GetDataSize()
		{
			return 4;
		}

		/// <summary>
		/// DisplayFormat is used for display text, and also for edit text when EditFormat is empty;
		/// otherwise EditFormat is used. An empty chosen format gives plain decimal text; otherwise
		/// FormatFloat applies it. Example: 1234 with "#,##0" gives 1,234 using the locale's
		/// separator.
		/// </summary>
		protected internal override void GetText(ref string Text, bool DisplayText)
		{
			int l_ = 0;
			if (GetValue(ref l_))
			{
				string l_0;
				if ((DisplayText) || (Borland.Delphi.Units.System.CompareStrings(FEditFormat, "") == 0))
				{
					l_0 = FDisplayFormat;
				}
				else
				{
					l_0 = FEditFormat;
				}
				if (Borland.Delphi.Units.System.CompareStrings(l_0, "") == 0)
				{
					Text = (string)Convert.ToString((int)l_);
				}
				else
				{
					Text = Borland.Vcl.Units.SysUtils.FormatFloat(l_0, (double)l_);
				}
			}
			else
			{
				Text = "";
			}
		}

		/// <summary>
		/// Returns false when GetData reports no value, and leaves Value untouched in that case.
		/// Managed storage is unboxed; unmanaged storage is read through a 4-byte buffer freed
		/// before returning.
		/// </summary>
		protected internal unsafe virtual bool GetValue(ref int Value)
		{
			bool f;
			if (IsManaged)
			{
				object l_;
				f = GetData(out l_, true);
				if (f)
				{
					Value = (int)(l_);
				}
			}
			else
			{
				IntPtr l_0;
				l_0 = Marshal.AllocHGlobal(sizeof(int));
				try
				{
					f = GetData((IntPtr)l_0, true);
					if (f)
					{
						Value = Marshal.ReadInt32((IntPtr)l_0);
					}
				}
				finally
				{
					Marshal.FreeHGlobal((IntPtr)l_0);
				}
			}
			return f;
		}

		/// <summary>
		/// Math.Round uses banker's rounding, so 2.5 becomes 2 and 3.5 becomes 4; the result then
		/// goes through SetAsInteger and its range check.
		/// </summary>
		protected internal override void SetAsFloat(double Value)
		{
			SetAsInteger((int)(checked((long)(Math.Round(Value)))));
		}

		protected internal unsafe override void SetAsInteger(int Value)
		{
			// User limits win whenever either one is nonzero. Example: with MinValue 0 and
			// MaxValue 100, 150 goes to RangeError; with both 0, only the type range applies.
			if ((FMinValue != 0) || (FMaxValue != 0))
			{
				CheckRange(Value, FMinValue, FMaxValue);
			}
			else
			{
				CheckRange(Value, FMinRange, FMaxRange);
			}
			if (base.DataSet.IsManaged)
			{
				SetData((object)Value, true);
			}
			else
			{
				IntPtr l_;
				l_ = Marshal.AllocHGlobal(4);
				try
				{
					Marshal.WriteInt32((IntPtr)l_, Value);
					SetData((IntPtr)l_, true);
				}
				finally
				{
					Marshal.FreeHGlobal((IntPtr)l_);
				}
			}
		}

		/// <summary>
		/// An empty string clears the field. Text that does not parse as an integer raises a
		/// database error naming the text and DisplayName; parsed values still go through the range
		/// check.
		/// </summary>
		protected internal override void SetAsString([In] string Value)
		{
			if (Borland.Delphi.Units.System.CompareStrings((string)Value, "") == 0)
			{
				Clear();
			}
			else
			{
				int l_;
				if (!Borland.Vcl.Units.SysUtils.TryStrToInt((string)Value, out l_))
				{
					string args = Borland.Delphi.Units.System.LoadTypeResString(typeof(global::Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SInvalidIntegerValue");
					Borland.Vcl.Units.Db.DatabaseErrorFmt(args, new object[] { Value, DisplayName }, null);
				}
				SetAsInteger(l_);
			}
		}

		/// <summary>
		/// Unboxing requires a boxed int exactly; a boxed value of another numeric type throws
		/// InvalidCastException.
		/// </summary>
		protected internal override void SetVarValue([In] [Variant] object Value)
		{
			SetAsInteger((int)Value);
		}

		[Browsable(false)]
		public int Value
		{
			get
			{
				return GetAsInteger();
			}
			set
			{
				SetAsInteger(value);
			}
		}

		[DefaultValue(0), Browsable(true)]
		public int MaxValue
		{
			get
			{
				return FMaxValue;
			}
			set
			{
				SetMaxValue(value);
			}
		}

		[DefaultValue(0), Browsable(true)]
		public int MinValue
		{
			get
			{
				return FMinValue;
			}
			set
			{
				SetMinValue(value);
			}
		}

		/// <summary>
		/// The range check bounds start at the full Int32 range; typing accepts signs and digits.
		/// </summary>
		public TIntegerField(Component AOwner) : base(AOwner)
		{
			SetDataType(TFieldType.ftInteger);
			FMinRange = int.MinValue;
			FMaxRange = int.MaxValue;
			ValidChars = Borland.Vcl.Units.Db.CharSet("+-0123456789");
		}

		static TIntegerField()
		{
			RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Db).TypeHandle);
		}
	}

	/// <summary>
	/// 16-bit unsigned integer field: 2-byte storage, type range 0..65535.
	/// </summary>
	[TUnitName("Borland.Vcl.Db")] public class TWordField : TIntegerField
	{
		[CLSCompliant(false), ComVisible(false)] public class WordFieldClass : TIntegerField.IntegerFieldClass
		{
			public static WordFieldClass WordFieldClassInstance;

			public WordFieldClass()
			{
				base.FInstanceTypeHandle = typeof(global::Borland.Vcl.TWordField).TypeHandle;
				base.FClassParent = TIntegerField.IntegerFieldClass.IntegerFieldClassInstance;
			}

			static WordFieldClass()
			{
				WordFieldClass.WordFieldClassInstance = new global::Borland.Vcl.TWordField.WordFieldClass();
				RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.TWordField).TypeHandle);
			}

			public override object CreateInstance(Component AOwner)
			{
				return new global::Borland.Vcl.TWordField(AOwner);
			}
		}

		protected internal override int GetDataSize()
		{
			return 2;
		}

		protected internal unsafe override void SetAsInteger(int Value)
		{
			if ((FMinValue != 0) || (FMaxValue != 0))
			{
				CheckRange(Value, FMinValue, FMaxValue);
			}
			else
			{
				CheckRange(Value, FMinRange, FMaxRange);
			}
			if (base.DataSet.IsManaged)
			{
				SetData((object)Value, true);
			}
			else
			{
				IntPtr l_;
				l_ = Marshal.AllocHGlobal(2);
				try
				{
					// Casting through ushort to short keeps the bit pattern. Example: 65535 is
					// written as the 16 bits 0xFFFF, which WriteInt16 sees as -1.
					Marshal.WriteInt16((IntPtr)l_, (short)((ushort)Value));
					SetData((IntPtr)l_, true);
				}
				finally
				{
					Marshal.FreeHGlobal((IntPtr)l_);
				}
			}
		}

		protected internal unsafe override bool GetValue(ref int Value)
		{
			bool f;
			if (IsManaged)
			{
				object l_;
				f = GetData(out l_, true);
				if (f)
				{
					Value = (int)(l_);
				}
			}
			else
			{
				IntPtr l_0;
				l_0 = Marshal.AllocHGlobal(2);
				try
				{
					f = GetData((IntPtr)l_0, true);
					if (f)
					{
						// Reading back through ushort undoes the signed view, so 0xFFFF returns
						// 65535.
						Value = (ushort)Marshal.ReadInt16((IntPtr)l_0);
					}
				}
				finally
				{
					Marshal.FreeHGlobal((IntPtr)l_0);
				}
			}
			return f;
		}

		public TWordField(Component AOwner) : base((Component)AOwner)
		{
			SetDataType(TFieldType.ftWord);
			FMinRange = 0;
			FMaxRange = 65535;
		}

		static TWordField()
		{
			RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Db).TypeHandle);
		}
	}

	[TUnitName("Borland.Vcl.Db")] public class TBooleanField : TField
	{
		[CLSCompliant(false), ComVisible(false)] public class BooleanFieldClass : TField.TFieldClass
		{
			public static BooleanFieldClass BooleanFieldClassInstance;

			public BooleanFieldClass()
			{
				base.FInstanceTypeHandle = typeof(global::Borland.Vcl.TBooleanField).TypeHandle;
				base.FClassParent = TField.TFieldClass.ClassRef;
			}

			static BooleanFieldClass()
			{
				BooleanFieldClass.BooleanFieldClassInstance = new global::Borland.Vcl.TBooleanField.BooleanFieldClass();
				RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.TBooleanField).TypeHandle);
			}

			public override object CreateInstance(Component AOwner)
			{
				return new global::Borland.Vcl.TBooleanField(AOwner);
			}
		}

		/// <summary>
		/// Index 0 holds the false text and index 1 the true text; GetAsString, SetAsString and
		/// GetDefaultWidth all index into it.
		/// </summary>
		internal string[] FTextValues = new string[2];

		/// <summary>
		/// Raw DisplayValues string as last set; null until set.
		/// </summary>
		internal string FDisplayValues = null;

		internal void LoadTextValues()
		{
			FTextValues[0] = Borland.Delphi.Units.System.LoadTypeResString(typeof(global::Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:STextFalse");
			FTextValues[1] = Borland.Delphi.Units.System.LoadTypeResString(typeof(global::Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:STextTrue");
		}

		/// <summary>
		/// The text before the first ';' becomes the true text and the text after it the false
		/// text. Example: "Yes;No" makes the true text "Yes" and the false text "No". Without a ';'
		/// the position becomes 256, so up to 255 characters become the true text and the false
		/// text is empty. An empty value reloads the resource texts. PropertyChanged fires only
		/// when the value actually changes.
		/// </summary>
		internal void SetDisplayValues([In] string Value)
		{
			if (Borland.Delphi.Units.System.CompareStrings(FDisplayValues, Value) != 0)
			{
				FDisplayValues = Value;
				if (Borland.Delphi.Units.System.CompareStrings((string)Value, "") == 0)
				{
					LoadTextValues();
				}
				else
				{
					int l_;
					l_ = Borland.Delphi.Units.System.Pos(";", Value);
					if (l_ == 0)
					{
						l_ = 256;
					}
					FTextValues[0] = Borland.Delphi.Units.System.CopyString(Value, l_ + 1, 255);
					FTextValues[1] = Borland.Delphi.Units.System.CopyString(Value, 1, l_ - 1);
				}
				PropertyChanged(true);
			}
		}

		/// <summary>
		/// Unmanaged storage is a 16-bit word in which any nonzero value is true; a null value
		/// reads as false.
		/// </summary>
		protected internal unsafe override bool GetAsBoolean()
		{
			bool f;
			if (IsManaged)
			{
				object l_;
				// In managed mode a null value reads as false.
				f = GetData(out l_, true) && (bool)(l_);
			}
			else
			{
				IntPtr l_0;
				l_0 = Marshal.AllocHGlobal(2);
				try
				{
					if (GetData((IntPtr)l_0, true))
					{
						f = Marshal.ReadInt16((IntPtr)l_0) != 0;
					}
					else
					{
						f = false;
					}
				}
				finally
				{
					Marshal.FreeHGlobal((IntPtr)l_0);
				}
			}
			return f;
		}

		protected internal unsafe override string GetAsString()
		{
			string _;
			IntPtr l_;
			if (IsManaged)
			{
				object l_0;
				// A null value gives an empty string; otherwise the stored boolean picks its text.
				_ = GetData(out l_0, true) ? FTextValues[((bool)(l_0)) ? 1 : 0] : "";
			}
			else
			{
				l_ = Marshal.AllocHGlobal(2);
				try
				{
					if (GetData((IntPtr)l_, true))
					{
						_ = FTextValues[(Marshal.ReadInt16((IntPtr)l_) != 0) ? 1 : 0];
					}
					else
					{
						_ = "";
					}
				}
				finally
				{
					Marshal.FreeHGlobal((IntPtr)l_);
				}
			}
			return _;
		}

		[return: Variant]
		protected internal unsafe override object GetAsVariant()
		{
			object _;
			IntPtr l_;
			if (IsManaged)
			{
				// In managed mode the variant is whatever object GetData returned through its out
				// parameter.
				GetData(out _, true);
			}
			else
			{
				l_ = Marshal.AllocHGlobal(2);
				try
				{
					if (GetData((IntPtr)l_, true))
					{
						_ = (object)((bool)(Marshal.ReadInt16((IntPtr)l_) != 0));
					}
					else
					{
						// In unmanaged mode a null value becomes a Null variant.
						_ = Borland.Vcl.Units.Variants.Null();
					}
				}
				finally
				{
					Marshal.FreeHGlobal((IntPtr)l_);
				}
			}
			return _;
		}

		protected internal override int GetDataSize()
		{
			return 2;
		}

		/// <summary>
		/// Default width is the length of the longer text, with null texts counted as 0. Example:
		/// "Yes" and "No" give 3.
		/// </summary>
		protected internal override int GetDefaultWidth()
		{
			string l_;
			int l_0;
			string l_1;
			string l_2;
			l_ = FTextValues[0];
			l_0 = (l_ != null) ? l_.Length : 0;
			l_1 = FTextValues[1];
			l_2 = l_1;
			if (l_0 > ((l_2 != null) ? l_2.Length : 0))
			{
				string l_3;
				l_3 = FTextValues[0];
				return (l_3 != null) ? l_3.Length : 0;
			}
			else
			{
				string l_4;
				l_4 = FTextValues[1];
				return (l_4 != null) ? l_4.Length : 0;
			}
		}

		/// <summary>
		/// Unmanaged storage writes 1 for true and 0 for false.
		/// </summary>
		protected internal unsafe override void SetAsBoolean(bool Value)
		{
			if (base.DataSet.IsManaged)
			{
				SetData((object)Value, true);
			}
			else
			{
				IntPtr l_;
				l_ = Marshal.AllocHGlobal(2);
				try
				{
					if (Value)
					{
						Marshal.WriteInt16((IntPtr)l_, (short)1);
					}
					else
					{
						Marshal.WriteInt16((IntPtr)l_, (short)0);
					}
					SetData((IntPtr)l_, true);
				}
				finally
				{
					Marshal.FreeHGlobal((IntPtr)l_);
				}
			}
		}

		/// <summary>
		/// Empty input sets false if the false text is empty, else true if the true text is empty,
		/// else clears the field. Non-empty input is compared, ignoring case, against the first
		/// input-length characters of each text, and the false text is checked first. Example: with
		/// texts "True" and "False", "t" sets true, "FA" sets false and "x" raises an error.
		/// </summary>
		protected internal unsafe override void SetAsString([In] string Value)
		{
			int l_;
			l_ = ((Value != null) ? Value.Length : 0);
			if (l_ == 0)
			{
				string l_1;
				int l_0;
				l_1 = FTextValues[0];
				l_0 = (l_1 != null) ? l_1.Length : 0;
				if (l_0 == 0)
				{
					SetAsBoolean(false);
				}
				else
				{
					string l_3;
					int l_2;
					l_3 = FTextValues[1];
					l_2 = (l_3 != null) ? l_3.Length : 0;
					if (l_2 == 0)
					{
						SetAsBoolean(true);
					}
					else
					{
						Clear();
					}
				}
			}
			else
			{
				string l_4;
				// Prefix matching means an input that is a prefix of both texts selects false,
				// because the false text is checked first.
				l_4 = Borland.Delphi.Units.System.CopyString(FTextValues[0], 1, l_);
				if (Borland.Vcl.Units.SysUtils.CompareText((string)Value, (string)l_4) == 0)
				{
					SetAsBoolean(false);
				}
				else
				{
					string l_5;
					l_5 = Borland.Delphi.Units.System.CopyString(FTextValues[1], 1, l_);
					if (Borland.Vcl.Units.SysUtils.CompareText((string)Value, (string)l_5) == 0)
					{
						SetAsBoolean(true);
					}
					else
					{
						{
							string l_6 = Borland.Delphi.Units.System.LoadTypeResString(typeof(global::Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SInvalidBoolValue");
							Borland.Vcl.Units.Db.DatabaseErrorFmt(l_6, new object[] { Value, DisplayName }, null);
						}
					}
				}
			}
		}

		/// <summary>
		/// Unboxing requires a boxed bool; anything else throws InvalidCastException.
		/// </summary>
		protected internal override void SetVarValue([In] [Variant] object Value)
		{
			SetAsBoolean((bool)Value);
		}

		/// <summary>
		/// New fields take their texts from resources; DisplayValues stays null until it is set.
		/// </summary>
		public TBooleanField(Component AOwner) : base((Component)AOwner)
		{
			SetDataType(TFieldType.ftBoolean);
			LoadTextValues();
		}

		[Browsable(false)]
		public bool Value
		{
			get
			{
				return GetAsBoolean();
			}
			set
			{
				SetAsBoolean(value);
			}
		}

		[Browsable(true)]
		public string DisplayValues
		{
			get
			{
				return FDisplayValues;
			}
			[param: In]
			set
			{
				SetDisplayValues(value);
			}
		}

		static TBooleanField()
		{
			RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Db).TypeHandle);
		}
	}
}
