/*
 * Bridges TBcd values to variants and compares their digits. UnitInitialization registers TBcd as
 * a custom variant type and stores the id that VarFMTBcd returns; the static constructor runs it
 * only after the dependent units' class constructors. CompareSignificantFractions unpacks both
 * values with bcd2Nibbles into 64-byte buffers and compares the digit sequences. The remaining
 * public methods pass straight through to TBcd.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;

namespace Borland.Vcl.Units
{
	public sealed class FMTBcd
	{
		/// <summary>
		/// Entries 7 to 25 hold 10 to the power (index - 11), e.g. index 13 holds 100 and index 7
		/// holds 0.0001; the other twelve entries are 0.
		/// </summary>
		internal static readonly Currency[] DValue;

		internal static int FVarType;

		static FMTBcd()
		{
			FMTBcd.DValue = new Currency[]
			{
				(Currency)0,
				(Currency)0,
				(Currency)0,
				(Currency)0,
				(Currency)0,
				(Currency)0,
				(Currency)0,
				(Currency)0.0001,
				(Currency)0.001,
				(Currency)0.01,
				(Currency)0.1,
				(Currency)1,
				(Currency)10,
				(Currency)100,
				(Currency)1000,
				(Currency)10000,
				(Currency)100000,
				(Currency)1000000,
				(Currency)10000000,
				(Currency)100000000,
				(Currency)1000000000,
				(Currency)10000000000L,
				(Currency)100000000000L,
				(Currency)1000000000000L,
				(Currency)10000000000000L,
				(Currency)100000000000000L,
				(Currency)0,
				(Currency)0,
				(Currency)0,
				(Currency)0,
				(Currency)0
			};
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(SysUtils).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Variants).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Classes).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(TypInfo).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Math).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(DBConsts).TypeHandle);
			FMTBcd.UnitInitialization();
		}

		internal static int bcd2Nibbles([In] TBcd InBcd, ref byte[] nibbleArray)
		{
			int count = 0;
			bool started = false;
			int skipped = 0;
			// Reads up to 32 bytes, high nibble first; zero nibbles before the first nonzero one
			// only raise skipped, later ones are copied. The stop test skipped + count >=
			// Precision runs after the high nibble and after each byte, so with Precision 3 and
			// bytes 0x12 0x34 it copies 1, 2, 3 and drops 4. With Precision 4 and bytes 0x01 0x23
			// it skips 0, copies 1, 2, 3 and returns 3.
			for (int i = 0; i < 32; i++)
			{
				byte b = InBcd[i];
				if (started || b > 0)
				{
					if (started || (b >> 4) > 0)
					{
						nibbleArray[count] = (byte)(b >> 4);
						count++;
						started = true;
					}
					else
					{
						skipped++;
					}
					if (skipped + count >= InBcd.Precision)
					{
						break;
					}
					if (started || (b & 15) > 0)
					{
						nibbleArray[count] = (byte)(b & 15);
						count++;
						started = true;
					}
				}
				else
				{
					// A zero byte before any digit counts as two skipped nibbles.
					skipped += 2;
				}
				if (skipped + count >= InBcd.Precision)
				{
					break;
				}
			}
			return count;
		}

		public static void VarFMTBcdCreate([Variant] ref object ADest, [In] TBcd ABcd)
		{
			ADest = ABcd;
		}

		[return: Variant]
		public static object VarFMTBcdCreate([In] TBcd ABcd)
		{
			object result = default(object);
			FMTBcd.VarFMTBcdCreate(ref result, ABcd);
			return result;
		}

		public static int VarFMTBcd()
		{
			return FMTBcd.FVarType;
		}

		internal static int CompareSignificantFractions([In] TBcd Bcd1, [In] TBcd Bcd2, ushort IntDigits)
		{
			byte[] array = new byte[64];
			byte[] array2 = new byte[64];
			int result = 0;
			int count1 = FMTBcd.bcd2Nibbles(Bcd1, ref array);
			int count2 = FMTBcd.bcd2Nibbles(Bcd2, ref array2);
			// Digits are lined up from each value's first nonzero nibble, and the first differing
			// digit decides the sign. E.g. {1,2} vs {1,2,0,5}: the shared prefix is equal, then
			// the 5 in the longer one gives -1; trailing zeros alone leave 0.
			int common = global::System.Math.Min(count1, count2);
			for (int i = 0; i < common; i++)
			{
				result = array[i] - array2[i];
				if (result != 0)
				{
					if (result > 0)
					{
						result = 1;
					}
					else
					{
						result = -1;
					}
					return result;
				}
			}
			for (int i = common; i < count1; i++)
			{
				if (array[i] != 0)
				{
					result = 1;
				}
			}
			for (int i = common; i < count2; i++)
			{
				if (array2[i] != 0)
				{
					result = -1;
				}
			}
			return result;
		}

		public static ushort BcdPrecision([In] TBcd Bcd)
		{
			return Bcd.SignificantDigits();
		}

		public static ushort BcdScale([In] TBcd Bcd)
		{
			return Bcd.Scale();
		}

		public static bool IsBcdNegative([In] TBcd Bcd)
		{
			return Bcd.IsNegative();
		}

		public static void UnitInitialization()
		{
			FMTBcd.FVarType = Variants.RegisterCustomVariantType(typeof(TBcd));
		}

		private static class TypeReferences
		{
			private static byte[] TBcdFraction;

			private static TFormatSection TFormatSection;

			private static byte[] TNibbleArray;

			private static TBcd TBcd;

			private static EBcdException EBcdException;

			private static EBcdOverflowException EBcdOverflowException;

			private static EBcdDivByZero EBcdDivByZero;
		}
	}
}
