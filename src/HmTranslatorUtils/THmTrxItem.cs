/*
 * Holds one translation entry: context, sort key, reference and translated text, an ID, a filter
 * type, a translated flag and a comment. CompareSortKeys orders two entries by SortKey alone, so
 * it can act as a sort comparison. The other object methods each forward to TObjectHelper, passing
 * either the instance or the nested ItemClass reference. ItemClass keeps one Singleton tied to
 * this type's handle, and its CreateInstance returns a new empty entry.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Borland.Delphi;

namespace HmTranslatorUtils
{
	internal class THmTrxItem
	{
	    public static int CompareSortKeys(ItemClass Self, THmTrxItem x, THmTrxItem y)
	    {
	        int result = 0;
	        // string.Compare is culture-sensitive and gives negative, zero or positive; a null
	        // SortKey sorts before any non-null one, and two nulls compare equal.
	        result = string.Compare(x.SortKey, y.SortKey);
	        return result;
	    }
	    public THmTrxItem
	    (
	    )
	    : base()
	    {
	    }
		public string Context;
		public string SortKey;
		public string RefValue;
		public string TranValue;
		public string TranID;
		public string FilterType;
		public bool Translated;
		public string Comment;
		public void Free()
		{
		    TObjectHelper.Free(this);
		}
		[return: TAliasType(typeof(ClassReference))]
		public ClassReference ClassType()
		{
		    return TObjectHelper.ClassType(this);
		}
		public static string ClassName(ItemClass Self)
		{
		    return TObjectHelper.ClassName(Self);
		}
		public static bool ClassNameIs(ItemClass Self, [In] string Name)
		{
		    return TObjectHelper.ClassNameIs(Self, Name);
		}
		[return: TAliasType(typeof(ClassReference))]
		public static ClassReference ClassParent(ItemClass Self)
		{
		    return TObjectHelper.ClassParent(Self);
		}
		public static Type ClassInfo(ItemClass Self)
		{
		    return TObjectHelper.ClassInfo(Self);
		}
		public static bool InheritsFrom(ItemClass Self, ClassReference AClass)
		{
		    return TObjectHelper.InheritsFrom(Self, AClass);
		}
		public static MemberInfo MethodAddress(ItemClass Self, [In] string AName)
		{
		    return TObjectHelper.MethodAddress(Self, AName);
		}
		public static string MethodName(ItemClass Self, MemberInfo ACode)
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
	    static THmTrxItem()
	    {
			// Forces the HmTranslatorUtils unit's class constructor to run first, so its
			// initialisation is done before this class is used.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(HmTranslatorUtils.Units.HmTranslatorUtils).TypeHandle);
	    }

		[System.CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public class ItemClass : ClassReference
		{
		    public static ItemClass Singleton;
		    public ItemClass()
		        :
		        base()
		    {
		        FInstanceTypeHandle = typeof(THmTrxItem).TypeHandle;
		    }
		    static ItemClass()
		    {
		        Singleton = new ItemClass();
		        // Singleton is set before THmTrxItem's static constructor is forced, so touching
		        // ItemClass readies both types.
		        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(THmTrxItem).TypeHandle);
		    }
			public virtual object CreateInstance()
			{
				THmTrxItem Result;
				Result = new THmTrxItem();
				return Result;
			}
		}
	}
}
