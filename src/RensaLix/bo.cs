/*
 * Wraps the single string field S in a value type.
 */
using System;
using System.Runtime.InteropServices;

namespace RensaLix {

	[StructLayout(LayoutKind.Auto)]
	internal struct bo {
		public String  S;
	};
} // RensaLix
