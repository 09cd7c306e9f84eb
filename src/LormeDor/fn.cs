/*
 * Bundles a raw text, a position in it, a row, a column, a StringBuilder cell and two reading
 * flags.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace LormeDor {

	[StructLayout(LayoutKind.Auto)]
	internal struct fn {
		public Int32 RawTextPosition;
		public String  RawText;
		public Int32 row;
		public Int32 col;
		public StringBuilder  cell;
		public Boolean ReadingQuotedValue;
		public Boolean ReadingValue;
	};
} // LormeDor
