/*
 * Provides helpers for registry key paths and for expanding environment variables in path strings
 * read from the registry. RegAbsolutePath builds on ExcludeTrailingRegPathDelim to give a path one
 * leading backslash and no trailing one. GetExpandedPathFromReg passes a raw string through the
 * Windows ExpandEnvironmentStrings call into a buffer of fixed capacity. The static constructor
 * calls Initialize, which does nothing.
 */
#pragma warning disable
namespace TntLXRegistry.Units
{
    using VeldeTec.Units;
    using TntSysUtils.Units;
    using Borland.Vcl.Units;
    using System.Runtime.InteropServices;

    public sealed class TntLXRegistry
    {
        static TntLXRegistry()
        {
            Initialize();
        }

        /// <summary>
        /// Registry paths are delimited by a backslash whatever the host's PathDelim is (a slash
        /// on Linux and macOS), so the registry code uses this instead of PathDelim.
        /// </summary>
        internal const char RegPathDelim = '\\';

        /// <summary>
        /// ExcludeTrailingPathDelimiter for registry paths: drops one trailing backslash.
        /// </summary>
        internal static string ExcludeTrailingRegPathDelim(string RegPath)
        {
            if (!string.IsNullOrEmpty(RegPath) && RegPath[RegPath.Length - 1] == RegPathDelim)
                return RegPath.Substring(0, RegPath.Length - 1);
            return RegPath;
        }

        internal static string RegAbsolutePath(string RegPath)
        {
            string path = RegPath;
            // A null or empty path, or one not starting with a backslash, gets one prefixed:
            // "Software\Foo\" becomes "\Software\Foo\", and null or "" becomes "\".
            if ((path?.Length ?? 0) == 0 || path[0] != RegPathDelim)
                path = System.String.Concat(Borland.Delphi.Units.System.CharToString(RegPathDelim), path);
            // The root "\" on its own is kept, because stripping its backslash would leave an
            // empty string; any other path loses one trailing backslash, so "\Software\Foo\" ends
            // as "\Software\Foo".
            if (Borland.Delphi.Units.System.CompareStrings(path, Borland.Delphi.Units.System.CharToString(RegPathDelim)) != 0)
                path = ExcludeTrailingRegPathDelim(path);
            return path;
        }

        public static string GetExpandedPathFromReg([In] string RawPath)
        {
            // The buffer starts with a capacity of 261 characters, and that capacity is passed as
            // the size ExpandEnvironmentStrings may write into.
            System.Text.StringBuilder buffer = new System.Text.StringBuilder(261);
            string source = RawPath;
            System.Text.StringBuilder target = buffer;
            int size = buffer.Capacity;
            // Guards the conversion of size to uint below, raising a range error for a negative
            // value.
            if (size < 0) throw (System.Exception)Borland.Delphi.Units.System.CreateRangeError();
            Borland.Vcl.Units.Windows.ExpandEnvironmentStrings(source, target, (uint)size);
            return buffer.ToString();
        }

        public static void Initialize()
        {
        }

        private static class TypeReferences
        {
            private static TTntRegistryLX TTntRegistryLX;
        }
    }
}
