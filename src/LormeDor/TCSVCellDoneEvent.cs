/*
 * Delegate type taking a row, a column and a cell string.
 */
namespace LormeDor {

	public delegate void TCSVCellDoneEvent(int Row, int Col, string Cell);
} // LormeDor
