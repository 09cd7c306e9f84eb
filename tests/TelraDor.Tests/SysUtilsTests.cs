/*
 * In-process tests of the SysUtils helpers, one rule per test: trimming, path splitting, Format
 * directives, StringReplace flags, line-break conversion and case-insensitive comparison.
 */
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Units;
using Xunit;

namespace TelraDor.Tests
{
    /// <summary>The SysUtils string and path rules the jobs rest on.</summary>
    public class SysUtilsTests
    {
        [Fact]
        public void TrimDropsBlanksAndControlCharactersAtBothEnds()
        {
            // Tab, CR and LF are trimmed along with spaces, while the inner space stays.
            Assert.Equal("a b", SysUtils.Trim(" \t a b \r\n"));
        }

        [Fact]
        public void TrimOfOnlyBlanksIsEmpty()
        {
            Assert.Equal("", SysUtils.Trim(" \t\r\n"));
        }

        [Fact]
        public void ExtractFilePathKeepsTheTrailingSeparator()
        {
            // The result ends with the separator, so a file name can be appended directly.
            Assert.Equal("/home/user/project/", SysUtils.ExtractFilePath("/home/user/project/help.xml"));
        }

        [Fact]
        public void ExtractFilePathOfABareNameIsEmpty()
        {
            Assert.Equal("", SysUtils.ExtractFilePath("help.xml"));
        }

        [Fact]
        public void FormatFillsStringAndIntegerDirectives()
        {
            Assert.Equal("list has 3 items", SysUtils.Format("%s has %d items", "list", 3));
        }

        [Fact]
        public void FormatPadsToWidthAndLeftAlignsWithMinus()
        {
            // Width 5 pads with spaces on the left; the minus moves the padding to the right.
            Assert.Equal("[ab   ][   ab]", SysUtils.Format("[%-5s][%5s]", "ab", "ab"));
        }

        [Fact]
        public void FormatWritesFixedPrecisionWithTheDecimalSeparator()
        {
            // The expected text is built with DecimalSeparator, so the check holds under any
            // culture setting.
            Assert.Equal("3" + SysUtils.DecimalSeparator + "14", SysUtils.Format("%.2f", 3.14159));
        }

        [Fact]
        public void FormatWritesDoubledPercentAsOne()
        {
            Assert.Equal("100%", SysUtils.Format("%d%%", 100));
        }

        [Fact]
        public void StringReplaceWithoutReplaceAllChangesTheFirstMatchOnly()
        {
            Assert.Equal("a-bXc", SysUtils.StringReplace("aXbXc", "X", "-", TReplaceFlags.rfNone));
        }

        [Fact]
        public void StringReplaceWithReplaceAllChangesEveryMatch()
        {
            Assert.Equal("a-b-c", SysUtils.StringReplace("aXbXc", "X", "-", TReplaceFlags.rfReplaceAll));
        }

        [Fact]
        public void StringReplaceWithIgnoreCaseMatchesEitherCase()
        {
            Assert.Equal("a-b-c", SysUtils.StringReplace("aXbxc", "x", "-", TReplaceFlags.rfReplaceAll | TReplaceFlags.rfIgnoreCase));
        }

        [Fact]
        public void StringReplaceIsCaseSensitiveByDefault()
        {
            // Without rfIgnoreCase, only the lower-case x is replaced.
            Assert.Equal("aXb-c", SysUtils.StringReplace("aXbxc", "x", "-", TReplaceFlags.rfReplaceAll));
        }

        [Fact]
        public void AdjustLineBreaksToCrLfPrefixesLoneLineFeeds()
        {
            // Only the lone LF gains a CR; the existing CRLF is left alone.
            Assert.Equal("a\r\nb\r\nc", SysUtils.AdjustLineBreaks("a\nb\r\nc", TTextLineBreakStyle.tlbsCRLF));
        }

        [Fact]
        public void AdjustLineBreaksToLfTurnsCrLfIntoLf()
        {
            Assert.Equal("a\nb\nc", SysUtils.AdjustLineBreaks("a\r\nb\nc", TTextLineBreakStyle.tlbsLF));
        }

        [Fact]
        public void CompareTextIgnoresCase()
        {
            Assert.Equal(0, SysUtils.CompareText("Help.XML", "help.xml"));
        }

        [Fact]
        public void CompareTextSortsByCharacterThenLength()
        {
            Assert.True(SysUtils.CompareText("abc", "abd") < 0);
            // When one string is a prefix of the other, the shorter one sorts first.
            Assert.True(SysUtils.CompareText("ab", "a") > 0);
        }
    }
}
