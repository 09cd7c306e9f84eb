using System;

namespace LormeDor.Units
{
	/// <summary>
	/// Helpers of the CSV table: the first line of a text and the clipboard check.
	/// </summary>
	public sealed class LormeDor
	{
		/// <summary>
		/// The text up to the first CR or LF, or the whole text when it has no line break; ""
		/// for null.
		/// </summary>
		public static string ReadFirstLine(string RawText)
		{
			if (RawText == null)
				return "";
			int Index = RawText.IndexOfAny(new char[] { '\r', '\n' });
			return Index == -1 ? RawText : RawText.Substring(0, Index);
		}

		/// <summary>
		/// True when the clipboard holds text with rows or columns: a Delimiter or a line break
		/// in the text. With ColumnsRequired only the Delimiter counts.
		/// </summary>
		public static bool Clipboard_ContainsTabDelimitedText(char Delimiter, bool ColumnsRequired)
		{
			string Text = Borland.Vcl.Units.Clipbrd.Clipboard().AsText;
			if (string.IsNullOrEmpty(Text))
				return false;
			if (Text.IndexOf(Delimiter) != -1)
				return true;
			return !ColumnsRequired && ReadFirstLine(Text).Length < Text.TrimEnd('\r', '\n').Length;
		}
	}
}
