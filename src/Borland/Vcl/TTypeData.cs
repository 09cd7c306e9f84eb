/*
 * Describes one runtime type in the form that type-info callers query. The constructor keeps the
 * given type as FUniqueTypeInfo and resolves the implementation type with FindImplType. It then
 * caches that type's kind and TypeCode, which most queries read, while UnitName works from the
 * unique type. Queries valid only for some kinds (ordinal, float, set, class, method, interface)
 * call InvalidTypeInfoError otherwise. That call always throws EPropertyTypeInfoError, so the
 * placeholder results after it are never returned. Method queries share GetMethodParams and the
 * FParams and FParamsMethod fields it guards.
 */
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl.Units;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace Borland.Vcl
{
	using TypInfoUnit = Borland.Vcl.Units.TypInfo;
	[TUnitName("Borland.Vcl.TypInfo")]
	public partial class TTypeData //unit Borland.Vcl.TypInfo
	{
		#region initialization/finalization

		static TTypeData()
		{
			// Forces the type-info unit's initialization before this type is used.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TypInfoUnit).TypeHandle);
		}
		#endregion

		#region types

		[CLSCompliant(false), System.Runtime.InteropServices.ComVisible(false)]
		public class MetaTTypeData : Borland.Delphi.ClassReference
		{
			public static MetaTTypeData Instance;
			public MetaTTypeData()
			{
				this.FInstanceTypeHandle = typeof(TTypeData).TypeHandle;
			}
			static MetaTTypeData()
			{
				Instance = new MetaTTypeData();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TTypeData).TypeHandle);
			}
			public virtual object Create(Type ATypeInfo)
			{
				return new TTypeData(ATypeInfo);
			}
		}

		#endregion

		#region implementation routines

		/// <summary>
		/// Always throws, so the fallback assignments that callers write after it only satisfy
		/// definite assignment.
		/// </summary>
		internal void InvalidTypeInfoError()
		{
			throw new EPropertyTypeInfoError(Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SInvalidTypeInfoType"));
		}

		/// <summary>
		/// Throws an EPropertyTypeInfoIndexError built through EPropertyError.CreateFmt from its
		/// class reference, with Index formatted into the list-index message.
		/// </summary>
		internal void InvalidIndexError(Int32 Index)
		{
			throw EPropertyError.CreateFmt(
					EPropertyTypeInfoIndexError.MetaEPropertyTypeInfoIndexError.Instance,
					Borland.Delphi.Units.System.LoadTypeResString(typeof(Borland.Vcl.Units.RTLConsts), "Borland.Vcl.RTLConsts:SListIndexError"),
					new object[1]
					{
						Index
					});
		}

		#endregion

		#region variables

		/// <summary>
		/// The type exactly as passed in; UnitName works from it.
		/// </summary>
		internal Type FUniqueTypeInfo;
		/// <summary>
		/// Implementation type resolved from FUniqueTypeInfo; kind, TypeCode and most queries come
		/// from it.
		/// </summary>
		internal Type FTypeInfo;
		internal TTypeKind FTypeKind;
		internal TypeCode FTypeCode;
		internal TCachedDataBits FCachedDataBits;
		internal Int64 FMinValue;
		internal Int64 FMaxValue;
		/// <summary>
		/// Method and parameter array that the method queries read after GetMethodParams returns
		/// true.
		/// </summary>
		internal MethodInfo FParamsMethod;
		internal ParameterInfo[] FParams;

		#endregion

		#region methods

		public TTypeData(Type ATypeInfo)
		{
			this.FUniqueTypeInfo = ATypeInfo;
			this.FTypeInfo = TypInfoUnit.FindImplType(this.FUniqueTypeInfo);
			this.FTypeKind = TTypeInfoHelper.TypeKind(this.FTypeInfo);
			this.FTypeCode = Type.GetTypeCode(this.FTypeInfo);
		}

		public TTypeKind TypeKind()
		{
			TTypeKind result = this.FTypeKind;
			return result;
		}

		/// <summary>
		/// Maps the cached TypeCode to an ordinal size and sign. Boolean counts as a signed byte,
		/// and any other code, such as Int64 or Char, raises the type-info error.
		/// </summary>
		public TOrdType OrdType()
		{
			TOrdType result;
			switch (this.FTypeCode)
			{
				case TypeCode.Int16:
					result = TOrdType.otSWord;
					break;
				case TypeCode.Int32:
					result = TOrdType.otSLong;
					break;
				case TypeCode.Boolean:
				case TypeCode.SByte:
					result = TOrdType.otSByte;
					break;
				case TypeCode.Byte:
					result = TOrdType.otUByte;
					break;
				case TypeCode.UInt16:
					result = TOrdType.otUWord;
					break;
				case TypeCode.UInt32:
					result = TOrdType.otULong;
					break;
				default:
					this.InvalidTypeInfoError();
					result = TOrdType.otSByte;
					break;
			}
			return result;
		}

		public String EnumUnitName()
		{
			return this.UnitName();
		}

		/// <summary>
		/// Single and Double map directly. Other codes are matched by type: TDateTime reports as
		/// double and Currency as ftCurr. Anything else raises the type-info error.
		/// </summary>
		public TFloatType FloatType()
		{
			TFloatType result;
			switch (this.FTypeCode)
			{
				case TypeCode.Single:
					result = TFloatType.ftSingle;
					break;
				case TypeCode.Double:
					result = TFloatType.ftDouble;
					break;
				default:
					if (this.FTypeInfo.Equals(typeof(Borland.Delphi.TDateTime)))
						result = TFloatType.ftDouble;
					else if (this.FTypeInfo.Equals(typeof(Borland.Delphi.Currency)))
						result = TFloatType.ftCurr;
					else
					{
						this.InvalidTypeInfoError();
						result = TFloatType.ftSingle;
					}
					break;
			}
			return result;
		}

		public Int64 MinInt64Value()
		{
			return this.MinValue();
		}

		public Int64 MaxInt64Value()
		{
			return this.MaxValue();
		}

		/// <summary>
		/// Returns 255 unless the type carries a TShortStringAttribute, in which case the first
		/// attribute's Size is used.
		/// </summary>
		public Byte MaxLength()
		{
			Byte result = 255;
			object[] LAttr;
			TShortStringAttribute LHolder;
			LAttr = this.FTypeInfo.GetCustomAttributes(typeof(TShortStringAttribute), false);
			if ((LAttr != null ? LAttr.Length : 0) > 0)
			{
				LHolder = (TShortStringAttribute)(LAttr[0]);
				result = LHolder.Size;
			}
			return result;
		}

		/// <summary>
		/// Only set types have a component type; the enumeration type comes from GetSetEnumType.
		/// </summary>
		public Type CompType()
		{
			Type result;
			if (this.FTypeKind == TTypeKind.tkSet)
				result = TypInfoUnit.GetSetEnumType(this.FTypeInfo);
			else
			{
				this.InvalidTypeInfoError();
				result = null;
			}
			return result;
		}

		[return: TAliasType(typeof(Borland.Delphi.ClassReference))]
		public Borland.Delphi.ClassReference ClassType()
		{
			Borland.Delphi.ClassReference result;
			if (this.FTypeKind == TTypeKind.tkClass)
				result = Borland.Delphi.Units.System.GetMetaClass(this.FTypeInfo.TypeHandle);
			else
			{
				this.InvalidTypeInfoError();
				result = null;
			}
			return result;
		}

		/// <summary>
		/// For a class type, returns the type info of its parent class reference, or null when
		/// ClassParent returns null. Other kinds raise the type-info error.
		/// </summary>
		public Type ParentInfo()
		{
			Type result;
			if (this.FTypeKind == TTypeKind.tkClass)
			{
				if (TObjectHelper.ClassParent(this.ClassType()) != null)
					result = TObjectHelper.ClassInfo(TObjectHelper.ClassParent(this.ClassType()));
				else
					result = null;
			}
			else
			{
				this.InvalidTypeInfoError();
				result = null;
			}
			return result;
		}

		/// <summary>
		/// Counts the browsable properties and narrows the count to Int16.
		/// </summary>
		public Int16 PropCount()
		{
			return (Int16)TypInfoUnit.GetArrayListOfBrowsableProps(this.FTypeInfo).Count;
		}

		/// <summary>
		/// Lookup order: first the ProxyTypInfoSupport hook, when one is installed and it answers.
		/// Then a TUnitName attribute on the unique type, and last the type's namespace.
		/// </summary>
		public String UnitName()
		{
			String result;
			Attribute lAttribute;
			if (TypInfoUnit.ProxyTypInfoSupport == null || (!TypInfoUnit.ProxyTypInfoSupport.GetUnitName(this.FUniqueTypeInfo, out result)))
			{
				lAttribute = Attribute.GetCustomAttribute((MemberInfo)this.FUniqueTypeInfo, typeof(TUnitNameAttribute), false);
				if (lAttribute != null)
				{
					result = ((lAttribute) as TUnitNameAttribute).UnitName;
				}
				else
				{
					result = this.FUniqueTypeInfo.Namespace;
				}
			}
			return result;
		}

		/// <summary>
		/// A null ResultType, which void returns produce, marks a procedure; any other result marks
		/// a function.
		/// </summary>
		public TMethodKind MethodKind()
		{
			TMethodKind result;
			if (this.GetMethodParams())
			{
				if ((object)this.ResultType() == null)
					result = TMethodKind.mkProcedure;
				else
					result = TMethodKind.mkFunction;
			}
			else
			{
				this.InvalidTypeInfoError();
				result = TMethodKind.mkProcedure;
			}
			return result;
		}

		public Int32 ParamCount()
		{
			Int32 result;
			if (this.GetMethodParams())
			{
				ParameterInfo[] LParams = this.FParams;
				result = (LParams != null ? LParams.Length : 0);
			}
			else
			{
				this.InvalidTypeInfoError();
				result = 0;
			}
			return result;
		}

		/// <summary>
		/// An Index at or above ParamCount raises the index error; a false GetMethodParams raises
		/// the type-info error instead.
		/// </summary>
		public ParameterInfo get_Param(Int32 Index)
		{
			ParameterInfo result = null;
			if (this.GetMethodParams())
			{
				if (Index < this.ParamCount())
					result = this.FParams[Index];
				else
					this.InvalidIndexError(Index);
			}
			else
				this.InvalidTypeInfoError();
			return result;
		}

		[IndexerName("Params"), Browsable(false)]
		public ParameterInfo this[Int32 Index]
		{
			get
			{
				return this.get_Param(Index);
			}
		}

		/// <summary>
		/// Out parameters get pfOut and by-ref parameters get pfVar. Otherwise a parameter gets
		/// pfConst when its type carries TConstantParamAttribute, and no flags when it does not.
		/// Out is tested first because out parameters are by-ref too. pfArray is then added for
		/// arrays, including by-ref arrays, so a ref int[] parameter gives pfVar plus pfArray.
		/// </summary>
		public TParamFlags ParamFlags(Int32 Index)
		{
			Type LParamType;
			ParameterInfo LItem = this[Index];
			TParamFlags result;
			if (LItem.IsOut)
				result = TParamFlags.pfOut;
			else if (LItem.ParameterType.IsByRef)
				result = TParamFlags.pfVar;
			else
			{
				Attribute LAttribute;
				if (TypInfoUnit.FindAttribute(LItem.ParameterType, typeof(TConstantParamAttribute), out LAttribute))
					result = TParamFlags.pfConst;
				else
					result = default(TParamFlags);
			}
			LParamType = LItem.ParameterType;
			if (LParamType.IsArray || (LParamType.IsByRef && LParamType.HasElementType && LParamType.GetElementType().IsArray))
				result |= TParamFlags.pfArray;
			return result;
		}

		public String ParamName(Int32 Index)
		{
			String result;
			ParameterInfo LItem = this[Index];
			result = LItem.Name;
			return result;
		}

		/// <summary>
		/// When the parameter has an optional custom modifier, the first one stands for its type
		/// instead of the declared type. FindUniqueType then refines the result using the
		/// parameter.
		/// </summary>
		public Type ParamType(Int32 Index)
		{
			Type result;
			ParameterInfo LItem = this[Index];
			Type[] LArr = LItem.GetOptionalCustomModifiers();
			if ((LArr != null ? LArr.Length : 0) > 0)
				result = LArr[0];
			else
				result = LItem.ParameterType;
			result = TypInfoUnit.FindUniqueType(result, LItem);
			return result;
		}

		public String ParamTypeName(Int32 Index)
		{
			return TypInfoUnit.TypeToName(this.ParamType(Index));
		}

		/// <summary>
		/// The return type follows the same rule as ParamType: the first optional custom modifier
		/// on the return parameter wins over the declared return type.
		/// </summary>
		public Type ResultType()
		{
			Type result = null;
			Type[] LArr;
			ParameterInfo LResult;
			if (this.GetMethodParams())
			{
				LResult = this.FParamsMethod.ReturnParameter;
				LArr = LResult.GetOptionalCustomModifiers();
				if ((LArr != null ? LArr.Length : 0) > 0)
					result = LArr[0];
				else
					result = this.FParamsMethod.ReturnType;
				// Void becomes null, which MethodKind reads as a procedure, and FindUniqueType is
				// skipped for it.
				if (result.Equals(typeof(void)))
					result = null;
				else
					result = TypInfoUnit.FindUniqueType(result, this.FParamsMethod.ReturnTypeCustomAttributes);
			}
			else
				this.InvalidTypeInfoError();
			return result;
		}

		public String ResultTypeName()
		{
			return TypInfoUnit.TypeToName(this.ResultType());
		}

		public String IntfUnit()
		{
			return this.UnitName();
		}

		/// <summary>
		/// Only interfaces have a GUID; for other kinds the type-info error is raised.
		/// </summary>
		public System.Guid Guid()
		{
			System.Guid result = new System.Guid();
			if (this.FTypeInfo.IsInterface)
				result = this.FTypeInfo.GUID;
			else
				this.InvalidTypeInfoError();
			return result;
		}

		public String DynUnitName()
		{
			return this.UnitName();
		}

		public void Free()
		{
			TObjectHelper.Free(this);
		}

		[TMethodAttribute(4u)]
		public static String ClassName(MetaTTypeData Self)
		{
			return TObjectHelper.ClassName(Self);
		}

		[TMethodAttribute(4u)]
		public static Boolean ClassNameIs(MetaTTypeData Self, [In] String Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}

		[TMethodAttribute(4u)]
		[return: TAliasType(typeof(Borland.Delphi.ClassReference))]
		public static Borland.Delphi.ClassReference ClassParent(MetaTTypeData Self)
		{
			return TObjectHelper.ClassParent(Self);
		}

		[TMethodAttribute(4u)]
		public static Type ClassInfo(MetaTTypeData Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}

		[TMethodAttribute(4u)]
		public static bool InheritsFrom(MetaTTypeData Self, Borland.Delphi.ClassReference AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
		}

		[TMethodAttribute(4u)]
		public static MemberInfo MethodAddress(MetaTTypeData Self, [In] String AName)
		{
			return Borland.Delphi.TObjectHelper.MethodAddress(Self, AName);
		}

		[TMethodAttribute(4u)]
		public static String MethodName(MetaTTypeData Self, MemberInfo ACode)
		{
			return TObjectHelper.MethodName(Self, ACode);
		}

		public Object FieldAddress([In] String AName)
		{
			return TObjectHelper.FieldAddress(this, AName);
		}

		public void Dispatch(ref Object Message)
		{
			TObjectHelper.Dispatch(this, ref Message);
		}
		#endregion
	}
}
