using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// The step of a drag carried by a CM_DRAG message.
	/// </summary>
	public enum TDragMessage : byte
	{
		dmDragEnter,
		dmDragLeave,
		dmDragMove,
		dmDragDrop,
		dmDragCancel,
		dmFindTarget
	}
}
