/*
 * Turns delimited text into an in-memory table. Text from a file, a string list or the clipboard
 * is stored and the dataset is reopened, and opening runs ParseCSV, which passes each parsed cell
 * to CellDone. CellDone collects header names, widens columns and rows in FRecords, and keeps in
 * each name's object slot the longest cell seen so far. InternalInitFieldDefs later uses that
 * length as the wide-string field size. After parsing, ParseCSV trims unused rows, turns unset
 * cells into empty strings and, with AutoTrim, drops rows whose cells are all blank.
 */
namespace LormeDor;

using System;
using TntClasses;
using VeldeTec;
using TntLXVarArrayDataSet;

#nullable disable warnings
#pragma warning disable

[Borland.Delphi.TUnitName("LormeDor")]
public class TTntCSVTable : TTntVarArrayDataSet
{
    /// <summary>
    /// Text that ParseCSV reads; it is set only through LoadRawText while the dataset is closed.
    /// </summary>
    internal String FRawText;

    /// <summary>
    /// Column names in column order; each entry's object holds that column's current size as an
    /// int, starting at MinFieldSize.
    /// </summary>
    internal TTntStringList FFieldNames;

    /// <summary>
    /// One-based number of the last data row CellDone wrote; after parsing it becomes the record
    /// count.
    /// </summary>
    internal int FLastRow;

    /// <summary>
    /// '\0' means the delimiter is detected from the first line.
    /// </summary>
    internal char FDelimiterChar;

    internal bool FFirstRowFieldNames;

    internal bool FAutoTrim;

    internal bool FAutoAdjustLineBreaks;

    internal int FMinFieldSize;

    /// <summary>
    /// Receives each cell from the parser. Row 0 is the header only when FirstRowFieldNames is set;
    /// otherwise every row moves down by one, so the parser's row 0 becomes data row 1 and columns
    /// get generated names. Data row N is stored at FRecords index N-1.
    /// </summary>
    internal void CellDone(
        int Row,
        int Col,
        String Cell
    )
    {
        CellInfo info;
        info.Cell = Cell;
        info.Col = Col;
        info.Row = Row;
        if (!FirstRowFieldNames)
        {
            info.Row = checked(info.Row + 1);
        }
        if (info.Row == 0)
        {
            AddFieldName(this, ref info, info.Cell);
        }
        else
        {
            // A cell just past the last known column creates a new column and back-fills the
            // earlier rows.
            if (info.Col == FFieldNames.Count)
            {
                AddColumn(ref info, this);
            }
            UpdateFieldSize(this, ref info);
            // Grows the list in steps: for row 1 on an empty list the count becomes 64, so the
            // next 63 rows need no resize. ParseCSV cuts the excess afterwards.
            if (FRecords.Count < info.Row)
            {
                FRecords.Count = checked(info.Row + 64 - 1);
            }
            System.Object[] record = FRecords[checked(info.Row - 1)];
            // Widens this row if columns were added after it was first allocated.
            if (((record != null) ? record.Length : 0) < FFieldNames.Count)
            {
                FRecords.SetFieldCount(checked(info.Row - 1), FFieldNames.Count);
            }
            record = FRecords[checked(info.Row - 1)];
            if ((record == null) || (info.Col < 0) || (info.Col >= record.Length))
            {
                throw (System.Exception)Borland.Delphi.Units.System.CreateRangeError();
            }
            record[info.Col] = Borland.Vcl.VariantHelper.op_Implicit(info.Cell);
            // Allocates any rows the parser skipped between the previous row and this one, so no
            // index below the current row is left null.
            for (int i = FLastRow; i <= checked(info.Row - 2); i++)
            {
                if (FRecords[i] == null)
                {
                    FRecords.SetFieldCount(i, FFieldNames.Count);
                }
            }
            FLastRow = info.Row;
        }
    }

    internal void LoadRawText(
        String Value
    )
    {
        // The dataset is closed first because CheckInactive raises on an open dataset; Open then
        // parses again through InternalOpen.
        Close();
        CheckInactive();
        FRawText = Value;
        Open();
    }

