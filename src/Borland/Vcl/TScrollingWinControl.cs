/*
 * Gives a windowed control scrolling: two TControlScrollBar objects, one per direction, hold range
 * and position and are kept in step with the control's size, children and messages.
 * FAutoRangeCount is a nesting counter that holds off range recalculation, both during WMSize and
 * between DisableAutoRange and EnableAutoRange. FUpdatingScrollBars stops UpdateScrollBars from
 * running inside itself. Size, scroll, paint, non-client and bidi messages arrive through the
 * MessageMethod handlers. AdjustClientRect shifts the children's layout area by the scroll
 * positions and widens it to the ranges, and ScaleScrollBars rescales ranges when the control is
 * scaled.
 */
using System;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Units;



namespace Borland.Vcl
{
	/// <summary>
	/// D#2 Class TScrollingWinControl declared in Borland.Vcl.Forms
	/// </summary>
	[TUnitName("Borland.Vcl.Forms")]
	public class TScrollingWinControl : TWinControl
	{
		/// <summary>
		/// Created in the constructor and freed in Dispose. The property setter copies into this
		/// object instead of replacing it.
		/// </summary>
		internal TControlScrollBar FHorzScrollBar;
		internal TControlScrollBar FVertScrollBar;
		/// <summary>
		/// Starts true in the constructor. Turning it on runs CalcAutoRange, and turning it off
		/// sets both ranges to 0.
		/// </summary>
		internal bool FAutoScroll;
		/// <summary>
		/// Depth of auto-range suspension. CalcAutoRange does nothing while it is above zero.
		/// </summary>
		internal int FAutoRangeCount;
		/// <summary>
		/// Guard against re-entering UpdateScrollBars. WMSize also sets it around its CalcAutoRange
		/// call.
		/// </summary>
		internal bool FUpdatingScrollBars;
		internal void  CalcAutoRange()
		{
			// For example, inside WMSize the count is at least 1, so this call is skipped. WMSize
			// calls it again after lowering the count.
			if (FAutoRangeCount <= 0)
			{
				HorzScrollBar.CalcAutoRange();
				VertScrollBar.CalcAutoRange();
			}
		}
		
		/// <summary>
		/// M/D is the scaling ratio. With M equal to D only the FScaled flags are reset.
		/// </summary>
		internal void  ScaleScrollBars(int M, int D)
		{
			if (M != D)
			{
				// While the component is loading, the flags are not set here, so a range is
				// rescaled only if its FScaled was set beforehand.
				if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
				{
					HorzScrollBar.FScaled = true;
					VertScrollBar.FScaled = true;
				}
				// Both positions go back to 0 before any range changes.
				HorzScrollBar.Position = 0;
				VertScrollBar.Position = 0;
				// With AutoScroll on, the ranges are left alone here. Otherwise each flagged range
				// becomes Range*M/D; for example, Range 400 with M 120 and D 96 becomes 500.
				if (!FAutoScroll)
				{
					TControlScrollBar f = HorzScrollBar;
					if (f.FScaled) f.Range = Borland.Vcl.Units.Windows.MulDiv(f.Range, M, D);
					TControlScrollBar l = VertScrollBar;
					if (l.FScaled) l.Range = Borland.Vcl.Units.Windows.MulDiv(l.Range, M, D);
				}
			}
			// The flags are cleared on every path, so a scaling request applies once.
			HorzScrollBar.FScaled = false;
			VertScrollBar.FScaled = false;
		}
		
		internal void  SetAutoScroll(bool Value)
		{
			if (FAutoScroll != Value)
			{
				FAutoScroll = Value;
				// Turning AutoScroll on recalculates the ranges at once, subject to
				// FAutoRangeCount.
				if (Value) CalcAutoRange();
				else
				{
					HorzScrollBar.Range = 0;
					VertScrollBar.Range = 0;
				}
			}
		}

		internal void  SetHorzScrollBar(TControlScrollBar Value)
		{
			// Assign copies the given bar's settings into the owned object.
			FHorzScrollBar.Assign(Value);
		}
		
		internal void  SetVertScrollBar(TControlScrollBar Value)
		{
			FVertScrollBar.Assign(Value);
		}
		
