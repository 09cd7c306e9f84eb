/*
 * Empties a StringBuilder in place by setting its Length to zero.
 */
using System.Text;

namespace TntClasses {

public sealed class TStringBuilderHelper {
	public static void Clear(StringBuilder Self) {
		Self.Length = 0;
	}
}
}
