namespace Borland.Vcl
{
	using System;

	/// <summary>
	/// Raised when an operation is not valid for a graphic in its current state (for example a scan line outside the image).
	/// </summary>
	[Borland.Delphi.TUnitName("Borland.Vcl.Graphics")]
	public class EInvalidGraphicOperation : Exception
	{
		public EInvalidGraphicOperation() { }

		public EInvalidGraphicOperation(string message) : base(message) { }

		public EInvalidGraphicOperation(string message, Exception innerException) : base(message, innerException) { }
	}
}