		internal void  UpdateScrollBars()
		{
			// Skipped when already updating or when no window handle exists yet; CreateWnd calls
			// it once the handle is there.
			if (!FUpdatingScrollBars && HandleAllocated())
			{
				try
				{
					FUpdatingScrollBars = true;
					// The vertical bar is updated last if it needs to be visible, otherwise the
					// horizontal one. The bar updated first gets true as its second argument only
					// when the other bar needs to be visible, and the bar updated last always gets
					// true as its first argument.
					if (FVertScrollBar.NeedsScrollBarVisible())
					{
						FHorzScrollBar.Update(false, true);
						FVertScrollBar.Update(true, false);
					}
					else if (FHorzScrollBar.NeedsScrollBarVisible())
					{
						FVertScrollBar.Update(false, true);
						FHorzScrollBar.Update(true, false);
					}
					else
					{
						FVertScrollBar.Update(false, false);
						FHorzScrollBar.Update(true, false);
					}
				}
				finally
				{
					// Cleared in finally, so an exception in Update does not leave updates
					// blocked.
					FUpdatingScrollBars = false;
				}
			}
		}
		
		[MessageMethod(5)]
		/// <summary>
		/// D#3 Method TScrollingWinControl.WMSize declared in Borland.Vcl.Forms
		/// </summary>
		public virtual void  WMSize(ref TWMSize Message)
		{
			// Raising the count makes any CalcAutoRange reached during base handling or Resizing,
			// such as through AlignControls, do nothing.
			FAutoRangeCount++;
			TWindowState State = TWindowState.wsNormal;
			bool FUpdating;
			
			try
			{
				base.WMSize(ref Message);
				State = TWindowState.wsNormal;
				IntPtr p = Message.SizeType;
				// SizeType 0, 1 and 2 map to normal, minimized and maximized. Any other value
				// leaves wsNormal.
				switch ((int) p.ToInt64())
				{
					case (int) 0:  State = TWindowState.wsNormal;
						break;
					case (int) 1:  State = TWindowState.wsMinimized;
						break;
					case (int) 2:  State = TWindowState.wsMaximized;
						break;
				}
				Resizing(State);
			}
			finally
			{
				// Lowered in finally so the count stays balanced if base handling or Resizing
				// throws.
				FAutoRangeCount--;
			}
			// With the count back down, CalcAutoRange now runs. FUpdatingScrollBars is forced true
			// meanwhile, so scroll bar updates it triggers are skipped, and the previous value is
			// restored afterwards.
			FUpdating = FUpdatingScrollBars;
			FUpdatingScrollBars = true;
			try
			{
				CalcAutoRange();
			}
			finally
			{
				FUpdatingScrollBars = FUpdating;
			}
			// A single update of the bars follows, and only when at least one of them is visible.
			if (FHorzScrollBar.Visible || FVertScrollBar.Visible) UpdateScrollBars();
		}
		
		[MessageMethod(276)]
		/// <summary>
		/// D#3 Method TScrollingWinControl.WMHScroll declared in Borland.Vcl.Forms
		/// </summary>
		public virtual void  WMHScroll(ref TWMScroll Message)
		{
			// A zero ScrollBar handle means the message comes from the window's own standard
			// scroll bar, not a scroll bar control. That case goes to the horizontal
			// TControlScrollBar when it is visible.
			if (THandleHelper.op_Equality(Message.ScrollBar, 0L) && FHorzScrollBar.Visible)
				FHorzScrollBar.ScrollMessage(ref Message);
			else base.WMHScroll(ref Message);
		}
		
		[MessageMethod(277)]
		/// <summary>
		/// D#3 Method TScrollingWinControl.WMVScroll declared in Borland.Vcl.Forms
		/// </summary>
		public virtual void  WMVScroll(ref TWMScroll Message)
		{
			// Same rule for the vertical bar.
			if (THandleHelper.op_Equality(Message.ScrollBar, 0L) && FVertScrollBar.Visible)
				FVertScrollBar.ScrollMessage(ref Message);
			else base.WMVScroll(ref Message);
		}

