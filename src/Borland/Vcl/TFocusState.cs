using Borland.Delphi;
using System;

namespace Borland.Vcl
{
	/// <summary>
	/// Distinct type for the focus count saved by SaveFocusState and given back to
	/// RestoreFocusState; it is stored and handled as a plain int.
	/// </summary>
	[TAlias(typeof(int))]
	public class TFocusState : TUniqueTypeModifier
	{
		public static Type GetImplType() => typeof(int);
	}
}
