using System;
using System.ComponentModel;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// The image list components put on forms: a drag image list with its properties published.
	/// </summary>
	[TUnitName("Borland.Vcl.Controls")]
	public class TImageList : TDragImageList
	{
		public TImageList(Component AOwner) : base(AOwner)
		{
		}
	}
}
