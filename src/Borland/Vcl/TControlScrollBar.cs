using System;
using System.ComponentModel;
using Borland.Delphi;
using Borland.Vcl.Units;

namespace Borland.Vcl
{
	/// <summary>
	/// One scroll bar (horizontal or vertical) of a scrolling control. Range is the extent the
	/// bar scrolls over; with AutoScroll on, the control's children set it. Position is kept
	/// between 0 and the part of Range that does not fit in the client area.
	/// </summary>
	[TUnitName("Borland.Vcl.Forms")]
	public class TControlScrollBar : MarshalByRefObject, IPersistentNamed
	{
		private const int SB_HORZ = 0;
		private const int SB_VERT = 1;
		private const int SB_LINEUP = 0;
		private const int SB_LINEDOWN = 1;
		private const int SB_PAGEUP = 2;
		private const int SB_PAGEDOWN = 3;
		private const int SB_THUMBPOSITION = 4;
		private const int SB_THUMBTRACK = 5;
		private const int SB_TOP = 6;
		private const int SB_BOTTOM = 7;
		private const int GWL_STYLE = -16;
		private const int WS_HSCROLL = 0x00100000;
		private const int WS_VSCROLL = 0x00200000;
		private const int WS_BORDER = 0x00800000;
		private const int WS_THICKFRAME = 0x00040000;
		private const int SM_CXVSCROLL = 2;
		private const int SM_CYHSCROLL = 3;

		internal TScrollingWinControl FControl;
		internal TScrollBarKind FKind;
		internal int FIncrement;
		internal int FPageIncrement;
		internal int FPosition;
		internal int FRange;
		internal int FCalcRange;
		internal int FMargin;
		internal bool FVisible;
		internal bool FTracking;
		internal bool FScaled;

		public TControlScrollBar(TScrollingWinControl AControl, TScrollBarKind AKind) : base()
		{
			TPersistentHelper.Create(this);
			FControl = AControl;
			FKind = AKind;
			FPageIncrement = 80;
			FIncrement = FPageIncrement / 10;
			FVisible = true;
		}

		/// <summary>
		/// With AutoScroll on, the range becomes the far edge of the children anchored to the
		/// near side, plus the width (height) of the children aligned to the far side, plus
		/// Margin. Without AutoScrollEnabled the range is 0.
		/// </summary>
		internal void CalcAutoRange()
		{
			if (FControl.FAutoScroll)
			{
				if (FControl.AutoScrollEnabled())
				{
					int NewRange = 0;
					int AlignMargin = 0;
					for (int I = 0; I < FControl.ControlCount; I++)
					{
						TControl Control = FControl.get_Controls(I);
						if (!Control.Visible)
							continue;
						if (FKind == TScrollBarKind.sbHorizontal)
						{
							if (Control.Align == TAlign.alLeft || Control.Align == TAlign.alNone)
							{
								if (Control.Align == TAlign.alLeft || (Control.Anchors & (TAnchors.akLeft | TAnchors.akRight)) == TAnchors.akLeft)
									NewRange = Math.Max(NewRange, FPosition + Control.Left + Control.Width);
							}
							else if (Control.Align == TAlign.alRight)
								AlignMargin += Control.Width;
						}
						else
						{
							if (Control.Align == TAlign.alTop || Control.Align == TAlign.alNone)
							{
								if (Control.Align == TAlign.alTop || (Control.Anchors & (TAnchors.akTop | TAnchors.akBottom)) == TAnchors.akTop)
									NewRange = Math.Max(NewRange, FPosition + Control.Top + Control.Height);
							}
							else if (Control.Align == TAlign.alBottom)
								AlignMargin += Control.Height;
						}
					}
					DoSetRange(NewRange + AlignMargin + FMargin);
				}
				else
					DoSetRange(0);
			}
		}

		private bool ScrollBarVisible(int Code)
		{
			int Style = Code == SB_VERT ? WS_VSCROLL : WS_HSCROLL;
			return (Borland.Vcl.Units.Windows.GetWindowLong(FControl.Handle, GWL_STYLE) & Style) != 0;
		}

		/// <summary>
		/// The client extent along the bar. ControlSB takes the client as it is; otherwise the
		/// other bar's width is added or taken away as if it were (AssumeSB) or were not shown.
		/// </summary>
		internal int ControlSize(bool ControlSB, bool AssumeSB)
		{
			int BorderAdjust = (Borland.Vcl.Units.Windows.GetWindowLong(FControl.Handle, GWL_STYLE) & (WS_BORDER | WS_THICKFRAME)) != 0 ? 1 : 0;
			if (FKind == TScrollBarKind.sbVertical)
				return FControl.ClientHeight + Adjustment(ControlSB, AssumeSB, SB_HORZ, SM_CYHSCROLL, BorderAdjust);
			else
				return FControl.ClientWidth + Adjustment(ControlSB, AssumeSB, SB_VERT, SM_CXVSCROLL, BorderAdjust);
		}

		private int Adjustment(bool ControlSB, bool AssumeSB, int Code, int Metric, int BorderAdjust)
		{
			int Result = 0;
			if (!ControlSB)
			{
				if (AssumeSB && !ScrollBarVisible(Code))
					Result = -(Borland.Vcl.Units.Windows.GetSystemMetrics(Metric) - BorderAdjust);
				else if (!AssumeSB && ScrollBarVisible(Code))
					Result = Borland.Vcl.Units.Windows.GetSystemMetrics(Metric) - BorderAdjust;
			}
			return Result;
		}

		internal void DoSetRange(int Value)
		{
			FRange = Value;
			if (FRange < 0)
				FRange = 0;
			FControl.UpdateScrollBars();
		}