		/// <summary>
		/// A window with no child controls and no custom painting gets the default painting;
		/// otherwise PaintHandler paints it and its controls. A double-buffered window with no DC
		/// given is painted into a memory bitmap of its client size, background first (WParam
		/// and LParam both the memory DC, as WMEraseBkgnd expects), and the bitmap is then
		/// copied to the window in one go.
		/// </summary>
		[MessageMethod(15)]
		public virtual void WMPaint(ref TWMPaint Message)
		{
			// A DC supplied in the message, as in the nested call below, means painting goes
			// straight into that DC.
			if (!FDoubleBuffered || Message.DC != IntPtr.Zero)
			{
				if ((ControlState & TControlState.csCustomPaint) == 0 && ControlCount == 0)
				{
					object Msg = Message;
					DefaultHandler(ref Msg);
					Message = Msg as TWMPaint;
				}
				else
				{
					PaintHandler(ref Message);
				}
			}
			else
			{
				TRect R = ClientRect;
				// The screen DC only serves to make a display-compatible bitmap and is released
				// straight away.
				IntPtr DC = Borland.Vcl.Units.Windows.GetDC(IntPtr.Zero);
				IntPtr MemBitmap = Borland.Vcl.Units.Windows.CreateCompatibleBitmap(DC, R.Right, R.Bottom);
				Borland.Vcl.Units.Windows.ReleaseDC(IntPtr.Zero, DC);
				IntPtr MemDC = Borland.Vcl.Units.Windows.CreateCompatibleDC(IntPtr.Zero);
				// OldBitmap is kept so the finally can select it back before the memory DC and
				// bitmap are deleted.
				IntPtr OldBitmap = Borland.Vcl.Units.Windows.SelectObject(MemDC, MemBitmap);
				try
				{
					DC = Borland.Vcl.Units.Windows.BeginPaint(Handle, out tagPAINTSTRUCT PS);
					Perform(20u, MemDC, MemDC);
					Message.DC = MemDC;
					// The nested call sees a non-zero Message.DC, so it takes the first branch and
					// paints into the memory DC.
					WMPaint(ref Message);
					// Cleared so the caller does not keep the memory DC, which is deleted below.
					Message.DC = IntPtr.Zero;
					// SRCCOPY
					Borland.Vcl.Units.Windows.BitBlt(DC, 0, 0, R.Right, R.Bottom, MemDC, 0, 0, 0x00CC0020u);
					Borland.Vcl.Units.Windows.EndPaint(Handle, ref PS);
				}
				finally
				{
					Borland.Vcl.Units.Windows.SelectObject(MemDC, OldBitmap);
					Borland.Vcl.Units.Windows.DeleteDC(MemDC);
					Borland.Vcl.Units.Windows.DeleteObject(MemBitmap);
				}
			}
		}

		/// <summary>
		/// A click on the frame first makes the form the window sits on cancel any mouse mode of
		/// its controls; the click itself gets the default handling.
		/// </summary>
		[MessageMethod(161)]
		public virtual void WMNCLButtonDown(ref TWMNCHitMessage Message)
		{
			TCustomForm Form = Borland.Vcl.Units.Forms.GetParentForm(this, true);
			if (Form != null)
				Form.SendCancelMode(this);
			object Msg = Message;
			DefaultHandler(ref Msg);
			Message = Msg as TWMNCHitMessage;
		}

		/// <summary>
		/// After the default calculation the client area gives up BorderWidth on every side and,
		/// on each edge in BevelEdges, BevelWidth for each bevel cut that is not bvNone: the
		/// room WMNCPaint draws the border and the bevel in.
		/// </summary>
		[MessageMethod(131)]
		public virtual void WMNCCalcSize(ref TWMNCCalcSize Message)
		{
			object Msg = Message;
			DefaultHandler(ref Msg);
			Message = Msg as TWMNCCalcSize;
			if (BevelKind != TBevelKind.bkNone || (uint)BorderWidth > 0)
			{
				// The parameters are edited as a local and assigned back to the message at the
				// end.
				tagNCCALCSIZE_PARAMS Params = Message.CalcSize_Params;
				int Border = (int)(uint)BorderWidth;
				int Offset = 0;
				if (BevelKind != TBevelKind.bkNone)
				{
					if (BevelInner != TBevelCut.bvNone)
						Offset = Offset + (int)(uint)BevelWidth;
					if (BevelOuter != TBevelCut.bvNone)
						Offset = Offset + (int)(uint)BevelWidth;
				}
				// For example, BorderWidth 2 and BevelWidth 1 with both cuts set give Offset 2. An
				// edge in BevelEdges then moves in by 4, and any other edge by 2.
				Params.rgrc0.Left = Params.rgrc0.Left + Border + ((BevelEdges & TBevelEdges.beLeft) != 0 ? Offset : 0);
				Params.rgrc0.Top = Params.rgrc0.Top + Border + ((BevelEdges & TBevelEdges.beTop) != 0 ? Offset : 0);
				Params.rgrc0.Right = Params.rgrc0.Right - Border - ((BevelEdges & TBevelEdges.beRight) != 0 ? Offset : 0);
				Params.rgrc0.Bottom = Params.rgrc0.Bottom - Border - ((BevelEdges & TBevelEdges.beBottom) != 0 ? Offset : 0);
				Message.CalcSize_Params = Params;
			}
		}
		
