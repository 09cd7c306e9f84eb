/*
 * In-process tests of the Borland System-unit string helpers: CopyString, CompareStrings, Pos and
 * DeleteString use 1-based positions, and in these cases out-of-range arguments are clamped
 * without throwing.
 */
using Xunit;
using SystemUnit = Borland.Delphi.Units.System;

namespace TelraDor.Tests
{
    /// <summary>The System-unit string rules the CSV and XML jobs rest on: 1-based, clamped.</summary>
    public class SystemUnitTests
    {
        [Fact]
        public void CopyStringIsOneBasedAndClamped()
        {
            Assert.Equal("bcd", SystemUnit.CopyString("abcde", 2, 3));
            Assert.Equal("cde", SystemUnit.CopyString("abcde", 3, int.MaxValue));
            // Start 0 is treated as 1, which gives the first two characters.
            Assert.Equal("ab", SystemUnit.CopyString("abcde", 0, 2));
            Assert.Equal("", SystemUnit.CopyString("abc", 5, 1));
        }

        [Fact]
        public void CompareStringsTreatsNullAsEmptyAndIsOrdinal()
        {
            // Null equals empty, and the comparison is ordinal, so case matters.
            Assert.Equal(0, SystemUnit.CompareStrings(null, ""));
            Assert.True(SystemUnit.CompareStrings("ToCSV", "tocsv") != 0);
            Assert.True(SystemUnit.CompareStrings("a", "b") < 0);
        }

        [Fact]
        public void PosIsOneBasedAndZeroWhenMissing()
        {
            Assert.Equal(2, SystemUnit.Pos("|", "a|b"));
            Assert.Equal(0, SystemUnit.Pos("x", "abc"));
        }

        [Fact]
        public void DeleteStringRemovesOneBasedRange()
        {
            string s = "abcdef";
            SystemUnit.DeleteString(ref s, 2, 2);
            Assert.Equal("adef", s);
            // A start past the end deletes nothing.
            SystemUnit.DeleteString(ref s, 10, 1);
            Assert.Equal("adef", s);
        }
    }
}
