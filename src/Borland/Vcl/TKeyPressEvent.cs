using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// Character handler; setting Key to #0 eats the character.
	/// </summary>
	public delegate void TKeyPressEvent(object Sender, ref char Key);
}
