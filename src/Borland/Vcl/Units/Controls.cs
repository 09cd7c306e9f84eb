/*
 * Keeps the process-wide state and helpers for the control framework. These cover a map from
 * window handles to controls, mouse capture, drag-and-dock tracking, release of canvas device
 * contexts, IME bindings, and startup and shutdown. The static constructor forces the dependent
 * units' class constructors to run, then calls InitUnit, which creates Mouse, Screen, Application
 * and the canvas list and hooks domain unload to DoneControls. InitWndProc handles a new window's
 * first message: it reads CreationControl and records the handle in ControlHash, which FindControl
 * and everything built on it query. A drag starts in DragInitControl, passes through DragInit and
 * repeated DragTo calls, and ends in DragDone or CancelDrag. All of these share DragObject,
 * DragControl, ActiveDrag, DragMsgRef and QualifyingSites.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using Borland.Delphi.Units;

namespace Borland.Vcl.Units
{

    public sealed partial class Controls
    {
        /// <summary>
        /// Runs the class constructors of this class and of each unit it depends on before
        /// InitUnit. This way Forms, Windows, Classes and the rest are initialized by the time
        /// InitControls creates Screen and Application. RunClassConstructor does not run a
        /// constructor again once it has run or while it is running on this thread, so listing
        /// Controls itself does not recurse.
        /// </summary>
        static Controls()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Controls).TypeHandle); RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle); RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Messages).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Windows).TypeHandle); RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.MultiMon).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle); RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.SysUtils).TypeHandle); RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Graphics).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Menus).TypeHandle); RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.CommCtrl).TypeHandle); RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Imm).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ImgList).TypeHandle); RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ActnList).TypeHandle); RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.WinUtils).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Types).TypeHandle); RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Variants).TypeHandle); RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Consts).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Forms).TypeHandle); RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ActiveX).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Themes).TypeHandle); RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.UxTheme).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.DwmApi).TypeHandle); InitUnit();
        }

        /// <summary>
        /// Created by InitControls; DoneControls frees it and sets it back to null.
        /// </summary>
        public static TMouse Mouse = null;

        /// <summary>
        /// Bound by InitControls to the AnimateWindow export of USER32; it stays null when the
        /// export is not found, and SupportsAnimateWindow records which case happened.
        /// </summary>
        public static TAnimateWindowProc AnimateWindowProc = null;

        public static bool SupportsAnimateWindow = false;

        [Borland.Delphi.TAliasType(typeof(Borland.Vcl.TDockTree.TDockTreeClass))]
        public static TDockTree.TDockTreeClass DefaultDockTreeClass = TDockTree.TDockTreeClass.Instance;

        /// <summary>
        /// The control whose window is being created. InitWndProc reads it when that window sends
        /// its first message, so it must already refer to the owning control when the create call
        /// is made.
        /// </summary>
        public static TWinControl CreationControl = null;

        /// <summary>
        /// Delegate over InitWndProc, held in a static readonly field so it stays referenced for
        /// the lifetime of the domain.
        /// </summary>
        public static readonly Borland.Vcl.Units.TFNWndProc InitProcDelegate = new Borland.Vcl.Units.TFNWndProc(InitWndProc);

        /// <summary>
        /// Delegate over Windows.DefWindowProc, held the same way as InitProcDelegate.
        /// </summary>
        public static readonly Borland.Vcl.Units.TFNWndProc WindowProcDelegate = new Borland.Vcl.Units.TFNWndProc(Windows.DefWindowProc);

        /// <summary>
        /// Seven anchor sets. The first and last are both left plus top, the second adds right, and
        /// the sixth holds all four sides.
        /// </summary>
        public static Borland.Vcl.TAnchors[] AnchorAlign = new Borland.Vcl.TAnchors[] { TAnchors.akLeft | TAnchors.akTop, TAnchors.akLeft | TAnchors.akTop | TAnchors.akRight, TAnchors.akLeft | TAnchors.akRight | TAnchors.akBottom, TAnchors.akLeft | TAnchors.akTop | TAnchors.akBottom, TAnchors.akTop | TAnchors.akRight | TAnchors.akBottom, TAnchors.akLeft | TAnchors.akTop | TAnchors.akRight | TAnchors.akBottom, TAnchors.akLeft | TAnchors.akTop };

        /// <summary>
        /// Created by InitUnit once InitControls has finished, as a TWinControl with no owner.
        /// </summary>
        public static Borland.Vcl.TWinControl NullDockSite = null;

        /// <summary>
        /// Set by InitUnit from the low byte of GetVersion: a low byte of 6 gives true and 3 gives
        /// false.
        /// </summary>
        public static bool NewStyleControls = false;

        /// <summary>
        /// Maps each window handle to its TWinControl. InitWndProc creates it on first use, so
        /// FindControl returns null for every handle until some window has gone through
        /// InitWndProc.
        /// </summary>
        internal static System.Collections.Hashtable ControlHash = null;

        /// <summary>
        /// Name and value pairs that CursorToIdent and IdentToCursor translate through and that
        /// InitControls registers for TCursor. Every value is zero or negative, and -22 is listed
        /// under two names.
        /// </summary>
        internal static readonly Borland.Vcl.TIdentMapEntry[] Cursors = new Borland.Vcl.TIdentMapEntry[] { new Borland.Vcl.TIdentMapEntry { Value = 0, Name = "crDefault" }, new Borland.Vcl.TIdentMapEntry { Value = -2, Name = "crArrow" }, new Borland.Vcl.TIdentMapEntry { Value = -3, Name = "crCross" }, new Borland.Vcl.TIdentMapEntry { Value = -4, Name = "crIBeam" }, new Borland.Vcl.TIdentMapEntry { Value = -6, Name = "crSizeNESW" }, new Borland.Vcl.TIdentMapEntry { Value = -7, Name = "crSizeNS" }, new Borland.Vcl.TIdentMapEntry { Value = -8, Name = "crSizeNWSE" }, new Borland.Vcl.TIdentMapEntry { Value = -9, Name = "crSizeWE" }, new Borland.Vcl.TIdentMapEntry { Value = -10, Name = "crUpArrow" }, new Borland.Vcl.TIdentMapEntry { Value = -11, Name = "crHourGlass" }, new Borland.Vcl.TIdentMapEntry { Value = -12, Name = "crDrag" }, new Borland.Vcl.TIdentMapEntry { Value = -13, Name = "crNoDrop" }, new Borland.Vcl.TIdentMapEntry { Value = -14, Name = "crHSplit" }, new Borland.Vcl.TIdentMapEntry { Value = -15, Name = "crVSplit" }, new Borland.Vcl.TIdentMapEntry { Value = -16, Name = "crMultiDrag" }, new Borland.Vcl.TIdentMapEntry { Value = -17, Name = "crSQLWait" }, new Borland.Vcl.TIdentMapEntry { Value = -18, Name = "crNo" }, new Borland.Vcl.TIdentMapEntry { Value = -19, Name = "crAppStart" }, new Borland.Vcl.TIdentMapEntry { Value = -20, Name = "crHelp" }, new Borland.Vcl.TIdentMapEntry { Value = -21, Name = "crHandPoint" }, new Borland.Vcl.TIdentMapEntry { Value = -22, Name = "crSizeAll" }, new Borland.Vcl.TIdentMapEntry { Value = -22, Name = "crSize" } };

        /// <summary>
        /// Non-windowed control that logically holds the mouse capture. The OS capture belongs to
        /// its parent window, and GetCaptureControl maps that window back to this control.
        /// </summary>
        internal static Borland.Vcl.TControl CaptureControl = null;

        /// <summary>
        /// Control being dragged or docked. DragInitControl sets it, and DragDone, CancelDrag or a
        /// failed start clear it. A start handler that clears it makes DragInitControl give up.
        /// </summary>
        internal static Borland.Vcl.TControl DragControl;

        /// <summary>
        /// The drag in progress, or null when there is none. DragTo checks it again after the leave
        /// and enter messages, because a handler can end the drag during either one.
        /// </summary>
        internal static Borland.Vcl.TDragObject DragObject;

        /// <summary>
        /// True when DragInitControl built the drag object itself because the start handler did not
        /// supply one.
        /// </summary>
        internal static bool DragInternalObject;

        /// <summary>
        /// Token returned by DragObject.Capture in DragInit and passed back to ReleaseCapture in
        /// DragDone.
        /// </summary>
        internal static System.IntPtr DragCapture;

        /// <summary>
        /// Screen position of the cursor when the drag began. DragTo measures the movement
        /// threshold from here, and the drag image first appears here.
        /// </summary>
        internal static Borland.Vcl.TPoint DragStartPos;

        /// <summary>
        /// Cursor that was showing when the drag began. DragDone restores it when the drag is not a
        /// dock and there is no drag image list.
        /// </summary>
        internal static System.IntPtr DragSaveCursor;

        /// <summary>
        /// Pixels the mouse must move along either axis before a drag that did not start
        /// immediately becomes active.
        /// </summary>
        internal static int DragThreshold;

        /// <summary>
        /// Stays dopNone until the drag starts immediately or passes the threshold, then becomes
        /// dopDrag or dopDock depending on the control's DragKind. DragDone resets it to dopNone.
        /// </summary>
        internal static Borland.Vcl.TDragOperation ActiveDrag;

        /// <summary>
        /// When set, DragTo draws the drag image over the desktop window rather than only changing
        /// the cursor.
        /// </summary>
        internal static Borland.Vcl.TDragImageList DragImageList;

        /// <summary>
        /// Registered dock sites, kept free of duplicates by RegisterDockSite. While it is null,
        /// GetDockSiteAtPos finds no site.
        /// </summary>
        internal static Borland.Vcl.TList DockSiteList;

        /// <summary>
        /// DragInit creates a new list for each drag, GetDockSiteAtPos clears and refills it on
        /// every dock move, and DragDone frees it and sets it to null.
        /// </summary>
        internal static Borland.Vcl.TSiteList QualifyingSites;

        /// <summary>
        /// Holds the drag object inside DragDone after DragObject has been cleared, so the final
        /// drop or cancel message and Finished still reach that object.
        /// </summary>
        internal static Borland.Vcl.TDragObject DragSave;

        /// <summary>
        /// The drag message sent last. Each send frees the previous message before storing the new
        /// one, so exactly one message stays alive between sends. DragDone frees it at the end.
        /// </summary>
        internal static Borland.Vcl.TCMDrag DragMsgRef;

        /// <summary>
        /// Thread-locked list of TControlCanvas objects whose handles FreeDeviceContext and
        /// FreeDeviceContexts can release. InitControls creates it and DoneControls frees it.
        /// </summary>
        internal static Borland.Vcl.TThreadList CanvasList;

        /// <summary>
        /// A bare TControl with no owner, created in InitControls and freed in DoneControls.
        /// </summary>
        internal static Borland.Vcl.TControl FlagControl;

        internal static int TreeStreamEndFlag = -1;

        /// <summary>
        /// Module handle of imm32.dll. It is zero until InitIMM32 loads the library, and each Imm32
        /// wrapper and SetImeMode check it before calling through a delegate.
        /// </summary>
        internal static System.IntPtr IMM32DLL = System.IntPtr.Zero;

        /// <summary>
        /// Bound by InitIMM32 from USER32; Win32NLSEnableIME tests it for null before calling it.
        /// </summary>
        internal static Borland.Vcl.Units.TFNWINNLSEnableIME _WINNLSEnableIME;

        /// <summary>
        /// This delegate and the Imm delegates after it, through _ImmNotifyIME, are bound together
        /// by InitIMM32 once imm32.dll loads. The wrappers guard on IMM32DLL rather than on the
        /// individual delegates.
        /// </summary>
        internal static Borland.Vcl.Units.TFNImmGetContext _ImmGetContext;

        internal static Borland.Vcl.Units.TFNImmReleaseContext _ImmReleaseContext;

        internal static Borland.Vcl.Units.TFNImmGetConversionStatus _ImmGetConversionStatus;

        internal static Borland.Vcl.Units.TFNImmSetConversionStatus _ImmSetConversionStatus;

        internal static Borland.Vcl.Units.TFNImmSetOpenStatus _ImmSetOpenStatus;

        internal static Borland.Vcl.Units.TFNImmSetCompositionWindow _ImmSetCompositionWindow;

        internal static Borland.Vcl.Units.TFNImmSetCompositionFont _ImmSetCompositionFont;

        internal static Borland.Vcl.Units.TFNImmGetCompositionString _ImmGetCompositionString;

        internal static Borland.Vcl.Units.TFNImmIsIME _ImmIsIME;

        internal static Borland.Vcl.Units.TFNImmNotifyIME _ImmNotifyIME;

        /// <summary>
        /// Wraps IMM32DLL once it has loaded; DoneControls closes it when it was created.
        /// </summary>
        internal static Borland.Vcl.Units.TSafeModuleHandle IMM32Handle;

        /// <summary>
        /// SetImeMode indexes this by the TImeMode value minus 4 and ORs the byte it finds into the
        /// conversion mode.
        /// </summary>
        internal static readonly byte[] ImeModeConversionFlags = new byte[] { 0, 8, 9, 3, 11, 9, 1, 9 };

        /// <summary>
        /// Stores HWindow on CreationControl and writes the control's FObjInstance into window long
        /// -4. When bit 1073741824 of window long -16 is set and long -12 is zero, it also writes
        /// the handle into long -12. It then records the handle in ControlHash, creating the table
        /// on first use. Finally it forwards this first message to FObjInstance, so the control
        /// also handles the message that triggered the call.
        /// </summary>
        [return: THandle]
        public static System.IntPtr InitWndProc([THandle] System.IntPtr HWindow, uint Msg, [THandle] System.IntPtr WParam, [THandle] System.IntPtr LParam) { CreationControl.WindowHandle = HWindow; Windows.SetWindowLong(HWindow, -4, CreationControl.FHandle.FObjInstance); if (((Windows.GetWindowLong(HWindow, -16) & 1073741824L) != 0L) && (Windows.GetWindowLong(HWindow, -12) == 0L)) { Windows.SetWindowLong(HWindow, -12, HWindow); } if (ControlHash == null) ControlHash = new System.Collections.Hashtable(); ControlHash[HWindow] = CreationControl; return CreationControl.FHandle.FObjInstance(HWindow, Msg, WParam, LParam); }

        /// <summary>
        /// Returns null when no window has been recorded yet or the handle is not in the table; the
        /// Hashtable indexer gives null for a missing key.
        /// </summary>
        public static Borland.Vcl.TWinControl FindControl([THandle] System.IntPtr Handle) { if (ControlHash != null) return ControlHash[Handle] as TWinControl; else return null; }

        public static bool IsVCLControl([THandle] System.IntPtr Handle) { return FindControl(Handle) != null; }

        /// <summary>
        /// Sends synchronously to the application window and narrows the result to int through
        /// ToInt64. Without an application handle nothing is sent and the result is 0.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode = true)]
        public static int SendAppMessage(uint Msg, int WParam, int LParam) { int result; if (Borland.Vcl.Units.Forms.Application.Handle != System.IntPtr.Zero) { result = ((int)Borland.Vcl.Units.Windows.SendMessage(Borland.Vcl.Units.Forms.Application.Handle, Msg, ((System.IntPtr)WParam), ((System.IntPtr)LParam)).ToInt64()); } else { result = 0; } return result; }

        /// <summary>
        /// Translates a cursor value to its name through the Cursors table; for example, -3 gives
        /// crCross.
        /// </summary>
        public static bool CursorToIdent(int Cursor, ref string Ident) { return Borland.Vcl.Units.Classes.IntToIdent(Cursor, ref Ident, Cursors); }

        /// <summary>
        /// Reverse lookup through the same table; for example, crHandPoint gives -21.
        /// </summary>
        public static bool IdentToCursor([In]string Ident, ref int Cursor) { return Borland.Vcl.Units.Classes.IdentToInt(Ident, ref Cursor, Cursors); }

        /// <summary>
        /// Splits at the first bar, where Pos is 1-based. For "Save|Saves the file", Pos is 5 and 4
        /// characters are copied, giving "Save". A hint with no bar is returned whole, so it serves
        /// as both the short and the long hint.
        /// </summary>
        public static string GetShortHint([In]string Hint) { int Pos = Borland.Delphi.Units.System.Pos("|", Hint); if (Pos == 0) return Hint; else return Borland.Delphi.Units.System.CopyString(Hint, 1, Pos - 1); }

        /// <summary>
        /// Copies from just past the first bar to the end; passing Int32.MaxValue as the count
        /// takes the rest of the string. For "Save|Saves the file" this gives "Saves the file", and
        /// any later bars stay in the result.
        /// </summary>
        public static string GetLongHint([In]string Hint) { int Pos = Borland.Delphi.Units.System.Pos("|", Hint); if (Pos == 0) return Hint; else return Borland.Delphi.Units.System.CopyString(Hint, (Pos + 1), Int32.MaxValue); }

        /// <summary>
        /// Moves the DC's window origin by the control's Left and Top so the parent paints in its
        /// own coordinates onto the control's area. For example, origin (0,0) and a control at
        /// (10,5) give origin (10,5) during the call. It then sends message 20 to the parent with
        /// DC as both parameters and restores the saved origin. Control.Parent must not be null.
        /// </summary>
        public static void PerformEraseBackground(Borland.Vcl.TControl Control, [THandle] System.IntPtr DC) { Borland.Vcl.TPoint Point; Borland.Vcl.Units.Windows.GetWindowOrgEx(DC, out Point); Borland.Vcl.Units.Windows.SetWindowOrgEx(DC, Point.X + Control.Left, Point.Y + Control.Top, System.IntPtr.Zero); Control.Parent.Perform(20u, DC, DC); Borland.Vcl.Units.Windows.SetWindowOrgEx(DC, Point.X, Point.Y, System.IntPtr.Zero); }

        /// <summary>
        /// Maps the window that holds the OS capture back to a control. When that window is the
        /// parent of CaptureControl, the non-windowed child is returned instead, which mirrors how
        /// SetCaptureControl stores it.
        /// </summary>
        [UIPermission(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
        public static Borland.Vcl.TControl GetCaptureControl() { Borland.Vcl.TControl Control; Control = FindControl(Borland.Vcl.Units.Windows.GetCapture()); if ((Control != null) && (CaptureControl != null) && Equals(CaptureControl.Parent, Control)) Control = CaptureControl; return Control; }

        /// <summary>
        /// Releases any current capture first, so null simply releases it. A non-windowed control
        /// is remembered in CaptureControl and the capture goes to its parent; if that control has
        /// no parent, nothing is captured.
        /// </summary>
        [UIPermission(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
        public static void SetCaptureControl(Borland.Vcl.TControl Control) { Borland.Vcl.Units.Windows.ReleaseCapture(); CaptureControl = null; if (Control != null) { if (!(Control is Borland.Vcl.TWinControl)) { if (Control.Parent == null) { return; } CaptureControl = Control; Control = Control.Parent; } Borland.Vcl.Units.Windows.SetCapture(((Control as Borland.Vcl.TWinControl)).Handle); } }

        /// <summary>
        /// Decides whether Target can take a dock at the mouse position, given which top-level
        /// window is really under the cursor. It allows the dock when no window is found, when the
        /// window is Target's own top level, or when the thread-window scan finds nothing.
        /// Otherwise it rejects only when the covering window overlaps Target's influence rectangle
        /// and is not the dragged control's current host.
        /// </summary>
        internal static bool ValidDockTarget([In] ref Borland.Vcl.TDockSiteSearch Search, Borland.Vcl.TWinControl Target)
        {
            Borland.Vcl.TRect InfluenceRect = default(Borland.Vcl.TRect);
            Borland.Vcl.TWinControl Control;
            Borland.Vcl.TTargetWindowSearch Info = new Borland.Vcl.TTargetWindowSearch();
            Info.CurrentWnd = DragFindWindow(Search.MousePos);
            // Unless GetWindow with 4 returns the application handle, the found window is replaced
            // by the handle of its topmost ancestor control. A window that maps to no control
            // skips the whole check and allows the dock.
            if (Borland.Vcl.Units.Windows.GetWindow(Info.CurrentWnd, 4u) != Borland.Vcl.Units.Forms.Application.Handle)
            {
                Control = FindControl(Info.CurrentWnd);
                if (Control == null) return true;
                while (Control.Parent != null) Control = Control.Parent;
                Info.CurrentWnd = Control.Handle;
            }
            // Nothing lies under the mouse, so nothing can cover the target.
            if (Info.CurrentWnd == System.IntPtr.Zero) return true;
            Control = Target;
            while (Control.Parent != null) Control = Control.Parent;
            Info.TargetWnd = Control.Handle;
            // The mouse is over the target's own top-level window.
            if (Info.CurrentWnd == Info.TargetWnd) return true;
            // ClientWnd is set to the top-level window of the client's parent, to the client's own
            // handle if the client is windowed with no parent, or to zero. It is passed to the
            // scan in Info together with CurrentWnd and TargetWnd.
            if (Search.Client.Parent != null)
            {
                Control = Search.Client.Parent;
                while (Control.Parent != null) Control = Control.Parent;
                Info.ClientWnd = Control.Handle;
            }
            else if (Search.Client is Borland.Vcl.TWinControl) Info.ClientWnd = (Search.Client as Borland.Vcl.TWinControl).Handle;
            else Info.ClientWnd = System.IntPtr.Zero;
            Info.Found = false;
            Info.MousePos = Search.MousePos;
            // Found is cleared just before this call and read right after it, so the per-window
            // callback is what reports whether a covering window was met.
            Borland.Vcl.Units.Windows.EnumThreadWindows(Borland.Vcl.Units.Windows.GetCurrentThreadId(), new Borland.Vcl.Units.TFNWndEnumProc(Info.IsBeforeTargetWindow), System.IntPtr.Zero);
            if (Info.Found)
            {
                Borland.Vcl.TRect WindowRect;
                Borland.Vcl.Units.Windows.GetWindowRect(Info.CurrentWnd, out WindowRect);
                // Refreshes InfluenceRect and Search.CanDock from the target for this client and
                // position before the overlap test.
                Target.GetSiteInfo(Search.Client, ref InfluenceRect, Search.MousePos, ref Search.CanDock);
                Borland.Vcl.TDragDockObject DockObject = DragObject as Borland.Vcl.TDragDockObject;
                // Overlap with the dragged control's current host window is ignored; overlap with
                // any other covering window rejects the target.
                if (DockObject == null || DockObject.Control.HostDockSite == null || DockObject.Control.HostDockSite.Handle != Info.CurrentWnd)
                {
                    if (Borland.Vcl.Units.Types.IntersectRect(out WindowRect, WindowRect, InfluenceRect)) return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Stops a windowed client from docking into a window nested inside itself. A non-windowed
        /// client has no child windows, so the result is false.
        /// </summary>
        internal static bool IsSiteChildOfClient([In] ref Borland.Vcl.TDockSiteSearch Search) { if (Search.Client is Borland.Vcl.TWinControl) return (int)Borland.Vcl.Units.Windows.IsChild((Search.Client as Borland.Vcl.TWinControl).Handle, Search.Site.Handle) != 0; else return false; }

        /// <summary>
        /// Returns the dock site under MousePos that will accept Client, or null. The search runs
        /// only when exactly one of Application.AutoDragDocking and the high bit of GetKeyState(17)
        /// is set. So with the setting true, it runs while the key is up and is skipped while the
        /// key is held; with the setting false, the reverse holds.
        /// </summary>
        internal static Borland.Vcl.TWinControl GetDockSiteAtPos(Borland.Vcl.TPoint MousePos, Borland.Vcl.TControl Client)
        {
            Borland.Vcl.TDockSiteSearch Search = default(Borland.Vcl.TDockSiteSearch);
            Search.Client = Client;
            Search.MousePos = MousePos;
            Borland.Vcl.TWinControl Result = null;
            Borland.Vcl.TRect InfluenceRect = default(Borland.Vcl.TRect);
            if (DockSiteList != null && (Borland.Vcl.Units.Forms.Application.AutoDragDocking ^ ((Borland.Vcl.Units.Windows.GetKeyState(17) & -32768) != 0)))
            {
                // Rebuilt on each call so the list reflects only the current position.
                // QualifyingSites must exist, which DragInit guarantees.
                QualifyingSites.Clear();
                for (int I = 0; I < DockSiteList.Count; I++)
                {
                    Search.Site = DockSiteList[I] as Borland.Vcl.TWinControl;
                    // A site is considered only when it is not the client itself, is showing,
                    // enabled and visible, does not lie inside the client, and passes its own
                    // IsQualifyingSite check.
                    if (!object.Equals(Search.Site, Search.Client) && Search.Site.Showing && Search.Site.Enabled && (int)Borland.Vcl.Units.Windows.IsWindowVisible(Search.Site.Handle) != 0 && !IsSiteChildOfClient(ref Search) && Search.Site.IsQualifyingSite(Search.Client))
                    {
                        // CanDock starts as true for each site and GetSiteInfo may clear it. A
                        // site is kept only if it still allows docking and the mouse lies inside
                        // the influence rectangle it reports.
                        Search.CanDock = true;
                        Search.Site.GetSiteInfo(Search.Client, ref InfluenceRect, Search.MousePos, ref Search.CanDock);
                        if (Search.CanDock && Borland.Vcl.Units.Types.PtInRect(InfluenceRect, Search.MousePos)) QualifyingSites.AddSite(Search.Site);
                    }
                }
                // GetTopSite chooses among the candidates, and the chosen site must then pass the
                // check against windows that cover it.
                if (QualifyingSites.Count > 0) Result = QualifyingSites.GetTopSite();
                if (Result != null && !ValidDockTarget(ref Search, Result)) Result = null;
            }
            return Result;
        }

        /// <summary>
        /// Adds Site at most once, or removes it if present; null is ignored. The list is created
        /// on the first call of either kind.
        /// </summary>
        internal static void RegisterDockSite(Borland.Vcl.TWinControl Site, bool DoRegister)
        {
            if (Site != null)
            {
                if (DockSiteList == null) DockSiteList = new Borland.Vcl.TList();
                int Index = DockSiteList.IndexOf(Site);
                if (DoRegister)
                {
                    if (Index == -1) DockSiteList.Add(Site);
                }
                else if (Index != -1) DockSiteList.Delete(Index);
            }
        }

        /// <summary>
        /// Packs Pos, Target, Source and whether a dock drag is active into a TCMDrag and sends it
        /// synchronously to Handle as message 45359, returning the handler's result. The message is
        /// kept in DragMsgRef, and the previous one is freed. A zero handle sends nothing and
        /// returns 0.
        /// </summary>
        internal static int DragMessage([THandle] System.IntPtr Handle, Borland.Vcl.TDragMessage Msg, Borland.Vcl.TDragObject Source, object Target, [In] Borland.Vcl.TPoint Pos)
        {
            int Result = 0;
            if (Handle != System.IntPtr.Zero)
            {
                Borland.Vcl.TDragRec DragRec = new Borland.Vcl.TDragRec();
                DragRec.Pos = Pos;
                DragRec.Target = Target;
                DragRec.Source = Source;
                DragRec.Docking = ActiveDrag == Borland.Vcl.TDragOperation.dopDock;
                Borland.Vcl.TCMDrag DragMsg = new Borland.Vcl.TCMDrag();
                DragMsg.DragMessage = Msg;
                DragMsg.DragRec = DragRec;
                Result = (int)Borland.Vcl.Units.Windows.SendMessage(Handle, 45359u, DragMsg.OriginalMessage.WParam, DragMsg.OriginalMessage.LParam).ToInt64();
                if (DragMsgRef != null) DragMsgRef.Free();
                DragMsgRef = DragMsg;
            }
            return Result;
        }

        /// <summary>
        /// Like DragMessage, but Target starts as null and the value returned is whatever
        /// DragRec.Target holds after the send. A zero handle gives null.
        /// </summary>
        internal static object DragTargetMessage([THandle] System.IntPtr Handle, Borland.Vcl.TDragMessage Msg, Borland.Vcl.TDragObject Source, [In] Borland.Vcl.TPoint Pos)
        {
            object Result = null;
            if (Handle != System.IntPtr.Zero)
            {
                Borland.Vcl.TDragRec DragRec = new Borland.Vcl.TDragRec();
                DragRec.Pos = Pos;
                DragRec.Target = null;
                DragRec.Source = Source;
                DragRec.Docking = ActiveDrag == Borland.Vcl.TDragOperation.dopDock;
                Borland.Vcl.TCMDrag DragMsg = new Borland.Vcl.TCMDrag();
                DragMsg.DragMessage = Msg;
                DragMsg.DragRec = DragRec;
                Borland.Vcl.Units.Windows.SendMessage(Handle, 45359u, DragMsg.OriginalMessage.WParam, DragMsg.OriginalMessage.LParam);
                Result = DragRec.Target;
                if (DragMsgRef != null) DragMsgRef.Free();
                DragMsgRef = DragMsg;
            }
            return Result;
        }

        /// <summary>
        /// True only for a nonzero handle whose window belongs to this process and is recorded in
        /// ControlHash. The process test comes first, so windows of other processes never reach
        /// FindControl.
        /// </summary>
        internal static bool IsDelphiHandle([THandle] System.IntPtr Handle)
        {
            uint ProcessId;
            if (Handle != System.IntPtr.Zero && Borland.Vcl.Units.Windows.GetWindowThreadProcessId(Handle, out ProcessId) != 0u && ProcessId == Borland.Vcl.Units.Windows.GetCurrentProcessId()) return FindControl(Handle) != null;
            return false;
        }

        /// <summary>
        /// Starts at the window under Pos and climbs through parents until it reaches one that
        /// IsDelphiHandle accepts; the result is zero when none does.
        /// </summary>
        [return: THandle]
        internal static System.IntPtr DragFindWindow([In] Borland.Vcl.TPoint Pos)
        {
            System.IntPtr Result = Borland.Vcl.Units.Windows.WindowFromPoint(Pos);
            while (Result != System.IntPtr.Zero && !IsDelphiHandle(Result)) Result = Borland.Vcl.Units.Windows.GetParent(Result);
            return Result;
        }

        /// <summary>
        /// For a plain drag, the framework window under the cursor is asked through dmFindTarget
        /// which object receives the drop. For a dock drag, GetDockSiteAtPos picks the site, and
        /// Handle is written only when a site is found; otherwise it keeps its incoming value.
        /// </summary>
        internal static object DragFindTarget([In] Borland.Vcl.TPoint Pos, [THandle] ref System.IntPtr Handle, Borland.Vcl.TDragKind DragKind, Borland.Vcl.TControl Client)
        {
            object Result;
            if (DragKind == Borland.Vcl.TDragKind.dkDrag)
            {
                Handle = DragFindWindow(Pos);
                Result = DragTargetMessage(Handle, Borland.Vcl.TDragMessage.dmFindTarget, DragObject, Pos);
            }
            else
            {
                Result = GetDockSiteAtPos(Pos, Client);
                if (Result != null) Handle = (Result as Borland.Vcl.TWinControl).Handle;
            }
            return Result;
        }

        /// <summary>
        /// Sends DragMsg to the current target with the stored handle and position. It returns
        /// false when there is no target; otherwise it returns whether the handler answered
        /// nonzero, which DragTo and DragDone use as acceptance.
        /// </summary>
        internal static bool DoDragOver(Borland.Vcl.TDragMessage DragMsg)
        {
            bool Result = false;
            if (DragObject.DragTarget != null) Result = DragMessage(DragObject.DragHandle, DragMsg, DragObject, DragObject.DragTarget, DragObject.DragPos) != 0;
            return Result;
        }

        /// <summary>
        /// For a dock drag over a site that uses a dock manager, finds which docked client lies
        /// under the cursor. It takes the innermost control at DragPos and climbs through parents
        /// until it meets a member of FDockClients, stopping at the site. It returns null when the
        /// site has no clients or its only client is the control being dragged.
        /// </summary>
        internal static Borland.Vcl.TControl GetDropControl()
        {
            Borland.Vcl.TControl Result = null;
            Borland.Vcl.TWinControl Target = DragObject.DragTarget as Borland.Vcl.TWinControl;
            if (Target != null && Target.UseDockManager && Target.FDockClients != null && Target.DockClientCount != 0 && !(Target.DockClientCount == 1 && object.Equals(Target.FDockClients[0], (DragObject as Borland.Vcl.TDragDockObject).Control)))
            {
                Borland.Vcl.TControl Control = FindDragTarget(DragObject.DragPos, false);
                while (Control != null && !object.Equals(Control, Target))
                {
                    int Index = Target.FDockClients.IndexOf(Control);
                    if (Index != -1)
                    {
                        Result = Target[Index];
                        break;
                    }
                    Control = Control.Parent;
                }
            }
            return Result;
        }

        /// <summary>
        /// Handles one mouse position during a drag. An inactive drag ignores positions until the
        /// cursor has moved DragThreshold pixels along either axis from DragStartPos. For example,
        /// with threshold 5 and start (100,100), the point (103,104) is ignored and (105,100)
        /// activates the drag.
        /// </summary>
        internal static void DragTo([In] Borland.Vcl.TPoint Pos)
        {
            Borland.Vcl.TControl Target;
            Borland.Vcl.TCursor DragCursor;
            System.IntPtr TargetHandle = System.IntPtr.Zero;
            if (ActiveDrag != Borland.Vcl.TDragOperation.dopNone || System.Math.Abs(DragStartPos.X - Pos.X) >= DragThreshold || System.Math.Abs(DragStartPos.Y - Pos.Y) >= DragThreshold)
            {
                Target = DragFindTarget(Pos, ref TargetHandle, DragControl.DragKind, DragControl) as Borland.Vcl.TControl;
                // The drag image starts at the original start position, and only on the move that
                // activates the drag.
                if (ActiveDrag == Borland.Vcl.TDragOperation.dopNone && DragImageList != null) DragImageList.BeginDrag(Borland.Vcl.Units.Windows.GetDesktopWindow(), DragStartPos.X, DragStartPos.Y);
                bool DoErase;
                if (DragControl.DragKind == Borland.Vcl.TDragKind.dkDrag)
                {
                    ActiveDrag = Borland.Vcl.TDragOperation.dopDrag;
                    DoErase = false;
                }
                else
                {
                    // DoErase is true only when a dock drag was already active, so an outline is
                    // erased only after one has been drawn.
                    DoErase = ActiveDrag != Borland.Vcl.TDragOperation.dopNone;
                    ActiveDrag = Borland.Vcl.TDragOperation.dopDock;
                }
                // When the target changes, the old target gets dmDragLeave and the new one
                // dmDragEnter. Either handler can end the drag, which is why DragObject is checked
                // after each message.
                if (!object.Equals(Target, DragObject.DragTarget))
                {
                    DoDragOver(Borland.Vcl.TDragMessage.dmDragLeave);
                    if (DragObject == null) return;
                    DragObject.DragTarget = Target;
                    DragObject.DragHandle = TargetHandle;
                    DragObject.DragPos = Pos;
                    DoDragOver(Borland.Vcl.TDragMessage.dmDragEnter);
                    if (DragObject == null) return;
                }
                DragObject.DragPos = Pos;
                // DragTargetPos is the position in the target's client coordinates; DragDone later
                // passes it to Finished.
                if (DragObject.DragTarget != null) DragObject.DragTargetPos = (DragObject.DragTarget as Borland.Vcl.TControl).ScreenToClient(Pos);
                // dmDragMove is sent on every call, and its answer decides which cursor the drag
                // object returns.
                DragCursor = DragObject.GetDragCursor(DoDragOver(Borland.Vcl.TDragMessage.dmDragMove), Pos.X, Pos.Y);
                if (DragImageList != null)
                {
                    // The image is shown when there is no target, when the target has
                    // csDisplayDragImage, or when the drag object always shows images. Otherwise
                    // the image is ended and only the cursor changes.
                    if (Target == null || (Target.ControlStyle & Borland.Vcl.TControlStyle.csDisplayDragImage) != 0 || DragObject.AlwaysShowDragImages)
                    {
                        DragImageList.DragCursor = DragCursor;
                        if (!DragImageList.Dragging) DragImageList.BeginDrag(Borland.Vcl.Units.Windows.GetDesktopWindow(), Pos.X, Pos.Y);
                        else DragImageList.DragMove(Pos.X, Pos.Y);
                    }
                    else
                    {
                        DragImageList.EndDrag();
                        Borland.Vcl.Units.Windows.SetCursor(Borland.Vcl.Units.Forms.Screen.get_Cursors((short)DragCursor));
                    }
                }
                Borland.Vcl.Units.Windows.SetCursor(Borland.Vcl.Units.Forms.Screen.get_Cursors((short)DragCursor));
                // With no target, the control tracks where it would float. With a target, it
                // records the docked client under the cursor, if any, and the edge it would dock
                // to, measured in that client's or the site's own coordinates.
                if (ActiveDrag == Borland.Vcl.TDragOperation.dopDock)
                {
                    Borland.Vcl.TDragDockObject DockObject = DragObject as Borland.Vcl.TDragDockObject;
                    if (Target == null) DockObject.Control.DockTrackNoTarget(DockObject, Pos.X, Pos.Y);
                    else
                    {
                        DockObject.FDropOnControl = GetDropControl();
                        if (DockObject.FDropOnControl == null) DockObject.FDropAlign = (DragObject.DragTarget as Borland.Vcl.TWinControl).GetDockEdge(DragObject.DragTargetPos);
                        else DockObject.FDropAlign = DockObject.FDropOnControl.GetDockEdge(DockObject.FDropOnControl.ScreenToClient(Pos));
                    }
                    if (DragObject != null)
                    {
                        DockObject = DragObject as Borland.Vcl.TDragDockObject;
                        // The outline is redrawn only when the dock rectangle has changed.
                        // FEraseDockRect remembers what was drawn so the next move can erase it.
                        if (!object.Equals(DockObject.FDockRect, DockObject.FEraseDockRect))
                        {
                            if (DoErase && DockObject.EraseWhenMoving) DockObject.EraseDragDockImage();
                            DockObject.DrawDragDockImage();
                            DockObject.FEraseDockRect = DockObject.FDockRect;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Makes ADragObject the current drag: remembers where the mouse was and which cursor was
        /// showing, takes the mouse capture, and starts a fresh list of qualifying dock sites. An
        /// immediate drag is active at once (a dock drag draws its outline); otherwise it waits
        /// for the mouse to move Threshold pixels (see DragTo).
        /// </summary>
        internal static void DragInit(Borland.Vcl.TDragObject ADragObject, bool Immediate, int Threshold)
        {
            // Clearing DragTarget means the first active DragTo sends dmDragEnter to any target it
            // finds.
            DragObject = ADragObject;
            DragObject.DragTarget = null;
            Borland.Vcl.Units.Windows.GetCursorPos(out DragStartPos);
            DragObject.DragPos = DragStartPos;
            DragSaveCursor = Borland.Vcl.Units.Windows.GetCursor();
            DragCapture = DragObject.Capture();
            DragThreshold = Threshold;
            if (ADragObject is Borland.Vcl.TDragDockObject)
            {
                if (Immediate)
                {
                    ActiveDrag = Borland.Vcl.TDragOperation.dopDock;
                    (ADragObject as Borland.Vcl.TDragDockObject).DrawDragDockImage();
                }
                else ActiveDrag = Borland.Vcl.TDragOperation.dopNone;
            }
            else if (Immediate) ActiveDrag = Borland.Vcl.TDragOperation.dopDrag;
            else ActiveDrag = Borland.Vcl.TDragOperation.dopNone;
            // A new list for each drag, so the Clear call in GetDockSiteAtPos always has a list to
            // work on.
            QualifyingSites = new Borland.Vcl.TSiteList();
            // An immediate drag processes the start position right away.
            if (ActiveDrag != Borland.Vcl.TDragOperation.dopNone) DragTo(DragStartPos);
        }

        /// <summary>
        /// Starts a drag or dock for Control. It sets DragControl, lets the control's start handler
        /// supply a drag object, falls back to a default object, fills in the dock rectangle for
        /// docks, and then hands over to DragInit. A handler that clears DragControl makes the
        /// start stop quietly. On any exception, the exception is stored in CurrentException,
        /// unwrapped from RuntimeWrappedException when needed, DragControl is cleared, and the
        /// exception is rethrown.
        /// </summary>
        internal static void DragInitControl(Borland.Vcl.TControl Control, bool Immediate, int Threshold)
        {
            DragControl = Control;
            try
            {
                Borland.Vcl.TDragObject NewDragObject = null;
                DragInternalObject = false;
                if (Control.FDragKind == Borland.Vcl.TDragKind.dkDrag)
                {
                    Control.DoStartDrag(ref NewDragObject);
                    if (DragControl == null)
                    {
                        Borland.Delphi.Units.System.CurrentException = null;
                        return;
                    }
                    if (NewDragObject == null)
                    {
                        NewDragObject = new Borland.Vcl.TDragControlObject(Control);
                        DragInternalObject = true;
                    }
                }
                else
                {
                    Control.DoStartDock(ref NewDragObject);
                    if (DragControl == null)
                    {
                        Borland.Delphi.Units.System.CurrentException = null;
                        return;
                    }
                    if (NewDragObject == null)
                    {
                        NewDragObject = new Borland.Vcl.TDragDockObject(Control);
                        DragInternalObject = true;
                    }
                    Borland.Vcl.TDragDockObject DockObject = NewDragObject as Borland.Vcl.TDragDockObject;
                    // The dock rectangle is in screen coordinates. A windowed control uses its
                    // window rectangle. Otherwise the top-left is the cursor for a control with no
                    // parent, or else the control's client origin on screen, and the size comes
                    // from Width and Height. For example, origin (200,150) with size 80 by 20
                    // gives (200,150)-(280,170).
                    if (DockObject.Control is Borland.Vcl.TWinControl) Borland.Vcl.Units.Windows.GetWindowRect((DockObject.Control as Borland.Vcl.TWinControl).Handle, out DockObject.FDockRect);
                    else
                    {
                        if (DockObject.Control.Parent == null && !(DockObject.Control is Borland.Vcl.TWinControl))
                        {
                            Borland.Vcl.TPoint CursorPos;
                            Borland.Vcl.Units.Windows.GetCursorPos(out CursorPos);
                            DockObject.FDockRect.TopLeft = CursorPos;
                        }
                        else DockObject.FDockRect.TopLeft = DockObject.Control.ClientToScreen(Borland.Vcl.Units.Types.Point(0, 0));
                        DockObject.FDockRect.BottomRight = Borland.Vcl.Units.Types.Point(DockObject.FDockRect.Left + DockObject.Control.Width, DockObject.FDockRect.Top + DockObject.Control.Height);
                    }
                    // With the two rectangles equal at the start, DragTo draws an outline only
                    // once the dock rectangle changes.
                    DockObject.FEraseDockRect = DockObject.FDockRect;
                }
                DragInit(NewDragObject, Immediate, Threshold);
            }
            catch (System.Exception E)
            {
                Borland.Delphi.Units.System.CurrentException = E is RuntimeWrappedException ? ((RuntimeWrappedException)E).WrappedException : E;
                DragControl = null;
                throw;
            }
        }

        /// <summary>
        /// For a drop during a dock drag, the current host is asked to undock the control. A
        /// floating control, or one with no host, counts as allowed without asking. In every other
        /// case the result is simply whether a target exists.
        /// </summary>
        internal static bool CheckUndock([In] ref Borland.Vcl.TDragDoneState State)
        {
            bool Result = DragObject.DragTarget != null;
            if (State.Drop && ActiveDrag == Borland.Vcl.TDragOperation.dopDock)
            {
                if (DragControl.Floating || DragControl.FHostDockSite == null) Result = true;
                else if (DragControl.FHostDockSite != null) Result = DragControl.FHostDockSite.DoUnDock(DragObject.DragTarget as Borland.Vcl.TWinControl, DragControl);
            }
            return Result;
        }

        /// <summary>
        /// Ends the current drag, dropping when Drop is true. Setting Cancelling makes a nested
        /// DragDone do nothing while this one runs. The steps run in order: release the capture and
        /// erase the outline, decide acceptance, apply a float, clear the globals, send dmDragDrop
        /// or dmDragCancel to the target, and finally call Finished on the saved object.
        /// </summary>
        public static void DragDone(bool Drop)
        {
            Borland.Vcl.TDragDoneState State = default(Borland.Vcl.TDragDoneState);
            State.Drop = Drop;
            Borland.Vcl.TDragDockObject DockObject = null;
            bool Accepted = false;
            Borland.Vcl.TDragMessage DragMsg;
            Borland.Vcl.TDragObject SavedDragObject;
            Borland.Vcl.TPoint TargetPos = default(Borland.Vcl.TPoint);
            if (DragObject != null && !DragObject.Cancelling)
            {
                try
                {
                    DragSave = DragObject;
                    try
                    {
                        DragObject.Cancelling = true;
                        DragObject.FDropped = State.Drop;
                        DragObject.ReleaseCapture(DragCapture);
                        if (ActiveDrag == Borland.Vcl.TDragOperation.dopDock)
                        {
                            DockObject = (Borland.Vcl.TDragDockObject)DragObject;
                            DockObject.EraseDragDockImage();
                            // A dock drag that ends with no target ends floating.
                            DockObject.Floating = DockObject.DragTarget == null;
                        }
                        // Finished receives the target-client position when the target is a
                        // control, and the screen position otherwise.
                        if (DragObject.DragTarget != null && DragObject.DragTarget is Borland.Vcl.TControl) TargetPos = DragObject.DragTargetPos;
                        else TargetPos = DragObject.DragPos;
                        // Accepted needs Drop, a passing CheckUndock, and either a floating dock
                        // or a target that answered nonzero to dmDragLeave. A drag that never
                        // passed the threshold is never accepted.
                        Accepted = CheckUndock(ref State) && ((ActiveDrag == Borland.Vcl.TDragOperation.dopDock && DockObject.Floating) || (ActiveDrag != Borland.Vcl.TDragOperation.dopNone && DoDragOver(Borland.Vcl.TDragMessage.dmDragLeave))) && State.Drop;
                        if (ActiveDrag == Borland.Vcl.TDragOperation.dopDock)
                        {
                            if (Accepted && DockObject.Floating)
                            {
                                // If the control about to float is its form's active control, the
                                // form's ActiveControl is cleared first.
                                Borland.Vcl.TCustomForm ParentForm = Borland.Vcl.Units.Forms.GetParentForm(DockObject.Control, true);
                                if (ParentForm != null && object.Equals(ParentForm.ActiveControl, DockObject.Control)) ParentForm.ActiveControl = null;
                                DragControl.FloatControl((Borland.Vcl.TDragDockObject)DragObject);
                            }
                        }
                        else if (DragImageList != null) DragImageList.EndDrag();
                        else Borland.Vcl.Units.Windows.SetCursor(DragSaveCursor);
                        DragControl = null;
                        if (DragMsgRef != null)
                        {
                            DragMsgRef.Free();
                            DragMsgRef = null;
                        }
                        // DragObject is cleared before the final message, so code run by the
                        // target sees no drag in progress; DragSave still holds the object.
                        DragObject = null;
                        if (DragSave != null && DragSave.DragTarget != null)
                        {
                            DragMsg = Borland.Vcl.TDragMessage.dmDragDrop;
                            // A cancel zeroes both the stored drag position and the position
                            // passed to Finished; a drag rejected at (300,40) therefore reports
                            // (0,0).
                            if (!Accepted)
                            {
                                DragMsg = Borland.Vcl.TDragMessage.dmDragCancel;
                                DragSave.FDragPos.X = 0;
                                DragSave.FDragPos.Y = 0;
                                TargetPos.X = 0;
                                TargetPos.Y = 0;
                            }
                            SavedDragObject = DragSave;
                            try
                            {
                                DragMessage(DragSave.DragHandle, DragMsg, DragSave, DragSave.DragTarget, DragSave.DragPos);
                            }
                            finally
                            {
                                // If the target's handler cleared DragSave, it is restored here so
                                // Finished below still runs.
                                if (DragSave == null) DragSave = SavedDragObject;
                            }
                        }
                    }
                    finally
                    {
                        // Runs even if an earlier step throws. QualifyingSites is freed, Finished
                        // runs with the final acceptance, and DragMsgRef and DragObject are
                        // cleared.
                        QualifyingSites.Free();
                        QualifyingSites = null;
                        if (DragSave != null)
                        {
                            DragSave.Cancelling = false;
                            DragSave.Finished(DragSave.DragTarget, TargetPos.X, TargetPos.Y, Accepted);
                        }
                        if (DragMsgRef != null)
                        {
                            DragMsgRef.Free();
                            DragMsgRef = null;
                        }
                        DragObject = null;
                    }
                }
                finally
                {
                    // Outermost cleanup that always leaves the globals in the no-drag state.
                    DragControl = null;
                    DragSave = null;
                    ActiveDrag = Borland.Vcl.TDragOperation.dopNone;
                }
            }
        }

        /// <summary>
        /// Ends any drag without dropping. DragControl is cleared even when no drag object exists,
        /// so calling this from a start handler makes DragInitControl give up.
        /// </summary>
        public static void CancelDrag() { if (DragObject != null) DragDone(false); DragControl = null; }

        /// <summary>
        /// Climbs from the window under Pos through its parents to the first window recorded in
        /// ControlHash. Unlike DragFindWindow, it does not require the window to belong to this
        /// process.
        /// </summary>
        public static Borland.Vcl.TWinControl FindVCLWindow([In] Borland.Vcl.TPoint Pos)
        {
            Borland.Vcl.TWinControl Result = null;
            for (System.IntPtr Handle = Borland.Vcl.Units.Windows.WindowFromPoint(Pos); Handle != System.IntPtr.Zero; Handle = Borland.Vcl.Units.Windows.GetParent(Handle))
            {
                Result = FindControl(Handle);
                if (Result != null) break;
            }
            return Result;
        }

        /// <summary>
        /// Returns the innermost control at Pos: the child control at that point in the window's
        /// client coordinates, or the window itself when no child is there. AllowDisabled lets
        /// disabled children match.
        /// </summary>
        public static Borland.Vcl.TControl FindDragTarget([In] Borland.Vcl.TPoint Pos, bool AllowDisabled)
        {
            Borland.Vcl.TControl Result = null;
            Borland.Vcl.TWinControl Window = FindVCLWindow(Pos);
            if (Window != null)
            {
                Result = Window;
                Borland.Vcl.TControl Control = Window.ControlAtPos(Window.ScreenToClient(Pos), AllowDisabled, false, false);
                if (Control != null) Result = Control;
            }
            return Result;
        }

        /// <summary>
        /// Creates the list on the first add.
        /// </summary>
        internal static void ListAdd(ref Borland.Vcl.TList List, object Item) { if (List == null) List = new Borland.Vcl.TList(); List.Add(Item); }

        /// <summary>
        /// Frees the list and sets it to null once it becomes empty, which pairs with the lazy
        /// creation in ListAdd; List must already exist.
        /// </summary>
        internal static void ListRemove(ref Borland.Vcl.TList List, object Item) { List.Remove(Item); if (List.Count == 0) { List.Free(); List = null; } }

        /// <summary>
        /// Subtracts DX and DY from the current window origin. For example, origin (0,0) with DX 10
        /// and DY 5 becomes (-10,-5), so later drawing lands 10 right and 5 down.
        /// </summary>
        public static void MoveWindowOrg([THandle] System.IntPtr DC, int DX, int DY) { Borland.Vcl.TPoint Point; Borland.Vcl.Units.Windows.GetWindowOrgEx(DC, out Point); Borland.Vcl.Units.Windows.SetWindowOrgEx(DC, Point.X - DX, Point.Y - DY, System.IntPtr.Zero); }

        /// <summary>
        /// Releases the handle of the first canvas, in list order, that can be locked without
        /// waiting, and then stops; canvases locked elsewhere are skipped. The canvas lock and the
        /// list lock are both released on every path.
        /// </summary>
        internal static void FreeDeviceContext()
        {
            Borland.Vcl.TList List = CanvasList.LockList();
            try
            {
                for (int I = 0; I < List.Count; I++)
                {
                    Borland.Vcl.TControlCanvas Canvas = List[I] as Borland.Vcl.TControlCanvas;
                    if (Canvas.TryLock())
                    {
                        try
                        {
                            Canvas.FreeHandle();
                            Borland.Delphi.Units.System.CurrentException = null;
                            return;
                        }
                        finally
                        {
                            Canvas.Unlock();
                        }
                    }
                }
            }
            finally
            {
                CanvasList.UnlockList();
            }
        }

        /// <summary>
        /// Releases the handle of every canvas that can be locked right now, walking from the end
        /// of the list; canvases in use are skipped.
        /// </summary>
        internal static void FreeDeviceContexts()
        {
            Borland.Vcl.TList List = CanvasList.LockList();
            try
            {
                for (int I = List.Count - 1; I >= 0; I--)
                {
                    Borland.Vcl.TControlCanvas Canvas = List[I] as Borland.Vcl.TControlCanvas;
                    if (Canvas.TryLock())
                    {
                        try
                        {
                            Canvas.FreeHandle();
                        }
                        finally
                        {
                            Canvas.Unlock();
                        }
                    }
                }
            }
            finally
            {
                CanvasList.UnlockList();
            }
        }

        /// <summary>
        /// Wraps a native procedure pointer in a TWndProcWrapper and returns a delegate bound to
        /// that wrapper's WndProc.
        /// </summary>
        internal static Borland.Vcl.Units.TFNWndProc IntPtrToWndProc(System.IntPtr WndProc) { Borland.Vcl.TWndProcWrapper Wrapper = new Borland.Vcl.TWndProcWrapper(WndProc); return new Borland.Vcl.Units.TFNWndProc(Wrapper.WndProc); }

        /// <summary>
        /// Copies the style, extra byte counts, instance, icon, cursor, background brush and menu
        /// name; every other WNDCLASS field keeps its default.
        /// </summary>
        internal static Borland.Vcl.tagWNDCLASS WndClassFromWndClassInfo(Borland.Vcl.TWndClassInfo WndClassInfo)
        {
            Borland.Vcl.tagWNDCLASS WndClass = default(Borland.Vcl.tagWNDCLASS);
            WndClass.style = WndClassInfo.style;
            WndClass.cbClsExtra = WndClassInfo.cbClsExtra;
            WndClass.cbWndExtra = WndClassInfo.cbWndExtra;
            WndClass.hInstance = WndClassInfo.hInstance;
            WndClass.hIcon = WndClassInfo.hIcon;
            WndClass.hCursor = WndClassInfo.hCursor;
            WndClass.hbrBackground = WndClassInfo.hbrBackground;
            WndClass.lpszMenuName = WndClassInfo.lpszMenuName;
            return WndClass;
        }

        /// <summary>
        /// Passes the message on to the control that owns ControlHandle, with 48128 added to the
        /// message number, and stores the control's answer in Msg.Result. For example, message 273
        /// reaches the control as 48401. It returns false when the handle maps to no control.
        /// </summary>
        internal static bool DoControlMsg([THandle] System.IntPtr ControlHandle, ref object Message)
        {
            Borland.Vcl.TWinControl Control = FindControl(ControlHandle);
            if (Control != null)
            {
                Borland.Vcl.TMessage Msg = Borland.Vcl.Units.Messages.UnwrapMessage(Message);
                Msg.Result = Control.Perform((uint)(Msg.Msg + 48128), Msg.WParam, Msg.LParam);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Converts a client point to window-relative coordinates by way of screen space. For
        /// example, client (0,0) at screen (108,131), in a window whose rectangle starts at
        /// (100,100), gives (8,31).
        /// </summary>
        internal static Borland.Vcl.TPoint ClientToWindow([THandle] System.IntPtr Handle, int X, int Y)
        {
            Borland.Vcl.TPoint Result = default(Borland.Vcl.TPoint);
            Borland.Vcl.TRect WindowRect;
            Borland.Vcl.TPoint Point = default(Borland.Vcl.TPoint);
            Point.X = X;
            Point.Y = Y;
            Borland.Vcl.Units.Windows.ClientToScreen(Handle, ref Point);
            Borland.Vcl.Units.Windows.GetWindowRect(Handle, out WindowRect);
            Result.X = Point.X - WindowRect.Left;
            Result.Y = Point.Y - WindowRect.Top;
            return Result;
        }

        /// <summary>
        /// Returns StartZone itself if visible, else the first visible sibling after it, or null
        /// when there is none.
        /// </summary>
        internal static Borland.Vcl.TDockZone NextVisibleZone(Borland.Vcl.TDockZone StartZone) { Borland.Vcl.TDockZone Zone = StartZone; while (Zone != null && !Zone.Visible) Zone = Zone.FNextSibling; return Zone; }

        /// <summary>
        /// True when the parent zone exists and has an orientation, or when Zone is the tree's top
        /// zone and has its own orientation. It is false for an unoriented top zone, and for any
        /// zone other than the top zone whose parent is missing or unoriented.
        /// </summary>
        internal static bool IsOrientationSet(Borland.Vcl.TDockZone Zone) { return !((Zone.FParentZone == null || Zone.FParentZone.FOrientation == Borland.Vcl.TDockOrientation.doNoOrient) && (!object.Equals(Zone.FTree.FTopZone, Zone) || Zone.FOrientation == Borland.Vcl.TDockOrientation.doNoOrient)); }

        /// <summary>
        /// Acts only under a Far East locale. It binds WINNLSEnableIME from the already loaded
        /// USER32 if that has not been done yet, and loads imm32.dll and binds its exports if the
        /// library is not loaded yet. A failed load leaves IMM32DLL at zero, so a later call tries
        /// again. Error mode 32768 is in force during the loading and is restored in finally.
        /// </summary>
        internal static void InitIMM32()
        {
            if (Borland.Vcl.Units.SysUtils.SysLocale.FarEast)
            {
                uint OldErrorMode = Borland.Vcl.Units.Windows.SetErrorMode(32768u);
                try
                {
                    object Proc;
                    if (_WINNLSEnableIME == null)
                    {
                        System.IntPtr User32Handle = Borland.Vcl.Units.Windows.GetModuleHandle("USER32");
                        Proc = _WINNLSEnableIME;
                        Borland.Vcl.Units.WinUtils.BindProcAddress(ref Proc, typeof(Borland.Vcl.Units.TFNWINNLSEnableIME), User32Handle, "WINNLSEnableIME");
                        _WINNLSEnableIME = Proc as Borland.Vcl.Units.TFNWINNLSEnableIME;
                    }
                    if (IMM32DLL == System.IntPtr.Zero)
                    {
                        IMM32DLL = Borland.Vcl.Units.Windows.LoadLibrary("imm32.dll");
                        if (IMM32DLL != System.IntPtr.Zero)
                        {
                            IMM32Handle = new Borland.Vcl.Units.TSafeModuleHandle(IMM32DLL);
                            Proc = _ImmGetContext;
                            Borland.Vcl.Units.WinUtils.BindProcAddress(ref Proc, typeof(Borland.Vcl.Units.TFNImmGetContext), IMM32DLL, "ImmGetContext");
                            _ImmGetContext = Proc as Borland.Vcl.Units.TFNImmGetContext;
                            Proc = _ImmReleaseContext;
                            Borland.Vcl.Units.WinUtils.BindProcAddress(ref Proc, typeof(Borland.Vcl.Units.TFNImmReleaseContext), IMM32DLL, "ImmReleaseContext");
                            _ImmReleaseContext = Proc as Borland.Vcl.Units.TFNImmReleaseContext;
                            Proc = _ImmGetConversionStatus;
                            Borland.Vcl.Units.WinUtils.BindProcAddress(ref Proc, typeof(Borland.Vcl.Units.TFNImmGetConversionStatus), IMM32DLL, "ImmGetConversionStatus");
                            _ImmGetConversionStatus = Proc as Borland.Vcl.Units.TFNImmGetConversionStatus;
                            Proc = _ImmSetConversionStatus;
                            Borland.Vcl.Units.WinUtils.BindProcAddress(ref Proc, typeof(Borland.Vcl.Units.TFNImmSetConversionStatus), IMM32DLL, "ImmSetConversionStatus");
                            _ImmSetConversionStatus = Proc as Borland.Vcl.Units.TFNImmSetConversionStatus;
                            Proc = _ImmSetOpenStatus;
                            Borland.Vcl.Units.WinUtils.BindProcAddress(ref Proc, typeof(Borland.Vcl.Units.TFNImmSetOpenStatus), IMM32DLL, "ImmSetOpenStatus");
                            _ImmSetOpenStatus = Proc as Borland.Vcl.Units.TFNImmSetOpenStatus;
                            Proc = _ImmSetCompositionWindow;
                            Borland.Vcl.Units.WinUtils.BindProcAddress(ref Proc, typeof(Borland.Vcl.Units.TFNImmSetCompositionWindow), IMM32DLL, "ImmSetCompositionWindow");
                            _ImmSetCompositionWindow = Proc as Borland.Vcl.Units.TFNImmSetCompositionWindow;
                            Proc = _ImmSetCompositionFont;
                            // The composition font and composition string exports bound here are
                            // the A-suffixed entry points.
                            Borland.Vcl.Units.WinUtils.BindProcAddress(ref Proc, typeof(Borland.Vcl.Units.TFNImmSetCompositionFont), IMM32DLL, "ImmSetCompositionFontA");
                            _ImmSetCompositionFont = Proc as Borland.Vcl.Units.TFNImmSetCompositionFont;
                            Proc = _ImmGetCompositionString;
                            Borland.Vcl.Units.WinUtils.BindProcAddress(ref Proc, typeof(Borland.Vcl.Units.TFNImmGetCompositionString), IMM32DLL, "ImmGetCompositionStringA");
                            _ImmGetCompositionString = Proc as Borland.Vcl.Units.TFNImmGetCompositionString;
                            Proc = _ImmIsIME;
                            Borland.Vcl.Units.WinUtils.BindProcAddress(ref Proc, typeof(Borland.Vcl.Units.TFNImmIsIME), IMM32DLL, "ImmIsIME");
                            _ImmIsIME = Proc as Borland.Vcl.Units.TFNImmIsIME;
                            Proc = _ImmNotifyIME;
                            Borland.Vcl.Units.WinUtils.BindProcAddress(ref Proc, typeof(Borland.Vcl.Units.TFNImmNotifyIME), IMM32DLL, "ImmNotifyIME");
                            _ImmNotifyIME = Proc as Borland.Vcl.Units.TFNImmNotifyIME;
                        }
                    }
                }
                finally
                {
                    Borland.Vcl.Units.Windows.SetErrorMode(OldErrorMode);
                }
            }
        }

        /// <summary>
        /// Passes -1 for true and 0 for false as the LongBool, and returns false when
        /// WINNLSEnableIME was not bound.
        /// </summary>
        public static bool Win32NLSEnableIME([THandle] System.IntPtr hWnd, bool Enable) { if (_WINNLSEnableIME != null) return _WINNLSEnableIME(hWnd, (Borland.Delphi.LongBool)(Enable ? -1 : 0)); else return false; }

        /// <summary>
        /// Does nothing outside a Far East locale or for imDontCare. imDisable only disables the
        /// IME for the window. Any other mode enables it and, when imm32.dll is loaded and the
        /// window has an input context, sets the open state and conversion mode, writes the status
        /// back and releases the context.
        /// </summary>
        public static void SetImeMode([THandle] System.IntPtr hWnd, Borland.Vcl.TImeMode Mode)
        {
            if (!Borland.Vcl.Units.SysUtils.SysLocale.FarEast || Mode == Borland.Vcl.TImeMode.imDontCare) return;
            if (Mode == Borland.Vcl.TImeMode.imDisable) Win32NLSEnableIME(hWnd, false);
            else
            {
                Win32NLSEnableIME(hWnd, true);
                if (IMM32DLL != System.IntPtr.Zero)
                {
                    System.IntPtr IMC = _ImmGetContext(hWnd);
                    if (IMC != System.IntPtr.Zero)
                    {
                        uint Conversion = 0, Sentence = 0;
                        _ImmGetConversionStatus(IMC, ref Conversion, ref Sentence);
                        switch (Mode)
                        {
                            case Borland.Vcl.TImeMode.imClose:
                                _ImmSetOpenStatus(IMC, false);
                                break;
                            case Borland.Vcl.TImeMode.imOpen:
                                _ImmSetOpenStatus(IMC, true);
                                break;
                            default:
                                _ImmSetOpenStatus(IMC, true);
                                _ImmGetConversionStatus(IMC, ref Conversion, ref Sentence);
                                // The other modes open the IME, read the status again, clear bits
                                // 0, 1 and 3 of Conversion, and OR in the table byte at Mode minus
                                // 4. For example, a mode with value 5 uses the second byte, 8,
                                // which turns conversion 0x0B into 0x08.
                                Conversion = Conversion & 0xFFFFFFF4u | ImeModeConversionFlags[(int)Mode - 4];
                                break;
                        }
                        // For imClose and imOpen, the conversion status read at the start is
                        // written back unchanged.
                        _ImmSetConversionStatus(IMC, Conversion, Sentence);
                        _ImmReleaseContext(hWnd, IMC);
                    }
                }
            }
        }

        /// <summary>
        /// Like the other Imm32 wrappers below, this returns zero or false without calling anything
        /// when imm32.dll is not loaded.
        /// </summary>
        [return: THandle]
        public static System.IntPtr Imm32GetContext([THandle] System.IntPtr hWnd) { if (IMM32DLL != System.IntPtr.Zero) return _ImmGetContext(hWnd); else return System.IntPtr.Zero; }

        public static bool Imm32ReleaseContext([THandle] System.IntPtr hWnd, [THandle] System.IntPtr hImc) { if (IMM32DLL != System.IntPtr.Zero) return _ImmReleaseContext(hWnd, hImc); else return false; }

        public static bool Imm32SetCompositionWindow([THandle] System.IntPtr hImc, Borland.Vcl.Units.tagCOMPOSITIONFORM lpCompForm) { if (IMM32DLL != System.IntPtr.Zero) return _ImmSetCompositionWindow(hImc, ref lpCompForm); else return false; }

        public static bool Imm32SetCompositionFont([THandle] System.IntPtr hImc, ref tagLOGFONT lpLogfont) { if (IMM32DLL != System.IntPtr.Zero) return _ImmSetCompositionFont(hImc, ref lpLogfont); else return false; }

        public static bool Imm32IsIME([THandle] System.IntPtr hKl) { if (IMM32DLL != System.IntPtr.Zero) return _ImmIsIME(hKl); else return false; }

        public static bool Imm32NotifyIME([THandle] System.IntPtr hImc, uint dwAction, uint dwIndex, uint dwValue) { if (IMM32DLL != System.IntPtr.Zero) return _ImmNotifyIME(hImc, dwAction, dwIndex, dwValue); else return false; }

        /// <summary>
        /// Frees, in turn, the objects InitControls created: the flag control, Application, Screen,
        /// Mouse and the canvas list, setting each reference to null. It also closes the imm32
        /// handle when one was wrapped. FlagControl passes through an object local because
        /// FreeAndNil takes a ref object.
        /// </summary>
        internal static void DoneControls()
        {
            object Flag = FlagControl;
            Borland.Vcl.Units.SysUtils.FreeAndNil(ref Flag);
            FlagControl = Flag as Borland.Vcl.TControl;
            Borland.Vcl.Units.Forms.Application.Free();
            Borland.Vcl.Units.Forms.Application = null;
            Borland.Vcl.Units.Forms.Screen.Free();
            Borland.Vcl.Units.Forms.Screen = null;
            Mouse.Free();
            Mouse = null;
            CanvasList.Free();
            CanvasList = null;
            if (IMM32Handle != null) IMM32Handle.Close();
        }

        /// <summary>
        /// Registered by InitControls for the current domain's DomainUnload event.
        /// </summary>
        internal static void AppDomainUnload(object Sender, System.EventArgs E) { DoneControls(); }

        /// <summary>
        /// Creates the canvas list first and then tries the IME binding. Next it creates Mouse,
        /// Screen, Application with hints on, and the flag control. It then registers DoneControls
        /// for domain unload and the cursor name converters for TCursor, and binds AnimateWindow
        /// when USER32 is present. The assert covers the unmanaged calls made here.
        /// </summary>
        [SecurityPermission(SecurityAction.Assert, UnmanagedCode = true)]
        internal static void InitControls()
        {
            CanvasList = new Borland.Vcl.TThreadList();
            InitIMM32();
            Mouse = new Borland.Vcl.TMouse();
            Borland.Vcl.Units.Forms.Screen = new Borland.Vcl.TScreen(null);
            Borland.Vcl.Units.Forms.Application = new Borland.Vcl.TApplication(null);
            Borland.Vcl.Units.Forms.Application.ShowHint = true;
            FlagControl = new Borland.Vcl.TControl(null);

            System.IntPtr User32Handle = Windows.GetModuleHandle("USER32");
            System.AppDomain.CurrentDomain.DomainUnload += new System.EventHandler(AppDomainUnload);
            Borland.Vcl.Units.Classes.RegisterIntegerConsts(typeof(Borland.Vcl.TCursor), new Borland.Vcl.TIdentToInt(IdentToCursor), new Borland.Vcl.TIntToIdent(CursorToIdent));
            if (User32Handle != System.IntPtr.Zero)
            {
                System.Object TempAnimateWindowProc = (AnimateWindowProc as System.Object);
                Borland.Vcl.Units.WinUtils.BindProcAddress(ref TempAnimateWindowProc, typeof(Borland.Vcl.TAnimateWindowProc), User32Handle, "AnimateWindow");
                AnimateWindowProc = TempAnimateWindowProc as Borland.Vcl.TAnimateWindowProc;

                SupportsAnimateWindow = AnimateWindowProc != null;
            }
        }

        /// <summary>
        /// Called last by the static constructor. NewStyleControls is set before InitControls runs,
        /// and NullDockSite is created after it.
        /// </summary>
        public static void InitUnit()
        {
            NewStyleControls = (((byte)Borland.Vcl.Units.Windows.GetVersion()) >= (4));
            InitControls();
            NullDockSite = new Borland.Vcl.TWinControl(null);
        }

        private static class TypeReferences
        {
            private static TModalResult TModalResult;
            private static TCursor TCursor;
            private static object TCustomData;
            private static object TCustomLongData;
            private static System.IntPtr TWindowProcPtr;
            private static TWMNoParams TCMActivate;
            private static TWMNoParams TCMDeactivate;
            private static TWMNoParams TCMGotFocus;
            private static TWMNoParams TCMLostFocus;
            private static TWMKey TCMDialogKey;
            private static TWMKey TCMDialogChar;
            private static TWMPosition TCMHitTest;
            private static TWMNoParams TCMEnter;
            private static TWMNoParams TCMExit;
            private static TWMMouse TCMDesignHitTest;
            private static TWMKey TCMWantSpecialKey;
            private static TCMObjectMsg TCMObjectMsg;
            private static TCMControlMsg TCMControlMsg;
            private static TCMMouseWheel TCMMouseWheel;
            private static TCMCancelMode TCMCancelMode;
            private static TCMChildKey TCMChildKey;
            private static TCMChanged TCMChanged;
            private static THintInfo THintInfo;
            private static TCMHintInfo TCMHintInfo;
            private static TCMHintInfo TCMHintShow;
            private static TCMParentFontChanged TCMParentFontChanged;
            private static TDragMessage TDragMessage;
            private static TDragRec TDragRec;
            private static TCMDrag TCMDrag;
            private static TDockNotifyRec TDockNotifyRec;
            private static TCMDockNotification TCMDockNotification;
            private static TPopupFormInfo TPopupFormInfo;
            private static TCMPopupHWndDestroy TCMPopupHWndDestroy;
            private static TCMCreatePopup TCMCreatePopup;
            private static TAlign TAlign;
            private static object TDragTarget;
            private static TDragObject TDragObject;
            private static TBaseDragControlObject TBaseDragControlObject;
            private static TDragControlObject TDragControlObject;
            private static TDragDockObject TDragDockObject;
            private static TFinalizeHWNDNotify TFinalizeHWNDNotify;
            private static THwndWrapper THwndWrapper;
            private static TCanvasDC TCanvasDC;
            private static TControlCanvas TControlCanvas;
            private static TCustomControlAction TCustomControlAction;
            private static TControlActionLink TControlActionLink;
            private static TControlState TControlState;
            private static TControlStyle TControlStyle;
            private static TMouseButton TMouseButton;
            private static TMouseActivate TMouseActivate;
            private static TDragMode TDragMode;
            private static TDragState TDragState;
            private static TDragKind TDragKind;
            private static TTabOrder TTabOrder;
            private static TMouseActivateRec TMouseActivateRec;
            private static TCMMouseActivate TCMMouseActivate;
            private static TScalingFlags TScalingFlags;
            private static TAnchorKind TAnchorKind;
            private static TAnchors TAnchors;
            private static TConstraintSize TConstraintSize;
            private static TSizeConstraints TSizeConstraints;
            private static TMarginSize TMarginSize;
            private static TMargins TMargins;
            private static TPadding TPadding;
            private static TMouseEvent TMouseEvent;
            private static TMouseMoveEvent TMouseMoveEvent;
            private static TMouseActivateEvent TMouseActivateEvent;
            private static TKeyEvent TKeyEvent;
            private static TKeyPressEvent TKeyPressEvent;
            private static TDragOverEvent TDragOverEvent;
            private static TDragDropEvent TDragDropEvent;
            private static TStartDragEvent TStartDragEvent;
            private static TEndDragEvent TEndDragEvent;
            private static TDockDropEvent TDockDropEvent;
            private static TDockOverEvent TDockOverEvent;
            private static TUnDockEvent TUnDockEvent;
            private static TStartDockEvent TStartDockEvent;
            private static TGetSiteInfoEvent TGetSiteInfoEvent;
            private static TCanResizeEvent TCanResizeEvent;
            private static TConstrainedResizeEvent TConstrainedResizeEvent;
            private static TMouseWheelEvent TMouseWheelEvent;
            private static TMouseWheelUpDownEvent TMouseWheelUpDownEvent;
            private static TContextPopupEvent TContextPopupEvent;
            private static TDockOrientation TDockOrientation;
            private static IControl IControl;
            private static TControl TControl;
            private static TCreateParams TCreateParams;
            private static TWinControlActionLink TWinControlActionLink;
            private static IWinControl IWinControl;
            private static TImeMode TImeMode;
            private static TAlignInfo TAlignInfo;
            private static TBorderWidth TBorderWidth;
            private static TBevelCut TBevelCut;
            private static TBevelEdge TBevelEdge;
            private static TBevelEdges TBevelEdges;
            private static TBevelKind TBevelKind;
            private static TBevelWidth TBevelWidth;
            private static IDockManager IDockManager;
            private static TAlignInsertBeforeEvent TAlignInsertBeforeEvent;
            private static TAlignPositionEvent TAlignPositionEvent;
            private static TWinControl TWinControl;
            private static TCustomControl TCustomControl;
            private static THintWindow THintWindow;
            private static TDragImageList TDragImageList;
            private static TImageList TImageList;
            private static TDockZone TDockZone;
            private static TForEachZoneProc TForEachZoneProc;
            private static TDockTree TDockTree;
            private static TCustomPanningWindow TCustomPanningWindow;
            private static TMouse TMouse;
            private static TAnimateWindowProc TAnimateWindowProc;
        }

    }

}