    internal void ParseCSV()
    {
        // Empty text raises an assertion failure before any parse state is reset.
        if (Borland.Delphi.Units.System.CompareStrings(FRawText, "") == 0)
        {
            Borland.Delphi.Units.System.RaiseAssertionFailed("Internal Error: No CSV text to process.", "C:\\dev\\source\\TntMPD\\lib\\TntLX.NET\\LormeDor.pas", 357);
        }
        // Clears the state left by any earlier parse.
        FFieldNames.Clear();
        FLastRow = 0;
        TTntCSVParser parser = new TTntCSVParser();
        try
        {
            parser.AutoTrim = AutoTrim;
            parser.AutoAdjustLineBreaks = AutoAdjustLineBreaks;
            parser.OnCellDone = new TCSVCellDoneEvent(CellDone);
            if (DelimiterChar != '\0')
            {
                parser.ParseCSVText(FRawText, DelimiterChar);
            }
            else
            {
                // Detects the delimiter by comparing CountWord results for ',' and ';' on the
                // first line, and keeps ',' on a tie. For example, "a;b;c,d" gives 1 against 2, so
                // ';' is chosen.
                String firstLine = LormeDor.Units.LormeDor.ReadFirstLine(FRawText);
                char delimiter = ',';
                int delimiterCount = VeldeTec.Units.VeldeTec.CountWord(",", firstLine);
                if (VeldeTec.Units.VeldeTec.CountWord(";", firstLine) > delimiterCount)
                {
                    delimiter = ';';
                    delimiterCount = VeldeTec.Units.VeldeTec.CountWord(";", firstLine);
                }
                // The locale list separator is tried only when it is not ',', ';' or '\0', and it
                // replaces the choice only with a strictly higher count.
                char listSeparator = Borland.Vcl.Units.SysUtils.ListSeparator[0];
                switch (listSeparator)
                {
                    case ',':
                    case ';':
                    case '\0':
                        break;
                    default:
                        if (VeldeTec.Units.VeldeTec.CountWord(Borland.Delphi.Units.System.CharToString(listSeparator), firstLine) > delimiterCount)
                        {
                            delimiter = listSeparator;
                        }
                        break;
                }
                parser.ParseCSVText(FRawText, delimiter);
            }
        }
        finally
        {
            // The parser is freed even if parsing throws.
            parser.Free();
        }
        // Drops the unused slots left by the 64-row growth step.
        FRecords.Count = FLastRow;
        // Walks backwards so that removing a row with DisposeRecord does not shift rows still to
        // be visited.
        for (int i = checked(FRecords.Count - 1); i >= 0; i--)
        {
            System.Object[] record = FRecords[i];
            if (((record != null) ? record.Length : 0) != FFieldNames.Count)
            {
                Borland.Delphi.Units.System.RaiseAssertionFailed("Assertion failure", "C:\\dev\\source\\TntMPD\\lib\\TntLX.NET\\LormeDor.pas", 399);
            }
            bool isBlank = true;
            for (int col = 0; col <= checked(FFieldNames.Count - 1); col++)
            {
                if ((record == null) || (col >= record.Length))
                {
                    throw (System.Exception)Borland.Delphi.Units.System.CreateRangeError();
                }
                // Cells never set, such as those in rows written before a column was added, become
                // empty strings.
                if (Borland.Vcl.Units.Variants.VarIsEmpty(record[col]))
                {
                    record[col] = Borland.Vcl.VariantHelper.op_Implicit("");
                }
                if (isBlank)
                {
                    if (Borland.Delphi.Units.System.CompareStrings(Borland.Vcl.Units.SysUtils.Trim(Borland.Vcl.VariantHelper.ToString(record[col])), "") != 0)
                    {
                        isBlank = false;
                    }
                }
            }
            // With AutoTrim, a row whose cells are all empty or whitespace is removed along with
            // its bookmark.
            if (AutoTrim & isBlank)
            {
                DisposeRecord(FRecords[i]);
            }
        }
    }

