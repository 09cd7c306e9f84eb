/*
 * Checks TStringList rules in process. Sorted lists order and search without case unless
 * CaseSensitive is set, and they drop a duplicate on Add. Text splits on any line break and joins
 * with CRLF, and LoadFromFile reads UTF-8 with a byte order mark.
 */
using System.IO;
using System.Text;
using Borland.Vcl;
using Xunit;

namespace TelraDor.Tests
{
    /// <summary>The string-list rules the jobs rest on: sorted lookup, duplicates, text lines, file encoding.</summary>
    public class StringListTests
    {
        [Fact]
        public void SortedListKeepsOrderAndFindsWithoutCase()
        {
            var list = new TStringList();
            list.Sorted = true;
            list.Add("b");
            list.Add("C");
            list.Add("a");
            // The default sort ignores case, so C follows b, and Text ends with a CRLF after the
            // last item.
            Assert.Equal("a\r\nb\r\nC\r\n", list.Text);
            Assert.Equal(1, list.IndexOf("B"));
        }

        [Fact]
        public void CaseSensitiveSortedListTellsCaseApart()
        {
            var list = new TStringList();
            list.Sorted = true;
            list.CaseSensitive = true;
            list.Add("b");
            Assert.Equal(-1, list.IndexOf("B"));
            Assert.Equal(0, list.IndexOf("b"));
        }

        [Fact]
        public void SortedListIgnoresDuplicateByDefault()
        {
            var list = new TStringList();
            list.Sorted = true;
            list.Add("x");
            // Add returns the index of the existing x, matched without case, and Count stays 1.
            Assert.Equal(0, list.Add("X"));
            Assert.Equal(1, list.Count);
        }

        [Fact]
        public void TextSplitsOnCrLfCrAndLfAndJoinsWithCrLf()
        {
            var list = new TStringList();
            list.Text = "a\r\nb\nc\rd\r\n";
            // The trailing CRLF adds no empty fifth line.
            Assert.Equal(4, list.Count);
            Assert.Equal("d", list[3]);
            Assert.Equal("a\r\nb\r\nc\r\nd\r\n", list.Text);
        }

        [Fact]
        public void LoadFromFileReadsUtf8WithBom()
        {
            string path = Path.GetTempFileName();
            try
            {
                // The file is written with a BOM; the first string reads back without it and with
                // its non-ASCII letters intact.
                File.WriteAllText(path, "Gr\u00f6\u00dfe;\u00e9t\u00e9\r\nzwei", new UTF8Encoding(true));
                var list = new TStringList();
                list.LoadFromFile(path);
                Assert.Equal(2, list.Count);
                Assert.Equal("Gr\u00f6\u00dfe;\u00e9t\u00e9", list[0]);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
