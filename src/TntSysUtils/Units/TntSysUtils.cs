using System;
using System.IO;
using Borland.Delphi;
using SysUtils = Borland.Vcl.Units.SysUtils;

namespace TntSysUtils.Units
{
	/// <summary>
	/// Unicode-safe (WideString) versions of SysUtils routines.
	/// </summary>
	public sealed class TntSysUtils
	{
		static TntSysUtils()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(SysUtils).TypeHandle);
		}

		/// <summary>
		/// Writes the text and a line break to the console, Unicode characters included.
		/// </summary>
		public static void TntWriteLn(string S)
		{
			Console.Out.WriteLine(S);
			Console.Out.Flush();
		}

		/// <summary>
		/// Equal ignoring case; null counts as "".
		/// </summary>
		public static bool TntSameText(string S1, string S2)
		{
			return string.Compare(S1 ?? "", S2 ?? "", StringComparison.CurrentCultureIgnoreCase) == 0;
		}

		public static bool TntDirectoryExists(string Name)
		{
			return Directory.Exists(Name);
		}

		/// <summary>
		/// The date and time conversions use the user's locale, as SysUtils does, and raise
		/// EConvertError on text that is not a valid date or time.
		/// </summary>
		public static TDateTime TntStrToDateTime(string S)
		{
			return SysUtils.StrToDateTime(S);
		}

		public static TDateTime TntStrToDate(string S)
		{
			return SysUtils.StrToDate(S);
		}

		public static TDateTime TntStrToTime(string S)
		{
			return SysUtils.StrToTime(S);
		}

		public static bool TntTryStrToCurr(string S, out Currency Value)
		{
			return SysUtils.TryStrToCurr(S, out Value);
		}
	}
}
