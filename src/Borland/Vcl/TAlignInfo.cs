using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// Passed to CustomAlignPosition: the controls being aligned with Align, and this one's index
	/// among them.
	/// </summary>
	public struct TAlignInfo
	{
		public TList AlignList;
		public int ControlIndex;
		public TAlign Align;
		public int Scratch;
	}
}
