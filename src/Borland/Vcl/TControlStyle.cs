/*
 * Stores control style flags as bits of a uint, so a control's style is any bitwise OR of these
 * twenty-one values.
 */
using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// Set of ControlStyle, one bit per element ordinal; 0 is the empty set.
	/// </summary>
	[Serializable]
	[Flags]
	[TSetElementType(typeof(ControlStyle))]
	public enum TControlStyle : uint
	{
		/// <summary>
		/// Each value doubles the one before, so the member at position n, counting from 0, is 2 to
		/// the n: csFramed, at n = 4, is 0x10.
		/// </summary>
		csAcceptsControls = 0x1,
		csCaptureMouse = 0x2,
		csDesignInteractive = 0x4,
		csClickEvents = 0x8,
		csFramed = 0x10,
		csSetCaption = 0x20,
		csOpaque = 0x40,
		csDoubleClicks = 0x80,
		csFixedWidth = 0x100,
		csFixedHeight = 0x200,
		csNoDesignVisible = 0x400,
		csReplicatable = 0x800,
		csNoStdEvents = 0x1000,
		csDisplayDragImage = 0x2000,
		csReflector = 0x4000,
		csActionClient = 0x8000,
		csMenuEvents = 0x10000,
		csNeedsBorderPaint = 0x20000,
		csParentBackground = 0x40000,
		csPannable = 0x80000,
		/// <summary>
		/// Bit 20 is the highest one used, so bits 21 to 31 of the uint stay free.
		/// </summary>
		csAlignWithMargins = 0x100000
	}
}
