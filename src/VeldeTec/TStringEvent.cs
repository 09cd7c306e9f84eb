/*
 * Delegate type receiving one string value and returning nothing.
 */
namespace VeldeTec {

	public delegate void TStringEvent(string Value);
} // VeldeTec
