using System;

namespace Borland.Vcl
{
	/// <summary>
	/// The cursor resources of the built-in cursors, for TScreen.CreateCursors.
	/// </summary>
	internal static class CursorConstants
	{
		/// <summary>
		/// Entry i + 22 is the resource of cursor index i (crSizeAll = -22 to crArrow = -2). The
		/// entries of crDrag to crSQLWait (-12 to -17) and crHandPoint (-21) are this module's
		/// cursor resources; the others are the system cursors (IDC_xxx).
		/// </summary>
		internal static readonly int[] CursorMap = {
			32646,	// -22 crSizeAll: IDC_SIZEALL
			32761,	// -21 crHandPoint
			32651,	// -20 crHelp: IDC_HELP
			32650,	// -19 crAppStart: IDC_APPSTARTING
			32648,	// -18 crNo: IDC_NO
			32762,	// -17 crSQLWait
			32763,	// -16 crMultiDrag
			32764,	// -15 crVSplit
			32765,	// -14 crHSplit
			32767,	// -13 crNoDrop
			32766,	// -12 crDrag
			32514,	// -11 crHourGlass: IDC_WAIT
			32516,	// -10 crUpArrow: IDC_UPARROW
			32644,	// -9 crSizeWE: IDC_SIZEWE
			32642,	// -8 crSizeNWSE: IDC_SIZENWSE
			32645,	// -7 crSizeNS: IDC_SIZENS
			32643,	// -6 crSizeNESW: IDC_SIZENESW
			32640,	// -5: IDC_SIZE
			32513,	// -4 crIBeam: IDC_IBEAM
			32515,	// -3 crCross: IDC_CROSS
			32512	// -2 crArrow: IDC_ARROW
		};
	}
}
