/*
 * Bundles a TThemedElement with integer Part and State values as one value type.
 */
using Borland.Vcl;
using static Borland.Vcl.Units.Graphics;
using static Borland.Vcl.Units.Types;

namespace Borland.Vcl {
	public struct TThemedElementDetails {
		public TThemedElement Element;
		public int Part;
		public int State;
	}
}
