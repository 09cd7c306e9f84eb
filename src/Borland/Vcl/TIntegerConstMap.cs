/*
 * Plain holder that binds a System.Type to a TIdentToInt and a TIntToIdent value. The constructor
 * only stores its three arguments, and nothing here checks them for null. Its static constructor
 * forces the Classes unit's initialization. The nested class reference records this type's handle
 * and creates instances from the same three arguments. The remaining members forward object and
 * class-level queries such as ClassName and InheritsFrom to TObjectHelper.
 */
using Borland.Delphi;
using System;
using System.Runtime.InteropServices;

namespace Borland.Vcl
{
	using ClassesUnit = Borland.Vcl.Units.Classes;
	internal class TIntegerConstMap //unit Borland.Vcl.Classes
	{
		#region initialization/finalization
		static TIntegerConstMap()
		{
			// Ensures the Classes unit is initialized before this type is used.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ClassesUnit).TypeHandle);
		}
		#endregion

		#region types

		[CLSCompliant(false), System.Runtime.InteropServices.ComVisible(false)]
		public class MetaTIntegerConstMap : Borland.Delphi.ClassReference
		{
			public static MetaTIntegerConstMap Instance;
			public MetaTIntegerConstMap()
			{
				this.FInstanceTypeHandle = typeof(TIntegerConstMap).TypeHandle;
			}
			static MetaTIntegerConstMap()
			{
				Instance = new MetaTIntegerConstMap();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TIntegerConstMap).TypeHandle);
			}
			public virtual object Create(Type AIntegerType, TIdentToInt AIdentToInt, TIntToIdent AIntToIdent)
			{
				return new TIntegerConstMap(AIntegerType, AIdentToInt, AIntToIdent);
			}
		}
		#endregion

		#region variables

		/// <summary>
		/// These fields are public and writable, so callers may replace any part of the map after
		/// construction.
		/// </summary>
		public System.Type IntegerType;
		public TIdentToInt IdentToInt;
		public TIntToIdent IntToIdent;

		#endregion

		#region methods


		public TIntegerConstMap(System.Type AIntegerType, TIdentToInt AIdentToInt, TIntToIdent AIntToIdent)
		{
			this.IntegerType = AIntegerType;
			this.IdentToInt = AIdentToInt;
			this.IntToIdent = AIntToIdent;
		}

		/// <summary>
		/// Delegates release to TObjectHelper rather than doing work here.
		/// </summary>
		public void Free()
		{
			TObjectHelper.Free(this);
		}

		[return: TAliasType(typeof(Borland.Delphi.ClassReference))]
		public Borland.Delphi.ClassReference ClassType()
		{
			return TObjectHelper.ClassType(this);
		}

		/// <summary>
		/// Static class-level queries take the class reference as Self instead of an instance and
		/// forward to TObjectHelper.
		/// </summary>
		[TMethodAttribute(4u)]
		public static String ClassName(MetaTIntegerConstMap Self)
		{
			return TObjectHelper.ClassName(Self);
		}

		[TMethodAttribute(4u)]
		public static Boolean ClassNameIs(MetaTIntegerConstMap Self, [In] String Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}

		[TMethodAttribute(4u)]
		[return: TAliasType(typeof(Borland.Delphi.ClassReference))]
		public static Borland.Delphi.ClassReference ClassParent(MetaTIntegerConstMap Self)
		{
			return TObjectHelper.ClassParent(Self);
		}

		[TMethodAttribute(4u)]
		public static Type ClassInfo(MetaTIntegerConstMap Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}

		[TMethodAttribute(4u)]
		public static bool InheritsFrom(MetaTIntegerConstMap Self, Borland.Delphi.ClassReference AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
		}

		[TMethodAttribute(4u)]
		public static System.Reflection.MemberInfo MethodAddress(MetaTIntegerConstMap Self, [In] String AName)
		{
			return TObjectHelper.MethodAddress(Self, AName);
		}

		[TMethodAttribute(4u)]
		public static String MethodName(MetaTIntegerConstMap Self, System.Reflection.MemberInfo ACode)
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
