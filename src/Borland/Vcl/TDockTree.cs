using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// The default dock manager of a dock site (Controls.DefaultDockTreeClass). Docked controls
	/// are kept as leaf zones under FTopZone; ResetBounds shares the site's client area among
	/// the visible zones and moves the controls there.
	/// </summary>
	[TUnitName("Borland.Vcl.Controls")]
	public class TDockTree : IDockManager, IDisposable
	{
		internal TWinControl FDockSite;
		internal TDockZone FTopZone;
		internal TDockZone FReplacementZone;
		internal int FUpdateCount;
		protected internal bool Disposed_;

		/// <summary>
		/// Class object for TDockTree: Instance is its single copy, and Create builds a dock tree
		/// for the given dock site.
		/// </summary>
		[ComVisible(false)]
		[CLSCompliant(false)]
		public class TDockTreeClass : ClassReference
		{
			public static TDockTree.TDockTreeClass Instance;

			public TDockTreeClass()
			{
				FInstanceTypeHandle = typeof(TDockTree).TypeHandle;
			}

			static TDockTreeClass()
			{
				Instance = new TDockTree.TDockTreeClass();
				RuntimeHelpers.RunClassConstructor(typeof(TDockTree).TypeHandle);
			}

			public virtual object Create(TWinControl DockSite)
			{
				return new TDockTree(DockSite);
			}
		}

		/// <summary>
		/// Controls already docked on DockSite are taken in as zones, in their dock order.
		/// </summary>
		public TDockTree(TWinControl DockSite)
		{
			FDockSite = DockSite;
			FTopZone = new TDockZone(this);
			BeginUpdate();
			try
			{
				for (int I = 0; I < DockSite.DockClientCount; I++)
					InsertControl(DockSite[I], TAlign.alLeft, null);
			}
			finally
			{
				EndUpdate();
			}
		}

		public virtual void Dispose()
		{
			Disposed_ = true;
			GC.SuppressFinalize(this);
		}

		public void Free() => TObjectHelper.Free(this);

		public TWinControl DockSite => FDockSite;

		public TDockZone TopZone => FTopZone;

		public void BeginUpdate()
		{
			FUpdateCount++;
		}

		/// <summary>
		/// The last EndUpdate lays the zones out again.
		/// </summary>
		public void EndUpdate()
		{
			FUpdateCount--;
			if (FUpdateCount <= 0)
			{
				FUpdateCount = 0;
				ResetBounds(false);
			}
		}

		/// <summary>
		/// The leaf zone that holds Control, or null.
		/// </summary>
		internal TDockZone FindControlZone(TControl Control)
		{
			return FindControlZone(FTopZone, Control);
		}

		private static TDockZone FindControlZone(TDockZone Zone, TControl Control)
		{
			if (Zone == null) return null;
			if (Zone.FChildControl == Control) return Zone;
			for (TDockZone Child = Zone.FChildZones; Child != null; Child = Child.FNextSibling)
			{
				TDockZone Result = FindControlZone(Child, Control);
				if (Result != null) return Result;
			}
			return null;
		}

		/// <summary>
		/// Calls Proc for Zone and every zone below it, parents first.
		/// </summary>
		internal void ForEachAt(TDockZone Zone, TForEachZoneProc Proc)
		{
			if (Zone == null) Zone = FTopZone;
			Proc(Zone);
			for (TDockZone Child = Zone.FChildZones; Child != null; Child = Child.FNextSibling)
				ForEachAt(Child, Proc);
		}

		/// <summary>
		/// The rectangle of Control's zone; an undocked control gives an empty rectangle.
		/// </summary>
		public void GetControlBounds(TControl Control, out TRect CtlBounds)
		{
			TDockZone Zone = FindControlZone(Control);
			if (Zone != null) CtlBounds = Zone.FZoneRect;
			else CtlBounds = default(TRect);
		}

		/// <summary>
		/// Docks Control in a new zone. With alLeft/alRight the zones lie side by side
		/// (doVertical), with alTop/alBottom one above the other (doHorizontal); alLeft and alTop
		/// put the new zone before DropCtl's zone (or first), the others after it (or last). A
		/// zone set aside by SetReplacingControl is reused instead.
		/// </summary>
		public void InsertControl(TControl Control, TAlign InsertAt, TControl DropCtl)
		{
			if (FindControlZone(Control) != null) return;
			if (FReplacementZone != null)
			{
				FReplacementZone.FChildControl = Control;
				FReplacementZone = null;
				ResetBounds(true);
				return;
			}
			TDockZone NewZone = new TDockZone(this);
			NewZone.FChildControl = Control;
			if (FTopZone.FOrientation == TDockOrientation.doNoOrient)
			{
				if (InsertAt == TAlign.alTop || InsertAt == TAlign.alBottom) FTopZone.FOrientation = TDockOrientation.doHorizontal;
				else FTopZone.FOrientation = TDockOrientation.doVertical;
			}
			TDockZone DropZone = DropCtl != null ? FindControlZone(DropCtl) : null;
			bool Before = InsertAt == TAlign.alLeft || InsertAt == TAlign.alTop;
			if (DropZone == null || DropZone.FParentZone == null)
			{
				FTopZone.AddChild(NewZone);
				if (Before && FTopZone.FChildZones != NewZone)
				{
					FTopZone.RemoveChild(NewZone);
					NewZone.FParentZone = FTopZone;
					NewZone.FNextSibling = FTopZone.FChildZones;
					FTopZone.FChildZones.FPrevSibling = NewZone;
					FTopZone.FChildZones = NewZone;
				}
			}
			else
			{
				TDockZone Parent = DropZone.FParentZone;
				NewZone.FParentZone = Parent;
				if (Before)
				{
					NewZone.FPrevSibling = DropZone.FPrevSibling;
					NewZone.FNextSibling = DropZone;
					if (DropZone.FPrevSibling != null) DropZone.FPrevSibling.FNextSibling = NewZone;
					else Parent.FChildZones = NewZone;
					DropZone.FPrevSibling = NewZone;
				}
				else
				{
					NewZone.FPrevSibling = DropZone;
					NewZone.FNextSibling = DropZone.FNextSibling;
					if (DropZone.FNextSibling != null) DropZone.FNextSibling.FPrevSibling = NewZone;
					DropZone.FNextSibling = NewZone;
				}
			}
			ResetBounds(true);
		}

		/// <summary>
		/// Reads what SaveToStream wrote: the top zone's orientation, then the names of the docked
		/// controls in zone order. Named controls docked on the site are put in that order.
		/// </summary>
		public void LoadFromStream(TStream Stream)
		{
			int Orientation = 0;
			int Count = 0;
			Stream.ReadBuffer(ref Orientation);
			Stream.ReadBuffer(ref Count);
			BeginUpdate();
			try
			{
				FTopZone = new TDockZone(this);
				FTopZone.FOrientation = (TDockOrientation)Orientation;
				for (int I = 0; I < Count; I++)
				{
					int Length = 0;
					Stream.ReadBuffer(ref Length);
					char[] Chars = new char[Length];
					for (int J = 0; J < Length; J++) Stream.ReadBuffer(ref Chars[J]);
					string Name = new string(Chars);
					for (int K = 0; K < FDockSite.DockClientCount; K++)
						if (string.Equals(FDockSite[K].Name, Name, StringComparison.OrdinalIgnoreCase))
						{
							TDockZone Zone = new TDockZone(this);
							Zone.FChildControl = FDockSite[K];
							FTopZone.AddChild(Zone);
							break;
						}
				}
				for (int K = 0; K < FDockSite.DockClientCount; K++)
					if (FindControlZone(FDockSite[K]) == null)
					{
						TDockZone Zone = new TDockZone(this);
						Zone.FChildControl = FDockSite[K];
						FTopZone.AddChild(Zone);
					}
			}
			finally
			{
				EndUpdate();
			}
		}

		/// <summary>
		/// The dock tree draws nothing over the site.
		/// </summary>
		public void PaintSite([THandle] nint DC)
		{
		}

		/// <summary>
		/// The screen rectangle a drop would give Client: the whole client area of the site when
		/// there is no DropCtl or DropAlign is alNone/alClient, else the half of DropCtl's zone on
		/// the DropAlign side. Example: DropCtl at (0,0,200,100) with alRight gives (100,0,200,100).
		/// </summary>
		public void PositionDockRect(TControl Client, TControl DropCtl, TAlign DropAlign, ref TRect DockRect)
		{
			TRect R;
			TDockZone Zone = DropCtl != null ? FindControlZone(DropCtl) : null;
			if (Zone == null || DropAlign == TAlign.alNone || DropAlign == TAlign.alClient)
				R = FDockSite.ClientRect;
			else
			{
				R = Zone.FZoneRect;
				int MidX = (R.Left + R.Right) / 2;
				int MidY = (R.Top + R.Bottom) / 2;
				switch (DropAlign)
				{
					case TAlign.alLeft: R.Right = MidX; break;
					case TAlign.alRight: R.Left = MidX; break;
					case TAlign.alTop: R.Bottom = MidY; break;
					case TAlign.alBottom: R.Top = MidY; break;
				}
			}
			DockRect.TopLeft = FDockSite.ClientToScreen(R.TopLeft);
			DockRect.BottomRight = FDockSite.ClientToScreen(R.BottomRight);
		}

		/// <summary>
		/// Undocks Control: its zone goes, unless SetReplacingControl set it aside for the control
		/// that takes its place.
		/// </summary>
		public void RemoveControl(TControl Control)
		{
			TDockZone Zone = FindControlZone(Control);
			if (Zone == null) return;
			if (Zone == FReplacementZone)
			{
				Zone.FChildControl = null;
				return;
			}
			if (Zone.FParentZone != null) Zone.FParentZone.RemoveChild(Zone);
			if (FTopZone.FChildZones == null) FTopZone.FOrientation = TDockOrientation.doNoOrient;
			ResetBounds(true);
		}

		/// <summary>
		/// Lays the zones out over the site's client area, unless an update is running.
		/// </summary>
		public void ResetBounds(bool Force)
		{
			if (FUpdateCount > 0 || FDockSite == null) return;
			FTopZone.SetZoneRect(FDockSite.ClientRect);
		}

		/// <summary>
		/// Writes the top zone's orientation and the names of the docked controls in zone order.
		/// </summary>
		public void SaveToStream(TStream Stream)
		{
			int Count = FTopZone.ChildCount;
			Stream.WriteBuffer((int)FTopZone.FOrientation);
			Stream.WriteBuffer(Count);
			for (TDockZone Zone = FTopZone.FChildZones; Zone != null; Zone = Zone.FNextSibling)
			{
				string Name = Zone.FChildControl != null ? Zone.FChildControl.Name : "";
				Stream.WriteBuffer(Name.Length);
				foreach (char C in Name) Stream.WriteBuffer(C, 1);
			}
		}

		/// <summary>
		/// Sets Control's zone aside so the next InsertControl puts the new control there.
		/// </summary>
		public void SetReplacingControl(TControl Control)
		{
			FReplacementZone = Control != null ? FindControlZone(Control) : null;
		}

		static TDockTree()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Controls).TypeHandle);
		}
	}
}
