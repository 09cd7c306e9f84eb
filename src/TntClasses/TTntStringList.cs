namespace TntClasses {

/// <summary>
/// The Tnt (Unicode) string list. Everything it is used for is TStringList's own: Sorted,
/// CaseSensitive, Objects, and LoadFromFile, which reads the file in its own encoding (a byte
/// order mark for UTF-8 or UTF-16, else UTF-8 when the bytes are valid UTF-8, else ANSI), so a
/// translation CSV keeps its Unicode text.
/// </summary>
[Borland.Delphi.TUnitName("TntClasses")]
public class TTntStringList : Borland.Vcl.TStringList {

	public TTntStringList() : base() {}

	static TTntStringList() {
		System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TntClasses.Units.TntClasses).TypeHandle);
	}
}
}
