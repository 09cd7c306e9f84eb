using System;
using System.ComponentModel;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// Base of the small window shown while a pannable control (csPannable) is panned with the
	/// mouse wheel button.
	/// </summary>
	[TUnitName("Borland.Vcl.Controls")]
	public class TCustomPanningWindow : TCustomControl
	{
		public TCustomPanningWindow(Component AOwner) : base(AOwner)
		{
		}
	}
}
