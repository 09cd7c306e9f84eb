/*
 * Declares native entry points in the COM libraries. They resolve a class ID from a program ID and
 * parse date and currency text under a locale ID, and each returns its HRESULT as an int. The
 * static constructor first forces the class constructors of the units this one depends on, then
 * runs its own empty Initialize.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using Borland.Delphi.Units;
using Borland.Vcl.Units;

namespace Borland.Vcl.Units 
{
internal sealed class ActiveX {
  /// <summary>
  /// pszProgID is an unmanaged pointer to a wide string that the caller allocates and frees.
  /// </summary>
  [DllImport("ole32.dll", CharSet=CharSet.Unicode)]
  [SuppressUnmanagedCodeSecurity]
  [return: HRESULT]
  extern internal static int CLSIDFromProgID(System.IntPtr pszProgID, out Guid clsid);
  [DllImport("oleaut32.dll", CharSet=CharSet.Unicode)]
  [SuppressUnmanagedCodeSecurity]
  [return: HRESULT]
  extern internal static int VarDateFromStr([MarshalAs(UnmanagedType.BStr)] string strIn, uint lcid, int dwFlags, out double dateOut);
  /// <summary>
  /// cyOut receives the COM currency value, an integer scaled by 10000.
  /// </summary>
  [DllImport("oleaut32.dll", CharSet=CharSet.Unicode)]
  [SuppressUnmanagedCodeSecurity]
  [return: HRESULT]
  extern internal static int VarCyFromStr([MarshalAs(UnmanagedType.BStr)] string strIn, uint lcid, int dwFlags, out Int64 cyOut);
  static ActiveX() {
    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Messages).TypeHandle);
    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Windows).TypeHandle);
    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Types).TypeHandle);
    Initialize();
  }
  internal static void Initialize() {
  }
}
}
