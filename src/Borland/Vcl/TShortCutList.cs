using System;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl.Units;

namespace Borland.Vcl
{
	/// <summary>
	/// The secondary shortcuts of an action: each string is a shortcut's text, and its object is the
	/// shortcut value that the text stands for.
	/// </summary>
	[TUnitName("Borland.Vcl.ActnList")]
	public class TShortCutList : TStringList
	{
		public TShortCutList() : base()
		{
		}

		/// <summary>
		/// Stores the text together with its shortcut value (0 for text that names no key).
		/// </summary>
		public override int Add([In] string S)
		{
			int Result = base.Add(S);
			set_Objects(Result, Menus.TextToShortCut(S));
			return Result;
		}

		/// <summary>
		/// Index of the first entry holding the shortcut, or -1.
		/// </summary>
		public int IndexOfShortCut([In] TShortCut ShortCut)
		{
			for (int I = 0; I < Count; I++)
				if (get_Objects(I) is TShortCut && (TShortCut)get_Objects(I) == ShortCut)
					return I;
			return -1;
		}
	}
}
