/*
 * Implements a control that owns a native window and can hold child controls. Graphic children
 * live in FControls, windowed ones in FWinControls and FTabList, and any index into the combined
 * list runs through FControls first. The native window is made on demand: HandleNeeded or the
 * Handle getter leads to CreateHandle, CreateWnd, CreateParams and CreateWindowHandle, parents
 * first, while DestroyHandle tears windows down children first. Native messages enter through
 * MainWndProc, pass WndProc and the MessageMethod handlers, and end in DefaultHandler, which calls
 * the saved procedure FDefWndProc. Layout runs AlignControl, AlignControls, DoAlign and
 * ArrangeControl under the FAlignLevel counter, and painting, key routing through parent forms,
 * IME state and docking all work from the same child lists.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using Borland.Delphi;
using Borland.Vcl.Units;
using DelphiSystem = Borland.Delphi.Units.System;

namespace Borland.Vcl;
using Windows = Borland.Vcl.Units.Windows;

/// <summary>
/// Control class that can have child controls
/// </summary>
[Borland.Delphi.TUnitName("Borland.Vcl.Controls")]
public partial class TWinControl : TControl, IWinControl
{
    /// <summary>
    /// Class object for TWinControl: Instance is its single copy, and Create builds a TWinControl for
    /// the given owner.
    /// </summary>
    [ComVisible(false)]
    [CLSCompliant(false)]
    public class WinControlClass : TControl.ControlClass
    {
        public static TWinControl.WinControlClass Instance;
        public WinControlClass()
        {
            // The class object reports TWinControl as the type it builds and links to the TControl
            // class object as its parent class, so class-level lookups can walk up from here.
            FInstanceTypeHandle = typeof(TWinControl).TypeHandle;
            FClassParent = TControl.ControlClass.Instance;
        }
        static WinControlClass()
        {
            Instance = new TWinControl.WinControlClass();
            // Instance is set first. Forcing TWinControl's static constructor then also runs the
            // Controls class constructor (see below), so that unit is ready before any control is
            // built through this class object.
            RuntimeHelpers.RunClassConstructor(typeof(TWinControl).TypeHandle);
        }
        public override object Create(System.ComponentModel.Component AOwner)
        {
            // CreateParented relies on this call going through the TWinControl constructor,
            // because that constructor is where FPendingParentWindow is read and consumed.
            return new TWinControl(AOwner);
        }
    }
    /// <summary>
    /// Per-axis mode used only by CalcConstraints. sNone means the child does not affect the
    /// limits, sReg and sStretch let the child's own limits tighten the container's, and sOther
    /// adds the child's full size to the running "Other" sums.
    /// </summary>
    internal enum ResizeMode : byte
    {
        sNone,
        sReg,
        sStretch,
        sOther
    }

    /// <summary>
    /// Static handoff slot between CreateParented and the constructor. It is nonzero only while a
    /// CreateParented call is running; the constructor copies it into FParentWindow and then resets
    /// it to zero.
    /// </summary>
    private static nint FPendingParentWindow = default;
    /// <summary>
    /// Nesting count of DisableAlign calls. While it is nonzero, AlignControl only records
    /// csAlignmentNeeded, and EnableAlign realigns once the count is back to zero.
    /// </summary>
    internal ushort FAlignLevel;
    internal TBevelEdges FBevelEdges;
    internal TBevelCut FBevelInner;
    internal TBevelCut FBevelOuter;
    internal TBevelKind FBevelKind;
    internal TBevelWidth FBevelWidth;
    internal TBorderWidth FBorderWidth;
    internal TPadding FPadding;
    internal TBrush FBrush;
    /// <summary>
    /// Created when DockSite is turned on outside design time and released when it is turned off.
    /// Readers such as GetDockClientCount and GetDockClients treat null as an empty list.
    /// </summary>
    internal TList FDockClients;
    internal IDockManager FDockManager;
    internal TImeMode FImeMode;
    internal string FImeName;
    internal nint FParentWindow;
    /// <summary>
    /// Windowed children in tab order. Insert appends new children at the end, and UpdateTabOrder
    /// or FixupTabList moves them; GetTabOrder is a child's index in its parent's list.
    /// </summary>
    internal TList FTabList;
    /// <summary>
    /// Non-windowed children, in the order they were inserted. They are painted by PaintControls
    /// and come first in the combined indexing of get_Controls.
    /// </summary>
    internal TList FControls;
    /// <summary>
    /// Windowed children in z-order, used for the native window order: SetZOrderPosition rearranges
    /// it and PrecedingWindow uses it to place a new window. These children follow FControls in
    /// combined indexing.
    /// </summary>
    internal TList FWinControls;
    /// <summary>
    /// Tab position read from a stream. While csReadingState is set, SetTabOrder only stores the
    /// value here, and FixupTabList applies it after reading; the constructor starts it at -1.
    /// </summary>
    internal int FTabOrder;
    internal bool FTabStop;
    internal bool FCtl3D;
    /// <summary>
    /// Whether the native window is currently shown. Only UpdateShowing, UpdateControlState and
    /// WMNCDestroy change it, and CMShowingChanged maps it to the SetWindowPos flags.
    /// </summary>
    internal bool FShowing;
    internal bool FUseDockManager;
    internal bool FDockSite;
    internal bool FParentCtl3D;
    /// <summary>
    /// Re-entrancy guard. It is true while a showing-changed notification is being sent, so
    /// UpdateControlState does not start a second one from inside the first.
    /// </summary>
    internal bool FPerformingShowingChanged;
    internal TDockDropEvent FOnDockDrop;
    internal TDockOverEvent FOnDockOver;
    internal TNotifyEvent FOnEnter;
    internal TNotifyEvent FOnExit;
    internal TGetSiteInfoEvent FOnGetSiteInfo;
    internal TKeyEvent FOnKeyDown;
    internal TKeyPressEvent FOnKeyPress;
    internal TKeyEvent FOnKeyUp;
    internal TUnDockEvent FOnUnDock;
    internal TAlignInsertBeforeEvent FOnAlignInsertBefore;
    internal TAlignPositionEvent FOnAlignPosition;
    /// <summary>
    /// Set on the first mouse move over the window, when leave tracking is armed, and cleared when
    /// message 675 arrives, so the next move arms the tracking again.
    /// </summary>
    internal bool FMouseInClient;
    /// <summary>
    /// Child currently under the mouse, used to send enter and leave notifications. A free
    /// notification is registered on it, so Notification can clear the field if that child is
    /// destroyed.
    /// </summary>
    internal TControl FMouseControl;
    /// <summary>
    /// Window procedure that DefaultHandler forwards unhandled messages to. CreateWnd takes it from
    /// CreateParams, or from the window class when WndProc is null, as CreateSubClass arranges.
    /// </summary>
    internal TFNWndProc FDefWndProc;
    protected internal bool FDoubleBuffered;
    protected internal bool FInImeComposition;
    protected internal TPoint FDesignSize;
    /// <summary>
    /// Wrapper holding the native handle and the object instance that routes native calls into
    /// MainWndProc. The constructor creates it, and Dispose frees the object instance after the
    /// window is gone.
    /// </summary>
    protected internal THwndWrapper FHandle;

    /// <summary>
    /// Running the Controls class constructor here means its shared state, such as ControlHash and
    /// the window procedure delegates, is initialised before any instance uses it.
    /// </summary>
    static TWinControl() => RuntimeHelpers.RunClassConstructor(typeof(Controls).TypeHandle);

    [Borland.Delphi.TMethodAttribute(4u)]
    public static TWinControl CreateParented(TWinControl.WinControlClass Self, [THandle] nint AParentWindow)
    {
        nint OldCreateWindowParent;
        // The previous pending value is saved so nested CreateParented calls restore the outer
        // caller's value when they finish.
        OldCreateWindowParent = TWinControl.FPendingParentWindow;
        try
        {
            TWinControl.FPendingParentWindow = AParentWindow;
            // The control is created without an owner. Its constructor takes the pending handle as
            // FParentWindow, so the window is made as a child of AParentWindow without any parent
            // control.
            return Self.Create(null) as TWinControl;
        }
        finally { TWinControl.FPendingParentWindow = OldCreateWindowParent; }
    }

    [Borland.Delphi.TMethodAttribute(4u)]
    public static TWinControl CreateParentedControl(TWinControl.WinControlClass Self, [THandle] nint ParentWindow)
    {
        // Only forwards to CreateParented; both names give the same result.
        return TWinControl.CreateParented(Self, ParentWindow);
    }

    /// <summary>
    /// Teardown order matters here. The control leaves the dock-site registry first, loses focus
    /// while it still has a parent, and drops its native window before the children are removed.
    /// The window procedure instance is freed only after the window is destroyed.
    /// </summary>
    public override void Dispose()
    {
        if (!Disposed_)
        {
            this.Destroying();
            if (FDockSite)
            {
                FDockSite = false;
                Controls.RegisterDockSite(this, false);
            }
            FDockManager = null;
            FDockClients.Free();
            // Focus is removed while Parent is still set, because RemoveFocus finds the form to
            // notify through the parent chain.
            if (Parent != null) this.RemoveFocus(true);
            if (WindowHandle != default) DestroyWindowHandle();
            // Children are removed from the end of the combined list. ControlCount is read again
            // after each dispose, because disposing a child can change the lists in other ways
            // too.
            int _ControlCount_ = ControlCount;
            if (_ControlCount_ != 0)
            {
                do
                {
                    TControl AControl = get_Controls(_ControlCount_ - 1);
                    Remove(AControl);
                    AControl.Dispose();
                    _ControlCount_ = ControlCount;
                } while (_ControlCount_ != 0);
            }
            FBrush.Free();
            // The object instance is released only after DestroyWindowHandle, so no native message
            // can arrive through a freed instance.
            if (FHandle.FObjInstance != null)
            {
                WinUtils.FreeObjectInstance(FHandle.FObjInstance);
                FHandle.FObjInstance = null;
            }
            FPadding.Free();
            base.Dispose();
            // Disposed_ is set last, so a second Dispose call does nothing.
            Disposed_ = true;
        }
    }

    /// <summary>
    /// Sends the unwrapped message straight to each child's WindowProc in combined order, graphic
    /// children first. It stops at the first child that leaves a nonzero Result.
    /// </summary>
    [SecurityPermissionAttribute(SecurityAction.LinkDemand, UnmanagedCode = true)]
    public void Broadcast(ref object Message)
    {
        TMessage LM;
        int ControlsCount, I;
        LM = Messages.UnwrapMessage(Message);
        ControlsCount = ControlCount;
        for (I = 0; I < ControlsCount; I++)
        {
            get_Controls(I).get_WindowProc().Invoke(ref LM);
            if (LM.Result != default) break;
        }
    }

    /// <summary>
    /// Walks from this control up to its parent form and returns false if any control on the way is
    /// hidden or disabled. The form itself is not checked, and a control with no parent form cannot
    /// take focus.
    /// </summary>
    public virtual bool CanFocus()
    {
        TWinControl Control;
        TCustomForm ParentForm;
        ParentForm = Forms.GetParentForm(this, true);
        if (ParentForm != null)
        {
            Control = this;
            while (!object.Equals(Control, ParentForm))
            {
                if (!Control.FVisible || !Control.Enabled) return false;
                Control = Control.Parent;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Climbs Control's parent chain until it reaches this control or runs out. That makes the
    /// result true for this control itself and for any descendant at any depth.
    /// </summary>
    public bool ContainsControl(TControl Control)
    {
        while (Control != null && !object.Equals(Control, this))
        {
            Control = Control.Parent;
        }
        return Control != null;
    }

    /// <summary>
    /// Searches children from last to first, so the topmost one wins. Windowed children are
    /// searched only when AllowWinControls is set; with AllLevels, each windowed child first
    /// searches inside itself. Graphic children are checked only if no windowed hit was found.
    /// </summary>
    [UIPermissionAttribute(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
    public TControl ControlAtPos([In] TPoint Pos, bool AllowDisabled, [DefaultParameterValue(false)] bool AllowWinControls, [DefaultParameterValue(false)] bool AllLevels)
    {
        DragPositionState State = default;
        State.AllowDisabled = AllowDisabled;
        State.Pos = Pos;
        State.LControl = null;
        int I;
        if (AllowWinControls && FWinControls != null)
        {
            for (I = FWinControls.Count - 1; I >= 0; I--)
            {
                if (AllLevels)
                    State.LControl = (FWinControls[I] as TWinControl).ControlAtPos(State.Pos, State.AllowDisabled, true, true);
                // The loop stops either when a nested search inside the child found something, or
                // when GetControlAtPos accepts the child itself.
                if (State.LControl != null || GetControlAtPos(ref State, FWinControls[I] as TWinControl)) break;
            }
        }
        if (FControls != null && State.LControl == null)
        {
            for (I = FControls.Count - 1; I >= 0; I--)
            {
                if (GetControlAtPos(ref State, FControls[I] as TControl)) break;
            }
        }
        return State.LControl;
    }

    public override void DefaultHandler(ref object Message)
    {
        TMessage LM;
        if (WindowHandle != default)
        {
            LM = Messages.UnwrapMessage(Message);
            // The message with number 123, the one WMContextMenu handles, is offered to the parent
            // first. A nonzero answer from the parent ends the handling here.
            if (LM.Msg == 123 && Parent != null)
            {
                LM.Result = Parent.Perform((uint)LM.Msg, LM.WParam, LM.LParam);
                if (LM.Result != default) return;
            }
            switch (LM.Msg)
            {
                // For messages 306 to 312, the same message plus 48128 is sent to the window whose
                // handle is in LParam. 306 + 48128 = 48434, so the child receives one of the cases
                // below and answers for itself.
                case 306:
                case 307:
                case 308:
                case 309:
                case 310:
                case 311:
                case 312:
                    LM.Result = Windows.SendMessage(LM.LParam, (uint)(LM.Msg + 48128), LM.WParam, LM.LParam);
                    break;
                // The offset range received from a parent. The device context in WParam gets this
                // control's font color as text color and its brush color as background, and the
                // brush handle is returned as the result.
                case 48434:
                case 48435:
                case 48436:
                case 48437:
                case 48438:
                case 48439:
                case 48440:
                    Windows.SetTextColor(LM.WParam, (uint)Graphics.ColorToRGB(FFont.Color));
                    Windows.SetBkColor(LM.WParam, (uint)Graphics.ColorToRGB(FBrush.Color));
                    LM.Result = FBrush.Handle;
                    break;
                default:
                    // Every other message goes to the saved default procedure of this window.
                    LM.Result = Windows.CallWindowProc(FDefWndProc, WindowHandle, (uint)LM.Msg,
                        LM.WParam, LM.LParam);
                    break;
            }
            // Message 12, the one SetText sends with the new text, is also passed on as a dock
            // notification so a hosting site can update after a caption change.
            if (LM.Msg == 12) SendDockNotification((uint)LM.Msg, LM.WParam, LM.LParam);
        }
        else base.DefaultHandler(ref Message);
    }

    /// <summary>
    /// Every call must be matched by an EnableAlign. Alignment requested in between is deferred
    /// rather than lost.
    /// </summary>
    public void DisableAlign() => FAlignLevel++;

    [Browsable(false)]
    public int DockClientCount
    {
        get { return GetDockClientCount(); }
    }
    [System.Runtime.CompilerServices.IndexerName("DockClients")]
    [Browsable(false)]
    public TControl this[int Index]
    {
        get { return GetDockClients(Index); }
    }
    /// <summary>
    /// In this class DockClient returns 1, so OnDockDrop fires after every docking that gets this
    /// far.
    /// </summary>
    public virtual void DockDrop(TDragDockObject Source, int X, int Y)
    {
        if (DockClient(Source, Types.Point(X, Y)) >= 0)
        {
            if (FOnDockDrop != null) FOnDockDrop(this, Source, X, Y);
        }
    }
    [Browsable(false)]
    public bool DockSite
    {
        get => FDockSite;
        set => SetDockSite(value);
    }
    [Browsable(false)]
    public IDockManager DockManager
    {
        get => FDockManager;
        set => FDockManager = value;
    }
    [Browsable(false)]
    public bool DoubleBuffered
    {
        get => FDoubleBuffered;
        set => FDoubleBuffered = value;
    }
    /// <summary>
    /// When the count reaches zero, a single realignment covers all requests deferred since the
    /// matching DisableAlign. The count is a ushort, so an extra call at zero wraps it to 65535 and
    /// alignment stays deferred after that.
    /// </summary>
    public void EnableAlign()
    {
        FAlignLevel--;
        if (FAlignLevel == 0 && (ControlState & TControlState.csAlignmentNeeded) != 0)
            Realign();
    }
    /// <summary>
    /// Only windowed children are searched, and the match is case-insensitive through CompareText.
    /// The first match in FWinControls order is returned, or null if there is none.
    /// </summary>
    public TControl FindChildControl([In] string ControlName)
    {
        int I, Count;
        TControl Result = null;
        if (FWinControls != null)
        {
            Count = FWinControls.Count;
            for (I = 0; I < Count; I++)
            {
                if (SysUtils.CompareText((FWinControls[I] as TWinControl).Name, ControlName) == 0)
                {
                    Result = FWinControls[I] as TControl;
                    break;
                }
            }
        }
        return Result;
    }

    /// <summary>
    /// Mirrors the layout horizontally. Left- and right-aligned children are remembered first,
    /// positions are mirrored while alignment is off, and then the two alignments are swapped, so
    /// the single realign in EnableAlign sees the final state.
    /// </summary>
    public virtual void FlipChildren(bool AllLevels)
    {
        if (ControlCount != 0)
        {
            TList OldAlignList = new TList();
            int I;
            TControl C;
            TControl Control;
            int _ControlCount_;
            DisableAlign();
            try
            {
                _ControlCount_ = ControlCount;
                for (I = 0; I < _ControlCount_; I++)
                {
                    Control = get_Controls(I);
                    switch (Control.Align)
                    {
                        case TAlign.alLeft:
                        case TAlign.alRight:
                            OldAlignList.Add(get_Controls(I));
                            break;
                    }
                }
                // DoFlipChildren moves the children; the alignment swap happens in the finally
                // block, so it runs even if the move throws.
                this.DoFlipChildren();
            }
            finally
            {
                while (OldAlignList.Count > 0)
                {
                    // Items are taken from the end of the list, and each one is switched between
                    // alLeft and alRight.
                    C = OldAlignList[OldAlignList.Count - 1] as TControl;
                    if (C.Align == TAlign.alLeft)
                        C.Align = TAlign.alRight;
                    else C.Align = TAlign.alLeft;
                    OldAlignList.Delete(OldAlignList.Count - 1);
                }
                OldAlignList.Free();
                EnableAlign();
            }
            if (AllLevels)
            {
                _ControlCount_ = ControlCount;
                for (I = 0; I < _ControlCount_; I++)
                {
                    // With AllLevels, every windowed child flips its own children the same way,
                    // all the way down the tree.
                    if (get_Controls(I) is TWinControl) (get_Controls(I) as TWinControl).FlipChildren(true);
                }
            }
        }
    }
    /// <summary>
    /// True only when a native window exists and it is the window that currently has the keyboard
    /// focus.
    /// </summary>
    public virtual bool Focused()
    {
        int Result_;
        if (!(WindowHandle != default && Windows.GetFocus() == WindowHandle)) Result_ = 0;
        else Result_ = 1;
        return Result_ != 0;
    }

    [UIPermission(SecurityAction.InheritanceDemand, Window = UIPermissionWindow.AllWindows)]
    [UIPermissionAttribute(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
    protected internal override void GetChildren(TGetChildProc Proc,
        System.ComponentModel.Component Root)
    {
        int I, Count;
        TControl Control;
        // Only children whose Owner is Root are reported, so streaming writes each component once,
        // under its owner.
        Count = ControlCount;
        for (I = 0; I < Count; I++)
        {
            Control = get_Controls(I);
            if (object.Equals(TComponentHelper.get_Owner(Control), Root)) Proc(Control);
        }
    }
    /// <summary>
    /// Depth-first, parent before children. For example, children A (which holds A1) and B give the
    /// order A, A1, B. FindNextControl walks this list to move focus.
    /// </summary>
    public virtual void GetTabOrderList(TList List)
    {
        int I;
        TWinControl Child;
        if (FTabList != null)
        {
            int _FTabList_Count_ = FTabList.Count;
            for (I = 0; I < _FTabList_Count_; I++)
            {
                Child = FTabList[I] as TWinControl;
                List.Add(Child);
                Child.GetTabOrderList(List);
            }
        }
    }
    public bool HandleAllocated() => WindowHandle != default;

    [UIPermissionAttribute(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
    public void HandleNeeded()
    {
        if (this.WindowHandle == default)
        {
            if (Parent != null) Parent.HandleNeeded();
            CreateHandle();
        }
    }
    /// <summary>
    /// Order of steps: validate, notify ancestors that the list is changing, add the child to the
    /// lists, then send the child the parent-property notifications (unless it is being read from a
    /// stream, where ReadState handles that), align it, and finally call ControlChange.
    /// </summary>
    public void InsertControl(TControl AControl)
    {
        AControl.ValidateContainer(this);
        ControlListChanging(true, AControl, this);
        ControlListChange(true, AControl);
        Insert(AControl);
        if ((TComponentHelper.get_ComponentState(AControl) & TComponentState.csReading) == 0)
        {
            AControl.Perform(45065u, default, default);
            AControl.Perform(45320u, default, default);
            AControl.Perform(45091u, default, default);
            AControl.Perform(45117u, default, default);
            // A windowed child gets CMParentCtl3DChanged and UpdateControlState runs on this
            // container. A graphic child has no window of its own, so it is invalidated only when
            // this window exists.
            if (AControl is TWinControl)
            {
                AControl.Perform(45073u, default, default);
                UpdateControlState();
            }
            else if (HandleAllocated()) AControl.Invalidate();
            AlignControl(AControl);
        }
        ControlChange(true, AControl);
    }
    /// <summary>
    /// Goes through CMInvalidate with WParam 0, which repaints this window and lets the parent
    /// chain know.
    /// </summary>
    public override void Invalidate() => Perform(45108u, default, default);

    /// <summary>
    /// Renders this control and its windowed descendants into any DC at X, Y. A control-state bit
    /// (value 128) is set for the duration and cleared at the end, and the DC state is saved and
    /// restored around the drawing.
    /// </summary>
    public unsafe void PaintTo([THandle] nint DC, int X, int Y)
    {
        TWinControl Control;
        int I, Count, Edge, Style;
        int SaveIndex;
        TRect R;
        fixed (TControlState* _FControlState_ = &FControlState)
        { *(short*)_FControlState_ = (short)(*(ushort*)_FControlState_ | 128); }
        SaveIndex = Windows.SaveDC(DC);
        try
        {
            Controls.MoveWindowOrg(DC, X, Y);
            Windows.IntersectClipRect(DC, 0, 0, Width, Height);
            Style = 0;
            Edge = 0;
            // A border edge is chosen from the window's extended style first, then from its normal
            // style. When neither bit is set, Style stays 0 and no border is drawn.
            if ((Windows.GetWindowLong(Handle, -20) & 512) != 0)
            {
                Edge = 2 | 8;
                Style = 15 | 8192;
            }
            else if ((Windows.GetWindowLong(Handle, -16) & 8388608) != 0)
            {
                Edge = 1 | 2;
                Style = 15 | 8192 | 32768;
            }
            // The themed border is used only for the first edge combination, only when themes are
            // on, and at design time only if the designer is themed.
            if (Edge == (2 | 8) && Themes.ThemeServices().ThemesEnabled &&
                ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0 || !Themes.UnthemedDesigner(this)))
            {
                Windows.SetRect(out R, 0, 0, Width, Height);
                if ((ControlStyle & TControlStyle.csNeedsBorderPaint) != 0)
                    DrawThemedBorder(DC, ref R);
                else
                {
                    // csNeedsBorderPaint is set just for the DrawThemedBorder call, then bit
                    // 131072 of ControlStyle is cleared again.
                    this.ControlStyle = this.ControlStyle | TControlStyle.csNeedsBorderPaint;
                    DrawThemedBorder(DC, ref R);
                    ControlStyle = (TControlStyle)(uint)((int)(uint)ControlStyle & ~131072);
                }
                // DrawThemedBorder shrinks R by 2 on each side. Moving the origin to R and
                // clipping to it makes the contents paint inside the border.
                Controls.MoveWindowOrg(DC, R.Left, R.Top);
                Windows.IntersectClipRect(DC, 0, 0, R.Right - R.Left, R.Bottom - R.Top);
            }
            else if (Style != 0)
            {
                Windows.SetRect(out R, 0, 0, Width, Height);
                Windows.DrawEdge(DC, ref R, (uint)Edge, (uint)Style);
                Controls.MoveWindowOrg(DC, R.Left, R.Top);
                Windows.IntersectClipRect(DC, 0, 0, R.Right - R.Left, R.Bottom - R.Top);
            }
            // Message 20 (WMEraseBkgnd) and message 15 both carry the target DC in WParam, so
            // background and contents are drawn into that DC instead of onto the screen.
            Perform(20u, DC, default);
            Perform(15u, DC, default);
            if (FWinControls != null)
            {
                Count = FWinControls.Count;
                for (I = 0; I < Count; I++)
                {
                    Control = FWinControls[I] as TWinControl;
                    // Each visible windowed child paints at its own Left and Top, relative to this
                    // control's origin. The recursion covers every level.
                    if (Control.Visible) Control.PaintTo(DC, Control.Left, Control.Top);
                }
            }
        }
        finally { Windows.RestoreDC(DC, SaveIndex); }
        // The bit is cleared after RestoreDC, outside the finally, so an exception during painting
        // leaves it set.
        fixed (TControlState* _FControlState_ = &FControlState)
        { *(short*)_FControlState_ = (short)(*(ushort*)_FControlState_ & ~128); }
    }
    public void PaintTo(TCanvas Canvas, int X, int Y)
    {
        // The canvas is locked so no other thread draws on it while its handle is in use.
        Canvas.Lock();
        try
        {
            PaintTo(Canvas.Handle, X, Y);
        }
        finally { Canvas.Unlock(); }
    }

    [UIPermissionAttribute(SecurityAction.InheritanceDemand, Window = UIPermissionWindow.AllWindows)]
    [UIPermissionAttribute(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
    public virtual bool PreProcessMessage(ref tagMSG Msg) => false;
    /// <summary>
    /// Undoes InsertControl in reverse: notify the control, release focus and destroy the child's
    /// window (or invalidate a graphic child's area), take it out of the lists, notify ancestors,
    /// then realign the remaining children.
    /// </summary>
    public void RemoveControl(TControl AControl)
    {
        this.ControlChange(false, AControl);
        if (AControl is TWinControl)
        {
            (AControl as TWinControl).RemoveFocus(true);
            (AControl as TWinControl).DestroyHandle();
        }
        else if (HandleAllocated()) AControl.InvalidateControl(AControl.Visible, false);
        Remove(AControl);
        ControlListChange(false, AControl);
        ControlListChanging(false, AControl, this);
        Realign();
    }
    /// <summary>
    /// A null control tells AlignControl to lay out all children.
    /// </summary>
    public void Realign() => AlignControl(null);
    public override void Repaint()
    {
        // Invalidate marks the area and Update paints it at once, so Repaint redraws
        // synchronously.
        Invalidate();
        Update();
    }
    public void ScaleBy(int M, int D)
    {
        bool HandleVisible;
        // The window is hidden during scaling only if it exists and is visible now, and only then
        // is it shown again at the end.
        if (HandleAllocated() && Windows.IsWindowVisible(Handle) != default) HandleVisible = true;
        else HandleVisible = false;
        if (HandleVisible) Windows.SetWindowPos(Handle, default,
            0, 0, 0, 0, 2 | 1 | 4 | 16 | 128);
        TRect OldBoundsRect = BoundsRect;
        ChangeScale(M, D);
        // ChangeScale can move the control as well as resize it. This call puts the top-left back
        // where it was and keeps the new Width and Height.
        SetBounds(OldBoundsRect.Left, OldBoundsRect.Top, Width, Height);
        if (HandleVisible) Windows.SetWindowPos(Handle, default, 0, 0, 0, 0, 2 | 1 | 4 | 16 | 64);
    }
    /// <summary>
    /// Shifts all children by DeltaX and DeltaY. When the window is visible, ScrollWindow moves the
    /// pixels and the child windows in one step, and their bounds come back through WMMove; the
    /// fields of other children are shifted directly. Realign runs once at the end.
    /// </summary>
    public void ScrollBy(int DeltaX, int DeltaY)
    {
        TControl Control;
        int I, Count;
        TWinControl Window;
        bool UsedOffsetWindow;
        if (this.WindowHandle != default && Windows.IsWindowVisible(this.WindowHandle) != default)
            UsedOffsetWindow = true; else UsedOffsetWindow = false;
        if (UsedOffsetWindow) Windows.ScrollWindow(WindowHandle, DeltaX, DeltaY, IntPtr.Zero, IntPtr.Zero);
        Count = ControlCount;
        for (I = 0; I < Count; I++)
        {
            Control = get_Controls(I);
            // Graphic children and windowed children without a window have no native position, so
            // only their fields change. Writing FLeft and FTop directly avoids a realignment for
            // every child.
            if (!(Control is TWinControl) || (Control as TWinControl).WindowHandle == default)
            {
                Control.FLeft += DeltaX;
                Control.FTop += DeltaY;
            }
            else if (!UsedOffsetWindow)
            {
                Window = Control as TWinControl;
                Windows.SetWindowPos(Window.WindowHandle, default,
                    Window.FLeft + DeltaX, Window.FTop + DeltaY,
                    Window.FWidth, Window.FHeight, 4 | 16);
            }
        }
        Realign();
    }

    /// <summary>
    /// Does nothing when the bounds are unchanged. With a normal window, SetWindowPos applies the
    /// bounds and the fields are updated later from the position messages. Without a window, or
    /// when it is minimized, the fields are set directly.
    /// </summary>
    public override unsafe void SetBounds(int ALeft, int ATop, int AWidth, int AHeight)
    {
        tagWINDOWPLACEMENT LWindowPos = default;
        if (ALeft != FLeft || ATop != FTop || AWidth != FWidth || AHeight != FHeight)
        {
            if (HandleAllocated() && Windows.IsIconic(WindowHandle) == default)
            {
                Windows.SetWindowPos(WindowHandle, default, ALeft, ATop, AWidth, AHeight,
                    4 | 16);
            }
            else
            {
                FLeft = ALeft;
                FTop = ATop;
                FWidth = AWidth;
                FHeight = AHeight;
                // Reached with a window only when it is minimized. The bounds are written into its
                // normal placement, so restoring the window uses them.
                if (HandleAllocated())
                {
                    // GetWindowPlacement requires the length field to be filled in before the
                    // call.
                    LWindowPos.length = (uint)sizeof(tagWINDOWPLACEMENT);
                    Windows.GetWindowPlacement(WindowHandle, out LWindowPos);
                    LWindowPos.rcNormalPosition = BoundsRect;
                    Windows.SetWindowPlacement(WindowHandle, ref LWindowPos);
                }
            }
            // Runs on both paths: anchor rules and explicit bounds follow the new size, and the
            // parent is asked to realign.
            this.UpdateAnchorRules();
            this.UpdateExplicitBounds();
            RequestAlign();
        }
    }

    [UIPermissionAttribute(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
    [UIPermissionAttribute(SecurityAction.InheritanceDemand, Window = UIPermissionWindow.AllWindows)]
    public virtual void SetFocus()
    {
        TCustomForm Form;
        Form = Forms.GetParentForm(this, true);
        if (Form != null) Form.FocusControl(this);
        else if (ParentWindow != default) Windows.SetFocus(Handle);
        else Forms.ValidParentForm(this, true);
    }
    public override void Update()
    {
        if (HandleAllocated()) Windows.UpdateWindow(WindowHandle);
    }
    /// <summary>
    /// Walks up the parent chain. If any ancestor is not Showing, this control is marked not
    /// showing (and notified once) and the method returns. Otherwise the top ancestor must be a
    /// form or have a ParentWindow before UpdateShowing runs.
    /// </summary>
    public void UpdateControlState()
    {
        TWinControl Window;
        Window = this;
        while (Window.Parent != null)
        {
            Window = Window.Parent;
            if (!Window.Showing)
            {
                // The notification is sent only on a real change, and not while one is already
                // being sent.
                if (FShowing && !FPerformingShowingChanged)
                {
                    FPerformingShowingChanged = true;
                    try
                    {
                        FShowing = false;
                        Perform(45081u, default, default);
                    }
                    finally { FPerformingShowingChanged = false; }
                }
                return;
            }
        }
        // A control that is being destroyed does not recompute its showing state.
        if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDestroying) == 0)
            if (Window is TCustomForm || Window.FParentWindow != default) UpdateShowing();
    }

    [Browsable(false)]
    public bool AlignDisabled
    {
        get => GetAlignDisabled();
    }
    [Browsable(false)]
    public bool MouseInClient
    {
        get => FMouseInClient;
    }
    [Browsable(false)]
    public int VisibleDockClientCount
    {
        get => GetVisibleDockClientCount();
    }
    [Browsable(false)]
    public TBrush Brush
    {
        get => FBrush;
    }
    /// <summary>
    /// Index 0 up to the number of graphic children returns graphic children; higher indexes return
    /// windowed children. With 2 graphic and 3 windowed children, index 2 is FWinControls[0].
    /// </summary>
    public TControl get_Controls(int Index) => GetControl(Index);
    [Browsable(false)]
    public int ControlCount
    {
        get => GetControlCount();
    }
    [THandle]
    [Browsable(false)]
    public nint Handle
    {
        // Reading Handle creates the window, and its parents' windows, when none exists yet.
        [return: THandle]
        get => GetHandle();
    }
    [Browsable(false)]
    public TPadding Padding
    {
        get => FPadding;
        [param: In]
        set => SetPadding(value);
    }
    [THandle]
    [Browsable(false)]
    public nint ParentWindow
    {
        // Only a control without a parent control uses this value as its native parent;
        // SetParentWindow ignores changes otherwise.
        [return: THandle]
        get => FParentWindow;
        [param: THandle]
        set => SetParentWindow(value);
    }
    [Browsable(false)]
    public bool Showing
    {
        get => FShowing;
    }
    [Browsable(false)]
    public TTabOrder TabOrder
    {
        // Without a parent, the value is TTabOrder.MinValue. With a parent, it is the index in the
        // parent's tab list, which is -1 if the control is not in that list.
        get => GetTabOrder();
        set => SetTabOrder(value);
    }
    [Browsable(false)]
    public bool TabStop
    {
        get => FTabStop;
        set => SetTabStop(value);
    }
    [Browsable(false)]
    public bool UseDockManager
    {
        get => FUseDockManager;
        set => SetUseDockManager(value);
    }

    /// <summary>
    /// Limits a windowed container's size range by its children. The four limits are turned into
    /// client-area values, merged with each child's constraints depending on its alignment and
    /// anchors, and converted back. A limit of 0 means no limit throughout.
    /// </summary>
    internal void CalcConstraints(ref int MinWidth, ref int MinHeight,
        ref int MaxWidth, ref int MaxHeight)
    {
        int CtlMinWidth = 0, CtlMinHeight = 0, CtlMaxWidth = 0, CtlMaxHeight = 0;
        int MinWidthReg, MinWidthOther, MaxWidthReg, MaxWidthOther;
        int MinHeightReg, MinHeightOther, MaxHeightReg, MaxHeightOther;
        int BorderH, BorderV, SaveConstrainW, SaveConstrainH;
        int I, Count;
        TControl Control;
        ResizeMode X, Y;
        TRect Pos;
        // There is nothing to compute without a window, which is needed for the client rect, or
        // without children.
        if (!HandleAllocated() || ControlCount == 0) return;
        Pos = GetClientRect();
        this.AdjustClientRect(ref Pos);
        if (!Types.IsRectEmpty(Pos))
        {
            // BorderH is the frame width left over: control width minus adjusted client width.
            // With width 200 and an adjusted client width of 180, it is 20, so a MinWidth of 150
            // becomes 130 while the children are compared.
            BorderH = Margins.ControlWidth - (Pos.Right - Pos.Left);
            BorderV = Margins.ControlHeight - (Pos.Bottom - Pos.Top);
            SaveConstrainW = Margins.ControlWidth - (Pos.Right - Pos.Left);
            SaveConstrainH = Margins.ControlHeight - (Pos.Bottom - Pos.Top);
            if (MinWidth > 0) MinWidth = MinWidth - BorderH;
            if (MinHeight > 0) MinHeight = MinHeight - BorderV;
            if (MaxWidth > 0) MaxWidth = MaxWidth - SaveConstrainW;
            if (MaxHeight > 0) MaxHeight = MaxHeight - SaveConstrainH;
            try
            {
                MinWidthReg = 0;
                MinWidthOther = 0;
                MaxWidthReg = 0;
                MaxWidthOther = 0;
                MinHeightReg = 0;
                MinHeightOther = 0;
                MaxHeightReg = 0;
                MaxHeightOther = 0;
                Count = ControlCount;
                for (I = 0; I < Count; I++)
                {
                    Control = this.get_Controls(I);
                    // Children that are hidden at run time are skipped. At design time they still
                    // count unless csNoDesignVisible is set.
                    if (Control.Visible ||
                        (TComponentHelper.get_ComponentState(Control) & TComponentState.csDesigning) != 0 &&
                        (Control.ControlStyle & TControlStyle.csNoDesignVisible) == 0)
                    {
                        GetControlConstraints(Control, ref CtlMinWidth, ref CtlMinHeight, ref CtlMaxWidth, ref CtlMaxHeight);
                        switch (Control.Align)
                        {
                            case TAlign.alNone:
                                // A child anchored left and right stretches with the client width,
                                // so its minimum applies to the client as a whole. With a client
                                // width of 300, a child width of 100 and a child MinWidth of 80,
                                // the container client minimum is 300 - 100 + 80 = 280.
                                if ((Control.Anchors & (TAnchors.akLeft | TAnchors.akRight)) ==
                                    (TAnchors.akLeft | TAnchors.akRight))
                                {
                                    X = ResizeMode.sReg;
                                    if (CtlMinWidth > 0) CtlMinWidth = Pos.Right - Pos.Left -
                                                                       Control.Margins.ControlWidth + CtlMinWidth;
                                    if (CtlMaxWidth > 0) CtlMaxWidth = Pos.Right - Pos.Left +
                                                                       CtlMaxWidth - Control.Margins.ControlWidth;
                                }
                                else X = ResizeMode.sNone;
                                break;
                            // Top- and bottom-aligned children span the full width, so their width
                            // limits apply directly.
                            case TAlign.alTop:
                            case TAlign.alBottom:
                                X = ResizeMode.sReg;
                                break;
                            case TAlign.alClient:
                                X = ResizeMode.sStretch;
                                break;
                            // Left, right and custom alignment: the child takes width beside the
                            // others, so only its size is summed.
                            default:
                                X = ResizeMode.sOther;
                                break;
                        }
                        switch (Control.Align)
                        {
                            // Same as the X axis: a child anchored top and bottom stretches
                            // vertically, and its height limits are shifted by the height the rest
                            // of the client already takes.
                            case TAlign.alNone:
                                if ((Control.Anchors & (TAnchors.akTop | TAnchors.akBottom)) ==
                                    (TAnchors.akTop | TAnchors.akBottom))
                                {
                                    Y = ResizeMode.sReg;
                                    if (CtlMinHeight > 0) CtlMinHeight = Pos.Bottom - Pos.Top -
                                                                         Control.Margins.ControlHeight + CtlMinHeight;
                                    if (CtlMaxHeight > 0) CtlMaxHeight = Pos.Bottom - Pos.Top +
                                                                         CtlMaxHeight - Control.Margins.ControlHeight;
                                }
                                else Y = ResizeMode.sNone;
                                break;
                            // Left- and right-aligned children span the full height, so their
                            // height limits apply directly.
                            case TAlign.alLeft:
                            case TAlign.alRight:
                                Y = ResizeMode.sReg;
                                break;
                            case TAlign.alClient:
                                Y = ResizeMode.sStretch;
                                break;
                            default:
                                Y = ResizeMode.sOther;
                                break;
                        }
                        // A child minimum raises MinWidth when it is larger. A child maximum
                        // lowers MaxWidth only when MaxWidth is positive and larger. Both results
                        // are also kept in the "Reg" values, which are combined with the "Other"
                        // sums at the end.
                        switch (X)
                        {
                            case ResizeMode.sReg:
                            case ResizeMode.sStretch:
                                if (CtlMinWidth > 0 && CtlMinWidth > MinWidth)
                                {
                                    MinWidth = CtlMinWidth;
                                    if (MinWidth > MinWidthReg) MinWidthReg = MinWidth;
                                }
                                if (CtlMaxWidth > 0 && CtlMaxWidth < MaxWidth)
                                {
                                    MaxWidth = CtlMaxWidth;
                                    if (MaxWidth > MaxWidthReg) MaxWidthReg = MaxWidth;
                                }
                                break;
                            // Left-, right- and custom-aligned children sit beside each other, so
                            // their full widths add up.
                            case ResizeMode.sOther:
                                MinWidthOther = MinWidthOther + Control.Margins.ControlWidth;
                                MaxWidthOther = MaxWidthOther + Control.Margins.ControlWidth;
                                break;
                        }
                        switch (Y)
                        {
                            case ResizeMode.sReg:
                            case ResizeMode.sStretch:
                                if (CtlMinHeight > 0 && CtlMinHeight > MinHeight)
                                {
                                    MinHeight = CtlMinHeight;
                                    if (MinHeight > MinHeightReg) MinHeightReg = MinHeight;
                                }
                                if (CtlMaxHeight > 0 && CtlMaxHeight < MaxHeight)
                                {
                                    MaxHeight = CtlMaxHeight;
                                    if (MaxHeight > MaxHeightReg) MaxHeightReg = MaxHeight;
                                }
                                break;
                            case ResizeMode.sOther:
                                MinHeightOther = MinHeightOther + Control.Margins.ControlHeight;
                                MaxHeightOther = MaxHeightOther + Control.Margins.ControlHeight;
                                break;
                        }
                    }
                }
                // Adds the widths of side-by-side children to the largest regular minimum. A
                // top-aligned child with minimum width 120 next to a left-aligned panel 50 wide
                // gives a minimum of 170.
                if (MinWidthReg > 0 && MinWidthReg + MinWidthOther > MinWidth)
                    MinWidth = MinWidthReg + MinWidthOther;
                // A max of 0 (no limit) is replaced as soon as a regular maximum exists. Otherwise
                // the maximum only grows to Reg plus Other.
                if (MaxWidthReg > 0)
                    if (MaxWidth == 0 || MaxWidthReg + MaxWidthOther > MaxWidth)
                        MaxWidth = MaxWidthReg + MaxWidthOther;
                if (MinHeightReg > 0 && MinHeightReg + MinHeightOther > MinHeight)
                    MinHeight = MinHeightReg + MinHeightOther;
                if (MaxHeightReg > 0)
                    if (MaxHeight == 0 || MaxHeightReg + MaxHeightOther > MaxHeight)
                        MaxHeight = MaxHeightReg + MaxHeightOther;
            }
            finally
            {
                // Only positive limits get the frame back; a 0 limit stays "no limit". This runs
                // even if the loop throws.
                if (MinWidth > 0) MinWidth = MinWidth + BorderH;
                if (MinHeight > 0) MinHeight = MinHeight + BorderV;
                if (MaxWidth > 0) MaxWidth = MaxWidth + SaveConstrainW;
                if (MaxHeight > 0) MaxHeight = MaxHeight + SaveConstrainH;
            }
        }
    }

    /// <summary>
    /// Wired to FPadding.OnChange in the constructor, so any padding change lays out the children
    /// again.
    /// </summary>
    internal void DoPaddingChange(object Sender) => Realign();

    internal bool GetAlignDisabled() => FAlignLevel != 0;

    /// <summary>
    /// There is no range check: an index past FControls always goes to FWinControls, and that
    /// list's indexer handles out-of-range values.
    /// </summary>
    internal TControl GetControl(int Index)
    {
        int _FControls_Count_;
        if (FControls != null) _FControls_Count_ = FControls.Count; else _FControls_Count_ = 0;
        if (Index < _FControls_Count_) return FControls[Index] as TControl;
        else return FWinControls[Index - _FControls_Count_] as TControl;
    }

    internal int GetControlCount()
    {
        int Result = 0;
        if (FControls != null) Result = Result + FControls.Count;
        if (FWinControls != null) Result = Result + FWinControls.Count;
        return Result;
    }

    internal int GetDockClientCount()
    {
        if (FDockClients != null)
            return FDockClients.Count;
        else return 0;
    }

    internal TControl GetDockClients(int Index)
    {
        if (FDockClients != null)
            return FDockClients[Index] as TControl;
        else
            return null;
    }

    /// <summary>
    /// Handle is read through this method, so reading it can create the window and every missing
    /// ancestor window.
    /// </summary>
    [return: THandle]
    internal nint GetHandle()
    {
        HandleNeeded();
        return WindowHandle;
    }

    internal bool GetParentBackground() => (ControlStyle & TControlStyle.csParentBackground) != 0;

    /// <summary>
    /// Tab order is stored only as a position in the parent's FTabList, not in a field of this
    /// control.
    /// </summary>
    internal TTabOrder GetTabOrder()
    {
        if (Parent != null)
            return (TTabOrder)(short)Parent.FTabList.IndexOf(this);
        else
            return TTabOrder.MinValue;
    }

    /// <summary>
    /// Starts from the total count and subtracts one for each hidden dock client.
    /// </summary>
    internal int GetVisibleDockClientCount()
    {
        int I;
        int Result_ = GetDockClientCount();
        if (Result_ > 0)
        {
            for (I = Result_ - 1; I >= 0; I--)
            {
                if (!(FDockClients[I] as TControl).Visible)
                    Result_--;
            }
        }
        return Result_;
    }

    /// <summary>
    /// A windowed child is appended to both FWinControls and FTabList, so it becomes topmost in
    /// z-order and last in tab order. Setting FParent directly skips the SetParent logic.
    /// </summary>
    internal void Insert(TControl AControl)
    {
        if (AControl != null)
        {
            if (AControl is TWinControl)
            {
                Controls.ListAdd(ref FWinControls, AControl);
                Controls.ListAdd(ref FTabList, AControl);
            }
            else
                Controls.ListAdd(ref FControls, AControl);
            AControl.FParent = this;
        }
    }

    /// <summary>
    /// Invalidates a rectangle one pixel larger than the control in the parent's window, with
    /// erase, so a frame drawn around the control is repainted. It reads Parent without a null
    /// check.
    /// </summary>
    internal void InvalidateFrame()
    {
        TRect Rect;
        Rect = BoundsRect;
        Windows.InflateRect(ref Rect, 1, 1);
        Windows.InvalidateRect(Parent.WindowHandle, ref Rect, true);
    }

    /// <summary>
    /// Uses the keyword or context given by HelpType when it is set. Otherwise the request passes
    /// to the parent, and at the top of the chain nothing is shown.
    /// </summary>
    internal void InvokeHelp()
    {
        switch (HelpType)
        {
            case THelpType.htKeyword:
                if (!string.IsNullOrEmpty(HelpKeyword))
                {
                    Forms.Application.HelpKeyword(HelpKeyword);
                    return;
                }
                break;
            case THelpType.htContext:
                if (HelpContext != default)
                {
                    Forms.Application.HelpContext(HelpContext);
                    return;
                }
                break;
        }
        if (Parent != null) Parent.InvokeHelp();
    }

    /// <summary>
    /// Ctl3D is written to the stream only when it is not inherited from the parent.
    /// </summary>
    internal bool IsCtl3DStored() => !ParentCtl3D;

    /// <summary>
    /// Returns the handle of the first sibling after Control in FWinControls that has a window, or
    /// zero. CreateHandle passes it to SetWindowPos as the insert-after window, so native z-order
    /// follows the list. If Control is not in the list, the scan starts at index 0.
    /// </summary>
    [return: THandle]
    internal nint PrecedingWindow(TWinControl Control)
    {
        int I, Count;
        TWinControl Wnd;
        Count = FWinControls.Count;
        for (I = FWinControls.IndexOf(Control) + 1; I < Count; I++)
        {
            Wnd = (FWinControls[I] as TWinControl);
            if (Wnd.WindowHandle != default) return Wnd.WindowHandle;
        }
        return default;
    }

    /// <summary>
    /// Reads the two integers written by WriteDesignSize and sets bit 32 of FScalingFlags to record
    /// that a design size was loaded.
    /// </summary>
    internal unsafe void ReadDesignSize(TReader Reader)
    {
        Reader.ReadListBegin();
        FDesignSize.X = Reader.ReadInteger();
        FDesignSize.Y = Reader.ReadInteger();
        fixed (TScalingFlags* _FScalingFlags_ = &FScalingFlags)
        { *(byte*)_FScalingFlags_ = (byte)(*(byte*)_FScalingFlags_ | 32); }
        Reader.ReadListEnd();
    }

    /// <summary>
    /// Undoes Insert. A windowed child leaves both the tab list and the z-order list, and FParent
    /// is cleared directly.
    /// </summary>
    internal void Remove(TControl AControl)
    {
        if (AControl is TWinControl)
        {
            Controls.ListRemove(ref FTabList, AControl);
            Controls.ListRemove(ref FWinControls, AControl);
        }
        else
            Controls.ListRemove(ref FControls, AControl);
        AControl.FParent = null;
    }

    /// <summary>
    /// Lets the parent form move focus away. Removing is true when the control is leaving, false
    /// when it only became hidden or disabled.
    /// </summary>
    internal void RemoveFocus(bool Removing)
    {
        TCustomForm LParentForm = Forms.GetParentForm(this, true);
        if (LParentForm != null) LParentForm.DefocusControl(this, Removing);
    }

    /// <summary>
    /// Index 0 sets the inner cut and 1 the outer cut; other indexes are ignored. Message 45115
    /// reaches CMBorderChanged, which makes the nonclient area be drawn again.
    /// </summary>
    internal void SetBevelCut(int Index, [In] TBevelCut Value)
    {
        switch (Index)
        {
            case 0:
                if (Value != FBevelInner)
                {
                    FBevelInner = Value;
                    Perform(45115u, default, default);
                }
                break;
            case 1:
                if (Value != FBevelOuter)
                {
                    FBevelOuter = Value;
                    Perform(45115u, default, default);
                }
                break;
        }
    }

    /// <summary>
    /// Like the other bevel and border setters, this sends the border-changed message only when the
    /// value actually changes.
    /// </summary>
    internal void SetBevelEdges([In] TBevelEdges Value)
    {
        if (Value != FBevelEdges)
        {
            FBevelEdges = Value;
            Perform(45115u, default, default);
        }
    }

    internal void SetBevelKind([In] TBevelKind Value)
    {
        if (Value != FBevelKind)
        {
            FBevelKind = Value;
            Perform(45115u, default, default);
        }
    }

    internal void SetBevelWidth([In] TBevelWidth Value)
    {
        if (Value != FBevelWidth)
        {
            FBevelWidth = Value;
            Perform(45115u, default, default);
        }
    }

    internal void SetBorderWidth(TBorderWidth Value)
    {
        if (FBorderWidth != Value)
        {
            FBorderWidth = Value;
            Perform(45115u, default, default);
        }
    }

    /// <summary>
    /// Setting Ctl3D explicitly ends inheritance from the parent. CMCtl3DChanged then redraws the
    /// frame and passes the change on to the children.
    /// </summary>
    internal void SetCtl3D(bool Value)
    {
        if (FCtl3D != Value)
        {
            FCtl3D = Value;
            FParentCtl3D = false;
            Perform(45072u, default, default);
        }
    }

    /// <summary>
    /// At design time only the flag changes. At run time the site is registered or unregistered,
    /// and the client list and dock manager are created or dropped to match.
    /// </summary>
    internal void SetDockSite(bool Value)
    {
        if (Value != FDockSite)
        {
            FDockSite = Value;
            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0)
            {
                Controls.RegisterDockSite(this, Value);
                if (!Value)
                {
                    FDockClients.Free();
                    FDockClients = null;
                    FDockManager = null;
                }
                else
                {
                    if (FDockClients == null) FDockClients = new TList();
                    FDockManager = CreateDockManager();
                }
            }
        }
    }

    /// <summary>
    /// Copies the values into the existing TPadding, so the change handler set in the constructor
    /// stays attached and triggers Realign.
    /// </summary>
    internal void SetPadding([In] TPadding Value) => FPadding.Assign(Value);

    /// <summary>
    /// Turning inheritance on takes the parent's value at once through CMParentCtl3DChanged with
    /// WParam 0. While reading from a stream this is skipped, because ReadState sends that message
    /// afterwards.
    /// </summary>
    internal void SetParentCtl3D(bool Value)
    {
        if (FParentCtl3D != Value)
        {
            FParentCtl3D = Value;
            if (FParent != null && (TComponentHelper.get_ComponentState(this) & TComponentState.csReading) == 0)
                Perform(45073u, default, default);
        }
    }

    /// <summary>
    /// Applies only to controls without a parent control. When both the old and the new parent
    /// window are nonzero and a window exists, the window is moved natively. Otherwise it is
    /// destroyed under the recreating flag, and UpdateControlState creates it again if it should be
    /// showing.
    /// </summary>
    internal void SetParentWindow([THandle] nint Value)
    {
        if (FParent == null && FParentWindow != Value)
        {
            if (WindowHandle != default && FParentWindow != default && Value != default)
            {
                FParentWindow = Value;
                Windows.SetParent(WindowHandle, Value);
                // After a native reparent on the checked OS version and platform, message 295 is
                // sent with WParam 196611.
                if (SysUtils.Win32MajorVersion >= 5 && SysUtils.Win32Platform == 2)
                    Perform(295u, 196611, default);
                UpdateControlState();
            }
            else
            {
                UpdateRecreatingFlag(true);
                try
                {
                    this.DestroyHandle();
                    FParentWindow = Value;
                    UpdateControlState();
                }
                finally { UpdateRecreatingFlag(false); }
            }
        }
    }

    /// <summary>
    /// While the control is being read, only the raw value is stored, because siblings may not be
    /// loaded yet. FixupTabList applies it later.
    /// </summary>
    internal void SetTabOrder(TTabOrder Value)
    {
        if ((FControlState & TControlState.csReadingState) != 0)
            FTabOrder = (short)Value;
        else UpdateTabOrder(Value);
    }

    /// <summary>
    /// Flips style bit 65536 in place on an existing window, so the window does not have to be
    /// recreated. It is the same bit CreateParams adds when FTabStop is set.
    /// </summary>
    internal void SetTabStop(bool Value)
    {
        int Style;
        if (FTabStop != Value)
        {
            FTabStop = Value;
            if (HandleAllocated())
            {
                Style = (int)(Windows.GetWindowLong(WindowHandle, -16) & ~65536);
                if (Value)
                {
                    Style = Style | 65536;
                }
                Windows.SetWindowLong(WindowHandle, -16, Style);
            }
            Perform(45096u, default, default);
        }
    }

    /// <summary>
    /// Turning the manager on creates it, outside design time. Turning it off keeps the existing
    /// FDockManager object.
    /// </summary>
    internal void SetUseDockManager(bool Value)
    {
        if (FUseDockManager != Value)
        {
            FUseDockManager = Value;
            if (!((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0) && Value)
                FDockManager = CreateDockManager();
        }
    }

    /// <summary>
    /// Position is an index into the combined child list, so the number of graphic children is
    /// subtracted first and the result is clamped to FWinControls. With 3 graphic and 4 windowed
    /// children, Position 5 becomes 2.
    /// </summary>
    internal void SetZOrderPosition(int Position)
    {
        int I;
        nint Target;
        if (FParent != null)
        {
            if (FParent.FControls != null)
            {
                Position = Position - FParent.FControls.Count;
            }
            I = FParent.FWinControls.IndexOf(this);
            if (I >= 0)
            {
                int _FParent_FWinControls_Count_ = FParent.FWinControls.Count;
                if (Position < 0)
                {
                    Position = 0;
                }
                if (Position >= _FParent_FWinControls_Count_)
                {
                    Position = _FParent_FWinControls_Count_ - 1;
                }
                if (Position != I)
                {
                    FParent.FWinControls.Delete(I);
                    FParent.FWinControls.Insert(Position, this);
                }
            }
            if (WindowHandle != default)
            {
                // Position 0 uses insert-after value 1, which WindowPlacementTable lists for the
                // bottom. The last position uses zero, for the top. Otherwise the window is placed
                // after a neighbour, chosen by whether it moved up or down from its old index I.
                if (Position == 0)
                    Target = (nint)1;
                else if (Position == FParent.FWinControls.Count - 1)
                    Target = default;
                else if (Position > I)
                    Target = (FParent.FWinControls[Position + 1] as TWinControl).Handle;
                else if (Position < I)
                    Target = (FParent.FWinControls[Position] as TWinControl).Handle;
                else return;
                Windows.SetWindowPos(WindowHandle, Target, 0, 0, 0, 0, 1 | 2);
            }
        }
    }

    /// <summary>
    /// Clamps Value to the range 0 to count-1 and moves the entry there. With 4 entries, a Value of
    /// 9 becomes 3 and -5 becomes 0. A control that is not in its parent's tab list is left alone.
    /// </summary>
    internal void UpdateTabOrder(TTabOrder Value)
    {
        int Cnt;
        int CurOrder;
        CurOrder = (short)GetTabOrder();
        if (CurOrder >= 0)
        {
            Cnt = Parent.FTabList.Count;
            if ((short)Value < 0) Value = 0;
            if ((short)Value >= Cnt) Value = (TTabOrder)(short)(Cnt - 1);
            if ((short)Value != CurOrder)
            {
                Parent.FTabList.Delete(CurOrder);
                Parent.FTabList.Insert((short)Value, this);
            }
        }
    }

    internal void UpdateShowing()
    {
        int I, Count;
        bool WasShowing, L;
        bool Designing = (TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0;
        // L is false when the control is hidden and not kept on screen by the designer, or hidden
        // by the designer, or still reading its state, or being destroyed. Otherwise the control
        // should show.
        if ((!FVisible || Designing && (ControlState & TControlState.csDesignerHide) != 0) &&
            (!Designing || (ControlState & TControlState.csDesignerHide) != 0 ||
             (ControlStyle & TControlStyle.csNoDesignVisible) != 0) ||
            ((ControlState & TControlState.csReadingState) != 0 ||
             (TComponentHelper.get_ComponentState(this) & TComponentState.csDestroying) != 0))
            L = false;
        else L = true;
        WasShowing = L;
        if (WasShowing)
        {
            // The window is created before the children are updated, so their windows have a
            // native parent to be created in.
            if (WindowHandle == default) CreateHandle();
            if (FWinControls != null)
            {
                Count = FWinControls.Count;
                for (I = 0; I < Count; I++)
                {
                    (FWinControls[I] as TWinControl).UpdateShowing();
                }
            }
        }
        // The notification is sent only when a window exists and the state changed. If it throws,
        // FShowing is put back and the exception goes on to the caller.
        if (WindowHandle != default && FShowing != WasShowing)
        {
            FShowing = WasShowing;
            try
            {
                FPerformingShowingChanged = true;
                try
                {
                    Perform(45081u, default, default);
                }
                finally
                {
                    FPerformingShowingChanged = false;
                }
            }
            catch (Exception E)
            {
                DelphiSystem.CurrentException = E is System.Runtime.CompilerServices.RuntimeWrappedException ? (E as System.Runtime.CompilerServices.RuntimeWrappedException).WrappedException : E;
                FShowing = !WasShowing;
                throw;
            }
        }
    }

    /// <summary>
    /// The design size written is always the current client size, which becomes FDesignSize before
    /// it is saved.
    /// </summary>
    internal void WriteDesignSize(TWriter Writer)
    {
        FDesignSize = ClientRect.BottomRight;
        Writer.WriteListBegin();
        Writer.WriteInteger(FDesignSize.X);
        Writer.WriteInteger(FDesignSize.Y);
        Writer.WriteListEnd();
    }

    /// <summary>
    /// Outside design time, popup menus up the parent chain get the key first, then the parent
    /// form's shortcuts. The application message 45078 is the last resort, and the only check at
    /// design time.
    /// </summary>
    internal bool IsMenuKey(ref TWMKey Message)
    {
        TWinControl Control;
        TPopupMenu PopupMenu;
        TCustomForm ParentForm;
        if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0)
        {
            Control = this;
            while (Control != null)
            {
                PopupMenu = Control.GetPopupMenu();
                if (PopupMenu != null && PopupMenu.WindowHandle != default && PopupMenu.IsShortCut(ref Message))
                    return true;
                Control = Control.Parent;
            }
            ParentForm = Forms.GetParentForm(this, true);
            if (ParentForm != null && ParentForm.IsShortCut(ref Message))
                return true;
        }
        return Controls.SendAppMessage(45078u, Message.CharCode, (int)Message.KeyData) != 0;
    }

    /// <summary>
    /// Routes the notification to the control that owns the window in Message.Ctl. The message goes
    /// through an object variable because DoControlMsg takes it by reference as object. When no
    /// control owns that window, it is handled by default.
    /// </summary>
    [MessageMethod(273)]
    public virtual void WMCommand(ref TWMCommand Message)
    {
        nint LControl = Message.Ctl;
        object LMessage = Message;
        bool LIsControl = Controls.DoControlMsg(LControl, ref LMessage);
        Message = LMessage as TWMCommand;
        if (!LIsControl)
        {
            LMessage = Message;
            DefaultHandler(ref LMessage);
            Message = LMessage as TWMCommand;
        }
    }

    [MessageMethod(78)]
    public virtual void WMNotify(ref TWMNotify Message)
    {
        // Notifications are routed by the sending window in the header, like WMCommand.
        nint LControl = Message.NMHdr.hwndFrom;
        object LMessage = Message;
        bool LIsControl = Controls.DoControlMsg(LControl, ref LMessage);
        Message = LMessage as TWMNotify;
        if (!LIsControl)
        {
            LMessage = Message;
            DefaultHandler(ref LMessage);
            Message = LMessage as TWMNotify;
        }
    }

    [MessageMethod(21)]
    public virtual void WMSysColorChange(ref TWMNoParams Message)
    {
        // Refreshes shared palette data, then tells this control and its children through
        // CMSysColorChange (45092).
        Graphics.PaletteChanged();
        Perform(45092u, default, default);
    }

    [MessageMethod(276)]
    public virtual void WMHScroll(ref TWMScroll Message)
    {
        // Scroll messages from a scroll-bar window are sent to the control that owns it. A
        // window's own scroll bar leaves Message.ScrollBar at zero and ends in default handling.
        nint LControl = Message.ScrollBar;
        object LMessage = Message;
        bool LIsControl = Controls.DoControlMsg(LControl, ref LMessage);
        Message = LMessage as TWMScroll;
        if (!LIsControl)
        {
            LMessage = Message;
            DefaultHandler(ref LMessage);
            Message = LMessage as TWMScroll;
        }
    }

    [MessageMethod(277)]
    public virtual void WMVScroll(ref TWMScroll Message)
    {
        nint LControl = Message.ScrollBar;
        object LMessage = Message;
        bool LIsControl = Controls.DoControlMsg(LControl, ref LMessage);
        Message = LMessage as TWMScroll;
        if (!LIsControl)
        {
            LMessage = Message;
            DefaultHandler(ref LMessage);
            Message = LMessage as TWMScroll;
        }
    }

    [MessageMethod(57)]
    public virtual void WMCompareItem(ref TWMCompareItem Message)
    {
        // Owner-drawn item messages (compare, delete, draw, measure) are routed by the item's
        // window, taken from their structures.
        nint LControl = Message.CompareItemStruct.hwndItem;
        object LMessage = Message;
        bool LIsControl = Controls.DoControlMsg(LControl, ref LMessage);
        Message = LMessage as TWMCompareItem;
        if (!LIsControl)
        {
            LMessage = Message;
            DefaultHandler(ref LMessage);
            Message = LMessage as TWMCompareItem;
        }
    }

    [MessageMethod(45)]
    public virtual void WMDeleteItem(ref TWMDeleteItem Message)
    {
        nint LControl = Message.DeleteItemStruct.hwndItem;
        object LMessage = Message;
        bool LIsControl = Controls.DoControlMsg(LControl, ref LMessage);
        Message = LMessage as TWMDeleteItem;
        if (!LIsControl)
        {
            LMessage = Message;
            DefaultHandler(ref LMessage);
            Message = LMessage as TWMDeleteItem;
        }
    }

    [MessageMethod(43)]
    public virtual void WMDrawItem(ref TWMDrawItem Message)
    {
        nint LControl = Message.DrawItemStruct.hwndItem;
        object LMessage = Message;
        bool LIsControl = Controls.DoControlMsg(LControl, ref LMessage);
        Message = LMessage as TWMDrawItem;
        if (!LIsControl)
        {
            LMessage = Message;
            DefaultHandler(ref LMessage);
            Message = LMessage as TWMDrawItem;
        }
    }

    [MessageMethod(44)]
    public virtual void WMMeasureItem(ref TWMMeasureItem Message)
    {
        // Measure requests are routed by the control ID in IDCtl rather than by a window field.
        nint LControl = Message.IDCtl;
        object LMessage = Message;
        bool LIsControl = Controls.DoControlMsg(LControl, ref LMessage);
        Message = LMessage as TWMMeasureItem;
        if (!LIsControl)
        {
            LMessage = Message;
            DefaultHandler(ref LMessage);
            Message = LMessage as TWMMeasureItem;
        }
    }

    /// <summary>
    /// With themes, a parent and parent-background style, the parent's background is drawn behind
    /// this control. Otherwise the client area is filled with the brush, except a double-buffered
    /// control fills only when the original WParam equals LParam. In every case Result is 1.
    /// </summary>
    [MessageMethod(20)]
    public virtual void WMEraseBkgnd(ref TWMEraseBkgnd Message)
    {
        TThemeServices LThemes;
        TRect LRect;
        LThemes = Themes.ThemeServices();
        if (LThemes.ThemesEnabled && Parent != null && (FControlStyle & TControlStyle.csParentBackground) != 0)
        {
            if (Parent.DoubleBuffered)
                Controls.PerformEraseBackground(this, Message.DC);
            else
                LThemes.DrawParentBackground(Handle, Message.DC, IntPtr.Zero, false);
        }
        else if (!FDoubleBuffered || Message.OriginalMessage.WParam == Message.OriginalMessage.LParam)
        {
            LRect = ClientRect;
            Windows.FillRect(Message.DC, ref LRect, FBrush.Handle);
        }
        Message.Result = 1;
    }

    [MessageMethod(71)]
    public virtual void WMWindowPosChanged(ref TWMWindowPosMsg Message)
    {
        tagWINDOWPOS LPos;
        bool Framed, Moved, Sized;
        LPos = Message.WindowPos;
        // Framed needs Ctl3D, csFramed, a parent, and flag bit 8 clear. Moved and Sized are true
        // when their flag bit is clear and the window is visible.
        Framed = FCtl3D && (ControlStyle & TControlStyle.csFramed) != 0 && Parent != null && (LPos.flags & 8) == 0;
        Moved = (LPos.flags & 2) == 0 && Windows.IsWindowVisible(WindowHandle) != default;
        Sized = (LPos.flags & 1) == 0 && Windows.IsWindowVisible(WindowHandle) != default;
        // The frame is invalidated before the move at the old place and again afterwards at the
        // new place, so both spots repaint.
        if (Framed && (Moved || Sized)) InvalidateFrame();
        // Bounds are not read while DestroyWindowHandle is running.
        if ((ControlState & TControlState.csDestroyingHandle) == 0) UpdateBounds();
        base.WMWindowPosChanged(ref Message);
        if (Framed)
            if (Moved || Sized || (LPos.flags & (64 | 128)) != 0) InvalidateFrame();
    }

    [MessageMethod(70)]
    public virtual void WMWindowPosChanging(ref TWMWindowPosMsg Message)
    {
        tagWINDOWPOS LPos;
        if ((TComponentHelper.get_ComponentState(this) & (TComponentState.csReading | TComponentState.csDestroying)) == 0)
        {
            LPos = Message.WindowPos;
            // When CheckNewSize rejects the size, flag bit 1 is set (the bit Sized tests), so the
            // window keeps its size. No check is done while reading or destroying.
            if ((LPos.flags & 1) == 0 &&
                !CheckNewSize(ref LPos.cx, ref LPos.cy)) LPos.flags = LPos.flags | 1;
            Message.WindowPos = LPos;
        }
        TWinControl this_ = this;
        object otemp5406 = Message;
        this_.DefaultHandler(ref otemp5406);
        Message = otemp5406 as TWMWindowPosMsg;
    }

    [MessageMethod(5)]
    public virtual void WMSize(ref TWMSize Message)
    {
        // Fields are updated before the default handling, and children realign after it. Resize
        // fires only when the control is not loading.
        UpdateBounds();
        this.UpdateExplicitBounds();
        TWinControl this_ = this;
        object otemp5407 = Message;
        this_.DefaultHandler(ref otemp5407);
        Message = otemp5407 as TWMSize;
        this.Realign();
        if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
            Resize();
    }

    [MessageMethod(3)]
    public virtual void WMMove(ref TWMPosition Message)
    {
        // Default handling runs first, then the fields are updated from the window's actual
        // position.
        TWinControl this_ = this;
        object otemp5408 = Message;
        this_.DefaultHandler(ref otemp5408);
        Message = otemp5408 as TWMPosition;
        UpdateBounds();
        this.UpdateExplicitBounds();
    }

    [MessageMethod(32)]
    public virtual void WMSetCursor(ref TWMSetCursor Message)
    {
        TCursor Cursor;
        TControl LControl;
        TPoint Pt;
        // Only requests for this window are handled here; ones coming up from child windows go to
        // default handling.
        if (Message.CursorWnd == WindowHandle)
        {
            switch (Message.HitTest)
            {
                case -2:
                    // Hit code -2 with mouse message 513 brings the application to the front when
                    // the foreground window is not its last active popup.
                    if (Message.MouseMsg == 513 &&
                        Forms.Application.Handle != default &&
                        Windows.GetForegroundWindow() != Windows.GetLastActivePopup(Forms.Application.Handle))
                        Forms.Application.BringToFront();
                    break;
                case 1:
                    // A nonzero Screen.Cursor overrides everything. Otherwise the cursor of the
                    // graphic child under the mouse is used, then this control's own; designing
                    // controls use cursor value -2.
                    Cursor = Forms.Screen.Cursor;
                    if (Cursor == 0)
                    {
                        Windows.GetCursorPos(out Pt);
                        LControl = ControlAtPos(ScreenToClient(Pt), false, false, false);
                        if (LControl != null)
                        {
                            if ((TComponentHelper.get_ComponentState(LControl) & TComponentState.csDesigning) != 0)
                                Cursor = (TCursor)(-2); else Cursor = LControl.FCursor;
                        }
                        if (Cursor == 0)
                        {
                            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0)
                                Cursor = (TCursor)(-2); else
                                Cursor = FCursor;
                        }
                    }
                    // A chosen cursor is set and the message is marked handled, so default
                    // handling does not reset it.
                    if (Cursor != 0)
                    {
                        Windows.SetCursor(Forms.Screen.get_Cursors((short)Cursor));
                        Message.Result = 1;
                        return;
                    }
                    break;
            }
        }
        TWinControl this_ = this;
        object otemp5409 = Message;
        this_.DefaultHandler(ref otemp5409);
        Message = otemp5409 as TWMSetCursor;
    }

    [MessageMethod(256)]
    public virtual void WMKeyDown(ref TWMKey Message)
    {
        // Default handling runs only when DoKeyDown did not consume the key. UpdateUIState runs in
        // both cases.
        if (!DoKeyDown(ref Message))
        {
            object LMessage = Message;
            DefaultHandler(ref LMessage);
            Message = LMessage as TWMKey;
        }
        UpdateUIState(Message.CharCode);
    }

    [MessageMethod(260)]
    public virtual void WMSysKeyDown(ref TWMKey Message)
    {
        if (!DoKeyDown(ref Message))
        {
            object LMessage = Message;
            DefaultHandler(ref LMessage);
            Message = LMessage as TWMKey;
        }
        UpdateUIState(Message.CharCode);
    }

    [MessageMethod(257)]
    public virtual void WMKeyUp(ref TWMKey Message)
    {
        if (!DoKeyUp(ref Message))
        {
            object LMessage = Message;
            DefaultHandler(ref LMessage);
            Message = LMessage as TWMKey;
        }
    }

    [MessageMethod(261)]
    public virtual void WMSysKeyUp(ref TWMKey Message)
    {
        if (!DoKeyUp(ref Message))
        {
            object LMessage = Message;
            DefaultHandler(ref LMessage);
            Message = LMessage as TWMKey;
        }
    }

    [MessageMethod(258)]
    public virtual void WMChar(ref TWMKey Message)
    {
        // Where the system character size is one byte, CharCode is an ANSI code and goes through
        // the conversion helper. Otherwise it is already a Unicode character.
        if (Marshal.SystemDefaultCharSize == 1)
        {
            TWinControl_WMCharA(this, ref Message);
        }
        else if (!DoKeyPress(ref Message))
        {
            object LMessage = Message;
            DefaultHandler(ref LMessage);
            Message = LMessage as TWMKey;
        }
    }

    /// <summary>
    /// WM_CHAR where characters are one byte: CharCode holds an ANSI code. KeyPress sees it as its
    /// Unicode character, and what KeyPress leaves is turned back into ANSI before the default
    /// handler gets it.
    /// </summary>
    private static void TWinControl_WMCharA(TWinControl Self, ref TWMKey Message)
    {
        // The byte is decoded with the ANSI encoding so KeyPress gets a Unicode char; an empty
        // decode result gives 0.
        string LChars = DelphiSystem.AnsiEncoding.GetString(new byte[] { (byte)Message.CharCode });
        Message.CharCode = LChars.Length > 0 ? LChars[0] : (ushort)0;
        if (!Self.DoKeyPress(ref Message))
        {
            // A key KeyPress replaced is encoded back to its first ANSI byte before default
            // handling.
            byte[] LBytes = DelphiSystem.AnsiEncoding.GetBytes(new string((char)Message.CharCode, 1));
            Message.CharCode = LBytes.Length > 0 ? LBytes[0] : (ushort)0;
            object LMessage = Message;
            Self.DefaultHandler(ref LMessage);
            Message = LMessage as TWMKey;
        }
    }

    [MessageMethod(274)]
    public virtual void WMSysCommand(ref TWMSysCommand Message)
    {
        TCustomForm ParentForm;
        // Masking with 65520 clears the low four bits, so 61699 matches 61696. For that command,
        // with keys other than 32 and 45, not minimized, no capture and not the main form, the
        // parent form gets message 45079 first; a nonzero answer ends handling.
        if ((Message.CmdType & 65520) == 61696 && Message.Key != 32 &&
            Message.Key != 45 && Windows.IsIconic(WindowHandle) == default && Windows.GetCapture() == default &&
            !object.Equals(Forms.Application.MainForm, this))
        {
            ParentForm = Forms.GetParentForm(this, true);
            if (ParentForm != null &&
                ParentForm.Perform(45079u, Message.OriginalMessage.WParam, Message.OriginalMessage.LParam) != default)
                return;
        }
        // For that command, TraverseControls offers the message to children with csMenuEvents.
        // Default handling runs only for other commands or when no child took it.
        if ((Message.CmdType & 65520) != 61696 || !TraverseControls(ref Message, this))
        {
            object LMessage = Message;
            DefaultHandler(ref LMessage);
            Message = LMessage as TWMSysCommand;
        }
    }

    [MessageMethod(47)]
    public virtual void WMCharToItem(ref TWMCharToItem Message)
    {
        // Like the owner-draw routes, list-box key messages go to the control owning the list box
        // window.
        nint LControl = Message.ListBox;
        object LMessage = Message;
        bool LIsControl = Controls.DoControlMsg(LControl, ref LMessage);
        Message = LMessage as TWMCharToItem;
        if (!LIsControl)
        {
            LMessage = Message;
            DefaultHandler(ref LMessage);
            Message = LMessage as TWMCharToItem;
        }
    }

    [MessageMethod(528)]
    public virtual void WMParentNotify(ref TWMParentNotify Message)
    {
        nint LControl;
        bool LIsControl;
        object LMessage;
        // Only parent-notify events 1 and 2, which carry a child window, are offered to the
        // control that owns that window.
        if (Message.Event == 1 || Message.Event == 2)
        {
            LControl = Message.ChildWnd;
            LMessage = Message;
            LIsControl = Controls.DoControlMsg(LControl, ref LMessage);
            Message = LMessage as TWMParentNotify;
            if (LIsControl)
            {
                return;
            }
        }
        LMessage = Message;
        DefaultHandler(ref LMessage);
        Message = LMessage as TWMParentNotify;
    }

    [MessageMethod(46)]
    public virtual void WMVKeyToItem(ref TWMCharToItem Message)
    {
        nint LControl = Message.ListBox;
        object LMessage = Message;
        bool LIsControl = Controls.DoControlMsg(LControl, ref LMessage);
        Message = LMessage as TWMCharToItem;
        if (!LIsControl)
        {
            LMessage = Message;
            DefaultHandler(ref LMessage);
            Message = LMessage as TWMCharToItem;
        }
    }

    [MessageMethod(2)]
    public virtual void WMDestroy(ref TWMNoParams Message)
    {
        // The caption is copied into FText before the window goes, so later GetText and SetText
        // work without a window. CreateWnd sets FText back to null after creation.
        if (string.IsNullOrEmpty(FText))
            FText = GetText();
        TWinControl this_ = this;
        object otemp5456 = Message;
        this_.DefaultHandler(ref otemp5456);
        Message = otemp5456 as TWMNoParams;
    }

    [MessageMethod(33)]
    public virtual void WMMouseActivate(ref TWMMouseActivate Message)
    {
        TWinControl this_; object otemp5457;
        // Default handling runs only when a control took the activation request, left Result at 0
        // and the window still exists. Other cases leave the result as set.
        if (IsControlActivateMsg(ref Message, this) && Message.Result == 0 &&
            HandleAllocated())
        {
            this_ = this;
            otemp5457 = Message;
            this_.DefaultHandler(ref otemp5457);
            Message = otemp5457 as TWMMouseActivate;
        }
    }

    [MessageMethod(130)]
    public virtual void WMNCDestroy(ref TWMNoParams Message)
    {
        TWinControl this_ = this;
        object otemp5458 = Message;
        this_.DefaultHandler(ref otemp5458);
        Message = otemp5458 as TWMNoParams;
        // The handle is removed from ControlHash after default handling, so lookups during the
        // last message still find this control. FShowing is cleared because no window is left to
        // show.
        Controls.ControlHash[WindowHandle] = null;
        WindowHandle = default;
        FShowing = false;
    }

    [MessageMethod(132)]
    public virtual void WMNCHitTest(ref TWMPosition Message)
    {
        // At design time, a control with a parent answers 1 without default handling.
        if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0 &&
            FParent != null)
            Message.Result = 1; else
        {
            TWinControl this_ = this;
            object otemp5461 = Message;
            this_.DefaultHandler(ref otemp5461);
            Message = otemp5461 as TWMPosition;
        }
    }

    [MessageMethod(133)]
    public virtual void WMNCPaint(ref TWMNCPaint Message)
    {
        int Flags;
        nint StructDC;
        TRect StructBounds;
        TRect ClientBounds;
        TRect UpdateRgnBounds;
        int Offset;
        TWinControl this_; object otemp5464;
        // Custom nonclient drawing is done only with a bevel or a border width. Default handling
        // and the themed border run in every case.
        if (BevelKind != TBevelKind.bkNone || (uint)BorderWidth > 0)
        {
            StructDC = Windows.GetWindowDC(Handle);
            try
            {
                Windows.GetClientRect(Handle, out StructBounds);
                Windows.GetWindowRect(Handle, out ClientBounds);
                // Mapping the window rectangle into client coordinates gives the frame thickness
                // as negative left and top values. For a 3-pixel frame the left is -3, so
                // offsetting the client rect by +3 puts it in window-DC coordinates.
                Windows.MapWindowPoints(default, Handle, ref ClientBounds, 2);
                Types.OffsetRect(ref StructBounds, -ClientBounds.Left, -ClientBounds.Top);
                // The client area is excluded, so only the frame is drawn over.
                Windows.ExcludeClipRect(StructDC, StructBounds.Left, StructBounds.Top,
                    StructBounds.Right, StructBounds.Bottom);
                UpdateRgnBounds = ClientBounds;
                Windows.InflateRect(ref StructBounds, (int)(uint)BorderWidth, (int)(uint)BorderWidth);
                ClientBounds = StructBounds;
                Flags = (int)Windows.GetWindowLong(Handle, -16);
                // When scroll-bar style bits are set, the edge box grows by the metric widths 20
                // and 21, so the scroll bars sit inside the bevel.
                if ((Flags & 2097152) != 0)
                {
                    ClientBounds.Right = ClientBounds.Right + MultiMon.GetSystemMetrics(20);
                }
                if ((Flags & 1048576) != 0)
                {
                    ClientBounds.Bottom = ClientBounds.Bottom + MultiMon.GetSystemMetrics(21);
                }
                if (BevelKind != TBevelKind.bkNone)
                {
                    // Each set cut adds BevelWidth. With width 2 and both inner and outer cuts,
                    // the offset is 4 on each edge listed in BevelEdges.
                    Offset = 0;
                    if (BevelInner != TBevelCut.bvNone)
                    {
                        Offset = Offset + (int)(uint)BevelWidth;
                    }
                    if (BevelOuter != TBevelCut.bvNone)
                    {
                        Offset = Offset + (int)(uint)BevelWidth;
                    }
                    if ((BevelEdges & TBevelEdges.beLeft) != 0)
                    {
                        ClientBounds.Left = ClientBounds.Left - Offset;
                    }
                    if ((BevelEdges & TBevelEdges.beTop) != 0)
                    {
                        ClientBounds.Top = ClientBounds.Top - Offset;
                    }
                    if ((BevelEdges & TBevelEdges.beRight) != 0)
                    {
                        ClientBounds.Right = ClientBounds.Right + Offset;
                    }
                    if ((BevelEdges & TBevelEdges.beBottom) != 0)
                    {
                        ClientBounds.Bottom = ClientBounds.Bottom + Offset;
                    }
                    Windows.DrawEdge(StructDC, ref ClientBounds,
                        (uint)(BevelStyleTables.InnerStyles[(int)BevelInner] | BevelStyleTables.OuterStyles[(int)BevelOuter]),
                        (uint)((byte)BevelEdges | BevelStyleTables.EdgeStyles[(int)BevelKind] |
                               BevelStyleTables.Ctl3DStyles[Ctl3D ? 1 : 0] | 8192));
                }
                // After the bevel, clipping is limited to inside it, and the remaining border area
                // is filled with the brush.
                Windows.IntersectClipRect(StructDC, ClientBounds.Left, ClientBounds.Top,
                    ClientBounds.Right, ClientBounds.Bottom);
                ClientBounds = UpdateRgnBounds;
                // An RGN of 1 means the whole window is filled. Otherwise only the update region's
                // box, clipped to the window, is filled.
                if (Message.RGN == 1)
                {
                    Types.OffsetRect(ref ClientBounds, -ClientBounds.Left, -ClientBounds.Top);
                }
                else
                {
                    Windows.GetRgnBox(Message.RGN, out StructBounds);
                    Windows.MapWindowPoints(default, Handle, ref StructBounds, 2);
                    Types.IntersectRect(out ClientBounds, ClientBounds, StructBounds);
                    Types.OffsetRect(ref ClientBounds, -UpdateRgnBounds.Left,
                        -UpdateRgnBounds.Top);
                }
                Windows.FillRect(StructDC, ref ClientBounds, Brush.Handle);
            }
            finally { Windows.ReleaseDC(Handle, StructDC); }
        }
        this_ = this;
        otemp5464 = Message;
        this_.DefaultHandler(ref otemp5464);
        Message = otemp5464 as TWMNCPaint;
        // The themed border is painted after default handling, so it is drawn over the standard
        // frame.
        if (Themes.ThemeControl(this) && (ControlStyle & TControlStyle.csNeedsBorderPaint) != 0)
        {
            Themes.ThemeServices().PaintBorder(this, false);
        }
    }

    [MessageMethod(785)]
    public virtual void WMPaletteChanged(ref TMessage Message) => Message.Result = PaletteChanged(false) ? 1 : 0;

    [MessageMethod(26)]
    public virtual void WMWinIniChange(ref TMessage Message) =>
        Perform(45093u, Message.WParam, Message.LParam);

    [MessageMethod(29)]
    public virtual void WMFontChange(ref TMessage Message) => Perform(45094u, default, default);

    [MessageMethod(30)]
    public virtual void WMTimeChange(ref TMessage Message) => Perform(45095u, default, default);

    [MessageMethod(7)]
    public virtual void WMSetFocus(ref TWMSetFocus Message)
    {
        TWinControl this_ = this;
        object otemp5466 = Message;
        this_.DefaultHandler(ref otemp5466);
        Message = otemp5466 as TWMSetFocus;
        // Runs after default handling: the IME follows this control's settings, and the enclosing
        // dock site is told that focus arrived.
        SetIme();
        InvalidateDockHostSite(false);
    }

    [MessageMethod(8)]
    public virtual void WMKillFocus(ref TWMKillFocus Message)
    {
        TWinControl this_ = this;
        object otemp5467 = Message;
        this_.DefaultHandler(ref otemp5467);
        Message = otemp5467 as TWMKillFocus;
        // The default IME is restored and the dock site is told that focus left.
        ResetIme();
        InvalidateDockHostSite(true);
    }

    [MessageMethod(269)]
    public virtual void WMIMEStartComp(ref TMessage Message)
    {
        // The flag is set before default handling, so ResetImeComposition knows a composition is
        // open.
        FInImeComposition = true;
        TWinControl this_ = this;
        object otemp5468 = Message;
        this_.DefaultHandler(ref otemp5468);
        Message = otemp5468 as TMessage;
    }

    [MessageMethod(270)]
    public virtual void WMIMEEndComp(ref TMessage Message)
    {
        FInImeComposition = false;
        TWinControl this_ = this;
        object otemp5469 = Message;
        this_.DefaultHandler(ref otemp5469);
        Message = otemp5469 as TMessage;
    }

    [MessageMethod(123)]
    public virtual void WMContextMenu(ref TWMContextMenu Message)
    {
        TControl Control;
        TPoint P;
        // Only when no one answered yet. The graphic child under the point gets the message with
        // the screen point in LParam; if it does not answer, the base class handles it.
        if (Message.Result == default)
        {
            P.X = Message.Pos.X;
            P.Y = Message.Pos.Y;
            Control = ControlAtPos(ScreenToClient(P), false, false, false);
            if (Control != null)
                Message.Result = Control.Perform(123u, default, WinUtils.PointToLParam(P));
            if (Message.Result == default) base.WMContextMenu(ref Message);
        }
    }

    [MessageMethod(45111)]
    public virtual void CMChanged(ref TCMChanged Message)
    {
        TMessage LMessage;
        // Passes the change notice to the parent's WindowProc, so it climbs the tree one level per
        // handler.
        if (FParent != null)
        {
            LMessage = Messages.UnwrapMessage(Message);
            FParent.get_WindowProc().Invoke(ref LMessage);
        }
    }

    [MessageMethod(45102)]
    public virtual void CMChildKey(ref TCMChildKey Message)
    {
        // The key is offered up the parent chain, and any ancestor's answer comes back in Result.
        // CNKeyDown uses this to let containers claim keys first.
        TMessage LMessage = Messages.UnwrapMessage(Message);
        if (FParent != null)
        {
            FParent.get_WindowProc().Invoke(ref LMessage);
        }
        Message.Result = LMessage.Result;
    }

    [MessageMethod(45061)]
    public virtual void CMDialogKey(ref TWMKey Message)
    {
        object LMessage;
        LMessage = Message;
        // Dialog keys and characters are handed to the children until one answers.
        Broadcast(ref LMessage);
        Message = LMessage as TWMKey;
    }

    [MessageMethod(45062)]
    public virtual void CMDialogChar(ref TWMKey Message)
    {
        object LMessage;
        LMessage = Message;
        Broadcast(ref LMessage);
        Message = LMessage as TWMKey;
    }

    [MessageMethod(45067)]
    public virtual void CMVisibleChanged(ref TMessage Message)
    {
        // A hidden control gives up focus. Outside design time, or with csNoDesignVisible, the
        // showing state is recomputed.
        if (!FVisible && Parent != null) RemoveFocus(false);
        if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0 ||
            (FControlStyle & TControlStyle.csNoDesignVisible) != 0)
            UpdateControlState();
    }

    [MessageMethod(45068)]
    public virtual void CMEnabledChanged(ref TMessage Message)
    {
        if (!Enabled && Parent != null) RemoveFocus(false);
        // The native enabled state is changed only at run time, so disabled controls stay usable
        // in the designer.
        if (HandleAllocated() && (TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0)
            Windows.EnableWindow(WindowHandle, Enabled);
    }

    [MessageMethod(45069)]
    public virtual void CMColorChanged(ref TMessage Message)
    {
        base.CMColorChanged(ref Message);
        // The brush follows the new color, and children get message 45065, the same one
        // InsertControl sends a new child.
        FBrush.Color = FColor;
        NotifyControls(45065);
    }

    [MessageMethod(45070)]
    public virtual void CMFontChanged(ref TMessage Message)
    {
        base.CMFontChanged(ref Message);
        // An existing window gets the new font handle through message 48, the same message
        // CreateWnd sends after creation.
        if (HandleAllocated()) Perform(48u, FFont.Handle, default);
        NotifyControls(45320);
    }

    [MessageMethod(45115)]
    public virtual void CMBorderChanged(ref TMessage Message)
    {
        TWinControl this_ = this;
        object otemp5482 = Message;
        this_.DefaultHandler(ref otemp5482);
        Message = otemp5482 as TMessage;
        // Calls SetWindowPos with flags 1, 2, 4 and 16, which leave position, size and z-order as
        // they are, plus flag 32. It then invalidates when visible, so the new border and bevel
        // show.
        if (HandleAllocated())
        {
            Windows.SetWindowPos(Handle, default, 0, 0, 0, 0, 2 | 1 | 32 | 16 | 4);
            if (Visible) Invalidate();
        }
    }

    [MessageMethod(45071)]
    public virtual void CMCursorChanged(ref TMessage Message)
    {
        TPoint P;
        // Only without mouse capture. If the mouse is over this control, message 32 (WMSetCursor)
        // is sent with hit code 1, so the new cursor shows at once.
        if (Windows.GetCapture() == default)
        {
            Windows.GetCursorPos(out P);
            if (object.Equals(Controls.FindDragTarget(P, false), this))
                Perform(32u, Handle, 1);
        }
    }

    [MessageMethod(45072)]
    public virtual void CMCtl3DChanged(ref TMessage Message)
    {
        if ((ControlStyle & TControlStyle.csFramed) != 0 && Parent != null && HandleAllocated() &&
            Windows.IsWindowVisible(WindowHandle) != default) InvalidateFrame();
        // Children get 45073 (CMParentCtl3DChanged), so those that inherit follow the new value.
        NotifyControls(45073);
    }

    [MessageMethod(45073)]
    public virtual void CMParentCtl3DChanged(ref TMessage Message)
    {
        if (FParentCtl3D)
        {
            // A nonzero WParam carries the value in LParam; otherwise the parent's FCtl3D is
            // copied. SetCtl3D clears FParentCtl3D, so it is set again right after to keep
            // inheriting.
            if (Message.WParam != default) SetCtl3D(Message.LParam != default);
            else SetCtl3D(FParent.FCtl3D);
            FParentCtl3D = true;
        }
    }

    [MessageMethod(45081)]
    public virtual void CMShowingChanged(ref TMessage Message)
    {
        // FShowing selects one of the two ShowFlagTable flag sets, which change only visibility.
        Windows.SetWindowPos(WindowHandle, default,
            0, 0, 0, 0, ShowFlagTable.ShowFlags[FShowing ? 1 : 0]);
    }

    [MessageMethod(45090)]
    public virtual void CMShowHintChanged(ref TMessage Message)
    {
        TWinControl this_ = this;
        object otemp5489 = Message;
        this_.DefaultHandler(ref otemp5489);
        Message = otemp5489 as TMessage;
        NotifyControls(45091);
    }

    [MessageMethod(45082)]
    public virtual void CMEnter(ref TWMNoParams Message)
    {
        // In Middle East locales the keyboard layout is switched for the reading direction on
        // entry, if the application names one, before OnEnter fires.
        if (SysUtils.SysLocale.MiddleEast)
            if (UseRightToLeftReading())
            {
                if (!string.IsNullOrEmpty(Forms.Application.BiDiKeyboard))
                    Windows.LoadKeyboardLayout(Forms.Application.BiDiKeyboard, 1);// KLF_ACTIVATE 
            }
            else if (!string.IsNullOrEmpty(Forms.Application.NonBiDiKeyboard))
                Windows.LoadKeyboardLayout(Forms.Application.NonBiDiKeyboard, 1);// KLF_ACTIVATE
        DoEnter();
    }

    [MessageMethod(45083)]
    public virtual void CMExit(ref TWMNoParams Message)
    {
        DoExit();
    }

    [MessageMethod(45084)]
    public virtual void CMDesignHitTest(ref TWMMouse Message)
    {
        if (!IsControlMouseMsg(ref Message))
            base.CMDesignHitTest(ref Message);
    }

    [MessageMethod(45092)]
    public virtual void CMSysColorChange(ref TMessage Message)
    {
        object LMessage;
        LMessage = Message;
        Broadcast(ref LMessage);
        Message = LMessage as TMessage;
    }

    [MessageMethod(45109)]
    public virtual void CMSysFontChanged(ref TMessage Message)
    {
        base.CMSysFontChanged(ref Message);
        object LMessage;
        LMessage = Message;
        Broadcast(ref LMessage);
        Message = LMessage as TMessage;
    }

    [MessageMethod(45093)]
    public virtual void CMWinIniChange(ref TWMWinIniChange Message)
    {
        object LMessage;
        LMessage = Message;
        Broadcast(ref LMessage);
        Message = LMessage as TWMWinIniChange;
    }

    [MessageMethod(45094)]
    public virtual void CMFontChange(ref TMessage Message)
    {
        object LMessage;
        LMessage = Message;
        Broadcast(ref LMessage);
        Message = LMessage as TMessage;
    }

    [MessageMethod(45095)]
    public virtual void CMTimeChange(ref TMessage Message)
    {
        object LMessage;
        LMessage = Message;
        Broadcast(ref LMessage);
        Message = LMessage as TMessage;
    }

    [MessageMethod(45359)]
    public virtual void CMDrag(ref TCMDrag Message)
    {
        TDragRec LDragRec;
        TControl LTarget;
        TDragMessage LDragMessage;
        LDragRec = Message.DragRec;
        LDragMessage = Message.DragMessage;
        // Drag events are handed to the target stored in the drag record. Find-target answers with
        // the graphic child under the point, or with this control.
        switch (LDragMessage)
        {
            case TDragMessage.dmDragEnter:
            case TDragMessage.dmDragLeave:
            case TDragMessage.dmDragMove:
            case TDragMessage.dmDragDrop:
                if (LDragRec.Target != null) (LDragRec.Target as TControl).DoDragMsg(ref Message);
                break;
            case TDragMessage.dmFindTarget:
                LTarget = ControlAtPos(ScreenToClient(LDragRec.Pos), false, false, false);
                if (LTarget == null) LTarget = this;
                LDragRec.Target = LTarget;
                Message.DragRec = LDragRec;
                break;
        }
    }

    [MessageMethod(48384)]
    public virtual void CNKeyDown(ref TWMKey Message)
    {
        int Mask;
        // Result starts at 1 (handled) and is set to 0 only when no step took the key. 48384 is
        // 256 + 48128, the offset form of the key-down message.
        Message.Result = 1;
        UpdateUIState(Message.CharCode);
        if (!IsMenuKey(ref Message))
        {
            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0)
            {
                // Ancestors get the key first through CMChildKey (45102).
                if (Perform(45102u, Message.CharCode, Handle) != default) return;
                Mask = 0;
                // The mask selects which answer bit matters: 9 uses 2, the four arrows use 1, and
                // 3, 13, 27 and 43 use 4.
                switch (Message.CharCode)
                {
                    case 9:
                        Mask = 2;
                        break;
                    case 37:
                    case 38:
                    case 39:
                    case 40:
                        Mask = 1;
                        break;
                    case 3:
                    case 13:
                    case 27:
                    case 43:
                        Mask = 4;
                        break;
                }
                // The key becomes a dialog key only if message 45086 returns 0, the control's
                // answer to message 135 lacks the mask bit, and the parent form then handles it as
                // CMDialogKey.
                if (Mask != 0 && Perform(45086u, Message.CharCode, default) == default &&
                    (Perform(135u, default, default) & Mask) == 0 &&
                    Forms.GetParentForm(this, true).Perform(45061u, Message.CharCode, Message.KeyData) != default)
                    return;
            }
            Message.Result = default;
        }
    }

    [MessageMethod(48385)]
    public virtual void CNKeyUp(ref TWMKey Message)
    {
        if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0)
        {
            // These key-ups return whatever message 45086 answers, at run time only; other keys
            // leave Result unchanged.
            switch (Message.CharCode)
            {
                case 3:
                case 9:
                case 13:
                case 27:
                case 37:
                case 38:
                case 39:
                case 40:
                case 43:
                    Message.Result = Perform(45086u, Message.CharCode, default);
                    break;
            }
        }
    }

    [MessageMethod(48386)]
    public virtual void CNChar(ref TWMKey Message)
    {
        if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0)
        {
            Message.Result = 1;
            // The character is a dialog char unless the control's answer to message 135 has bit
            // 128 set, or the parent form does not handle it.
            if ((Perform(135u, default, default) & 128) != 0 ||
                Forms.GetParentForm(this, true).Perform(45062u, Message.CharCode,
                    Message.KeyData) == default) Message.Result = default;
        }
    }

    [MessageMethod(48388)]
    public virtual void CNSysKeyDown(ref TWMKey Message)
    {
        Message.Result = 1;
        if (!IsMenuKey(ref Message))
        {
            // At design time, or when neither ancestors nor the form claim the key, Result goes
            // back to 0 and default handling goes ahead.
            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0 ||
                Perform(45102u, Message.CharCode, Handle) == default &&
                Forms.GetParentForm(this, true).Perform(45061u, Message.CharCode,
                    Message.KeyData) == default)
                Message.Result = default;
        }
    }

    [MessageMethod(48390)]
    public virtual void CNSysChar(ref TWMKey Message)
    {
        // Character 32 is never offered to the form; other system chars return the form's answer.
        if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0 && Message.CharCode != 32)
        {
            Message.Result = Forms.GetParentForm(this, true).Perform(45062u,
                Message.CharCode, Message.KeyData);
        }
    }

    [MessageMethod(45107)]
    public virtual void CMRecreateWnd(ref TMessage Message)
    {
        bool Focused;
        // Focus is remembered before the window goes. UpdateControlState makes a new window if the
        // control should show, and focus is restored only if one was made.
        Focused = this.Focused();
        UpdateRecreatingFlag(true);
        try
        {
            DestroyHandle();
            UpdateControlState();
        }
        finally { UpdateRecreatingFlag(false); }
        if (Focused && WindowHandle != default) Windows.SetFocus(WindowHandle);
    }

    [MessageMethod(45108)]
    public virtual void CMInvalidate(ref TMessage Message)
    {
        int I, Count;
        if (HandleAllocated())
        {
            // The parent is told with WParam 1. In this class a nonzero WParam only passes the
            // message on up and skips the control's own invalidation.
            if (Parent != null) Parent.Perform(45108u, 1, default);
            if (Message.WParam == default)
            {
                // The background is erased only for controls without csOpaque.
                Windows.InvalidateRect(WindowHandle, IntPtr.Zero, !((ControlStyle &
                                                                    TControlStyle.csOpaque) != 0));
                // With themes, children with csParentBackground are invalidated too, because they
                // draw part of this control's background.
                if (Themes.ThemeServices().ThemesEnabled)
                {
                    Count = ControlCount;
                    for (I = 0; I < Count; I++)
                    {
                        if ((get_Controls(I).ControlStyle & TControlStyle.csParentBackground) != 0)
                            get_Controls(I).Invalidate();
                    }
                }
            }
        }
    }

    [MessageMethod(45116)]
    public virtual void CMBiDiModeChanged(ref TMessage Message)
    {
        base.CMBiDiModeChanged(ref Message);
        // In Middle East locales, a direct change (WParam 0) recreates the window so its BiDi
        // styles take effect. Children are always told through 45117.
        if (SysUtils.SysLocale.MiddleEast && Message.WParam == default) RecreateWnd();
        NotifyControls(45117);
    }

    [MessageMethod(45074)]
    public virtual void CMTextChanged(ref TMessage Message)
    {
        TWinControl this_ = this;
        object otemp5498 = Message;
        this_.DefaultHandler(ref otemp5498);
        Message = otemp5498 as TMessage;
        // After the caption change is handled, the enclosing dock site is told.
        InvalidateDockHostSite(false);
    }

    [MessageMethod(792)]
    public virtual void WMPrintClient(ref TWMPrint Message)
    {
        int SaveIndex;
        TWinControl this_; object otemp5499;
        TWMPaint localmWMPaint5500;
        // When Result is not 1, and flag bit 1 is clear or the control is visible, the control
        // paints itself into the DC in Message through PaintHandler with the DC state saved.
        // Otherwise default handling runs.
        if (Message.Result != 1)
            if ((Message.Flags & 1) == 0 || Visible)
            {
                SaveIndex = Windows.SaveDC(Message.DC);
                try
                {
                    localmWMPaint5500 = new TWMPaint(Message.OriginalMessage);
                    PaintHandler(ref localmWMPaint5500);
                }
                finally
                {
                    Windows.RestoreDC(Message.DC, SaveIndex);
                }
            }
            else
            {
                this_ = this;
                otemp5499 = Message;
                this_.DefaultHandler(ref otemp5499);
                Message = otemp5499 as TWMPrint;
            }
        else
        {
            this_ = this;
            otemp5499 = Message;
            this_.DefaultHandler(ref otemp5499);
            Message = otemp5499 as TWMPrint;
        }
    }

    [return: THandle]
    internal nint GetWindowHandle()
    {
        // A control with no wrapper yet reports zero.
        if (FHandle != null) return FHandle.Handle;
        return default;
    }

    internal void SetWindowHandle([THandle] nint Value)
    {
        // The wrapper is created only to store a nonzero handle, so clearing a handle never
        // allocates.
        if (FHandle == null)
        {
            if (Value == default)
                return;
            FHandle = new THwndWrapper();
        }
        FHandle.Handle = Value;
    }

    [MessageMethod(646)]
    public virtual void WMIMEChar(ref TWMKey Message)
    {
        // The same split as WMChar: one-byte systems pass through the double-byte conversion, and
        // others go straight to default handling.
        if (Marshal.SystemDefaultCharSize == 1)
        {
            TWinControl_WMIMECharA(this, ref Message);
        }
        else
        {
            object LMessage = Message;
            DefaultHandler(ref LMessage);
            Message = LMessage as TWMKey;
        }
    }

    /// <summary>
    /// WM_IME_CHAR where characters are one byte: CharCode holds a double-byte character, lead byte
    /// in the high byte (a single byte when that is zero). KeyPress sees the whole character in
    /// Unicode; what it leaves goes back to the default handler in the same double-byte form.
    /// </summary>
    private static void TWinControl_WMIMECharA(TWinControl Self, ref TWMKey Message)
    {
        // A nonzero high byte is the lead byte, so CharCode 0x82A0 becomes bytes 0x82, 0xA0.
        byte[] LBytes = (Message.CharCode >> 8) != 0
            ? new byte[] { (byte)(Message.CharCode >> 8), (byte)Message.CharCode }
            : new byte[] { (byte)Message.CharCode };
        string LChars = DelphiSystem.AnsiEncoding.GetString(LBytes);
        Message.CharCode = LChars.Length > 0 ? LChars[0] : (ushort)0;
        if (!Self.DoKeyPress(ref Message))
        {
            LBytes = DelphiSystem.AnsiEncoding.GetBytes(new string((char)Message.CharCode, 1));
            // Two encoded bytes go back as lead byte in the high half and trail byte in the low
            // half, one byte goes back as is, and none gives 0.
            Message.CharCode = LBytes.Length > 1 ? (ushort)(LBytes[0] << 8 | LBytes[1])
                : LBytes.Length > 0 ? LBytes[0] : (ushort)0;
            object LMessage = Message;
            Self.DefaultHandler(ref LMessage);
            Message = LMessage as TWMKey;
        }
    }

    [return: TCaption]
    public override string GetTextPiece(int Size)
    {
        string _Result;
        string Buffer = default;
        if (WindowHandle != default)
        {
            // Size + 1 leaves room for the terminator the window writes.
            Perform(13u, Size + 1, ref Buffer, (uint)(Size + 1), true);
            _Result = Buffer;
        }
        else
            _Result = base.GetTextPiece(Size);
        return _Result;
    }

    public override int GetTextLen()
    {
        int _Result;
        string Buffer;
        // A window answers with message 14. Without one, the stored FText length is used, or 0
        // when it is null.
        if (WindowHandle != default) _Result = (int)Perform(14u, default, default);
        else if ((Buffer = FText) != null) _Result = Buffer.Length;
        else _Result = 0;
        return _Result;
    }

    public override void SetText([In, TCaption] string Value)
    {
        // Null and empty count as equal, so going from null to "" changes nothing and sends no
        // notification.
        if ((GetText() ?? "") != (Value ?? ""))
        {
            if (WindowHandle != default)
            {
                // The text is copied into unmanaged Unicode memory for message 12 and freed even
                // if the send throws.
                nint LText = Marshal.StringToHGlobalUni(Value ?? "");
                try { Perform(12u, default, LText); }
                finally { Marshal.FreeHGlobal(LText); }
            }
            else
                FText = Value;
            // CMTextChanged (45074) follows both paths.
            Perform(45074u, default, default);
        }
    }
    protected internal override void ActionChange(object Sender, bool CheckDefaults)
    {
        TCustomAction TmpAction;
        base.ActionChange(Sender, CheckDefaults);
        if (Sender is TCustomAction)
        {
            TmpAction = Sender as TCustomAction;
            // The action's help context is copied, unless CheckDefaults is set and this control
            // already has one.
            if (!CheckDefaults || HelpContext == default)
                HelpContext = TmpAction.HelpContext;
        }
    }

    protected internal void AddBiDiModeExStyle(ref uint ExStyle)
    {
        // Right-to-left reading adds ex-style 8192 and a right-hand scroll bar adds 16384.
        // Right-to-left alignment adds 4096 only for left-justified text; right-justified adds
        // nothing.
        if (UseRightToLeftReading()) ExStyle |= 8192u;
        if (UseRightToLeftScrollBar()) ExStyle |= 16384u;
        if (UseRightToLeftAlignment())
            if (GetControlsAlignment() == TAlignment.taLeftJustify)
                ExStyle |= 4096u;
            else if (GetControlsAlignment() == TAlignment.taRightJustify) ExStyle |= 0u;
    }

    protected internal override void AssignTo(MarshalByRefObject Dest)
    {
        base.AssignTo(Dest);
        // The action gets this control's help context.
        if (Dest is TCustomAction) (Dest as TCustomAction).HelpContext = HelpContext;
    }
    protected internal virtual void AdjustClientRect(ref TRect Rect)
    {
        // Padding shrinks the rectangle children are laid out in. A 200 by 100 rect with padding 5
        // all round becomes (5, 5, 195, 95).
        Rect.Left = Rect.Left + (int)(uint)Padding.Left;
        Rect.Top = Rect.Top + (int)(uint)Padding.Top;
        Rect.Right = Rect.Right - (int)(uint)Padding.Right;
        Rect.Bottom = Rect.Bottom - (int)(uint)Padding.Bottom;
    }

    protected internal override void AdjustSize()
    {
        // Only with a window and outside loading: the window is set to Width and Height, keeping
        // its place, and the parent is asked to realign.
        if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0 && HandleAllocated())
        {
            Windows.SetWindowPos(Handle, default, 0, 0, Width, Height, 2 | 16 | 4);
            RequestAlign();
        }
    }
    /// <summary>
    /// Lays out the children in the client area, AControl being the one that changed (null for
    /// all). Nothing happens without a window or while the control is being destroyed. While
    /// alignment is disabled the request is only marked with csAlignmentNeeded, and EnableAlign
    /// realigns once the count is back to zero.
    /// </summary>
    protected internal void AlignControl(TControl AControl)
    {
        TRect Rect;
        if (!HandleAllocated() || (TComponentHelper.get_ComponentState(this) & TComponentState.csDestroying) != 0)
            return;
        if (FAlignLevel != 0) ControlState = ControlState | TControlState.csAlignmentNeeded;
        else
        {
            // Alignment is disabled during the pass, so any AlignControl call caused by moving
            // children only sets csAlignmentNeeded. That flag is cleared before EnableAlign, so
            // such calls do not start another pass.
            DisableAlign();
            try
            {
                Rect = GetClientRect();
                AlignControls(AControl, ref Rect);
            }
            finally
            {
                ControlState = ControlState & ~TControlState.csAlignmentNeeded;
                EnableAlign();
            }
        }
    }
    protected internal virtual void AlignControls(TControl AControl,
        ref TRect Rect)
    {
        ControlAlignState AlignState = default;
        AlignState.AControl = AControl;
        // The dock manager's bounds are reset before the layout changes them.
        if (FDockSite && FUseDockManager && FDockManager != null) FDockManager.ResetBounds(false);
        // Skipped when every child is unaligned with default anchors. AdjustSize still runs.
        if (AlignWork(this))
        {
            AdjustClientRect(ref Rect);
            AlignState.AlignList = new TList();
            try
            {
                // Each alignment takes its strip from the shrinking Rect in this order. In a 300
                // by 200 client, a top child 40 high gets (0,0,300,40), a left child 60 wide gets
                // (0,40,60,200), and a client child gets (60,40,300,200).
                DoAlign(ref Rect, this, ref AlignState, TAlign.alTop);
                DoAlign(ref Rect, this, ref AlignState, TAlign.alBottom);
                DoAlign(ref Rect, this, ref AlignState, TAlign.alLeft);
                DoAlign(ref Rect, this, ref AlignState, TAlign.alRight);
                DoAlign(ref Rect, this, ref AlignState, TAlign.alClient);
                DoAlign(ref Rect, this, ref AlignState, TAlign.alCustom);
                DoAlign(ref Rect, this, ref AlignState, TAlign.alNone);
                ControlsAligned();
            }
            finally { AlignState.AlignList.Free(); }
        }
        // A showing control resizes its window to match its bounds.
        if (Showing) AdjustSize();
    }
    protected internal void ArrangeControl(TControl AControl,
        [In] TPoint ParentSize, TAlign AAlign, TAlignInfo AAlignInfo, ref TRect Rect,
        [DefaultParameterValue(false)] bool UpdateAnchorOrigin)
    {
        int NewLeft, NewWidth;
        int NewHeight, NewTop;
        // Anchor rules apply to unaligned controls and to aligned ones whose anchors differ from
        // Controls.AnchorAlign for their alignment, once the original parent size is known.
        if (AAlign == TAlign.alNone || AControl.Anchors != Controls.AnchorAlign[(int)AAlign])
        {
            if (AControl.FOriginalParentSize.X != 0 && AControl.FOriginalParentSize.Y != 0)
            {
                NewLeft = AControl.Margins.ControlLeft;
                NewTop = AControl.Margins.ControlTop;
                NewWidth = AControl.Margins.ControlWidth;
                NewHeight = AControl.Margins.ControlHeight;
                // Both horizontal anchors stretch the width, right only keeps the right gap, and
                // neither centres proportionally. With an original parent width 300, a new width
                // 400 and FAnchorRules.X 250, both anchors give a width of 350, and centring with
                // a rule of 150 gives a left of 200 minus half the width.
                if ((AControl.Anchors & TAnchors.akRight) != 0)
                    if ((AControl.Anchors & TAnchors.akLeft) != 0)
                        NewWidth = ParentSize.X - (AControl.FOriginalParentSize.X -
                                                   AControl.FAnchorRules.X);
                    else NewLeft = ParentSize.X - (AControl.FOriginalParentSize.X -
                                                   AControl.FAnchorRules.X);
                else if ((AControl.Anchors & TAnchors.akLeft) == 0)
                    NewLeft = Windows.MulDiv(AControl.FAnchorRules.X, ParentSize.X,
                                  AControl.FOriginalParentSize.X) - NewWidth / 2;
                // The vertical axis follows the same rules with top and bottom anchors and
                // FAnchorRules.Y.
                if ((AControl.Anchors & TAnchors.akBottom) != 0)
                    if ((AControl.Anchors & TAnchors.akTop) != 0)
                        NewHeight = ParentSize.Y - (AControl.FOriginalParentSize.Y -
                                                    AControl.FAnchorRules.Y);
                    else NewTop = ParentSize.Y - (AControl.FOriginalParentSize.Y -
                                                  AControl.FAnchorRules.Y);
                else if ((AControl.Anchors & TAnchors.akTop) == 0)
                    NewTop = Windows.MulDiv(AControl.FAnchorRules.Y, ParentSize.Y,
                                 AControl.FOriginalParentSize.Y) - NewHeight / 2;
                // UpdateAnchorOrigin re-centres the position from FAnchorOrigin for each axis that
                // has any anchor set.
                if (UpdateAnchorOrigin)
                {
                    if ((AControl.Anchors & (TAnchors.akLeft | TAnchors.akRight)) != 0)
                        NewLeft = Windows.MulDiv(AControl.FAnchorOrigin.X,
                                      ParentSize.X, AControl.FOriginalParentSize.X) -
                                  NewWidth / 2;
                    if ((AControl.Anchors & (TAnchors.akTop | TAnchors.akBottom)) != 0)
                        NewTop = Windows.MulDiv(AControl.FAnchorOrigin.Y,
                                     ParentSize.Y, AControl.FOriginalParentSize.Y) -
                                 NewHeight / 2;
                }
                AControl.Margins.SetControlBounds(NewLeft, NewTop, NewWidth, NewHeight, true);
            }
            // An unaligned control is finished after its anchors are applied.
            if (AAlign == TAlign.alNone)
            {
                return;
            }
        }
        NewWidth = Rect.Right - Rect.Left;
        // Width comes from Rect only when it is not negative and the alignment passes this
        // enum-order test; otherwise the control keeps its own width. Height works the same way
        // below.
        if (NewWidth >= 0 && (AAlign < TAlign.alLeft || AAlign >= TAlign.alClient &&
            AAlign != TAlign.alCustom)) {} else NewWidth = AControl.Margins.ControlWidth;
        NewHeight = Rect.Bottom - Rect.Top;
        if (NewHeight >= 0 && (AAlign < TAlign.alTop || AAlign >= TAlign.alLeft &&
            AAlign != TAlign.alCustom)) {} else NewHeight = AControl.Margins.ControlHeight;
        NewLeft = Rect.Left;
        NewTop = Rect.Top;
        switch (AAlign)
        {
            // A top or left child takes its strip from the start of Rect. A bottom or right child
            // takes it from the end and is placed at the new edge.
            case TAlign.alTop:
                Rect.Top = Rect.Top + NewHeight;
                break;
            case TAlign.alBottom:
                Rect.Bottom = Rect.Bottom - NewHeight;
                NewTop = Rect.Bottom;
                break;
            case TAlign.alLeft:
                Rect.Left = Rect.Left + NewWidth;
                break;
            case TAlign.alRight:
                Rect.Right = Rect.Right - NewWidth;
                NewLeft = Rect.Right;
                break;
            case TAlign.alCustom:
                NewLeft = AControl.Left;
                NewTop = AControl.Top;
                // Custom alignment starts at the current position and lets the OnAlignPosition
                // handler move it, resize it, and change Rect.
                CustomAlignPosition(AControl, ref NewLeft, ref NewTop,
                    ref NewWidth, ref NewHeight, ref Rect, AAlignInfo);
                break;
            case TAlign.alNone: break;
        }
        AControl.Margins.SetControlBounds(NewLeft, NewTop, NewWidth, NewHeight, true);
        // A control may not take the size it was given, for example because of constraints. If a
        // top child asked for 40 ends up 30, Rect.Top moves back by 10, so the next child starts
        // right below it.
        if (AControl.Margins.ControlWidth != NewWidth || AControl.Margins.ControlHeight != NewHeight)
            switch (AAlign)
            {
                case TAlign.alTop:
                    Rect.Top = Rect.Top - (NewHeight - AControl.Margins.ControlHeight);
                    break;
                case TAlign.alBottom:
                    Rect.Bottom = Rect.Bottom + (NewHeight - AControl.Margins.ControlHeight);
                    break;
                case TAlign.alLeft:
                    Rect.Left = Rect.Left - (NewWidth - AControl.Margins.ControlWidth);
                    break;
                case TAlign.alRight:
                    Rect.Right = Rect.Right + (NewWidth - AControl.Margins.ControlWidth);
                    break;
                case TAlign.alClient:
                    Rect.Right = Rect.Right + (NewWidth - AControl.Margins.ControlWidth);
                    Rect.Bottom = Rect.Bottom + (NewHeight - AControl.Margins.ControlHeight);
                    break;
            }
    }

    protected internal override bool CanResize(ref int NewWidth, ref int NewHeight) =>
        base.CanResize(ref NewWidth, ref NewHeight);

    protected internal override void ChangeScale(int M, int D)
    {
        DisableAlign();
        try
        {
            ScaleControls(M, D);
            // During reading, a loaded design size is scaled too, so anchor origins match the
            // scaled children. MulDiv(400, 120, 96) gives 500.
            if (M != D && (TComponentHelper.get_ComponentState(this) & TComponentState.csReading) != 0
                       && (ScalingFlags & TScalingFlags.sfDesignSize) != 0)
            {
                FDesignSize.X = Windows.MulDiv(FDesignSize.X, M, D);
                FDesignSize.Y = Windows.MulDiv(FDesignSize.Y, M, D);
            }
            base.ChangeScale(M, D);
        }
        finally { EnableAlign(); }
    }

    protected internal override void ConstrainedResize(ref int MinWidth, ref int MinHeight, ref int MaxWidth, ref int MaxHeight)
    {
        // The children's limits are merged in before the base class applies them.
        CalcConstraints(ref MinWidth, ref MinHeight, ref MaxWidth, ref MaxHeight);
        base.ConstrainedResize(ref MinWidth, ref MinHeight, ref MaxWidth, ref MaxHeight);
    }

    protected internal virtual void ControlsAligned() {}
    protected internal virtual IDockManager CreateDockManager()
    {
        IDockManager Result;
        // Outside these conditions the existing manager is returned. Double buffering is turned on
        // whenever a manager results or it was already on.
        if (FDockManager == null && DockSite && UseDockManager)
            Result = Controls.DefaultDockTreeClass.Create(this) as TDockTree;
        else
            Result = FDockManager;
        if (!DoubleBuffered && Result == null)
            DoubleBuffered = false; else DoubleBuffered = true;
        return Result;
    }

    [UIPermissionAttribute(SecurityAction.InheritanceDemand, Window = UIPermissionWindow.AllWindows)]
    [UIPermissionAttribute(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
    protected internal virtual void CreateHandle()
    {
        int I, Count;
        if (WindowHandle == default)
        {
            // After creation, the window is placed behind its preceding sibling so native z-order
            // matches FWinControls. Children then take their anchor rules from the real client
            // size.
            CreateWnd();
            if (Parent != null)
                Windows.SetWindowPos(WindowHandle, Parent.PrecedingWindow(this),
                    0, 0, 0, 0, 1 | 2 | 16);
            Count = ControlCount;
            for (I = 0; I < Count; I++)
            {
                this.get_Controls(I).UpdateAnchorRules();
            }
        }
    }

    protected internal virtual void CreateParams(ref TCreateParams Params)
    {
        Params.Caption = FText;
        // Bit 0x40000000, which CreateWnd and UpdateBounds test, marks a child window. Containers
        // get extra bits, disabled controls at run time another, and TabStop adds 0x10000, the bit
        // SetTabStop flips.
        Params.Style = 0x40000000u | 0x04000000u;
        AddBiDiModeExStyle(ref Params.ExStyle);
        if ((ControlStyle & TControlStyle.csAcceptsControls) != 0)
        {
            Params.Style = Params.Style | 0x02000000u;
            Params.ExStyle = Params.ExStyle | 0x10000u;
        }
        if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0 && !Enabled)
            Params.Style = Params.Style | 0x08000000u;
        if (FTabStop) Params.Style = Params.Style | 0x10000u;
        Params.X = FLeft;
        Params.Y = FTop;
        Params.Width = FWidth;
        Params.Height = FHeight;
        // The parent control's window is created if needed. A control without one uses
        // ParentWindow, which may be zero.
        if (Parent != null) Params.WndParent = Parent.GetHandle();
        else Params.WndParent = FParentWindow;
        Params.WindowClass.style = 1u | 2u | 8u;
        Params.WindowClass.hCursor = Windows.LoadCursor(default, 32512);
        Params.WindowClass.hbrBackground = default;
        Params.WindowClass.hInstance = WinUtils.HInstance();
        Params.WindowClass.hIcon = default;
        Params.WndProc = Controls.WindowProcDelegate;
        Params.WinClassName = ClassName(DelphiSystem.GetMetaClassOf(this) as TWinControl.WinControlClass);
    }
    void IWinControl.CreateParams(ref TCreateParams Params)
    {
        CreateParams(ref Params);
    }

    [UIPermissionAttribute(SecurityAction.InheritanceDemand, Window = UIPermissionWindow.AllWindows)]
    [UIPermissionAttribute(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
    protected internal virtual void CreateWindowHandle([In] TCreateParams Params) =>
        WindowHandle = Windows.CreateWindowEx(Params.ExStyle, Params.WinClassName,
            Params.Caption, Params.Style, Params.X, Params.Y, Params.Width,
            Params.Height, Params.WndParent, default, Params.WindowClass.hInstance, Params.Param);

    [UIPermissionAttribute(SecurityAction.InheritanceDemand, Window = UIPermissionWindow.AllWindows)]
    [UIPermissionAttribute(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
    protected internal virtual void CreateWnd()
    {
        bool LResult;
        tagWNDCLASS LWndClass;
        TCreateParams Params; TWndClassInfo LTempClass;
        Params = default;
        CreateParams(ref Params);
        // The hash of the current AppDomain is added to the class name, so each domain registers
        // its own class.
        Params.WinClassName = SysUtils.Format("%s.%d", new object[] { Params.WinClassName,
            AppDomain.CurrentDomain.GetHashCode() });
        // A child-style window needs a parent. When the owner is a window control still being
        // read, its window is used; otherwise the parent-required error is raised.
        if (Params.WndParent == default && (Params.Style & 0x40000000u) != 0)
        {
            if (TComponentHelper.get_Owner(this) != null &&
                (TComponentHelper.get_ComponentState(TComponentHelper.get_Owner(this)) & TComponentState.csReading) != 0 &&
                TComponentHelper.get_Owner(this) is TWinControl)
                Params.WndParent = (TComponentHelper.get_Owner(this) as TWinControl).Handle;
            else throw EInvalidOperation.CreateFmt(
                EInvalidOperation.MetaEInvalidOperation.Instance,
                DelphiSystem.LoadTypeResString(typeof(Consts), "Borland.Vcl.Consts:SParentRequired"),
                new object[] { Name });
        }
        // CreateSubClass sets WndProc to null, so the copied class's procedure becomes the default
        // procedure.
        if (Params.WndProc != null)
        {
            FDefWndProc = Params.WndProc;
        }
        else
        {
            FDefWndProc = Controls.IntPtrToWndProc(Params.WindowClass.lpfnWndProc);
        }
        LResult = Windows.GetClassInfo(Params.WindowClass.hInstance, Params.WinClassName,
             out LTempClass) != default;
        // A class is registered only once, with InitProcDelegate as its procedure and with the
        // attributes from CreateParams.
        if (!LResult)
        {
            LWndClass = Controls.WndClassFromWndClassInfo(Params.WindowClass);
            LWndClass.lpfnWndProc = Controls.InitProcDelegate;
            LWndClass.lpszClassName = Params.WinClassName;
            if (Windows.RegisterClass(ref LWndClass) == 0)
            {
                SysUtils.RaiseLastOSError();
            }
        }
        // CreationControl is set before CreateWindowHandle, so the registered procedure can link
        // the first messages to this control.
        Controls.CreationControl = this;
        CreateWindowHandle(Params);
        if (WindowHandle == default)
        {
            SysUtils.RaiseLastOSError();
        }
        // A child window that has ID 0 gets its own handle as its ID.
        if ((Windows.GetWindowLong(WindowHandle, -16) & 0x40000000) != 0 &&
            Windows.GetWindowLong(WindowHandle, -12) == default)
            Windows.SetWindowLong(WindowHandle, -12, WindowHandle);
        // The window holds the text from now on. The fields are read back from the window, the
        // font is sent with LParam 1, and AutoSize is applied.
        FText = null;
        UpdateBounds();
        Perform(48u, FFont.Handle, 1);
        if (AutoSize) AdjustSize();
    }
    protected internal virtual bool CustomAlignInsertBefore(TControl C1, TControl C2)
    {
        // Without a handler, custom-aligned controls keep their order.
        if (FOnAlignInsertBefore != null) return FOnAlignInsertBefore(this, C1, C2);
        return false;
    }

    protected internal virtual void CustomAlignPosition(TControl Control,
        ref int NewLeft, ref int NewTop, ref int NewWidth, ref int NewHeight, ref TRect AlignRect,
        TAlignInfo AlignInfo)
    {
        if (FOnAlignPosition != null) FOnAlignPosition(this, Control, ref NewLeft,
            ref NewTop, ref NewWidth, ref NewHeight, ref AlignRect, AlignInfo);
    }

    protected internal override void DefineProperties(TFiler Filer)
    {
        FilerHolderA LRec;
        LRec.Filer = Filer;
        base.DefineProperties(LRec.Filer);
        // DesignSize is written only when DoWriteDesignSize finds it needed.
        LRec.Filer.DefineProperty("DesignSize", ReadDesignSize, WriteDesignSize,
            DoWriteDesignSize(this, ref LRec));
    }
    protected internal virtual void DestroyHandle()
    {
        int I, Count;
        ChildWindowDestroyer LData;
        if (WindowHandle != default)
        {
            // Child controls lose their windows first, then leftover native children that belong
            // to no control, and then this window.
            if (FWinControls != null)
            {
                Count = FWinControls.Count;
                for (I = 0; I < Count; I++)
                {
                    (FWinControls[I] as TWinControl).DestroyHandle();
                }
            }
            LData = new ChildWindowDestroyer();
            LData.FParent = WindowHandle;
            Windows.EnumChildWindows(WindowHandle, LData.DestroyChildWindow,
                (ControlState & TControlState.csRecreating) != 0 ? (nint)1 : default);
            DestroyWnd();
        }
    }

    protected internal virtual void DestroyWnd()
    {
        // The caption is saved before the window goes.
        if (string.IsNullOrEmpty(FText)) FText = GetText();
        Controls.FreeDeviceContexts();
        DestroyWindowHandle();
    }

    /// <summary>
    /// Destroys the native window. csDestroyingHandle is set meanwhile, so WMWindowPosChanged does
    /// not read the bounds of a window that is going. A failed call raises the last OS error.
    /// WMNCDestroy normally clears the handle; it is cleared here as well.
    /// </summary>
    protected internal virtual void DestroyWindowHandle()
    {
        ControlState = ControlState | TControlState.csDestroyingHandle;
        try
        {
            if (Windows.DestroyWindow(WindowHandle) == 0) SysUtils.RaiseLastOSError();
        }
        finally { ControlState = ControlState & ~TControlState.csDestroyingHandle; }
        // The handle is cleared even if WMNCDestroy already did it.
        WindowHandle = default;
    }

    protected internal virtual void DoAddDockClient(TControl Client, [In] TRect ARect)
    {
        // Docking here means becoming a child of this control.
        Client.Parent = this;
    }

    protected internal virtual void DockOver(TDragDockObject Source, int X,
        int Y, TDragState State, ref bool Accept)
    {
        // The dock rectangle is placed before the OnDockOver handler decides Accept.
        PositionDockRect(Source);
        DoDockOver(Source, X, Y, State, ref Accept);
    }

    protected internal virtual bool DockReplaceDockClient(TControl Client,
        TWinControl NewDockSite, TControl DropControl, TAlign ControlSide,
        TControl ReplacementClient) => false;
    protected internal virtual void DoDockOver(TDragDockObject Source,
        int X, int Y, TDragState State, ref bool Accept)
    {
        if (FOnDockOver != null) FOnDockOver(this, Source, X, Y, State, ref Accept);
    }

    protected internal virtual void DoEnter()
    {
        if (FOnEnter != null) FOnEnter(this);
    }

    protected internal virtual void DoExit()
    {
        if (FOnExit != null) FOnExit(this);
    }

    protected internal virtual void DoFlipChildren()
    {
        int I;
        TControl C;
        TList ChangedList;
        int AMargin;
        int _FControls_Count_;
        ChangedList = new TList();
        try
        {
            // Each child owned by this control's owner is mirrored inside the client width. With
            // ClientWidth 300, a child at Left 20 and Width 50 moves to 230. The moved children
            // then get message 45118.
            AMargin = ClientWidth;
            _FControls_Count_ = ControlCount;
            for (I = 0; I < _FControls_Count_; I++)
            {
                C = get_Controls(I);
                if (object.Equals(TComponentHelper.get_Owner(C), TComponentHelper.get_Owner(this)))
                {
                    ChangedList.Add(get_Controls(I));
                    C.Left = AMargin - C.Width - C.Left;
                }
            }
            _FControls_Count_ = ChangedList.Count;
            for (I = 0; I < _FControls_Count_; I++)
            {
                (ChangedList[I] as TControl).Perform(45118u, default, default);
            }
        }
        finally { ChangedList.Free(); }
    }
    protected internal bool DoKeyDown(ref TWMKey Message)
    {
        TCustomForm Form;
        TCustomForm OuterForm;
        TShiftState Shift;
        // The form found with GetParentForm(this, false) gets the key first when it has
        // KeyPreview. If that form sits inside another form with KeyPreview, the outer one gets a
        // turn too. Then KeyDown runs, unless csNoStdEvents is set.
        Form = Forms.GetParentForm(this, false);
        if (Form != null && !object.Equals(Form, this))
        {
            if (Form.KeyPreview && Form.DoKeyDown(ref Message)) return true;
            if (Form.Parent != null)
            {
                OuterForm = Forms.GetParentForm(Form, true);
                if (OuterForm != null && !object.Equals(OuterForm, Form) && OuterForm.KeyPreview
                    && OuterForm.DoKeyDown(ref Message)) return true;
            }
        }
        Shift = Forms.KeyDataToShiftState((int)Message.KeyData);
        if ((ControlStyle & TControlStyle.csNoStdEvents) == 0)
        {
            ushort LKey = Message.CharCode;
            KeyDown(ref LKey, Shift);
            Message.CharCode = LKey;
            // A handler that sets the key to 0 consumes it, and the method returns true.
            if (LKey == 0) return true;
        }
        return false;
    }
    protected internal bool DoKeyPress(ref TWMKey Message)
    {
        TCustomForm ParentForm;
        ParentForm = Forms.GetParentForm(this, true);
        // The parent form with KeyPreview handles the character first; if it consumes it, true is
        // returned. Otherwise KeyPress runs, and a result of 0 means consumed.
        if (ParentForm == null || object.Equals(ParentForm, this) || !ParentForm.KeyPreview ||
            !ParentForm.DoKeyPress(ref Message))
        {
            if ((ControlStyle & TControlStyle.csNoStdEvents) == 0)
            {
                char LKey = (char)Message.CharCode;
                KeyPress(ref LKey);
                Message.CharCode = LKey;
                if (Message.CharCode == 0) return true;
            }
            return false;
        }
        return true;
    }

    protected internal bool DoKeyUp(ref TWMKey Message)
    {
        TCustomForm ParentForm;
        TShiftState Shift;
        ParentForm = Forms.GetParentForm(this, true);
        // The same order as DoKeyPress: form preview, then KeyUp, with 0 meaning consumed.
        if (ParentForm == null || object.Equals(ParentForm, this) || !ParentForm.KeyPreview ||
            !ParentForm.DoKeyUp(ref Message))
        {
            Shift = Forms.KeyDataToShiftState((int)Message.KeyData);
            if ((ControlStyle & TControlStyle.csNoStdEvents) == 0)
            {
                ushort LKey = Message.CharCode;
                KeyUp(ref LKey, Shift);
                Message.CharCode = LKey;
                if (LKey == 0) return true;
            }
            return false;
        }
        return true;
    }

    protected internal virtual void DoRemoveDockClient(TControl Client) {}

    protected internal virtual bool DoUnDock(TWinControl NewTarget,
        TControl Client)
    {
        bool Result = true;
        // The OnUnDock handler can veto; only an allowed undock reaches UndockClient.
        if (FOnUnDock != null) FOnUnDock(this, Client, NewTarget, ref Result);
        if (Result) Result = UndockClient(NewTarget, Client);
        return Result;
    }

    protected internal TWinControl FindNextControl(TWinControl CurControl,
        bool GoForward, bool CheckTabStop, bool CheckParent)
    {
        int I;
        TList TabOrderList;
        TWinControl Result = null;
        TabOrderList = new TList();
        try
        {
            GetTabOrderList(TabOrderList);
            if (TabOrderList.Count > 0)
            {
                // When CurControl is not in the list, the search starts just before the first
                // entry when going forward, or just after the last when going back.
                var StartIndex = TabOrderList.IndexOf(CurControl);
                if (StartIndex == -1)
                    if (GoForward) StartIndex = TabOrderList.Count - 1;
                    else StartIndex = 0;
                I = StartIndex;
                // The search wraps around once. With A, B, C and current B going forward, it
                // checks C, A, then B itself last, and stops at the first control that passes the
                // checks.
                do
                {
                    if (GoForward)
                    {
                        I++;
                        if (I == TabOrderList.Count) I = 0;
                    }
                    else
                    {
                        if (I == 0) I = TabOrderList.Count;
                        I--;
                    }
                    CurControl = TabOrderList[I] as TWinControl;
                    if (CurControl.CanFocus())
                        if (!CheckTabStop || CurControl.TabStop)
                            if (!CheckParent || object.Equals(CurControl.Parent, this))
                                Result = CurControl;
                } while (Result == null && I != StartIndex);
            }
        }
        finally { TabOrderList.Free(); }
        return Result;
    }
    protected internal void FixupTabList()
    {
        int TabOrder;
        int I;
        TWinControl Control;
        TList TabOrderList;
        int _FWinControls_Count_;
        if (FWinControls != null)
        {
            TabOrderList = new TList();
            try
            {
                _FWinControls_Count_ = FWinControls.Count;
                // Slots are sized to the number of windowed children. Each child goes to the slot
                // of its stored order; out-of-range orders are skipped, and with duplicates the
                // later child wins.
                TabOrderList.Count = _FWinControls_Count_;
                for (I = 0; I < _FWinControls_Count_; I++)
                {
                    Control = FWinControls[I] as TWinControl;
                    TabOrder = Control.FTabOrder;
                    if (TabOrder >= 0 && TabOrder < _FWinControls_Count_)
                        TabOrderList[TabOrder] = Control;
                }
                for (I = 0; I < _FWinControls_Count_; I++)
                {
                    Control = TabOrderList[I] as TWinControl;
                    // Moving the filled slots in index order gives stored orders 2, 0, 1 their
                    // places. Empty slots are skipped.
                    Control?.UpdateTabOrder((TTabOrder)(short)I);
                }
            }
            finally { TabOrderList.Free(); }
        }
    }

    [return: Borland.Delphi.TAliasType(typeof(TControlActionLink.MetaTControlActionLink))]
    protected internal override TControlActionLink.MetaTControlActionLink GetActionLinkClass() => TWinControlActionLink.MetaTWinControlActionLink.Instance;
    protected internal override TPoint GetClientOrigin()
    {
        TPoint Result;
        Result.X = 0;
        Result.Y = 0;
        // The client origin in screen coordinates. Reading Handle creates the window if needed.
        Windows.ClientToScreen(Handle, ref Result);
        return Result;
    }
    protected internal override TRect GetClientRect()
    {
        TRect Result;
        Windows.GetClientRect(Handle, out Result);
        return Result;
    }

    protected internal virtual TRect GetControlExtents()
    {
        TControl LControl;
        int I, Count;
        // Starts with an impossible rect (left and top at int.MaxValue), so with no visible
        // children Left stays larger than Right.
        TRect Result = Types.Rect(int.MaxValue, int.MaxValue, 0, 0);
        Count = ControlCount;
        for (I = 0; I < Count; I++)
        {
            LControl = get_Controls(I);
            if (LControl.Visible || (TComponentHelper.get_ComponentState(LControl) & TComponentState.csDesigning) != 0 &&
                (LControl.ControlStyle & TControlStyle.csNoDesignVisible) == 0)
            {
                if (LControl.Margins.ControlLeft < Result.Left)
                    Result.Left = LControl.Margins.ControlLeft;
                if (LControl.Margins.ControlTop < Result.Top)
                    Result.Top = LControl.Margins.ControlTop;
                if (LControl.Margins.ControlLeft + LControl.Margins.ControlWidth > Result.Right)
                    Result.Right = LControl.Margins.ControlLeft + LControl.Margins.ControlWidth;
                if (LControl.Margins.ControlTop + LControl.Margins.ControlHeight > Result.Bottom)
                    Result.Bottom = LControl.Margins.ControlTop + LControl.Margins.ControlHeight;
            }
        }
        return Result;
    }

    [return: THandle]
    protected internal override nint GetDeviceContext(
        [THandle] ref nint WindowHandle)
    {
        nint _Result;
        THwndWrapper TempWindowHandle = default;
        // The handle-based overload forwards to the wrapper overload and hands back the plain
        // handle.
        _Result = GetDeviceContext(ref TempWindowHandle);
        WindowHandle = TempWindowHandle.Handle;
        return _Result;
    }

    [return: THandle]
    protected internal nint GetParentHandle()
    {
        if (Parent != null) return Parent.Handle;
        else return ParentWindow;
    }
    protected internal virtual void GetSiteInfo(TControl Client,
        ref TRect InfluenceRect, TPoint MousePos, ref bool CanDock)
    {
        // The docking influence area is the window rect grown by 10 on each side, before the
        // OnGetSiteInfo handler can change it.
        Windows.GetWindowRect(Handle, out InfluenceRect);
        Windows.InflateRect(ref InfluenceRect, 10, 10);
        if (FOnGetSiteInfo != null) FOnGetSiteInfo(this, Client, ref InfluenceRect, MousePos, ref CanDock);
    }

    [return: THandle]
    protected internal nint GetTopParentHandle()
    {
        TWinControl Result;
        nint Result_;
        Result = this;
        while (Result.Parent != null) Result = Result.Parent;
        Result_ = Result.ParentWindow;
        if (Result_ == default) Result_ = Result.Handle;
        return Result_;
    }

    protected internal void InvalidateDockHostSite(bool FocusLost)
    {
        TControl DockSite;
        TWinControl ParentWinControl;
        DockSite = this;
        ParentWinControl = Parent;
        // Climbs until a control hosted on a dock site is found, or the top is reached.
        while (DockSite.HostDockSite == null && ParentWinControl != null)
        {
            DockSite = ParentWinControl;
            ParentWinControl = ParentWinControl.Parent;
        }
        if (DockSite != null)
        {
            // A GCHandle passes this control through a native-sized value during the send and is
            // freed right after.
            System.Runtime.InteropServices.GCHandle Pointer = System.Runtime.InteropServices.GCHandle.Alloc(this);
            try
            {
                DockSite.SendDockNotification(45382u, (nint)Pointer, FocusLost ? 1 : 0);
            }
            finally { Pointer.Free(); }
        }
    }

    protected internal bool IsControlMouseMsg(ref TWMMouse Message)
    {
        TControl Control;
        bool Result;
        TPoint P;
        TPoint MousePos;
        // During capture, only a capture control that is a direct child of this control gets the
        // message. Otherwise the graphic child under the point does.
        if (Windows.GetCapture() == Handle)
            if (Controls.CaptureControl != null && object.Equals(Controls.CaptureControl.Parent, this))
                Control = Controls.CaptureControl; else Control = null;
        else
        {
            MousePos.X = Message.Pos.X;
            MousePos.Y = Message.Pos.Y;
            Control = ControlAtPos(MousePos, false, false, false);
        }
        Result = false;
        if (Control != null)
        {
            // The point is moved into the child's coordinates before the message is passed on, and
            // the result is kept.
            P.X = Message.XPos - Control.Left;
            P.Y = Message.YPos - Control.Top;
            Message.Result = Control.Perform(Message.Msg, Message.Keys,
                WinUtils.PointToLParam(P));
            Result = true;
        }
        return Result;
    }
    protected internal bool IsControlActivateMsg(ref TWMMouseActivate Message,
        [DefaultParameterValue(null)] TControl Control)
    {
        TMouseActivateRec MouseActivateRec = default;
        TCMMouseActivate CMMouseActivateMessage;
        TPoint Mouse;
        TPoint MessagePos;
        byte[] LKeyS = new byte[256];
        // The mouse point comes from the last message's position, taken into client coordinates.
        // Without a given control, the graphic child under it is used.
        TSmallPoint P = Types.SmallPoint(Windows.GetMessagePos());
        MessagePos.X = P.X;
        MessagePos.Y = P.Y;
        Mouse = ScreenToClient(MessagePos);
        if (Control == null) Control = ControlAtPos(Mouse, false, false, false);
        if (Control != null)
        {
            if (!object.Equals(Control, this))
            {
                MouseActivateRec.MousePos.X = Mouse.X - Control.Left;
                MouseActivateRec.MousePos.Y = Mouse.Y - Control.Top;
            }
            else MouseActivateRec.MousePos = Mouse;
            MouseActivateRec.HitTest = Message.HitTestCode;
            MouseActivateRec.TopLevel = Message.TopLevel;
            // Right and middle buttons are found from the mouse message number; everything else
            // counts as left.
            switch (Message.MouseMsg)
            {
                case 164:
                case 165:
                case 516:
                case 517:
                    MouseActivateRec.Button = TMouseButton.mbRight;
                    break;
                case 167:
                case 168:
                case 519:
                case 520:
                    MouseActivateRec.Button = TMouseButton.mbMiddle;
                    break;
                default:
                    MouseActivateRec.Button = TMouseButton.mbLeft;
                    break;
            }
            Windows.GetKeyboardState(LKeyS);
            MouseActivateRec.ShiftState = Forms.KeyboardStateToShiftState(LKeyS);
            CMMouseActivateMessage = new TCMMouseActivate();
            CMMouseActivateMessage.Msg = 45131u;
            CMMouseActivateMessage.MouseActivateRec = MouseActivateRec;
            // The chosen control gets CMMouseActivate (45131), and its answer becomes the result.
            Message.Result = Control.Perform(45131u, (TCMObjectMsg)CMMouseActivateMessage);
            return true;
        }
        else return false;
    }
    protected internal virtual bool IsQualifyingSite([In] TControl Client) =>
        object.Equals(Client.HostDockSite, this) && VisibleDockClientCount <= 1 ? false : true;
    protected internal virtual void KeyDown(ref ushort Key, TShiftState Shift)
    {
        if (FOnKeyDown != null) FOnKeyDown(this, ref Key, Shift);
    }

    protected internal virtual void KeyUp(ref ushort Key, TShiftState Shift)
    {
        if (FOnKeyUp != null) FOnKeyUp(this, ref Key, Shift);
    }

    protected internal virtual void KeyPress(ref char Key)
    {
        if (FOnKeyPress != null) FOnKeyPress(this, ref Key);
    }

    protected internal void MainWndProc(ref TMessage Message)
    {
        // The entry point for native messages, wired through the object instance in the
        // constructor. Cached DCs are freed after every message, and exceptions go to
        // Application.HandleException instead of leaving the native call.
        try
        {
            try
            {
                get_WindowProc().Invoke(ref Message);
            }
            finally
            {
                Controls.FreeDeviceContexts();
                Graphics.FreeMemoryContexts();
            }
        }
        catch (Exception E)
        {
            // DelphiSystem.CurrentException holds the exception, unwrapped from RuntimeWrappedException, while
            // HandleException runs, and is cleared afterwards.
            DelphiSystem.CurrentException = E is System.Runtime.CompilerServices.RuntimeWrappedException ? (E as System.Runtime.CompilerServices.RuntimeWrappedException).WrappedException : E;
            Forms.Application.HandleException(this);
            DelphiSystem.CurrentException = null;
        }
    }

    protected internal override void Notification(System.ComponentModel.Component AComponent, TOperation Operation)
    {
        base.Notification(AComponent, Operation);
        // Pairs with the FreeNotification in WndProc, so a freed child never remains as the
        // tracked mouse control.
        if (object.Equals(AComponent, FMouseControl) && Operation == TOperation.opRemove)
            FMouseControl = null;
    }

    protected internal void NotifyControls(ushort Msg)
    {
        TMessage LMessage;
        object LMessage1;
        // A parameterless message is broadcast, so children stop at the first one that answers.
        LMessage = new TMessage((uint)Msg, default, default);
        LMessage1 = LMessage;
        Broadcast(ref LMessage1);
        LMessage = LMessage1 as TMessage;
    }

    protected internal void PaintHandler(ref TWMPaint Message)
    {
        TControl Control;
        int I;
        nint DC;
        tagPAINTSTRUCT PS = default;
        int CtlCount;
        int SaveIndex;
        PS.__Initialize__();
        DC = Message.DC;
        // With no DC supplied, BeginPaint is used, and EndPaint is called only in that case.
        if (DC == default) DC = Windows.BeginPaint(Handle, out PS);
        try
        {
            // Without graphic children the window paints directly.
            if (FControls == null) PaintWindow(DC);
            else
            {
                SaveIndex = Windows.SaveDC(DC);
                try
                {
                    // CtlCount starts at 2 so that PaintWindow runs when nothing is excluded.
                    // Visible opaque graphic children are cut out of the clip region so the window
                    // does not paint under them; a return of 1 from ExcludeClipRect stops the loop
                    // and skips PaintWindow.
                    CtlCount = 2;
                    int _FControls_Count_ = FControls.Count;
                    for (I = 0; I < _FControls_Count_; I++)
                    {
                        Control = FControls[I] as TControl;
                        bool Designing = (TComponentHelper.get_ComponentState(Control) & TComponentState.csDesigning) != 0;
                        if (Control.Visible && (!Designing || (Control.ControlState & TControlState.csDesignerHide) == 0) ||
                            Designing && (Control.ControlState & TControlState.csDesignerHide) == 0 &&
                            (Control.ControlStyle & TControlStyle.csNoDesignVisible) == 0)
                            if ((Control.ControlStyle & TControlStyle.csOpaque) != 0)
                            {
                                CtlCount = Windows.ExcludeClipRect(DC, Control.Left, Control.Top,
                                    (Control.Left + Control.Width), (Control.Top + Control.Height));
                                if (CtlCount == 1)
                                {
                                    break;
                                }
                            }
                    }
                    if (CtlCount != 1)
                        PaintWindow(DC);
                }
                finally { Windows.RestoreDC(DC, SaveIndex); }
            }
            // Graphic children are painted last, over the window contents.
            PaintControls(DC, null);
        }
        finally
        {
            if (Message.DC == default) Windows.EndPaint(Handle, ref PS);
        }
    }

    /// <summary>
    /// Paints the graphic children into DC in list order, starting at First (at the first child
    /// when First is null or not a child). Each paints with the origin at its own corner and is
    /// clipped to its size; hidden ones are skipped by the same rule as in PaintHandler. A dock
    /// site with a dock manager lets the manager paint over them last.
    /// </summary>
    protected internal void PaintControls([THandle] nint DC, TControl First)
    {
        int I, Count, SaveIndex;
        TControl Control;
        if (FControls != null)
        {
            I = 0;
            if (First != null)
            {
                I = FControls.IndexOf(First);
                if (I < 0) I = 0;
            }
            Count = FControls.Count;
            for (; I < Count; I++)
            {
                Control = FControls[I] as TControl;
                bool Designing = (TComponentHelper.get_ComponentState(Control) & TComponentState.csDesigning) != 0;
                if (Control.Visible && (!Designing || (Control.ControlState & TControlState.csDesignerHide) == 0) ||
                    Designing && (Control.ControlState & TControlState.csDesignerHide) == 0 &&
                    (Control.ControlStyle & TControlStyle.csNoDesignVisible) == 0)
                {
                    SaveIndex = Windows.SaveDC(DC);
                    try
                    {
                        // Each child paints with its own top-left as the origin and is clipped to
                        // its size; the DC state is restored after each one.
                        Controls.MoveWindowOrg(DC, Control.Left, Control.Top);
                        Windows.IntersectClipRect(DC, 0, 0, Control.Width, Control.Height);
                        Control.Perform(15u, DC, default);
                    }
                    finally { Windows.RestoreDC(DC, SaveIndex); }
                }
            }
        }
        // The dock manager paints over everything else.
        if (FDockSite && FUseDockManager && FDockManager != null) FDockManager.PaintSite(DC);
    }

    protected internal virtual void PaintWindow([THandle] nint DC)
    {
        TMessage LMessage;
        object LMessage1;
        LMessage = new TMessage(15u, DC, default);
        LMessage1 = LMessage;
        // The window's own procedure paints into the given DC.
        DefaultHandler(ref LMessage1);
        LMessage = LMessage1 as TMessage;
    }

    protected internal override bool PaletteChanged(bool Foreground)
    {
        int I;
        bool Result = base.PaletteChanged(Foreground);
        if (Visible)
        {
            // Children are asked last to first. For a foreground change, the loop stops as soon as
            // one realized a palette.
            for (I = ControlCount - 1; I >= 0; I--)
            {
                if (Foreground && Result) break;
                Result = get_Controls(I).PaletteChanged(Foreground) || Result;
            }
        }
        return Result;
    }

    protected internal override void ReadState(TReader Reader)
    {
        // Alignment waits until the whole state is loaded. Tab order, inherited Ctl3D and showing
        // state are fixed after that.
        DisableAlign();
        try
        {
            base.ReadState(Reader);
        }
        finally { EnableAlign(); }
        FixupTabList();
        if (FParent != null) Perform(45073u, default, default);
        UpdateControlState();
    }

    [UIPermissionAttribute(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
    protected internal void RecreateWnd()
    {
        // Only an existing window is recreated, through CMRecreateWnd.
        if (WindowHandle != default) Perform(45107u, default, default);
    }
    protected internal virtual void ReloadDockedControl([In] string AControlName,
        ref TControl AControl) => AControl = TComponentHelper.FindComponent(TComponentHelper.get_Owner(this), AControlName) as TControl;

    protected internal void ResetIme()
    {
        // In Far East locales, a non-default IME name switches back to the default keyboard
        // layout, and an imDisable mode turns the IME back on.
        if (SysUtils.SysLocale.FarEast)
        {
            if (!string.IsNullOrEmpty(FImeName))

                // Restore default IME?
                if (SysUtils.WideCompareText(FImeName, Forms.Screen.DefaultIme) != 0)
                    Windows.ActivateKeyboardLayout(Forms.Screen.DefaultKbLayout, 1);
            // Enable the default Windows IME
            if (FImeMode == TImeMode.imDisable) Controls.Win32NLSEnableIME(Handle, true);
        }
    }
    protected internal bool ResetImeComposition(uint Action)
    {
        bool Result = false;
        nint ImeContext;
        // Only while a composition is open. The open IME context gets notification 21 with Action,
        // and the call's result is returned.
        if (FInImeComposition)
        {
            ImeContext = Controls.Imm32GetContext(Handle);
            if (ImeContext != default)
            {
                Result = Controls.Imm32NotifyIME(ImeContext, 21u, Action, 0u);
                Controls.Imm32ReleaseContext(Handle, ImeContext);
            }
        }
        return Result;
    }

    protected internal void ScaleControls(int M, int D)
    {
        int I;
        int _ControlCount_;
        _ControlCount_ = ControlCount;
        // Each child scales itself with the same factors.
        for (I = 0; I < _ControlCount_; I++)
        {
            get_Controls(I).ChangeScale(M, D);
        }
    }

    protected internal void SelectFirst()
    {
        TCustomForm ParentForm;
        TWinControl First;
        ParentForm = Forms.GetParentForm(this, true);
        if (ParentForm != null)
        {
            // Prefers the first tab stop; if there is none, the first control that can take focus.
            First = FindNextControl(null, true, true, false);
            if (First == null) First = FindNextControl(null, true, false, false);
            if (First != null) ParentForm.ActiveControl = First;
        }
    }

    protected internal void SelectNext(TWinControl CurControl,
        bool GoForward, bool CheckTabStop)
    {
        // A search without tab stops accepts direct children only.
        CurControl = FindNextControl(CurControl, GoForward, CheckTabStop, !CheckTabStop);
        if (CurControl != null) CurControl.SetFocus();
    }
    void IWinControl.SelectNext(TWinControl CurControl, bool GoForward, bool CheckTabStop)
    {
        this.SelectNext(CurControl, GoForward, CheckTabStop);
    }

    protected internal override void SetChildOrder(System.ComponentModel.Component Child, int Order)
    {
        // Windowed children use this class's version, which also moves native windows.
        if (Child is TWinControl) (Child as TWinControl).SetZOrderPosition(Order);
        else if (Child is TControl) (Child as TControl).SetZOrderPosition(Order);
    }

    protected internal void SetIme()
    {
        int I;
        nint Keyboard;
        if (SysUtils.SysLocale.FarEast)
        {
            // In Far East locales, a named IME that differs from the default and is installed (or
            // the default layout when the mode is imDontCare) is activated, then the IME mode is
            // applied.
            if (!string.IsNullOrEmpty(FImeName))
                // Set FarEast IME
                if (SysUtils.WideCompareText(FImeName, Forms.Screen.DefaultIme) != 0 &&
                    Forms.Screen.Imes.Count != 0)
                {
                    Keyboard = Forms.Screen.DefaultKbLayout;
                    if (FImeMode != TImeMode.imDontCare)
                    {
                        I = Forms.Screen.Imes.IndexOf(FImeName);
                        if (I >= 0) Keyboard = (nint)Forms.Screen.Imes.get_Objects(I);
                    }
                    Windows.ActivateKeyboardLayout(Keyboard, 1);
                }
            Controls.SetImeMode(Handle, FImeMode);
        }
    }
    protected internal bool SetImeCompositionWindow(TFont Font,
        int XPos, int YPos)
    {
        bool Result = false;
        nint ImeContext;
        tagCOMPOSITIONFORM CompForm = default;
        tagLOGFONT LFont;
        ImeContext = Controls.Imm32GetContext(Handle);
        if (ImeContext != default)
        {
            // Puts the composition window at XPos, YPos and, when a font is given, uses that font.
            CompForm.dwStyle = 2u;
            CompForm.ptCurrentPos.X = XPos;
            CompForm.ptCurrentPos.Y = YPos;
            Controls.Imm32SetCompositionWindow(ImeContext, CompForm);
            if (Font != null)
            {
                Windows.GetObject(Font.Handle, Marshal.SizeOf(typeof(tagLOGFONT)), out LFont);
                Controls.Imm32SetCompositionFont(ImeContext, ref LFont);
            }
            Controls.Imm32ReleaseContext(Handle, ImeContext);
            Result = true;
        }
        return Result;
    }
    protected internal override void SetParent(TWinControl AParent)
    {
        bool StoreRecreatingFlag;
        // With an existing window that is not already being recreated, the flag is raised during
        // the parent change and lowered afterwards.
        if (!HandleAllocated() || (ControlState & TControlState.csRecreating) != 0) StoreRecreatingFlag = false;
        else StoreRecreatingFlag = true;
        if (StoreRecreatingFlag)
            UpdateRecreatingFlag(true);
        try
        {
            base.SetParent(AParent);
        }
        finally
        {
            if (StoreRecreatingFlag)
                UpdateRecreatingFlag(false);
        }
    }

    protected internal virtual void SetParentBackground(bool Value)
    {
        if (ParentBackground != Value)
        {
            // The style bit follows the value, and the control repaints.
            if (Value)
                ControlStyle = ControlStyle | TControlStyle.csParentBackground;
            else
                ControlStyle = (TControlStyle)(uint)((int)(uint)ControlStyle & ~262144);
            Invalidate();
        }
    }

    [UIPermissionAttribute(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
    protected internal override void SetZOrder(bool TopMost)
    {
        int Position;
        if (FParent != null)
        {
            // The position is given in combined index space, so the number of graphic children is
            // added. A control without a parent control uses the WindowPlacementTable entry.
            if (TopMost) Position = FParent.FWinControls.Count - 1;
            else Position = 0;
            int LParentPosition = default;
            if (FParent.FControls != null)
            {
                LParentPosition = FParent.FControls.Count;
            }
            SetZOrderPosition(LParentPosition + Position);
        }
        else if (WindowHandle != default)
            Windows.SetWindowPos(WindowHandle, (nint)WindowPlacementTable.WindowPos[TopMost ? 1 : 0], 0, 0, 0,
                0, 2 | 1);
    }
    protected internal virtual void ShowControl(TControl AControl)
    {
        // Asks the parents in turn to show this control.
        if (Parent != null) Parent.ShowControl(this);
    }

    protected internal void UpdateBounds()
    {
        nint LParent;
        TRect LRect;
        tagWINDOWPLACEMENT WindowPlacement = default;
        // A minimized window reports its normal position.
        if (Windows.IsIconic(WindowHandle) != default)
        {
            WindowPlacement.length = (uint)Marshal.SizeOf(typeof(tagWINDOWPLACEMENT));
            Windows.GetWindowPlacement(WindowHandle, out WindowPlacement);
            LRect = WindowPlacement.rcNormalPosition;
        }
        else
            Windows.GetWindowRect(WindowHandle, out LRect);
        // A child window's rect is turned into its parent's client coordinates. Screen (110,220)
        // to (210,260) under a parent whose client starts at (100,200) gives Left 10, Top 20,
        // Width 100, Height 40.
        if ((Windows.GetWindowLong(WindowHandle, -16) & 0x40000000) != 0)
        {
            LParent = Windows.GetWindowLong(WindowHandle, -8);
            if (LParent != default)
            {
                TPoint LTempPoint;
                LTempPoint = LRect.TopLeft;
                Windows.ScreenToClient(LParent, ref LTempPoint);
                LRect.TopLeft = LTempPoint;
                LTempPoint = LRect.BottomRight;
                Windows.ScreenToClient(LParent, ref LTempPoint);
                LRect.BottomRight = LTempPoint;
            }
        }
        FLeft = LRect.Left;
        FTop = LRect.Top;
        FWidth = LRect.Right - LRect.Left;
        FHeight = LRect.Bottom - LRect.Top;
        UpdateAnchorRules();
    }
    protected internal virtual void UpdateControlOriginalParentSize(
        TControl AControl, ref TPoint AOriginalParentSize)
    {
        // While reading, a child that is not being designed uses the loaded design size. Otherwise
        // the client size is used, or Width and Height without a window. Padding is always taken
        // off.
        if ((TComponentHelper.get_ComponentState(this) & TComponentState.csReading) != 0)
        {
            if ((TComponentHelper.get_ComponentState(AControl) & TComponentState.csDesigning) == 0)
                AOriginalParentSize = FDesignSize;
        }
        else if (HandleAllocated()) AOriginalParentSize = ClientRect.BottomRight;
        else
        {
            AOriginalParentSize.X = Width;
            AOriginalParentSize.Y = Height;
        }
        AOriginalParentSize.X = AOriginalParentSize.X -
                                ((int)(uint)Padding.Left + (int)(uint)Padding.Right);
        AOriginalParentSize.Y = AOriginalParentSize.Y -
                                ((int)(uint)Padding.Top + (int)(uint)Padding.Bottom);
    }

    protected internal void UpdateUIState(ushort CharCode)
    {
        TCustomForm ParentForm;
        ParentForm = Forms.GetParentForm(this, true);
        if (ParentForm != null)
        {
            // Tab and arrow keys send the form message 295 with 65538, Alt (18) sends it with
            // 131074.
            switch (CharCode)
            {
                case 9:
                case 37:
                case 38:
                case 39:
                case 40:
                    ParentForm.Perform(295u, 65538, default);
                    break;
                case 18:
                    ParentForm.Perform(295u, 131074, default);
                    break;
            }
        }
    }

    protected internal override void WndProc(ref TMessage Message)
    {
        TCustomForm Form;
        TControl TestControl;
        TPoint P;
        TWMMouse MouseMessage;
        TWMMouseActivate ActivateMessage;
        TSmallPoint SmallPos;
        TPoint ClientPos;
        tagTRACKMOUSEEVENT TrackMouseEventData = default;
        switch (Message.Msg)
        {
            // The form can refuse focus, and then the message is dropped. At design time only a
            // top-level form decides.
            case 7:
                Form = Forms.GetParentForm(this, true);
                if (Form != null &&
                    ((TComponentHelper.get_ComponentState(Form) & TComponentState.csDesigning) == 0 || Form.Parent == null) &&
                    !Form.SetFocusedControl(this))
                    return;
                break;
            case 8:
                // Kill-focus is ignored while a focus change is running.
                if ((ControlState & TControlState.csFocusing) != 0) return;
                break;
            case 31:
                // A capture-cancel message is forwarded to the capture control when it is a child
                // of this control.
                if (Windows.GetCapture() == Handle && Controls.CaptureControl != null &&
                    object.Equals(Controls.CaptureControl.Parent, this))
                    Controls.CaptureControl.Perform(31u, default, default);
                break;
            case 33:
                ActivateMessage = new TWMMouseActivate(Message);
                if (IsControlActivateMsg(ref ActivateMessage, null))
                {
                    // An activation taken by a control runs default handling only when its result
                    // is 0.
                    if (Message.Result == 0 && HandleAllocated()) base.WndProc(ref Message);
                    return;
                }
                break;
            case 132:
                base.WndProc(ref Message);
                // A -1 answer over a graphic child becomes 1, so the window gets the mouse for it.
                if (Message.Result == -1)
                {
                    SmallPos = ((TWMPosition)Message).Pos;
                    ClientPos.X = SmallPos.X;
                    ClientPos.Y = SmallPos.Y;
                    if (ControlAtPos(ScreenToClient(ClientPos), false, false, false) != null)
                        Message.Result = 1;
                }
                return;
            case >= 256 and <= 265:
                // Key messages are dropped while dragging.
                if (Dragging()) return;
                break;
            case >= 512 and <= 522:
                MouseMessage = new TWMMouse(Message);
                if (Message.Msg == 512)
                {
                    // On mouse move, the control under the mouse (or the capture control) is
                    // found. The old one gets the leave message 45076 and the new one the enter
                    // message 45075, the same pair DoMouseEnter and DoMouseLeave send.
                    P = ClientToScreen(Types.Point(MouseMessage.XPos, MouseMessage.YPos));
                    Controls.CaptureControl = Controls.GetCaptureControl();
                    if (Controls.CaptureControl == null)
                        TestControl = Controls.FindDragTarget(P, true);
                    else TestControl = Controls.CaptureControl;
                    if (!object.Equals(FMouseControl, TestControl))
                    {
                        if ((FMouseControl != null && Controls.CaptureControl == null) ||
                            (Controls.CaptureControl != null && object.Equals(FMouseControl, Controls.CaptureControl)) ||
                            (Controls.CaptureControl != null &&
                             object.Equals(Controls.CaptureControl.Parent, FMouseControl)))
                            FMouseControl.Perform(45076u, default, default);
                        if (FMouseControl != null)
                        {
                            FMouseControl.RemoveFreeNotification(this);
                        }
                        FMouseControl = TestControl;
                        if (FMouseControl != null)
                        {
                            FMouseControl.FreeNotification(this);
                        }
                        if ((FMouseControl != null && Controls.CaptureControl == null) ||
                            (Controls.CaptureControl != null && object.Equals(FMouseControl, Controls.CaptureControl)))
                            FMouseControl.Perform(45075u, default, default);
                    }
                    // Leave tracking is armed once per entry and re-armed after message 675.
                    if (!FMouseInClient)
                    {
                        FMouseInClient = true;
                        TrackMouseEventData.dwFlags = 2u;
                        TrackMouseEventData.hwndTrack = Handle;
                        TrackMouseEventData.dwHoverTime = uint.MaxValue;
                        TrackMouseEventData.cbSize = (uint)Marshal.SizeOf(typeof(tagTRACKMOUSEEVENT));
                        Windows.TrackMouseEvent(ref TrackMouseEventData);
                    }
                }
                // Mouse messages for a graphic child go to it. When its result is 0, the window's
                // default procedure still sees the message.
                if (IsControlMouseMsg(ref MouseMessage))
                {
                    if (Message.Result == 0 && HandleAllocated())
                        Windows.DefWindowProc(Handle, (uint)Message.Msg,
                            Message.WParam, Message.LParam);
                    return;
                }
                break;
            case 675:
                // On leave, the tracked child or this control gets 45076 and tracking is reset.
                FMouseInClient = false;
                if (FMouseControl != null)
                    FMouseControl.Perform(45076u, default, default);
                else
                    Perform(45076u, default, default);
                FMouseControl = null;
                break;
            case 45127:
                // Message 45127 is forwarded to the parent form.
                Form = Forms.GetParentForm(this, true);
                if (Form != null && !object.Equals(Form, this))
                    Form.Perform(45127u, Message.WParam, Message.LParam);
                break;
            case 45130:
                // Destroys the window, with the recreating flag when WParam is nonzero.
                if (Message.WParam != default) UpdateRecreatingFlag(true);
                try
                {
                    DestroyHandle();
                }
                finally
                {
                    if (Message.WParam != default) UpdateRecreatingFlag(false);
                }
                return;
            case 45134:
                // At design time, with themes available, the window's theme is cleared and its
                // frame refreshed.
                if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0 &&
                    Themes.ThemeServices().ThemesAvailable)
                {
                    UxTheme.SetWindowTheme(Handle, " ", " ");
                    Windows.SetWindowPos(Handle, default, 0, 0, 0, 0, 1 | 2 | 4 | 16 | 32 | 64);
                }
                break;
        }
        base.WndProc(ref Message);
        // After message 296, the control repaints.
        if (Message.Msg == 296) Invalidate();
    }

    [UIPermissionAttribute(SecurityAction.InheritanceDemand, Window = UIPermissionWindow.AllWindows)]
    [UIPermissionAttribute(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
    protected internal virtual void FocusChanged(TWinControl NewFocusControl)
    {
        int I;
        int _ControlCount_;
        _ControlCount_ = ControlCount;
        // Every windowed descendant is told about the focus change.
        for (I = 0; I < _ControlCount_; I++)
        {
            if (get_Controls(I) is TWinControl) (get_Controls(I) as TWinControl).FocusChanged(NewFocusControl);
        }
    }
    void IWinControl.FocusChanged(TWinControl NewFocusControl)
    {
        this.FocusChanged(NewFocusControl);
    }

    protected internal override void FloatControl(TDragDockObject DockSource)
    {
        bool DoBringToFront;
        // A floating site of the floating class docks itself to nothing at DockRect, and comes to
        // front if it was visible.
        if (object.Equals(FloatingDockSiteClass, this.ClassType()))
        {
            DoBringToFront = Visible;
            try
            {
                Dock(null, DockSource.FDockRect);
            }
            finally { if (DoBringToFront) BringToFront(); }
        }
        else base.FloatControl(DockSource);
    }

    protected internal virtual int DockClient(TDragDockObject DockSource,
        TPoint MousePos)
    {
        TRect LTempRect;
        TCustomForm ParentForm;
        LTempRect = DockSource.DockRect;
        // The drop rect is taken from screen to client coordinates.
        Windows.MapWindowPoints(default, Handle, ref LTempRect, 2);
        DisableAlign();
        try
        {
            // Alignment waits until the dock manager has the control. The form then comes to
            // front, and 1 is returned.
            DockSource.Control.Dock(this, LTempRect);
            if (FUseDockManager && FDockManager != null) FDockManager.InsertControl(DockSource.Control,
                DockSource.DropAlign, DockSource.DropOnControl);
        }
        finally { EnableAlign(); }
        ParentForm = Forms.GetParentForm(this, true);
        if (ParentForm != null) ParentForm.BringToFront();
        return 1;
    }

    protected internal virtual bool UndockClient(TControl NewTarget,
        TControl Client)
    {
        bool Result = true;
        // Removes the client from the manager; the undock is always allowed here.
        if (FUseDockManager && FDockManager != null) FDockManager.RemoveControl(Client);
        return Result;
    }

    /// <summary>
    /// A docked client that goes away leaves this site at its current bounds: it is docked to
    /// NullDockSite, which also tells this site that the client is gone.
    /// </summary>
    protected internal void SetUndockBounds(TControl Client) =>
        Client.Dock(Controls.NullDockSite, Client.BoundsRect);

    protected internal virtual void ControlChange(bool Inserting, TControl Child) {}
    protected internal virtual void ControlListChange(bool Inserting,
        TControl Child)
    {
        // List changes are reported up to the top ancestor.
        if (FParent != null) FParent.ControlListChange(Inserting, Child);
    }

    protected internal virtual void ControlListChanging(bool Inserting,
        TControl Child, TWinControl AParent) {
        if (FParent != null) FParent.ControlListChanging(Inserting, Child,
            AParent); }

    protected internal void CreateSubClass(ref TCreateParams Params, string ControlClassName)
    {
        if (!string.IsNullOrEmpty(ControlClassName))
        {
            // Get attributes of the class to be copied
            nint SelfHInst = Params.WindowClass.hInstance;
            // The class is looked up in this module, then the system, then wherever the failed
            // lookup left hInstance. Our hInstance is restored, WndProc is cleared, and some style
            // flags are masked out, with 1 and 2 added.
            if (Windows.GetClassInfo(WinUtils.HInstance(), ControlClassName, out Params.WindowClass) == default)
                if (Windows.GetClassInfo(default, ControlClassName, out Params.WindowClass) == default)
                    Windows.GetClassInfo(Params.WindowClass.hInstance, ControlClassName,
                        out Params.WindowClass);
            Params.WindowClass.hInstance = SelfHInst;
            Params.WndProc = null;
            Params.WindowClass.style = (Params.WindowClass.style & ~(uint)(0x20 | 0x40 | 0x80 | 0x4000)) | 1u | 2u;
        }
    }
    protected internal override void DoMouseEnter()
    {
        // The parent is told with WParam 2 and this control's index in its windowed children.
        FParent.Perform(45075u, 2, FParent.FWinControls.IndexOf(this));
    }

    protected internal override void DoMouseLeave()
    {
        FParent.Perform(45076u, 2, FParent.FWinControls.IndexOf(this));
    }

    [return: THandle]
    protected internal override nint GetDeviceContext(ref THwndWrapper WindowHandle)
    {
        nint Result;
        if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0)
        {
            // Designing controls use GetDCEx with flags 2 and 16; a zero DC raises
            // out-of-resources.
            Result = Windows.GetDCEx(Handle, default, 2 | 16);
        }
        else
        {
            Result = Windows.GetDC(Handle);
        }
        if (Result == default) throw EOutOfResources.CreateRes(
            EOutOfResources.MetaEOutOfResources.Instance,
            DelphiSystem.LoadTypeResString(typeof(Consts), "Borland.Vcl.Consts:SWindowDCError"));
        WindowHandle = FHandle;
        return Result;
    }

    protected internal TBevelEdges BevelEdges { get => FBevelEdges; [param: In] set => SetBevelEdges(value); }
    protected internal TBevelCut BevelInner { get => FBevelInner; [param: In] set => SetBevelCut(0, value); }
    protected internal TBevelCut BevelOuter { get => FBevelOuter; [param: In] set => SetBevelCut(1, value); }
    protected internal TBevelKind BevelKind { get => FBevelKind; [param: In] set => SetBevelKind(value); }
    protected internal TBevelWidth BevelWidth { get => FBevelWidth; [param: In] set => SetBevelWidth(value); }
    protected internal TBorderWidth BorderWidth { get => FBorderWidth; set => SetBorderWidth(value); }
    protected internal bool Ctl3D { get => FCtl3D; set => SetCtl3D(value); }
    protected internal bool stored_Ctl3D() => IsCtl3DStored();
    protected internal TImeMode ImeMode { get => FImeMode; set => FImeMode = value; }
    [TImeName]
    protected internal string ImeName { [return: TImeName] get => FImeName; [param: TImeName] set => FImeName = value; }
    protected internal bool ParentBackground { get => GetParentBackground(); set => SetParentBackground(value); }
    protected internal bool ParentCtl3D { get => FParentCtl3D; set => SetParentCtl3D(value); }
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected internal TFNWndProc get_DefWndProc() => FDefWndProc;
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected internal void set_DefWndProc(TFNWndProc Value) => FDefWndProc = Value;
    [Browsable(false)]
    protected internal event TFNWndProc DefWndProc { [MethodImpl(MethodImplOptions.Synchronized)] add => set_DefWndProc(value); remove { } }

    [THandle]
    protected internal nint WindowHandle { [return: THandle] get => GetWindowHandle(); [param: THandle] set => SetWindowHandle(value); }
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected internal TAlignInsertBeforeEvent get_OnAlignInsertBefore() => FOnAlignInsertBefore;
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected internal void set_OnAlignInsertBefore(TAlignInsertBeforeEvent Value) => FOnAlignInsertBefore = Value;
    [Browsable(false)]
    protected internal event TAlignInsertBeforeEvent OnAlignInsertBefore
    { [MethodImpl(MethodImplOptions.Synchronized)] add => set_OnAlignInsertBefore(value); remove { } }
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected internal TAlignPositionEvent get_OnAlignPosition() => FOnAlignPosition;
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected internal void set_OnAlignPosition(TAlignPositionEvent Value) => FOnAlignPosition = Value;
    [Browsable(false)]
    protected internal event TAlignPositionEvent OnAlignPosition { [MethodImpl(MethodImplOptions.Synchronized)] add => set_OnAlignPosition(value); remove { } }
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected internal TDockDropEvent get_OnDockDrop() => FOnDockDrop;
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected internal void set_OnDockDrop(TDockDropEvent Value) => FOnDockDrop = Value;
    [Browsable(false)]
    protected internal event TDockDropEvent OnDockDrop { [MethodImpl(MethodImplOptions.Synchronized)] add => set_OnDockDrop(value); remove { } }
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected internal TDockOverEvent get_OnDockOver() => FOnDockOver;
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected internal void set_OnDockOver(TDockOverEvent Value) => FOnDockOver = Value;
    [Browsable(false)]
    protected internal event TDockOverEvent OnDockOver { [MethodImpl(MethodImplOptions.Synchronized)] add => set_OnDockOver(value); remove { } }
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected internal TNotifyEvent get_OnEnter() => FOnEnter;
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected internal void set_OnEnter(TNotifyEvent Value) => FOnEnter = Value;
    [Browsable(false)]
    protected internal event TNotifyEvent OnEnter { [MethodImpl(MethodImplOptions.Synchronized)] add => set_OnEnter(value); remove { } }
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected internal TNotifyEvent get_OnExit() => FOnExit;
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected internal void set_OnExit(TNotifyEvent Value) => FOnExit = Value;
    [Browsable(false)]
    protected internal event TNotifyEvent OnExit { [MethodImpl(MethodImplOptions.Synchronized)] add => set_OnExit(value); remove { } }
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected internal TGetSiteInfoEvent get_OnGetSiteInfo() => FOnGetSiteInfo;
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected internal void set_OnGetSiteInfo(TGetSiteInfoEvent Value) => FOnGetSiteInfo = Value;
    [Browsable(false)]
    protected internal event TGetSiteInfoEvent OnGetSiteInfo { [MethodImpl(MethodImplOptions.Synchronized)] add => set_OnGetSiteInfo(value); remove { } }
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected internal TKeyEvent get_OnKeyDown() => FOnKeyDown;
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected internal void set_OnKeyDown(TKeyEvent Value) => FOnKeyDown = Value;
    [Browsable(false)]
    protected internal event TKeyEvent OnKeyDown { [MethodImpl(MethodImplOptions.Synchronized)] add => set_OnKeyDown(value); remove { } }
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected internal TKeyPressEvent get_OnKeyPress() => FOnKeyPress;
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected internal void set_OnKeyPress(TKeyPressEvent Value) => FOnKeyPress = Value;
    [Browsable(false)]
    protected internal event TKeyPressEvent OnKeyPress { [MethodImpl(MethodImplOptions.Synchronized)] add => set_OnKeyPress(value); remove { } }
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected internal TKeyEvent get_OnKeyUp() => FOnKeyUp;
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected internal void set_OnKeyUp(TKeyEvent Value) => FOnKeyUp = Value;
    [Browsable(false)]
    protected internal event TKeyEvent OnKeyUp { [MethodImpl(MethodImplOptions.Synchronized)] add => set_OnKeyUp(value); remove { } }
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected internal TUnDockEvent get_OnUnDock() => FOnUnDock;
    [MethodImpl(MethodImplOptions.Synchronized)]
    protected internal void set_OnUnDock(TUnDockEvent Value) => FOnUnDock = Value;
    [Browsable(false)]
    protected internal event TUnDockEvent OnUnDock { [MethodImpl(MethodImplOptions.Synchronized)] add => set_OnUnDock(value); remove { } }

    public TWinControl(System.ComponentModel.Component AOwner) : base(AOwner)
    {
        // A handle left by CreateParented becomes ParentWindow, and the slot is reset.
        if (FPendingParentWindow != default)
        {
            FParentWindow = FPendingParentWindow;
            FPendingParentWindow = default;
        }
        FHandle = new THwndWrapper();
        // The object instance routes native messages into MainWndProc.
        FHandle.FObjInstance = WinUtils.MakeObjectInstance(new TWndMethod(MainWndProc));
        FBrush = new TBrush();
        FBrush.Color = FColor;
        FParentCtl3D = true;
        FTabOrder = -1;
        FImeMode = TImeMode.imDontCare;
        // Primary language ID 17 gets an empty IME name; other languages get the screen's default
        // IME.
        if (SysUtils.SysLocale.PriLangID == 17) FImeName = "";
        else FImeName = Forms.Screen.DefaultIme;
        FUseDockManager = false;
        FBevelEdges = TBevelEdges.beLeft | TBevelEdges.beTop | TBevelEdges.beRight | TBevelEdges.beBottom;
        FBevelInner = TBevelCut.bvRaised;
        FBevelOuter = TBevelCut.bvLowered;
        FBevelWidth = TBevelWidth.MinValue;
        FHelpType = THelpType.htContext;
        FPadding = new TPadding(this);
        // Padding changes trigger Realign.
        FPadding.set_OnChange(new TNotifyEvent(DoPaddingChange));
        FPerformingShowingChanged = false;
    }

    private static TPoint GetClientSize(TWinControl Control)
    {
        TPoint Result;
        // Client size minus padding, or Width and Height without a window.
        if (Control.HandleAllocated()) Result = Control.ClientRect.BottomRight;
        else Result = Types.Point(Control.Width, Control.Height);
        Result.X = Result.X - ((int)(uint)Control.Padding.Left + (int)(uint)Control.Padding.Right);
        Result.Y = Result.Y - ((int)(uint)Control.Padding.Top + (int)(uint)Control.Padding.Bottom);
        return Result;
    }

    private static bool InsertBefore([In] TWinControl Self, TControl C1, TControl C2, TAlign AAlign)
    {
        bool Result = false;
        // Sort test for DoAlign. Top and left children go by smaller start first. Bottom and right
        // children put C1 first when its far edge is at or past C2's, so they stack from the edge
        // inward; custom uses the handler.
        switch (AAlign)
        {
            case TAlign.alTop: Result = C1.Margins.ControlTop < C2.Margins.ControlTop; break;
            case TAlign.alBottom:
                Result = C1.Margins.ControlTop + C1.Margins.ControlHeight >=
                             C2.Margins.ControlTop + C2.Margins.ControlHeight;
                break;
            case TAlign.alLeft: Result = C1.Margins.ControlLeft < C2.Margins.ControlLeft; break;
            case TAlign.alRight:
                Result = C1.Margins.ControlLeft + C1.Margins.ControlWidth >=
                             C2.Margins.ControlLeft + C2.Margins.ControlWidth;
                break;
            case TAlign.alCustom: Result = Self.CustomAlignInsertBefore(C1, C2); break;
            case TAlign.alNone: break;
        }
        return Result;
    }

    private static void DoPosition([In] ref TRect Rect, [In] TWinControl Self, TControl Control, TAlign AAlign, TAlignInfo AlignInfo) =>
        Self.ArrangeControl(Control, GetClientSize(Control.Parent), AAlign, AlignInfo, ref Rect, false);

    private static void DoAlign([In] ref TRect Rect, [In] TWinControl Self, [In] ref ControlAlignState f, TAlign AAlign)
    {
        int I, K;
        TControl C;
        TAlignInfo AlignInfo;
        int _AlignList_Count_;
        int _Self_ControlCount_;
        f.AlignList.Clear();
        // The changed control goes first in its alignment group, so it keeps its place.
        if (f.AControl != null)
            if (AAlign == TAlign.alNone ||
                f.AControl.Visible ||
                (TComponentHelper.get_ComponentState(f.AControl) & TComponentState.csDesigning) != 0 &&
                (f.AControl.ControlStyle & TControlStyle.csNoDesignVisible) == 0)
                if (f.AControl.Align == AAlign) f.AlignList.Add(f.AControl);
        _Self_ControlCount_ = Self.ControlCount;
        for (I = 0; I < _Self_ControlCount_; I++)
        {
            C = Self.get_Controls(I);
            // Other children of this alignment are insertion-sorted. Ties keep list order for top
            // and left; for bottom and right the later one goes first.
            if (C.Align == AAlign)
                if (AAlign == TAlign.alNone || C.Visible ||
                    (C.ControlStyle & (TControlStyle.csAcceptsControls | TControlStyle.csNoDesignVisible)) ==
                    (TControlStyle.csAcceptsControls | TControlStyle.csNoDesignVisible) ||
                    ((TComponentHelper.get_ComponentState(C) & TComponentState.csDesigning) != 0 &&
                     (C.ControlStyle & TControlStyle.csNoDesignVisible) == 0))
                    if (!(C is TCustomForm) || (TComponentHelper.get_ComponentState(C) & TComponentState.csDesigning) == 0)
                        if (!object.Equals(C, f.AControl))
                        {
                            K = 0;
                            while (K < f.AlignList.Count && !InsertBefore(Self, C, f.AlignList[K] as TControl, AAlign))
                            {
                                K++;
                            }
                            f.AlignList.Insert(K, C);
                        }
        }
        AlignInfo = default;
        _AlignList_Count_ = f.AlignList.Count;
        // Each control is placed in order, with its index and the list.
        for (K = 0; K < _AlignList_Count_; K++)
        {
            AlignInfo.AlignList = f.AlignList;
            AlignInfo.ControlIndex = K;
            AlignInfo.Align = AAlign;
            DoPosition(ref Rect, Self, f.AlignList[K] as TControl, AAlign, AlignInfo);
        }
    }

    private static bool AlignWork([In] TWinControl Self)
    {
        int I;
        // True when any child is aligned or has non-default anchors.
        for (I = Self.ControlCount - 1; I >= 0; I--)
        {
            if (Self.get_Controls(I).Align != TAlign.alNone ||
                Self.get_Controls(I).Anchors != (TAnchors.akLeft | TAnchors.akTop))
                return true;
        }
        return false;
    }

    private static bool PointsEqual([In] TPoint P1, [In] TPoint P2)
    {
        int Result_;
        if (P1.X != P2.X || P1.Y != P2.Y) Result_ = 0;
        else Result_ = 1;
        return Result_ != 0;
    }

    private static bool DoWriteDesignSize([In] TWinControl Self, [In] ref FilerHolderA f)
    {
        int I;
        TControl C, C2;
        int _Self_FControls_Count_;
        // Written only when the size differs from the ancestor's (or there is no ancestor) and
        // some unaligned child has non-default anchors.
        if (f.Filer.Ancestor == null || !PointsEqual(Self.FDesignSize, (f.Filer.Ancestor as TWinControl).FDesignSize))
        {
            if (Self.FControls != null)
            {
                _Self_FControls_Count_ = Self.FControls.Count;
                for (I = 0; I < _Self_FControls_Count_; I++)
                {
                    C = Self.FControls[I] as TControl;
                    if (C.Align == TAlign.alNone &&
                        C.Anchors != (TAnchors.akLeft | TAnchors.akTop)) return true;
                }
            }
            if (Self.FWinControls != null)
            {
                _Self_FControls_Count_ = Self.FWinControls.Count;
                for (I = 0; I < _Self_FControls_Count_; I++)
                {
                    C2 = Self.FWinControls[I] as TControl;
                    if (C2.Align == TAlign.alNone &&
                        C2.Anchors != (TAnchors.akLeft | TAnchors.akTop)) return true;
                }
            }
        }
        return false;
    }

    private static bool GetControlAtPos([In] ref DragPositionState f, TControl AControl)
    {
        int Result_;
        // The point is moved into the child's coordinates. Designing children hit when visible or
        // design-visible. Others must be visible, enabled unless AllowDisabled, and answer 45066.
        f.P = Types.Point(f.Pos.X - AControl.Left, f.Pos.Y - AControl.Top);
        if (Types.PtInRect(AControl.ClientRect, f.P) &&
            ((TComponentHelper.get_ComponentState(AControl) & TComponentState.csDesigning) != 0 &&
             (AControl.Visible || (AControl.ControlStyle & TControlStyle.csNoDesignVisible) == 0) ||
             AControl.Visible && (AControl.Enabled || f.AllowDisabled) &&
             AControl.Perform(45066u, default, WinUtils.PointToLParam(f.P)) != default)) Result_ = 1;
        else Result_ = 0;
        bool Result = Result_ != 0;
        if (Result) f.LControl = AControl;
        return Result;
    }

    private static void DrawThemedBorder([THandle] nint DC, ref TRect DrawRect)
    {
        int SaveIndex;
        TThemedElementDetails Details;
        SaveIndex = Windows.SaveDC(DC);
        try
        {
            // Only a 2-pixel band is drawn; Rect shrinks by 2 afterwards.
            Windows.ExcludeClipRect(DC, (DrawRect.Left + 2), (DrawRect.Top + 2), (DrawRect.Right - 2), (DrawRect.Bottom - 2));
            Details = Themes.ThemeServices().GetElementDetails(TThemedEdit.teEditTextNormal);
            Themes.ThemeServices().DrawElement(DC, Details, DrawRect);
        }
        finally { Windows.RestoreDC(DC, SaveIndex); }
        Windows.InflateRect(ref DrawRect, -2, -2);
    }

    private static bool TraverseControls([In] ref TWMSysCommand Message, TWinControl Container)
    {
        TControl Control;
        int I, Count;
        bool Result = false;
        // Depth-first through visible, enabled children; a csMenuEvents child that answers, or a
        // nested hit, ends the search.
        if (Container.Showing)
        {
            Count = Container.ControlCount;
            for (I = 0; I < Count; I++)
            {
                Control = Container.get_Controls(I);
                if (Control.Visible && Control.Enabled)
                    if (((Control.ControlStyle & TControlStyle.csMenuEvents) != 0 && Control.Perform(274u,
                            Message.OriginalMessage.WParam, Message.OriginalMessage.LParam) != default)
                        || Control is TWinControl && TraverseControls(ref Message, Control as TWinControl))
                    {
                        Result = true;
                        break;
                    }
            }
        }
        return Result;
    }

    private static void GetControlConstraints(TControl Control, ref int MinWidth, ref int MinHeight,
        ref int MaxWidth, ref int MaxHeight)
    {
        if (Control.Constraints.MinWidth > 0) MinWidth = (int)Control.Constraints.MinWidth;
        else MinWidth = 0;
        if (Control.Constraints.MinHeight > 0) MinHeight = (int)Control.Constraints.MinHeight;
        else MinHeight = 0;
        if (Control.Constraints.MaxWidth > 0) MaxWidth = (int)Control.Constraints.MaxWidth;
        else MaxWidth = 0;
        if (Control.Constraints.MaxHeight > 0) MaxHeight = (int)Control.Constraints.MaxHeight;
        else MaxHeight = 0;
        // With csAlignWithMargins, margins add to minimums and come off maximums that are at least
        // as large.
        if ((Control.ControlStyle & TControlStyle.csAlignWithMargins) != 0)
        {
            int D = (int)(uint)Control.Margins.Left + (int)(uint)Control.Margins.Right;
            if (MinWidth > 0) MinWidth = MinWidth + D;
            if (MaxWidth >= D) MaxWidth = MaxWidth - D;
            D = (int)(uint)Control.Margins.Top + (int)(uint)Control.Margins.Bottom;
            if (MinHeight > 0) MinHeight = MinHeight + D;
            if (MaxHeight >= D) MaxHeight = MaxHeight - D;
        }
        Control.ConstrainedResize(ref MinWidth, ref MinHeight, ref MaxWidth, ref MaxHeight);
    }
}

/// <summary>
/// DrawEdge values for the bevel WMNCPaint draws around the client area.
/// </summary>
internal static class BevelStyleTables
{
    /// <summary>Inner edge by TBevelCut: none, BDR_SUNKENINNER, BDR_RAISEDINNER, none (bvSpace).</summary>
    public static readonly int[] InnerStyles = new int[] { 0, 8, 4, 0 };
    /// <summary>Outer edge by TBevelCut: none, BDR_SUNKENOUTER, BDR_RAISEDOUTER, none (bvSpace).</summary>
    public static readonly int[] OuterStyles = new int[] { 0, 2, 1, 0 };
    /// <summary>Edge flags by TBevelKind: none, none (bkTile), BF_SOFT, BF_FLAT.</summary>
    public static readonly int[] EdgeStyles = new int[] { 0, 0, 0x1000, 0x4000 };
    /// <summary>By Ctl3D: BF_MONO for a flat control, nothing for a 3D one.</summary>
    public static readonly int[] Ctl3DStyles = new int[] { 0x8000, 0 };
}

/// <summary>
/// SetWindowPos flags CMShowingChanged uses, by Showing: SWP_NOSIZE, SWP_NOMOVE, SWP_NOZORDER and
/// SWP_NOACTIVATE with SWP_HIDEWINDOW or SWP_SHOWWINDOW.
/// </summary>
internal static class ShowFlagTable
{
    public static readonly uint[] ShowFlags = new uint[] { 1 | 2 | 4 | 16 | 128, 1 | 2 | 4 | 16 | 64 };
}

/// <summary>
/// Where SetZOrder puts a window that has no parent control, by TopMost: HWND_BOTTOM or HWND_TOP.
/// </summary>
internal static class WindowPlacementTable
{
    public static readonly int[] WindowPos = new int[] { 1, 0 };
}

/// <summary>
/// EnumChildWindows callback of TWinControl.DestroyHandle. It destroys the native windows directly
/// under FParent that belong to no control, before the parent's own window goes; windows of
/// controls were destroyed by their controls already. The data passed is 1 while the control is
/// being recreated.
/// </summary>
internal sealed class ChildWindowDestroyer
{
    /// <summary>
    /// The window whose direct children are checked.
    /// </summary>
    [THandle] internal nint FParent;

    internal LongBool DestroyChildWindow([THandle] nint Window, nint Data)
    {
        // EnumChildWindows also lists deeper windows, so only direct children without a control
        // are destroyed. The nonzero return keeps the enumeration going.
        if (Windows.GetParent(Window) == FParent && Controls.FindControl(Window) == null)
            Windows.DestroyWindow(Window);
        return (LongBool)(-1);
    }
}
