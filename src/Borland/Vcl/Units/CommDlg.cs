/*
 * Declares an empty internal sealed class that has no members or state.
 */
namespace Borland.Vcl.Units {
    internal sealed class CommDlg 
    {
    }
}
