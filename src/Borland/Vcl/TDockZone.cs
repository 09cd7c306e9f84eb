using System;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// One node of a TDockTree. A leaf zone holds a docked control (ChildControl); an inner zone
	/// holds child zones laid out side by side or one above the other (its Orientation).
	/// Siblings are linked through FPrevSibling/FNextSibling; FChildZones is the first child.
	/// </summary>
	[TUnitName("Borland.Vcl.Controls")]
	public class TDockZone
	{
		internal TControl FChildControl;
		internal TDockZone FChildZones;
		internal TDockZone FNextSibling;
		internal TDockOrientation FOrientation;
		internal TDockZone FParentZone;
		internal TDockZone FPrevSibling;
		internal TDockTree FTree;
		internal TRect FZoneRect;

		public TDockZone(TDockTree Tree)
		{
			FTree = Tree;
		}

		public TControl ChildControl => FChildControl;

		public TDockOrientation Orientation => FOrientation;

		/// <summary>
		/// Number of child zones.
		/// </summary>
		public int ChildCount
		{
			get
			{
				int Result = 0;
				for (TDockZone Zone = FChildZones; Zone != null; Zone = Zone.FNextSibling) Result++;
				return Result;
			}
		}

		/// <summary>
		/// A leaf zone is visible when its control is; an inner zone when any child zone is.
		/// </summary>
		public bool Visible
		{
			get
			{
				if (FChildControl != null) return FChildControl.Visible;
				for (TDockZone Zone = FChildZones; Zone != null; Zone = Zone.FNextSibling)
					if (Zone.Visible) return true;
				return false;
			}
		}

		/// <summary>
		/// Adds Zone as the last child of this zone.
		/// </summary>
		internal void AddChild(TDockZone Zone)
		{
			Zone.FParentZone = this;
			Zone.FNextSibling = null;
			if (FChildZones == null)
			{
				Zone.FPrevSibling = null;
				FChildZones = Zone;
				return;
			}
			TDockZone Last = FChildZones;
			while (Last.FNextSibling != null) Last = Last.FNextSibling;
			Last.FNextSibling = Zone;
			Zone.FPrevSibling = Last;
		}

		/// <summary>
		/// Takes Zone out of this zone's children.
		/// </summary>
		internal void RemoveChild(TDockZone Zone)
		{
			if (Zone.FPrevSibling != null) Zone.FPrevSibling.FNextSibling = Zone.FNextSibling;
			else if (FChildZones == Zone) FChildZones = Zone.FNextSibling;
			if (Zone.FNextSibling != null) Zone.FNextSibling.FPrevSibling = Zone.FPrevSibling;
			Zone.FParentZone = null;
			Zone.FPrevSibling = null;
			Zone.FNextSibling = null;
		}

		/// <summary>
		/// Gives this zone ARect and shares it among the visible child zones: side by side for
		/// doVertical, one above the other otherwise. A leaf zone's control gets the rectangle.
		/// Example: two visible children of a doVertical zone (0,0,200,100) get (0,0,100,100) and
		/// (100,0,200,100).
		/// </summary>
		internal void SetZoneRect(TRect ARect)
		{
			FZoneRect = ARect;
			if (FChildControl != null)
			{
				if (FChildControl.Visible) FChildControl.BoundsRect = ARect;
				return;
			}
			int Count = 0;
			for (TDockZone Zone = FChildZones; Zone != null; Zone = Zone.FNextSibling)
				if (Zone.Visible) Count++;
			if (Count == 0) return;
			bool SideBySide = FOrientation == TDockOrientation.doVertical;
			int Total = SideBySide ? ARect.Right - ARect.Left : ARect.Bottom - ARect.Top;
			int Start = SideBySide ? ARect.Left : ARect.Top;
			int I = 0;
			for (TDockZone Zone = FChildZones; Zone != null; Zone = Zone.FNextSibling)
			{
				if (!Zone.Visible) continue;
				int From = Start + Total * I / Count;
				int To = Start + Total * (I + 1) / Count;
				TRect R = ARect;
				if (SideBySide) { R.Left = From; R.Right = To; }
				else { R.Top = From; R.Bottom = To; }
				Zone.SetZoneRect(R);
				I++;
			}
		}
	}
}
