/*
 * Builds and splits Windows language and locale identifiers with bit arithmetic. GetNeutralLangID
 * combines the other helpers to strip the sublanguage.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using Borland.Delphi.Units;
using Borland.Vcl.Units;

namespace TntWindows.Units 
{
public sealed class TntWindows {
  static TntWindows() {
    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Windows).TypeHandle);
    Initialize();
  }
  public static ushort MAKELANGID(ushort usPrimaryLanguage, ushort usSubLanguage) {
    // The sublanguage goes above bit 10: primary 0x09 with sublanguage 0x01 gives 0x0409, while
    // sublanguage 64 gives 65536 and raises a range error. A primary above 1023 overlaps the
    // sublanguage bits without an error.
    System.UInt32 _result = ((System.UInt32)((System.UInt32)(usSubLanguage) << 10)) | ((System.UInt32)usPrimaryLanguage);
    if (_result > 65535u)
      throw (System.Exception)Borland.Delphi.Units.System.CreateRangeError();
    return (ushort)_result;
  }
  public static uint MAKELCID(ushort wLanguageID, [DefaultParameterValue((ushort)0)] ushort wSortID) {
    // The sort ID goes in the high 16 bits and the language in the low 16, so with the default
    // sort ID of 0 the result equals wLanguageID.
    System.UInt32 _result = ((System.UInt32)wLanguageID) | ((System.UInt32)((System.UInt32)(wSortID) << 16));
    return (uint)_result;
  }
  public static ushort PRIMARYLANGID(ushort lgid) {
    // Keeps the low 10 bits, so 0x0409 gives 0x0009.
    return (ushort)(lgid & 1023u);
  }
  public static ushort GetNeutralLangID(ushort Lang) {
    // The primary is at most 1023 and the sublanguage is 0, so MAKELANGID cannot raise its range
    // error here.
    return MAKELANGID(PRIMARYLANGID(Lang), (ushort)0);
  }
  public static void Initialize() {
  }
}
}
