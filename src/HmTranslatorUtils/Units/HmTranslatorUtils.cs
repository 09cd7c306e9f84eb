/*
 * Turns help-project XML into a translation CSV, and writes a translated CSV back into copies of
 * the XML. On export, GetHmTrxItems reads the project file and then the files under Maps and
 * Topics (for pure xml, the folder named after the project file). For each element marked
 * translate="true", CreateHmTrxItem builds an item with a context, a sort key, and a TranID made
 * from the context plus a checksum of its reference text. ExportHmXmlToTranCSV sorts these items
 * and writes one row per distinct TranID. On import, ApplyTransCSVToXml reads the rows, re-expands
 * pattern rows with translated words taken from config rows, and adds pattern items built from
 * titles; SaveHmTrxItems then recomputes each node's TranID to find its translation. The static
 * Patterns table drives both directions, and the Titles list grows as files are read, so both
 * directions must visit files in the same order for IDs to agree.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Borland.Vcl;
using TntClasses;
using DelphiSystem = Borland.Delphi.Units.System;
using SysUtils = Borland.Vcl.Units.SysUtils;

namespace HmTranslatorUtils.Units
{
	// Utilities for comparing BelvoRo translation xml output to trx
	public sealed class HmTranslatorUtils
	{
	    /// <summary>
	    /// One entry per TPatternType, stored at the index equal to its type's ordinal;
	    /// ValidatePatterns checks this and the 15-slot TPrefixSuffix arrays rely on it. A text
	    /// fits a pattern when it starts with Prefix+Prefix_Div and ends with Suffix_Div+Suffix,
	    /// ignoring case: "Press the &lt;OK&gt; button." fits buttonpress and "Main Tab" fits tab.
	    /// Context starts the TranID, Filter becomes the FilterType column, and MatchTitles marks
	    /// the patterns that ApplyTransCSVToXml also builds from every topic title. Array order
	    /// decides which pattern wins when several fit.
	    /// </summary>
	    internal static readonly TTrxPattern[] Patterns = new TTrxPattern[15]
	    {
	        new TTrxPattern { Typ = TPatternType.ptMenuPath, Context = "menupath", Prefix = "Menu Path", Prefix_Div = ": ", Suffix_Div = "", Suffix = "", Filter = "Menu Path", MatchTitles = false },
	        new TTrxPattern { Typ = TPatternType.ptExercises, Context = "exercises", Prefix = "Exercises", Prefix_Div = ": ", Suffix_Div = "", Suffix = "", Filter = "Exercises", MatchTitles = true },
	        new TTrxPattern { Typ = TPatternType.ptExercise, Context = "exercise", Prefix = "Exercise", Prefix_Div = ": ", Suffix_Div = "", Suffix = "", Filter = "Exercise", MatchTitles = true },
	        new TTrxPattern { Typ = TPatternType.ptTutorial, Context = "tutorial", Prefix = "Tutorial", Prefix_Div = ": ", Suffix_Div = "", Suffix = "", Filter = "Tutorial", MatchTitles = true },
	        new TTrxPattern { Typ = TPatternType.ptRefGuide, Context = "refguide", Prefix = "Reference Guide", Prefix_Div = ": ", Suffix_Div = "", Suffix = "", Filter = "Reference Guide", MatchTitles = true },
	        new TTrxPattern { Typ = TPatternType.ptTip, Context = "tip", Prefix = "Tip", Prefix_Div = ": ", Suffix_Div = "", Suffix = "", Filter = "Tip", MatchTitles = true },
	        new TTrxPattern { Typ = TPatternType.ptNote, Context = "note", Prefix = "Note", Prefix_Div = ": ", Suffix_Div = "", Suffix = "", Filter = "Note", MatchTitles = true },
	        new TTrxPattern { Typ = TPatternType.ptExample, Context = "example", Prefix = "Example", Prefix_Div = ": ", Suffix_Div = "", Suffix = "", Filter = "Example", MatchTitles = true },
	        new TTrxPattern { Typ = TPatternType.ptReadMore, Context = "readmore", Prefix = "Read More", Prefix_Div = " > ", Suffix_Div = "", Suffix = "", Filter = "Read More", MatchTitles = true },
	        new TTrxPattern { Typ = TPatternType.ptTab, Context = "tab", Prefix = "", Prefix_Div = "", Suffix_Div = " ", Suffix = "Tab", Filter = "Tab", MatchTitles = true },
	        new TTrxPattern { Typ = TPatternType.ptScreen, Context = "Screen", Prefix = "", Prefix_Div = "", Suffix_Div = " ", Suffix = "Screen", Filter = "Screen", MatchTitles = true },
	        new TTrxPattern { Typ = TPatternType.ptView, Context = "View", Prefix = "", Prefix_Div = "", Suffix_Div = " ", Suffix = "View", Filter = "View", MatchTitles = true },
	        new TTrxPattern { Typ = TPatternType.ptDialog, Context = "Dialog", Prefix = "", Prefix_Div = "", Suffix_Div = " ", Suffix = "Dialog", Filter = "Dialog", MatchTitles = true },
	        new TTrxPattern { Typ = TPatternType.ptCheckbox, Context = "checkbox", Prefix = "Checkbox", Prefix_Div = ": ", Suffix_Div = "", Suffix = "", Filter = "Checkbox", MatchTitles = true },
	        new TTrxPattern { Typ = TPatternType.ptButtonPress, Context = "buttonpress", Prefix = "Press the", Prefix_Div = " <", Suffix_Div = "> ", Suffix = "button.", Filter = "Button", MatchTitles = true }
	    };
	    
	    /// <summary>
	    /// Runs once before the class is first used; if an entry is out of place, the assertion is
	    /// raised during type initialization, so the class cannot be used at all rather than
	    /// reading a wrong pattern later.
	    /// </summary>
	    static HmTranslatorUtils()
	    {
	        ValidatePatterns();
	    }

	    // 2019-04-21
	    internal static bool StringIsPunctuation(string s)
	    {
	        // Returns true unless some character is a letter, so digits, spaces and symbols all
	        // count as punctuation: "12 - 3" and "..." give true, "a." gives false. A null or
	        // empty string gives true because the loop never runs.
	        int I_ = 0;
	        char c;
	        int loopTo = (s != null ? s.Length : 0);
	        bool Result = true;
	        string s_ = s;
	        for (I_ = 0; I_ < loopTo; I_++)
	        {
	            c = s_[I_];
	            // The first letter found settles the answer, so the scan stops there.
	            if (char.IsLetter(c) && !(char.IsPunctuation(c)))
	            {
	                Result = false;
	                break;
	            }
	        }

	        return Result;
	    }


	    /////////////////////////////////////////////////////////////////////
	    //
	    // support old and new xml
	    //
	    /////////////////////////////////////////////////////////////////////
	    internal static string GetNodeText(XmlNode Node)
	    {
	        // Looks only at the first child. A leading text node wins even if elements follow, so
	        // "<p>abc<b>x</b></p>" gives "abc". A single CDATA child gives its content. An empty
	        // element, or one whose first child is an element or comment, gives "".
	        string Result = "";

	        // HasChildNodes is tested first so ChildNodes[0] is never read on an empty element.
	        if (Node.HasChildNodes == true && Node.ChildNodes[0].NodeType == XmlNodeType.Text)
	        {
	            Result = Node.ChildNodes[0].Value;
	        }
	        else if (Node.HasChildNodes == true && Node.ChildNodes.Count == 1 && Node.ChildNodes[0].NodeType == XmlNodeType.CDATA)
	        {
	            Result = Node.ChildNodes[0].InnerText;
	        }

	        return Result;
	    }

	    /// <summary>
	    /// Writes into the same two shapes GetNodeText reads, so a value read from a node can be
	    /// written back to it. For any other shape the node is left unchanged and nothing reports
	    /// it. Only the first text child is replaced, so text after a nested element stays as it
	    /// was.
	    /// </summary>
	    internal static void SetNodeText(XmlNode Node, string Value)
	    {
	        if (Node.HasChildNodes == true && Node.ChildNodes[0].NodeType == XmlNodeType.Text)
	        {
	            Node.ChildNodes[0].Value = Value;
	        }
	        else if (Node.HasChildNodes == true && Node.ChildNodes.Count == 1 && Node.ChildNodes[0].NodeType == XmlNodeType.CDATA)
	        {
	            Node.ChildNodes[0].InnerText = Value;
	        }
	    }


	    // tnt-trx-ref-value supports old and new xml
	    internal static string GetNode_RefValue(XmlNode Node, string Default)
	    {
	        // Prefers the English source kept in tnt-trx-ref-value, which SaveHmTrxItems writes
	        // when it replaces a node's text, so a translated file still yields the original
	        // reference and the same TranID. A missing or empty attribute gives Default: with
	        // Default "Save" and no attribute the result is "Save".
	        string Result = "";

	        if (Node.Attributes["tnt-trx-ref-value"] != null)
	            Result = Node.Attributes["tnt-trx-ref-value"].Value;
	        if (DelphiSystem.CompareStrings(Result, "") == 0)
	            Result = Default;
	        return Result;
	    }

	    /// <summary>
	    /// True only when tnt-trx-translated is present and equals "true"; a missing attribute or
	    /// any other value gives false.
	    /// </summary>
	    internal static bool GetNode_Translated(XmlNode Node)
	    {
	        bool Result = false;
	        if (Node.Attributes["tnt-trx-translated"] != null)
	            Result = DelphiSystem.CompareStrings(Node.Attributes["tnt-trx-translated"].Value, "true") == 0;

	        return Result;
	    }



	    /////////////////////////////////////////////////////////////////////
	    //
	    //  Trx Data from XML
	    //
	    /////////////////////////////////////////////////////////////////////
	    internal static bool AutoSkipTranslationBasedOnText(XmlNode Node, bool PureXml)
	    {
	        // Returns true when the node should get no trx item; CreateHmTrxItem then leaves
	        // TranID empty and AddToTrxListFromNodes drops it. The text tested is the stored
	        // reference value if present, otherwise the node text, trimmed.
	        string RefValue = GetNodeText(Node);
	        RefValue = GetNode_RefValue(Node, RefValue);
	        RefValue = SysUtils.Trim(RefValue);
	        // Pure xml skips only empty text and text without a letter. Otherwise a node is kept
	        // only when its text has a letter, differs from the two literal names, holds no CR or
	        // LF, and is not wholly wrapped as "<%...%>". It must also not be one of the listed
	        // fixed values for caption or config-value nodes. For "<%X%>" (length 5), Pos gives 1
	        // for "<%" and 4 for "%>", which equals 5-1, so that text is skipped.
	        if (PureXml == true)
	            return !(DelphiSystem.CompareStrings(RefValue, "") != 0 && !(StringIsPunctuation(RefValue.Trim())));
	        else
	            return !((DelphiSystem.CompareStrings(RefValue, "") != 0 && !(StringIsPunctuation(RefValue.Trim())) && DelphiSystem.CompareStrings(RefValue, "DalmeRex") != 0 && DelphiSystem.CompareStrings(RefValue, "IxdaRo") != 0 && RefValue.IndexOf('\r') == -1 && RefValue.IndexOf('\n') == -1) && (DelphiSystem.Pos("<%", RefValue) != 1 || DelphiSystem.Pos("%>", RefValue) != (RefValue != null ? RefValue.Length : 0) - 1) && (DelphiSystem.CompareStrings(Node.Name, "caption") != 0 || DelphiSystem.CompareStrings(RefValue, "home") != 0) && (DelphiSystem.CompareStrings(Node.Name, "config-value") != 0 || DelphiSystem.CompareStrings(RefValue, "en-us") != 0) && (DelphiSystem.CompareStrings(Node.Name, "config-value") != 0 || DelphiSystem.CompareStrings(RefValue, "ANSI_CHARSET") != 0) && (DelphiSystem.CompareStrings(Node.Name, "config-value") != 0 || DelphiSystem.CompareStrings(RefValue, "English.lng") != 0));

	    }

	    /// <summary>
	    /// Tries the patterns in array order and returns the first Context whose prefix and suffix
	    /// both fit, ignoring case; an empty prefix pair or suffix pair always fits. "Tip: Use the
	    /// keys" gives "tip", "Main Tab" gives "tab", and text fitting nothing gives "". RefValue
	    /// must not be null.
	    /// </summary>
	    internal static string GetTrxContext_FromPattern(string RefValue)
	    {
	        string Result = "";
	        foreach (var Pattern in Patterns)
	        {
	            bool B1 = (DelphiSystem.CompareStrings(Pattern.Prefix, "") == 0 && DelphiSystem.CompareStrings(Pattern.Prefix_Div, "") == 0);
	            if (! B1)
	                B1 = RefValue.StartsWith(Pattern.Prefix + Pattern.Prefix_Div, StringComparison.InvariantCultureIgnoreCase);
	            bool B2 = (DelphiSystem.CompareStrings(Pattern.Suffix_Div, "") == 0 && DelphiSystem.CompareStrings(Pattern.Suffix, "") == 0);
	            if (! B2)
	                B2 = RefValue.EndsWith(Pattern.Suffix_Div + Pattern.Suffix, StringComparison.InvariantCultureIgnoreCase);
	            if (B1 && B2)
	            {
	                Result = Pattern.Context;
	                break;
	            }
	        }

	        return Result;
	    }

	    /// <summary>
	    /// Builds the context that names an item in the CSV and starts its TranID; a null Node
	    /// raises an assertion. Titles must hold the titles read so far, since a text equal to one
	    /// of them gets the "title" context.
	    /// </summary>
	    internal static string GetTrxContext(XmlNode Node, string TopicName, TStrings Titles, bool PureXml)
	    {
	        if (Node == null)
	            DelphiSystem.RaiseAssertionFailed("Assertion failure", "C:\\dev\\source\\IxdaRo\\lib\\TntTrx.NET\\TelraDor\\HmTranslatorUtils.pas", 196);

	        string Result = "";

	        // Pure xml: context is the element path, prefixed by the topic name
	        if (PureXml == true)
	        {
	            // Collects element names from the node up to the document element, outermost
	            // first, joined with "_": a <p> inside <topic> inside <help> gives "help_topic_p".
	            // The loop ends on the XmlDocument itself, whose ParentNode is null, so its name
	            // is not added.
	            while (Node != null && Node.ParentNode != null)
	            {
	                if (DelphiSystem.CompareStrings(Result, "") == 0)
	                    Result = Node.Name;
	                else
	                    Result = Node.Name + "_" + Result;
	                Node = Node.ParentNode;
	            }

	            // The topic name is lower-cased, then a trailing "-en" and a trailing
	            // "viewcontroller" are cut off: "StartViewController-en" becomes "start", so the
	            // path above becomes "start_help_topic_p". With an empty topic name or empty path,
	            // the path is used alone.
	            if (DelphiSystem.CompareStrings(TopicName, "") != 0 && DelphiSystem.CompareStrings(Result, "") != 0)
	            {
	                TopicName = TopicName.ToLowerInvariant();
	                if (TopicName.EndsWith("-en"))
	                    TopicName = DelphiSystem.CopyString(TopicName, 1, (TopicName != null ? TopicName.Length : 0) - 3);
	                if (TopicName.EndsWith("viewcontroller"))
	                    TopicName = DelphiSystem.CopyString(TopicName, 1, (TopicName != null ? TopicName.Length : 0) - 14);
	                Result = TopicName + "_" + Result;
	            }
	        }
	        else
	        {


	            Result = "";

	            // The reference value, not the current text, decides the context, so a node
	            // already translated keeps its English context.
	            string RefValue = GetNode_RefValue(Node, GetNodeText(Node));
	            if (DelphiSystem.CompareStrings(GetTrxContext_FromPattern(RefValue), "") != 0)
	            {
	                Result = GetTrxContext_FromPattern(RefValue);
	            }
	            else if (Titles.IndexOf(RefValue) != -1 || (Node != null && DelphiSystem.CompareStrings(Node.Name, "title") == 0))
	            {
	                // Titles are checked before the upward walk, so a text equal to an earlier
	                // title counts as "title" even deep inside a topic; the order in which nodes
	                // are read therefore affects contexts.
	                Result = "title";
	            }
	            else if (Node != null && DelphiSystem.CompareStrings(Node.Name, "keyword") == 0)
	            {
	                Result = "keyword";
	            }
	            else
	            {
	                // Walks up towards the helpproject element, building a name path. Reaching a
	                // topic discards that path and gives "topic_" plus the id, or plus TopicName
	                // when there is no id, so all plain text in one topic shares a context. A
	                // topicref gives "title". Without a helpproject ancestor, the walk ends after
	                // the document node.
	                while (Node != null && DelphiSystem.CompareStrings(Node.Name, "helpproject") != 0)
	                {
	                    if (DelphiSystem.CompareStrings(Node.Name, "topic") == 0)
	                    {
	                        if (Node.Attributes["id"] != null)
	                            Result = "topic_" + Node.Attributes["id"].Value;
	                        else
	                            Result = "topic_" + TopicName;
	                        break;
	                    }

	                    // A config-value replaces the path with its name attribute, and the
	                    // enclosing config-group then wraps it: <config-group
	                    // name="g"><config-value name="v"> gives "config_g_v". Both elements must
	                    // carry a name attribute.
	                    if (DelphiSystem.CompareStrings(Node.Name, "config-value") == 0)
	                        Result = Node.Attributes["name"].Value;
	                    else if (DelphiSystem.CompareStrings(Node.Name, "config-group") == 0)
	                    {
	                        Result = "config_" + Node.Attributes["name"].Value + "_" + Result;
	                        break;
	                    }
	                    else if (DelphiSystem.CompareStrings(Node.Name, "topicref") == 0)
	                    {
	                        Result = "title";
	                        break;
	                    }
	                    else
	                        Result = Node.Name + "_" + Result;
	                    Node = Node.ParentNode;
	                }
	            }
	        }

	        return Result;
	    }


	    /////////////////////////////////////////////////////////////////////
	    //
	    //  Trx Data from Trx File
	    //
	    /////////////////////////////////////////////////////////////////////
	    internal static Dictionary<string, int> CreateContextOrders()
	    {
	        // Fixes the priority of the known contexts: "config_" is 0, "title" 1, the 15 pattern
	        // contexts 2 to 16 in array order, and "keyword" 17. Each value is the count before
	        // the add, so it equals the entry's position. Dictionary.Add throws on a repeated key,
	        // so pattern contexts must stay distinct.
	        Dictionary<string, int> Result = new Dictionary<string, int>();
	        Result.Add("config_", Result.Count);
	        Result.Add("title", Result.Count);
	        foreach (var Pattern in Patterns)
	            Result.Add(Pattern.Context, Result.Count);
	        Result.Add("keyword", Result.Count);
	        return Result;
	    }

	    // 2019-01-27
	    internal static int GetContextOrder(Dictionary<string, int> ContextOrders, string Context)
	    {
	        // Any context starting "config_" maps to 0. An unknown context gets Count+1 and is
	        // stored, so the dictionary grows as contexts appear: with the 18 defaults, the first
	        // topic context met gets 19 and the next new one 20. Unknown contexts thus sort after
	        // keyword, in order of first appearance.
	        int Result = 0;

	        if (Context.StartsWith("config_"))
	            Result = 0; // highest priority group
	        else if (ContextOrders.ContainsKey(Context))
	            Result = ContextOrders[Context];
	        else
	        {
	            Result = ContextOrders.Count + 1;
	            ContextOrders[Context] = Result;
	        }

	        return Result;
	    }

	    // 2018-10-09: Filter type is coarse context, e.g. text, title, keyword, config, ...
	    internal static string GetFilterType(string Context, XmlNode Node, bool PureXml)
	    {
	        // Pure xml uses the element name. Otherwise a pattern context takes its Filter, and
	        // the rest fall into four coarse groups. "keyword" gives Keyword, any "config_"
	        // context Project Setting, "title" Topic Title, and everything else, such as
	        // "topic_intro", Topic Text.
	        string Result = "";
	        if (PureXml == true)
	            Result = Node.Name;
	        else
	        {
	            foreach (var Pattern in Patterns)
	            {
	                if (DelphiSystem.CompareStrings(Pattern.Context, Context) == 0)
	                {
	                    Result = Pattern.Filter;
	                    break;
	                }
	            }

	            if (DelphiSystem.CompareStrings(Result, "") == 0)
	            {
	                if (DelphiSystem.CompareStrings(Context, "keyword") == 0)
	                    Result = "Keyword";
	                else if (Context.StartsWith("config_"))
	                    Result = "Project Setting";
	                else if (DelphiSystem.CompareStrings(Context, "title") == 0)
	                    Result = "Topic Title";
	                else
	                    Result = "Topic Text";
	            }
	        }

	        return Result;
	    }

	    // modifies the strings to pull out patterns
	    internal static void Drop_Start_PatternIfExists(ref string s, string pattern, bool IgnoreCase = true)
	    {
	        // Removes one leading copy of pattern at most, ignoring case by default; an empty
	        // pattern leaves s unchanged. s must not be null.
	        if (IgnoreCase == true ? s.StartsWith(pattern, StringComparison.InvariantCultureIgnoreCase) : s.StartsWith(pattern))
	            s = s.Substring(pattern.Length);
	    }
	    /// <summary>
	    /// Unlike the start variant, this matches case-sensitively unless IgnoreCase is passed; it
	    /// removes one trailing copy at most.
	    /// </summary>
	    internal static void Drop_End_PatternIfExists(ref string s, string pattern, bool IgnoreCase = false)
	    {
	        if (IgnoreCase == true ? s.EndsWith(pattern, StringComparison.InvariantCultureIgnoreCase) : s.EndsWith(pattern))
	            s = s.Substring(0, s.Length - pattern.Length);
	    }

	    internal static THmTrxItem CreateHmTrxItem(Dictionary<string, int> ContextOrders, TStrings Titles, XmlNode Node, string TopicName, Dictionary<string, int> SortKeys, bool PureXml)
	    {
	        // A skipped node yields an item whose TranID is "" and whose other fields keep their
	        // defaults; callers test TranID to drop it.
	        THmTrxItem Result = new THmTrxItem();
	        if (AutoSkipTranslationBasedOnText(Node, PureXml) == true)
	        {
	            Result.TranID = "";
	        }
	        else
	        {
	            Result.Context = GetTrxContext(Node, TopicName, Titles, PureXml);

	            int I = 0;
	            if (SortKeys == null)
	                I = 0;
	            else if (SortKeys.ContainsKey(Result.Context))
	                I = SortKeys[Result.Context];
	            else
	            {
	                SortKeys.Add(Result.Context, 1);
	                I = 1;
	            }

	            // Sort by topic (pure xml) or by context priority, then by occurrence within the context
	            if (PureXml == true)
	                Result.SortKey = TopicName + "_" + I.ToString("X8");
	            else if (ContextOrders != null)
	                Result.SortKey = GetContextOrder(ContextOrders, Result.Context).ToString("X8") + "_" + I.ToString("X8");

	            // Title text is trimmed before it becomes the default reference, so titles with
	            // stray spaces share one ID.
	            Result.TranValue = GetNodeText(Node);
	            if (DelphiSystem.CompareStrings(Result.Context, "title") == 0)
	                Result.TranValue = SysUtils.Trim(Result.TranValue);
	            Result.RefValue = GetNode_RefValue(Node, Result.TranValue);

	            // 2018-10-10: strip the pattern prefix/suffix off the ref string and re-add it
	            //   around the trimmed variable text (prefix+prefix_div+variable+suffix_div+suffix)
	            if (PureXml == false)
	            {

	                foreach (var Pattern in Patterns)
	                {
	                    if (DelphiSystem.CompareStrings(Result.Context, Pattern.Context) == 0)
	                    {
	                        // Normalizes the reference so spacing and prefix case do not change
	                        // the ID. For tip, "tip:  Use keys " loses "tip: " (ignoring case), is
	                        // trimmed, and is rebuilt as "Tip: Use keys".
	                        // ExpandItemFromTrxPatterns rebuilds references the same way on
	                        // import, so both sides checksum identical text.
	                        Drop_Start_PatternIfExists(ref Result.RefValue, (Pattern.Prefix + Pattern.Prefix_Div));
	                        Drop_End_PatternIfExists(ref Result.RefValue, (Pattern.Suffix_Div + Pattern.Suffix), true);
	                        Result.RefValue = Pattern.Prefix + Pattern.Prefix_Div + SysUtils.Trim(Result.RefValue) + Pattern.Suffix_Div + Pattern.Suffix;
	                        break;
	                    }
	                }
	            }

	            // The same reference in two contexts gets two IDs, because the context is part of
	            // the ID. The checksum is written in uppercase hex; FindItemByTranID compares IDs
	            // without regard to case anyway.
	            Result.TranID = Result.Context + "_" + TntLXCRC32.Units.TntLXCRC32.CalcStringCRC32(Result.RefValue).ToString("X");

	            // 2021-02-22 Titles stringlist collects all topic titles
	            if (DelphiSystem.CompareStrings(Result.Context, "title") == 0 && Titles.IndexOf(Result.RefValue) == -1)
	                Titles.Add(Result.RefValue);

	            // coarse context name is used to dual-layer filter the list

	            Result.FilterType = GetFilterType(Result.Context, Node, PureXml);
	            // Translated and Comment come from the tnt-trx attributes SaveHmTrxItems wrote on
	            // an earlier import, so re-exporting a translated file carries them along.
	            Result.Translated = GetNode_Translated(Node);
	            Result.Comment = "";
	            if (Node.Attributes["tnt-trx-comment"] != null)
	                Result.Comment = Node.Attributes["tnt-trx-comment"].Value;
	        }

	        return Result;
	    }

	    internal static void AddToTrxListFromNodes(List<THmTrxItem> TrxList, XmlNodeList Nodes, TStrings IDs, TStrings Titles, Dictionary<string, int> ContextOrders, string TopicName, ref Dictionary<string, int> SortKeys, bool PureXml)
	    {
	        // IDs is shared by all files of a project, so a text repeated anywhere is exported
	        // once, under its first occurrence. The SortKeys counter for the context advances only
	        // when an item is added. Its lookup below cannot miss, because CreateHmTrxItem seeded
	        // the key for every item that was not skipped.
	        foreach (XmlNode NodeItem in Nodes)
	        {
	            THmTrxItem TrxItem = CreateHmTrxItem(ContextOrders, Titles, NodeItem, TopicName, SortKeys, PureXml);
	            if (DelphiSystem.CompareStrings(TrxItem.TranID, "") != 0 && IDs.IndexOf(TrxItem.TranID) == -1)
	            {
	                TrxList.Add(TrxItem);
	                IDs.Add(TrxItem.TranID);
	                SortKeys[TrxItem.Context] = SortKeys[TrxItem.Context] + 1;
	            }
	        }
	    }



	    /// <summary>
	    /// Requires the same number of attributes with equal names and values at each position, so
	    /// order matters: a="1" b="2" and b="2" a="1" compare unequal.
	    /// </summary>
	    internal static bool AttributesAreEqual(XmlNode Node1, XmlNode Node2)
	    {
	        int I_ = 0;
	        bool Result = Node1.Attributes.Count == Node2.Attributes.Count;
	        if (Result == true)
	        {
	            int loopTo = Node1.Attributes.Count - 1;
	            for (I_ = 0; I_ <= loopTo; I_++)
	            {
	                if (DelphiSystem.CompareStrings(Node1.Attributes[I_].Name, Node2.Attributes[I_].Name) != 0 || DelphiSystem.CompareStrings(Node1.Attributes[I_].Value, Node2.Attributes[I_].Value) != 0)
	                {
	                    Result = false;
	                    break;
	                }
	            }
	        }

	        return Result;
	    }


	    // create xml doc, merge adjacent equal text elements into a single text
	    internal static XmlDocument GetHelpManXmlDoc(string ProjectXml, bool PureXml)
	    {
	        // Loads one project file with XmlResolver set to null, so no external resources are
	        // fetched. A load failure is rethrown with the file name before the original message,
	        // and the original is kept as the inner exception.
	        XmlNode NodeItem = default, SaveNode = default;
	        int Index_ = 0;
	        XmlNodeList nodes = default;
	        XmlDocument XMLDoc = new XmlDocument();
	        XMLDoc.XmlResolver = null;
	        bool Changed = false;
	        try
	        {
	            XMLDoc.Load(ProjectXml);
	        }
	        catch (Exception E)
	        {
	            Exception E_ = E;
	            throw new Exception(SysUtils.Format("Error loading xml file \"%s\"", new object[] { ProjectXml }) + "\r\n" + "\r\n" + E_.Message, E_);
	        }

	        // Only elements named "text" are merged; other translatable elements stay as they are.
	        nodes = XMLDoc.SelectNodes("//text[@translate = \"true\"]");

	        if (PureXml == false)
	        {
	            Changed = false;
	            // Runs from last to first, so removing a node never shifts an index not yet
	            // visited, and runs of several elements collapse. For adjacent "Hello ", "world"
	            // and "!", the last merges into the middle to give "world!", which then merges
	            // into the first to give "Hello world!".
	            for (Index_ = nodes.Count-1; Index_ >= 0; Index_ -= 1)
	            {
	                NodeItem = nodes[Index_];

	                SaveNode = NodeItem.PreviousSibling;
	                // Only the immediately preceding sibling node counts; any node in between, a
	                // different name, or a different attribute set keeps the elements apart.
	                if (SaveNode != null && DelphiSystem.CompareStrings(SaveNode.Name, NodeItem.Name) == 0 && AttributesAreEqual(NodeItem, SaveNode))
	                {
	                    // Setting InnerText replaces the earlier element's children with one text
	                    // node holding both texts.
	                    SaveNode.InnerText = SaveNode.InnerText + NodeItem.InnerText;

	                    NodeItem.ParentNode.RemoveChild(NodeItem);

	                    Changed = true;
	                }
	            }

	            // The merged document is written back over the input file, so loading a non-pure
	            // project changes its files on disk. This holds for every file loaded here,
	            // including during import.
	            if (Changed == true)
	                XMLDoc.Save(ProjectXml);
	        }

	        return XMLDoc;
	    }



	    /// <summary>
	    /// Reads the project file and then its related files into one list, sharing IDs, SortKeys,
	    /// ContextOrders and Titles so that numbering, de-duplication and title detection run on
	    /// across files. Titles is filled as titles are met.
	    /// </summary>
	    internal static List<THmTrxItem> GetHmTrxItems(string ProjectXml, TStrings Titles, bool PureXml)
	    {
	        XmlDocument XMLDoc = default;
	        XmlNodeList nodes = default;
	        TTntStringList IDs = null;

	        string ProjDir = SysUtils.ExtractFilePath(ProjectXml);
	        // 2019-01-27: Sort tabs, buttons, menu paths, after other text for better order support, custom context order dictionary
	        Dictionary<string, int> ContextOrders = CreateContextOrders();

	        IDs = new TTntStringList();
	        IDs.Sorted = true;

	        List<THmTrxItem> Result = new List<THmTrxItem>();
	        XMLDoc = GetHelpManXmlDoc(ProjectXml, PureXml); // will also repair document slightly if PureXml false

	        // Unlike the merge step, this selects every element with translate="true", whatever
	        // its name.
	        nodes = XMLDoc.SelectNodes("//*[@translate = \"true\"]");

	        // add project settings, titles, and sort
	        Dictionary<string, int> SortKeys = new Dictionary<string, int>();
	        // The project file itself is read with an empty topic name, so a topic element there
	        // without an id gets context "topic_".
	        AddToTrxListFromNodes(Result, nodes, IDs, Titles, ContextOrders, "", ref SortKeys, PureXml);

	        if (PureXml == true)
	        {
	            // single file topics - parse context name based on new filepath name
	            if (TntSysUtils.Units.TntSysUtils.TntDirectoryExists(ProjDir + VeldeTec.Units.VeldeTec.ExtractFileRoot(ProjectXml)))
	            {
	                // Every .xml file in the folder beside the project file named by
	                // ExtractFileRoot is read, with that file's root as topic name; in pure xml,
	                // GetTrxContext uses it as the context prefix.
	                TTntStringList PathTopics = new TTntStringList();
	                VeldeTec.Units.VeldeTec.GetFilesInPath(ProjDir + VeldeTec.Units.VeldeTec.ExtractFileRoot(ProjectXml), PathTopics, "*.xml", true);
	                foreach (string TopicName in PathTopics) // file or directory
	                {
	                    XMLDoc = GetHelpManXmlDoc(TopicName, PureXml);
	                    nodes = XMLDoc.SelectNodes("//*[@translate = \"true\"]");
	                    AddToTrxListFromNodes(Result, nodes, IDs, Titles, ContextOrders, VeldeTec.Units.VeldeTec.ExtractFileRoot(TopicName), ref SortKeys, PureXml);
	                }
	            }
	        }
	        else
	        {
	            // projects may keep maps and topics in separate files
	            if (TntSysUtils.Units.TntSysUtils.TntDirectoryExists(ProjDir + "Maps"))
	            {
	                // Maps are read before Topics, and ApplyTransCSVToXml saves in the same order,
	                // so Titles holds the same entries at each node on both sides.
	                TTntStringList PathTopics = new TTntStringList();
	                VeldeTec.Units.VeldeTec.GetFilesInPath(ProjDir + "Maps", PathTopics, "*.xml", true);
	                foreach (string TopicName in PathTopics) // file or directory
	                {
	                    XMLDoc = GetHelpManXmlDoc(TopicName, PureXml);
	                    nodes = XMLDoc.SelectNodes("//*[@translate = \"true\"]");
	                    AddToTrxListFromNodes(Result, nodes, IDs, Titles, ContextOrders, VeldeTec.Units.VeldeTec.ExtractFileRoot(TopicName), ref SortKeys, PureXml);
	                }
	            }

	            if (TntSysUtils.Units.TntSysUtils.TntDirectoryExists(ProjDir + "Topics"))
	            {
	                TTntStringList PathTopics = new TTntStringList();
	                VeldeTec.Units.VeldeTec.GetFilesInPath(ProjDir + "Topics", PathTopics, "*.xml", true);
	                foreach (string TopicName in PathTopics) // file or directory
	                {
	                    XMLDoc = GetHelpManXmlDoc(TopicName, PureXml);
	                    nodes = XMLDoc.SelectNodes("//*[@translate = \"true\"]");
	                    AddToTrxListFromNodes(Result, nodes, IDs, Titles, ContextOrders, VeldeTec.Units.VeldeTec.ExtractFileRoot(TopicName), ref SortKeys, PureXml);
	                }
	            }
	        }

	        return Result;
	    }


	    /// <summary>
	    /// Linear search that returns the first item whose ID matches without regard to case, or
	    /// null. CSV rows are added before the items built from titles, so a CSV row wins over a
	    /// generated item with the same ID.
	    /// </summary>
	    internal static THmTrxItem FindItemByTranID(List<THmTrxItem> Items, string TranID)
	    {
	        THmTrxItem Result = null;
	        foreach (THmTrxItem Item in Items)
	        {
	            if (DelphiSystem.CompareStrings(Item.TranID.ToUpperInvariant(), TranID.ToUpperInvariant()) == 0)
	            {
	                Result = Item;
	                break;
	            }
	        }

	        return Result;
	    }

	    // 2018-10-11: Pull part of ApplyTransCSVToXml that updates xml into this.
	    internal static void SaveHmTrxItems(string ProjectXml, List<THmTrxItem> Items, string ToXml, string TopicName, bool PureXml, TStrings Titles)
	    {
	        XmlNode NodeItem = default;
	        string Context = "";
	        XmlAttribute attr = default;
	        THmTrxItem Item = null;
	        // Loading may first rewrite ProjectXml with merged text in non-pure mode. The
	        // translations go only into the document written to ToXml. Titles is passed on, so
	        // titles read from earlier files still give "title" contexts here.
	        XmlDocument XMLDoc = GetHelpManXmlDoc(ProjectXml, PureXml);
	        XmlNodeList nodes = XMLDoc.SelectNodes("//*[@translate = \"true\"]");

	        foreach (XmlNode Node_ in nodes)
	        {
	            NodeItem = Node_;

	            // The node's ID is recomputed with the same rules used when the CSV was produced;
	            // the titles list runs on through the files in the order in which they were read.
	            Context = CreateHmTrxItem(null, Titles, NodeItem, TopicName, null, PureXml).TranID;
	            // An empty ID marks a skipped node, which keeps its text.
	            if (DelphiSystem.CompareStrings(Context, "") != 0)
	            {
	                Item = FindItemByTranID(Items, Context);
	                // Note: Just because translations exist in the csv does not make them
	                // useful to transfer to corresponding xml node if the reference value
	                // is the same
	                if (Item != null && DelphiSystem.CompareStrings(Item.RefValue, Item.TranValue) != 0)
	                {
	                    // Only the first text or CDATA child is replaced, as SetNodeText allows.
	                    // The English reference is stored beside it, so exporting this output
	                    // again recomputes the same ID.
	                    SetNodeText(NodeItem, Item.TranValue);
	                    // Attributes.Append replaces an existing attribute of the same name, so
	                    // applying to an already translated file does not duplicate these
	                    // attributes.
	                    attr = NodeItem.OwnerDocument.CreateAttribute("tnt-trx-ref-value");
	                    attr.Value = Item.RefValue;
	                    NodeItem.Attributes.Append(attr);
	                    if (Item.Translated)
	                    {
	                        attr = NodeItem.OwnerDocument.CreateAttribute("tnt-trx-translated");
	                        attr.Value = "true";
	                        NodeItem.Attributes.Append(attr);
	                    }
	                    if (DelphiSystem.CompareStrings(Item.Comment, "") != 0)
	                    {
	                        attr = NodeItem.OwnerDocument.CreateAttribute("tnt-trx-comment");
	                        attr.Value = Item.Comment;
	                        NodeItem.Attributes.Append(attr);
	                    }
	                }
	            }
	        }

	        XMLDoc.Save(ToXml);
	    }



	    // 2021-04-23
	    internal static void InitializePrefixSuffixes(out TPrefixSuffix[] Trx_PrefixSuffix)
	    {
	        // Fills each type's slot with the English prefix and suffix, so a type with no
	        // translated words in the CSV still strips and rebuilds its English form; SwapDivs
	        // starts false.
	        Trx_PrefixSuffix = new TPrefixSuffix[15];
	        foreach (var Pattern in Patterns)
	        {
	            Trx_PrefixSuffix[(byte)Pattern.Typ].Prefix = Pattern.Prefix;
	            Trx_PrefixSuffix[(byte)Pattern.Typ].Suffix = Pattern.Suffix;
	        }
	    }

	    internal static void FindTranslatedPrefixOrSuffix(THmTrxItem Item, ref TPrefixSuffix[] Trx_PrefixSuffix)
	    {
	        // remember translated prefix and suffix patterns from the config items in the csv
	        if (Item.Context.StartsWith("config") && DelphiSystem.CompareStrings(Item.RefValue, "") != 0)
	        {
	            foreach (var Pattern in Patterns)
	            {

	                // A config row whose reference equals an English prefix, such as "Tip",
	                // supplies the translated prefix: TranValue "X" sets Prefix to "X". A value
	                // ending in "_suffix" puts the word after the text instead. "X_suffix" sets
	                // Suffix to "X", moves the old suffix (empty for tip) into Prefix, and sets
	                // SwapDivs.
	                if (DelphiSystem.CompareStrings(Item.RefValue, Pattern.Prefix) == 0)
	                {
	                    if (Item.TranValue.EndsWith("_suffix", StringComparison.InvariantCultureIgnoreCase))
	                    {
	                        Trx_PrefixSuffix[(byte)Pattern.Typ].Prefix = Trx_PrefixSuffix[(byte)Pattern.Typ].Suffix;
	                        Trx_PrefixSuffix[(byte)Pattern.Typ].Suffix = Item.TranValue.Remove(Item.TranValue.Length - "_suffix".Length);
	                        Trx_PrefixSuffix[(byte)Pattern.Typ].SwapDivs = true;
	                    }
	                    else
	                        Trx_PrefixSuffix[(byte)Pattern.Typ].Prefix = Item.TranValue;
	                }
	                // The same holds for English suffixes such as "Tab". "Y" sets Suffix, while
	                // "Y_prefix" puts "Y" in Prefix, moves the old prefix (empty for tab) into
	                // Suffix, and sets SwapDivs. An empty English word never matches, since rows
	                // with an empty RefValue were excluded above.
	                if (DelphiSystem.CompareStrings(Item.RefValue, Pattern.Suffix) == 0)
	                {
	                    if (Item.TranValue.EndsWith("_prefix", StringComparison.InvariantCultureIgnoreCase))
	                    {
	                        Trx_PrefixSuffix[(byte)Pattern.Typ].Suffix = Trx_PrefixSuffix[(byte)Pattern.Typ].Prefix;
	                        Trx_PrefixSuffix[(byte)Pattern.Typ].Prefix = Item.TranValue.Remove(Item.TranValue.Length - "_prefix".Length);
	                        Trx_PrefixSuffix[(byte)Pattern.Typ].SwapDivs = true;
	                    }
	                    else
	                        Trx_PrefixSuffix[(byte)Pattern.Typ].Suffix = Item.TranValue;
	                }
	            }
	        }
	    }

	    // This routine removes any single instance of these patterns, should only match once
	    internal static void PrepareItemFromTrxPatterns(THmTrxItem Item, TPrefixSuffix[] Trx_PrefixSuffix, TStrings Titles, ref bool Skip)
	    {
	        // Reduces a full pattern row to its variable part for export. With the translated tip
	        // prefix "X", RefValue "Tip: Use keys" and TranValue "X: Keys" become "Use keys" and
	        // "Keys". Skip is set when the pattern has MatchTitles and the stripped reference is a
	        // known title, since import rebuilds that row from the title itself.
	        TPrefixSuffix PrefixSuffix;
	        foreach (var Pattern in Patterns)
	        {

	            // remove translated pattern and non-translated pattern
	            if (DelphiSystem.CompareStrings(Item.Context, Pattern.Context) == 0)
	            {
	                PrefixSuffix = Trx_PrefixSuffix[(byte)Pattern.Typ];
	                // The translated words are stripped only from translated text; an untranslated
	                // TranValue equals RefValue and loses the English words in the next step.
	                if (DelphiSystem.CompareStrings(Item.TranValue, Item.RefValue) != 0)
	                {
	                    Drop_Start_PatternIfExists(ref Item.TranValue, (PrefixSuffix.Prefix + Pattern.Prefix_Div));
	                    Drop_End_PatternIfExists(ref Item.TranValue, (Pattern.Suffix_Div + PrefixSuffix.Suffix));
	                }

	                // English words are stripped after the translated ones, so a TranValue still
	                // in English, and the reference, lose their pattern too; each strip removes
	                // one copy at most.
	                Drop_Start_PatternIfExists(ref Item.TranValue, (Pattern.Prefix + Pattern.Prefix_Div));
	                Drop_End_PatternIfExists(ref Item.TranValue, (Pattern.Suffix_Div + Pattern.Suffix), true);
	                Drop_Start_PatternIfExists(ref Item.RefValue, (Pattern.Prefix + Pattern.Prefix_Div));
	                Drop_End_PatternIfExists(ref Item.RefValue, (Pattern.Suffix_Div + Pattern.Suffix));
	                // 2021-02-22 Titles stringlist can be passed to skip all replaced section and topic titles
	                if (Pattern.MatchTitles == true && Titles.IndexOf(Item.RefValue) != -1)
	                    Skip = true;
	            }
	        }
	    }

	    // This routine adds any single instance of these patterns, should only expand once
	    internal static void ExpandItemFromTrxPatterns(THmTrxItem Item, TPrefixSuffix[] Trx_PrefixSuffix)
	    {
	        // Reverses the stripping done at export, for the one pattern whose context matches.
	        TPrefixSuffix PrefixSuffix;
	        foreach (var Pattern in Patterns)
	        {

	            // expand trx match item
	            if (DelphiSystem.CompareStrings(Item.Context, Pattern.Context) == 0)
	            {
	                PrefixSuffix = Trx_PrefixSuffix[(byte)Pattern.Typ];
	                // RefValue is rebuilt in English exactly as CreateHmTrxItem normalizes it, so
	                // its checksum and ID match those computed from the node: "Main" under tab
	                // becomes "Main Tab".
	                Item.RefValue = Pattern.Prefix + Pattern.Prefix_Div + SysUtils.Trim(Item.RefValue) + Pattern.Suffix_Div + Pattern.Suffix;
	                // With SwapDivs, the translated word sits on the other side of the text: for
	                // tab with Prefix "Y" and an empty Suffix, TranValue "Z" becomes "Y Z".
	                // Without it, buttonpress with Prefix "P" and Suffix "S" turns "OK" into "P
	                // <OK> S".
	                if (PrefixSuffix.SwapDivs == true)
	                    Item.TranValue = PrefixSuffix.Prefix + Pattern.Suffix_Div + SysUtils.Trim(Item.TranValue) + Pattern.Prefix_Div + PrefixSuffix.Suffix;
	                else
	                    Item.TranValue = PrefixSuffix.Prefix + Pattern.Prefix_Div + SysUtils.Trim(Item.TranValue) + Pattern.Suffix_Div + PrefixSuffix.Suffix;
	            }
	        }
	    }

	    // One CSV cell: quoted when it holds a delimiter, a quote or a line break, with quotes
	    // doubled inside, so TTntCSVParser reads back the exact text (multi-line values included).
	    internal static string CSVCell(string Value)
	    {
	        if (Value == null)
	            Value = "";
	        // Plain text goes out as is: Save stays Save, while a,b becomes "a,b".
	        if (Value.IndexOfAny(new char[] { ',', ';', '"', '\r', '\n' }) == -1)
	            return Value;
	        // Quotes inside are doubled, so say "hi" becomes "say ""hi""".
	        return "\"" + Value.Replace("\"", "\"\"") + "\"";
	    }

	    // Takes in some English project XML (or the XML a translation was applied to) and writes
	    // the translation CSV that ApplyTransCSVToXml reads back: a header row, then one row per
	    // distinct text (TranID), sorted by SortKey so the config rows come first. Pattern rows
	    // carry only the variable part of the text; rows that a title will recreate on import
	    // are left out.
	    public static void ExportHmXmlToTranCSV(string ProjectXML, string TransCSV, bool PureXml = false)
	    {
	        // Titles starts empty and is filled while reading, so PrepareItemFromTrxPatterns below
	        // sees every title in the project.
	        TTntStringList Titles = new TTntStringList();
	        List<THmTrxItem> Items = GetHmTrxItems(ProjectXML, Titles, PureXml);

	        // Sorted by SortKey; items with equal keys (all config rows share the context order
	        // 0, and in pure xml a topic's contexts share the topic name) keep the order in which
	        // they were read.
	        int[] Order = new int[Items.Count];
	        for (int I = 0; I < Order.Length; I++)
	            Order[I] = I;
	        // Array.Sort is not stable, so ties are broken by original index.
	        Array.Sort(Order, (A, B) =>
	        {
	            int C = THmTrxItem.CompareSortKeys(THmTrxItem.ItemClass.Singleton, Items[A], Items[B]);
	            return C != 0 ? C : A - B;
	        });

	        // In pure xml this array keeps its defaults and is never read, since pattern handling
	        // is skipped.
	        TPrefixSuffix[] Trx_PrefixSuffix = new TPrefixSuffix[15];
	        if (PureXml == false)
	            InitializePrefixSuffixes(out Trx_PrefixSuffix);

	        System.Text.StringBuilder CSV = new System.Text.StringBuilder();
	        // These header names are the fields ApplyTransCSVToXml looks up by name.
	        CSV.Append("Context,RefValue,TranValue,TranID,FilterType,Translated,Comment\r\n");
	        foreach (int Index in Order)
	        {
	            THmTrxItem Item = Items[Index];
	            bool Skip = false;
	            // Config rows come first, so translated pattern words are known before the
	            // pattern rows are stripped, as on import.
	            if (PureXml == false)
	            {
	                // Stripping changes the items in place; they are not used again after the CSV
	                // is built.
	                FindTranslatedPrefixOrSuffix(Item, ref Trx_PrefixSuffix);
	                PrepareItemFromTrxPatterns(Item, Trx_PrefixSuffix, Titles, ref Skip);
	            }
	            if (Skip == true)
	                continue;
	            // Translated is written as the literal True or False, which needs no quoting.
	            CSV.Append(CSVCell(Item.Context) + "," + CSVCell(Item.RefValue) + "," + CSVCell(Item.TranValue) + "," + CSVCell(Item.TranID) + "," + CSVCell(Item.FilterType) + "," + (Item.Translated ? "True" : "False") + "," + CSVCell(Item.Comment) + "\r\n");
	        }

	        // UTF-8 with a byte order mark, which TTntStringList.LoadFromFile (and spreadsheet
	        // programs) recognise.
	        File.WriteAllText(TransCSV, CSV.ToString(), new System.Text.UTF8Encoding(true));
	    }

	    // Takes in some English project XML (_en.xml) and a translation CSV
	    // Produces out very similar XML but populated with the translated text.
	    // Once done, the XML can be compiled to a chm help file.
	    public static void ApplyTransCSVToXml(string ProjectXML, string TransCSV, string ToXml, bool PureXml = false)
	    {
	        THmTrxItem Item = null;
	        List<THmTrxItem> Items = null, NewTopicTitles = null;
	        LormeDor.TTntCSVTable Table = null;
	        bool TranslatedFieldExists = false, FilterTypeFieldExists = false;
	        string RootDir = "", NewRoot = "", TopicName = "", NewTopicName = "";
	        TTntStringList SkipContexts = null;

	        // 2021-04-23: table of modifiers for compiled trx
	        TPrefixSuffix[] Trx_PrefixSuffix = new TPrefixSuffix[15];
	        RootDir = SysUtils.ExtractFilePath(ProjectXML);
	        NewRoot = SysUtils.ExtractFilePath(ToXml);
	        // The paths compare case-insensitively, so folders that differ only in case count as
	        // the same; pure xml skips this check.
	        if (PureXml == false && DelphiSystem.CompareStrings(RootDir.ToUpper(), NewRoot.ToUpper()) == 0)
	            throw new Exception("The input XML and output XML cannot be on the same file path.");

	        Items = new List<THmTrxItem>();
	        NewTopicTitles = new List<THmTrxItem>(); // 2021-02-23

	        // Rows in these contexts are read whatever their Translated value, so pattern rows are
	        // always expanded and available. In pure xml the list stays empty.
	        SkipContexts = new TTntStringList();
	        if (PureXml == false)
	        {
	            // pattern contexts are taken even if not translated
	            SkipContexts.Sorted = true;
	            foreach (var Pattern in Patterns)
	                SkipContexts.Add(Pattern.Context);
	        }

	        Table = new LormeDor.TTntCSVTable(null);
	        try
	        {
	            Table.AutoTrim = false; // 2021-02-09 Should be off now, unless we create a trx column to store autotrimmed behaviour
	            Table.AutoAdjustLineBreaks = false; // 2021-02-09 Added, Default is true, but bad for xml output when second line indented
	            Table.LoadFromFile(TransCSV);
	            // A CSV without a Translated column has every row taken and treated as translated;
	            // without FilterType, that field keeps its default.
	            TranslatedFieldExists = Table.FindField("Translated") != null;
	            FilterTypeFieldExists = Table.FindField("FilterType") != null;
	            Table.First();
	            if (PureXml == false)
	                InitializePrefixSuffixes(out Trx_PrefixSuffix);
	            for (; !Table.Eof; Table.Next())
	            {
	                // Do not process missing translations from csv if column is included
	                if (TranslatedFieldExists == false || Table.FieldByName("Translated").AsBoolean == true || SkipContexts.IndexOf(Table.FieldByName("Context").AsString) != -1)
	                {
	                    Item = new THmTrxItem();
	                    Item.Context = Table.FieldByName("Context").AsString;
	                    Item.RefValue = Table.FieldByName("RefValue").AsString;
	                    Item.TranValue = Table.FieldByName("TranValue").AsString;
	                    Item.TranID = Table.FieldByName("TranID").AsString;
	                    if (FilterTypeFieldExists == true)
	                        Item.FilterType = Table.FieldByName("FilterType").AsString;
	                    Item.Translated = !TranslatedFieldExists || Table.FieldByName("Translated").AsBoolean;
	                    Item.Comment = Table.FieldByName("Comment").AsString;

	                    // 2018-10-10: Undo menu path cleansing, expand patterns out.
	                    if (PureXml == false)
	                    {
	                        // Config rows must come before the pattern rows that use their words,
	                        // which the export sort provides; a pattern row read first is expanded
	                        // with the English words. Title rows are kept to build pattern items
	                        // below.
	                        FindTranslatedPrefixOrSuffix(Item, ref Trx_PrefixSuffix);
	                        ExpandItemFromTrxPatterns(Item, Trx_PrefixSuffix);
	                        if (DelphiSystem.CompareStrings(Item.Context, "title") == 0)
	                            NewTopicTitles.Add(Item);
	                    }

	                    Items.Add(Item);
	                }
	            }
	        }
	        finally
	        {
	            // The table is freed even when loading or reading a field throws.
	            object TableObject = Table;
	            SysUtils.FreeAndNil(ref TableObject);
	            Table = null;
	        }

	        if (PureXml == false)
	        {
	            // titles might have been discovered after topic context items
	            foreach (var Pattern in Patterns)
	            {
	                // Each MatchTitles pattern gets one item per title row read, so a node such as
	                // "Tip: Setup" finds a translation from the title "Setup" alone. That adds 14
	                // patterns times the number of title rows. The items are appended after the
	                // CSV rows, so a CSV row with the same ID is found first.
	                if (Pattern.MatchTitles == true)
	                {
	                    foreach (THmTrxItem _Item in NewTopicTitles)
	                    {
	                        // create additional prefixed/suffixed items from every title
	                        Item = new THmTrxItem();
	                        Item.Context = Pattern.Context;
	                        Item.RefValue = _Item.RefValue;
	                        Item.TranValue = _Item.TranValue;
	                        ExpandItemFromTrxPatterns(Item, Trx_PrefixSuffix);
	                        // The ID uses the same formula as CreateHmTrxItem, on the reference
	                        // already expanded: title "Setup" under tip becomes "Tip: Setup",
	                        // whose checksum is prefixed with "tip_".
	                        Item.TranID = Pattern.Context + "_" + TntLXCRC32.Units.TntLXCRC32.CalcStringCRC32(Item.RefValue).ToString("X");
	                        Item.Translated = true;

	                        Items.Add(Item);
	                    }
	                }
	            }
	        }

	        // Save output xml
	        TTntStringList Titles = new TTntStringList();
	        // One Titles list runs through all saves, starting with the project file, in the same
	        // order GetHmTrxItems reads the files.
	        SaveHmTrxItems(ProjectXML, Items, ToXml, "", PureXml, Titles);

	        // Always copy table definition to out xml
	        if (PureXml == false)
	            File.Copy(RootDir + "helpproject.xsd", NewRoot + "helpproject.xsd", true);

	        // For pure xml, RootDir and NewRoot become folders named after the input and output
	        // files; an existing output folder is passed to ShDeleteItem before the topics are
	        // written.
	        if (PureXml == true)
	        {
	            // single file topics in the directory named after the project file
	            RootDir += VeldeTec.Units.VeldeTec.ExtractFileRoot(ProjectXML);
	            NewRoot += VeldeTec.Units.VeldeTec.ExtractFileRoot(ToXml);
	            if (TntSysUtils.Units.TntSysUtils.TntDirectoryExists(RootDir))
	            {
	                if (TntSysUtils.Units.TntSysUtils.TntDirectoryExists(NewRoot))
	                    VeldeTec.Units.VeldeTec.ShDeleteItem(NewRoot, 80, "");
	                TTntStringList PathTopics = new TTntStringList();
	                VeldeTec.Units.VeldeTec.GetFilesInPath(RootDir, PathTopics, "*.xml", true);
	                foreach (string Item_ in PathTopics) // file or directory
	                {
	                    TopicName = VeldeTec.Units.VeldeTec.ExtractFileRoot(Item_);
	                    // The relative path comes from the 1-based copy after RootDir: RootDir
	                    // "in\" and file "in\Topics\t.xml" give "Topics\t.xml", which is appended
	                    // to NewRoot. The folders are created before saving.
	                    NewTopicName = NewRoot + DelphiSystem.CopyString(Item_, (RootDir != null ? RootDir.Length : 0) + 1, int.MaxValue);
	                    VeldeTec.Units.VeldeTec.TntForceDirectories(SysUtils.ExtractFilePath(NewTopicName));
	                    // Each file's root serves as topic name, for topic elements without an id
	                    // and, in pure xml, as the context prefix.
	                    SaveHmTrxItems(Item_, Items, NewTopicName, TopicName, PureXml, Titles);
	                }
	            }
	        }
	        else
	        {
	            // create new map and topic files (if the project has Maps, Topics directories)
	            if (TntSysUtils.Units.TntSysUtils.TntDirectoryExists(RootDir + "Maps"))
	            {
	                // An existing output Maps folder is passed to ShDeleteItem before the maps are
	                // written again.
	                if (TntSysUtils.Units.TntSysUtils.TntDirectoryExists(NewRoot + "Maps"))
	                    VeldeTec.Units.VeldeTec.ShDeleteItem(NewRoot + "Maps", 80, "");
	                TTntStringList PathTopics = new TTntStringList();
	                VeldeTec.Units.VeldeTec.GetFilesInPath(RootDir + "Maps", PathTopics, "*.xml", true);
	                foreach (string Item_ in PathTopics) // file or directory
	                {
	                    TopicName = VeldeTec.Units.VeldeTec.ExtractFileRoot(Item_);
	                    NewTopicName = NewRoot + DelphiSystem.CopyString(Item_, (RootDir != null ? RootDir.Length : 0) + 1, int.MaxValue);
	                    VeldeTec.Units.VeldeTec.TntForceDirectories(SysUtils.ExtractFilePath(NewTopicName));
	                    SaveHmTrxItems(Item_, Items, NewTopicName, TopicName, PureXml, Titles);
	                }
	            }

	            if (TntSysUtils.Units.TntSysUtils.TntDirectoryExists(RootDir + "Topics"))
	            {
	                if (TntSysUtils.Units.TntSysUtils.TntDirectoryExists(NewRoot + "Topics"))
	                    VeldeTec.Units.VeldeTec.ShDeleteItem(NewRoot + "Topics", 80, "");
	                TTntStringList PathTopics = new TTntStringList();
	                VeldeTec.Units.VeldeTec.GetFilesInPath(RootDir + "Topics", PathTopics, "*.xml", true);
	                foreach (string Item_ in PathTopics) // file or directory
	                {
	                    TopicName = VeldeTec.Units.VeldeTec.ExtractFileRoot(Item_);
	                    NewTopicName = NewRoot + DelphiSystem.CopyString(Item_, (RootDir != null ? RootDir.Length : 0) + 1, int.MaxValue);
	                    VeldeTec.Units.VeldeTec.TntForceDirectories(SysUtils.ExtractFilePath(NewTopicName));
	                    SaveHmTrxItems(Item_, Items, NewTopicName, TopicName, PureXml, Titles);
	                }
	            }

	            // copy attached files
	            if (TntSysUtils.Units.TntSysUtils.TntDirectoryExists(RootDir + "Baggage"))
	            {
	                // Baggage files are copied unchanged, without translation; File.Copy is called
	                // without overwrite, after the output folder has been passed to ShDeleteItem.
	                if (TntSysUtils.Units.TntSysUtils.TntDirectoryExists(NewRoot + "Baggage"))
	                    VeldeTec.Units.VeldeTec.ShDeleteItem(NewRoot + "Baggage", 80, "");
	                TTntStringList PathTopics = new TTntStringList();
	                VeldeTec.Units.VeldeTec.GetFilesInPath(RootDir + "Baggage", PathTopics, "*.*", true);
	                foreach (string Item_ in PathTopics) // file or directory
	                {
	                    NewTopicName = NewRoot + DelphiSystem.CopyString(Item_, (RootDir != null ? RootDir.Length : 0) + 1, int.MaxValue);
	                    VeldeTec.Units.VeldeTec.TntForceDirectories(SysUtils.ExtractFilePath(NewTopicName));
	                    File.Copy(Item_, NewTopicName);
	                }
	            }
	        }
	    }

	    public static void ValidatePatterns()
	    {
	        // each pattern must sit at the index of its type
	        TPatternType I_ = 0;

	        // Walks every TPatternType from ptMenuPath to ptButtonPress by stepping through its
	        // byte value. It asserts that Patterns holds each type at its own ordinal, which every
	        // [(byte)Pattern.Typ] lookup depends on.
	        for (I_ = TPatternType.ptMenuPath; I_ <= TPatternType.ptButtonPress; I_ = (TPatternType)((byte)I_ + 1))
	        {
	            if (Patterns[(byte)I_].Typ != I_)
	                DelphiSystem.RaiseAssertionFailed("Invalid Patterns in HmTranslatorUtils", "C:\\dev\\source\\IxdaRo\\lib\\TntTrx.NET\\TelraDor\\HmTranslatorUtils.pas", 921);
	        }
	    }
	}
}
