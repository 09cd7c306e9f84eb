/*
 * Wraps TSQLTimeStamp values as variants and holds small signed lookup tables. UnitInitialization
 * registers TSQLTimeStamp as a custom variant type after the static constructor has filled the
 * tables and run the class constructors of its dependent units; VarSQLTimeStamp then returns the
 * stored id.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;

namespace Borland.Vcl.Units
{
	public sealed class SqlTimSt
	{
		internal static readonly int[] IncrementAmount;

		/// <summary>
		/// IncrementAmount holds 1 then -1, while each Adjust table holds the negative amount first
		/// (-12/12, -24/24, -60/60), so one index picks opposite signs from the two kinds.
		/// </summary>
		internal static readonly int[] AdjustMonthAmt;

		internal static readonly int[] AdjustHoursAmt;

		internal static readonly int[] AdjustMinutesAmt;

		internal static readonly int[] AdjustSecondsAmt;

		internal static int FVarType;

		public static void VarSQLTimeStampCreate([Variant] ref object aDest, [In] TSQLTimeStamp ASQLTimeStamp)
		{
			aDest = ASQLTimeStamp;
		}

		[return: Variant]
		public static object VarSQLTimeStampCreate([In] TSQLTimeStamp ASQLTimeStamp)
		{
			// Starts from null and lets the ref overload store ASQLTimeStamp into it.
			object result = default(object);
			SqlTimSt.VarSQLTimeStampCreate(ref result, ASQLTimeStamp);
			return result;
		}

		public static int VarSQLTimeStamp()
		{
			// Calling this runs the static constructor first if needed, so the id is already
			// registered when read.
			return SqlTimSt.FVarType;
		}

		static SqlTimSt()
		{
			SqlTimSt.IncrementAmount = new int[]
			{
				1,
				-1
			};
			SqlTimSt.AdjustMonthAmt = new int[]
			{
				-12,
				12
			};
			SqlTimSt.AdjustHoursAmt = new int[]
			{
				-24,
				24
			};
			SqlTimSt.AdjustMinutesAmt = new int[]
			{
				-60,
				60
			};
			SqlTimSt.AdjustSecondsAmt = new int[]
			{
				-60,
				60
			};
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Variants).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(DBConsts).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(SysUtils).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(DateUtils).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Math).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(TypInfo).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Classes).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Types).TypeHandle);
			SqlTimSt.UnitInitialization();
		}

		public static void UnitInitialization()
		{
			SqlTimSt.FVarType = Variants.RegisterCustomVariantType(typeof(TSQLTimeStamp));
		}

		private static class TypeReferences
		{
			private static TSQLTimeStamp TSQLTimeStamp;
		}
	}
}
