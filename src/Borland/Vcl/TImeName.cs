using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// Marks a string as the name of an input method editor.
	/// </summary>
	[TAlias(typeof(string))]
	public class TImeName : TUniqueTypeModifier
	{
		public static Type GetImplType() => typeof(string);
	}
}
