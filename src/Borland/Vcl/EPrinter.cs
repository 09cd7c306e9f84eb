namespace Borland.Vcl
{
	using System;

	/// <summary>
	/// Raised when a printer operation fails (Printers.RaiseError).
	/// </summary>
	[Borland.Delphi.TUnitName("Borland.Vcl.Printers")]
	public class EPrinter : Exception
	{
		public EPrinter() { }

		public EPrinter(string message) : base(message) { }

		public EPrinter(string message, Exception innerException) : base(message, innerException) { }
	}
}
