/*
 * Holds a static two-entry uint table that the static constructor fills once.
 */
namespace Borland.Vcl.Units {
    public sealed class StdCtrls 
    {
        internal static readonly uint[] BorderStyles;
        static StdCtrls()
        {
            BorderStyles = new uint[] { 0, 0x00800000 };
        }
    }
}
