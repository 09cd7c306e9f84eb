using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// For alCustom children: true when C2 is to be placed before C1.
	/// </summary>
	public delegate bool TAlignInsertBeforeEvent(TWinControl Sender, TControl C1, TControl C2);
}