		[MessageMethod(45116)]
		/// <summary>
		/// D#3 Method TScrollingWinControl.CMBiDiModeChanged declared in Borland.Vcl.Forms
		/// </summary>
		public virtual void  CMBiDiModeChanged(ref TMessage Message)
		{
			// WParam is saved and restored in finally, so the caller sees its original value. For
			// any control that is not a TScrollBox it is 1 during base handling.
			int OldWParam = (int) THandleHelper.op_Implicit(Message.WParam);
			try
			{
				if (!(this is TScrollBox))
				{
					Message.WParam = THandleHelper.op_Implicit((byte) 1);
				}
				base.CMBiDiModeChanged(ref Message);
			}
			finally
			{
				Message.WParam = THandleHelper.op_Implicit(OldWParam);
			}
			// With a window present, the horizontal bar's position is adjusted to the new reading
			// direction and both bars are refreshed.
			if (HandleAllocated())
			{
				HorzScrollBar.ChangeBiDiPosition();
				UpdateScrollBars();
			}
		}
		
		protected internal override void  AdjustClientRect(ref TRect Rect)
		{
			// The layout area is at least the client size and at least each range, and sits at
			// minus the scroll positions. For example, ClientWidth 300, Range 500 and Position 120
			// give Left -120 and width 500.
			int AdjustedWidth = HorzScrollBar.Range;
			int Extent = ClientWidth;
			if (Extent > AdjustedWidth) AdjustedWidth = Extent;
			int AdjustedHeight = ClientHeight;
			Extent = VertScrollBar.Range;
			if (Extent > AdjustedHeight) AdjustedHeight = Extent;
			Rect = Borland.Vcl.Units.Types.Bounds(- HorzScrollBar.Position, - VertScrollBar.Position, AdjustedWidth, AdjustedHeight);
			base.AdjustClientRect(ref Rect);
		}
		
		protected internal override void  AlignControls(TControl AControl, ref TRect ARect)
		{
			// Ranges are recalculated before children are aligned, unless auto-range is suspended.
			CalcAutoRange();
			base.AlignControls(AControl, ref ARect);
		}
		
		protected internal virtual bool AutoScrollEnabled()
		{
			// False when AutoSize is on, or when the control is a dock site that uses the dock
			// manager.
			return ! AutoSize && !(DockSite && UseDockManager);
		}
		
