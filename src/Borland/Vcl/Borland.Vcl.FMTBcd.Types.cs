namespace Borland.Vcl
{
	using System;
	using Borland.Delphi;

	/// <summary>
	/// The sections of a BCD format string, in the order they are written: "pos;neg;zero".
	/// TBcd.GetFormat compares the ordinal with the section count, so the values are fixed.
	/// </summary>
	public enum TFormatSection
	{
		sectionPositive = 0,
		sectionNegative = 1,
		sectionZero = 2
	}

	/// <summary>Characters with a fixed meaning in BCD format strings.</summary>
	[TUnitName("Borland.Vcl.FMTBcd")]
	internal static class FormatSymbols
	{
		/// <summary>Separates the positive, negative and zero sections.</summary>
		public const char Separator = ';';
	}

	/// <summary>
	/// A run of literal text taken out of a BCD format string, with its 0-based position in the
	/// pattern, so it can be put back after the digits are formatted.
	/// </summary>
	[TUnitName("Borland.Vcl.FMTBcd")]
	internal class FormatLiteral
	{
		public string Value;
		public int Position;

		public FormatLiteral(string AValue, int APosition)
		{
			Value = AValue;
			Position = APosition;
		}

		public void Free() => TObjectHelper.Free(this);
	}

	/// <summary>Errors of BCD arithmetic, conversion and formatting.</summary>
	[TUnitName("Borland.Vcl.FMTBcd")]
	public class EBcdException : Exception
	{
		public EBcdException() { }
		public EBcdException(string message) : base(message) { }
		public EBcdException(string message, Exception innerException) : base(message, innerException) { }
	}

	/// <summary>A BCD result does not fit the precision a BCD can hold.</summary>
	[TUnitName("Borland.Vcl.FMTBcd")]
	public class EBcdOverflowException : EBcdException
	{
		public EBcdOverflowException() { }
		public EBcdOverflowException(string message) : base(message) { }
		public EBcdOverflowException(string message, Exception innerException) : base(message, innerException) { }
	}

	/// <summary>A BCD division by zero.</summary>
	[TUnitName("Borland.Vcl.FMTBcd")]
	public class EBcdDivByZero : EBcdException
	{
		public EBcdDivByZero() { }
		public EBcdDivByZero(string message) : base(message) { }
		public EBcdDivByZero(string message, Exception innerException) : base(message, innerException) { }
	}
}
