// Stand-in for the Windows host's shell-object unit Borland.Vcl.Units.ShlObj, which this machine
// does not have. The units that name it (Dialogs, StdActns) only run its class constructor before
// their own setup and call none of its functions, so it declares nothing.
namespace Borland.Vcl.Units
{
	public sealed class ShlObj
	{
	}
}
