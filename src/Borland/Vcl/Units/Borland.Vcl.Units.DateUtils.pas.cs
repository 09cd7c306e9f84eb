/*
 * Supplies day-count helpers: DaysInAMonth picks a row of SysUtils.MonthDays by leap-year status,
 * and the static constructor fills the day tables and constants before initializing the units it
 * depends on.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;

namespace Borland.Vcl.Units
{
	public sealed class DateUtils
	{
		public static readonly ushort[] DaysPerYear;

		public static double ApproxDaysPerMonth;

		public static double ApproxDaysPerYear;

		/// <summary>
		/// CDayMap sends index 0 to 7 and indices 1 to 6 to themselves.
		/// </summary>
		internal static readonly ushort[] CDayMap;

		internal static TDateTime CJDToMJDOffset;

		public static ushort DaysInAMonth([In] ushort AYear, [In] ushort AMonth)
		{
			bool flag;
			if (AMonth == 2)
			{
				flag = TDateTime.IsLeapYear(AYear);
			}
			else
			{
				flag = false;
			}
			// Row 1 is read only when AMonth is 2 and TDateTime.IsLeapYear(AYear) is true; AMonth
			// 0 gives index -1 and throws IndexOutOfRangeException.
			return SysUtils.MonthDays[flag ? 1 : 0][AMonth - 1];
		}

		static DateUtils()
		{
			DateUtils.DaysPerYear = new ushort[]
			{
				365,
				366
			};
			// 30.4375 is ApproxDaysPerYear divided by 12, that is 365.25 / 12.
			DateUtils.ApproxDaysPerMonth = 30.4375;
			DateUtils.ApproxDaysPerYear = 365.25;
			DateUtils.CDayMap = new ushort[]
			{
				7,
				1,
				2,
				3,
				4,
				5,
				6
			};
			DateUtils.CJDToMJDOffset = (TDateTime)2400000.5;
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(SysUtils).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Types).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Math).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(SysConst).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(RTLConsts).TypeHandle);
			DateUtils.UnitInitialization();
		}

		public static void UnitInitialization()
		{
		}
	}
}
