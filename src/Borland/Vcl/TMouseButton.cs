using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// The mouse button of a mouse event.
	/// </summary>
	public enum TMouseButton : byte
	{
		mbLeft,
		mbRight,
		mbMiddle
	}
}