		protected internal virtual void  AutoScrollInView(TControl AControl)
		{
			// Does nothing for null, and does nothing while this control or the target is still
			// loading.
			if (AControl != null && (TComponentHelper.get_ComponentState(AControl) & TComponentState.csLoading) == 0 && (TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
				ScrollInView(AControl);
		}
		
		protected internal override void  ChangeScale(int M, int D)
		{
			// The scroll bars are scaled before the base class scales the rest.
			ScaleScrollBars(M, D);
			base.ChangeScale(M, D);
		}
		
		protected internal override void  CreateParams(ref TCreateParams Params)
		{
			base.CreateParams(ref Params);
			unsafe
			{
				fixed (TWndClassInfo* tempfixed_Params_WindowClass = &Params.WindowClass)
				{
					TWndClassInfo* tempwith = tempfixed_Params_WindowClass;
					// Clears the two lowest bits of the window class style after the base class
					// has filled it in. The fixed block pins the struct field so it can be changed
					// through the pointer.
					tempwith->style = tempwith->style & 0xfffffffcU;
				};
			};
		}
		
		[UIPermissionAttribute(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
		protected internal override void  CreateWnd()
		{
			base.CreateWnd();
			// The handle now exists, so this update runs; calls made before the handle existed
			// were skipped.
			UpdateScrollBars();
		}
		
		protected internal override void  DoFlipChildren()
		{
			int I = 0;
			TControl CtrlI = null;
			
			TList FlippedControls = new TList();
			try
			{
				int MaxWidth = ClientWidth;
				// When the bar is visible and the range is wider than the client area, mirroring
				// uses the range as width and first scrolls to 0. ChangeBiDiPosition sets the
				// position again afterwards.
				bool RestorePos = HorzScrollBar.IsScrollBarVisible() && MaxWidth < HorzScrollBar.Range;
				if (RestorePos)
				{
					MaxWidth = HorzScrollBar.Range;
					HorzScrollBar.Position = 0;
				}
				for (I = ControlCount - 1; I >= 0; I--)
				{
					CtrlI = get_Controls(I);
					FlippedControls.Add(get_Controls(I));
					// Mirrors each child; for example, MaxWidth 500, Left 50 and Width 100 give
					// Left 350.
					CtrlI.Left = MaxWidth - CtrlI.Width - CtrlI.Left;
				}
				// Message 45118 is sent to each child only after all have moved, in reverse child
				// order.
				for (I = 0; I <= FlippedControls.Count - 1; I++)
					(FlippedControls[I] as TControl).Perform(45118u, System.IntPtr.Zero, System.IntPtr.Zero);
				if (RestorePos) HorzScrollBar.ChangeBiDiPosition();
			}
			finally
			{
				// Only the list is freed, not the children in it.
				FlippedControls.Free();
			}
		}
		
		
		/// <summary>
		/// D#2 Property TScrollingWinControl.AutoScroll declared in Borland.Vcl.Forms
		/// </summary>
		protected internal bool AutoScroll
		{
			get
			{
				return FAutoScroll;
			}
			set
			{
				SetAutoScroll(value);
			}
		}
		
		/// <summary>
		/// Hook called from WMSize with the new window state; it does nothing here.
		/// </summary>
		protected internal virtual void  Resizing(TWindowState State)
		{
		}
		
		public TScrollingWinControl(Component AOwner) : base(AOwner)
		{
			// AutoScroll is set directly rather than through SetAutoScroll, so no range is
			// calculated during construction.
			ControlStyle |= TControlStyle.csNeedsBorderPaint;
			FHorzScrollBar = new TControlScrollBar(this, TScrollBarKind.sbHorizontal);
			FVertScrollBar = new TControlScrollBar(this, TScrollBarKind.sbVertical);
			FAutoScroll = true;
		}

        public override void Dispose()
		{
			if (!Disposed_)
			{
				// The owned scroll bars are freed before the base class is disposed. Disposed_
				// makes repeated calls do nothing.
				FHorzScrollBar.Free();
				FVertScrollBar.Free();
				base.Dispose();
				Disposed_ = true;
			}
		}
		
		/// <summary>
		/// D#3 Method TScrollingWinControl.DisableAutoRange declared in Borland.Vcl.Forms
		/// </summary>
		public void  DisableAutoRange()
		{
			// Nests, so each call needs its own matching EnableAutoRange.
			FAutoRangeCount++;
		}
		
		/// <summary>
		/// D#3 Method TScrollingWinControl.EnableAutoRange declared in Borland.Vcl.Forms
		/// </summary>
		public void  EnableAutoRange()
		{
			// This method never lowers the count below zero. Ranges are recalculated only when the
			// last suspension ends and a bar is visible.
			if (FAutoRangeCount > 0)
			{
				FAutoRangeCount--;
				if (FAutoRangeCount == 0)
					if (FHorzScrollBar.Visible || FVertScrollBar.Visible) CalcAutoRange();
			}
		}
		
		/// <summary>
		/// D#3 Method TScrollingWinControl.ScrollInView declared in Borland.Vcl.Forms
		/// </summary>
		public void  ScrollInView(TControl AControl)
		{
			if (AControl != null)
			{
				TControlScrollBar HorzBar;
				TControlScrollBar VertBar;
				// Starts from the child's client rectangle widened by each bar's Margin, then maps
				// it into this control's client coordinates through screen coordinates.
				TRect R = AControl.ClientRect;
				R.Left = R.Left - HorzScrollBar.Margin;
				R.Right = R.Right + HorzScrollBar.Margin;
				R.Top = R.Top - VertScrollBar.Margin;
				R.Bottom = R.Bottom + VertScrollBar.Margin;
				R.TopLeft = ScreenToClient(AControl.ClientToScreen(R.TopLeft));
				R.BottomRight = ScreenToClient(AControl.ClientToScreen(R.BottomRight));
				// Overflow on the left scrolls back by that amount, and overflow on the right
				// scrolls forward; for example, R from 250 to 350 with ClientWidth 300 raises
				// Position by 50. A rectangle wider than the client area is trimmed so its left
				// edge comes into view.
				if (R.Left < 0)
				{
					HorzBar = this.HorzScrollBar;
					HorzBar.Position = HorzBar.Position + R.Left;
				}
				else if (R.Right > ClientWidth)
				{
					if (R.Right - R.Left > ClientWidth) R.Right = R.Left + ClientWidth;
					HorzBar = this.HorzScrollBar;
					HorzBar.Position = HorzBar.Position + R.Right - ClientWidth;
				}
				// The same rules apply vertically, with the top edge kept in view.
				if (R.Top < 0)
				{
					VertBar = this.VertScrollBar;
					VertBar.Position = VertBar.Position + R.Top;
				}
				else if (R.Bottom > ClientHeight)
				{
					if (R.Bottom - R.Top > ClientHeight) R.Bottom = R.Top + ClientHeight;
					VertBar = this.VertScrollBar;
					VertBar.Position = VertBar.Position + R.Bottom - ClientHeight;
				}
			}
		}
		
		/// <summary>
		/// D#2 Event TScrollingWinControl.OnAlignInsertBefore declared in Borland.Vcl.Forms
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public new TAlignInsertBeforeEvent get_OnAlignInsertBefore()
		{
			// These accessors and events are redeclared with new and forward to the base members.
			// Each is synchronized on the instance.
			return base.get_OnAlignInsertBefore();
		}
		
		/// <summary>
		/// D#2 Event TScrollingWinControl.OnAlignInsertBefore declared in Borland.Vcl.Forms
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public new void  set_OnAlignInsertBefore(TAlignInsertBeforeEvent Value)
		{
			base.set_OnAlignInsertBefore(Value);
		}
		
		public new event TAlignInsertBeforeEvent OnAlignInsertBefore
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.OnAlignInsertBefore += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.OnAlignInsertBefore -= value;
			}
		}
		
		/// <summary>
		/// D#2 Event TScrollingWinControl.OnAlignPosition declared in Borland.Vcl.Forms
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public new TAlignPositionEvent get_OnAlignPosition()
		{
			return base.get_OnAlignPosition();
		}
		
		/// <summary>
		/// D#2 Event TScrollingWinControl.OnAlignPosition declared in Borland.Vcl.Forms
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public new void  set_OnAlignPosition(TAlignPositionEvent Value)
		{
			base.set_OnAlignPosition(Value);
		}
		
		public new event TAlignPositionEvent OnAlignPosition
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				base.OnAlignPosition += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				base.OnAlignPosition -= value;
			}
		}
		
