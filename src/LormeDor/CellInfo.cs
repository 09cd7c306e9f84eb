/*
 * Holds a column, a cell string and a row; field layout is left to the runtime.
 */
using System;
using System.Runtime.InteropServices;

namespace LormeDor {

	[StructLayout(LayoutKind.Auto)]
	internal struct CellInfo {
		public Int32 Col;
		public String  Cell;
		public Int32 Row;
	};
} // LormeDor
