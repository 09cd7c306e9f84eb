using Borland.Vcl;
using Borland.Vcl.Controls;
using Borland.Vcl.Comctrls;
using Borland.Vcl.Units.Img;
using Borland.Vcl.Units.Graphics;
using Borland.Vcl.Units.Types;

namespace Borland.Vcl {
	/// <summary>
	/// Identifies a themed element plus the part and state to draw.
	/// </summary>
	public struct TThemedElementDetails {
		public TThemedElement Element;
		public int Part;
		public int State;
	}
}
