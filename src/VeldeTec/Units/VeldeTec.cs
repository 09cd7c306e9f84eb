using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using Borland.Vcl;
using DelphiSystem = Borland.Delphi.Units.System;
using Variants = Borland.Vcl.Units.Variants;

namespace VeldeTec.Units
{
	/// <summary>
	/// General helpers of the VeldeTec library: command-line parameters, files and folders,
	/// strings, and the variant arrays the datasets use for key values.
	/// </summary>
	public sealed class VeldeTec
	{
		static VeldeTec()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
		}

		/////////////////////////////////////////////////////////////////////
		//
		// command-line parameters: "/name value" pairs, e.g. "/mode ToCSV"
		//
		/////////////////////////////////////////////////////////////////////

		/// <summary>
		/// 1-based index of the parameter whose text equals Name ignoring case, or 0 when it is
		/// not on the command line.
		/// </summary>
		internal static int FindParam(string Name)
		{
			int Count = DelphiSystem.ParamCount();
			for (int I = 1; I <= Count; I++)
			{
				if (string.Compare(DelphiSystem.ParamStr(I), Name, StringComparison.OrdinalIgnoreCase) == 0)
					return I;
			}
			return 0;
		}

		/// <summary>
		/// True when the switch Name (e.g. "/?") is on the command line; the name ignores case.
		/// </summary>
		public static bool GetParamValue(string Name)
		{
			return FindParam(Name) != 0;
		}

		/// <summary>
		/// Value is the parameter that follows Name ("/mode ToCSV" gives "ToCSV" for "/mode"), or
		/// "" when Name is missing or is the last parameter. Returns whether Name was found.
		/// </summary>
		public static bool GetParamValue(string Name, out string Value)
		{
			int I = FindParam(Name);
			Value = "";
			if (I != 0)
				Value = DelphiSystem.ParamStr(I + 1);
			return I != 0;
		}

		/////////////////////////////////////////////////////////////////////
		//
		// files and folders
		//
		/////////////////////////////////////////////////////////////////////

		/// <summary>
		/// The file name without its path and extension: "C:\Help\Project.xml" gives "Project".
		/// </summary>
		public static string ExtractFileRoot(string FileName)
		{
			return Path.GetFileNameWithoutExtension(FileName ?? "");
		}

		/// <summary>
		/// Adds to List the full path of every file in Path that matches Mask (ignoring case),
		/// with the files of subfolders too when Recursive is set. Each item starts with Path
		/// followed by the path delimiter, and the items are added in ordinal order so the
		/// result does not depend on the file system.
		/// </summary>
		public static int GetFilesInPath(string Path, TStrings List, string Mask, bool Recursive)
		{
			EnumerationOptions Options = new EnumerationOptions();
			Options.RecurseSubdirectories = Recursive;
			Options.MatchCasing = MatchCasing.CaseInsensitive;
			Options.AttributesToSkip = 0;
			string[] Files = Directory.GetFiles(Path, Mask, Options);
			Array.Sort(Files, StringComparer.Ordinal);
			foreach (string FileName in Files)
				List.Add(FileName);
			return Files.Length;
		}

		/// <summary>
		/// Deletes a folder with all its content, or a single file; the Shell's FO_DELETE with
		/// Flags (FOF_* bits; 80 = no confirmation, allow undo) and a progress Title. Here nothing
		/// is shown and nothing goes to a recycle bin. Returns whether the item is gone.
		/// </summary>
		public static bool ShDeleteItem(string Item, int Flags, string Title)
		{
			if (Directory.Exists(Item))
				Directory.Delete(Item, true);
			else if (File.Exists(Item))
				File.Delete(Item);
			return !Directory.Exists(Item) && !File.Exists(Item);
		}

		/// <summary>
		/// Creates the folder and every missing parent folder.
		/// </summary>
		public static bool TntForceDirectories(string Dir)
		{
			if (string.IsNullOrEmpty(Dir))
				return false;
			return Directory.CreateDirectory(Dir).Exists;
		}

		/////////////////////////////////////////////////////////////////////
		//
		// strings and numbers
		//
		/////////////////////////////////////////////////////////////////////

		/// <summary>
		/// Number of non-overlapping occurrences of Word in Text, case-sensitive; 0 for an empty
		/// Word.
		/// </summary>
		public static int CountWord(string Word, string Text)
		{
			int Result = 0;
			if (string.IsNullOrEmpty(Word) || string.IsNullOrEmpty(Text))
				return Result;
			int Index = Text.IndexOf(Word, StringComparison.Ordinal);
			while (Index != -1)
			{
				Result++;
				Index = Text.IndexOf(Word, Index + Word.Length, StringComparison.Ordinal);
			}
			return Result;
		}

		/// <summary>
		/// A random positive integer (1 to MaxInt - 1), used for record and bookmark IDs.
		/// </summary>
		public static int RandomInteger()
		{
			return Random.Shared.Next(1, int.MaxValue);
		}

