/*
 * Exercises the CSV table the importer reads translations through. Each test builds text, loads it
 * with LoadFromStrings, LoadFromFile or LoadFromClipboard, then moves through the records with
 * Next or Last and reads cells with FieldByName or Fields. Together the tests pin down how the
 * delimiter is chosen, how quoted cells, header names, field sizes and blank rows are handled, and
 * when a clipboard load is refused.
 */
using System.IO;
using Borland.Vcl;
using LormeDor;
using Xunit;

namespace TelraDor.Tests
{
    /// <summary>The CSV table the importer reads translations through (LormeDor.TTntCSVTable).</summary>
    public class CsvTableTests
    {
        static TStringList Lines(string text)
        {
            var list = new TStringList();
            list.Text = text;
            return list;
        }

        [Fact]
        public void GuessesTheDelimiterAndReadsRowsByHeaderName()
        {
            var table = new TTntCSVTable(null);
            // No delimiter is passed, so the table has to pick the semicolon itself. The quoted
            // cell keeps its own semicolon and line break, which is why only two records come
            // back.
            table.LoadFromStrings(Lines("Context;RefValue;Translated\r\ntitle;\"Open; close\r\nnow\";Yes\r\nkeyword;Tab;no\r\n"));
            Assert.Equal(2, table.RecordCount);
            // The lowercase name still finds the RefValue column.
            Assert.Equal("Open; close\r\nnow", table.FieldByName("refvalue").AsString);
            Assert.True(table.FieldByName("Translated").AsBoolean);
            table.Next();
            Assert.Equal("keyword", table.FieldByName("Context").AsString);
            Assert.False(table.FieldByName("Translated").AsBoolean);
            table.Next();
            Assert.True(table.Eof);
        }

        [Fact]
        public void NamesEmptyAndRepeatedHeadersAndSizesFields()
        {
            var table = new TTntCSVTable(null);
            table.MinFieldSize = 10;
            // The empty second header and the repeated A become Field2 and Field3, named by column
            // position. The first column's one-character values are raised to MinFieldSize 10, and
            // the third column is sized 19 by its longest value.
            table.LoadFromStrings(Lines("A,,A\r\n1,22,a much longer value\r\n"));
            Assert.Equal("A", table.Fields[0].FieldName);
            Assert.Equal("Field2", table.Fields[1].FieldName);
            Assert.Equal("Field3", table.Fields[2].FieldName);
            Assert.Equal(10, table.FieldDefs[0].Size);
            Assert.Equal(19, table.FieldDefs[2].Size);
        }

        [Fact]
        public void AutoTrimDropsBlankRows()
        {
            var table = new TTntCSVTable(null);
            // With AutoTrim on by default, the row holding only spaces and a comma is dropped.
            table.LoadFromStrings(Lines("A,B\r\n1,2\r\n , \r\n3,4\r\n"));
            Assert.Equal(2, table.RecordCount);
            table.AutoTrim = false;
            table.LoadFromStrings(Lines("A,B\r\n1,2\r\n , \r\n3,4\r\n"));
            Assert.Equal(3, table.RecordCount);
        }

        [Fact]
        public void LoadsAUtf8File()
        {
            string file = Path.GetTempFileName();
            // The true argument writes a UTF-8 byte-order mark ahead of the text.
            File.WriteAllText(file, "Context,TranValue\r\ntitle,Über\r\n", new System.Text.UTF8Encoding(true));
            var table = new TTntCSVTable(null);
            table.LoadFromFile(file);
            File.Delete(file);
            Assert.Equal("Über", table.FieldByName("TranValue").AsString);
        }

        [Fact]
        public void LoadsTabDelimitedTextFromTheClipboardOrRefuses()
        {
            var table = new TTntCSVTable(null);
            Borland.Vcl.Units.Clipbrd.Clipboard().AsText = "one line without tabs";
            Assert.Throws<TntSysUtils.ETntGeneralError>(() => table.LoadFromClipboard('\t', false));
            Borland.Vcl.Units.Clipbrd.Clipboard().AsText = "a\tb\r\nc\td\r\n";
            table.LoadFromClipboard('\t', false);
            Assert.Equal(2, table.RecordCount);
            Assert.Equal("b", table.Fields[1].AsString);
            // Copied cells usually end without a line break after the last row.
            Borland.Vcl.Units.Clipbrd.Clipboard().AsText = "a\tb\r\nc\td";
            table.LoadFromClipboard('\t', false);
            table.Last();
            Assert.Equal("d", table.Fields[1].AsString);
        }
    }
}
