/*
 * Marks image index values as a distinct alias of int.
 */
using Borland.Delphi;
using System;

namespace Borland.Vcl
{
	[TAlias(typeof(int))]
	public class TImageIndex: TUniqueTypeModifier
	{
		public static Type GetImplType() => typeof(int);
	}
}
