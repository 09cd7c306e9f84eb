/*
 * Plain record of pattern settings: a type tag, context, prefix and suffix strings with their
 * divider strings, a filter and a title flag; its static constructor initializes the
 * HmTranslatorUtils unit first.
 */
namespace HmTranslatorUtils
{
    using Borland.Delphi;
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Auto)]
    internal struct TTrxPattern
    {
        public TPatternType Typ;
        public string Context;
        public string Prefix;
        public string Prefix_Div;
        public string Suffix_Div;
        public string Suffix;
        public string Filter;
        public bool MatchTitles;

        static TTrxPattern() => System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(HmTranslatorUtils.Units.HmTranslatorUtils).TypeHandle);
    }
}
