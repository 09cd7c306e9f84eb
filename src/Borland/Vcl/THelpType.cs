using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// Whether help is looked up by HelpKeyword or by HelpContext.
	/// </summary>
	public enum THelpType : byte
	{
		htKeyword,
		htContext
	}
}
