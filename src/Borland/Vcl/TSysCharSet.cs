/*
 * Declares TSysCharSet as an empty subclass of TUniqueTypeModifier.
 */
namespace Borland.Vcl
{
	using Borland.Delphi;

	public class TSysCharSet: TUniqueTypeModifier {}
}
