/*
 * Provides process-wide format settings, plus string, number, date/time, file and OS helpers whose
 * output follows those settings. The static constructor allocates the name arrays and tables and
 * forces the classes it depends on to initialize. It then calls InitializeUnit, which loads the
 * platform version, the path characters and the current culture's settings into the public static
 * fields. Most formatting and parsing routines clone the thread culture's NumberFormatInfo or
 * DateTimeFormatInfo and overwrite its separators, patterns and names from those fields, so
 * editing a field changes later results without touching the culture. Date and time formats are
 * kept in this unit's own letter notation, and ConvertDelphiDateTimeFormat and
 * ConvertClrDateTimeFormat translate between that notation and .NET patterns.
 */
using Borland.Delphi;
using Borland.Delphi.Units;
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Text;
using System.Threading;

namespace Borland.Vcl.Units
{
	using System = Borland.Delphi.Units.System;

	public sealed partial class SysUtils
	{
		/// <summary>
		/// Currency symbol. AdjustFormatProvider copies it into NumberFormatInfo.CurrencySymbol
		/// whenever currency adjustment is requested, and AddCurrencySymbol falls back to it when a
		/// provider has no NumberFormatInfo.
		/// </summary>
		public static string CurrencyString;

		/// <summary>
		/// Positive currency layout code from 0 to 3, numbered as in .NET CurrencyPositivePattern.
		/// AddCurrencySymbol returns null for any other value.
		/// </summary>
		public static byte CurrencyFormat;

		/// <summary>
		/// Negative currency layout code from 0 to 15, numbered as in .NET CurrencyNegativePattern
		/// and consumed by AddNegCurrencySymbol.
		/// </summary>
		public static byte NegCurrFormat;

		public static string ThousandSeparator;

		/// <summary>
		/// Also serves as the separator between seconds and milliseconds when ScanTime parses text.
		/// </summary>
		public static string DecimalSeparator;

		public static byte CurrencyDecimals;

		/// <summary>
		/// ScanDate requires this separator between the numbers of a date. DateTimeToString also
		/// writes it into the cloned DateTimeFormatInfo, so each '/' in a pattern prints it. When
		/// it is empty, ScanString never matches it and every date parse fails.
		/// </summary>
		public static string DateSeparator;

		/// <summary>
		/// Kept in this unit's notation, not as a .NET pattern. ScanDate takes its day, month and
		/// year order from the first D, M, Y or E letter it contains.
		/// </summary>
		public static string ShortDateFormat;

		public static string LongDateFormat;

		public static string TimeSeparator;

		/// <summary>
		/// ScanTime accepts either this string or the literal "AM", case-insensitively, before or
		/// after the number.
		/// </summary>
		public static string TimeAMString;

		public static string TimePMString;

		public static string ShortTimeFormat;

		public static string LongTimeFormat;

		/// <summary>
		/// Twelve entries. DateTimeToString pads a copy to the thirteen entries that
		/// DateTimeFormatInfo expects.
		/// </summary>
		public static string[] ShortMonthNames;

		public static string[] LongMonthNames;

		/// <summary>
		/// Seven entries in DateTimeFormatInfo order, which starts at Sunday.
		/// </summary>
		public static string[] ShortDayNames;

		public static string[] LongDayNames;

		public static TSysLocale SysLocale;

		/// <summary>
		/// ScanDate places two-digit years in the hundred years that start this many years before
		/// the current year. A value of 0 turns off the upward shift by a century.
		/// </summary>
		public static ushort TwoDigitYearCenturyWindow;

		public static string ListSeparator;

		/// <summary>
		/// Strings TryStrToBool accepts as true. BoolToStr writes the first element.
		/// VerifyBoolStrArray replaces a null or empty array with two defaults before either of
		/// them reads it.
		/// </summary>
		public static string[] TrueBoolStrs;

		public static string[] FalseBoolStrs;

		/// <summary>
		/// Two rows of twelve month lengths. Row 1 differs from row 0 only in the second month (29
		/// instead of 28), so it is the leap-year row.
		/// </summary>
		public static readonly ushort[][] MonthDays;

		public static string HexDisplayPrefix;

		/// <summary>
		/// PathDelim, DriveDelim and PathSep are taken from System.IO.Path by InitFileChars during
		/// unit initialization.
		/// </summary>
		public static char PathDelim;

		public static char DriveDelim;

		public static char PathSep;

		public static string EmptyStr;

		public static string EmptyWideStr;

		/// <summary>
		/// Integer value of Environment.OSVersion.Platform. InitSysLocale reads it, so
		/// InitPlatformId has to run before GetFormatSettings.
		/// </summary>
		public static int Win32Platform;

		public static int Win32MajorVersion;

		public static int Win32MinorVersion;

		public static int Win32BuildNumber;

		/// <summary>
		/// Service-pack string. InitPlatformId fills it only for platform values 1 and 2, so on
		/// other platforms it stays empty.
		/// </summary>
		public static string Win32CSDVersion;

		private static class TypeReferences
		{
			private static TSysLocale TSysLocale;

			private static TFormatSettings TFormatSettings;

			private static TLocaleOptions TLocaleOptions;

			private static TSearchRec TSearchRec;

			private static TFloatFormat TFloatFormat;

			private static TReplaceFlags TReplaceFlags;

			private static ExceptionHelper ExceptionHelper;

			private static TTimeStamp TTimeStamp;

			private static ushort[] TDayTable;

			private static EOSError EOSError;

			private static EAbort EAbort;

			private static IReadWriteSync IReadWriteSync;

			private static TMultiReadExclusiveWriteSynchronizer TMultiReadExclusiveWriteSynchronizer;

			private static TMultiReadExclusiveWriteSynchronizer TMREWSync;
		}

		/// <summary>
		/// Field order that GetDateOrder derives from a short date format and ScanDate uses to
		/// assign the numbers it reads.
		/// </summary>
		internal enum DateOrder
		{
			doMDY,
			doDMY,
			doYMD
		}

		/// <summary>
		/// Wraps the string under test so MatchesBoolStr can receive it by reference together with
		/// the candidate array.
		/// </summary>
		internal struct BoolStrFrame
		{
			public string S;
		}

		/// <summary>
		/// Index 0 is the false text "0" and index 1 the true text "-1". BoolToStr uses them when
		/// UseBoolStrs is false.
		/// </summary>
		internal static readonly string[] DefaultBoolStrs;

		/// <summary>
		/// Milliseconds per day as a float, used to scale the time fraction in DateTimeToTimeStamp.
		/// IMSecsPerDay is the same count as an integer.
		/// </summary>
		internal static readonly float FMSecsPerDay;

		internal static readonly int IMSecsPerDay;

		internal static readonly FileAccess[] FileAccessModes;

		internal static readonly FileShare[] FileShareModes;

		internal static readonly SeekOrigin[] SeekOrigins;

		/// <summary>
		/// Stays null until InitLocaleOverride first runs. Once it is non-null, later calls to
		/// InitLocaleOverride do nothing.
		/// </summary>
		internal static CultureInfo OverrideUICulture;

