namespace Borland.Vcl
{
	/// <summary>
	/// The shared printer that Printers.Printer() creates on first use. The spooler's abort
	/// callback (Printers.AbortProc) reads Aborted to learn whether the print job was cancelled.
	/// </summary>
	[Borland.Delphi.TUnitName("Borland.Vcl.Printers")]
	public class TPrinter
	{
		internal bool FAborted;

		/// <summary>
		/// True once the current print job has been aborted; a new printer starts with no job
		/// aborted.
		/// </summary>
		public bool Aborted => FAborted;
	}
}
