using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// Marks a string as a control caption (Text/Caption).
	/// </summary>
	[TAlias(typeof(string))]
	public class TCaption : TUniqueTypeModifier
	{
		public static Type GetImplType() => typeof(string);
	}
}