		/// <summary>
		/// The order matters here. The arrays must exist before InitializeUnit fills them through
		/// GetFormatSettings, and the dependent class constructors run before InitializeUnit so
		/// their state is ready when it is used.
		/// </summary>
		static SysUtils()
		{
			RuntimeHelpers.RunClassConstructor(typeof(SysUtils).TypeHandle);
			ShortMonthNames = new string[12];
			LongMonthNames = new string[12];
			ShortDayNames = new string[7];
			LongDayNames = new string[7];
			// With the default of 50, a two-digit year is placed in the hundred years starting
			// fifty years before the current year.
			TwoDigitYearCenturyWindow = 50;
			ushort[][] array = new ushort[2][];
			array[0] = new ushort[]
			{
				31,
				28,
				31,
				30,
				31,
				30,
				31,
				31,
				30,
				31,
				30,
				31
			};
			array[1] = new ushort[]
			{
				31,
				29,
				31,
				30,
				31,
				30,
				31,
				31,
				30,
				31,
				30,
				31
			};
			MonthDays = array;
			HexDisplayPrefix = "$";
			EmptyStr = "";
			EmptyWideStr = "";
			Win32Platform = 0;
			Win32MajorVersion = 0;
			Win32MinorVersion = 0;
			Win32BuildNumber = 0;
			Win32CSDVersion = "";
			DefaultBoolStrs = new string[]
			{
				"0",
				"-1"
			};
			FMSecsPerDay = 8.64E+07f;
			IMSecsPerDay = 86400000;
			FileAccessModes = new FileAccess[]
			{
				FileAccess.Read,
				FileAccess.Write,
				FileAccess.ReadWrite
			};
			FileShareModes = new FileShare[]
			{
				FileShare.None,
				FileShare.None,
				FileShare.Read,
				FileShare.Write,
				FileShare.ReadWrite
			};
			SeekOrigins = new SeekOrigin[]
			{
				SeekOrigin.Begin,
				SeekOrigin.Current,
				SeekOrigin.End
			};
			OverrideUICulture = null;
			// Runs the constructors of the classes this unit calls during initialization, so
			// culture, platform and resource helpers are ready before InitializeUnit uses them.
			RuntimeHelpers.RunClassConstructor(typeof(System).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Windows).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Math).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(StrUtils).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(SysConst).TypeHandle);
			// Must come last, because it reads all the tables and arrays allocated above.
			InitializeUnit();
		}

		/// <summary>
		/// Returns Value unchanged unless it is infinite or NaN, in which case it throws
		/// OverflowException. The float formatting and time-stamp code use it to stop non-finite
		/// values before they reach logarithms or ToString.
		/// </summary>
		internal static double CheckFinite(double Value)
		{
			if (double.IsInfinity(Value) || double.IsNaN(Value))
			{
				throw new OverflowException();
			}
			return Value;
		}

		/// <summary>
		/// Always throws. The return statements after its calls in the StrTo* methods run only when
		/// no error was found.
		/// </summary>
		internal static void ConvertErrorFmt([In] string ResString, [In] params object[] Args)
		{
			throw new EConvertError(SysUtils.Format(ResString, Args));
		}

		/// <summary>
		/// A null string is screened out by the CompareStrings test, so callers get an empty string
		/// rather than null. Other strings are upper-cased with the current culture's rules.
		/// </summary>
		public static string UpperCase([In] string S)
		{
			if (System.CompareStrings(S, null) != 0)
			{
				return S.ToUpper();
			}
			return "";
		}

		/// <summary>
		/// loUserLocale upper-cases with the current culture. Any other option uses the invariant
		/// culture, so results do not change with the user's locale.
		/// </summary>
		public static string UpperCase([In] string S, TLocaleOptions LocaleOptions)
		{
			if (System.CompareStrings(S, null) != 0)
			{
				if (LocaleOptions == TLocaleOptions.loUserLocale)
				{
					return S.ToUpper();
				}
				return S.ToUpper(CultureInfo.InvariantCulture);
			}
			return "";
		}

		/// <summary>
		/// Compares character by character after upper-casing each character with the given
		/// culture, and returns the first difference between code units. Null counts as empty. If
		/// one string is a prefix of the other, a longer S1 returns exactly 1 and a longer S2
		/// returns the negative length difference. Example: "abc" against "ABD" gives 'C' minus 'D'
		/// = -1; "ab" against "abc" gives -1.
		/// </summary>
		internal static int InternalCompareText([In] string S1, [In] string S2, CultureInfo ACultureInfo)
		{
			int length1 = ((S1 == null) ? 0 : S1.Length);
			int length2 = ((S2 == null) ? 0 : S2.Length);
			for (int i = 1; i <= length1; i++)
			{
				if (i > length2)
				{
					return 1;
				}
				int difference = char.ToUpper(S1[i - 1], ACultureInfo) - char.ToUpper(S2[i - 1], ACultureInfo);
				if (difference != 0)
				{
					return difference;
				}
			}
			return length1 - length2;
		}

		/// <summary>
		/// Uses the current culture for upper-casing. The overload with LocaleOptions can pick the
		/// invariant culture instead.
		/// </summary>
		public static int CompareText([In] string S1, [In] string S2)
		{
			return SysUtils.InternalCompareText(S1, S2, CultureInfo.CurrentCulture);
		}

		public static int CompareText([In] string S1, [In] string S2, TLocaleOptions LocaleOptions)
		{
			if (LocaleOptions == TLocaleOptions.loUserLocale)
			{
				return SysUtils.InternalCompareText(S1, S2, CultureInfo.CurrentCulture);
			}
			return SysUtils.InternalCompareText(S1, S2, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// True exactly when CompareText finds no character difference and equal lengths under the
		/// chosen locale.
		/// </summary>
		public static bool SameText([In] string S1, [In] string S2, TLocaleOptions LocaleOptions)
		{
			return SysUtils.CompareText(S1, S2, LocaleOptions) == 0;
		}

		public static string WideLowerCase([In] string S)
		{
			if (System.CompareStrings(S, null) != 0)
			{
				return S.ToLower();
			}
			return "";
		}

		/// <summary>
		/// Delegates to string.Compare with ignoreCase, which compares by the current culture,
		/// unlike the code-unit difference that CompareText returns.
		/// </summary>
		public static int WideCompareText([In] string S1, [In] string S2)
		{
			return string.Compare(S1, S2, true);
		}

		/// <summary>
		/// Strips every character at or below the space character (control characters included)
		/// from both ends, using 1-based indexes. Null and all-blank input return an empty string.
		/// When nothing is trimmed, the same instance is returned without copying.
		/// </summary>
		public static string Trim([In] string S)
		{
			int length = ((S == null) ? 0 : S.Length);
			int last = length;
			int first = 1;
			while (first <= last && S[first - 1] <= ' ')
			{
				first++;
			}
			if (first > last)
			{
				return "";
			}
			// No lower bound is needed here, because the first loop stopped on a character above
			// space and this loop cannot pass it.
			while (S[last - 1] <= ' ')
			{
				last--;
			}
			if (first != 1 || last != length)
			{
				return System.CopyString(S, first, last - first + 1);
			}
			return S;
		}

		/// <summary>
		/// Same rule as Trim, applied only at the start. The copy runs with int.MaxValue as count,
		/// so it takes everything from the first kept character.
		/// </summary>
		public static string TrimLeft([In] string S)
		{
			int length = ((S == null) ? 0 : S.Length);
			int first = 1;
			while (first <= length && S[first - 1] <= ' ')
			{
				first++;
			}
			if (first > length)
			{
				return "";
			}
			if (first != 1)
			{
				return System.CopyString(S, first, int.MaxValue);
			}
			return S;
		}

		/// <summary>
		/// Walks back from the end past characters at or below space. An all-blank string leaves
		/// last at 0 and copies nothing.
		/// </summary>
		public static string TrimRight([In] string S)
		{
			int length = ((S == null) ? 0 : S.Length);
			int last = length;
			while (last > 0 && S[last - 1] <= ' ')
			{
				last--;
			}
			if (last != length)
			{
				return System.CopyString(S, 1, last);
			}
			return S;
		}

		/// <summary>
		/// Doubles each QuoteChar already in S, then wraps the result in QuoteChar. The scan runs
		/// from the end so that each insertion shifts only characters already visited. Example: a'b
		/// with ' becomes 'a''b'.
		/// </summary>
		public static string QuotedStr([In] string S, char QuoteChar)
		{
			StringBuilder stringBuilder = new StringBuilder(S);
			for (int i = stringBuilder.Length - 1; i >= 0; i--)
			{
				if (stringBuilder[i] == QuoteChar)
				{
					stringBuilder.Insert(i, QuoteChar);
				}
			}
			stringBuilder.Insert(0, QuoteChar);
			stringBuilder.Append(QuoteChar);
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Reverses QuotedStr from the 1-based position p, which must point at an opening
		/// QuoteChar; otherwise the result is empty and p is unchanged. Doubled quotes become
		/// single quotes, and p is left one past the closing quote. Example: 'it''s' with p = 1
		/// returns it's, with p = 8.
		/// </summary>
		public static string DequotedStr([In] string S, char QuoteChar, ref int p)
		{
			if (System.CompareStrings(S, "") != 0 && S[p - 1] == QuoteChar)
			{
				int length = ((S == null) ? 0 : S.Length);
				StringBuilder stringBuilder = new StringBuilder();
				bool finished = false;
				p++;
				int start = p;
				while (p <= length && !finished)
				{
					if (S[p - 1] == QuoteChar)
					{
						// A quote that is the last character, or that is not followed by another
						// quote, closes the string. A doubled quote keeps one copy and resumes
						// scanning after the pair.
						if (p == length || S[p + 1 - 1] != QuoteChar)
						{
							stringBuilder.Append(System.CopyString(S, start, p - start));
							finished = true;
						}
						else
						{
							p++;
							stringBuilder.Append(System.CopyString(S, start, p - start));
							start = p + 1;
						}
					}
					p++;
				}
				return stringBuilder.ToString();
			}
			return "";
		}

		/// <summary>
		/// With CRLF style, inserts a '\r' before every '\n' that lacks one. inserted tracks how
		/// far the builder has shifted from S. Example: "a\nb" finds '\n' at index 1, sees 'a'
		/// before it, and produces "a\r\nb". Any other style turns each "\r\n" into "\n".
		/// </summary>
		public static string AdjustLineBreaks([In] string S, [DefaultParameterValue(TTextLineBreakStyle.tlbsCRLF)] TTextLineBreakStyle Style)
		{
			if (Style == TTextLineBreakStyle.tlbsCRLF)
			{
				int inserted = 0;
				int index = System.Pos("\n", S) - 1;
				StringBuilder stringBuilder = new StringBuilder(S);
				while (index >= 0)
				{
					if (index == 0 || S[index - 1] != '\r')
					{
						stringBuilder.Insert(index + inserted, '\r');
						inserted++;
					}
					// index is 0-based, so index + 2 is the 1-based position just after the '\n'
					// that was found, where the search for the next one starts.
					index = StrUtils.PosEx("\n", S, index + 2) - 1;
				}
				return stringBuilder.ToString();
			}
			return SysUtils.StringReplace(S, "\r\n", "\n", TReplaceFlags.rfReplaceAll);
		}

		/// <summary>
		/// Releases the object through TObjectHelper.Free, then clears the caller's reference so it
		/// cannot be used again.
		/// </summary>
		public static void FreeAndNil(ref object Obj)
		{
			TObjectHelper.Free(Obj);
			Obj = null;
		}

		/// <summary>
		/// Accepts an ASCII letter or underscore first, then ASCII letters, digits and underscores,
		/// plus dots when AllowDots is true. Empty or null input, and any non-ASCII character,
		/// fails. The range tests rely on ASCII order: ':' follows '9', '[' follows 'Z' and '{'
		/// follows 'z'.
		/// </summary>
		public static bool IsValidIdent([In] string Ident, [DefaultParameterValue(false)] bool AllowDots)
		{
			int length = ((Ident == null) ? 0 : Ident.Length);
			if (length == 0)
			{
				return false;
			}
			char first = Ident[0];
			if (!(first >= 'A' && (first < '[' || first == '_' || (first >= 'a' && first < '{'))))
			{
				return false;
			}
			if (AllowDots)
			{
				for (int i = 2; i <= length; i++)
				{
					char c = Ident[i - 1];
					if (c != '.' && (c < '0' || (c >= ':' && (c < 'A' || (c >= '[' && c != '_' && (c < 'a' || c >= '{'))))))
					{
						return false;
					}
				}
			}
			else
			{
				for (int i = 2; i <= length; i++)
				{
					char c = Ident[i - 1];
					if (c < '0' || (c >= ':' && (c < 'A' || (c >= '[' && c != '_' && (c < 'a' || c >= '{')))))
					{
						return false;
					}
				}
			}
			return true;
		}

		public static string IntToStr(int Value)
		{
			return Convert.ToString(Value);
		}

		/// <summary>
		/// Goes through FormatBuf with "%.*x": the '*' takes Digits as the minimum digit count and
		/// Value as the argument, which becomes the .NET spec {0:X4} when Digits is 4. Example: 255
		/// with 4 digits gives "00FF".
		/// </summary>
		public static string IntToHex(long Value, int Digits)
		{
			string result = null;
			SysUtils.FmtStr(ref result, "%.*x", new object[]
			{
				Digits,
				Value
			});
			return result;
		}

		/// <summary>
		/// ValInt32 reports a nonzero code when S is not a valid integer. The code then raises
		/// EConvertError with the SInvalidInteger message built around S.
		/// </summary>
		public static int StrToInt([In] string S)
		{
			int code = 0;
			int result = System.ValInt32(S, ref code);
			if (code != 0)
			{
				SysUtils.ConvertErrorFmt(System.LoadTypeResString(typeof(SysConst), "Borland.Vcl.SysConst:SInvalidInteger"), new object[]
				{
					S
				});
			}
			return result;
		}

		/// <summary>
		/// Returns Default for any string that TryStrToInt rejects.
		/// </summary>
		public static int StrToIntDef([In] string S, int Default)
		{
			int result;
			if (!SysUtils.TryStrToInt(S, out result))
			{
				result = Default;
			}
			return result;
		}

		/// <summary>
		/// Value receives whatever ValInt32 produced, even when the method returns false. Only the
		/// return value says whether the parse succeeded.
		/// </summary>
		public static bool TryStrToInt([In] string S, out int Value)
		{
			int code = 0;
			Value = System.ValInt32(S, ref code);
			return code == 0;
		}

		public static bool TryStrToLongWord([In] string S, out uint Value)
		{
			int code = 0;
			Value = System.ValUInt32(S, ref code);
			return code == 0;
		}

		public static long StrToInt64([In] string S)
		{
			int code = 0;
			long result = System.ValInt64(S, ref code);
			if (code != 0)
			{
				SysUtils.ConvertErrorFmt(System.LoadTypeResString(typeof(SysConst), "Borland.Vcl.SysConst:SInvalidInteger"), new object[]
				{
					S
				});
			}
			return result;
		}

		public static bool TryStrToInt64([In] string S, out long Value)
		{
			int code = 0;
			Value = System.ValInt64(S, ref code);
			return code == 0;
		}

		public static ulong StrToUInt64([In] string S)
		{
			int code = 0;
			ulong result = System.ValUInt64(S, ref code);
			if (code != 0)
			{
				SysUtils.ConvertErrorFmt(System.LoadTypeResString(typeof(SysConst), "Borland.Vcl.SysConst:SInvalidInteger"), new object[]
				{
					S
				});
			}
			return result;
		}

		public static bool TryStrToUInt64([In] string S, out ulong Value)
		{
			int code = 0;
			Value = System.ValUInt64(S, ref code);
			return code == 0;
		}

		/// <summary>
		/// Searches in searchText but copies output from remainder. For rfIgnoreCase both the text
		/// and the pattern are upper-cased for searching only, so the original casing of S
		/// survives. The two strings are cut by the same offsets on each pass, which keeps them
		/// aligned. Example: "aXbxc", "x" to "-", with ignore case and replace all, gives "a-b-c".
		/// Without rfReplaceAll only the first match is replaced.
		/// </summary>
		public static string StringReplace([In] string S, [In] string OldPattern, [In] string NewPattern, TReplaceFlags Flags)
		{
			string searchText;
			string pattern;
			if ((Flags & TReplaceFlags.rfIgnoreCase) != 0)
			{
				searchText = ((System.CompareStrings(S, null) != 0) ? S.ToUpper() : "");
				pattern = ((System.CompareStrings(OldPattern, null) != 0) ? OldPattern.ToUpper() : "");
			}
			else
			{
				searchText = S;
				pattern = OldPattern;
			}
			string remainder = S;
			StringBuilder stringBuilder = new StringBuilder();
			while (System.CompareStrings(searchText, "") != 0)
			{
				int offset = System.Pos(pattern, searchText);
				if (offset == 0)
				{
					stringBuilder.Append(remainder);
					break;
				}
				stringBuilder.Append(remainder, 0, offset - 1);
				stringBuilder.Append(NewPattern);
				// Skips past the matched text in the original-case string, measured by
				// OldPattern's length, before the next search.
				remainder = System.CopyString(remainder, offset + ((OldPattern == null) ? 0 : OldPattern.Length), int.MaxValue);
				if ((Flags & TReplaceFlags.rfReplaceAll) == 0)
				{
					stringBuilder.Append(remainder);
					break;
				}
				searchText = System.CopyString(searchText, offset + ((pattern == null) ? 0 : pattern.Length), int.MaxValue);
			}
			return stringBuilder.ToString();
		}

		/// <summary>
		/// If either global array is null or empty, it is replaced by a two-element array holding
		/// the full word and its first letter: "True" and "T", or "False" and "F". Non-empty arrays
		/// are left as they are.
		/// </summary>
		internal static void VerifyBoolStrArray()
		{
			if (((SysUtils.TrueBoolStrs != null) ? SysUtils.TrueBoolStrs.Length : 0) == 0)
			{
				string[] oldStrs = SysUtils.TrueBoolStrs;
				string[] newStrs = new string[2];
				if (oldStrs != null)
				{
					int count;
					if ((count = oldStrs.Length) > 2)
					{
						count = 2;
					}
					if (count > 0)
					{
						Array.Copy(oldStrs, newStrs, count);
					}
				}
				SysUtils.TrueBoolStrs = newStrs;
				SysUtils.TrueBoolStrs[0] = "True";
				SysUtils.TrueBoolStrs[1] = System.CharToString("True"[0]);
			}
			if (((SysUtils.FalseBoolStrs != null) ? SysUtils.FalseBoolStrs.Length : 0) == 0)
			{
				string[] oldStrs = SysUtils.FalseBoolStrs;
				string[] newStrs = new string[2];
				if (oldStrs != null)
				{
					int count;
					if ((count = oldStrs.Length) > 2)
					{
						count = 2;
					}
					if (count > 0)
					{
						Array.Copy(oldStrs, newStrs, count);
					}
				}
				SysUtils.FalseBoolStrs = newStrs;
				SysUtils.FalseBoolStrs[0] = "False";
				SysUtils.FalseBoolStrs[1] = System.CharToString("False"[0]);
			}
		}

		public static bool StrToBool([In] string S, [DefaultParameterValue(false)] bool StrOnlyTest)
		{
			bool result;
			if (!SysUtils.TryStrToBool(S, out result, StrOnlyTest))
			{
				SysUtils.ConvertErrorFmt(System.LoadTypeResString(typeof(SysConst), "Borland.Vcl.SysConst:SInvalidBoolean"), new object[]
				{
					S
				});
			}
			return result;
		}

		internal static bool MatchesBoolStr([In] ref BoolStrFrame Frame, [In] params string[] aArray)
		{
			bool result = false;
			int count = ((aArray == null) ? 0 : aArray.Length);
			for (int i = 0; i < count; i++)
			{
				string s = Frame.S;
				if (SysUtils.WideCompareText(s, aArray[i]) == 0)
				{
					result = true;
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Unless StrOnlyTest is set, numbers are tried first: any value that parses as a nonzero
		/// float is true, so "2.5" is true and "0" is false. Otherwise S must equal, ignoring case,
		/// an entry of TrueBoolStrs or FalseBoolStrs, checked in that order. When nothing matches,
		/// the method returns false and Value is false.
		/// </summary>
		public static bool TryStrToBool([In] string S, out bool Value, [DefaultParameterValue(false)] bool StrOnlyTest)
		{
			BoolStrFrame frame;
			frame.S = S;
			Value = false;
			bool result;
			if (!StrOnlyTest)
			{
				double number;
				result = SysUtils.TryStrToFloat(frame.S, out number);
				if (result)
				{
					Value = (number != 0.0);
					return result;
				}
			}
			SysUtils.VerifyBoolStrArray();
			result = SysUtils.MatchesBoolStr(ref frame, SysUtils.TrueBoolStrs);
			if (result)
			{
				Value = true;
			}
			else
			{
				result = SysUtils.MatchesBoolStr(ref frame, SysUtils.FalseBoolStrs);
				if (result)
				{
					Value = false;
				}
			}
			return result;
		}

		/// <summary>
		/// UseBoolStrs returns the first entry of the true or false array, after defaults are
		/// ensured. Otherwise true gives "-1" and false gives "0".
		/// </summary>
		public static string BoolToStr(bool B, [DefaultParameterValue(false)] bool UseBoolStrs)
		{
			if (UseBoolStrs)
			{
				SysUtils.VerifyBoolStrArray();
				if (B)
				{
					return SysUtils.TrueBoolStrs[0];
				}
				return SysUtils.FalseBoolStrs[0];
			}
			else
			{
				if (B)
				{
					return SysUtils.DefaultBoolStrs[1];
				}
				return SysUtils.DefaultBoolStrs[0];
			}
		}

		public static string Format([In] string Format, [In] params object[] Args)
		{
			string result = null;
			SysUtils.FmtStr(ref result, Format, Args);
			return result;
		}

		/// <summary>
		/// Starts the builder at twice the format length as a capacity estimate. The formatting
		/// itself, with the separators and currency settings of this unit, happens in FormatBuf.
		/// </summary>
		public static void FmtStr(ref string Result, [In] string Format, [In] params object[] Args)
		{
			StringBuilder stringBuilder = new StringBuilder(((Format == null) ? 0 : Format.Length) * 2);
			SysUtils.FormatBuf(ref stringBuilder, Format, (uint)((Format == null) ? 0 : Format.Length), Args);
			Result = stringBuilder.ToString();
		}

		/// <summary>
		/// Copies the unit's separators into a writable NumberFormatInfo, and with
		/// AdjustCurrencyFormat also the currency symbol and the positive and negative patterns.
		/// Callers pass a clone of the culture's info, so the thread culture itself is never
		/// changed.
		/// </summary>
		internal static void AdjustFormatProvider(NumberFormatInfo AFormat, bool AdjustCurrencyFormat)
		{
			if (System.CompareStrings(AFormat.CurrencyDecimalSeparator, SysUtils.DecimalSeparator) != 0)
			{
				AFormat.CurrencyDecimalSeparator = SysUtils.DecimalSeparator;
			}
			if (System.CompareStrings(AFormat.CurrencyGroupSeparator, SysUtils.ThousandSeparator) != 0)
			{
				AFormat.CurrencyGroupSeparator = SysUtils.ThousandSeparator;
			}
			if (System.CompareStrings(AFormat.NumberDecimalSeparator, SysUtils.DecimalSeparator) != 0)
			{
				AFormat.NumberDecimalSeparator = SysUtils.DecimalSeparator;
			}
			if (System.CompareStrings(AFormat.NumberGroupSeparator, SysUtils.ThousandSeparator) != 0)
			{
				AFormat.NumberGroupSeparator = SysUtils.ThousandSeparator;
			}
			if (AdjustCurrencyFormat)
			{
				if (System.CompareStrings(AFormat.CurrencySymbol, SysUtils.CurrencyString) != 0)
				{
					AFormat.CurrencySymbol = SysUtils.CurrencyString;
				}
				if (AFormat.CurrencyPositivePattern != SysUtils.CurrencyFormat)
				{
					AFormat.CurrencyPositivePattern = SysUtils.CurrencyFormat;
				}
				if (AFormat.CurrencyNegativePattern != SysUtils.NegCurrFormat)
				{
					AFormat.CurrencyNegativePattern = SysUtils.NegCurrFormat;
				}
			}
		}

		/// <summary>
		/// Clones the current culture's number format and applies every global, currency fields
		/// included, before the provider overload formats.
		/// </summary>
		public static uint FormatBuf(ref StringBuilder Buffer, [In] string Format, uint FmtLen, [In] params object[] Args)
		{
			NumberFormatInfo NumberFormat = (Thread.CurrentThread.CurrentCulture.NumberFormat.Clone() as NumberFormatInfo);
			SysUtils.AdjustFormatProvider(NumberFormat, true);
			return SysUtils.FormatBuf(ref Buffer, Format, FmtLen, Args, NumberFormat);
		}

		internal static void RaiseInvalidFormat()
		{
			throw new FormatException(System.LoadTypeResString(typeof(System), "Borland.Delphi.System:SInvalidFormatString"));
		}

		/// <summary>
		/// Translates each % specifier into a .NET composite spec that always begins with {0, and
		/// formats the selected argument alone, so index 0 always names it. Supported forms are
		/// [index:][-][width|*][.precision|*]type. Text outside specifiers is copied as is, and
		/// "%%" gives one '%'. The return value is the builder's total length, including any text
		/// it held before the call.
		/// </summary>
		public static uint FormatBuf(ref StringBuilder Buffer, [In] string Format, uint FmtLen, [In] object[] Args, IFormatProvider Provider)
		{
			int position = 1;
			StringBuilder spec = new StringBuilder();
			int length = ((Format == null) ? 0 : Format.Length);
			int argIndex = 0;
			while (position <= length)
			{
				if (Format[position - 1] == '%')
				{
					position++;
					if (position > length)
					{
						// A lone '%' at the end of the format is dropped without an error.
						break;
					}
					if (Format[position - 1] == '%')
					{
						Buffer.Append(Format[position - 1]);
						position++;
						continue;
					}
					spec.Length = 0;
					spec.Append("{0,");
					if (Format[position - 1] == '-')
					{
						spec.Append('-');
						position++;
					}
					// '*' takes the width from the next argument and advances argIndex past it.
					if (Format[position - 1] == '*')
					{
						spec.Append(Args[argIndex]);
						argIndex++;
						position++;
					}
					else
					{
						// The digit loops stop one short of the end, so the last character is
						// always left to be read as the type letter.
						while (position < length && char.IsDigit(Format[position - 1]))
						{
							spec.Append(Format[position - 1]);
							position++;
						}
					}
					if (position > length)
					{
						SysUtils.RaiseInvalidFormat();
					}
					// A colon means the digits just read were an argument index, not a width. They
					// become argIndex and the spec is cut back to "{0,". Example: "%1:s" selects
					// Args[1]. With no digits before the colon, the index resets to 0.
					if (Format[position - 1] == ':')
					{
						position++;
						if (spec.Length > 3)
						{
							string indexText = spec.ToString(3, spec.Length - 3);
							argIndex = int.Parse(indexText);
							spec.Length = 3;
						}
						else
						{
							argIndex = 0;
						}
						if (Format[position - 1] == '-')
						{
							spec.Append('-');
							position++;
						}
						if (Format[position - 1] == '*')
						{
							spec.Append(Args[argIndex]);
							argIndex++;
							position++;
						}
						else
						{
							while (position < length && char.IsDigit(Format[position - 1]))
							{
								spec.Append(Format[position - 1]);
								position++;
							}
						}
					}
					// Drops the comma when no width was written, so "{0," becomes "{0" before the
					// colon is added.
					if (spec.Length == 3)
					{
						spec.Length = 2;
					}
					if (position > length)
					{
						SysUtils.RaiseInvalidFormat();
					}
					uint precision;
					int precisionLength;
					if (Format[position - 1] == '.')
					{
						position++;
						if (Format[position - 1] == '*')
						{
							precision = Convert.ToUInt32(Args[argIndex]);
							precisionLength = -1;
							argIndex++;
							position++;
						}
						else
						{
							// For literal precision digits, precision stores their 0-based start
							// in Format and precisionLength their count, and the digits are later
							// copied straight from Format. For '*', the precision value itself is
							// stored and precisionLength is set to -1 to mark it.
							precision = (uint)(position - 1);
							while (position < length && char.IsDigit(Format[position - 1]))
							{
								position++;
							}
							precisionLength = position - (int)precision - 1;
						}
					}
					else
					{
						precision = 0u;
						precisionLength = 0;
					}
					spec.Append(':');
					// d and u map to .NET 'd', e/f/g/n keep their letter, x and p map to
					// hexadecimal 'X', and m maps to currency 'c'. s adds no type letter. Any
					// other letter raises FormatException.
					switch (Format[position - 1])
					{
					case 'D':
					case 'U':
					case 'd':
					case 'u':
						spec.Append('d');
						break;
					case 'E':
					case 'F':
					case 'G':
					case 'N':
					case 'e':
					case 'f':
					case 'g':
					case 'n':
						spec.Append(Format[position - 1]);
						break;
					case 'X':
					case 'x':
						spec.Append('X');
						break;
					case 'M':
					case 'm':
						spec.Append('c');
						break;
					case 'P':
					case 'p':
						spec.Append('X');
						break;
					case 'S':
					case 's':
						break;
					default:
						SysUtils.RaiseInvalidFormat();
						break;
					}
					if (precisionLength > 0)
					{
						spec.Append(Format, (int)precision, precisionLength);
					}
					else if (precisionLength < 0)
					{
						spec.Append(precision);
					}
					spec.Append('}');
					// Pointer arguments are converted to a 32-bit or 64-bit integer to match the
					// process's pointer size, so that hexadecimal and decimal specs can format
					// them.
					if (!(Args[argIndex] is IntPtr))
					{
						Buffer.AppendFormat(Provider, spec.ToString(), new object[]
						{
							Args[argIndex]
						});
					}
					else if (IntPtr.Size == 4)
					{
						Buffer.AppendFormat(Provider, spec.ToString(), new object[]
						{
							((IntPtr)Args[argIndex]).ToInt32()
						});
					}
					else
					{
						Buffer.AppendFormat(Provider, spec.ToString(), new object[]
						{
							((IntPtr)Args[argIndex]).ToInt64()
						});
					}
					argIndex++;
				}
				else
				{
					Buffer.Append(Format[position - 1]);
				}
				position++;
			}
			return (uint)Buffer.Length;
		}

		/// <summary>
		/// Accepts the same text as TryStrToFloat and raises EConvertError with the SInvalidFloat
		/// message when that fails.
		/// </summary>
		[return: Extended]
		public static double StrToFloat([In] string S)
		{
			double result;
			if (!SysUtils.TryStrToFloat(S, out result))
			{
				SysUtils.ConvertErrorFmt(System.LoadTypeResString(typeof(SysConst), "Borland.Vcl.SysConst:SInvalidFloat"), new object[]
				{
					S
				});
			}
			return result;
		}

		/// <summary>
		/// Parses with the unit's decimal and thousands separators applied to a clone of the
		/// culture's number format. The currency fields are not needed for parsing.
		/// </summary>
		public static bool TryStrToFloat([In] string S, out double Value)
		{
			NumberFormatInfo NumberFormat = (Thread.CurrentThread.CurrentCulture.NumberFormat.Clone() as NumberFormatInfo);
			SysUtils.AdjustFormatProvider(NumberFormat, false);
			return SysUtils.TryStrToFloat(S, out Value, NumberFormat);
		}

		/// <summary>
		/// NumberStyles.Float allows surrounding white space, a leading sign, a decimal point and
		/// an exponent, but no thousands separators.
		/// </summary>
		public static bool TryStrToFloat([In] string S, out double Value, IFormatProvider Provider)
		{
			return double.TryParse(S, NumberStyles.Float, Provider, out Value);
		}

		public static bool TryStrToCurr([In] string S, out Currency Value)
		{
			NumberFormatInfo NumberFormat = (Thread.CurrentThread.CurrentCulture.NumberFormat.Clone() as NumberFormatInfo);
			SysUtils.AdjustFormatProvider(NumberFormat, false);
			return SysUtils.TryStrToCurr(S, out Value, NumberFormat);
		}

		public static bool TryStrToCurr([In] string S, out Currency Value, IFormatProvider Provider)
		{
			return Currency.TryParse(S, NumberStyles.Float, Provider, out Value);
		}

		/// <summary>
		/// Places CurrSymbol before or after Value, with or without a space, for codes 0 to 3 in
		/// .NET CurrencyPositivePattern order: "$n", "n$", "$ n", "n $". Any other code returns
		/// null.
		/// </summary>
		public static string AddCurrencySymbol([In] string Value, [In] string CurrSymbol, byte CurrFormat)
		{
			string result;
			switch (CurrFormat)
			{
			case 0:
				result = SysUtils.Format("%s%s", new object[]
				{
					CurrSymbol,
					Value
				});
				break;
			case 1:
				result = SysUtils.Format("%s%s", new object[]
				{
					Value,
					CurrSymbol
				});
				break;
			case 2:
				result = SysUtils.Format("%s %s", new object[]
				{
					CurrSymbol,
					Value
				});
				break;
			case 3:
				result = SysUtils.Format("%s %s", new object[]
				{
					Value,
					CurrSymbol
				});
				break;
			default:
				result = null;
				break;
			}
			return result;
		}

		/// <summary>
		/// Takes the symbol and pattern from the provider's NumberFormatInfo when it has one,
		/// otherwise from CurrencyString and CurrencyFormat.
		/// </summary>
		public static string AddCurrencySymbol([In] string Value, IFormatProvider Provider)
		{
			NumberFormatInfo numberFormatInfo = (Provider == null) ? null : (Provider.GetFormat(typeof(NumberFormatInfo)) as NumberFormatInfo);
			if (numberFormatInfo != null)
			{
				return SysUtils.AddCurrencySymbol(Value, numberFormatInfo.CurrencySymbol, (byte)numberFormatInfo.CurrencyPositivePattern);
			}
			return SysUtils.AddCurrencySymbol(Value, SysUtils.CurrencyString, SysUtils.CurrencyFormat);
		}

		/// <summary>
		/// Wraps an unsigned Value in one of the sixteen .NET CurrencyNegativePattern layouts,
		/// adding either a minus sign or parentheses. Example: code 8 gives "-n $" and code 14
		/// gives "($ n)". Callers pass the absolute value, because the sign comes from the layout.
		/// Codes above 15 return null.
		/// </summary>
		public static string AddNegCurrencySymbol([In] string Value, [In] string CurrSymbol, byte CurrFormat)
		{
			string result;
			switch (CurrFormat)
			{
			case 0:
				result = SysUtils.Format("(%s%s)", new object[]
				{
					CurrSymbol,
					Value
				});
				break;
			case 1:
				result = SysUtils.Format("-%s%s", new object[]
				{
					CurrSymbol,
					Value
				});
				break;
			case 2:
				result = SysUtils.Format("%s-%s", new object[]
				{
					CurrSymbol,
					Value
				});
				break;
			case 3:
				result = SysUtils.Format("%s%s-", new object[]
				{
					CurrSymbol,
					Value
				});
				break;
			case 4:
				result = SysUtils.Format("(%s%s)", new object[]
				{
					Value,
					CurrSymbol
				});
				break;
			case 5:
				result = SysUtils.Format("-%s%s", new object[]
				{
					Value,
					CurrSymbol
				});
				break;
			case 6:
				result = SysUtils.Format("%s-%s", new object[]
				{
					Value,
					CurrSymbol
				});
				break;
			case 7:
				result = SysUtils.Format("%s%s-", new object[]
				{
					Value,
					CurrSymbol
				});
				break;
			case 8:
				result = SysUtils.Format("-%s %s", new object[]
				{
					Value,
					CurrSymbol
				});
				break;
			case 9:
				result = SysUtils.Format("-%s %s", new object[]
				{
					CurrSymbol,
					Value
				});
				break;
			case 10:
				result = SysUtils.Format("%s %s-", new object[]
				{
					Value,
					CurrSymbol
				});
				break;
			case 11:
				result = SysUtils.Format("%s %s-", new object[]
				{
					CurrSymbol,
					Value
				});
				break;
			case 12:
				result = SysUtils.Format("%s -%s", new object[]
				{
					CurrSymbol,
					Value
				});
				break;
			case 13:
				result = SysUtils.Format("%s- %s", new object[]
				{
					Value,
					CurrSymbol
				});
				break;
			case 14:
				result = SysUtils.Format("(%s %s)", new object[]
				{
					CurrSymbol,
					Value
				});
				break;
			case 15:
				result = SysUtils.Format("(%s %s)", new object[]
				{
					Value,
					CurrSymbol
				});
				break;
			default:
				result = null;
				break;
			}
			return result;
		}

		/// <summary>
		/// Same fallback rule as the positive overload, but reads CurrencyNegativePattern or
		/// NegCurrFormat.
		/// </summary>
		public static string AddNegCurrencySymbol([In] string Value, IFormatProvider Provider)
		{
			NumberFormatInfo numberFormatInfo = (Provider == null) ? null : (Provider.GetFormat(typeof(NumberFormatInfo)) as NumberFormatInfo);
			if (numberFormatInfo != null)
			{
				return SysUtils.AddNegCurrencySymbol(Value, numberFormatInfo.CurrencySymbol, (byte)numberFormatInfo.CurrencyNegativePattern);
			}
			return SysUtils.AddNegCurrencySymbol(Value, SysUtils.CurrencyString, SysUtils.NegCurrFormat);
		}

		/// <summary>
		/// Formats with the culture's number format overridden by the globals, currency fields
		/// included, so ffCurrency uses CurrencyString and NegCurrFormat.
		/// </summary>
		public static string FloatToStrF([Extended] double Value, TFloatFormat Format, int Precision, int Digits)
		{
			NumberFormatInfo NumberFormat = (Thread.CurrentThread.CurrentCulture.NumberFormat.Clone() as NumberFormatInfo);
			SysUtils.AdjustFormatProvider(NumberFormat, true);
			return SysUtils.FloatToStrF(Value, Format, Precision, Digits, NumberFormat);
		}

		/// <summary>
		/// Builds a .NET custom pattern from Format, Precision (significant digits) and Digits
		/// (decimals). ffExponent always uses scientific form. The other formats switch to
		/// scientific form when the value's decimal exponent is too large in size; otherwise they
		/// use a fixed-point pattern and may add padding zeros and currency symbols afterwards.
		/// </summary>
		public static string FloatToStrF([Extended] double Value, TFloatFormat Format, int Precision, int Digits, IFormatProvider Provider)
		{
			bool useExponent = true;
			int decimals = Digits;
			string fmt = "";
			if (Format == TFloatFormat.ffExponent)
			{
				if (Digits <= 0)
				{
					Digits = 1;
				}
				// Precision 4 gives "0.000E+0": one integer digit, three decimals and an exponent
				// that always shows its sign.
				fmt = "0." + System.StringOfChar('0', Precision - 1) + "E+0";
			}
			else
			{
				double magnitude;
				if (Value == 0.0)
				{
					magnitude = 0.0;
				}
				else
				{
					// The absolute value of log10 is used, so both very large and very small
					// values count as far from 1. Zero is handled above because its logarithm is
					// infinite.
					magnitude = SysUtils.CheckFinite(global::System.Math.Abs(global::System.Math.Log10(SysUtils.CheckFinite(global::System.Math.Abs(Value)))));
				}
				// Example: Value 1e9 with Precision 7 has magnitude 9, which is at least 7, so the
				// pattern is "0.######E-0". Trailing decimals are optional, and the exponent shows
				// a sign only when it is negative.
				if (magnitude >= Precision)
				{
					fmt = "0." + System.StringOfChar('#', Precision - 1) + "E-0";
				}
				else
				{
					useExponent = false;
					// decimals is the number of significant digits left after the integer part.
					// Example: 1234.5 with Precision 7 gives 7 - 3 - 1 = 3. ffGeneral then uses
					// "0.###" for "1234.5", ffFixed with Digits 2 narrows this to "0.00" for
					// "1234.50", and ffNumber adds grouping, "#,0.00", for "1,234.50".
					decimals = (int)(Precision - System.Trunc(magnitude) - 1L);
					if (Format == TFloatFormat.ffGeneral)
					{
						fmt = System.StringOfChar('#', decimals);
						Digits = decimals;
					}
					else
					{
						if (Digits < decimals)
						{
							decimals = Digits;
						}
						fmt = System.StringOfChar('0', decimals);
					}
					if (Format == TFloatFormat.ffNumber || Format == TFloatFormat.ffCurrency)
					{
						fmt = "#,0." + fmt;
					}
					else
					{
						fmt = "0." + fmt;
					}
				}
			}
			string text;
			// Only a negative ffCurrency value in fixed-point form is formatted from its
			// magnitude, because AddNegCurrencySymbol supplies the sign later. All other cases
			// keep Value's own sign.
			if (useExponent || Value >= 0.0 || Format != TFloatFormat.ffCurrency)
			{
				text = Value.ToString(fmt, Provider);
			}
			else
			{
				double d = SysUtils.CheckFinite(-Value);
				text = d.ToString(fmt, Provider);
			}
			if (!useExponent)
			{
				// If Digits asks for more decimals than the precision allows, zeros are appended.
				// When decimals is 0 the pattern prints no decimal separator, so one is added
				// first. Example: 123456.0, Precision 7, ffFixed, Digits 3 gives decimals 1 and
				// "123456.0", then "00" is appended for "123456.000".
				if (Digits > decimals)
				{
					if (decimals == 0)
					{
						text = text + SysUtils.DecimalSeparator + System.StringOfChar('0', Digits - decimals);
					}
					else
					{
						text += System.StringOfChar('0', Digits - decimals);
					}
				}
				if (Format == TFloatFormat.ffCurrency)
				{
					if (Value >= 0.0)
					{
						text = SysUtils.AddCurrencySymbol(text, Provider);
					}
					else
					{
						text = SysUtils.AddNegCurrencySymbol(text, Provider);
					}
				}
			}
			return text;
		}

		public static string CurrToStrF(Currency Value, TFloatFormat Format, int Digits)
		{
			NumberFormatInfo NumberFormat = (Thread.CurrentThread.CurrentCulture.NumberFormat.Clone() as NumberFormatInfo);
			SysUtils.AdjustFormatProvider(NumberFormat, true);
			return SysUtils.CurrToStrF(Value, Format, Digits, NumberFormat);
		}

		/// <summary>
		/// Formats a Currency value with patterns built from Digits. The currency and number
		/// formats group thousands, and for currency the sign is moved into the negative currency
		/// layout. Format values not handled here return null.
		/// </summary>
		public static string CurrToStrF(Currency Value, TFloatFormat Format, int Digits, IFormatProvider Provider)
		{
			string text;
			switch (Format)
			{
			case TFloatFormat.ffExponent:
				if (Digits <= 0)
				{
					Digits = 1;
				}
				// Eighteen fixed mantissa decimals, with Digits as the minimum number of exponent
				// digits; Digits at or below 0 is raised to 1.
				text = Value.ToString("0." + System.StringOfChar('0', 18) + "E+" + System.StringOfChar('0', Digits), Provider);
				break;
			case TFloatFormat.ffGeneral:
				text = Value.ToString(Value.GeneralFormatString(), Provider);
				break;
			case TFloatFormat.ffFixed:
				text = Value.ToString("0." + System.StringOfChar('0', Digits), Provider);
				break;
			default:
				if (Format == TFloatFormat.ffCurrency || Format == TFloatFormat.ffNumber)
				{
					// Negative currency amounts are formatted from their magnitude so that
					// AddNegCurrencySymbol can add the sign in the configured layout.
					Currency value = Value;
					if (Format == TFloatFormat.ffCurrency && Value < 0)
					{
						value = -Value;
					}
					text = value.ToString("#,0." + System.StringOfChar('0', Digits), Provider);
					if (Format == TFloatFormat.ffCurrency)
					{
						if (Value >= 0)
						{
							text = SysUtils.AddCurrencySymbol(text, Provider);
						}
						else
						{
							text = SysUtils.AddNegCurrencySymbol(text, Provider);
						}
					}
				}
				else
				{
					text = null;
				}
				break;
			}
			return text;
		}

		/// <summary>
		/// Splits a TDateTime into a whole-day count, moved by the 693594 offset that
		/// TimeStampToDateTime removes, and the milliseconds since midnight. The fraction is scaled
		/// by FMSecsPerDay and rounded by Convert.ToInt32, which rounds halves to even. A negative
		/// time fraction is stored as its absolute value.
		/// </summary>
		public static TTimeStamp DateTimeToTimeStamp(TDateTime ADateTime)
		{
			TTimeStamp result;
			result.Date = (int)(TDateTime.op_Trunc(ADateTime) + 693594L);
			double milliseconds = SysUtils.CheckFinite((double)ADateTime.Time() * SysUtils.FMSecsPerDay);
			result.Time = Convert.ToInt32(milliseconds);
			if (result.Time < 0)
			{
				result.Time = -result.Time;
			}
			return result;
		}

		/// <summary>
		/// Rejects a negative Time or a Date below 1 by raising EConvertError with both fields in
		/// the message. No upper limit is placed on Time here.
		/// </summary>
		internal static void ValidateTimeStamp([In] TTimeStamp ATimeStamp)
		{
			if (ATimeStamp.Time < 0 || ATimeStamp.Date <= 0)
			{
				SysUtils.ConvertErrorFmt(System.LoadTypeResString(typeof(SysConst), "Borland.Vcl.SysConst:SInvalidTimeStamp"), new object[]
				{
					ATimeStamp.Date,
					ATimeStamp.Time
				});
			}
		}

		/// <summary>
		/// Undoes DateTimeToTimeStamp: removes the day offset, then adds the milliseconds as a
		/// fraction of a day, or subtracts them when the day value is negative.
		/// </summary>
		public static TDateTime TimeStampToDateTime([In] TTimeStamp ATimeStamp)
		{
			SysUtils.ValidateTimeStamp(ATimeStamp);
			TDateTime tDateTime = (TDateTime)(ATimeStamp.Date - 693594);
			if (tDateTime < 0.0)
			{
				tDateTime -= SysUtils.CheckFinite(ATimeStamp.Time / 86400000.0);
			}
			else
			{
				tDateTime += SysUtils.CheckFinite(ATimeStamp.Time / 86400000.0);
			}
			return tDateTime;
		}

		/// <summary>
		/// Performs no validation. Example: 90,000,000 ms gives Date 1 and Time 3,600,000. A
		/// negative input gives negative fields, which the validating methods reject.
		/// </summary>
		public static TTimeStamp MSecsToTimeStamp(long MSecs)
		{
			TTimeStamp result;
			result.Date = (int)(MSecs / 86400000L);
			result.Time = (int)(MSecs % 86400000L);
			return result;
		}

		/// <summary>
		/// Multiplies in 64-bit arithmetic, so large day counts do not overflow an int.
		/// </summary>
		public static long TimeStampToMSecs([In] TTimeStamp ATimeStamp)
		{
			SysUtils.ValidateTimeStamp(ATimeStamp);
			return ATimeStamp.Date * 86400000L + ATimeStamp.Time;
		}

		/// <summary>
		/// These four methods pass straight through to TDateTime, which does the range checks and
		/// the encoding.
		/// </summary>
		public static bool TryEncodeTime(ushort Hour, ushort Min, ushort Sec, ushort MSec, out TDateTime Time)
		{
			return TDateTime.TryEncodeTime(Hour, Min, Sec, MSec, out Time);
		}

		public static TDateTime EncodeTime(ushort Hour, ushort Min, ushort Sec, ushort MSec)
		{
			return TDateTime.EncodeTime(Hour, Min, Sec, MSec);
		}

		public static bool TryEncodeDate(ushort Year, ushort Month, ushort Day, out TDateTime Date)
		{
			return TDateTime.TryEncodeDate(Year, Month, Day, out Date);
		}

		public static TDateTime EncodeDate(ushort Year, ushort Month, ushort Day)
		{
			return TDateTime.EncodeDate(Year, Month, Day);
		}

		/// <summary>
		/// A value with no time part prints with ShortDateFormat only. Otherwise an empty format
		/// string goes to the formatter.
		/// </summary>
		public static string DateTimeToStr([In] TDateTime ADateTime)
		{
			string result = null;
			if (ADateTime.Time() == 0.0)
			{
				SysUtils.DateTimeToString(ref result, SysUtils.ShortDateFormat, ADateTime);
			}
			else
			{
				SysUtils.DateTimeToString(ref result, "", ADateTime);
			}
			return result;
		}

		/// <summary>
		/// For a date-only value, the provider's own short date pattern is preferred. It is
		/// converted to this unit's notation here and back to .NET by DateTimeToString. Without a
		/// DateTimeFormatInfo, ShortDateFormat is used.
		/// </summary>
		public static string DateTimeToStr([In] TDateTime ADateTime, IFormatProvider Provider)
		{
			string result = null;
			if (ADateTime.Time() == 0.0)
			{
				DateTimeFormatInfo dateTimeFormatInfo = null;
				if (Provider != null)
				{
					dateTimeFormatInfo = (Provider.GetFormat(typeof(DateTimeFormatInfo)) as DateTimeFormatInfo);
				}
				if (dateTimeFormatInfo != null)
				{
					SysUtils.DateTimeToString(ref result, SysUtils.ConvertClrDateTimeFormat(dateTimeFormatInfo.ShortDatePattern), ADateTime, Provider);
				}
				else
				{
					SysUtils.DateTimeToString(ref result, SysUtils.ShortDateFormat, ADateTime, Provider);
				}
			}
			else
			{
				SysUtils.DateTimeToString(ref result, "", ADateTime, Provider);
			}
			return result;
		}

		/// <summary>
		/// Skips only the space character, not tabs. Pos is 1-based and may end one past the
		/// string's end.
		/// </summary>
		internal static void ScanBlanks([In] string S, ref int Pos)
		{
			int position = Pos;
			while (position <= ((S == null) ? 0 : S.Length) && S[position - 1] == ' ')
			{
				position++;
			}
			Pos = position;
		}

		/// <summary>
		/// Reads decimal digits after skipping spaces, stopping once the value reaches 1000, so at
		/// most four digits are taken and the result stays below 10,000. Example: "12345" yields
		/// 1234, leaves the fifth digit and sets CharCount to 4. If no digit is found, it returns
		/// false and Number is unchanged, though Pos has moved past any spaces.
		/// </summary>
		internal static bool ScanNumber([In] string S, ref int Pos, ref ushort Number, ref byte CharCount)
		{
			bool result = false;
			CharCount = 0;
			SysUtils.ScanBlanks(S, ref Pos);
			int i = Pos;
			ushort value = 0;
			while (i <= ((S == null) ? 0 : S.Length) && char.IsDigit(S[i - 1]) && value < 1000)
			{
				value = (ushort)(value * 10 + (S[i - 1] - '0'));
				i++;
			}
			if (i > Pos)
			{
				CharCount = (byte)(i - Pos);
				Pos = i;
				Number = value;
				result = true;
			}
			return result;
		}

		/// <summary>
		/// An empty Symbol never matches. Otherwise the next Symbol-length slice after the spaces
		/// is compared without case, and Pos moves past it only on a match. Skipped spaces stay
		/// consumed even when the match fails.
		/// </summary>
		internal static bool ScanString([In] string S, ref int Pos, [In] string Symbol)
		{
			bool result = false;
			if (System.CompareStrings(Symbol, "") != 0)
			{
				SysUtils.ScanBlanks(S, ref Pos);
				string strB = System.CopyString(S, Pos, (Symbol == null) ? 0 : Symbol.Length);
				int comparison = SysUtils.WideCompareText(Symbol, strB);
				if (comparison == 0)
				{
					Pos = Pos + ((Symbol == null) ? 0 : Symbol.Length);
					result = true;
				}
			}
			return result;
		}

		/// <summary>
		/// The first letter that is D, M, Y or E, ignoring case, decides the order; a format with
		/// none of them gives month-day-year. Masking with 0xDF clears the lowercase bit of ASCII
		/// letters. Example: "dd/MM/yyyy" yields doDMY.
		/// </summary>
		internal static DateOrder GetDateOrder([In] string DateFormat)
		{
			DateOrder result = DateOrder.doMDY;
			int i = 1;
			while (i <= ((DateFormat == null) ? 0 : DateFormat.Length))
			{
				switch ((char)(DateFormat[i - 1] & 0xDF))
				{
				case 'E':
				case 'Y':
					return DateOrder.doYMD;
				case 'M':
					return DateOrder.doMDY;
				case 'D':
					return DateOrder.doDMY;
				}
				i++;
			}
			return result;
		}

		/// <summary>
		/// Reads two or three numbers separated by DateSeparator and assigns them to day, month and
		/// year in the order ShortDateFormat implies. A missing year means the current year. An
		/// optional trailing separator and spaces are consumed, and TryEncodeDate validates the
		/// result.
		/// </summary>
		internal static bool ScanDate([In] string S, ref int Pos, ref TDateTime Date)
		{
			ushort first = 0;
			ushort second = 0;
			ushort third = 0;
			byte firstCount = 0;
			byte secondCount = 0;
			byte thirdCount = 0;
			ushort year = 0;
			ushort month = 0;
			ushort day = 0;
			bool result = false;
			byte yearCount = 0;
			DateOrder dateOrder = SysUtils.GetDateOrder(SysUtils.ShortDateFormat);
			if (SysUtils.ScanNumber(S, ref Pos, ref first, ref firstCount) && SysUtils.ScanString(S, ref Pos, SysUtils.DateSeparator) && SysUtils.ScanNumber(S, ref Pos, ref second, ref secondCount))
			{
				if (SysUtils.ScanString(S, ref Pos, SysUtils.DateSeparator))
				{
					if (!SysUtils.ScanNumber(S, ref Pos, ref third, ref thirdCount))
					{
						return result;
					}
					switch (dateOrder)
					{
					case DateOrder.doMDY:
						year = third;
						yearCount = thirdCount;
						month = first;
						day = second;
						break;
					case DateOrder.doDMY:
						year = third;
						yearCount = thirdCount;
						month = second;
						day = first;
						break;
					case DateOrder.doYMD:
						year = first;
						yearCount = firstCount;
						month = second;
						day = third;
						break;
					}
					// A year of one or two digits is placed in the window. Example: if the current
					// year minus the window is 1980, year 45 first becomes 1945, which is below
					// 1980 and so becomes 2045, while 85 becomes 1985. Years of three or more
					// digits are taken as written.
					if (yearCount <= 2)
					{
						int centuryStart = TDateTime.TheYear() - SysUtils.TwoDigitYearCenturyWindow;
						year = (ushort)(year + centuryStart / 100 * 100);
						if (SysUtils.TwoDigitYearCenturyWindow > 0 && year < centuryStart)
						{
							year += 100;
						}
					}
				}
				else
				{
					// With only two numbers the year is the current one. Day-first order puts the
					// day first; the year-first and month-first orders both read month then day.
					year = TDateTime.TheYear();
					if (dateOrder == DateOrder.doDMY)
					{
						day = first;
						month = second;
					}
					else
					{
						month = first;
						day = second;
					}
				}
				SysUtils.ScanString(S, ref Pos, SysUtils.DateSeparator);
				SysUtils.ScanBlanks(S, ref Pos);
				result = SysUtils.TryEncodeDate(year, month, day, out Date);
			}
			return result;
		}

		internal static bool ScanTime([In] string S, ref int Pos, ref TDateTime Time)
		{
			ushort hour = 0;
			byte charCount = 0;
			bool result = false;
			int hourOffset = -1;
			// An AM/PM marker may come before the hour. Both the localized designators and the
			// literals "AM" and "PM" are accepted, and hourOffset stays at -1 when no marker is
			// found.
			if (SysUtils.ScanString(S, ref Pos, SysUtils.TimeAMString) || SysUtils.ScanString(S, ref Pos, "AM"))
			{
				hourOffset = 0;
			}
			else if (SysUtils.ScanString(S, ref Pos, SysUtils.TimePMString) || SysUtils.ScanString(S, ref Pos, "PM"))
			{
				hourOffset = 12;
			}
			if (hourOffset >= 0)
			{
				SysUtils.ScanBlanks(S, ref Pos);
			}
			if (SysUtils.ScanNumber(S, ref Pos, ref hour, ref charCount))
			{
				ushort minute = 0;
				ushort second = 0;
				ushort millisecond = 0;
				// Each separator commits the parse: after a time separator a number must follow,
				// and the same holds for seconds and for milliseconds after DecimalSeparator. A
				// trailing separator therefore fails the whole time. Milliseconds are read as an
				// integer, so ".5" means 5 ms, not 500.
				if (!SysUtils.ScanString(S, ref Pos, SysUtils.TimeSeparator) || (SysUtils.ScanNumber(S, ref Pos, ref minute, ref charCount) && (!SysUtils.ScanString(S, ref Pos, SysUtils.TimeSeparator) || (SysUtils.ScanNumber(S, ref Pos, ref second, ref charCount) && (!SysUtils.ScanString(S, ref Pos, SysUtils.DecimalSeparator) || SysUtils.ScanNumber(S, ref Pos, ref millisecond, ref charCount))))))
				{
					if (hourOffset < 0)
					{
						if (SysUtils.ScanString(S, ref Pos, SysUtils.TimeAMString) || SysUtils.ScanString(S, ref Pos, "AM"))
						{
							hourOffset = 0;
						}
						else if (SysUtils.ScanString(S, ref Pos, SysUtils.TimePMString) || SysUtils.ScanString(S, ref Pos, "PM"))
						{
							hourOffset = 12;
						}
					}
					if (hourOffset >= 0)
					{
						// When a marker is present, the hour must be 1 to 12. 12 becomes 0 before
						// the offset is added, so 12 AM is 0, 12 PM is 12 and 1 PM is 13.
						if (hour == 0 || hour > 12)
						{
							return false;
						}
						if (hour == 12)
						{
							hour = 0;
						}
						hour = (ushort)(hour + hourOffset);
					}
					SysUtils.ScanBlanks(S, ref Pos);
					result = SysUtils.TryEncodeTime(hour, minute, second, millisecond, out Time);
				}
			}
			return result;
		}

		public static TDateTime StrToDate([In] string S)
		{
			TDateTime result;
			if (!SysUtils.TryStrToDate(S, out result))
			{
				SysUtils.ConvertErrorFmt(System.LoadTypeResString(typeof(SysConst), "Borland.Vcl.SysConst:SInvalidDate"), new object[]
				{
					S
				});
			}
			return result;
		}

		/// <summary>
		/// Succeeds only when ScanDate succeeds and consumes the whole string, so trailing text
		/// such as a time makes it fail.
		/// </summary>
		public static bool TryStrToDate([In] string S, out TDateTime Value)
		{
			int position = 1;
			Value = default(TDateTime);
			if (!SysUtils.ScanDate(S, ref position, ref Value) || position <= ((S == null) ? 0 : S.Length))
			{
				return false;
			}
			return true;
		}

		public static TDateTime StrToTime([In] string S)
		{
			TDateTime result;
			if (!SysUtils.TryStrToTime(S, out result))
			{
				SysUtils.ConvertErrorFmt(System.LoadTypeResString(typeof(SysConst), "Borland.Vcl.SysConst:SInvalidTime"), new object[]
				{
					S
				});
			}
			return result;
		}

		/// <summary>
		/// Same whole-string rule as TryStrToDate, applied to ScanTime.
		/// </summary>
		public static bool TryStrToTime([In] string S, out TDateTime Value)
		{
			int position = 1;
			Value = default(TDateTime);
			if (!SysUtils.ScanTime(S, ref position, ref Value) || position <= ((S == null) ? 0 : S.Length))
			{
				return false;
			}
			return true;
		}

		public static TDateTime StrToDateTime([In] string S)
		{
			TDateTime result;
			if (!SysUtils.TryStrToDateTime(S, out result))
			{
				SysUtils.ConvertErrorFmt(System.LoadTypeResString(typeof(SysConst), "Borland.Vcl.SysConst:SInvalidDateTime"), new object[]
				{
					S
				});
			}
			return result;
		}

		/// <summary>
		/// The date must either reach the end of the string or be followed by a time that ScanTime
		/// accepts.
		/// </summary>
		public static bool TryStrToDateTime([In] string S, out TDateTime Value)
		{
			int position = 1;
			TDateTime date = default(TDateTime);
			TDateTime time = default(TDateTime);
			Value = default(TDateTime);
			// A date may be followed by a time. When no date can be read, the whole string is
			// tried as a time on its own.
			if (!SysUtils.ScanDate(S, ref position, ref date) || !(position > ((S == null) ? 0 : S.Length) || SysUtils.ScanTime(S, ref position, ref time)))
			{
				return SysUtils.TryStrToTime(S, out Value);
			}
			// Before 30 Dec 1899 the day part is negative while the time part still counts
			// forward, so the time is subtracted.
			if ((double)date >= 0.0)
			{
				Value = (double)date + (double)time;
			}
			else
			{
				Value = (double)date - (double)time;
			}
			return true;
		}

		/// <summary>
		/// Always advances the source index by one, whatever S's length is, so one format character
		/// can expand into longer output.
		/// </summary>
		internal static int AddStringToFormat(StringBuilder SB, int I, string S)
		{
			SB.Append(S);
			return I + 1;
		}

		/// <summary>
		/// Turns this unit's date/time notation into a .NET custom pattern. A format that is just
		/// 'c' becomes "G". The letter runs ddddd, dddddd, t and tt are replaced by the current
		/// culture's short and long patterns. n becomes minutes, m becomes month, z runs become
		/// "fff", and hours are written as 24-hour "H" unless an am/pm marker follows. Other
		/// characters are copied, so '/' and ':' keep their .NET meaning as the culture's
		/// separators.
		/// </summary>
		public static string ConvertDelphiDateTimeFormat([In] string Format)
		{
			int length = (Format == null) ? 0 : Format.Length;
			if (length == 0)
			{
				return "";
			}
			if (length == 1 && (Format[0] == 'c' || Format[0] == 'C'))
			{
				return "G";
			}
			DateTimeFormatInfo dateTimeFormat = Thread.CurrentThread.CurrentCulture.DateTimeFormat;
			StringBuilder stringBuilder = new StringBuilder(length);
			int i = 1;
			int hourIndex = -1;
			int secondHourIndex = -1;
			while (i <= length)
			{
				char c = Format[i - 1];
				int count;
				switch (c)
				{
				case 'D':
				case 'd':
					count = 0;
					while (i + count <= length && (Format[i + count - 1] == 'd' || Format[i + count - 1] == 'D'))
					{
						count++;
					}
					// Five d's mean the short date pattern and six the long date pattern. Any
					// other run is copied as the same number of d's.
					switch (count)
					{
					case 5:
						stringBuilder.Append(dateTimeFormat.ShortDatePattern);
						break;
					case 6:
						stringBuilder.Append(dateTimeFormat.LongDatePattern);
						break;
					default:
						stringBuilder.Append(System.StringOfChar('d', count));
						break;
					}
					i += count;
					break;
				case 'T':
				case 't':
					if (i < length && (Format[i + 1 - 1] == 't' || Format[i + 1 - 1] == 'T'))
					{
						stringBuilder.Append(dateTimeFormat.LongTimePattern);
						i += 2;
					}
					else
					{
						stringBuilder.Append(dateTimeFormat.ShortTimePattern);
						i++;
					}
					break;
				case 'C':
				case 'c':
					stringBuilder.Append(dateTimeFormat.ShortDatePattern);
					// A 'c' inside a longer format expands to the short date, a space and the long
					// time pattern. The helper advances past the 'c' itself.
					i = SysUtils.AddStringToFormat(stringBuilder, i, " ");
					stringBuilder.Append(dateTimeFormat.LongTimePattern);
					break;
				case 'H':
				case 'h':
					// Hour positions are remembered so that a later am/pm marker can rewrite them
					// to 12-hour 'h'. Example: "hh:nn am/pm" becomes "HH:mm ", then "tt", and
					// finally "hh:mm tt".
					hourIndex = stringBuilder.Length;
					i = SysUtils.AddStringToFormat(stringBuilder, i, "H");
					if (i <= length && (Format[i - 1] == 'h' || Format[i - 1] == 'H'))
					{
						secondHourIndex = stringBuilder.Length;
						i = SysUtils.AddStringToFormat(stringBuilder, i, "H");
					}
					break;
				case 'A':
				case 'a':
					if (string.Compare(Format, i - 1, "am/pm", 0, 5, true) == 0)
					{
						stringBuilder.Append("tt");
						i += 5;
					}
					else if (string.Compare(Format, i - 1, "ampm", 0, 4, true) == 0)
					{
						stringBuilder.Append("tt");
						i += 4;
					}
					else if (string.Compare(Format, i - 1, "a/p", 0, 3, true) == 0)
					{
						// For "a/p" the helper's return value is not used; the index moves past
						// all three characters in the next statement.
						SysUtils.AddStringToFormat(stringBuilder, i, "t");
						i += 3;
					}
					else
					{
						i = SysUtils.AddStringToFormat(stringBuilder, i, System.CharToString(c));
					}
					if (hourIndex != -1)
					{
						stringBuilder[hourIndex] = 'h';
						if (secondHourIndex != -1)
						{
							stringBuilder[secondHourIndex] = 'h';
						}
						hourIndex = -1;
						secondHourIndex = -1;
					}
					break;
				case '\\':
					// Doubles the backslash, so the output keeps a literal backslash rather than
					// escaping the next character.
					i = SysUtils.AddStringToFormat(stringBuilder, i, "\\\\");
					break;
				case 'E':
				case 'G':
				case 'e':
				case 'g':
					// e or g becomes the .NET era "gg", and a doubled letter is consumed with it.
					i = SysUtils.AddStringToFormat(stringBuilder, i, "gg");
					if (i <= length && System.UpCase(c) == System.UpCase(Format[i - 1]))
					{
						i++;
					}
					break;
				// Quoted text is copied with its quotes. An unclosed quote runs to the end of the
				// format.
				case '"':
				case '\'':
					i = SysUtils.AddStringToFormat(stringBuilder, i, System.CharToString(c));
					count = 0;
					while (i + count <= length && Format[i + count - 1] != c)
					{
						count++;
					}
					stringBuilder.Append(Format, i - 1, count);
					i += count;
					if (i <= length)
					{
						i = SysUtils.AddStringToFormat(stringBuilder, i, System.CharToString(c));
					}
					break;
				case 'Z':
				case 'z':
					stringBuilder.Append("fff");
					while (i <= length && (Format[i - 1] == 'z' || Format[i - 1] == 'Z'))
					{
						i++;
					}
					break;
				case 'N':
				case 'n':
					i = SysUtils.AddStringToFormat(stringBuilder, i, "m");
					break;
				case 'M':
				case 'm':
					i = SysUtils.AddStringToFormat(stringBuilder, i, "M");
					break;
				case 'Y':
				case 'y':
					i = SysUtils.AddStringToFormat(stringBuilder, i, "y");
					break;
				case 'S':
				case 's':
					i = SysUtils.AddStringToFormat(stringBuilder, i, "s");
					break;
				default:
					i = SysUtils.AddStringToFormat(stringBuilder, i, System.CharToString(c));
					break;
				}
			}
			return stringBuilder.ToString();
		}

		public static string ConvertClrDateTimeFormat([In] string Format)
		{
			int length = (Format == null) ? 0 : Format.Length;
			string result;
			if (length == 0)
			{
				result = "";
			}
			else if (length == 1)
			{
				DateTimeFormatInfo dateTimeFormat = Thread.CurrentThread.CurrentCulture.DateTimeFormat;
				// Single-letter .NET standard formats map to the unit's stored formats or to the
				// converted culture pattern. "G" becomes 'c', which ConvertDelphiDateTimeFormat
				// maps back to "G". Unknown letters give an empty format.
				switch (Format[0])
				{
				case 'd':
					result = SysUtils.ShortDateFormat;
					break;
				case 'D':
					result = SysUtils.LongDateFormat;
					break;
				case 'f':
					result = SysUtils.LongDateFormat + " " + SysUtils.ShortTimeFormat;
					break;
				case 'F':
				case 'U':
					result = SysUtils.LongDateFormat + " " + SysUtils.LongTimeFormat;
					break;
				case 'g':
					result = SysUtils.ShortDateFormat + " " + SysUtils.ShortTimeFormat;
					break;
				case 'G':
					result = "c";
					break;
				case 'M':
				case 'm':
					result = SysUtils.ConvertClrDateTimeFormat(dateTimeFormat.MonthDayPattern);
					break;
				case 'R':
				case 'r':
					result = SysUtils.ConvertClrDateTimeFormat(dateTimeFormat.RFC1123Pattern);
					break;
				case 's':
					result = SysUtils.ConvertClrDateTimeFormat(dateTimeFormat.SortableDateTimePattern);
					break;
				case 't':
					result = SysUtils.ShortTimeFormat;
					break;
				case 'T':
					result = SysUtils.LongTimeFormat;
					break;
				case 'u':
					result = SysUtils.ConvertClrDateTimeFormat(dateTimeFormat.UniversalSortableDateTimePattern);
					break;
				case 'Y':
				case 'y':
					result = SysUtils.ConvertClrDateTimeFormat(dateTimeFormat.YearMonthPattern);
					break;
				default:
					result = "";
					break;
				}
			}
			else
			{
				StringBuilder stringBuilder = new StringBuilder(length);
				int i = 1;
				while (i <= length)
				{
					char c = Format[i - 1];
					switch (c)
					{
					// '%' only marks a single-letter custom format in .NET, and 'z' (time-zone
					// offset) has no equivalent here, so both are dropped.
					case '%':
					case 'z':
						i++;
						break;
					case '\'':
						i = SysUtils.AddStringToFormat(stringBuilder, i, "'");
						while (i <= length && Format[i - 1] != '\'')
						{
							i = SysUtils.AddStringToFormat(stringBuilder, i, System.CharToString(Format[i - 1]));
						}
						if (i <= length)
						{
							i = SysUtils.AddStringToFormat(stringBuilder, i, "'");
						}
						break;
					// A backslash escape becomes the escaped character wrapped in single quotes,
					// so it stays literal in the unit's notation.
					case '\\':
						if (i < length)
						{
							stringBuilder.Append(SysUtils.QuotedStr(System.CharToString(Format[i + 1 - 1]), '\''));
							i += 2;
						}
						else
						{
							i = SysUtils.AddStringToFormat(stringBuilder, i, "\\");
						}
						break;
					// .NET 'm' is minutes, written 'n' here. Uppercase 'M' (month) is copied by
					// the default case.
					case 'm':
						i = SysUtils.AddStringToFormat(stringBuilder, i, "n");
						break;
					case 'f':
						// Any run of f's becomes "zzz", three millisecond digits, whatever the
						// run's length.
						stringBuilder.Append("zzz");
						while (i <= length && Format[i - 1] == 'f')
						{
							i++;
						}
						break;
					case 't':
						// "tt" becomes "ampm" and a single 't' becomes "a/p", so
						// ConvertDelphiDateTimeFormat can switch hours back to 12-hour.
						if (i < length && Format[i + 1 - 1] == 't')
						{
							stringBuilder.Append("ampm");
							i += 2;
						}
						else
						{
							i = SysUtils.AddStringToFormat(stringBuilder, i, "a/p");
						}
						break;
					case 'y':
						// A single 'y' followed by another letter becomes "yy". Longer runs are
						// copied letter for letter.
						if (i < length && Format[i + 1 - 1] != 'y')
						{
							i = SysUtils.AddStringToFormat(stringBuilder, i, "yy");
						}
						else
						{
							while (i <= length && Format[i - 1] == 'y')
							{
								i = SysUtils.AddStringToFormat(stringBuilder, i, "y");
							}
						}
						break;
					default:
						i = SysUtils.AddStringToFormat(stringBuilder, i, System.CharToString(c));
						break;
					}
				}
				result = stringBuilder.ToString();
			}
			return result;
		}

		/// <summary>
		/// Builds a writable copy of the current culture's date info and fills its separators,
		/// designators, patterns and names from the globals, then formats with it. A lone 'c' maps
		/// to "G", which reads the short date and long time patterns from this copy, so it shows
		/// the unit's settings.
		/// </summary>
		public static void DateTimeToString(ref string Result, [In] string Format, TDateTime ADateTime)
		{
			DateTimeFormatInfo dateTimeFormatInfo = (Thread.CurrentThread.CurrentCulture.DateTimeFormat.Clone()) as DateTimeFormatInfo;
			dateTimeFormatInfo.DateSeparator = SysUtils.DateSeparator;
			dateTimeFormatInfo.ShortDatePattern = SysUtils.ConvertDelphiDateTimeFormat(SysUtils.ShortDateFormat);
			dateTimeFormatInfo.LongDatePattern = SysUtils.ConvertDelphiDateTimeFormat(SysUtils.LongDateFormat);
			dateTimeFormatInfo.TimeSeparator = SysUtils.TimeSeparator;
			dateTimeFormatInfo.AMDesignator = SysUtils.TimeAMString;
			dateTimeFormatInfo.PMDesignator = SysUtils.TimePMString;
			dateTimeFormatInfo.ShortTimePattern = SysUtils.ConvertDelphiDateTimeFormat(SysUtils.ShortTimeFormat);
			dateTimeFormatInfo.LongTimePattern = SysUtils.ConvertDelphiDateTimeFormat(SysUtils.LongTimeFormat);
			// .NET month-name arrays hold thirteen entries, so the twelve stored names are copied
			// and the thirteenth is left empty.
			string[] array = new string[13];
			Array.Copy(SysUtils.ShortMonthNames, array, 12);
			array[12] = "";
			string[] array2 = new string[13];
			Array.Copy(SysUtils.LongMonthNames, array2, 12);
			array2[12] = "";
			dateTimeFormatInfo.AbbreviatedMonthNames = array;
			dateTimeFormatInfo.MonthNames = array2;
			dateTimeFormatInfo.AbbreviatedDayNames = SysUtils.ShortDayNames;
			dateTimeFormatInfo.DayNames = SysUtils.LongDayNames;
			SysUtils.DateTimeToString(ref Result, Format, ADateTime, dateTimeFormatInfo);
		}

		/// <summary>
		/// Converts Format from this unit's notation on every call, then lets TDateTime format with
		/// the given provider.
		/// </summary>
		public static void DateTimeToString(ref string Result, [In] string Format, TDateTime ADateTime, IFormatProvider Provider)
		{
			Result = ADateTime.ToString(SysUtils.ConvertDelphiDateTimeFormat(Format), Provider);
		}

		/// <summary>
		/// Asks Windows for the message text into a 256-character buffer, then trims trailing
		/// characters at or below space, and periods, so a message ending ".\r\n" loses all three.
		/// When the lookup fails the length is 0 and the result is empty.
		/// </summary>
		public static string SysErrorMessage(int ErrorCode)
		{
			StringBuilder stringBuilder = new StringBuilder(256);
			int length = (int)Windows.FormatMessage(12800u, IntPtr.Zero, (uint)ErrorCode, 0u, stringBuilder, 256u, IntPtr.Zero);
			while (length > 0)
			{
				char c = stringBuilder[length - 1];
				if (c >= '!' && c != '.')
				{
					break;
				}
				length--;
			}
			stringBuilder.Length = length;
			return stringBuilder.ToString();
		}

		public static void RaiseLastOSError()
		{
			SysUtils.RaiseLastOSError(System.GetLastError());
		}

		/// <summary>
		/// A nonzero code gives an EOSError with the SOSError message built from the code and its
		/// system text. Code 0 uses SUnkOSError. Either way ErrorCode carries the code, and the
		/// method always throws.
		/// </summary>
		public static void RaiseLastOSError(int LastError)
		{
			EOSError error;
			if (LastError != 0)
			{
				object[] array = new object[2];
				array[0] = LastError;
				array[1] = SysUtils.SysErrorMessage(LastError);
				error = (EOSError.CreateFmt(EOSError.MetaEOSError.Instance, System.LoadTypeResString(typeof(SysConst), "Borland.Vcl.SysConst:SOSError"), array) as EOSError);
			}
			else
			{
				error = new EOSError(System.LoadTypeResString(typeof(SysConst), "Borland.Vcl.SysConst:SUnkOSError"));
			}
			error.ErrorCode = (uint)LastError;
			throw error;
		}

		public static void RaiseLastWin32Error()
		{
			SysUtils.RaiseLastOSError();
		}

		/// <summary>
		/// Passes a nonzero result through unchanged and raises from the last OS error when the
		/// result is zero.
		/// </summary>
		public static LongBool Win32Check(LongBool RetVal)
		{
			if ((int)RetVal == 0)
			{
				SysUtils.RaiseLastWin32Error();
			}
			return RetVal;
		}

		/// <summary>
		/// For exceptions, joins the message with the base exception's message on a new line,
		/// turning a trailing period into a colon, until GetBaseException returns the exception
		/// itself. The stack trace comes from the last exception reached. Other objects are
		/// described through ToString and the SNonstandardException text.
		/// </summary>
		public static string ExceptionErrorMessage(object AExceptObject)
		{
			if (AExceptObject is Exception)
			{
				Exception current = AExceptObject as Exception;
				string text = current.Message;
				while (true)
				{
					Exception exception = current.GetBaseException();
					if (object.Equals(exception, current))
					{
						break;
					}
					if (System.CompareStrings(text, "") != 0 && text[((text == null) ? 0 : text.Length) - 1] == '.')
					{
						System.SetChar(ref text, ((text == null) ? 0 : text.Length) - 1, ':');
					}
					text = SysUtils.Format("%s\r\n%s", new object[]
					{
						text,
						exception.Message
					});
					current = exception;
				}
				return SysUtils.Format(System.LoadTypeResString(typeof(SysConst), "Borland.Vcl.SysConst:SException"), new object[]
				{
					text,
					current.StackTrace
				});
			}
			object[] array = new object[1];
			array[0] = AExceptObject.ToString();
			return SysUtils.Format(System.LoadTypeResString(typeof(SysConst), "Borland.Vcl.SysConst:SNonstandardException"), array);
		}

		/// <summary>
		/// Console programs get the message on standard output, followed by the I/O result check.
		/// Other programs show it in a message box titled with SExceptTitle.
		/// </summary>
		public static void ShowException(object AExceptObject, IntPtr ExceptAddr)
		{
			string text = SysUtils.ExceptionErrorMessage(AExceptObject);
			if (System.IsConsole)
			{
				TextOutput.Output.WriteWideString(text, 0).WriteLn();
				System.CheckInOutRes();
				return;
			}
			Windows.MessageBox(IntPtr.Zero, text, System.LoadTypeResString(typeof(SysConst), "Borland.Vcl.SysConst:SExceptTitle"), 8208u);
		}

		/// <summary>
		/// Sets defaults first, then replaces them from the culture's LCID. The low 16 bits split
		/// into a 10-bit primary field and the 6 bits above it. Example: 1033 gives 1033 AND 1023 =
		/// 9 and 1033 shifted right by 10 = 1, the same as the defaults. The two region flags are
		/// forced on for platform 2 with major version above 4, and otherwise come from system
		/// metrics.
		/// </summary>
		internal static void InitSysLocale()
		{
			SysUtils.SysLocale.DefaultLCID = 1033;
			SysUtils.SysLocale.PriLangID = 9;
			SysUtils.SysLocale.SubLangID = 1;
			uint lcid = (uint)Thread.CurrentThread.CurrentCulture.LCID;
			if (lcid != 0u)
			{
				SysUtils.SysLocale.DefaultLCID = (int)lcid;
			}
			ushort langId = (ushort)lcid;
			if (langId != 0)
			{
				SysUtils.SysLocale.PriLangID = (langId & 1023);
				SysUtils.SysLocale.SubLangID = (langId >> 10);
			}
			if (SysUtils.Win32Platform == 2 && SysUtils.Win32MajorVersion > 4)
			{
				SysUtils.SysLocale.MiddleEast = true;
				SysUtils.SysLocale.FarEast = true;
				return;
			}
			SysUtils.SysLocale.MiddleEast = (Windows.GetSystemMetrics(74) != 0);
			SysUtils.SysLocale.FarEast = (Windows.GetSystemMetrics(42) != 0);
		}

		/// <summary>
		/// Reloads every global format setting from the current thread culture, converting .NET
		/// date and time patterns into this unit's notation. Values assigned by callers are
		/// overwritten. The month and day arrays must already exist, because only their elements
		/// are replaced.
		/// </summary>
		public static void GetFormatSettings()
		{
			SysUtils.InitSysLocale();
			NumberFormatInfo numberFormat = Thread.CurrentThread.CurrentCulture.NumberFormat;
			SysUtils.CurrencyString = numberFormat.CurrencySymbol;
			SysUtils.CurrencyFormat = (byte)numberFormat.CurrencyPositivePattern;
			SysUtils.NegCurrFormat = (byte)numberFormat.CurrencyNegativePattern;
			SysUtils.ThousandSeparator = numberFormat.NumberGroupSeparator;
			SysUtils.DecimalSeparator = numberFormat.NumberDecimalSeparator;
			SysUtils.CurrencyDecimals = (byte)numberFormat.CurrencyDecimalDigits;
			DateTimeFormatInfo dateTimeFormat = Thread.CurrentThread.CurrentCulture.DateTimeFormat;
			SysUtils.DateSeparator = dateTimeFormat.DateSeparator;
			SysUtils.ShortDateFormat = SysUtils.ConvertClrDateTimeFormat(dateTimeFormat.ShortDatePattern);
			SysUtils.LongDateFormat = SysUtils.ConvertClrDateTimeFormat(dateTimeFormat.LongDatePattern);
			SysUtils.TimeSeparator = dateTimeFormat.TimeSeparator;
			SysUtils.TimeAMString = dateTimeFormat.AMDesignator;
			SysUtils.TimePMString = dateTimeFormat.PMDesignator;
			SysUtils.ShortTimeFormat = SysUtils.ConvertClrDateTimeFormat(dateTimeFormat.ShortTimePattern);
			SysUtils.LongTimeFormat = SysUtils.ConvertClrDateTimeFormat(dateTimeFormat.LongTimePattern);
			for (int i = 0; i < 12; i++)
			{
				SysUtils.ShortMonthNames[i] = dateTimeFormat.AbbreviatedMonthNames[i];
				SysUtils.LongMonthNames[i] = dateTimeFormat.MonthNames[i];
			}
			for (int i = 0; i < 7; i++)
			{
				SysUtils.ShortDayNames[i] = dateTimeFormat.AbbreviatedDayNames[i];
				SysUtils.LongDayNames[i] = dateTimeFormat.DayNames[i];
			}
			SysUtils.ListSeparator = Thread.CurrentThread.CurrentCulture.TextInfo.ListSeparator;
		}

		/// <summary>
		/// Reads the settings from the culture with the given LCID, or from the current culture
		/// when Windows does not accept the LCID. The values go into the caller's record, whose
		/// name arrays must already hold at least 12 and 7 entries. The global fields are not
		/// changed.
		/// </summary>
		public static void GetLocaleFormatSettings(int LCID, ref TFormatSettings FormatSettings)
		{
			CultureInfo cultureInfo = new CultureInfo(((int)Windows.IsValidLocale((uint)LCID, 1u) != 0) ? LCID : Thread.CurrentThread.CurrentCulture.LCID);
			FormatSettings.CurrencyString = cultureInfo.NumberFormat.CurrencySymbol;
			FormatSettings.CurrencyFormat = (byte)cultureInfo.NumberFormat.CurrencyPositivePattern;
			FormatSettings.NegCurrFormat = (byte)cultureInfo.NumberFormat.CurrencyNegativePattern;
			FormatSettings.ThousandSeparator = cultureInfo.NumberFormat.NumberGroupSeparator;
			FormatSettings.DecimalSeparator = cultureInfo.NumberFormat.NumberDecimalSeparator;
			FormatSettings.CurrencyDecimals = (byte)cultureInfo.NumberFormat.CurrencyDecimalDigits;
			FormatSettings.DateSeparator = cultureInfo.DateTimeFormat.DateSeparator;
			FormatSettings.ShortDateFormat = SysUtils.ConvertClrDateTimeFormat(cultureInfo.DateTimeFormat.ShortDatePattern);
			FormatSettings.LongDateFormat = SysUtils.ConvertClrDateTimeFormat(cultureInfo.DateTimeFormat.LongDatePattern);
			FormatSettings.TimeSeparator = cultureInfo.DateTimeFormat.TimeSeparator;
			FormatSettings.TimeAMString = cultureInfo.DateTimeFormat.AMDesignator;
			FormatSettings.TimePMString = cultureInfo.DateTimeFormat.PMDesignator;
			FormatSettings.ShortTimeFormat = SysUtils.ConvertClrDateTimeFormat(cultureInfo.DateTimeFormat.ShortTimePattern);
			FormatSettings.LongTimeFormat = SysUtils.ConvertClrDateTimeFormat(cultureInfo.DateTimeFormat.LongTimePattern);
			for (int i = 0; i < 12; i++)
			{
				FormatSettings.ShortMonthNames[i] = cultureInfo.DateTimeFormat.AbbreviatedMonthNames[i];
				FormatSettings.LongMonthNames[i] = cultureInfo.DateTimeFormat.MonthNames[i];
			}
			for (int i = 0; i < 7; i++)
			{
				FormatSettings.ShortDayNames[i] = cultureInfo.DateTimeFormat.AbbreviatedDayNames[i];
				FormatSettings.LongDayNames[i] = cultureInfo.DateTimeFormat.DayNames[i];
			}
			FormatSettings.ListSeparator = cultureInfo.TextInfo.ListSeparator;
		}

		/// <summary>
		/// Skips entries whose attributes overlap ExcludeAttr, returning the OS error when the
		/// listing ends. For a match it fills the record: last-write time in local time packed as
		/// DOS date in the high 16 bits and DOS time in the low 16, the 64-bit size from its two
		/// halves, the attributes and the name. Returns 0 on success.
		/// </summary>
		internal static int FindMatchingFile(ref TSearchRec F)
		{
			while (((int)F.FindData.dwFileAttributes & F.ExcludeAttr) != 0)
			{
				if ((int)Windows.FindNextFile(F.FindHandle, out F.FindData) == 0)
				{
					return System.GetLastError();
				}
			}
			_FILETIME localFileTime;
			Windows.FileTimeToLocalFileTime(ref F.FindData.ftLastWriteTime, out localFileTime);
			ushort fatDate;
			ushort fatTime;
			Windows.FileTimeToDosDateTime(ref localFileTime, out fatDate, out fatTime);
			F.Time = fatTime | fatDate << 16;
			F.Size = (long)F.FindData.nFileSizeLow | (long)F.FindData.nFileSizeHigh << 32;
			F.Attr = (int)F.FindData.dwFileAttributes;
			F.Name = F.FindData.cFileName;
			return 0;
		}

		/// <summary>
		/// ExcludeAttr keeps the bits of the fixed mask 22 that Attr does not ask for, so those
		/// entries are skipped. On a nonzero result the handle is already closed, so the caller
		/// must not call FindClose. Only a 0 result leaves a search open.
		/// </summary>
		[FileIOPermission(SecurityAction.LinkDemand, Unrestricted=true)]
		public static int FindFirst([In] string Path, int Attr, ref TSearchRec F)
		{
			F.ExcludeAttr = (~Attr & 22);
			F.FindHandle = Windows.FindFirstFile(Path, out F.FindData);
			int result;
			if (THandleHelper.op_Inequality(F.FindHandle, -1L))
			{
				result = SysUtils.FindMatchingFile(ref F);
				if (result != 0)
				{
					SysUtils.FindClose(ref F);
				}
			}
			else
			{
				result = System.GetLastError();
			}
			return result;
		}

		/// <summary>
		/// Advances an open search and applies the same attribute filter. Any nonzero result means
		/// the search is finished or has failed.
		/// </summary>
		[FileIOPermission(SecurityAction.LinkDemand, Unrestricted=true)]
		public static int FindNext(ref TSearchRec F)
		{
			int result;
			if ((int)Windows.FindNextFile(F.FindHandle, out F.FindData) != 0)
			{
				result = SysUtils.FindMatchingFile(ref F);
			}
			else
			{
				result = System.GetLastError();
			}
			return result;
		}

		/// <summary>
		/// Resets the handle to -1 after closing it, so a second call does nothing.
		/// </summary>
		[FileIOPermission(SecurityAction.LinkDemand, Unrestricted=true)]
		public static void FindClose(ref TSearchRec F)
		{
			if (THandleHelper.op_Inequality(F.FindHandle, -1L))
			{
				Windows.FindClose(F.FindHandle);
				F.FindHandle = THandleHelper.op_Implicit(-1);
			}
		}

		/// <summary>
		/// Any exception from File.Delete is turned into a false result; System.CurrentException is
		/// set only inside the handler. After a delete without error, the result is true only if
		/// the file no longer exists. File.Delete does not throw for a missing file, so deleting
		/// one that is already gone returns true.
		/// </summary>
		public static bool DeleteFile([In] string FileName)
		{
			bool result = true;
			try
			{
				File.Delete(FileName);
			}
			catch (Exception exception)
			{
				object wrapped = (exception is RuntimeWrappedException) ? ((RuntimeWrappedException)exception).WrappedException : exception;
				System.CurrentException = wrapped;
				result = false;
				System.CurrentException = null;
			}
			if (result)
			{
				result = !File.Exists(FileName);
			}
			return result;
		}

		/// <summary>
		/// Keeps everything up to and including the last path or drive delimiter, so
		/// "C:\dir\file.txt" gives "C:\dir\". A name with no delimiter gives an empty string.
		/// </summary>
		public static string ExtractFilePath([In] string FileName)
		{
			int count = SysUtils.LastDelimiter(System.CharToString(SysUtils.PathDelim) + System.CharToString(SysUtils.DriveDelim), FileName);
			return System.CopyString(FileName, 1, count);
		}

		/// <summary>
		/// Directory.CreateDirectory creates any missing parent folders, and it throws on invalid
		/// or inaccessible paths instead of returning false.
		/// </summary>
		public static bool ForceDirectories(string Dir)
		{
			DirectoryInfo directoryInfo = Directory.CreateDirectory(Dir);
			return directoryInfo != null && directoryInfo.Exists;
		}

		/// <summary>
		/// Returns false without deleting when the folder does not exist. Errors from
		/// Directory.Delete, such as a folder that is not empty when Recursive is false, propagate
		/// to the caller.
		/// </summary>
		public static bool RemoveDir([In] string Dir, [DefaultParameterValue(false)] bool Recursive)
		{
			bool flag = Directory.Exists(Dir);
			if (flag)
			{
				Directory.Delete(Dir, Recursive);
				flag = !Directory.Exists(Dir);
			}
			return flag;
		}

		/// <summary>
		/// Index is 1-based. Indexes outside the string, including 0 for an empty string, return
		/// false.
		/// </summary>
		public static bool IsPathDelimiter([In] string S, int Index)
		{
			return Index > 0 && Index <= ((S == null) ? 0 : S.Length) && S[Index - 1] == SysUtils.PathDelim;
		}

		/// <summary>
		/// Removes exactly one trailing PathDelim, so a doubled delimiter keeps one.
		/// </summary>
		public static string ExcludeTrailingPathDelimiter([In] string S)
		{
			string text = S;
			if (SysUtils.IsPathDelimiter(text, (text == null) ? 0 : text.Length))
			{
				text = text.Substring(0, ((text == null) ? 0 : text.Length) - 1);
			}
			return text;
		}

		/// <summary>
		/// Returns the 1-based position of the last character of S that appears in Delimiters, or 0
		/// when there is none, because LastIndexOfAny's -1 plus 1 is 0.
		/// </summary>
		public static int LastDelimiter([In] string Delimiters, [In] string S)
		{
			int result;
			if (System.CompareStrings(S, null) != 0)
			{
				result = S.LastIndexOfAny(StrUtils.CharArrayOf(Delimiters)) + 1;
			}
			else
			{
				result = 0;
			}
			return result;
		}

		/// <summary>
		/// Adapts a float format for .NET, where commas place grouping only between digit
		/// placeholders. One comma in the integer part between '0' or '#' placeholders is kept as
		/// the grouping mark; every other comma is deleted, with removed keeping deletions aligned
		/// between the two strings. If commas were present but none was kept, and there is no
		/// exponent, grouping is added. Example: "0.00," becomes "#,0.00".
		/// </summary>
		internal static string AdjustCommaInFormat([In] string Format)
		{
			string text = Format;
			bool hasComma = false;
			bool hasGrouping = false;
			bool inIntegerPart = true;
			bool hasExponent = false;
			int removed = 0;
			int commaPos = 0;
			int i = 1;
			while (i <= ((Format == null) ? 0 : Format.Length))
			{
				char c = Format[i - 1];
				switch (c)
				{
				case '.':
					inIntegerPart = false;
					break;
				case '"':
				case '\'':
					// Skips quoted literal text, so commas and percent signs inside quotes are
					// left alone.
					do
					{
						i++;
					}
					while (i <= ((Format == null) ? 0 : Format.Length) && Format[i - 1] != c);
					break;
				case 'E':
				case 'e':
					hasExponent = true;
					break;
				case ',':
					commaPos = i;
					hasComma = true;
					if (!inIntegerPart || hasGrouping || i == 1 || (Format[i - 1 - 1] != '0' && Format[i - 1 - 1] != '#') || i == Format.Length || (Format[i + 1 - 1] != '0' && Format[i + 1 - 1] != '#'))
					{
						System.DeleteString(ref text, i - removed, 1);
						removed++;
					}
					else
					{
						hasGrouping = true;
					}
					break;
				case '%':
					// Escapes '%' with a backslash so .NET prints it literally instead of
					// multiplying the value by 100.
					System.InsertString("\\", ref text, i);
					i++;
					break;
				}
				i++;
			}
			if (hasComma && !hasGrouping && !hasExponent)
			{
				if (text[0] == '0' || text[0] == '#')
				{
					text = "#," + text;
				}
				else
				{
					System.InsertString("#,#", ref text, commaPos);
				}
			}
			return text;
		}

		/// <summary>
		/// Applies the unit's separators, without the currency fields, before formatting.
		/// </summary>
		public static string FormatFloat([In] string Format, [Extended] double Value)
		{
			NumberFormatInfo NumberFormat = (Thread.CurrentThread.CurrentCulture.NumberFormat.Clone() as NumberFormatInfo);
			SysUtils.AdjustFormatProvider(NumberFormat, false);
			return SysUtils.FormatFloat(Format, Value, NumberFormat);
		}

		/// <summary>
		/// Value.ToString uses the custom pattern after its commas have been adjusted, so grouping
		/// follows the provider's separator.
		/// </summary>
		public static string FormatFloat([In] string Format, [Extended] double Value, IFormatProvider Provider)
		{
			return Value.ToString(SysUtils.AdjustCommaInFormat(Format), Provider);
		}

		public static string FormatCurr([In] string Format, Currency Value)
		{
			NumberFormatInfo NumberFormat = (Thread.CurrentThread.CurrentCulture.NumberFormat.Clone() as NumberFormatInfo);
			SysUtils.AdjustFormatProvider(NumberFormat, false);
			return SysUtils.FormatCurr(Format, Value, NumberFormat);
		}

		/// <summary>
		/// Same comma adjustment as FormatFloat, applied to a Currency value.
		/// </summary>
		public static string FormatCurr([In] string Format, Currency Value, IFormatProvider Provider)
		{
			return Value.ToString(SysUtils.AdjustCommaInFormat(Format), Provider);
		}

		/// <summary>
		/// Throws EAbort with the SOperationAborted message.
		/// </summary>
		public static void Abort()
		{
			throw new EAbort(System.LoadTypeResString(typeof(SysConst), "Borland.Vcl.SysConst:SOperationAborted"));
		}

		/// <summary>
		/// Copies the OS platform and version numbers into the global fields. The service-pack
		/// string is read only for platform values 1 and 2.
		/// </summary>
		internal static void InitPlatformId()
		{
			SysUtils.Win32Platform = (int)Environment.OSVersion.Platform;
			global::System.Version version = Environment.OSVersion.Version;
			SysUtils.Win32MajorVersion = version.Major;
			SysUtils.Win32MinorVersion = version.Minor;
			SysUtils.Win32BuildNumber = version.Build;
			if ((SysUtils.Win32Platform == 1) || (SysUtils.Win32Platform == 2))
			{
				SysUtils.Win32CSDVersion = Environment.OSVersion.ServicePack;
			}
		}

		/// <summary>
		/// True when the running version is at least AMajor.AMinor. Example: version 5.1 passes for
		/// (5, 0) and fails for (6). CheckWin32Version applies the same comparison.
		/// </summary>
		public static bool CheckOSVersion(int AMajor, [DefaultParameterValue(0)] int AMinor)
		{
			return SysUtils.Win32MajorVersion > AMajor || (SysUtils.Win32MajorVersion == AMajor && SysUtils.Win32MinorVersion >= AMinor);
		}

		public static bool CheckWin32Version(int AMajor, [DefaultParameterValue(0)] int AMinor)
		{
			return SysUtils.Win32MajorVersion > AMajor || (SysUtils.Win32MajorVersion == AMajor && SysUtils.Win32MinorVersion >= AMinor);
		}

		/// <summary>
		/// Returns the high 32 bits of the file version from the fixed version block that
		/// VerQueryValue finds at the root path "\". The result is uint.MaxValue when the file has
		/// no version resource or any step fails.
		/// </summary>
		[SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode = true)]
		public static uint GetFileVersion([In] string AFileName)
		{
			uint result = uint.MaxValue;
			uint handle;
			uint fileVersionInfoSize = Windows.GetFileVersionInfoSize(AFileName, out handle);
			if (fileVersionInfoSize != 0u)
			{
				uint bufferSize = fileVersionInfoSize;
				if ((int)fileVersionInfoSize < 0)
				{
					bufferSize = 0u;
				}
				byte[] buffer = new byte[bufferSize];
				IntPtr pointer;
				uint length;
				if ((int)Windows.GetFileVersionInfo(AFileName, handle, fileVersionInfoSize, buffer) != 0 && (int)Windows.VerQueryValue(buffer, "\\", out pointer, out length) != 0)
				{
					tagVS_FIXEDFILEINFO info = (tagVS_FIXEDFILEINFO)Marshal.PtrToStructure(pointer, typeof(tagVS_FIXEDFILEINFO));
					result = info.dwFileVersionMS;
				}
			}
			return result;
		}

		/// <summary>
		/// Takes the three path characters from System.IO.Path for the running platform.
		/// </summary>
		internal static void InitFileChars()
		{
			SysUtils.PathDelim = Path.DirectorySeparatorChar;
			SysUtils.DriveDelim = Path.VolumeSeparatorChar;
			SysUtils.PathSep = Path.PathSeparator;
		}

		/// <summary>
		/// Returns true and hands back the same object when Instance is an instance of the type
		/// named by IID. Otherwise Intf is null; a null Instance always returns false.
		/// </summary>
		public static bool Supports([In] object Instance, [In] [TAliasType(typeof(RuntimeTypeHandle))] RuntimeTypeHandle IID, out object Intf)
		{
			Intf = null;
			bool flag = Type.GetTypeFromHandle(IID).IsInstanceOfType(Instance);
			if (flag)
			{
				Type type = Type.GetTypeFromHandle(IID);
				if (!type.IsInstanceOfType(Instance))
				{
					throw (Exception)System.CreateInvalidCastError(Instance, type);
				}
				Intf = Instance;
			}
			return flag;
		}

		/// <summary>
		/// A three-letter name is matched case-insensitively against the Windows three-letter names
		/// of specific cultures. Any other non-empty name is compared on its first two letters with
		/// those of neutral cultures. The first match wins, and null means none matched.
		/// </summary>
		internal static CultureInfo FindCultureByLanguage([In] string Lang)
		{
			if (System.CompareStrings(Lang, "") != 0)
			{
				if (((Lang == null) ? 0 : Lang.Length) == 3)
				{
					CultureInfo[] cultures = CultureInfo.GetCultures(CultureTypes.SpecificCultures);
					int count = (cultures == null) ? 0 : cultures.Length;
					for (int i = 0; i < count; i++)
					{
						if (string.Compare(cultures[i].ThreeLetterWindowsLanguageName, Lang, true) == 0)
						{
							return cultures[i];
						}
					}
				}
				else
				{
					CultureInfo[] cultures = CultureInfo.GetCultures(CultureTypes.NeutralCultures);
					int count = (cultures == null) ? 0 : cultures.Length;
					for (int i = 0; i < count; i++)
					{
						if (string.Compare(cultures[i].ThreeLetterWindowsLanguageName, 0, Lang, 0, 2, true) == 0)
						{
							return cultures[i];
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Runs only while OverrideUICulture is null. It reads a culture name from the Locales
		/// registry key and resolves it. If none is found, the current UI culture is recorded;
		/// otherwise the current thread's UI culture is switched to it. Registry read access is
		/// asserted for the lookup and reverted in the finally block.
		/// </summary>
		internal static void InitLocaleOverride()
		{
			if (SysUtils.OverrideUICulture == null)
			{
				RegistryPermission permission = new RegistryPermission(RegistryPermissionAccess.Read, "\\");
				try
				{
					permission.Assert();
					try
					{
						// The per-user setting wins over the machine-wide one. Within the key, a
						// value named after the program's own path wins over the default value.
						// Where the host has no registry the roots are null and nothing is read.
						RegistryKey registryKey = Microsoft.Win32.Registry.CurrentUser?.OpenSubKey("Software\\Borland\\Locales", false);
						if (registryKey == null)
						{
							registryKey = Microsoft.Win32.Registry.LocalMachine?.OpenSubKey("Software\\Borland\\Locales", false);
						}
						if (registryKey != null)
						{
							// Without an entry assembly, the process's main module path is the
							// value name looked up. Otherwise the entry assembly's location is
							// used.
							bool noEntryAssembly = Assembly.GetEntryAssembly() == null;
							string name;
							if (noEntryAssembly)
							{
								name = Process.GetCurrentProcess().MainModule.FileName;
							}
							else
							{
								name = Assembly.GetEntryAssembly().Location;
							}
							object value = registryKey.GetValue(name);
							if (value == null)
							{
								value = registryKey.GetValue(string.Empty);
							}
							if (value is string && System.CompareStrings(value as string, "") != 0)
							{
								// Only the no-entry-assembly case tries a Windows language name
								// first. Any name that is not resolved falls back to the
								// CultureInfo constructor, and a name that constructor rejects is
								// ignored.
								if (noEntryAssembly)
								{
									SysUtils.OverrideUICulture = SysUtils.FindCultureByLanguage(value as string);
								}
								if (SysUtils.OverrideUICulture == null)
								{
									try
									{
										SysUtils.OverrideUICulture = new CultureInfo(value as string);
									}
									catch (Exception exception)
									{
										object wrapped = (exception is RuntimeWrappedException) ? ((RuntimeWrappedException)exception).WrappedException : exception;
										System.CurrentException = wrapped;
										System.CurrentException = null;
									}
								}
							}
						}
					}
					finally
					{
						CodeAccessPermission.RevertAssert();
					}
				}
				catch (SecurityException e)
				{
					// A denied registry read is ignored, leaving the fallback below. Other
					// exceptions are rethrown after being recorded.
					System.CurrentException = e;
					System.CurrentException = null;
				}
				catch (Exception exception2)
				{
					object wrapped2 = (exception2 is RuntimeWrappedException) ? ((RuntimeWrappedException)exception2).WrappedException : exception2;
					System.CurrentException = wrapped2;
					throw;
				}
				// Either way OverrideUICulture ends up non-null, so later calls return at once.
				if (SysUtils.OverrideUICulture == null)
				{
					SysUtils.OverrideUICulture = Thread.CurrentThread.CurrentUICulture;
				}
				else if (!Thread.CurrentThread.CurrentUICulture.Equals(SysUtils.OverrideUICulture))
				{
					Thread.CurrentThread.CurrentUICulture = SysUtils.OverrideUICulture;
				}
			}
		}

		/// <summary>
		/// Registers InitLocaleOverride as the locale callback, then runs InitPlatformId,
		/// InitFileChars and GetFormatSettings in that order. The platform fields have to be set
		/// before InitSysLocale reads them.
		/// </summary>
		public static void InitializeUnit()
		{
			System.TraditionalClassNames = true;
			System.VCLInitLocaleOverride = new TVCLInitLocaleOverride(SysUtils.InitLocaleOverride);
			SysUtils.InitPlatformId();
			SysUtils.InitFileChars();
			SysUtils.GetFormatSettings();
		}
	}
}
