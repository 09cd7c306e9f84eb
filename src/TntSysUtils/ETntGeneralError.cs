using System;
using Borland.Delphi;

namespace TntSysUtils
{
	/// <summary>
	/// An error meant for the user (as opposed to ETntInternalError): its message says what went
	/// wrong, e.g. "Clipboard does not contain rows or columns."
	/// </summary>
	[TUnitName("TntSysUtils")]
	public class ETntGeneralError : Exception
	{
		public ETntGeneralError(string message) : base(message) {}
		static ETntGeneralError() {System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TntSysUtils.Units.TntSysUtils).TypeHandle);}
	}
}
