/*
 * Helpers for window messages. UnwrapMessage recovers the plain message object from a cracker.
 * SendStructMessage copies a managed structure into unmanaged memory, sends it as the lParam of a
 * window message, and releases the memory afterwards.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using Borland.Delphi.Units;
using Borland.Vcl.Units;
using LRESULT = System.IntPtr;
using PChar = System.String;
namespace Borland.Vcl.Units 
{
public sealed class Messages {
  static Messages() {
    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Windows).TypeHandle);
    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Types).TypeHandle);
    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(SysConst).TypeHandle);
    Initialize();
  }
  /// <summary>
  /// Returns null when Message is neither a cracker nor a TMessage.
  /// </summary>
  public static TMessage UnwrapMessage(object Message) {
    if ((Message is TMessageCracker))
      return ((TMessageCracker)Message).OriginalMessage;
    else
      return (Message as TMessage);
  }
  [return: THandle]
  public static System.IntPtr SendStructMessage([THandle] System.IntPtr Handle, uint Msg, [THandle] System.IntPtr WParam, [In] object LParam) {
    // The block is sized from LParam's runtime type, so LParam must be a marshalable structure,
    // and a null LParam fails here before anything is allocated.
    System.IntPtr ptrLp = Marshal.AllocHGlobal(Marshal.SizeOf(LParam.GetType()));
    try {
      Marshal.StructureToPtr(LParam, ptrLp, false);
      return Borland.Vcl.Units.Windows.SendMessage(Handle, Msg, WParam, ptrLp);
    }
    finally {
      // DestroyStructure releases memory owned by the marshalled fields before the block itself is
      // freed. This also runs when SendMessage throws, and only after the return value has been
      // taken.
      Marshal.DestroyStructure(ptrLp, LParam.GetType());
      Marshal.FreeHGlobal(ptrLp);
    }
  }
  public static void Initialize() {
  }
}
}
