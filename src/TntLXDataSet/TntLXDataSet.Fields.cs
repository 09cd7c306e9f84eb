/*
 * Field classes for the LX dataset that keep their values as boxed objects: an integer field with
 * range checking, and a date-time field with date-only and time-only descendants. Reads go through
 * GetData into an object converted with System.Convert, writes go through SetData with the value
 * boxed, and text input is parsed with the TntSysUtils string-to-date routines. Each field has a
 * nested class-reference type whose static constructor creates the shared Instance, links it to
 * its parent's reference and builds fields on demand through CreateInstance.
 */
using System.ComponentModel;
using Borland.Delphi;
using Borland.Vcl;
using TntDB;
using TntSysUtils;

namespace TntLXDataSet {

[TUnitName("TntLXDataSet")]
public class TTntLXIntegerField : Borland.Vcl.TIntegerField {
	/// <summary>
	/// Fallback limits used when MinValue and MaxValue are both zero; the constructor sets them to
	/// the whole int range, so in that case every value passes.
	/// </summary>
	internal int FMinRange;
	internal int FMaxRange;

	internal void CheckRange(int Value, int Min, int Max) {
		if ((Value < Min) || (Value > Max)) RangeError(Value, Min, Max);
	}

	/// <summary>
	/// Reports a pointer-sized slot, IntPtr.Size (4 or 8 bytes), rather than the size of an int.
	/// </summary>
	protected internal override int GetDataSize() {
		return System.IntPtr.Size;
	}

	/// <summary>
	/// Returns false when GetData has no value; Value is then left as the caller passed it.
	/// </summary>
	protected internal override bool GetValue(ref int Value) {
		object V;
		bool Result = GetData(out V, true);
		if (Result)
			Value = System.Convert.ToInt32(V);
		return Result;
	}

	/// <summary>
	/// Bounds come from MinValue and MaxValue if either is non-zero: with 0 and 10, the value 11
	/// fails CheckRange and RangeError is raised before SetData runs.
	/// </summary>
	protected internal override void SetAsInteger(int Value) {
		if ((MinValue != 0) || (MaxValue != 0))
			CheckRange(Value, MinValue, MaxValue);
		else
			CheckRange(Value, FMinRange, FMaxRange);
		// Boxed so the variant overload is taken; an int would bind to SetData(IntPtr).
		SetData((object)Value, true);
	}

	public TTntLXIntegerField(System.ComponentModel.Component AOwner) : base(AOwner) {
		FMinRange = int.MinValue;
		FMaxRange = int.MaxValue;
	}

	/// <summary>
	/// Class reference for TTntLXIntegerField, parented on the integer field's own class reference.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	[System.CLSCompliant(false)]
	public class LXIntegerFieldClassRef : Borland.Vcl.TIntegerField.IntegerFieldClass {
		public static LXIntegerFieldClassRef Instance;

		public LXIntegerFieldClassRef() {
			FInstanceTypeHandle = typeof(TntLXDataSet.TTntLXIntegerField).TypeHandle;
			FClassParent = Borland.Vcl.TIntegerField.IntegerFieldClass.IntegerFieldClassInstance;
		}

		/// <summary>
		/// Builds the shared Instance once, then forces the field class's static constructor to
		/// run.
		/// </summary>
		static LXIntegerFieldClassRef() {
			Instance = new TntLXDataSet.TTntLXIntegerField.LXIntegerFieldClassRef();
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TntLXDataSet.TTntLXIntegerField).TypeHandle);
		}

		public override object CreateInstance(Component AOwner) {
			return new TntLXDataSet.TTntLXIntegerField(AOwner);
		}
	}
}

[TUnitName("TntLXDataSet")]
public class TTntLXDateTimeField : TntDB.TTntDateTimeField {
	internal bool GetValue(ref TDateTime Value) {
		object V;
		bool Result = GetData(out V, true);
		if (Result)
			Value = System.Convert.ToDateTime(V);
		return Result;
	}

	protected internal override int GetDataSize() {
		return System.IntPtr.Size;
	}

	/// <summary>
	/// An empty field reads as 0 instead of raising.
	/// </summary>
	protected internal override TDateTime GetAsDateTime() {
		TDateTime Result = default(TDateTime);
		if (!GetValue(ref Result))
			Result = 0;
		return Result;
	}

	/// <summary>
	/// An empty field yields the variant Null rather than a date.
	/// </summary>
	protected internal override object GetAsVariant() {
		TDateTime V = default(TDateTime);
		if (GetValue(ref V))
			return V;
		else
			return Borland.Vcl.Units.Variants.Null();
	}

	/// <summary>
	/// The format is DisplayFormat for display text if one is set, otherwise chosen by DataType. An
	/// ftDateTime whose time part is 0 shows only the short date; with a time part, Format stays
	/// null and is passed as is. No value gives empty text.
	/// </summary>
	protected internal override void GetText(ref string Text, bool DisplayText) {
		string Format = null;
		TDateTime V = default(TDateTime);
		if (GetValue(ref V)) {
			if (DisplayText && !string.IsNullOrEmpty(DisplayFormat))
				Format = DisplayFormat;
			else {
				switch (DataType) {
				case TFieldType.ftDate:
					Format = Borland.Vcl.Units.SysUtils.ShortDateFormat;
					break;
				case TFieldType.ftTime:
					Format = Borland.Vcl.Units.SysUtils.LongTimeFormat;
					break;
				case TFieldType.ftDateTime:
					if (V.Time() == 0)
						Format = Borland.Vcl.Units.SysUtils.ShortDateFormat;
					break;
				}
			}
			Borland.Vcl.Units.SysUtils.DateTimeToString(ref Text, Format, V);
		} else
			Text = "";
	}

