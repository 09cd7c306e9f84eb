using System;
using System.Runtime.InteropServices;
using Borland.Delphi;

namespace Borland.Vcl
{
	using Windows = Borland.Vcl.Units.Windows;

	/// <summary>
	/// The dock sites that qualify for the current drag (Controls.QualifyingSites), each kept
	/// with the handle of its top-level parent so the sites can be ordered by the Z order of
	/// their top-level windows.
	/// </summary>
	[TUnitName("Borland.Vcl.Controls")]
	public class TSiteList : TList
	{
		[StructLayout(LayoutKind.Auto)]
		internal struct TSiteInfo
		{
			public TWinControl Site;
			public IntPtr TopParent;
		}

		/// <summary>
		/// Adds ASite with the handle of its outermost parent.
		/// </summary>
		public void AddSite(TWinControl ASite)
		{
			TSiteInfo SI;
			SI.Site = ASite;
			TWinControl TopParent = ASite;
			while (TopParent.Parent != null) TopParent = TopParent.Parent;
			SI.TopParent = TopParent.Handle;
			Add(SI);
		}

		/// <summary>
		/// Index of the first site whose top-level parent is TopParent, or -1.
		/// </summary>
		internal int Find(IntPtr TopParent)
		{
			for (int I = 0; I < Count; I++)
				if (((TSiteInfo)this[I]).TopParent == TopParent) return I;
			return -1;
		}

		/// <summary>
		/// The site on top: a single site is returned as it is; otherwise the top-level windows
		/// are walked in Z order (GetWindow with GW_HWNDFIRST 0, then GW_HWNDNEXT 2) from the
		/// first site's top parent, and the first window that is a site's top parent wins. When
		/// none is met the first site is returned.
		/// </summary>
		public TWinControl GetTopSite()
		{
			if (Count == 0) return null;
			if (Count == 1) return ((TSiteInfo)this[0]).Site;
			IntPtr Wnd = Windows.GetWindow(((TSiteInfo)this[0]).TopParent, 0u);
			while (Wnd != IntPtr.Zero)
			{
				int Index = Find(Wnd);
				if (Index >= 0) return ((TSiteInfo)this[Index]).Site;
				Wnd = Windows.GetWindow(Wnd, 2u);
			}
			return ((TSiteInfo)this[0]).Site;
		}
	}
}
