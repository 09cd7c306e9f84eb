/*
 * Turns failing HRESULT codes into exceptions: OleCheck tests a code and hands failures to
 * OleError, which always throws. The static constructor first forces the class constructors of the
 * units this one uses.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Borland.Delphi.Units;
using Borland.Vcl.Units;
using LongRec = System.UInt32;
using PChar = System.IntPtr;
using _TOleEnum = System.UInt32;

namespace Borland.Vcl.Units 
{
public sealed class ComObj {
  static ComObj() {
    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Windows).TypeHandle);
    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ActiveX).TypeHandle);
    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Variants).TypeHandle);
    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(SysUtils).TypeHandle);
    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ComConst).TypeHandle);
    Initialize();
  }
  public static void OleError([HRESULT] int ErrorCode) {
    // The exception carries an empty message, the HRESULT itself and 0 as its third argument.
    throw new EOleSysError("", ErrorCode, 0);
  }
  public static void OleCheck([HRESULT] int Result) {
    // int.MinValue has only the top bit set, so any negative code throws: 0 and 1 pass, while
    // 0x80004005 read as an int is negative and throws.
    if ((Result & int.MinValue) != 0)
      OleError(Result);
  }
  public static void Initialize() {
  }
}
}
