using System;
using System.ComponentModel;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// An action meant for controls, as registered by the Controls unit.
	/// </summary>
	[TUnitName("Borland.Vcl.Controls")]
	public class TCustomControlAction : TCustomAction
	{
		public TCustomControlAction(Component AOwner) : base(AOwner)
		{
		}
	}
}
