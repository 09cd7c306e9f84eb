namespace TntClasses {

/// <summary>
/// The TntClasses class helper for TStrings. It is named only among the unit's type aliases;
/// nothing calls a member of it.
/// </summary>
public sealed class TStringsHelper {
}
}
