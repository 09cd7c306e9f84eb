using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// Where a control is placed in its parent: alNone keeps its bounds, alClient fills what the other aligned controls leave, alCustom asks the parent's CustomAlignPosition.
	/// </summary>
	public enum TAlign : byte
	{
		alNone,
		alTop,
		alBottom,
		alLeft,
		alRight,
		alClient,
		alCustom
	}
}