	protected internal override void SetAsDateTime(TDateTime Value) {
		SetData(Value, true);
	}

	/// <summary>
	/// Empty text goes to the inherited setter; anything else is parsed with TntStrToDateTime and
	/// stored through SetAsDateTime.
	/// </summary>
	protected internal override void SetAsString(string Value) {
		if (string.IsNullOrEmpty(Value))
			base.SetAsString(Value);
		else
			SetAsDateTime(TntSysUtils.Units.TntSysUtils.TntStrToDateTime(Value));
	}

	public TTntLXDateTimeField(Component AOwner) : base(AOwner) {
	}

	/// <summary>
	/// Chains to TTntDateTimeField's class reference; the date and time references below chain to
	/// this one in turn.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	[System.CLSCompliant(false)]
	public class LXDateTimeFieldClassRef : TntDB.TTntDateTimeField.DateTimeFieldClassRef {
		public static new LXDateTimeFieldClassRef Instance;

		public LXDateTimeFieldClassRef() {
			FInstanceTypeHandle = typeof(TntLXDataSet.TTntLXDateTimeField).TypeHandle;
			FClassParent = TntDB.TTntDateTimeField.DateTimeFieldClassRef.Instance;
		}

		static LXDateTimeFieldClassRef() {
			Instance = new TntLXDataSet.TTntLXDateTimeField.LXDateTimeFieldClassRef();
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TntLXDataSet.TTntLXDateTimeField).TypeHandle);
		}

		public override object CreateInstance(Component AOwner) {
			return new TntLXDataSet.TTntLXDateTimeField(AOwner);
		}
	}
}

[TUnitName("TntLXDataSet")]
public class TTntLXDateField : TTntLXDateTimeField {
	/// <summary>
	/// Date-only text is parsed with TntStrToDate.
	/// </summary>
	protected internal override void SetAsString(string Value) {
		if (string.IsNullOrEmpty(Value))
			base.SetAsString(Value);
		else
			SetAsDateTime(TntSysUtils.Units.TntSysUtils.TntStrToDate(Value));
	}

	public TTntLXDateField(Component AOwner) : base(AOwner) {
		// Switching the data type to ftDate makes GetText use ShortDateFormat when no
		// DisplayFormat applies.
		SetDataType(TFieldType.ftDate);
	}

	[System.Runtime.InteropServices.ComVisible(false)]
	[System.CLSCompliant(false)]
	public class LXDateFieldClassRef : TTntLXDateTimeField.LXDateTimeFieldClassRef {
		public static new LXDateFieldClassRef Instance;

		public LXDateFieldClassRef() {
			FInstanceTypeHandle = typeof(TntLXDataSet.TTntLXDateField).TypeHandle;
			FClassParent = TTntLXDateTimeField.LXDateTimeFieldClassRef.Instance;
		}

		static LXDateFieldClassRef() {
			Instance = new TntLXDataSet.TTntLXDateField.LXDateFieldClassRef();
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TntLXDataSet.TTntLXDateField).TypeHandle);
		}

		public override object CreateInstance(Component AOwner) {
			return new TntLXDataSet.TTntLXDateField(AOwner);
		}
	}
}

[TUnitName("TntLXDataSet")]
public class TTntLXTimeField : TTntLXDateTimeField {
	/// <summary>
	/// Time-only text is parsed with TntStrToTime.
	/// </summary>
	protected internal override void SetAsString(string Value) {
		if (string.IsNullOrEmpty(Value))
			base.SetAsString(Value);
		else
			SetAsDateTime(TntSysUtils.Units.TntSysUtils.TntStrToTime(Value));
	}

	public TTntLXTimeField(Component AOwner) : base(AOwner) {
		// With ftTime, GetText falls back to LongTimeFormat.
		SetDataType(TFieldType.ftTime);
	}

	[System.Runtime.InteropServices.ComVisible(false)]
	[System.CLSCompliant(false)]
	public class LXTimeFieldClassRef : TTntLXDateTimeField.LXDateTimeFieldClassRef {
		public static new LXTimeFieldClassRef Instance;

		public LXTimeFieldClassRef() {
			FInstanceTypeHandle = typeof(TntLXDataSet.TTntLXTimeField).TypeHandle;
			FClassParent = TTntLXDateTimeField.LXDateTimeFieldClassRef.Instance;
		}

		static LXTimeFieldClassRef() {
			Instance = new TntLXDataSet.TTntLXTimeField.LXTimeFieldClassRef();
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TntLXDataSet.TTntLXTimeField).TypeHandle);
		}

		public override object CreateInstance(Component AOwner) {
			return new TntLXDataSet.TTntLXTimeField(AOwner);
		}
	}
}
}
