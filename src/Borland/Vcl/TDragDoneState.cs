using System;
using System.Runtime.InteropServices;

namespace Borland.Vcl
{
	/// <summary>
	/// Shared by Controls.DragDone and CheckUndock: Drop says whether the drag ends in a drop.
	/// </summary>
	[StructLayout(LayoutKind.Auto)]
	public struct TDragDoneState
	{
		public bool Drop;
	}
}
