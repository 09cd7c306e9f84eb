/*
 * Delegate type that receives a row number and returns nothing.
 */
namespace LormeDor {

	public delegate void TCSVRowDoneEvent(int Row);
} // LormeDor
