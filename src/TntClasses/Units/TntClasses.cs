namespace TntClasses.Units
{
    using System.Text;
    using Borland;
    using Borland.Vcl.Units;
    using Borland.Delphi;

    /// <summary>
    /// Only its type aliases are declared here, and the static constructor runs the empty
    /// Initialization hook.
    /// </summary>
    public sealed class TntClasses
    {

        static TntClasses()
        {
            Initialization();
        }

        public static void Initialization()
        {
        }
        private sealed class TypeAliases
        {
            private Encoding TEncoding;
            private TTntStringList TTntStringList;
            private TStringsHelper TStringsHelper;
            private StringBuilder TStringBuilder;
            private TStringBuilderHelper TStringBuilderHelper;
        }

    }
}
namespace Borland.Vcl.Units
{
    using Borland;
    using Borland.Delphi.Units;
    using Borland.Delphi;

    /// <summary>
    /// Holds only a start-up hook; the static constructor forwards to the empty Initialization.
    /// </summary>
    internal sealed class UrlMon
    {

        static UrlMon()
        {
            Initialization();
        }

        internal static void Initialization()
        {
        }
    }
}
namespace Borland.Vcl.Units
{
    using System.Security;
    using Borland;
    using Borland.Delphi.Units;
    using Borland.Delphi;

    /// <summary>
    /// Same start-up pattern as UrlMon, with nothing done at initialization.
    /// </summary>
    internal sealed class WinInet
    {

        static WinInet()
        {
            Initialization();
        }

        internal static void Initialization()
        {
        }
    }
}