    /// <summary>
    /// Field definitions need the parsed names and sizes, so a closed table parses first.
    /// </summary>
    protected internal override void InitFieldDefs()
    {
        if (!IsCursorOpen()) ParseCSV();
        InternalInitFieldDefs();
    }

    protected internal override void InternalInitFieldDefs()
    {
        FieldDefs.Clear();
        for (int i = 0; i < FFieldNames.Count; i++)
        {
            // Each column becomes a wide-string field sized to its longest cell, at least
            // MinFieldSize, and numbered from 1.
            new Borland.Vcl.TFieldDef(FieldDefs, FFieldNames.get_Strings(i), Borland.Vcl.TFieldType.ftWideString, (int)FFieldNames.get_Objects(i), false, checked(i + 1));
        }
    }

    protected internal override void InternalOpen()
    {
        // Parses before the base open runs, so the records and field names are ready.
        ParseCSV();
        base.InternalOpen();
    }

    public TTntCSVTable(System.ComponentModel.Component AOwner)
        : base(AOwner)
    {
        // Defaults are a header row, delimiter detection, removal of blank rows, line-break
        // adjustment and a minimum size of 1.
        FFieldNames = new TTntStringList();
        FFirstRowFieldNames = true;
        FDelimiterChar = '\0';
        FAutoTrim = true;
        FAutoAdjustLineBreaks = true;
        FMinFieldSize = 1;
    }

    public override void Dispose()
    {
        // The Disposed_ guard makes repeat calls do nothing; the name list is freed after the base
        // disposal.
        if (!Disposed_)
        {
            base.Dispose();
            {
                System.Object fieldNames = FFieldNames;
                Borland.Vcl.Units.SysUtils.FreeAndNil(ref fieldNames);
                FFieldNames = fieldNames as TTntStringList;
            }
            Disposed_ = true;
        }
    }

    [System.ComponentModel.Browsable(false)]
    public char DelimiterChar
    {
        get
        {
            return FDelimiterChar;
        }
        set
        {
            FDelimiterChar = value;
        }
    }

    public void LoadFromFile(
        String CSVFileName
    )
    {
        // The temporary list is freed in finally even if loading fails.
        TTntStringList lines = new TTntStringList();
        try
        {
            lines.LoadFromFile(CSVFileName);
            LoadFromStrings(lines);
        }
        finally
        {
            System.Object list = lines;
            Borland.Vcl.Units.SysUtils.FreeAndNil(ref list);
            lines = list as TTntStringList;
        }
    }

    public void LoadFromStrings(
        Borland.Vcl.TStrings sList
    )
    {
        // Joins the lines into one text and reloads from it.
        LoadRawText(sList.Text);
    }

    public void LoadFromClipboard(
        [System.Runtime.InteropServices.DefaultParameterValue('\t')]
        char _DelimiterChar,
        [System.Runtime.InteropServices.DefaultParameterValue(false)]
        bool _FirstRowFieldNames
    )
    {
        // Throws ETntGeneralError when the clipboard check fails. The options are set before
        // loading so the parse uses them.
        if (!LormeDor.Units.LormeDor.Clipboard_ContainsTabDelimitedText('\t', false)) throw new TntSysUtils.ETntGeneralError("Clipboard does not contain rows or columns.");
        DelimiterChar = _DelimiterChar;
        FirstRowFieldNames = _FirstRowFieldNames;
        LoadRawText(Borland.Vcl.Units.Clipbrd.Clipboard().AsText);
    }

    [System.ComponentModel.Browsable(false)]
    public bool FirstRowFieldNames
    {
        get
        {
            return FFirstRowFieldNames;
        }
        set
        {
            FFirstRowFieldNames = value;
        }
    }

    /// <summary>
    /// Also passed to the parser; after parsing, it controls whether all-blank rows are removed.
    /// </summary>
    [System.ComponentModel.DefaultValue((short)(-1))]
    [System.ComponentModel.Browsable(true)]
    public bool AutoTrim
    {
        get
        {
            return FAutoTrim;
        }
        set
        {
            FAutoTrim = value;
        }
    }

