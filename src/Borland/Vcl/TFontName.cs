using Borland.Delphi;
using System;

namespace Borland.Vcl
{
	/// <summary>
	/// Marks a string that holds a font face name; stored and handled as a plain string.
	/// </summary>
	[TAlias(typeof(string))]
	public class TFontName : TUniqueTypeModifier
	{
		public static Type GetImplType() => typeof(string);
	}
}
