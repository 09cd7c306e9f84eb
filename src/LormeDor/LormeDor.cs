/*
 * Splits CSV text into cells and rows in one pass, reporting each finished cell through OnCellDone
 * and each finished row through OnRowDone. ParseCSVText walks the text with Read and rByChar and
 * keeps position, row, column, buffer and quote flags in a TCsvParseState passed by reference.
 * AddColAndClearBuffer hands the buffer to DoCellDone, which may adjust line breaks, collapses
 * doubled typographic quotes and may trim before raising the event.
 */
using System.ComponentModel;
using System.Text;

namespace LormeDor {

/// <summary>
/// Cursor and per-cell flags for one parse; RawTextPosition is 1-based, so 1 is the first
/// character.
/// </summary>
internal struct TCsvParseState {
	public string RawText;
	public int RawTextPosition;
	public StringBuilder cell;
	public int row;
	public int col;

	// might have a quote just inside a cell
	// might have more than one quote pair for a single value
	public bool ReadingQuotedValue;
	// might just have a quote before text
	public bool ReadingValue;
}

internal class TTntCSVParser {
	internal TCSVRowDoneEvent FOnRowDone;
	internal TCSVCellDoneEvent FOnCellDone;
	protected internal bool AutoTrim;
	protected internal bool AutoAdjustLineBreaks;

	[Browsable(false)]
	public TCSVRowDoneEvent OnRowDone {
		get { return FOnRowDone; }
		set { FOnRowDone = value; }
	}

	[Browsable(false)]
	public TCSVCellDoneEvent OnCellDone {
		get { return FOnCellDone; }
		set { FOnCellDone = value; }
	}

	protected internal void DoRowDone(int Row) {
		if (OnRowDone != null) OnRowDone(Row);
	}

	protected internal void DoCellDone(int Row, int Col, string Cell) {
		if (AutoAdjustLineBreaks)
			Cell = Borland.Vcl.Units.SysUtils.AdjustLineBreaks(Cell, Borland.Delphi.TTextLineBreakStyle.tlbsCRLF);

		// Each doubled curly quote pair becomes a single one; doubled straight quotes are already
		// collapsed inside ParseCSVText.
		Cell = Borland.Vcl.Units.SysUtils.StringReplace(Cell, "““", "“", Borland.Vcl.TReplaceFlags.rfReplaceAll);
		Cell = Borland.Vcl.Units.SysUtils.StringReplace(Cell, "””", "”", Borland.Vcl.TReplaceFlags.rfReplaceAll);
		if (AutoTrim)
			Cell = Borland.Vcl.Units.SysUtils.Trim(Cell);

		if (OnCellDone != null) OnCellDone(Row, Col, Cell);
	}

	private static char rByChar(ref TCsvParseState f) {
		// Peeks at the character at the 1-based position without advancing; past the end, or for
		// null text, it yields '\0'.
		if (f.RawTextPosition > (f.RawText == null ? 0 : f.RawText.Length))
			return '\0';
		else
			return f.RawText[f.RawTextPosition - 1];
	}

	private static char Read(ref TCsvParseState f) {
		char Result = rByChar(ref f);
		f.RawTextPosition++;
		return Result;
	}

	private static void AddColAndClearBuffer(ref TCsvParseState f, TTntCSVParser Self) {
		Self.DoCellDone(f.row, f.col, f.cell.ToString());
		f.col++;
		TntClasses.TStringBuilderHelper.Clear(f.cell);

		// cell wrap up
		f.ReadingQuotedValue = false;
		f.ReadingValue = false;
	}

	public void Free() {
		Borland.Delphi.TObjectHelper.Free(this);
	}

	public void ParseCSVText(string RawText, char SeparatorChar) {
		TCsvParseState f;
		f.RawText = RawText;
		f.RawTextPosition = 1;

		f.row = 0;
		f.col = 0;

		// cell wrap up
		f.ReadingQuotedValue = false;
		f.ReadingValue = false;

		f.cell = new StringBuilder();
		try {
			while (f.RawTextPosition <= (f.RawText == null ? 0 : f.RawText.Length)) {
				char c = Read(ref f);
				// A line break ends the row only outside quotes, and a CR LF pair is consumed as
				// one break. A pending cell is emitted first, but a line ending right after a
				// separator adds no empty trailing cell.
				if ((c == '\r' || c == '\n') && !f.ReadingQuotedValue) {
					if (c == '\r' && rByChar(ref f) == '\n')
						Read(ref f);
					if (f.ReadingValue)
						AddColAndClearBuffer(ref f, this);
					DoRowDone(f.row);
					f.row++;
					f.col = 0;
					continue;
				}
				// if reading into the cell buffer
				if (!f.ReadingValue) {
					if (c == '"') {
						f.ReadingValue = true;
						f.ReadingQuotedValue = true;
					} else if (c == SeparatorChar)
						AddColAndClearBuffer(ref f, this);
					else {
						f.cell.Append(c);
						f.ReadingValue = true;
					}
				} else if (!f.ReadingQuotedValue) {
					// After a closing quote ReadingValue stays set, so text such as "ab"cd keeps
					// appending and the cell becomes abcd.
					if (c != SeparatorChar)
						f.cell.Append(c);
					else
						AddColAndClearBuffer(ref f, this);
				} else if (c != '"')
					f.cell.Append(c);
				else if (rByChar(ref f) == '"') {
					// escaped quote
					Read(ref f);
					f.cell.Append('"');
				} else {
					// just an end quote, leaving quoted cell value reading
					f.ReadingQuotedValue = false;
				}
			}
			// the last row may end without a line break
			if (f.ReadingValue)
				AddColAndClearBuffer(ref f, this);
			// Only a row that produced at least one cell gets a final OnRowDone; a,"b""c" with no
			// trailing break gives cells a and b"c, then row 0.
			if (f.col > 0)
				DoRowDone(f.row);
		} finally {
			Borland.Delphi.TObjectHelper.Free(f.cell);
		}
	}
}
}
