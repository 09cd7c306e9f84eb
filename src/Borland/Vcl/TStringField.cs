/*
 * A text field stores its value as a string, and every typed getter and setter goes through that
 * text. Getters call GetAsString and parse the result. Setters format their value and pass it to
 * SetAsString. GetValue and SetAsString are the only places that reach record data. Managed
 * datasets exchange the string object directly, while other datasets use a zero-terminated byte
 * buffer of Size + 1 bytes in unmanaged memory. Both paths optionally run the text through
 * DataSet.Translate.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Units;

namespace Borland.Vcl
{
	[TUnitName("Borland.Vcl.Db")]
	public class TStringField : TField
	{
		/// <summary>
		/// Class reference that creates TStringField instances; its static constructor fills
		/// Instance before forcing TStringField's own static constructor to run.
		/// </summary>
		[ComVisible(false)]
		[CLSCompliant(false)]
		public class MetaTStringField : TField.TFieldClass
		{
			public static TStringField.MetaTStringField Instance;

			static MetaTStringField()
			{
				Instance = new TStringField.MetaTStringField();
				RuntimeHelpers.RunClassConstructor(typeof(TStringField).TypeHandle);
			}
			public MetaTStringField()
			{
				base.FInstanceTypeHandle = typeof(TStringField).TypeHandle;
				base.FClassParent = TField.TFieldClass.ClassRef;
			}
			/// <summary>
			/// Only negative sizes raise a database error; zero passes here, and the TStringField
			/// constructor later replaces a zero Size with 20.
			/// </summary>
			protected internal override void CheckTypeSize(int Value)
			{
				if (Value < 0)
				{
					Db.DatabaseError(Borland.Delphi.Units.System.LoadTypeResString(typeof(DBConsts), "Borland.Vcl.DBConsts:SInvalidFieldSize"), null);
				}
			}
			public override object CreateInstance(Component AOwner)
			{
				return new TStringField(AOwner);
			}
		}
		/// <summary>
		/// FFixedChar is only stored and returned through FixedChar; nothing in this class reads it
		/// otherwise.
		/// </summary>
		internal bool FFixedChar;
		internal bool FTransliterate;
		/// <summary>
		/// Returns false for a null field and leaves Value unchanged. Managed datasets hand back the
		/// string itself; otherwise the record holds a zero-terminated byte string, as SetAsString
		/// writes it.
		/// </summary>
		internal bool GetValue(ref string Value)
		{
			bool result;
			if (this.IsManaged)
			{
				object obj;
				result = this.GetData(out obj, true);
				if (result)
				{
					Value = VariantHelper.ToString(obj);
				}
				return result;
			}
			// One extra byte beyond Size leaves room for the terminator, so Size 20 allocates 21
			// bytes.
			IntPtr buffer = Marshal.AllocHGlobal(this.Size + 1);
			try
			{
				result = this.GetData(buffer, true);
				if (result)
				{
					byte[] bytes = new byte[this.Size + 1];
					Marshal.Copy(buffer, bytes, 0, bytes.Length);
					// Text ends at the first zero byte; if there is none, all Size + 1 bytes are
					// kept.
					int length = Array.IndexOf(bytes, (byte)0);
					if (length < 0)
					{
						length = bytes.Length;
					}
					Array.Resize(ref bytes, length);
					Value = Borland.Delphi.Units.System.StringOf(bytes);
					// Reading passes false to Translate, while SetAsString passes true when
					// writing.
					if (this.Transliterate && !string.IsNullOrEmpty(Value))
					{
						string translated = null;
						this.DataSet.Translate(Value, ref translated, false);
						Value = translated;
					}
				}
			}
			finally
			{
				Marshal.FreeHGlobal(buffer);
			}
			return result;
		}
		static TStringField()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Db).TypeHandle);
		}
		protected internal override TBcd GetAsBCD()
		{
			TBcd TBcd = default(TBcd);
			TBcd.__Initialize__();
			TBcd = TBcd.Parse(this.GetAsString());
			TBcd.UnshareFraction();
			return TBcd;
		}
		/// <summary>
		/// Only the first character decides the result, case-insensitively: "Yes" and "true" give
		/// true, while "no", "1" and an empty or null field give false.
		/// </summary>
		protected internal override bool GetAsBoolean()
		{
			string text = this.GetAsString();
			bool result;
			if (text == null || text.Length <= 0)
			{
				result = false;
				return result;
			}
			switch (text[0])
			{
			case 'T':
			case 'Y':
			case 't':
			case 'y':
				result = true;
				return result;
			}
			result = false;
			return result;
		}
		/// <summary>
		/// These parsers receive "" for a null field, because GetAsString maps null to an empty
		/// string.
		/// </summary>
		protected internal override TDateTime GetAsDateTime()
		{
			return SysUtils.StrToDateTime(this.GetAsString());
		}
		protected internal override double GetAsFloat()
		{
			return SysUtils.StrToFloat(this.GetAsString());
		}
		protected internal override int GetAsInteger()
		{
			return SysUtils.StrToInt(this.GetAsString());
		}
		protected internal override TSQLTimeStamp GetAsSqlTimeStamp()
		{
			return TSQLTimeStamp.Parse(this.GetAsString());
		}
		/// <summary>
		/// A null field reads as "" here. GetAsVariant keeps the difference by returning Null
		/// instead.
		/// </summary>
		protected internal override string GetAsString()
		{
			string result = null;
			if (!this.GetValue(ref result))
			{
				result = "";
			}
			return result;
		}
		[return: Variant]
		protected internal override object GetAsVariant()
		{
			object Null;
			string text = null;
			if (this.GetValue(ref text))
			{
				Null = text;
			}
			else
			{
				Null = Variants.Null();
			}
			return Null;
		}
		/// <summary>
		/// Space for Size characters plus the terminator that GetValue searches for.
		/// </summary>
		protected internal override int GetDataSize()
		{
			return this.Size + 1;
		}
		protected internal override int GetDefaultWidth()
		{
			return this.Size;
		}
		/// <summary>
		/// The edit mask formats the text only for display text, and only when EditMask is not
		/// empty; otherwise the raw string is returned.
		/// </summary>
		protected internal override void GetText(ref string Text, bool DisplayText)
		{
			if (DisplayText && Borland.Delphi.Units.System.CompareStrings(this.EditMaskPtr, "") != 0)
			{
				Text = MaskUtils.FormatMaskText(this.EditMaskPtr, this.GetAsString());
				return;
			}
			Text = this.GetAsString();
		}
		protected internal override void SetAsBCD([In] TBcd Value)
		{
			this.SetAsString(Value.ToString());
		}
		protected internal override void SetAsBoolean(bool Value)
		{
			// BoolValues is indexed 1 for true and 0 for false, so reading back depends on the
			// first letter of those entries.
			this.SetAsString(Borland.Delphi.Units.System.ShortStringToString(Db.BoolValues[Value ? 1 : 0]));
		}
		protected internal override void SetAsDateTime(TDateTime Value)
		{
			this.SetAsString(SysUtils.DateTimeToStr(Value));
		}
		protected internal override void SetAsFloat(double Value)
		{
			// General format with 15 significant digits.
			this.SetAsString(SysUtils.FloatToStrF(Value, TFloatFormat.ffGeneral, 15, 0));
		}
		protected internal override void SetAsInteger(int Value)
		{
			this.SetAsString(Convert.ToString(Value));
		}
		protected internal override void SetAsSQLTimeStamp([In] TSQLTimeStamp Value)
		{
			this.SetAsString(Value.ToString(""));
		}
		protected internal override void SetAsString([In] string Value)
		{
			int size;
			IntPtr hGlobal;
			string Value2 = null;
			if (this.Transliterate)
			{
				this.DataSet.Translate(Value, ref Value2, true);
			}
			else
			{
				Value2 = Value;
			}
			if (this.DataSet.IsManaged)
			{
				this.SetData(Value, true);
				return;
			}
			// In unmanaged mode the value is written as a null-terminated byte buffer of size + 1
			// bytes; longer text is truncated to size bytes, so with Size 20 a 30-byte value
			// keeps its first 20 bytes.
			byte[] array = Borland.Delphi.Units.System.BytesOf(Value2);
			// When DataSize exceeds 8192, the buffer is sized to the actual byte count, so the
			// text is not cut to Size.
			if (this.DataSize > 8192)
			{
				size = ((array != null) ? array.Length : 0);
			}
			else
			{
				size = this.Size;
			}
			int num = size + 1;
			// A negative num yields an empty array rather than an exception from new.
			byte[] buffer = new byte[(num < 0) ? 0 : num];
			if (num > 0 && array != null)
			{
				// One byte is always left zero as the terminator. With Size 20 and 30 bytes of
				// text, 20 bytes are copied and byte 20 stays 0.
				System.Array.Copy(array, buffer, Math.Min(array.Length, num - 1));
			}
			array = buffer;
			// The unmanaged copy lives only for the SetData call and is freed even if SetData
			// throws.
			hGlobal = Marshal.AllocHGlobal(size + 1);
			Marshal.Copy(array, 0, hGlobal, size + 1);
			try
			{
				this.SetData(hGlobal, true);
			}
			finally
			{
				Marshal.FreeHGlobal(hGlobal);
			}
		}
		protected internal override void SetVarValue([In] [Variant] object Value)
		{
			this.SetAsString(VariantHelper.ToString(Value));
		}
		/// <summary>
		/// The field starts as ftString with transliteration on, and Size becomes 20 when the base
		/// left it at 0.
		/// </summary>
		public TStringField(Component AOwner) : base(AOwner)
		{
			this.SetDataType(TFieldType.ftString);
			if (this.Size == 0)
			{
				base.FSize = 20;
			}
			this.Transliterate = true;
		}
		/// <summary>
		/// In Far East locales, any character above code 255 is also accepted when the base check
		/// rejects it.
		/// </summary>
		public override bool IsValidChar(char InputChar)
		{
			bool flag = base.IsValidChar(InputChar);
			if (!flag && SysUtils.SysLocale.FarEast)
			{
				flag = (int)InputChar > 255;
			}
			return flag;
		}
		[Browsable(false)]
		public string Value
		{
			get
			{
				return this.GetAsString();
			}
			[param: In]
			set
			{
				this.SetAsString(value);
			}
		}
		[Browsable(true)]
		[TEditMask]
		public string EditMask
		{
			[return: TEditMask]
			get
			{
				return base.EditMask;
			}
			[param: In]
			[param: TEditMask]
			set
			{
				base.EditMask = value;
			}
		}
		[DefaultValue((short)0)]
		[Browsable(true)]
		public bool FixedChar
		{
			get
			{
				return this.FFixedChar;
			}
			set
			{
				this.FFixedChar = value;
			}
		}
		[DefaultValue(20)]
		[Browsable(true)]
		public int Size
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
		[DefaultValue((short)(-1))]
		[Browsable(true)]
		public bool Transliterate
		{
			get
			{
				return this.FTransliterate;
			}
			set
			{
				this.FTransliterate = value;
			}
		}
	}
}