		internal bool NeedsScrollBarVisible()
		{
			return FRange > ControlSize(false, false);
		}

		internal bool IsScrollBarVisible()
		{
			int Style = FKind == TScrollBarKind.sbVertical ? WS_VSCROLL : WS_HSCROLL;
			return FVisible && (Borland.Vcl.Units.Windows.GetWindowLong(FControl.Handle, GWL_STYLE) & Style) != 0;
		}

		/// <summary>
		/// A horizontal bar that shows moves to its right end for a right-to-left scroll bar,
		/// and to 0 otherwise.
		/// </summary>
		internal void ChangeBiDiPosition()
		{
			if (FKind == TScrollBarKind.sbHorizontal && IsScrollBarVisible())
			{
				if (!FControl.UseRightToLeftScrollBar())
					Position = 0;
				else
					Position = FRange;
			}
		}

		/// <summary>
		/// Moves the position for a WM_HSCROLL or WM_VSCROLL of the control's own bar: by
		/// Increment for a line, by the client extent for a page, to the thumb, or to an end.
		/// </summary>
		internal void ScrollMessage(ref TWMScroll Msg)
		{
			switch ((int)Msg.ScrollCode)
			{
				case SB_LINEUP: SetPosition(FPosition - FIncrement); break;
				case SB_LINEDOWN: SetPosition(FPosition + FIncrement); break;
				case SB_PAGEUP: SetPosition(FPosition - ControlSize(true, false)); break;
				case SB_PAGEDOWN: SetPosition(FPosition + ControlSize(true, false)); break;
				case SB_THUMBPOSITION: SetPosition((int)Msg.Pos); break;
				case SB_THUMBTRACK:
					if (FTracking)
						SetPosition((int)Msg.Pos);
					break;
				case SB_TOP: SetPosition(0); break;
				case SB_BOTTOM: SetPosition(FCalcRange); break;
			}
		}

		/// <summary>
		/// The scrollable part of Range is worked out again (0 while the bar is hidden), the
		/// position is clamped to it, and a page becomes nine tenths of the client extent.
		/// </summary>
		internal void Update(bool ControlSB, bool AssumeSB)
		{
			FCalcRange = 0;
			if (FVisible)
			{
				FCalcRange = FRange - ControlSize(ControlSB, AssumeSB);
				if (FCalcRange < 0)
					FCalcRange = 0;
			}
			SetPosition(FPosition);
			FPageIncrement = ControlSize(true, false) * 9 / 10;
		}

		/// <summary>
		/// While the control is being read the value is stored as it is; otherwise it is clamped
		/// to 0..the scrollable range and the control's contents scroll by the difference.
		/// </summary>
		internal void SetPosition(int Value)
		{
			if ((TComponentHelper.get_ComponentState(FControl) & TComponentState.csReading) != 0)
				FPosition = Value;
			else
			{
				if (Value > FCalcRange)
					Value = FCalcRange;
				else if (Value < 0)
					Value = 0;
				if (Value != FPosition)
				{
					int OldPos = FPosition;
					FPosition = Value;
					if (FKind == TScrollBarKind.sbHorizontal)
						FControl.ScrollBy(OldPos - Value, 0);
					else
						FControl.ScrollBy(0, OldPos - Value);
				}
			}
		}

		internal void SetRange(int Value)
		{
			FControl.FAutoScroll = false;
			FScaled = true;
			DoSetRange(Value);
		}

		internal void SetVisible(bool Value)
		{
			FVisible = Value;
			FControl.UpdateScrollBars();
		}

		protected internal virtual void AssignTo(MarshalByRefObject Dest)
		{
			TPersistentHelper.AssignTo(this, Dest);
		}

		void IPersistentNamed.AssignTo(MarshalByRefObject Dest)
		{
			AssignTo(Dest);
		}

		/// <summary>
		/// Another scroll bar's Visible, Range, Position and Increment are copied, in that
		/// order; anything else goes through the default assignment.
		/// </summary>
		public virtual void Assign(MarshalByRefObject Source)
		{
			if (Source is TControlScrollBar)
			{
				TControlScrollBar S = Source as TControlScrollBar;
				Visible = S.Visible;
				Range = S.Range;
				Position = S.Position;
				Increment = S.Increment;
				return;
			}
			TPersistentHelper.Assign(this, Source);
		}

		void IPersistentNamed.DefineProperties(TFiler Filer)
		{
			TPersistentHelper.DefineProperties(this, Filer);
		}

		IDesignerNotify IPersistentNamed.GetRootDesigner()
		{
			return TPersistentHelper.GetRootDesigner(this);
		}

		string IPersistentNamed.GetNamePath()
		{
			return TPersistentHelper.GetNamePath(this);
		}

		MarshalByRefObject IPersistentNamed.GetOwner()
		{
			return TPersistentHelper.GetOwner(this);
		}

		public TScrollBarKind Kind
		{
			get { return FKind; }
		}

		[DefaultValue(8)]
		public int Increment
		{
			get { return FIncrement; }
			set { FIncrement = value; }
		}

		[DefaultValue(0)]
		public int Margin
		{
			get { return FMargin; }
			set
			{
				FMargin = value;
				CalcAutoRange();
			}
		}

		public int Position
		{
			get { return FPosition; }
			set { SetPosition(value); }
		}

		[DefaultValue(0)]
		public int Range
		{
			get { return FRange; }
			set { SetRange(value); }
		}

		[DefaultValue(false)]
		public bool Tracking
		{
			get { return FTracking; }
			set { FTracking = value; }
		}

		[DefaultValue(true)]
		public bool Visible
		{
			get { return FVisible; }
			set { SetVisible(value); }
		}

		public void Free() => TObjectHelper.Free(this);
	}
}