    /// <summary>
    /// Passed unchanged to the parser before each parse.
    /// </summary>
    [System.ComponentModel.DefaultValue((short)(-1))]
    [System.ComponentModel.Browsable(true)]
    public bool AutoAdjustLineBreaks
    {
        get
        {
            return FAutoAdjustLineBreaks;
        }
        set
        {
            FAutoAdjustLineBreaks = value;
        }
    }

    /// <summary>
    /// Starting size for every column; a longer cell raises that column's size.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DefaultValue(1)]
    public int MinFieldSize
    {
        get
        {
            return FMinFieldSize;
        }
        set
        {
            FMinFieldSize = value;
        }
    }

    static TTntCSVTable()
    {
        // Makes sure the static setup of LormeDor.Units.LormeDor has run before this class is
        // used.
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(LormeDor.Units.LormeDor).TypeHandle);
    }

    /// <summary>
    /// Replaces an empty or duplicate name with "Field" plus a number that starts at Col+1 and
    /// rises until the name is unique. For example, an empty third header (Col 2) becomes "Field3",
    /// or "Field4" if "Field3" is already taken.
    /// </summary>
    private static void AddFieldName(
        TTntCSVTable Self,
        ref CellInfo info,
        String FieldName
    )
    {
        int fieldNumber = checked(info.Col + 1);
        while ((Borland.Delphi.Units.System.CompareStrings(FieldName, "") == 0) || (Self.FFieldNames.IndexOf(FieldName) != -1))
        {
            FieldName = "Field" + System.Convert.ToString(fieldNumber);
            fieldNumber = checked(fieldNumber + 1);
        }
        Self.FFieldNames.AddObject(FieldName, (object)Self.FMinFieldSize);
    }

    private static void UpdateFieldSize(
        TTntCSVTable Self,
        ref CellInfo info
    )
    {
        int length;
        String cell = info.Cell;
        length = (cell != null) ? cell.Length : 0;
        // Only grows the size; a shorter cell leaves it unchanged.
        if ((int)Self.FFieldNames.get_Objects(info.Col) < length) Self.FFieldNames.set_Objects(info.Col, (object)length);
    }

    /// <summary>
    /// Adds a generated name, then widens every earlier data row to Col+1 cells. The new cell is
    /// left Unassigned, and ParseCSV later turns it into an empty string.
    /// </summary>
    private static void AddColumn(
        ref CellInfo info,
        TTntCSVTable Self
    )
    {
        AddFieldName(Self, ref info, "");
        for (int i = 0; i <= checked(info.Row - 2); i++)
        {
            Self.FRecords.SetFieldCount(i, checked(info.Col + 1));
            System.Object[] record = Self.FRecords[i];
            if ((record == null) || (info.Col < 0) || (info.Col >= record.Length))
            {
                throw (System.Exception)Borland.Delphi.Units.System.CreateRangeError();
            }
            record[info.Col] = Borland.Vcl.Units.Variants.Unassigned();
        }
    }

    /// <summary>
    /// Factory linked to the parent dataset factory. Its static constructor creates Instance6 and
    /// forces TTntCSVTable's static setup, and CreateInstance builds a new table.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.CLSCompliant(false)]
    public class TntCSVTableFactory : TntLXVarArrayDataSet.TTntVarArrayDataSet.TntVarArrayDataSetFactory
    {
        public static TTntCSVTable.TntCSVTableFactory Instance6;

        public TntCSVTableFactory()
            : base()
        {
            FInstanceTypeHandle = typeof(TTntCSVTable).TypeHandle;
            FClassParent = TntLXVarArrayDataSet.TTntVarArrayDataSet.TntVarArrayDataSetFactory.Instance;
        }

        static TntCSVTableFactory()
        {
            Instance6 = new TTntCSVTable.TntCSVTableFactory();
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TTntCSVTable).TypeHandle);
        }

        public override object CreateInstance(
            System.ComponentModel.Component AOwner
        )
        {
            return new LormeDor.TTntCSVTable(AOwner);
        }

    }

}
