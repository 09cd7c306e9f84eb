/*
 * End-to-end tests that start the built program as a separate dotnet process for every call and
 * check its console output, the CSV files it writes and the XML it produces. The constructor finds
 * tests/data by walking up from the test output folder and copies it into a GUID-named temp
 * folder, which Dispose deletes. xUnit builds a new instance per test, so each test gets its own
 * copy. Run collects stdout lines and fails the test on any stderr text or a hang. ReadCsv,
 * TranIDs, LoadXml and Element turn written files into values the asserts compare. Round-trip
 * tests run ToXML, then ToCSV on both the source and the result, and compare the sorted IDs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Xunit;

namespace TelraDor.Tests
{
    /// <summary>
    /// One test per job of the program, each running the built program (TelraDor.dll next to
    /// this assembly, through its own Main) on a copy of tests/data in a temporary folder: the
    /// program rewrites its input when it merges adjacent text elements.
    /// </summary>
    public class JobTests : IDisposable
    {
        /// <summary>
        /// Temp folder holding this test's copy of the data; it is also the working directory of
        /// every program run, so relative paths in the arguments resolve inside it.
        /// </summary>
        private readonly string work;

        public JobTests()
        {
            // The GUID name keeps concurrent or leftover test folders apart.
            work = Path.Combine(Path.GetTempPath(), "TelraDor.Tests." + Guid.NewGuid().ToString("N"));
            // The program edits this copy, so tests/data itself stays unchanged between runs.
            CopyFolder(FindDataFolder(), work);
        }

        public void Dispose()
        {
            // Recursive delete. An IOException, such as one caused by a file still held open, is
            // ignored and the folder stays behind; other exceptions still surface.
            try { Directory.Delete(work, true); } catch (IOException) { }
        }

        [Fact]
        public void HelpPrintsTheFiveUsageLines()
        {
            // Run already drops empty lines, so this is the full expected output of the help
            // switch, in this order.
            Assert.Equal(new[]
            {
                "Use parameter \"/mode\" to specify the mode: \"ToCSV\" or \"ToXML\".",
                "Use parameter \"/xml\" to specify the input XML file.",
                "Use parameter \"/csv\" to specify the input/output Translation CSV file.",
                "Use parameter \"/to-xml\" to specify the output XML file.",
                "Use parameter \"/pure-xml\" to specify the native XML files.",
            }, Run("/?"));
        }

        [Fact]
        public void ToCsvWritesOneRowPerDistinctTextConfigRowsFirst()
        {
            // A successful job prints nothing; usage errors print an Exception line, as the last
            // test shows.
            Assert.Empty(Run("/mode", "ToCSV", "/xml", "help/Sample.xml", "/csv", "en.csv"));
            List<Dictionary<string, string>> rows = ReadCsv(Path.Combine(work, "en.csv"), out string[] header);

            Assert.Equal(new[] { "Context", "RefValue", "TranValue", "TranID", "FilterType", "Translated", "Comment" }, header);
            // Sixteen distinct texts are expected from the sample project; the next line checks
            // that no two rows share a TranID.
            Assert.Equal(16, rows.Count);
            Assert.Equal(rows.Count, rows.Select(r => r["TranID"]).Distinct().Count());
            // Config rows come first: the importer reads translated pattern words from them.
            int configRows = rows.TakeWhile(r => r["Context"].StartsWith("config_")).Count();
            Assert.Equal(4, configRows);
            // The split must be clean: after the leading run of config_ rows, no config_ row
            // appears again.
            Assert.DoesNotContain(rows.Skip(configRows), r => r["Context"].StartsWith("config_"));

            // Patterns keep only the variable text; the ID is the CRC-32 of the full English text.
            Assert.Contains(rows, r => r["Context"] == "tip" && r["RefValue"] == "Save your work often." && r["TranID"] == "tip_7F23FD4B");
            Assert.Contains(rows, r => r["Context"] == "buttonpress" && r["RefValue"] == "OK" && r["FilterType"] == "Button");
            Assert.Contains(rows, r => r["Context"] == "tab" && r["RefValue"] == "Options");
            // A lower-case pattern word is a pattern word too: "Display tab" has the ID of "Display Tab".
            Assert.Contains(rows, r => r["Context"] == "tab" && r["RefValue"] == "Display" && r["TranValue"] == "Display" && r["TranID"] == "tab_B04DC738");
            // "Settings Tab" is left out: the import recreates it from the "Settings" title.
            Assert.DoesNotContain(rows, r => r["Context"] == "tab" && r["RefValue"] == "Settings");
            Assert.Contains(rows, r => r["Context"] == "keyword" && r["RefValue"] == "getting started" && r["FilterType"] == "Keyword");
            // The map caption and the topic title "Welcome" are one text.
            Assert.Single(rows, r => r["Context"] == "title" && r["RefValue"] == "Welcome");
            // Project setting rows are exported with Translated set to False.
            Assert.Contains(rows, r => r["RefValue"] == "Copyright, 2024 Example Ltd." && r["FilterType"] == "Project Setting" && r["Translated"] == "False");
            // The quotes and semicolon inside this text must survive the CSV round trip; ReadCsv
            // reads back the doubled quotes.
            Assert.Contains(rows, r => r["RefValue"] == "Change the \"default\" folder; the change is kept.");
            // Adjacent equal text elements are merged, in the source file too.
            Assert.Contains(rows, r => r["Context"] == "topic_welcome" && r["RefValue"] == "Open the file, then save it.");
            // The merge is visible in the copied source file, because ToCSV writes its input back.
            Assert.Contains("Open the file, then save it.", File.ReadAllText(Path.Combine(work, "help", "Topics", "welcome.xml")));
            // Neither the text en-us nor ... becomes a row.
            Assert.DoesNotContain(rows, r => r["RefValue"] == "en-us" || r["RefValue"] == "...");
        }

        [Fact]
        public void ToCsvOnPlainXmlUsesElementPathsPrefixedByTheFileName()
        {
            // Passing /pure-xml true switches to plain XML mode, where rows come from element
            // paths instead of help project parts.
            Assert.Empty(Run("/mode", "ToCSV", "/xml", "pure/strings.xml", "/csv", "strings.csv", "/pure-xml", "true"));
            List<Dictionary<string, string>> rows = ReadCsv(Path.Combine(work, "strings.csv"), out _);

            // The expected order is exact. The last value keeps its quotes and its embedded line
            // break, which ReadCsv reads back as part of one quoted cell.
            Assert.Equal(new[]
            {
                "resources_string|Sample", "resources_string|Hello, world!",
                "dialog_dialog_button|Cancel", "dialog_dialog_button|Open",
                "menu_menu_item_label|Open", "menu_menu_item_label|Save", "menu_menu_item_label|About \"Sample\"\nversion 1",
            }, rows.Select(r => r["Context"] + "|" + r["RefValue"]));
            // FilterType is the last underscore-separated part of Context; for example,
            // menu_menu_item_label gives label.
            Assert.All(rows, r => Assert.Equal(r["Context"].Substring(r["Context"].LastIndexOf('_') + 1), r["FilterType"]));
        }

        [Fact]
        public void ToXmlWritesTheTranslatedHelpProject()
        {
            // Created before the run, because the job is pointed at a file inside it.
            Directory.CreateDirectory(Path.Combine(work, "out"));
            // help_fr.csv is a prepared French translation kept in tests/data.
            Assert.Empty(Run("/mode", "ToXML", "/xml", "help/Sample.xml", "/csv", "help_fr.csv", "/to-xml", "out/Sample_fr.xml"));

            string output = Path.Combine(work, "out");
            // Besides the project file, the schema, the map and a baggage file are written next to
            // it, keeping the source folder layout.
            Assert.True(File.Exists(Path.Combine(output, "Sample_fr.xml")));
            Assert.True(File.Exists(Path.Combine(output, "helpproject.xsd")));
            Assert.True(File.Exists(Path.Combine(output, "Maps", "table_of_contents.xml")));
            Assert.True(File.Exists(Path.Combine(output, "Baggage", "logo.txt")));
            XmlDocument welcome = LoadXml(Path.Combine(output, "Topics", "welcome.xml"));
            XmlDocument settings = LoadXml(Path.Combine(output, "Topics", "settings.xml"));

            // The output keeps the English source in the tnt-trx-ref-value attribute, so XPath
            // finds each element by its source text.
            XmlElement tip = Element(welcome, "//text[@tnt-trx-ref-value='Tip: Save your work often.']");
            Assert.Equal("Astuce: Enregistrez souvent.", tip.InnerText);
            // Applied rows mark their element with tnt-trx-translated set to true.
            Assert.Equal("true", tip.GetAttribute("tnt-trx-translated"));
            Assert.Equal("Bienvenue", Element(welcome, "//title").InnerText);
            // The translated "Tab" word goes before the text ("Onglet_prefix"), and the row
            // left out of the CSV comes back from the translated title.
            Assert.Equal("Onglet Paramètres", Element(settings, "//text[@tnt-trx-ref-value='Settings Tab']").InnerText);
            Assert.Equal("Onglet Affichage", Element(welcome, "//text[@tnt-trx-ref-value='Display Tab']").InnerText);
            // A text equal to a title read from an earlier file takes the title's translation.
            Assert.Equal("Paramètres", Element(welcome, "//text[@tnt-trx-ref-value='Settings']").InnerText);
            // A row not marked Translated is not applied.
            Assert.Equal("getting started", Element(welcome, "//keyword").InnerText);
            // The CSV Comment column lands in the tnt-trx-comment attribute.
            Assert.Equal("reviewed, ok", Element(welcome, "//text[@tnt-trx-ref-value='This help explains the sample program.']").GetAttribute("tnt-trx-comment"));

            // The translated project gives the same IDs as its source.
            Assert.Empty(Run("/mode", "ToCSV", "/xml", "help/Sample.xml", "/csv", "en.csv"));
            Assert.Empty(Run("/mode", "ToCSV", "/xml", "out/Sample_fr.xml", "/csv", "fr.csv"));
            List<Dictionary<string, string>> french = ReadCsv(Path.Combine(work, "fr.csv"), out _);
            // The sorted ordinal ID lists must match, so translation changes no ID and neither
            // adds nor drops a row.
            Assert.Equal(TranIDs(Path.Combine(work, "en.csv")), TranIDs(Path.Combine(work, "fr.csv")));
            // The line break inside the translation may come back as CRLF or LF, so both are
            // accepted.
            Assert.Contains(french, r => r["TranValue"] == "Ouvrez le fichier,\r\npuis enregistrez-le." || r["TranValue"] == "Ouvrez le fichier,\npuis enregistrez-le.");
        }

        [Fact]
        public void ToXmlWritesTheTranslatedPlainXmlFiles()
        {
            Directory.CreateDirectory(Path.Combine(work, "out"));
            Assert.Empty(Run("/mode", "ToXML", "/xml", "pure/strings.xml", "/csv", "pure_fr.csv", "/to-xml", "out/strings_fr.xml", "/pure-xml", "true"));

            XmlDocument strings = LoadXml(Path.Combine(work, "out", "strings_fr.xml"));
            // Files reached from strings.xml are written under a folder named after the output
            // file, strings_fr, keeping subfolders such as more.
            XmlDocument menu = LoadXml(Path.Combine(work, "out", "strings_fr", "menu.xml"));
            XmlDocument dialog = LoadXml(Path.Combine(work, "out", "strings_fr", "more", "dialog.xml"));
            Assert.Equal("Bonjour, le monde !", Element(strings, "//string[@tnt-trx-ref-value='Hello, world!']").InnerText);
            // An element whose text is not among the exported rows keeps its text.
            Assert.Equal("1.0", Element(strings, "//string[@name='version']").InnerText);
            Assert.Equal("Ouvrir", Element(menu, "//item[@id='open']/label").InnerText);
            // Save stays in English, unlike Open in the same menu.
            Assert.Equal("Save", Element(menu, "//item[@id='save']/label").InnerText);
            Assert.Equal("Annuler", Element(dialog, "//button[@tnt-trx-ref-value='Cancel']").InnerText);

            Assert.Empty(Run("/mode", "ToCSV", "/xml", "pure/strings.xml", "/csv", "en.csv", "/pure-xml", "true"));
            Assert.Empty(Run("/mode", "ToCSV", "/xml", "out/strings_fr.xml", "/csv", "fr.csv", "/pure-xml", "true"));
            // Same round-trip check as for the help project: plain-mode translation keeps every
            // ID.
            Assert.Equal(TranIDs(Path.Combine(work, "en.csv")), TranIDs(Path.Combine(work, "fr.csv")));
        }

        /// <summary>
        /// Each case leaves out or misuses one parameter, and the expected message names it. In the
        /// last case the output is in the input's folder, not the same file, and that alone gives
        /// the same-path message.
        /// </summary>
        [Theory]
        [InlineData("Use parameter \"/mode\" to specify the mode: \"ToCSV\" or \"ToXML\".", "/mode", "Convert", "/xml", "help/Sample.xml", "/csv", "a.csv")]
        [InlineData("Use parameter \"/xml\" to specify the input XML file.", "/mode", "ToCSV", "/csv", "a.csv")]
        [InlineData("Use parameter \"/csv\" to specify the input/output Translation CSV file.", "/mode", "ToCSV", "/xml", "help/Sample.xml")]
        [InlineData("Use parameter \"/to-xml\" to specify the output XML file.", "/mode", "ToXML", "/xml", "help/Sample.xml", "/csv", "help_fr.csv")]
        [InlineData("The input XML and output XML cannot be on the same file path.", "/mode", "ToXML", "/xml", "help/Sample.xml", "/csv", "help_fr.csv", "/to-xml", "help/Sample_fr.xml")]
        public void UsageErrorsPrintOneExceptionLine(string message, params string[] args)
        {
            // The expected output is exactly one line, the message after an Exception: prefix,
            // with nothing on stderr.
            Assert.Equal(new[] { "Exception: " + message }, Run(args));
        }

        // ---- helpers ------------------------------------------------------------------------

        /// <summary>Runs the built program in the work folder; returns its output lines.</summary>
        private string[] Run(params string[] args)
        {
            // Runs TelraDor.dll from the test output folder through the dotnet host.
            string program = Path.Combine(AppContext.BaseDirectory, "TelraDor.dll");
            // When DOTNET_HOST_PATH is set it names the dotnet host running the tests; otherwise
            // dotnet is looked up on PATH.
            ProcessStartInfo start = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet")
            {
                WorkingDirectory = work,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
                StandardOutputEncoding = Encoding.UTF8,
            };
            // ArgumentList passes each argument as it is, so values with spaces or quotes need no
            // escaping.
            start.ArgumentList.Add(program);
            foreach (string Instance in args)
                start.ArgumentList.Add(Instance);
            using (Process process = Process.Start(start))
            {
                // Stderr is drained asynchronously while stdout is read, so neither pipe can fill
                // up and block the child process.
                System.Threading.Tasks.Task<string> error = process.StandardError.ReadToEndAsync();
                string output = process.StandardOutput.ReadToEnd();
                // Waits at most two minutes (120000 ms), so a hang fails the test instead of
                // stalling the test run.
                Assert.True(process.WaitForExit(120000), "the program did not finish");
                // Any stderr text fails the test, so a crash shows up even when stdout looks as
                // expected.
                Assert.Equal("", error.Result);
                // CRLF is folded to LF and blank lines are dropped, so a trailing newline adds no
                // empty entry and the result is the same on every platform.
                return output.Replace("\r\n", "\n").Split('\n').Where(line => line.Length != 0).ToArray();
            }
        }

        private static string FindDataFolder()
        {
            // Walks up from the test output folder towards the root and takes the first tests/data
            // that holds help/Sample.xml; if none does, it throws.
            for (DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
            {
                string data = Path.Combine(dir.FullName, "tests", "data");
                if (File.Exists(Path.Combine(data, "help", "Sample.xml")))
                    return data;
            }
            throw new DirectoryNotFoundException("tests/data not found above " + AppContext.BaseDirectory);
        }

        /// <summary>
        /// Recursive copy. File.Copy does not overwrite, so the target must not already hold these
        /// files; the fresh GUID folder ensures that.
        /// </summary>
        private static void CopyFolder(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            foreach (string dir in Directory.GetDirectories(from))
                CopyFolder(dir, Path.Combine(to, Path.GetFileName(dir)));
        }

        private static XmlDocument LoadXml(string file)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            return doc;
        }

        /// <summary>
        /// Returns the first match. A null result fails the assert, which names the XPath; a match
        /// that is not an element throws at the cast.
        /// </summary>
        private static XmlElement Element(XmlDocument doc, string xpath)
        {
            XmlElement element = (XmlElement)doc.SelectSingleNode(xpath);
            Assert.True(element != null, "no element " + xpath);
            return element;
        }

        /// <summary>
        /// Sorting ordinally makes the comparison ignore row order and culture.
        /// </summary>
        private static string[] TranIDs(string csv)
        {
            return ReadCsv(csv, out _).Select(r => r["TranID"]).OrderBy(id => id, StringComparer.Ordinal).ToArray();
        }

        /// <summary>
        /// Reads a comma-separated file: quoted cells may hold commas, doubled quotes and line
        /// breaks; the first row names the columns.
        /// </summary>
        private static List<Dictionary<string, string>> ReadCsv(string file, out string[] header)
        {
            // Reads the whole file at once. A quote switches to quoted mode, where commas and line
            // breaks are kept and a doubled quote gives one quote. For example, a,"b,""c"""
            // followed by CRLF gives the cells a and b,"c".
            string text = File.ReadAllText(file);
            List<List<string>> records = new List<List<string>>();
            List<string> record = new List<string>();
            StringBuilder cell = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (quoted)
                {
                    if (c != '"')
                        cell.Append(c);
                    else if (i + 1 < text.Length && text[i + 1] == '"')
                        cell.Append(text[++i]);
                    else
                        quoted = false;
                }
                else if (c == '"')
                    quoted = true;
                else if (c == ',')
                {
                    record.Add(cell.ToString());
                    cell.Clear();
                }
                else if (c == '\r' || c == '\n')
                {
                    // CRLF counts as one break; a lone CR or LF also ends a record, and an empty
                    // line gives a record with one empty cell.
                    if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
                        i++;
                    record.Add(cell.ToString());
                    cell.Clear();
                    records.Add(record);
                    record = new List<string>();
                }
                else
                    cell.Append(c);
            }
            // Keeps a last record that has no line break after it; a file ending in a break adds
            // nothing here.
            if (cell.Length != 0 || record.Count != 0)
            {
                record.Add(cell.ToString());
                records.Add(record);
            }
            // An empty file gives no records, so this index throws.
            header = records[0].ToArray();
            // An out parameter cannot be used inside a lambda, so the lambda captures a local
            // copy.
            string[] names = header;
            // Each row maps every header name to its cell. Short rows get empty strings, extra
            // cells are dropped, and a repeated header name would make ToDictionary throw.
            return records.Skip(1).Select(r => names.Select((name, i) => (name, value: i < r.Count ? r[i] : ""))
                .ToDictionary(p => p.name, p => p.value)).ToList();
        }
    }
}