		/// <summary>
		/// D#2 Property TScrollingWinControl.HorzScrollBar declared in Borland.Vcl.Forms
		/// </summary>
		[Browsable(true)]
		public TControlScrollBar HorzScrollBar
		{
			get
			{
				return FHorzScrollBar;
			}
			set
			{
				// Copies into the existing bar through Assign.
				SetHorzScrollBar(value);
			}
		}
		
		/// <summary>
		/// D#2 Property TScrollingWinControl.VertScrollBar declared in Borland.Vcl.Forms
		/// </summary>
		[Browsable(true)]
		public TControlScrollBar VertScrollBar
		{
			get
			{
				return FVertScrollBar;
			}
			set
			{
				SetVertScrollBar(value);
			}
		}
		/// <summary>
		/// Forces the Forms unit's class constructor to run before this type is first used.
		/// </summary>
		static TScrollingWinControl()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Forms)
				.TypeHandle);
		}
		
		/// <summary>
		/// D#3 Methodclass TScrollingWinControl.MetaTScrollingWinControl declared in Borland.Vcl.Forms
		/// </summary>
		[ComVisible(false)]
		[CLSCompliant(false)]
		public class MetaTScrollingWinControl : Borland.Vcl.TWinControl.WinControlClass
		{
			public static TScrollingWinControl.MetaTScrollingWinControl Instance = new TScrollingWinControl.MetaTScrollingWinControl();
			
			/// <summary>
			/// D#3 Constructor TScrollingWinControl.MetaTScrollingWinControl.Create declared in Borland.Vcl.Forms
			/// </summary>
			public MetaTScrollingWinControl()
			{
				FInstanceTypeHandle = typeof(TScrollingWinControl).TypeHandle;
				// Links this class reference to TWinControl's metaclass instance as its parent.
				FClassParent = Borland.Vcl.TWinControl.WinControlClass.Instance;
			}
			static MetaTScrollingWinControl()
			{
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TScrollingWinControl).TypeHandle);
			}
			
			/// <summary>
			/// Virtual constructor: creating through the class reference passes the owner to the
			/// TScrollingWinControl constructor.
			/// </summary>
			override public object Create(Component AOwner)
			{
				return new TScrollingWinControl(AOwner);
			}
		}
	}
}
