/*
 * Support types for a dataset whose fields exchange values with it as variant objects. TRecBuff
 * and TBookmarkInfo are byte-packed structs that pair bookmark data and a flag with a record
 * buffer id. TTntLXWideStringField and TTntLXBooleanField override the field accessors so that
 * reads go through GetData into an object and writes build a variant and pass it to SetData. Both
 * fields report a data size of one pointer, and each has a nested class reference whose
 * CreateInstance builds the field for an owner.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Borland.Vcl;

namespace TntLXDataSet
{
	/// <summary>
	/// Sequential layout with Pack=1 places the fields in declaration order with no padding, so
	/// RecBuffID follows BookmarkInfo directly.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	public struct TRecBuff
	{
		public TBookmarkInfo BookmarkInfo;
		public int RecBuffID;
		
		static TRecBuff()
		{
			global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::TntLXDataSet.Units.TntLXDataSet).TypeHandle);
		}
	}
	
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	public struct TBookmarkInfo
	{
		public int Data;
		public TBookmarkFlag Flag;
		
		static TBookmarkInfo()
		{
			global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::TntLXDataSet.Units.TntLXDataSet).TypeHandle);
		}
	}
	
	[Borland.Delphi.TUnitName("TntLXDataSet")]
	public class TTntLXWideStringField : TntDB.TTntWideStringField
	{
		/// <summary>
		/// The data size is one pointer, 4 or 8 bytes depending on the process, whatever the
		/// field's Size is.
		/// </summary>
		protected internal override int GetDataSize() { return IntPtr.Size; }
		/// <summary>
		/// When GetData reports no value the text is empty; otherwise the variant is converted with
		/// VarToStr.
		/// </summary>
		protected internal override string GetAsString() { object val;
			if (!GetData(out val, false))
				return ""; else return Borland.Vcl.Units.Variants.VarToStr(val);
		}
		[return: Borland.Vcl.Variant]
		protected internal override object GetAsVariant() { object value = default(object);
			if (!GetData(out value, false))
				return Borland.Vcl.Units.Variants.Null(); else return value;
		}
		/// <summary>
		/// Text longer than a positive Size is cut to its first Size characters before it is
		/// stored; a Size of 0 or less means no limit. Example: with Size 5, "abcdefg" is stored as
		/// "abcde".
		/// </summary>
		protected internal override void SetAsString([In] string Value)
		{
			object data = null;
			if (Size > 0 && (Value != null ? Value.Length : 0) > Size)
				data = Borland.Vcl.VariantHelper.op_Implicit(Value.Substring(0, Size)); else data = Borland.Vcl.VariantHelper.op_Implicit(Value);
			SetData(data, false);
		}
		
		/// <summary>
		/// Variant writes are turned into text first, so they go through the same length rule.
		/// </summary>
		protected internal override void SetVarValue([In] [Borland.Vcl.Variant] object Value)
		{
			SetAsString(Borland.Vcl.VariantHelper.ToString(Value));
		}
		
		/// <summary>
		/// Class reference whose parent link is the TTntWideStringField class reference. Its own
		/// shared object is Instance4, kept apart from the inherited Instance field.
		/// </summary>
		[System.Runtime.InteropServices.ComVisible(false)]
		[CLSCompliant(false)]
		public class LXWideStringFieldClassRef : TntDB.TTntWideStringField.WideStringFieldClassRef
		{
			public static LXWideStringFieldClassRef Instance4;
			public LXWideStringFieldClassRef()
			{
				FInstanceTypeHandle = typeof(TntLXDataSet.TTntLXWideStringField).TypeHandle;
				FClassParent = TntDB.TTntWideStringField.WideStringFieldClassRef.Instance;
			}
			
			static LXWideStringFieldClassRef()
			{
				Instance4 = new TntLXDataSet.TTntLXWideStringField.LXWideStringFieldClassRef();
				global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TntLXDataSet.TTntLXWideStringField).TypeHandle);
			}
			
			public override object CreateInstance(Component AOwner)
			{
				return new TntLXDataSet.TTntLXWideStringField(AOwner);
			}
			
		}
		
		static TTntLXWideStringField()
		{
			global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::TntLXDataSet.Units.TntLXDataSet).TypeHandle);
		}
		
		public TTntLXWideStringField(System.ComponentModel.Component AOwner) : base(AOwner)
		{
		}
		
	}
	
	[Borland.Delphi.TUnitName("TntLXDataSet")]
	public class TTntLXBooleanField : Borland.Vcl.TBooleanField
	{
		protected internal override int GetDataSize() { return IntPtr.Size; }
		/// <summary>
		/// The string, variant and boolean readers each call GetData with true as its second
		/// argument and convert the returned object. Unlike the string field, there is no separate
		/// branch for a missing value.
		/// </summary>
		protected internal override string GetAsString() { object val; GetData(out val, true); string result = global::Borland.Vcl.VariantHelper.ToString(val); return result; }
		[return: Borland.Vcl.Variant]
		protected internal override object GetAsVariant() { object value = default(object); GetData(out value, true); return value; }
		protected internal override bool GetAsBoolean() { object val; GetData(out val, true); bool result = global::Borland.Vcl.VariantHelper.ToBoolean(val); return result; }
		/// <summary>
		/// Wraps the bool in a variant and writes it through SetData with the same true flag.
		/// </summary>
		protected internal override void SetAsBoolean(bool Value) { SetData(global::Borland.Vcl.VariantHelper.op_Implicit(Value), true); }
		
		[System.Runtime.InteropServices.ComVisible(false)]
		[CLSCompliant(false)]
		public class LXBooleanFieldClassRef : Borland.Vcl.TBooleanField.BooleanFieldClass
		{
			public static LXBooleanFieldClassRef Instance;
			public LXBooleanFieldClassRef()
			{
				FInstanceTypeHandle = typeof(TntLXDataSet.TTntLXBooleanField).TypeHandle;
				FClassParent = Borland.Vcl.TBooleanField.BooleanFieldClass.BooleanFieldClassInstance;
			}
			
			static LXBooleanFieldClassRef()
			{
				Instance = new TntLXDataSet.TTntLXBooleanField.LXBooleanFieldClassRef();
				global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TntLXDataSet.TTntLXBooleanField).TypeHandle);
			}
			
			public override object CreateInstance(Component AOwner)
			{
				return new TntLXDataSet.TTntLXBooleanField(AOwner);
			}
			
		}
		
		static TTntLXBooleanField()
		{
			global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::TntLXDataSet.Units.TntLXDataSet).TypeHandle);
		}
		
		public TTntLXBooleanField(System.ComponentModel.Component AOwner) : base(AOwner)
		{
		}
		
	}
}
