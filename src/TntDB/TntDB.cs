/*
 * Field classes that replace the standard VCL date, time, date-time and wide-string fields with
 * versions that parse text through the TntSysUtils helpers. The three date and time fields share
 * one pattern: empty text goes unchanged to the base SetAsString, and any other text is parsed
 * into a date-time value and stored through SetAsDateTime. The wide-string field changes only how
 * its text is read as a float. Each class has a nested class reference whose CreateInstance builds
 * the field for a given owner, and each type's static constructor first runs the TntDB unit's
 * class constructor.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Borland.Vcl;

namespace TntDB
{
	[Borland.Delphi.TUnitName("TntDB")]
	public class TTntDateTimeField : Borland.Vcl.TDateTimeField
	{
		/// <summary>
		/// Empty text skips parsing so the base class handles it. If TntStrToDateTime throws on
		/// text it cannot read, SetAsDateTime is never reached and the field keeps its previous
		/// value.
		/// </summary>
		protected internal override void SetAsString([In] string Value)
		{
			if (Borland.Delphi.Units.System.CompareStrings(Value, "") == 0)
				base.SetAsString(Value); else SetAsDateTime(TntSysUtils.Units.TntSysUtils.TntStrToDateTime(Value));
		}
		
		/// <summary>
		/// Class reference for this field type. Its parent link is the object held in
		/// TDateTimeField._Class.Create, and CreateInstance lets field-creation code build a
		/// TTntDateTimeField for an owner.
		/// </summary>
		[System.Runtime.InteropServices.ComVisible(false)]
		[CLSCompliant(false)]
		public class DateTimeFieldClassRef : Borland.Vcl.TDateTimeField._Class
		{
			public static DateTimeFieldClassRef Instance;
			public DateTimeFieldClassRef()
			{
				FInstanceTypeHandle = typeof(TntDB.TTntDateTimeField).TypeHandle;
				FClassParent = Borland.Vcl.TDateTimeField._Class.Create;
			}
			
			/// <summary>
			/// Creates the shared Instance, then forces the field type's static constructor, which
			/// in turn initialises the TntDB unit.
			/// </summary>
			static DateTimeFieldClassRef()
			{
				Instance = new TntDB.TTntDateTimeField.DateTimeFieldClassRef();
				global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TntDB.TTntDateTimeField).TypeHandle);
			}
			
			public override object CreateInstance(Component AOwner)
			{
				return new TntDB.TTntDateTimeField(AOwner);
			}
			
		}
		
		static TTntDateTimeField()
		{
			global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::TntDB.Units.TntDB).TypeHandle);
		}
		
		public TTntDateTimeField(Component AOwner) : base(AOwner)
		{
		}
		
	}
	
	[Borland.Delphi.TUnitName("TntDB")]
	public class TTntDateField : Borland.Vcl.TDateField
	{
		/// <summary>
		/// Same rule as the date-time field, except that non-empty text is parsed as a date only,
		/// with TntStrToDate.
		/// </summary>
		protected internal override void SetAsString([In] string Value)
		{
			if (Borland.Delphi.Units.System.CompareStrings(Value, "") == 0)
				base.SetAsString(Value); else SetAsDateTime(TntSysUtils.Units.TntSysUtils.TntStrToDate(Value));
		}
		
		/// <summary>
		/// Class reference whose parent link is the TDateField class reference. Its CreateInstance
		/// builds a TTntDateField for an owner.
		/// </summary>
		[System.Runtime.InteropServices.ComVisible(false)]
		[CLSCompliant(false)]
		public class DateFieldClassRef : Borland.Vcl.TDateField._Class
		{
			public static DateFieldClassRef Instance;
			public DateFieldClassRef()
			{
				FInstanceTypeHandle = typeof(TntDB.TTntDateField).TypeHandle;
				FClassParent = Borland.Vcl.TDateField._Class.Create;
			}
			
			static DateFieldClassRef()
			{
				Instance = new TntDB.TTntDateField.DateFieldClassRef();
				global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TntDB.TTntDateField).TypeHandle);
			}
			
			public override object CreateInstance(Component AOwner)
			{
				return new TntDB.TTntDateField(AOwner);
			}
			
		}
		
		static TTntDateField()
		{
			global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::TntDB.Units.TntDB).TypeHandle);
		}
		
		public TTntDateField(Component AOwner) : base(AOwner)
		{
		}
		
	}
	
	[Borland.Delphi.TUnitName("TntDB")]
	public class TTntTimeField : Borland.Vcl.TTimeField
	{
		/// <summary>
		/// Non-empty text is parsed with TntStrToTime, and empty text still goes to the base
		/// implementation.
		/// </summary>
		protected internal override void SetAsString([In] string Value)
		{
			if (Borland.Delphi.Units.System.CompareStrings(Value, "") == 0)
				base.SetAsString(Value); else SetAsDateTime(TntSysUtils.Units.TntSysUtils.TntStrToTime(Value));
		}
		
		[System.Runtime.InteropServices.ComVisible(false)]
		[CLSCompliant(false)]
		public class TimeFieldClassRef : Borland.Vcl.TTimeField._Class
		{
			public static TimeFieldClassRef Instance;
			public TimeFieldClassRef()
			{
				FInstanceTypeHandle = typeof(TntDB.TTntTimeField).TypeHandle;
				FClassParent = Borland.Vcl.TTimeField._Class.Create;
			}
			
			static TimeFieldClassRef()
			{
				Instance = new TntDB.TTntTimeField.TimeFieldClassRef();
				global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TntDB.TTntTimeField).TypeHandle);
			}
			
			public override object CreateInstance(Component AOwner)
			{
				return new TntDB.TTntTimeField(AOwner);
			}
			
		}
		
		static TTntTimeField()
		{
			global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::TntDB.Units.TntDB).TypeHandle);
		}
		
		public TTntTimeField(Component AOwner) : base(AOwner)
		{
		}
		
	}
	
	[Borland.Delphi.TUnitName("TntDB")]
	public class TTntWideStringField : Borland.Vcl.TWideStringField
	{
		/// <summary>
		/// Reads the stored text as a currency value first. Text that TntTryStrToCurr accepts
		/// returns that currency converted to double; text it rejects falls back to the base
		/// GetAsFloat and whatever handling that has. Currency is fixed point with four decimal
		/// places, so a value parsed here carries at most four decimals. GetAsString is virtual
		/// despite the cast, so in a subclass such as TTntLXWideStringField the overriding reader
		/// supplies the text.
		/// </summary>
		protected internal override double GetAsFloat()
		{
			Borland.Delphi.Currency c = default(Borland.Delphi.Currency);
			if (TntSysUtils.Units.TntSysUtils.TntTryStrToCurr(((Borland.Vcl.TWideStringField)this).GetAsString(), out c))
				return (double)c; else return base.GetAsFloat();
		}
		
		/// <summary>
		/// Class reference for the wide-string field. TTntLXWideStringField's class reference
		/// derives from it and links to its Instance as parent.
		/// </summary>
		[System.Runtime.InteropServices.ComVisible(false)]
		[CLSCompliant(false)]
		public class WideStringFieldClassRef : Borland.Vcl.TWideStringField._Class
		{
			public static WideStringFieldClassRef Instance;
			public WideStringFieldClassRef()
			{
				FInstanceTypeHandle = typeof(TntDB.TTntWideStringField).TypeHandle;
				FClassParent = Borland.Vcl.TWideStringField._Class.Create;
			}
			
			static WideStringFieldClassRef()
			{
				Instance = new TntDB.TTntWideStringField.WideStringFieldClassRef();
				global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TntDB.TTntWideStringField).TypeHandle);
			}
			
			public override object CreateInstance(Component AOwner)
			{
				return new TntDB.TTntWideStringField(AOwner);
			}
			
		}
		
		static TTntWideStringField()
		{
			global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::TntDB.Units.TntDB).TypeHandle);
		}
		
		public TTntWideStringField(Component AOwner) : base(AOwner)
		{
		}
		
	}
	
}
