using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// Cursor id: the crXxx values are the predefined cursors, positive ids are the application's own.
	/// </summary>
	public enum TCursor : short
	{
		crDefault = 0,
		crDrag = -12
	}
}
