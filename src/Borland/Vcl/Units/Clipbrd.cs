/*
 * Holds the process-wide clipboard object and two registered clipboard format IDs. The static
 * constructor runs the class constructors of the units it depends on, then Initialize, which
 * registers both format names and clears FClipboard. After that, Clipboard() creates a TClipboard
 * on its first call and returns that same instance on later calls.
 */
namespace Borland.Vcl.Units;

using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using Borland.Delphi;

public sealed class Clipbrd
{
    public static ushort CF_PICTURE;
    public static ushort CF_COMPONENT;
    internal static TClipboard FClipboard = null;

    static Clipbrd()
    {
        RuntimeHelpers.RunClassConstructor(typeof(Clipbrd).TypeHandle);

            RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(WinUtils).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Windows).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Messages).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Classes).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Graphics).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(SysUtils).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Forms).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Consts).TypeHandle);

Clipbrd.Initialize();
    }

    [System.Security.Permissions.UIPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, Clipboard=System.Security.Permissions.UIPermissionClipboard.AllClipboard)]
    public static TClipboard Clipboard()
    {
        // The first call builds the instance. Because Initialize sets FClipboard to null, calling
        // it again makes the next call here build a new one.
        if (Clipbrd.FClipboard == null) Clipbrd.FClipboard = new TClipboard();
        return Clipbrd.FClipboard;
    }

    public static void Initialize()
    {
        // RegisterClipboardFormat returns the same ID for the same name throughout a session. The
        // result is narrowed to ushort.
        Clipbrd.CF_PICTURE = (ushort)(Windows.RegisterClipboardFormat("Delphi Picture"));
        Clipbrd.CF_COMPONENT = (ushort)(Windows.RegisterClipboardFormat("Delphi Component"));
        Clipbrd.FClipboard = null;
    }
}
