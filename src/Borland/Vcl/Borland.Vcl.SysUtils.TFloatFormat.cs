namespace Borland.Vcl
{
	using System;
	using Borland.Delphi;

	/// <summary>
	/// The layouts FloatToStrF and CurrToStrF produce: general (shortest), scientific, fixed,
	/// fixed with thousands separators, and money.
	/// </summary>
	public enum TFloatFormat
	{
		ffGeneral = 0,
		ffExponent = 1,
		ffFixed = 2,
		ffNumber = 3,
		ffCurrency = 4
	}

	/// <summary>
	/// Options of StringReplace, a set of TReplaceFlag: rfReplaceAll replaces every occurrence
	/// instead of the first, rfIgnoreCase matches without regard to case.
	/// </summary>
	[Serializable]
	[Flags]
	public enum TReplaceFlags
	{
		rfNone = 0,
		rfReplaceAll = 1 << 0,
		rfIgnoreCase = 1 << 1
	}
}
