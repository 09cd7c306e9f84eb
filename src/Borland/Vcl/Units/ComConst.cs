/*
 * Holds the resource key under which the OLE error message text is looked up. The static
 * constructor runs the system unit's class constructor before the empty Initialize.
 */
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using Borland.Delphi.Units;
using Borland.Vcl.Units;
using T_OleError = System.Runtime.InteropServices.COMException;

namespace Borland.Vcl.Units 
{
public sealed class ComConst {
  [Borland.Delphi.TResourceKeyString]
  public const string SOleError = "Borland.Vcl.ComConst:SOleError";
  static ComConst() {
    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
    Initialize();
  }
  public static void Initialize() {
  }
}
}
