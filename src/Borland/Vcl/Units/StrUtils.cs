namespace Borland.Vcl.Units
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The StrUtils unit: string searches and prefix/suffix tests. Positions are 1-based and 0
    /// means "not found", as in Pos.
    /// </summary>
    public sealed class StrUtils
    {
        /// <summary>
        /// Like Pos, but the search starts at the 1-based Offset. An empty SubStr, an empty S or
        /// an Offset outside S gives 0.
        /// </summary>
        public static int PosEx([In] string SubStr, [In] string S, int Offset)
        {
            int Len = (S == null) ? 0 : S.Length;
            if (Offset <= 0 || Len == 0 || Offset > Len || string.IsNullOrEmpty(SubStr))
                return 0;
            return S.IndexOf(SubStr, Offset - 1, StringComparison.Ordinal) + 1;
        }

        /// <summary>
        /// Case-sensitive test that AText begins with ASubText.
        /// </summary>
        public static bool StartsStr([In] string ASubText, [In] string AText)
        {
            return (AText ?? "").StartsWith(ASubText ?? "", StringComparison.Ordinal);
        }

        /// <summary>
        /// Test that AText begins with ASubText, ignoring case.
        /// </summary>
        public static bool StartsText([In] string ASubText, [In] string AText)
        {
            return (AText ?? "").StartsWith(ASubText ?? "", StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// Case-sensitive test that AText ends with ASubText.
        /// </summary>
        public static bool EndsStr([In] string ASubText, [In] string AText)
        {
            return (AText ?? "").EndsWith(ASubText ?? "", StringComparison.Ordinal);
        }

        /// <summary>
        /// The characters of S as an array; a null string gives an empty array.
        /// </summary>
        public static char[] CharArrayOf([In] string S)
        {
            return (S == null) ? new char[0] : S.ToCharArray();
        }
    }
}
