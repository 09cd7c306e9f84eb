using Borland.Delphi;
using System;
using System.Reflection;

namespace Borland.Vcl
{
	public partial class TTypeData //unit Borland.Vcl.TypInfo
	{
		/// <summary>
		/// Works out the ordinal range once and caches it. A TInt32Subrange attribute gives the
		/// range as declared; an enumeration without one spans its declared values; the integer,
		/// char and boolean types span their storage. Any other type raises
		/// EPropertyTypeInfoError.
		/// </summary>
		internal void GetMinMaxValue()
		{
			if ((this.FCachedDataBits & TCachedDataBits.cdMinMaxValue) != 0)
				return;
			TInt32SubrangeAttribute LRange = (TInt32SubrangeAttribute)Attribute.GetCustomAttribute(this.FTypeInfo, typeof(TInt32SubrangeAttribute), false);
			if (LRange != null)
			{
				this.FMinValue = LRange.MinValue;
				this.FMaxValue = LRange.MaxValue;
			}
			else if (this.FTypeInfo.IsEnum)
			{
				Array LValues = Enum.GetValues(this.FTypeInfo);
				this.FMinValue = 0;
				this.FMaxValue = -1;
				for (int I = 0; I < LValues.Length; I++)
				{
					Int64 LValue = Convert.ToInt64(Convert.ChangeType(LValues.GetValue(I), Enum.GetUnderlyingType(this.FTypeInfo)));
					if (I == 0 || LValue < this.FMinValue)
						this.FMinValue = LValue;
					if (I == 0 || LValue > this.FMaxValue)
						this.FMaxValue = LValue;
				}
			}
			else
			{
				switch (this.FTypeCode)
				{
					case TypeCode.Boolean:
						this.FMinValue = 0;
						this.FMaxValue = 1;
						break;
					case TypeCode.Char:
						this.FMinValue = Char.MinValue;
						this.FMaxValue = Char.MaxValue;
						break;
					case TypeCode.SByte:
						this.FMinValue = SByte.MinValue;
						this.FMaxValue = SByte.MaxValue;
						break;
					case TypeCode.Byte:
						this.FMinValue = Byte.MinValue;
						this.FMaxValue = Byte.MaxValue;
						break;
					case TypeCode.Int16:
						this.FMinValue = Int16.MinValue;
						this.FMaxValue = Int16.MaxValue;
						break;
					case TypeCode.UInt16:
						this.FMinValue = UInt16.MinValue;
						this.FMaxValue = UInt16.MaxValue;
						break;
					case TypeCode.Int32:
						this.FMinValue = Int32.MinValue;
						this.FMaxValue = Int32.MaxValue;
						break;
					case TypeCode.UInt32:
						this.FMinValue = UInt32.MinValue;
						this.FMaxValue = UInt32.MaxValue;
						break;
					case TypeCode.Int64:
						this.FMinValue = Int64.MinValue;
						this.FMaxValue = Int64.MaxValue;
						break;
					case TypeCode.UInt64:
						// Kept as the Int64 bit pattern, so the maximum reads back as -1.
						this.FMinValue = 0;
						this.FMaxValue = unchecked((Int64)UInt64.MaxValue);
						break;
					default:
						this.InvalidTypeInfoError();
						break;
				}
			}
			this.FCachedDataBits |= TCachedDataBits.cdMinMaxValue;
		}

		public Int64 MinValue()
		{
			this.GetMinMaxValue();
			return this.FMinValue;
		}

		public Int64 MaxValue()
		{
			this.GetMinMaxValue();
			return this.FMaxValue;
		}

		/// <summary>
		/// A method type is a delegate: its Invoke method carries the parameters and the result
		/// type. They are looked up once; false means the type is not a method type.
		/// </summary>
		internal bool GetMethodParams()
		{
			if ((this.FCachedDataBits & TCachedDataBits.cdMethodParams) == 0)
			{
				if (typeof(Delegate).IsAssignableFrom(this.FTypeInfo))
				{
					this.FParamsMethod = this.FTypeInfo.GetMethod("Invoke");
					if (this.FParamsMethod != null)
						this.FParams = this.FParamsMethod.GetParameters();
				}
				this.FCachedDataBits |= TCachedDataBits.cdMethodParams;
			}
			return this.FParamsMethod != null;
		}
	}
}
