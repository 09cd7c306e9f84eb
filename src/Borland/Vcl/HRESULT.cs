using Borland.Delphi;
using System;

namespace Borland.Vcl
{
	/// <summary>
	/// Marks an int as a COM result code: zero or positive is success, a set sign bit is failure.
	/// </summary>
	[TAlias(typeof(int))]
	public class HRESULT : TUniqueTypeModifier
	{
		public static Type GetImplType() => typeof(int);
	}
}
