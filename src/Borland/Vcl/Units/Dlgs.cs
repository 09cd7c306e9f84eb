/*
 * Declares a public sealed class whose static constructor has an empty body.
 */
namespace Borland.Vcl.Units {
    public sealed class Dlgs 
    {
        static Dlgs()
        {
        }
    }
}