		/// <summary>
		/// Raises an exception with Message when Condition does not hold.
		/// </summary>
		public static void Force(bool Condition, string Message)
		{
			if (!Condition)
				throw new Exception(Message);
		}

		/// <summary>
		/// Shows the exception E, or the one being handled when E is null, through
		/// SysUtils.ShowException; a failure while showing it is swallowed.
		/// </summary>
		public static void SafeShowException(Exception E)
		{
			try
			{
				object Shown = E;
				if (Shown == null)
					Shown = DelphiSystem.CurrentException;
				if (Shown != null)
					Borland.Vcl.Units.SysUtils.ShowException(Shown, IntPtr.Zero);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// "1,2,3" for [1, 2, 3]; "" for an empty or null array.
		/// </summary>
		public static string IntArrayAsCommaText(int[] Values)
		{
			if (Values == null)
				return "";
			StringBuilder Result = new StringBuilder();
			for (int I = 0; I < Values.Length; I++)
			{
				if (I > 0)
					Result.Append(',');
				Result.Append(Values[I].ToString(CultureInfo.InvariantCulture));
			}
			return Result.ToString();
		}

		/// <summary>
		/// The inverse of IntArrayAsCommaText; items are trimmed and empty items are skipped.
		/// </summary>
		public static int[] CommaTextAsIntArray(string CommaText)
		{
			List<int> Result = new List<int>();
			if (!string.IsNullOrEmpty(CommaText))
			{
				foreach (string Item in CommaText.Split(','))
				{
					if (Item.Trim().Length != 0)
						Result.Add(int.Parse(Item.Trim(), CultureInfo.InvariantCulture));
				}
			}
			return Result.ToArray();
		}

		/////////////////////////////////////////////////////////////////////
		//
		// variant arrays (key values of Locate, Lookup and sorted datasets)
		//
		/////////////////////////////////////////////////////////////////////

		/// <summary>
		/// Compares a record value A with a key value B. Null and Unassigned sort first. Strings
		/// compare with the user's locale, ignoring case with loCaseInsensitive; with loPartialKey
		/// A matches when it starts with B.
		/// </summary>
		internal static int CompareVariants(object A, object B, TLocateOptions Options)
		{
			bool ANull = Variants.VarIsNull(A) || Variants.VarIsEmpty(A);
			bool BNull = Variants.VarIsNull(B) || Variants.VarIsEmpty(B);
			if (ANull || BNull)
				return (ANull ? 0 : 1) - (BNull ? 0 : 1);
			if (Variants.VarIsStr(A) || Variants.VarIsStr(B))
			{
				string SA = Variants.VarToStr(A);
				string SB = Variants.VarToStr(B);
				if ((Options & TLocateOptions.loPartialKey) != 0 && SA.Length > SB.Length)
					SA = SA.Substring(0, SB.Length);
				return string.Compare(SA, SB, (Options & TLocateOptions.loCaseInsensitive) != 0 ? StringComparison.CurrentCultureIgnoreCase : StringComparison.CurrentCulture);
			}
			switch (Variants.VarCompareValue(A, B))
			{
				case TVariantRelationship.vrEqual:
					return 0;
				case TVariantRelationship.vrLessThan:
					return -1;
				case TVariantRelationship.vrGreaterThan:
					return 1;
				default:
					return string.Compare(Variants.VarToStr(A), Variants.VarToStr(B), StringComparison.CurrentCulture);
			}
		}

		/// <summary>
		/// Compares item by item and returns the first difference; when all compared items are
		/// equal the shorter array sorts first.
		/// </summary>
		public static int CompareArrayOfVariants(object[] A, object[] B, TLocateOptions Options)
		{
			int LenA = A != null ? A.Length : 0;
			int LenB = B != null ? B.Length : 0;
			for (int I = 0; I < LenA && I < LenB; I++)
			{
				int Result = CompareVariants(A[I], B[I], Options);
				if (Result != 0)
					return Result;
			}
			return LenA - LenB;
		}

		public static bool ArrayOfVariantsEqual(object[] A, object[] B, TLocateOptions Options)
		{
			return CompareArrayOfVariants(A, B, Options) == 0;
		}

		/// <summary>
		/// A variant array becomes its items; any other value becomes a one-item array.
		/// </summary>
		public static object[] VariantToArrayOfVariant(object Value)
		{
			if (Value is object[])
				return (object[])Value;
			if (Value is Array)
			{
				Array Values = (Array)Value;
				object[] Result = new object[Values.Length];
				int I = 0;
				foreach (object Item in Values)
					Result[I++] = Item;
				return Result;
			}
			return new object[] { Value };
		}

		/// <summary>
		/// One item gives that item itself, more give a variant array (Lookup's single field or
		/// list of fields).
		/// </summary>
		public static object ArrayOfVariantToVariant(object[] Values)
		{
			if (Values != null && Values.Length == 1)
				return Values[0];
			return Values;
		}
	}
}
