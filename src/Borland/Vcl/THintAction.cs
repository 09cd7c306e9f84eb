using System;
using System.ComponentModel;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// Carries the application's new hint text (Hint) to whoever handles it; the application runs
	/// one each time its hint changes. Nobody handling it does not disable it.
	/// </summary>
	[TUnitName("Borland.Vcl.StdActns")]
	public class THintAction : TCustomAction
	{
		public THintAction(Component AOwner) : base(AOwner)
		{
			DisableIfNoHandler = false;
		}
	}
}
