/*
 * Runs a Windows GUI program around one hidden application window. Run shows the main form as
 * asked and loops HandleMessage until Terminated. In that loop ProcessMessage removes one queued
 * message and passes it through OnMessage and the pre-process, hint, MDI, key and dialog filters
 * before dispatching it, and Idle runs when the queue is empty. Messages for the application
 * window itself go through WndProc, which first offers them to the hooks in FWindowHooks and then
 * handles activation, minimizing, enabling, help and painting. Minimize, Restore, activation and
 * enabling keep nesting counters (FTopMostLevel, FPopupLevel), so topmost windows and owned popups
 * are pushed down or hidden once and come back only when every matching call has been undone.
 */
namespace Borland.Vcl
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Security.Permissions;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Text;
    using Borland.Delphi;
    using Borland.Vcl.Units;


    [TUnitName("Borland.Vcl.Forms")]
    [RootDesignerSerializerAttribute("", "", false)]
    public partial class TApplication : Component, IDisposable, IComponentHost, IPersistentNamed
    {
        #region Constants

        private const uint WM_NULL = 0x0000;
        private const uint WM_SIZE = 0x0005;
        private const uint WM_SETFOCUS = 0x0007;
        private const uint WM_ENABLE = 0x000A;
        private const uint WM_PAINT = 0x000F;
        private const uint WM_CLOSE = 0x0010;
        private const uint WM_QUERYENDSESSION = 0x0011;
        private const uint WM_QUIT = 0x0012;
        private const uint WM_ERASEBKGND = 0x0014;
        private const uint WM_ENDSESSION = 0x0016;
        private const uint WM_SETTINGCHANGE = 0x001A;
        private const uint WM_ACTIVATEAPP = 0x001C;
        private const uint WM_FONTCHANGE = 0x001D;
        private const uint WM_CANCELMODE = 0x001F;
        private const uint WM_ICONERASEBKGND = 0x0027;
        private const uint WM_QUERYDRAGICON = 0x0037;
        private const uint WM_HELP = 0x0053;
        private const uint WM_SETICON = 0x0080;
        private const uint WM_KEYFIRST = 0x0100;
        private const uint WM_KEYLAST = 0x0109;
        private const uint WM_SYSCOMMAND = 0x0112;
        private const uint WM_CTLCOLORMSGBOX = 0x0132;
        private const uint WM_CTLCOLOREDIT = 0x0133;
        private const uint WM_CTLCOLORLISTBOX = 0x0134;
        private const uint WM_CTLCOLORBTN = 0x0135;
        private const uint WM_CTLCOLORDLG = 0x0136;
        private const uint WM_CTLCOLORSCROLLBAR = 0x0137;
        private const uint WM_CTLCOLORSTATIC = 0x0138;
        private const uint WM_THEMECHANGED = 0x031A;

        /// <summary>
        /// Private messages of this framework start at CM_BASE, and each CM_ constant below is
        /// CM_BASE plus a fixed offset; for example, CM_APPKEYDOWN is 0xB000 + 22 = 0xB016.
        /// </summary>
        private const uint CM_BASE = 0xB000;
        private const uint CM_APPACTIVATE = CM_BASE + 0;
        private const uint CM_APPDEACTIVATE = CM_BASE + 1;
        private const uint CM_APPKEYDOWN = CM_BASE + 22;
        private const uint CM_APPSYSCOMMAND = CM_BASE + 23;
        private const uint CM_ENTER = CM_BASE + 26;
        private const uint CM_ICONCHANGED = CM_BASE + 29;
        private const uint CM_HELPCONTROL = CM_BASE + 31;
        private const uint CM_DIALOGHANDLE = CM_BASE + 49;
        private const uint CM_RECREATEWND = CM_BASE + 51;
        private const uint CM_BIDIMODECHANGED = CM_BASE + 61;
        private const uint CM_HINTSHOWPAUSE = CM_BASE + 65;
        private const uint CM_CREATEPOPUP = CM_BASE + 73;
        private const uint CM_HINTSHOW = CM_BASE + 48;
        /// <summary>
        /// A notification reflected back to a control is sent as CN_BASE plus the original message
        /// number. WndProc does this for the WM_CTLCOLOR messages and IsKeyMsg for key messages, so
        /// WM_KEYFIRST (0x0100) arrives as 0xBD00.
        /// </summary>
        private const uint CN_BASE = 0xBC00;

        private const uint PM_REMOVE = 1;
        private const uint GW_HWNDPREV = 3;
        private const uint GW_OWNER = 4;
        private const int GWL_EXSTYLE = -20;
        private const int GCL_HICON = -14;
        /// <summary>
        /// These are the special insert-after values of SetWindowPos. DoNormalizeTopMosts pushes
        /// windows out of the topmost band with HWND_NOTOPMOST, and RestoreTopMosts lifts them back
        /// with HWND_TOPMOST.
        /// </summary>
        private const int HWND_TOPMOST = -1;
        private const int HWND_NOTOPMOST = -2;
        private const long WS_EX_TOPMOST = 0x00000008;
        private const long WS_EX_NOACTIVATE = 0x08000000;

        private const uint SWP_NOSIZE = 0x0001;
        private const uint SWP_NOMOVE = 0x0002;
        private const uint SWP_NOZORDER = 0x0004;
        private const uint SWP_NOREDRAW = 0x0008;
        private const uint SWP_NOACTIVATE = 0x0010;
        private const uint SWP_SHOWWINDOW = 0x0040;
        private const uint SWP_HIDEWINDOW = 0x0080;
        private const uint SWP_NOOWNERZORDER = 0x0200;

        private const int SW_HIDE = 0;
        private const int SW_SHOWMAXIMIZED = 3;
        private const int SW_SHOW = 5;
        private const int SW_MINIMIZE = 6;
        private const int SW_SHOWMINNOACTIVE = 7;
        private const int SW_RESTORE = 9;

        /// <summary>
        /// The system keeps the low four bits of a WM_SYSCOMMAND wParam for itself, so WndProc
        /// masks them off before comparing; for example, 0xF022 &amp; 0xFFF0 gives 0xF020, which is
        /// SC_MINIMIZE.
        /// </summary>
        private const int SC_COMMANDMASK = 0xFFF0;
        private const int SC_MINIMIZE = 0xF020;
        private const int SC_RESTORE = 0xF120;
        private const int SIZE_MINIMIZED = 1;
        private const int ICON_BIG = 1;
        private const int IDI_APPLICATION = 32512;
        private const int SM_CXSCREEN = 0;
        private const int SM_CYSCREEN = 1;
        private const int SM_CYCURSOR = 14;
        private const uint LOCALE_USER_DEFAULT = 0x0400;
        private const uint MONITOR_DEFAULTTONEAREST = 2;

        private const int MB_OK = 0x00000000;
        private const int MB_ICONSTOP = 0x00000010;
        private const int MB_RTLREADING = 0x00100000;

        /// <summary>
        /// InvokeHelp reads Data as a number for HELP_CONTEXT, HELP_SETCONTENTS and
        /// HELP_CONTEXTPOPUP, and as a string pointer for HELP_KEY, HELP_COMMAND and
        /// HELP_PARTIALKEY.
        /// </summary>
        private const ushort HELP_CONTEXT = 0x0001;
        private const ushort HELP_CONTENTS = 0x0003;
        private const ushort HELP_SETCONTENTS = 0x0005;
        private const ushort HELP_CONTEXTPOPUP = 0x0008;
        private const ushort HELP_KEY = 0x0101;
        private const ushort HELP_COMMAND = 0x0102;
        private const ushort HELP_PARTIALKEY = 0x0105;

        #endregion

        #region Property fields

        /// <summary>
        /// Minimize and WM_SIZE with SIZE_MINIMIZED set this flag. Restore and InternalRestore
        /// clear it, and so does activation in taskbar mode.
        /// </summary>
        internal bool FAppIconic;
        internal TBiDiMode FBiDiMode;
        internal string FBiDiKeyboard;
        internal string FNonBiDiKeyboard;
        /// <summary>
        /// Only CreateForm sets this, and only while it is null. ControlDestroyed clears it when
        /// that form is destroyed.
        /// </summary>
        internal TForm FMainForm;
        /// <summary>
        /// Holds the control under the mouse at the last idle pass, as found by DoMouseIdle. Idle
        /// cancels the hint when it is null.
        /// </summary>
        internal TControl FMouseControl;
        internal IHelpSystem FHelpSystem;
        internal string FHelpFile;
        internal string FHint;
        internal bool FHintActive;
        internal bool FUpdateFormatSettings;
        internal bool FUpdateMetricSettings;
        internal bool FShowMainForm;
        internal TColor FHintColor;
        /// <summary>
        /// The control whose hint is pending or shown. HintMouseMessage sets it, ActivateHint
        /// checks that the cursor is still over it, and CancelHint and ControlDestroyed clear it.
        /// </summary>
        internal TControl FHintControl;
        /// <summary>
        /// Screen rectangle, set by ActivateHint, inside which mouse moves keep the current hint.
        /// HintMouseMessage starts a new cycle once the cursor leaves it.
        /// </summary>
        internal TRect FHintCursorRect;
        internal int FHintHidePause;
        internal int FHintPause;
        internal bool FHintShortCuts;
        internal int FHintShortPause;
        /// <summary>
        /// SetShowHint(true) or ValidateHintWindow creates this window. SetShowHint(false) frees
        /// it, and ValidateHintWindow replaces it when ActivateHint asks for another class.
        /// </summary>
        internal THintWindow FHintWindow;
        internal bool FShowHint;
        /// <summary>
        /// Decides what HintTimerExpired does when the single hint timer fires: tmShow activates
        /// the hint and tmHide hides it.
        /// </summary>
        internal TTimerMode FTimerMode;
        /// <summary>
        /// Id of the hint timer from SetTimer, cut to 16 bits. Zero means no timer, which both
        /// StopHintTimer and StartHintTimer rely on.
        /// </summary>
        internal ushort FTimerHandle;
        internal string FTitle;
        /// <summary>
        /// Windows taken out of the topmost band by the outermost DoNormalizeTopMosts, in
        /// top-to-bottom order. RestoreTopMosts puts them back and empties the list.
        /// </summary>
        internal TList FTopMostList;
        /// <summary>
        /// Nesting depth of NormalizeTopMosts and NormalizeAllTopMosts calls not yet matched by
        /// RestoreTopMosts. Windows move only when it goes from 0 to 1 and from 1 back to 0.
        /// </summary>
        internal int FTopMostLevel;
        /// <summary>
        /// The owners whose popups DoShowOwnedPopups(false) hid, with FPopupLevel as their nesting
        /// count. They work like FTopMostList and FTopMostLevel, except that the list is made on
        /// first use.
        /// </summary>
        internal TList FPopupOwners;
        internal int FPopupLevel;
        internal TIcon FIcon;
        internal bool FTerminate;
        internal bool FActive;
        internal bool FAllowTesting;
        internal IntPtr FTestLib;
        internal bool FHandleCreated;
        internal bool FRunning;
        /// <summary>
        /// TWindowHook delegates that WndProc consults, in list order, before its own handling.
        /// SetHandle keeps CheckIniChange in this list.
        /// </summary>
        internal TList FWindowHooks;
        /// <summary>
        /// Token from Forms.DisableTaskWindows, kept while the application window is disabled.
        /// WM_ENABLE hands it back to EnableTaskWindows and clears it, and a non-null value
        /// prevents a second disable.
        /// </summary>
        internal object FWindowList;
        /// <summary>
        /// IsDlgMsg passes this window to IsDialogMessage so a modeless dialog gets keyboard
        /// navigation; zero turns that filter off.
        /// </summary>
        internal IntPtr FDialogHandle;
        internal bool FAutoDragDocking;
        internal int FActionUpdateDelay;
        /// <summary>
        /// Depth of nested modal loops. ModalStarted and ModalFinished must be called in pairs for
        /// the begin and end events to fire once each.
        /// </summary>
        internal int FModalLevel;
        /// <summary>
        /// Next id handed out by AddPopupForm. Ids only grow, so an id is never reused, even when
        /// its slot is.
        /// </summary>
        internal int FCurrentPopupID;
        /// <summary>
        /// Registered popup forms, one per slot; a slot whose FormID is -1 is free for reuse.
        /// PopupControlProc looks forms up here by id.
        /// </summary>
        internal TPopupForm[] FPopupForms;
        internal TPopupMode FModalPopupMode;
        internal bool FCreatingMainForm;
        internal bool FEnumAllWindowsOnActivateHint;
        internal bool FMainFormOnTaskBar;
        /// <summary>
        /// The last active popup of the application window. It is saved on CM_APPDEACTIVATE, then
        /// refocused and cleared on CM_APPACTIVATE.
        /// </summary>
        internal IntPtr FLastActivePopup;
        /// <summary>
        /// Windows owned by the application window that DoShowOwnedPopups hid in taskbar mode. The
        /// array is emptied when the last popup level is undone.
        /// </summary>
        internal IntPtr[] FOwnedAppWnds;
        /// <summary>
        /// Run checks this: wsMinimized makes the program start minimized and then show the main
        /// form.
        /// </summary>
        internal TWindowState FInitialMainFormState;
        internal TActionEvent FOnActionExecute;
        internal TActionEvent FOnActionUpdate;
        internal TExceptionEvent FOnException;
        internal TGetHandleEvent FOnGetActiveFormHandle;
        internal TGetHandleEvent FOnGetMainFormHandle;
        internal TMessageEvent FOnMessage;
        internal TNotifyEvent FOnModalBegin;
        internal TNotifyEvent FOnModalEnd;
        internal THelpEvent FOnHelp;
        internal TNotifyEvent FOnHint;
        internal TIdleEvent FOnIdle;
        internal TNotifyEvent FOnDeactivate;
        internal TNotifyEvent FOnActivate;
        internal TNotifyEvent FOnMinimize;
        internal TNotifyEvent FOnRestore;
        internal TShortCutEvent FOnShortCut;
        internal TShowHintEvent FOnShowHint;
        internal TSettingChangeEvent FOnSettingChange;
        /// <summary>
        /// Holds the application window handle and the popup control window. Handle and
        /// PopupControlWnd read zero until SetHandle creates this object.
        /// </summary>
        internal TApplicationResources FResources;
        internal TNotifyEvent FOnShutDown;
        /// <summary>
        /// Set at the end of Dispose, so a second call does nothing.
        /// </summary>
        protected internal bool Disposed_;

        #endregion

        /// <summary>
        /// Forces the Forms class constructor to run first, so the static Forms state this class
        /// reads is initialized before any instance member uses it.
        /// </summary>
        static TApplication()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Forms).TypeHandle);
        }

        /// <summary>
        /// Takes over the exception callbacks of the Classes unit when nobody holds them, creates
        /// the lists and the icon, and sets the defaults of the hint and update properties. No
        /// window is created here: Handle stays zero until SetHandle gives one.
        /// </summary>
        public TApplication(System.ComponentModel.Component AOwner)
        {
            TComponentHelper.Create(this, AOwner);
            // Each callback is taken only while it is empty, so a handler that is already
            // registered stays. Dispose clears a callback only while it still points at this
            // instance.
            if (Classes.ApplicationHandleException == null)
                Classes.ApplicationHandleException = new InternalNotifyEvent(HandleException);
            if (Classes.ApplicationShowException == null)
                Classes.ApplicationShowException = new InternalExceptionEvent(ShowException);
            // Both lists must exist before WndProc walks the hooks or DoNormalizeTopMosts fills
            // the topmost list. FPopupOwners, by contrast, is made on first use.
            FTopMostList = new TList();
            FWindowHooks = new TList();
            FHintControl = null;
            FHintWindow = null;
            FHintColor = TColor.clInfoBk;
            // Hint delays in milliseconds: 500 before a first hint, 50 between hints while one is
            // up, and 2500 before a shown hint hides. HintMouseMessage and ActivateHint read these
            // values.
            FHintPause = 500;
            FHintShortCuts = true;
            FHintShortPause = 50;
            FHintHidePause = 2500;
            // Setting the field directly skips SetShowHint, so no hint window exists until
            // ShowHint is set to true.
            FShowHint = false;
            FActive = true;
            FAutoDragDocking = true;
            FIcon = new TIcon();
            // Any change to the icon then reaches IconChanged, which pushes it to the application
            // window and to the forms.
            FIcon.set_OnChange(IconChanged);
            // The default title is the program file name without folder or extension; for example,
            // Apps\Editor.exe gives Editor.
            FTitle = System.IO.Path.GetFileNameWithoutExtension(GetExeName());
            FUpdateFormatSettings = true;
            FUpdateMetricSettings = true;
            FShowMainForm = true;
            FAllowTesting = true;
            FTestLib = IntPtr.Zero;
            // Starts empty rather than null, because the popup enumeration appends to it.
            FOwnedAppWnds = new System.IntPtr[0];
        }

        /// <summary>
        /// A window hook installed by SetHandle, which WndProc also calls for every message. It
        /// reacts to WM_SETTINGCHANGE and to the taskbar-created message, and returns false so
        /// later hooks and WndProc still see the message.
        /// </summary>
        internal bool CheckIniChange(ref TMessage Message)
        {
            bool Result = false;
            if ((Message.Msg == (long)Forms.RM_TaskbarCreated) || (Message.Msg == WM_SETTINGCHANGE))
            {
                // Locale format settings are reread only when UpdateFormatSettings is on;
                // UpdateMetricSettings does the same for screen metrics.
                if (UpdateFormatSettings)
                {
                    Windows.SetThreadLocale(LOCALE_USER_DEFAULT);
                    SysUtils.GetFormatSettings();
                }
                if (UpdateMetricSettings)
                    Forms.Screen.GetMetricSettings();
                // After the taskbar is re-created, fonts are reset. In taskbar mode the
                // application window is also passed through ChangeAppWindow twice, first with true
                // and then with false as the second argument.
                if (Message.Msg == (long)Forms.RM_TaskbarCreated)
                {
                    Forms.Screen.ResetFonts();
                    if (MainFormOnTaskBar)
                    {
                        Forms.ChangeAppWindow(Handle, true, true);
                        Forms.ChangeAppWindow(Handle, false, true);
                    }
                }
            }
            return Result;
        }

        /// <summary>
        /// Updates the actions of every form that has a window and is both visible and enabled.
        /// HandleAllocated is tested first, so F.Handle is read only for forms that already have a
        /// window.
        /// </summary>
        internal void DoActionIdle()
        {
            for (int I = 0, stop_ = Forms.Screen.CustomFormCount - 1; I <= stop_; I++)
            {
                TCustomForm F = Forms.Screen[I];
                if (F.HandleAllocated() && ((int)Windows.IsWindowVisible(F.Handle) != 0) && ((int)Windows.IsWindowEnabled(F.Handle) != 0))
                    F.UpdateActions();
            }
        }

        /// <summary>
        /// Finds the control under the cursor with FindDragTarget and records it in FMouseControl,
        /// or null when there is none. Idle takes its hint text from the result.
        /// </summary>
        internal TControl DoMouseIdle()
        {
            TControl Result;
            TPoint P;
            Windows.GetCursorPos(out P);
            Result = Controls.FindDragTarget(P, true);
            if (!object.ReferenceEquals(FMouseControl, Result))
                FMouseControl = Result;
            return Result;
        }

        /// <summary>
        /// The shared body of NormalizeTopMosts and NormalizeAllTopMosts. It does nothing before
        /// the application window exists.
        /// </summary>
        internal void DoNormalizeTopMosts(bool IncludeMain)
        {
            if (Handle != IntPtr.Zero)
            {
                // Only the outermost call moves windows and nested calls just count, so all the
                // matching RestoreTopMosts calls must run before the windows go back.
                if (FTopMostLevel == 0)
                {
                    TTopMostEnumInfo ef = new TTopMostEnumInfo();
                    ef.TopWindow = Handle;
                    ef.IncludeMain = IncludeMain;
                    TFNWndEnumProc CallBack = ef.GetTopMostWindows;
                    // EnumWindows walks top-level windows from the top of the z-order down. The
                    // callback collects owned topmost windows and stops at the first owned window
                    // it does not collect, leaving that window in TopWindow.
                    Windows.EnumWindows(CallBack, IntPtr.Zero);
                    if (FTopMostList.Count != 0)
                    {
                        // The window just above the stop window becomes the insert-after anchor.
                        // If that window is itself topmost, HWND_NOTOPMOST is used instead, so the
                        // moved windows land at the top of the non-topmost band.
                        ef.TopWindow = Windows.GetWindow(ef.TopWindow, GW_HWNDPREV);
                        if (((long)Windows.GetWindowLong(ef.TopWindow, GWL_EXSTYLE) & WS_EX_TOPMOST) != 0)
                            ef.TopWindow = (IntPtr)HWND_NOTOPMOST;
                        // Going backwards with the same anchor inserts the last window first and
                        // each earlier one directly above it, so the original order holds. For [A,
                        // B, C], C goes under the anchor, then B above C, then A above B.
                        for (int i = FTopMostList.Count - 1; i >= 0; i--)
                            Windows.SetWindowPos((IntPtr)FTopMostList[i], ef.TopWindow, 0, 0, 0, 0, SWP_NOACTIVATE | SWP_NOMOVE | SWP_NOSIZE | SWP_NOOWNERZORDER);
                    }
                }
                // The level is counted even when the pass was skipped, so every call needs one
                // RestoreTopMosts.
                FTopMostLevel++;
            }
        }

        /// <summary>
        /// Hides popups (Show false) or shows them again, counted like the topmost normalization.
        /// The first hide does the work, and only the show that brings FPopupLevel back to zero
        /// undoes it.
        /// </summary>
        internal void DoShowOwnedPopups(bool Show)
        {
            int Wnd;
            if (Forms.Application.Handle != IntPtr.Zero)
            {
                if (FPopupOwners == null)
                    FPopupOwners = new TList();
                if (!Show)
                {
                    if (FPopupLevel == 0)
                    {
                        TPopupOwnerEnumInfo eg = new TPopupOwnerEnumInfo();
                        // MainFormHandle is passed as the callback's Info, so the main form is not
                        // collected among the windows the application window owns.
                        Windows.EnumWindows(eg.GetPopupOwnerWindows, MainFormHandle);
                        if (MainForm != null && Forms.Application.MainFormOnTaskBar)
                        {
                            // In taskbar mode the windows owned by the application window are
                            // hidden one by one, because the application window itself is never
                            // added to FPopupOwners.
                            for (Wnd = (FOwnedAppWnds != null ? FOwnedAppWnds.Length : 0) - 1; Wnd >= 0; Wnd--)
                                Windows.ShowWindow(FOwnedAppWnds[Wnd], SW_HIDE);
                        }
                        // Show is false in this branch, so each owner's popups are hidden; a
                        // LongBool of -1 means true and 0 means false.
                        for (Wnd = FPopupOwners.Count - 1; Wnd >= 0; Wnd--)
                            Windows.ShowOwnedPopups((IntPtr)FPopupOwners[Wnd], (Borland.Delphi.LongBool)(Show ? -1 : 0));
                    }
                    FPopupLevel++;
                }
                else if (FPopupLevel > 0)
                {
                    FPopupLevel--;
                    if (FPopupLevel == 0)
                    {
                        if (MainForm != null && Forms.Application.MainFormOnTaskBar)
                        {
                            for (Wnd = ((FOwnedAppWnds != null ? FOwnedAppWnds.Length : 0)) - 1; Wnd >= 0; Wnd--)
                                Windows.ShowWindow(FOwnedAppWnds[Wnd], SW_SHOW);
                        }
                        for (Wnd = FPopupOwners.Count - 1; Wnd >= 0; Wnd--)
                            Windows.ShowOwnedPopups((IntPtr)FPopupOwners[Wnd], (Borland.Delphi.LongBool)(Show ? -1 : 0));
                        // Both lists are emptied so the next outermost hide collects the windows
                        // afresh.
                        FPopupOwners.Clear();
                        FOwnedAppWnds = new System.IntPtr[0];
                    }
                }
            }
        }

        /// <summary>
        /// The active form's own help file wins. When that file is empty or null, the application's
        /// HelpFile is returned instead.
        /// </summary>
        [FileIOPermission(SecurityAction.Demand, Unrestricted = true)]
        internal string GetCurrentHelpFile()
        {
            TCustomForm ActiveForm = Forms.Screen.ActiveCustomForm;
            if ((ActiveForm != null) && !string.IsNullOrEmpty(ActiveForm.FHelpFile))
                return ActiveForm.HelpFile;
            else
                return HelpFile;
        }

        /// <summary>
        /// When FHandleCreated is false, the handle is fetched by sending CM_DIALOGHANDLE with
        /// wParam 1 to the application window, whose WndProc answers with its FDialogHandle.
        /// Otherwise the field is read directly.
        /// </summary>
        [return: THandle()]
        internal IntPtr GetDialogHandle()
        {
            System.IntPtr Result;
            if (!FHandleCreated)
            {
                Result = Windows.SendMessage(Handle, CM_DIALOGHANDLE, (IntPtr)1, IntPtr.Zero);
            }
            else
            {
                Result = FDialogHandle;
            }
            
            return Result;
        }

        /// <summary>
        /// Tries three sources in turn, each only when the previous one gave zero: the
        /// OnGetActiveFormHandle handler, the active window of this thread, then the last active
        /// popup of the application window.
        /// </summary>
        [return: THandle()]
        internal IntPtr GetActiveFormHandle()
        {
            IntPtr Result = IntPtr.Zero;
            if (FOnGetActiveFormHandle != null)
                FOnGetActiveFormHandle(ref Result);
            if (Result == IntPtr.Zero)
                Result = Windows.GetActiveWindow();
            if (Result == IntPtr.Zero)
                Result = Windows.GetLastActivePopup(Handle);
            return Result;
        }

        /// <summary>
        /// The OnGetMainFormHandle handler may supply a handle. Otherwise the main form's handle is
        /// used, or zero when there is no main form.
        /// </summary>
        [return: THandle()]
        internal IntPtr GetMainFormHandle()
        {
            IntPtr Result = IntPtr.Zero;
            if (FOnGetMainFormHandle != null)
                FOnGetMainFormHandle(ref Result);
            if ((Result == IntPtr.Zero) && (FMainForm != null))
                Result = FMainForm.Handle;
            return Result;
        }

        /// <summary>
        /// Returns argument zero of the command line, which is the program's own path; the default
        /// Title and ExeName come from it.
        /// </summary>
        [FileIOPermission(SecurityAction.Demand, Unrestricted = true)]
        internal string GetExeName()
        {
            return Borland.Delphi.Units.System.ParamStr(0);
        }

        /// <summary>
        /// Falls back to the system's stock application icon while the application icon has no
        /// handle, so painting and WM_QUERYDRAGICON still get an icon.
        /// </summary>
        [return: THandle()]
        internal IntPtr GetIconHandle()
        {
            IntPtr Result = Icon.Handle;
            if (Result == IntPtr.Zero)
                Result = Windows.LoadIcon(IntPtr.Zero, IDI_APPLICATION);
            return Result;
        }

        /// <summary>
        /// Reads the text back from the application window only when FHandleCreated is set and the
        /// main form is not on the taskbar. The 256-character buffer holds at most 255 characters
        /// of text, and an empty result falls back to FTitle.
        /// </summary>
        internal string GetTitle()
        {
            string Result;
            if (FHandleCreated && !MainFormOnTaskBar)
            {
                StringBuilder Buf;
                Buf = new StringBuilder(256);
                Windows.GetWindowText(Handle, Buf, Buf.Capacity);
                Result = Buf.ToString();
                if ((Result?.Length ?? 0) == 0)
                    Result = FTitle;
            }
            else
                Result = FTitle;
            return Result;
        }

        /// <summary>
        /// Stops the timer first because Windows timers repeat. Then tmShow activates the hint at
        /// the current cursor position and tmHide hides it; any other mode does nothing.
        /// </summary>
        internal void HintTimerExpired()
        {
            StopHintTimer();
            TPoint CursorPos;
            TTimerMode _1 = FTimerMode;
            if (_1 == TTimerMode.tmShow)
            {
                Windows.GetCursorPos(out CursorPos);
                ActivateHint(CursorPos);
            }
            else if (_1 == TTimerMode.tmHide)
                HideHint();
        }

        /// <summary>
        /// With new-style controls, the icon becomes both the big window icon and the class icon.
        /// Otherwise only an iconic window is invalidated, because its WM_PAINT draws the icon. In
        /// both cases every form is then told through CM_ICONCHANGED.
        /// </summary>
        internal void IconChanged(object Sender)
        {
            if (Controls.NewStyleControls)
            {
                Windows.SendMessage(Handle, WM_SETICON, (IntPtr)ICON_BIG, GetIconHandle());
                Windows.SetClassLong(Handle, GCL_HICON, GetIconHandle());
            }
            else if ((int)Forms.IsIconic(Handle) != 0)
            {
                Windows.InvalidateRect(Handle, IntPtr.Zero, (Borland.Delphi.LongBool)(-1));
            }
            NotifyForms((ushort)CM_ICONCHANGED);
        }

        /// <summary>
        /// Runs the OnHelp chain first and then, when allowed, the help system. The active form's
        /// help file is tried first, then the application's; with neither, the request is posted
        /// back to the application window.
        /// </summary>
        internal bool InvokeHelp(ushort Command, int Data)
        {
            TCustomForm CurForm = null;
            bool CallHelp;
            bool Result;
            System.IntPtr HelpWnd;

            CallHelp = true;
            // How Data is read depends on the command: as a help context number, as a pointer to
            // an ANSI string (where zero gives an empty string), or, for any other command, as the
            // raw integer.
            switch (Command)
            {
                case HELP_CONTEXT:
                case HELP_SETCONTENTS:
                case HELP_CONTEXTPOPUP:
                    Result = DoOnHelp(Command, (THelpContext)Data, ref CallHelp);
                    break;

                case HELP_KEY:
                case HELP_COMMAND:
                case HELP_PARTIALKEY:
                    if (Data != 0)
                        Result = DoOnHelp(Command, Marshal.PtrToStringAnsi(new IntPtr(Data)), ref CallHelp);
                    else
                        Result = DoOnHelp(Command, "", ref CallHelp);
                    break;

                default:
                    Result = DoOnHelp(Command, Data, ref CallHelp);
                    break;
            }

            // The active form is looked up only when no handler reported success. So after a
            // successful handler that left CallHelp true, the application's help file is used
            // rather than the form's.
            if (!Result)
            {
                CurForm = Forms.Screen.ActiveCustomForm;
                // Help is not called for a form being designed. It is also not called for an
                // invisible form whose TabOrder is at its minimum and that has no active control.
                if ((CurForm != null) && ((TComponentHelper.get_ComponentState(CurForm) & TComponentState.csDesigning) != 0))
                    CallHelp = false;
                if (((CurForm != null) && (CurForm.TabOrder == TTabOrder.MinValue)) && !CurForm.Visible && (CurForm.ActiveControl == null))
                    CallHelp = false;
            }

            if (CallHelp)
            {
                // The form's help file is used only when the form already has a window, and that
                // window becomes the help owner.
                if ((CurForm != null) && CurForm.HandleAllocated() && !string.IsNullOrEmpty(CurForm.FHelpFile))
                {
                    HelpWnd = CurForm.Handle;
                    if (ValidateHelpSystem())
                    {
                        Result = HelpSystem.Hook((int)HelpWnd, CurForm.FHelpFile, Command, Data);
                    }
                }
                else if (!string.IsNullOrEmpty(FHelpFile))
                {
                    // When the application's help file is used, the main form (if there is one)
                    // owns the help window instead of the application window.
                    HelpWnd = Handle;
                    if (FMainForm != null)
                        HelpWnd = FMainForm.Handle;
                    if (ValidateHelpSystem())
                    {
                        Result = HelpSystem.Hook((int)HelpWnd, FHelpFile, Command, Data);
                    }
                }
                else if (!FHandleCreated)
                    Windows.PostMessage(Handle, CM_HELPCONTROL, (IntPtr)Command, (IntPtr)Data);
            }
            return Result;
        }

        /// <summary>
        /// Works like the tail of Restore. When the application window is iconic it clears the
        /// iconic flag, activates the window, undoes one topmost level and one popup level, focuses
        /// the screen's active control and raises OnRestore. It shows or moves no window.
        /// </summary>
        internal void InternalRestore()
        {
            if ((int)Forms.IsIconic(Handle) != 0)
            {
                FAppIconic = false;
                Windows.SetActiveWindow(Handle);
                RestoreTopMosts();
                DoShowOwnedPopups(true);
                if (Forms.Screen.ActiveControl != null)
                    Windows.SetFocus(Forms.Screen.ActiveControl.Handle);
                if (FOnRestore != null)
                    FOnRestore(this);
            }
        }

        /// <summary>
        /// Performs Msg on each form synchronously, with both parameters zero.
        /// </summary>
        internal void NotifyForms(ushort Msg)
        {
            for (int I = 0, stop_ = Forms.Screen.FormCount - 1; I <= stop_; I++)
                Forms.Screen.get_Forms(I).Perform((uint)Msg, IntPtr.Zero, IntPtr.Zero);
        }

        /// <summary>
        /// Window procedure of the popup control window. It agrees to end the session and handles
        /// CM_CREATEPOPUP for forms registered through AddPopupForm.
        /// </summary>
        internal void PopupControlProc(ref TMessage Message)
        {
            int I;
            TCMCreatePopup Msg;
            switch ((uint)Message.Msg)
            {
                case WM_QUERYENDSESSION:
                    Message.Result = (IntPtr)1;
                    break;
                // The id in the message is matched against FPopupForms. The first live match is
                // recreated as a popup of OwnerWnd if it was made with a popup parent; otherwise
                // it is just given a window and updated. An unknown id is ignored.
                case CM_CREATEPOPUP:
                    Msg = (TCMCreatePopup)Message;
                    for (I = 0; I <= ((FPopupForms != null ? FPopupForms.Length : 0)) - 1; I++)
                    {
                        if ((Msg.PopupID == (IntPtr)FPopupForms[I].FormID) && (FPopupForms[I].Form != null))
                        {
                            if (FPopupForms[I].WasPopup)
                            {
                                FPopupForms[I].Form.RecreateAsPopup(Msg.OwnerWnd);
                            }
                            else
                            {
                                FPopupForms[I].Form.HandleNeeded();
                                FPopupForms[I].Form.UpdateControlState();
                            }
                            break;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Removes at most one message from the queue without waiting. It returns true when a
        /// message was there, WM_QUIT included, and false when the queue was empty.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode = true)]
        internal bool ProcessMessage(ref tagMSG Msg)
        {
            bool Result = false;
            if ((int)Windows.PeekMessage(out Msg, IntPtr.Zero, 0, 0, PM_REMOVE) != 0)
            {
                Result = true;
                if (Msg.message != WM_QUIT)
                {
                    bool Handled = false;
                    if (FOnMessage != null)
                        FOnMessage(ref Msg, ref Handled);
                    // The filters run in this order, and the first that claims the message stops
                    // dispatch. Because && stops at the first failing term, IsPreProcessMessage
                    // and IsHintMsg run even when OnMessage set Handled, while the MDI, key and
                    // dialog filters run only when it did not.
                    if (!IsPreProcessMessage(ref Msg) && !IsHintMsg(ref Msg) 
                        && !Handled && !IsMDIMsg(ref Msg) && !IsKeyMsg(ref Msg)
                        && !IsDlgMsg(ref Msg))
                    {
                        Windows.TranslateMessage(ref Msg);
                        Windows.DispatchMessage(ref Msg);
                    }
                }
                else {
                    // WM_QUIT is not dispatched. Instead OnShutDown runs, the application is shut
                    // down, and setting FTerminate ends the Run loop.
                    if (FOnShutDown != null)
                      FOnShutDown(this);
                    Forms.DoneApplication();
                    FTerminate = true;
                }
            }
            return Result;
        }

        /// <summary>
        /// Only a real change is acted on: every form is told through CM_BIDIMODECHANGED, and the
        /// UseRightToLeft methods read the new mode from then on.
        /// </summary>
        internal void SetBiDiMode(TBiDiMode Value)
        {
            if (FBiDiMode != Value)
            {
                FBiDiMode = Value;
                for (int i = 0, stop = Forms.Screen.FormCount - 1; i <= stop; i++)
                    Forms.Screen.get_Forms(i).Perform(CM_BIDIMODECHANGED, IntPtr.Zero, IntPtr.Zero);
            }
        }

        /// <summary>
        /// When FHandleCreated is false, the handle is also sent to the application window as
        /// CM_DIALOGHANDLE with wParam 0, which WndProc stores. The field is set in both cases.
        /// </summary>
        internal void SetDialogHandle([THandle()] IntPtr Value)
        {
            if (!FHandleCreated)
                Windows.SendMessage(Handle, CM_DIALOGHANDLE, IntPtr.Zero, Value);
            FDialogHandle = Value;
        }

        /// <summary>
        /// Attaching a window moves the CheckIniChange hook. The hook for the old window is removed
        /// first, and a new one is added only for a non-zero handle, so only one hook stays however
        /// often the handle changes. Nothing happens when FHandleCreated is set or the value is
        /// unchanged.
        /// </summary>
        internal void SetHandle([THandle()] System.IntPtr Value)
        {
            if (!FHandleCreated && Value != Handle)
            {
                if (Handle != IntPtr.Zero)
                    UnhookMainWindow(CheckIniChange);
                if (FResources == null)
                    FResources = new TApplicationResources();
                FResources.FHandle = Value;
                if (Value != IntPtr.Zero)
                    HookMainWindow(CheckIniChange);
            }
        }

        /// <summary>
        /// Only changed text is published: to OnHint when it is assigned, otherwise through a
        /// temporary THintAction carrying the text. The finally block frees that action even when
        /// Execute throws.
        /// </summary>
        internal void SetHint([In()] string Value)
        {
            if (FHint != Value)
            {
                FHint = Value;
                if (FOnHint != null)
                    FOnHint(this);
                else
                {
                    THintAction A = new THintAction(this);
                    A.Hint = Value;
                    try
                    {
                        A.Execute();
                    }
                    finally
                    {
                        A.Free();
                    }
                }
            }
        }

        /// <summary>
        /// A change also recolors any existing hint window at once.
        /// </summary>
        internal void SetHintColor(TColor Value)
        {
            if (FHintColor != Value)
            {
                FHintColor = Value;
                if (FHintWindow != null)
                    FHintWindow.Color = FHintColor;
            }
        }

        /// <summary>
        /// Copies Value into the application's own TIcon with Assign. The caller keeps ownership of
        /// Value, and FIcon, with its OnChange hook, stays the same object.
        /// </summary>
        internal void SetIcon(TIcon Value)
        {
            Icon.Assign(Value);
        }

        /// <summary>
        /// Switching modes moves the taskbar button between the application window and the main
        /// form. The windows are touched only when the main form has a window and is neither being
        /// designed nor being read; otherwise only the flag and the title text change.
        /// </summary>
        internal void SetMainFormOnTaskBar([In()] bool Value)
        {
            if (Value != FMainFormOnTaskBar)
            {
                FMainFormOnTaskBar = Value;
                if (((FMainForm != null) && FMainForm.HandleAllocated()) && ((TComponentHelper.get_ComponentState(FMainForm) & TComponentState.csDesigning) == 0) && ((TComponentHelper.get_ComponentState(FMainForm) & TComponentState.csReading) == 0))
                {
                    if (Value)
                    {
                        Forms.ChangeAppWindow(Handle, false, false);
                        Forms.ChangeAppWindow(FMainForm.Handle, true, FMainForm.Visible);
                    }
                    else
                    {
                        // Remembers whether the main form had the foreground before the swap, so
                        // it can be given the foreground back afterwards.
                        bool Focused = Windows.GetForegroundWindow() == FMainForm.Handle;
                        Forms.ChangeAppWindow(FMainForm.Handle, false, FMainForm.Visible);
                        Forms.ChangeAppWindow(Handle, true, true);
                        if (Focused)
                            Windows.SetForegroundWindow(FMainForm.Handle);
                    }
                    // The main form is asked to recreate its window so that it picks up the new
                    // mode.
                    FMainForm.Perform(CM_RECREATEWND, IntPtr.Zero, IntPtr.Zero);
                }
                // In taskbar mode the application window's text is cleared; otherwise it shows
                // FTitle.
                if (Value)
                    Windows.SetWindowText(Handle, null);
                else
                    Windows.SetWindowText(Handle, FTitle);
            }
        }

        /// <summary>
        /// Turning hints on creates a window of HintWindowClass, when one is set, in the current
        /// hint color. Turning them off frees that window.
        /// </summary>
        internal void SetShowHint(bool Value)
        {
            if (FShowHint != Value)
            {
                FShowHint = Value;
                if (FShowHint)
                {
                    if (Forms.HintWindowClass != null)
                    {
                        FHintWindow = Forms.HintWindowClass.Create(this) as THintWindow;
                        FHintWindow.Color = FHintColor;
                    }
                }
                else
                {
                    FHintWindow.Free();
                    FHintWindow = null;
                }
            }
        }

        /// <summary>
        /// The window text follows the change only when FHandleCreated is set, and in taskbar mode
        /// the text is cleared instead of set. FTitle takes the new value in every case.
        /// </summary>
        internal void SetTitle([In()] string Value)
        {
            if (FTitle != Value)
            {
                if (FHandleCreated)
                    if (MainFormOnTaskBar)
                        Windows.SetWindowText(Handle, null);
                    else
                        Windows.SetWindowText(Handle, Value);
                FTitle = Value;
            }
        }

        /// <summary>
        /// Lets OnSettingChange read and change the message result through an int copy, which is
        /// then written back. Without a handler the result is left untouched.
        /// </summary>
        internal void SettingChange(ref TWMSettingChange Message)
        {
            if (FOnSettingChange != null)
            {
                int Res = (int)(long)Message.Result;
                FOnSettingChange(this, (int)(long)Message.Flag, Message.Section, ref Res);
                Message.Result = (IntPtr)Res;
            }
        }

        /// <summary>
        /// Keeps a single hint timer: any running one is stopped first, then a new timer of Value
        /// milliseconds is started. HintTimerExpired stops the new timer on its first tick.
        /// </summary>
        internal void StartHintTimer(int Value, TTimerMode TimerMode)
        {
            StopHintTimer();
            FTimerHandle = (ushort)Windows.SetTimer(IntPtr.Zero, IntPtr.Zero, (uint)Value, Forms.HintTimerDelegate).ToInt64();
            FTimerMode = TimerMode;
            // A zero id means SetTimer failed, so the hint is cancelled rather than left waiting.
            if (FTimerHandle == 0)
            {
                CancelHint();
            }
        }

        /// <summary>
        /// Kills the timer only when one is recorded, then zeroes the id, so calling this twice
        /// does no harm.
        /// </summary>
        internal void StopHintTimer()
        {
            if (FTimerHandle != 0)
            {
                Windows.KillTimer(IntPtr.Zero, (IntPtr)FTimerHandle);
                FTimerHandle = 0;
            }
        }

        /// <summary>
        /// Window procedure of the application window: hooks run first, then CheckIniChange, then
        /// the message switch. Every exception is caught and reported here and is never passed on
        /// to the caller.
        /// </summary>
        internal void WndProc(ref TMessage Message)
        {
            try
            {
                // The result starts at zero, so any message that no case answers returns zero.
                Message.Result = IntPtr.Zero;
                for (int I = 0, stop_ = (FWindowHooks.Count) - 1; I <= stop_; I++)
                {
                    // The first hook that returns true has fully handled the message, so
                    // CheckIniChange and the switch are skipped.
                    if ((FWindowHooks[I] as TWindowHook)(ref Message))
                    {
                        Borland.Delphi.Units.System.CurrentException = null;
                        return;
                    }
                }
                CheckIniChange(ref Message);

                switch ((uint)Message.Msg)
                {
                    // Default processing runs first. Activation then restores topmosts and
                    // deactivation normalizes them, which keeps FTopMostLevel paired across app
                    // switches. The activation events are posted so they run after this message
                    // returns.
                    case WM_ACTIVATEAPP:
                        DefaultWindowProc(this, ref Message);
                        TWMActivateApp A = (TWMActivateApp)Message;
                        FActive = A.Active != 0;
                        if (A.Active != 0)
                        {
                            if (FMainFormOnTaskBar && FAppIconic)
                                FAppIconic = false;
                            RestoreTopMosts();
                            Windows.PostMessage(Handle, CM_APPACTIVATE, IntPtr.Zero, IntPtr.Zero);
                        }
                        else
                        {
                            NormalizeTopMosts();
                            Windows.PostMessage(Handle, CM_APPDEACTIVATE, IntPtr.Zero, IntPtr.Zero);
                        }
                        break;

                    // Minimize and restore go through this class so that topmost windows, popups
                    // and the main form follow along; other commands get default handling.
                    case WM_SYSCOMMAND:

                        switch ((int)((long)Message.WParam & SC_COMMANDMASK))
                        {
                            case SC_MINIMIZE:
                                Minimize();
                                break;

                            case SC_RESTORE:
                                Restore();
                                break;

                            default:
                                DefaultWindowProc(this, ref Message);
                                break;
                        }
                        break;

                    // Only the minimized state is recorded; default processing is not called for
                    // WM_SIZE.
                    case WM_SIZE:
                        if (Message.WParam == (IntPtr)SIZE_MINIMIZED)
                            FAppIconic = true;
                        break;

                    // Closing the application window closes the main form instead; without a main
                    // form the message is dropped.
                    case WM_CLOSE:
                        if (MainForm != null)
                            MainForm.Close();
                        break;

                    // While the window is iconic, the application icon is painted instead of
                    // running default painting.
                    case WM_PAINT:
                        if ((int)Forms.IsIconic(Handle) != 0)
                            PaintAppIcon(this);
                        else
                            DefaultWindowProc(this, ref Message);
                        break;

                    // Message.Msg is changed in place, so default processing receives the message
                    // as WM_ICONERASEBKGND.
                    case WM_ERASEBKGND:
                        Message.Msg = (int)WM_ICONERASEBKGND;
                        DefaultWindowProc(this, ref Message);
                        break;

                    case WM_QUERYDRAGICON:
                        Message.Result = GetIconHandle();
                        break;

                    // CM_ENTER is posted so that focus can be moved on after the system finishes
                    // setting focus here.
                    case WM_SETFOCUS:
                        Windows.PostMessage(Handle, CM_ENTER, IntPtr.Zero, IntPtr.Zero);
                        DefaultWindowProc(this, ref Message);
                        break;

                    // Disabling the application window disables the other task windows once and
                    // normalizes all topmosts, main form included. Enabling undoes both unless
                    // Forms.DisablingWindows is set. Default processing runs after the undo when
                    // enabling, and before the disable when disabling.
                    case WM_ENABLE:
                        TWMEnable E = (TWMEnable)Message;
                        if (E.Enabled != 0)
                        {
                            if (!Forms.DisablingWindows)
                            {
                                RestoreTopMosts();
                                if (FWindowList != null)
                                {
                                    Forms.EnableTaskWindows(FWindowList);
                                    FWindowList = null;
                                }
                            }
                            DefaultWindowProc(this, ref Message);
                        }
                        else
                        {
                            DefaultWindowProc(this, ref Message);
                            if ((FWindowList == null) && !Forms.DisablingWindows)
                                FWindowList = Forms.DisableTaskWindows(Handle);
                            NormalizeAllTopMosts();
                        }
                        break;

                    case WM_CTLCOLORMSGBOX:
                    case WM_CTLCOLOREDIT:
                    case WM_CTLCOLORLISTBOX:
                    case WM_CTLCOLORBTN:
                    case WM_CTLCOLORDLG:
                    case WM_CTLCOLORSCROLLBAR:
                    case WM_CTLCOLORSTATIC:
                        // Each WM_CTLCOLOR message is reflected to the child window in LParam as
                        // CN_BASE plus the message number, and that window's answer, the brush, is
                        // returned. For example, WM_CTLCOLOREDIT (0x0133) becomes 0xBD33.
                        Message.Result = Windows.SendMessage(Message.LParam, CN_BASE + (uint)Message.Msg, Message.WParam, Message.LParam);
                        break;

                    // When the session really ends, the program halts at once.
                    case WM_ENDSESSION:
                        TWMEndSession M = (TWMEndSession)Message;
                        if (M.EndSession != 0)
                            Borland.Delphi.Units.System.Halt();
                        break;

                    // Answering 1 lets the session end.
                    case WM_QUERYENDSESSION:
                        Message.Result = (IntPtr)1;
                        break;

                    // WM_HELP and CM_HELPCONTROL both carry the help command in WParam and the
                    // data in LParam.
                    case WM_HELP:
                    case CM_HELPCONTROL:
                        InvokeHelp((ushort)(long)Message.WParam, (int)(long)Message.LParam);
                        break;

                    // Mouse settings are updated first, then OnSettingChange may adjust the
                    // result, then default processing runs.
                    case WM_SETTINGCHANGE:
                        Controls.Mouse.SettingChanged((int)(long)Message.WParam);
                        TWMSettingChange SC = new TWMSettingChange(Message);
                        SettingChange(ref SC);
                        DefaultWindowProc(this, ref Message);
                        break;

                    case WM_FONTCHANGE:
                        Forms.Screen.ResetFonts();
                        DefaultWindowProc(this, ref Message);
                        break;

                    // Theme changes go to the theme services; default processing is not called.
                    case WM_THEMECHANGED:
                        Themes.ThemeServices().ApplyThemeChange();
                        break;

                    // WM_NULL is what WakeMainThread posts; handling it runs the calls other
                    // threads queued for the main thread.
                    case WM_NULL:
                        Classes.CheckSynchronize(0);
                        break;

                    // In taskbar mode, if the main form is disabled, focus returns to the popup
                    // that was active at deactivation, unless that popup was the main form.
                    case CM_APPACTIVATE:
                        if (FOnActivate != null)
                            FOnActivate(this);
                        if ((Forms.Application.MainForm != null) && Forms.Application.MainFormOnTaskBar
                            && ((int)Windows.IsWindowEnabled(Forms.Application.MainForm.Handle) == 0)
                            && (FLastActivePopup != MainForm.Handle))
                            Windows.SetFocus(FLastActivePopup);
                        FLastActivePopup = IntPtr.Zero;
                        break;

                    // The last active popup is saved before OnDeactivate runs.
                    case CM_APPDEACTIVATE:
                        FLastActivePopup = Windows.GetLastActivePopup(Handle);
                        if (FOnDeactivate != null)
                            FOnDeactivate(this);
                        break;

                    // A result of 1 tells the sender that the key was consumed as a shortcut.
                    case CM_APPKEYDOWN:
                        TWMKey Key = new TWMKey(Message);
                        if (IsShortCut(ref Key))
                            Message.Result = (IntPtr)1;
                        break;

                    // The system command is performed on the main form when that form is enabled
                    // and visible. Focus is moved to the form and restored afterwards,
                    // FocusMessages is off in between, and a result of 1 reports the command as
                    // handled.
                    case CM_APPSYSCOMMAND:
                        if (MainForm != null)
                        {
                            TForm Form = MainForm;
                            if ((Form.Handle != IntPtr.Zero) && ((int)Windows.IsWindowEnabled(Form.Handle) != 0) && ((int)Windows.IsWindowVisible(Form.Handle) != 0))
                            {
                                Forms.FocusMessages = false;
                                IntPtr SaveFocus = Windows.GetFocus();
                                Windows.SetFocus(Form.Handle);
                                Form.Perform(WM_SYSCOMMAND, Message.WParam, Message.LParam);
                                Windows.SetFocus(SaveFocus);
                                Forms.FocusMessages = true;
                                Message.Result = (IntPtr)1;
                            }
                        }
                        break;

                    // If the application window itself still has focus and is not iconic, focus
                    // moves to the window FindTopMostWindow returns, when there is one.
                    case CM_ENTER:
                        if (((int)Forms.IsIconic(Handle) == 0) && (Windows.GetFocus() == Handle))
                        {
                            IntPtr TopWindow = Forms.FindTopMostWindow(IntPtr.Zero);
                            if (TopWindow != IntPtr.Zero)
                                Windows.SetFocus(TopWindow);
                        }
                        break;

                    // A wParam of 1 reads FDialogHandle; any other value stores LParam.
                    // GetDialogHandle and SetDialogHandle use these two forms.
                    case CM_DIALOGHANDLE:
                        if (Message.WParam == (IntPtr)1)
                            Message.Result = FDialogHandle;
                        else
                            FDialogHandle = Message.LParam;
                        break;

                    default:
                        DefaultWindowProc(this, ref Message);
                        break;
                }
            }
            catch (Exception E)
            {
                // RuntimeWrappedException carries thrown objects that do not derive from
                // Exception. The wrapped object is set as CurrentException around the
                // HandleException call and cleared afterwards.
                Borland.Delphi.Units.System.CurrentException = (E is RuntimeWrappedException) ? ((RuntimeWrappedException)E).WrappedException : E;
                HandleException(this);
                Borland.Delphi.Units.System.CurrentException = null;
            }
        }

        /// <summary>
        /// The application window is shown if any visible form is top level, has no window yet, or
        /// is not really a child of its ParentWindow, and hidden when no form qualifies. Nothing
        /// happens before the application window exists.
        /// </summary>
        internal void UpdateVisible()
        {
            if (Handle != IntPtr.Zero)
            {
                for (int I = 0, stop_ = Forms.Screen.FormCount - 1; I <= stop_; I++)
                {
                    TForm Form = Forms.Screen.get_Forms(I);
                    if (Form.Visible && ((Form.ParentWindow == IntPtr.Zero) || !Form.HandleAllocated() || ((int)Windows.IsChild(Form.Handle, Form.ParentWindow) == 0)))
                    {
                        SetAppVisible(this, true);
                        return;
                    }
                }
                SetAppVisible(this, false);
            }
        }

        /// <summary>
        /// Gets the help system on first use and reports whether one is available. The Help methods
        /// check this before they call HelpSystem.
        /// </summary>
        internal bool ValidateHelpSystem()
        {
            if (FHelpSystem == null)
                HelpIntfs.GetHelpSystem(out FHelpSystem);
            return FHelpSystem != null;
        }

        /// <summary>
        /// Installed by HookSynchronizeWakeup. Posting WM_NULL wakes a thread blocked in Idle's
        /// WaitMessage, and WndProc then runs CheckSynchronize.
        /// </summary>
        internal void WakeMainThread(object Sender)
        {
            Windows.PostMessage(Handle, WM_NULL, IntPtr.Zero, IntPtr.Zero);
        }

        /// <summary>
        /// Offers the action to the active form and, if that form declines, to the main form when
        /// it is a different form. With no active form the main form is not tried, and the result
        /// is false.
        /// </summary>
        internal bool DispatchActionCall(bool Execute, TBasicAction Action)
        {
            bool Result = false;
            TCustomForm F;
            F = Forms.Screen.ActiveForm;
            if (F != null)
            {
                if (Execute)
                    Result = F.ActionExecute(Action) || (!object.ReferenceEquals(MainForm, F) && (MainForm != null) && MainForm.ActionExecute(Action));
                else
                    Result = F.ActionUpdate(Action) || (!object.ReferenceEquals(MainForm, F) && (MainForm != null) && MainForm.ActionUpdate(Action));
            }
            return Result;
        }

        /// <summary>
        /// Asks up to three OnHelp handlers, each only while the earlier ones returned false: the
        /// parent form of the active control, the active form if it is different, then the
        /// application's handler. CallHelp starts true and is shared by all of them, so the last
        /// handler to write it decides whether the help system is called.
        /// </summary>
        internal bool DoOnHelp(ushort Command, object Data, ref bool CallHelp)
        {
            TCustomForm F;
            bool Result = false;
            CallHelp = true;
            F = null;
            if (Forms.Screen.ActiveControl != null)
            {
                F = Forms.GetParentForm(Forms.Screen.ActiveControl, false);
                if ((F != null) && (F.FOnHelp != null))
                    Result = F.FOnHelp(Command, Data, ref CallHelp);
            }
            if (!Result)
            {
                if ((Forms.Screen.ActiveCustomForm != null) && !object.ReferenceEquals(Forms.Screen.ActiveCustomForm, F))
                {
                    F = Forms.Screen.ActiveCustomForm;
                    if ((F != null) && (F.FOnHelp != null))
                        Result = F.FOnHelp(Command, Data, ref CallHelp);
                }
                if (!Result && (FOnHelp != null))
                    Result = FOnHelp(Command, Data, ref CallHelp);
            }
            return Result;
        }

        [return: THandle()]
        internal System.IntPtr GetHandle()
        {
            if (FResources != null) return FResources.FHandle; else return IntPtr.Zero;
        }

        [return: THandle()]
        internal IntPtr GetPopupControlWnd()
        {
            if (FResources != null) return FResources.FPopupControlWnd; else return IntPtr.Zero;
        }

        /// <summary>
        /// Lets the registered modeless dialog handle keyboard navigation; true means it consumed
        /// the message. The result is false while DialogHandle is zero.
        /// </summary>
        public bool IsDlgMsg(ref tagMSG Msg)
        {
            bool Result = false;
            if (FDialogHandle != IntPtr.Zero)
                Result = (int)Windows.IsDialogMessage(FDialogHandle, ref Msg) != 0;
            return Result;
        }

        /// <summary>
        /// Cancels the current hint when the hint window reports the message as one that should end
        /// it. It returns false, so the message is still dispatched.
        /// </summary>
        public bool IsHintMsg(ref tagMSG Msg)
        {
            bool Result = false;
            if ((FHintWindow != null) && FHintWindow.IsHintMsg(ref Msg))
                CancelHint();
            return Result;
        }

        /// <summary>
        /// Acts only on key messages, from WM_KEYFIRST to WM_KEYLAST. It reflects the message to
        /// the right window as CN_BASE plus the message number and treats a non-zero answer as
        /// consumed.
        /// </summary>
        [UIPermission(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
        public bool IsKeyMsg(ref tagMSG Msg)
        {
            bool Result = false;
            if ((Msg.message >= WM_KEYFIRST) && (Msg.message <= WM_KEYLAST))
            {
                // Without mouse capture, the target is the main form when the message is for its
                // MDI client window. Otherwise it is the nearest ancestor for which
                // Controls.IsVCLControl is true, falling back to the original window.
                IntPtr W = Windows.GetCapture();
                if (W == IntPtr.Zero)
                {
                    W = Msg.hwnd;
                    if ((MainForm != null) && (W == MainForm.ClientHandle))
                        W = MainForm.Handle;
                    else
                    {
                        while (!Controls.IsVCLControl(W) && (W != IntPtr.Zero))
                            W = Windows.GetParent(W);
                        if (W == IntPtr.Zero)
                            W = Msg.hwnd;
                    }
                    if (Windows.SendMessage(W, CN_BASE + Msg.message, Msg.wParam, Msg.lParam) != IntPtr.Zero)
                        Result = true;
                }
                else
                {
                    // With capture, the capturing window gets the message only if it runs on the
                    // same thread as the application window.
                    uint ThreadID;
                    uint CurThreadID;
                    Windows.GetWindowThreadProcessId(W, out ThreadID);
                    Windows.GetWindowThreadProcessId(Handle, out CurThreadID);
                    if ((ThreadID == CurThreadID) && (Windows.SendMessage(W, CN_BASE + Msg.message, Msg.wParam, Msg.lParam) != IntPtr.Zero))
                        Result = true;
                }
            }
            return Result;
        }

        /// <summary>
        /// TranslateMDISysAccel gets the message only when the main form is an MDI frame and the
        /// active form is an MDI child.
        /// </summary>
        public bool IsMDIMsg(ref tagMSG Msg)
        {
            bool Result = false;
            if (((MainForm != null) && (MainForm.FormStyle == TFormStyle.fsMDIForm)) && ((Forms.Screen.ActiveForm != null) && (Forms.Screen.ActiveForm.FormStyle == TFormStyle.fsMDIChild)))
                Result = (int)Windows.TranslateMDISysAccel(MainForm.ClientHandle, ref Msg) != 0;
            return Result;
        }

        /// <summary>
        /// OnShortCut has the first say. If it leaves Result false, the main form's shortcuts are
        /// tried only when the main form exists and is enabled; because || stops early,
        /// MainForm.IsShortCut is never called on a disabled form.
        /// </summary>
        [UIPermission(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
        public bool IsShortCut(ref TWMKey Message)
        {
            bool Result = false;
            if (FOnShortCut != null)
                FOnShortCut(ref Message, ref Result);
            if (!Result && ((MainForm == null) || ((int)Windows.IsWindowEnabled(MainForm.Handle) == 0) || !MainForm.IsShortCut(ref Message)))
                Result = false;
            else
                Result = true;
            return Result;
        }

        /// <summary>
        /// Skipped while the mouse is captured. Otherwise the message goes to PreProcessMessage of
        /// the control that owns its window, found by walking up the parent windows; the MDI client
        /// window maps to the main form.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode = true)]
        public bool IsPreProcessMessage(ref tagMSG Msg)
        {
            TWinControl Control;
            bool Result = false;
            IntPtr W = Windows.GetCapture();
            if (W == IntPtr.Zero)
            {
                IntPtr WH = Msg.hwnd;
                if ((MainForm != null) && (WH == MainForm.ClientHandle))
                    Control = MainForm;
                else
                {
                    Control = Controls.FindControl(WH);
                    if (Control == null)
                    {
                        do
                        {
                            WH = Windows.GetParent(WH);
                            if (WH != IntPtr.Zero)
                                Control = Controls.FindControl(WH);
                            else
                                break;
                        } while (Control == null);
                    }
                }
                if (Control != null)
                    Result = Control.PreProcessMessage(ref Msg);
            }
            return Result;
        }

        /// <summary>
        /// When no form handled the action and it is an enabled TCustomAction with
        /// DisableIfNoHandler, it stays enabled only if it has its own OnExecute handler. This
        /// applies to both update and execute calls.
        /// </summary>
        public bool DispatchAction(bool Execute, TBasicAction Action)
        {
            bool Result;
            Result = DispatchActionCall(Execute, Action);
            if (!Result && (Action is TCustomAction) && (Action as TCustomAction).Enabled && (Action as TCustomAction).DisableIfNoHandler)
                (Action as TCustomAction).Enabled = Action.get_OnExecute() != null;
            return Result;
        }

        /// <summary>
        /// Passing EnabledCheck as false skips that disabling step.
        /// </summary>
        public bool DispatchAction(bool Execute, TBasicAction Action, bool EnabledCheck)
        {
            if (EnabledCheck)
                return DispatchAction(Execute, Action);
            else
                return DispatchActionCall(Execute, Action);
        }

        /// <summary>
        /// Runs only once. It detaches the synchronize wakeup and the Classes exception callbacks
        /// (the latter only while DelegatesEqual matches them with delegates to this instance's
        /// handlers). Then it frees the popup owner list, disposes the component, and frees the
        /// resources and the hook and topmost lists.
        /// </summary>
        public virtual void Dispose()
        {
            if (!Disposed_)
            {
                UnhookSynchronizeWakeup();
                if (Classes.ApplicationHandleException != null && 
                  Classes.DelegatesEqual(Classes.ApplicationHandleException as Delegate, new InternalNotifyEvent(HandleException) as Delegate))
                  Classes.ApplicationHandleException = null;
                if (Classes.ApplicationShowException != null && 
                  Classes.DelegatesEqual(Classes.ApplicationShowException as Delegate, new InternalExceptionEvent(ShowException) as Delegate))
                  Classes.ApplicationShowException = null;
                FActive = false;
                {
                    // FreeAndNil takes an object by reference, so the field is copied out, freed
                    // and nulled, then copied back. The same pattern is used for the other lists.
                    object PopupOwners = FPopupOwners;
                    SysUtils.FreeAndNil(ref PopupOwners);
                    FPopupOwners = PopupOwners as TList;
                }
                base.Dispose();
                // FResources is freed after base.Dispose, so Handle still reads the window while
                // the component is disposed.
                FResources.Free();
                if (FHelpSystem != null) FHelpSystem = null;
                {
                    object WindowHooks = FWindowHooks;
                    SysUtils.FreeAndNil(ref WindowHooks);
                    FWindowHooks = WindowHooks as TList;
                }
                {
                    object TopMostList = FTopMostList;
                    SysUtils.FreeAndNil(ref TopMostList);
                    FTopMostList = TopMostList as TList;
                }
                Disposed_ = true;
            }
        }

        /// <summary>
        /// Shows the hint of FHintControl at CursorPos when hints are on, the foreground check
        /// passes and the cursor is still over that control. Otherwise it rearms the show timer or
        /// cancels the hint.
        /// </summary>
        public void ActivateHint(TPoint CursorPos)
        {
            TCMHintInfo HintInfo;
            THintInfo HI = new THintInfo();

            // FHintActive is cleared first and set again only if a hint is actually shown below.
            FHintActive = false;
            HI.ReshowTimeout = 0;
            if (FShowHint && (FHintControl != null) && Forms.ForegroundTaskCheck(EnumAllWindowsOnActivateHint) &&
              object.ReferenceEquals(FHintControl, Forms.GetHintControl(Controls.FindDragTarget(CursorPos, true))))
            {
                HI.HintControl = FHintControl;
                HI.HintPos = CursorPos;
                // The hint goes below the pointer; for example, a cursor at (100, 200) with a
                // 32-pixel cursor height gives a HintPos of (100, 232).
                HI.HintPos.Y += GetMouseCursorHeightOffs();
                HI.HintMaxWidth = Forms.Screen.Width;
                HI.HintColor = FHintColor;
                HI.CursorRect = FHintControl.BoundsRect;
                {
                    int i;
                    TPoint P1 = FHintControl.ClientOrigin, P2 = new TPoint();

                    if (FHintControl.Parent != null)
                        P2 = FHintControl.Parent.ClientOrigin;
                    else if ((FHintControl is TWinControl) && ((FHintControl as TWinControl).ParentWindow != IntPtr.Zero))
                        Windows.ClientToScreen((FHintControl as TWinControl).ParentWindow, ref P2);
                    // BoundsRect is in parent client coordinates, so offsetting by the parent
                    // origin minus the control origin gives control client coordinates. For
                    // example, with the control at (300,150) and the parent at (280,100) on
                    // screen, (20,50,120,75) becomes (0,0,100,25).
                    Types.OffsetRect(ref HI.CursorRect, P2.X - P1.X, P2.Y - P1.Y);
                    HI.CursorPos = FHintControl.ScreenToClient(CursorPos);
                    HI.HintStr = Controls.GetShortHint(Forms.GetHint(FHintControl));
                    HI.HideTimeout = FHintHidePause;
                    HI.HintWindowClass = Forms.HintWindowClass;
                    HI.HintData = null;
                    HI.ReshowTimeout = 0;
                    HintInfo = new TCMHintInfo();
                    HintInfo.HintInfo = HI;
                    // The control may edit the hint info in its CM_HINTSHOW handler, and the
                    // edited info is read back. A non-zero answer vetoes the hint.
                    bool CanShow = FHintControl.Perform(CM_HINTSHOW, HintInfo) == IntPtr.Zero;
                    HI = HintInfo.HintInfo;
                    // OnShowHint can still change the text and the info, or veto the hint.
                    if (CanShow && (FOnShowHint != null))
                        FOnShowHint(ref HI.HintStr, ref CanShow, ref HI);
                    FHintActive = CanShow && (FHintControl != null);
                    // An empty hint string counts as not shown and takes the path at the end of
                    // the method.
                    if (FHintActive && !string.IsNullOrEmpty(HI.HintStr))
                    {
                        ValidateHintWindow(this, HI.HintWindowClass);
                        FHintWindow.BiDiMode = FHintControl.BiDiMode;
                        // The size is computed at the origin and then moved to HintPos.
                        TRect R = FHintWindow.CalcHintRect(HI.HintMaxWidth, HI.HintStr, HI.HintData);
                        Types.OffsetRect(ref R, HI.HintPos.X, HI.HintPos.Y);
                        // For right-to-left text the rectangle shifts left by the widest line plus
                        // 5, for example 125 pixels for a 120-pixel line, so the hint extends to
                        // the left of the pointer.
                        if (FHintWindow.UseRightToLeftAlignment())
                        {
                            i = MaxLineWidth(this, HI.HintStr) + 5;
                            R.Left -= i;
                            R.Right -= i;
                        }
                        // Continuing the example, the client rectangle (0,0,100,25) becomes
                        // (300,150,400,175) on screen, the area that HintMouseMessage tests.
                        FHintCursorRect.TopLeft = FHintControl.ClientToScreen(HI.CursorRect.TopLeft);
                        FHintCursorRect.BottomRight = FHintControl.ClientToScreen(HI.CursorRect.BottomRight);
                        FHintWindow.Color = HI.HintColor;
                        FHintWindow.ActivateHintData(R, HI.HintStr, HI.HintData);
                        Forms.HookHintHooks();
                        // A reshow request gets a show timer; otherwise the hint hides after
                        // HideTimeout.
                        if (HI.ReshowTimeout > 0)
                            StartHintTimer(HI.ReshowTimeout, TTimerMode.tmShow);
                        else
                            StartHintTimer(HI.HideTimeout, TTimerMode.tmHide);
                        return;
                    }
                }
            }
            // Nothing was shown. A reshow request from CM_HINTSHOW or OnShowHint still rearms the
            // show timer; otherwise the hint cycle ends.
            if (HI.ReshowTimeout > 0)
                StartHintTimer(HI.ReshowTimeout, TTimerMode.tmShow);
            else
                CancelHint();
        }

        /// <summary>
        /// Registers a popup form and returns its id. A form already registered gets its old id; a
        /// new one fills the first freed slot or a slot added at the end.
        /// </summary>
        public int AddPopupForm(TCustomForm APopupForm)
        {
            int Result;
            int j;
            j = 0;
            while (j < (FPopupForms != null ? FPopupForms.Length : 0))
            {
                if (object.ReferenceEquals(FPopupForms[j].Form, APopupForm))
                    return FPopupForms[j].FormID;
                // The search stops at the first free slot, and the new form takes that slot.
                if (FPopupForms[j].FormID == -1)
                    break;
                j++;
            }
            // For example, slots [A id 0, free, C id 2] with FCurrentPopupID at 3 put D in slot 1
            // with id 3 and move the counter to 4.
            Result = FCurrentPopupID;
            FCurrentPopupID++;
            if (j >= (FPopupForms != null ? FPopupForms.Length : 0))
            {
                j = (FPopupForms != null ? FPopupForms.Length : 0);
                System.Array.Resize(ref FPopupForms, j + 1);
            }
            FPopupForms[j].FormID = Result;
            FPopupForms[j].Form = APopupForm;
            // WasPopup records whether the form had an internal popup parent, which decides how
            // PopupControlProc recreates it.
            FPopupForms[j].WasPopup = APopupForm.FInternalPopupParentWnd != IntPtr.Zero;
            return Result;
        }

        /// <summary>
        /// Brings to the foreground the last active popup of the main form (in taskbar mode) or of
        /// the application window. It skips that popup if it is the application window itself or is
        /// hidden or disabled.
        /// </summary>
        [UIPermissionAttribute(SecurityAction.LinkDemand,
        Window = UIPermissionWindow.SafeTopLevelWindows)]
        public void BringToFront()
        {
            IntPtr W, WA;
            if (MainFormOnTaskBar && FMainForm != null)
                WA = FMainForm.Handle;
            else
                WA = Handle;
            if (WA != IntPtr.Zero)
            {
                W = Windows.GetLastActivePopup(WA);
                if ((W != IntPtr.Zero) && (W != Handle) && ((int)Windows.IsWindowVisible(W) != 0) && ((int)Windows.IsWindowEnabled(W) != 0))
                    Windows.SetForegroundWindow(W);
            }
        }

        /// <summary>
        /// Clears every reference the application and Screen keep to Control, then lets Screen
        /// recompute its last active form.
        /// </summary>
        public void ControlDestroyed(TControl Control)
        {
            if (object.ReferenceEquals(FMainForm, Control))
                FMainForm = null;
            if (object.ReferenceEquals(FMouseControl, Control))
                FMouseControl = null;
            if (object.ReferenceEquals(Forms.Screen.FActiveControl, Control))
                Forms.Screen.FActiveControl = null;
            if (object.ReferenceEquals(Forms.Screen.FActiveCustomForm, Control))
            {
                Forms.Screen.FActiveCustomForm = null;
                Forms.Screen.FActiveForm = null;
            }
            if (object.ReferenceEquals(Forms.Screen.FFocusedForm, Control))
                Forms.Screen.FFocusedForm = null;
            if (object.ReferenceEquals(FHintControl, Control))
                FHintControl = null;
            Forms.Screen.UpdateLastActive();
        }

        /// <summary>
        /// Acts only while a hint control is set. HideHint may rearm the hide timer when the hint
        /// window refuses to hide, which is why StopHintTimer runs last.
        /// </summary>
        public void CancelHint()
        {
            if (FHintControl != null)
            {
                HideHint();
                FHintControl = null;
                FHintActive = false;
                Forms.UnhookHintHooks();
                StopHintTimer();
            }
        }

        /// <summary>
        /// Creates a component of InstanceClass owned by the application and stores it in
        /// Reference. The first TForm created while there is no main form becomes the main form.
        /// </summary>
        public void CreateForm([TAliasType(typeof(Borland.Delphi.ClassReference))] Borland.Delphi.ClassReference InstanceClass, ref object Reference)
        {
            // True only while no main form exists and the class descends from TForm.
            FCreatingMainForm = (FMainForm == null) && Borland.Delphi.TObjectHelper.InheritsFrom(InstanceClass, TForm.MetaClass.Instance);
            System.ComponentModel.Component Instance = default(System.ComponentModel.Component);

            try
            {
                Instance = TComponentHelper.CreateComponent(InstanceClass, this);
                Reference = Instance;
                if ((FMainForm == null) && (Instance is TForm))
                {
                    (Instance as TForm).HandleNeeded();
                    FMainForm = Instance as TForm;
                    // In taskbar mode the application window is given WS_EX_NOACTIVATE.
                    // ChangeAppWindow then receives the opposite of MainFormOnTaskBar for both
                    // flags.
                    if (MainFormOnTaskBar)
                    {
                        Windows.SetWindowLong(Handle, GWL_EXSTYLE, (int)((long)Windows.GetWindowLong(Handle, GWL_EXSTYLE) | WS_EX_NOACTIVATE));
                    }
                    Forms.ChangeAppWindow(Handle, !MainFormOnTaskBar, !MainFormOnTaskBar);
                }
            }
            finally
            {
                // The form's own FCreatingMainForm is cleared here only when a form was created
                // but did not become the main form.
                if ((FMainForm == null) && (Instance is TForm))
                    (Instance as TForm).FCreatingMainForm = false;
            }
        }

        /// <summary>
        /// Runs Idle with an empty message. Like Idle, it may block in WaitMessage until the next
        /// message arrives when no idle work remains.
        /// </summary>
        public void DoApplicationIdle()
        {
            tagMSG Dummy = default(tagMSG);
            Dummy.message = 0;
            Dummy.hwnd = IntPtr.Zero;
            Dummy.wParam = IntPtr.Zero;
            Dummy.lParam = IntPtr.Zero;
            Idle(Dummy);
        }

        /// <summary>
        /// Only the OnActionExecute handler can handle the action; without one the result is false.
        /// </summary>
        public bool ExecuteAction(TBasicAction Action)
        {
            bool Result = false;
            if (FOnActionExecute != null)
                FOnActionExecute(Action, ref Result);
            return Result;
        }

        /// <summary>
        /// Reports the current exception. WM_CANCELMODE first goes to any capturing window so it
        /// leaves its mouse mode. EAbort is silent, other Exceptions go to OnException or
        /// ShowException, and objects that are not Exceptions go to SysUtils.ShowException.
        /// </summary>
        public void HandleException(object Sender)
        {
            object E;
            if (Windows.GetCapture() != IntPtr.Zero)
                Windows.SendMessage(Windows.GetCapture(), WM_CANCELMODE, IntPtr.Zero, IntPtr.Zero);
            E = Borland.Delphi.Units.System.ExceptObject();
            if (E is Exception)
            {
                if (!(E is EAbort))
                    if (FOnException != null)
                        FOnException(Sender, E as Exception);
                    else
                        ShowException(E as Exception);
            }
            else
                SysUtils.ShowException(E, IntPtr.Zero);
        }

        /// <summary>
        /// One step of the message loop: a queued message is processed if there is one, otherwise
        /// the idle pass runs.
        /// </summary>
        [UIPermissionAttribute(SecurityAction.LinkDemand,
        Window = UIPermissionWindow.AllWindows)]
        public void HandleMessage()
        {
            tagMSG Msg = default(tagMSG);
            if (!ProcessMessage(ref Msg))
                Idle(Msg);
        }

        /// <summary>
        /// Command is cut to 16 bits before InvokeHelp; for example, 0x10102 becomes 0x0102.
        /// </summary>
        public bool HelpCommand(int Command, int Data)
        {
            return InvokeHelp((ushort)Command, Data);
        }

        /// <summary>
        /// Handled receives DoOnHelp's CallHelp, so true means go on to the help system. The result
        /// is then true when a help system exists and false when not; if the handlers set it false,
        /// their own result is returned.
        /// </summary>
        public bool HelpContext(THelpContext Context)
        {
            bool Result, Handled = false;
            Result = DoOnHelp(HELP_CONTEXT, Context, ref Handled);
            if (Handled)
                if (ValidateHelpSystem())
                {
                    Result = true;
                    HelpSystem.ShowContextHelp((int)Context, GetCurrentHelpFile());
                }
                else
                    Result = false;
            return Result;
        }

        /// <summary>
        /// Same pattern as HelpContext, with HELP_COMMAND and the jump id; the topic is shown with
        /// ShowTopicHelp.
        /// </summary>
        public bool HelpJump([In()] string JumpID)
        {
            bool Result, Handled = false;
            Result = DoOnHelp(HELP_COMMAND, JumpID, ref Handled);
            if (Handled)
                if (ValidateHelpSystem())
                {
                    Result = true;
                    HelpSystem.ShowTopicHelp(JumpID, GetCurrentHelpFile());
                }
                else
                    Result = false;
            return Result;
        }

        /// <summary>
        /// Same pattern again, with the keyword shown by ShowHelp; the handlers see HELP_COMMAND
        /// here as well.
        /// </summary>
        public bool HelpKeyword([In()] string Keyword)
        {
            bool Result, Handled = false;
            Result = DoOnHelp(HELP_COMMAND, Keyword, ref Handled);
            if (Handled)
                if (ValidateHelpSystem())
                {
                    Result = true;
                    HelpSystem.ShowHelp(Keyword, GetCurrentHelpFile());
                }
                else
                    Result = false;
            return Result;
        }

        /// <summary>
        /// Goes straight to the help system with HELP_CONTENTS and the current help file, using the
        /// application window as owner. No OnHelp handler is asked.
        /// </summary>
        public bool HelpShowTableOfContents()
        {
            bool Result;
            Result = ValidateHelpSystem();
            if (Result)
            {
                Result = HelpSystem.Hook((int)Handle, GetCurrentHelpFile(), HELP_CONTENTS, 0);
            }
            return Result;
        }

        /// <summary>
        /// Hides a visible hint window when it agrees to hide. If it refuses, the hide timer is
        /// rearmed with HintHidePause so the check repeats.
        /// </summary>
        public void HideHint()
        {
            if ((FHintWindow != null) && FHintWindow.HandleAllocated() && ((int)Windows.IsWindowVisible(FHintWindow.Handle) != 0))
                if (FHintWindow.ShouldHideHint())
                {
                    Windows.ShowWindow(FHintWindow.Handle, SW_HIDE);
                    FHintWindow.Visible = false;
                }
                else
                    StartHintTimer(FHintHidePause, TTimerMode.tmHide);
        }

        /// <summary>
        /// Drives the hint cycle from a mouse message of Control. The position is turned into
        /// screen coordinates and mapped to the control whose hint applies there.
        /// </summary>
        public void HintMouseMessage(TControl Control, ref TMessage Message)
        {
            TControl HintControl;
            bool UseHintActive;
            int NewReshowTimeout;
            TPoint CursorPos;
            TMessage PauseMsg;
            TWMMouse MouseMsg = (TWMMouse)Message;

            TPoint P1 = new TPoint();
            P1.X = MouseMsg.Pos.X;
            P1.Y = MouseMsg.Pos.Y;
            HintControl = Forms.GetHintControl(Controls.FindDragTarget(Control.ClientToScreen(P1), true));
            // No hint control, or one whose ShowHint is off, ends any hint.
            if ((HintControl == null) || !HintControl.ShowHint)
            {
                CancelHint();
            }
            else
            {
                // A new cycle starts only when the hint control changed or the cursor left
                // FHintCursorRect; moving inside the rectangle changes nothing.
                bool A = !object.ReferenceEquals(HintControl, FHintControl);
                if (!A)
                {
                    TPoint P2 = new TPoint();
                    P2.X = MouseMsg.Pos.X;
                    P2.Y = MouseMsg.Pos.Y;
                    A = !Types.PtInRect(FHintCursorRect, Control.ClientToScreen(P2));
                }
                if (A)
                {
                    // The pause is short while a hint is up and normal otherwise, 50 or 500 ms
                    // with the defaults. CM_HINTSHOWPAUSE then lets the control change it in
                    // LParam.
                    UseHintActive = FHintActive;
                    if (UseHintActive)
                        NewReshowTimeout = FHintShortPause;
                    else
                        NewReshowTimeout = FHintPause;
                    PauseMsg = new TMessage(CM_HINTSHOWPAUSE, (IntPtr)(UseHintActive ? 1 : 0), (IntPtr)NewReshowTimeout);
                    if (HintControl != null)
                        HintControl.get_WindowProc()(ref PauseMsg);
                    // Shows at once only when a hint is up and HintShortPause is zero. This test
                    // uses the value from before CM_HINTSHOWPAUSE, while the timer below uses the
                    // value the control left in LParam.
                    if (UseHintActive && (NewReshowTimeout == 0))
                    {
                        FHintActive = UseHintActive;
                        FHintControl = HintControl;
                        Windows.GetCursorPos(out CursorPos);
                        ActivateHint(CursorPos);
                    }
                    else
                    {
                        // CancelHint clears FHintActive and FHintControl, so both are set again
                        // afterwards; the timer then shows the right control's hint.
                        CancelHint();
                        FHintActive = UseHintActive;
                        FHintControl = HintControl;
                        StartHintTimer((int)(long)PauseMsg.LParam, TTimerMode.tmShow);
                    }
                }
            }
        }

        /// <summary>
        /// Appends a hook that WndProc calls before its own handling. The same hook can be added
        /// twice, and UnhookMainWindow removes one copy per call.
        /// </summary>
        public void HookMainWindow(TWindowHook Hook)
        {
            FWindowHooks.Add(Hook as object);
        }

        /// <summary>
        /// Points Classes.WakeMainThread at WakeMainThread; UnhookSynchronizeWakeup and Dispose
        /// clear it again.
        /// </summary>
        public void HookSynchronizeWakeup()
        {
            Classes.WakeMainThread = WakeMainThread;
        }

        public void Initialize()
        { }

        /// <summary>
        /// All four right-to-left tests need a Middle East locale. This one and
        /// UseRightToLeftReading are true for every mode except bdLeftToRight.
        /// </summary>
        public bool IsRightToLeft()
        {
            return SysUtils.SysLocale.MiddleEast && (FBiDiMode != TBiDiMode.bdLeftToRight);
        }

        /// <summary>
        /// Does nothing when the window is already iconic. Otherwise it pushes topmost windows
        /// down, hides owned popups and raises OnMinimize; Restore undoes both counts.
        /// </summary>
        public void Minimize()
        {
            if ((int)Forms.IsIconic(Handle) == 0)
            {
                NormalizeTopMosts();
                Windows.SetActiveWindow(Handle);
                FAppIconic = true;
                DoShowOwnedPopups(false);
                if (FMainForm != null)
                {
                    // The main form takes part only when it is to be shown or is visible, and is
                    // enabled. In every other case the application window alone is minimized
                    // without animation.
                    if (FShowMainForm || FMainForm.Visible)
                    {
                        if ((int)Windows.IsWindowEnabled(FMainForm.Handle) != 0)
                        {
                            if (FMainFormOnTaskBar)
                            {
                                FMainForm.WindowState = TWindowState.wsMinimized;
                            }
                            else
                            {
                                // Outside taskbar mode, the application window is first placed
                                // over the main form with that form's left, top and width and a
                                // zero height, then minimized through DefWindowProc.
                                Windows.SetWindowPos(Handle, FMainForm.Handle, FMainForm.Left, FMainForm.Top, FMainForm.Width, 0, SWP_SHOWWINDOW);
                                Windows.DefWindowProc(Handle, WM_SYSCOMMAND, (IntPtr)SC_MINIMIZE, IntPtr.Zero);
                            }
                            if (FOnMinimize != null)
                            {
                                FOnMinimize(this);
                            }
                            return;
                        }
                    }
                }
                Forms.ShowWinNoAnimate(Handle, SW_MINIMIZE);
                if (FOnMinimize != null)
                {
                    FOnMinimize(this);
                }
            }
        }

        
        /// <summary>
        /// OnModalBegin fires only on the step from 0 to 1, so nested modal windows raise it just
        /// once.
        /// </summary>
        public void ModalStarted()
        {
            FModalLevel++;
            if (FModalLevel == 1 && FOnModalBegin != null)
                FOnModalBegin(this);
        }

        
        /// <summary>
        /// OnModalEnd fires only when the count comes back to 0.
        /// </summary>
        public void ModalFinished()
        {
            FModalLevel--;
            if (FModalLevel == 0 && FOnModalEnd != null)
                FOnModalEnd(this);
        }

        
        /// <summary>
        /// Includes the main form among the topmost windows pushed down; WndProc uses this when the
        /// application window is disabled.
        /// </summary>
        public void NormalizeAllTopMosts()
        {
            DoNormalizeTopMosts(true);
        }

        
        /// <summary>
        /// Leaves the main form topmost. Pair each call with one RestoreTopMosts.
        /// </summary>
        public void NormalizeTopMosts()
        {
            DoNormalizeTopMosts(false);
        }

        /// <summary>
        /// Drains the queue without running Idle and returns as soon as it is empty. A WM_QUIT
        /// taken here sets Terminated, but the draining goes on.
        /// </summary>
        [UIPermission(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
        public void ProcessMessages()
        {
            tagMSG Msg = default(tagMSG);
            while (ProcessMessage(ref Msg)) ;

        }

        /// <summary>
        /// Frees the form's slot by clearing its form and setting FormID to -1. The array keeps its
        /// length, and AddPopupForm reuses the slot.
        /// </summary>
        public void RemovePopupForm(TCustomForm APopupForm)
        {
            for (int I = 0, stop_ = ((FPopupForms != null ? FPopupForms.Length : 0)) - 1; I <= stop_; I++)
            {
                if (object.ReferenceEquals(FPopupForms[I].Form, APopupForm))
                {
                    FPopupForms[I].Form = null;
                    FPopupForms[I].FormID = -1;
                    return;
                }
            }
        }

        /// <summary>
        /// Undoes Minimize when the application window is iconic; otherwise it does nothing.
        /// </summary>
        public void Restore()
        {
            if ((int)Forms.IsIconic(Handle) != 0)
            {
                FAppIconic = false;
                Windows.SetActiveWindow(Handle);
                if (FMainForm != null)
                {
                    // In taskbar mode only the main form window is restored.
                    if (FMainFormOnTaskBar)
                    {
                        Windows.ShowWindow(FMainForm.Handle, SW_RESTORE);
                    }
                    else
                    {
                        if (FShowMainForm || FMainForm.Visible)
                        {
                            if ((int)Windows.IsWindowEnabled(FMainForm.Handle) != 0)
                            {
                                Windows.DefWindowProc(Handle, WM_SYSCOMMAND, (IntPtr)SC_RESTORE, IntPtr.Zero);
                            }
                            else
                            {
                                Forms.ShowWinNoAnimate(Handle, SW_RESTORE);
                            }
                        }
                        else
                        {
                            Forms.ShowWinNoAnimate(Handle, SW_RESTORE);
                        }
                        // The application window is then moved to the screen centre with zero
                        // size, since SWP_NOSIZE is not given; for example, it goes to (960, 540)
                        // on a 1920 by 1080 screen.
                        Windows.SetWindowPos(Handle, IntPtr.Zero, MultiMon.GetSystemMetrics(SM_CXSCREEN) / 2, MultiMon.GetSystemMetrics(SM_CYSCREEN) / 2, 0, 0, SWP_SHOWWINDOW);
                    }
                }
                // A main form that was minimized while hidden is set back to normal and shown.
                if (FMainForm != null && FMainForm.FWindowState == TWindowState.wsMinimized && !FMainForm.Visible)
                {
                    FMainForm.WindowState = TWindowState.wsNormal;
                    FMainForm.Show();
                }
                // These undo the NormalizeTopMosts and DoShowOwnedPopups(false) that Minimize did.
                RestoreTopMosts();
                DoShowOwnedPopups(true);
                if (Forms.Screen.ActiveControl != null)
                {
                    Windows.SetFocus(Forms.Screen.ActiveControl.Handle);
                }
                if (FOnRestore != null)
                {
                    FOnRestore(this);
                }
            }
        }

        /// <summary>
        /// Undoes one NormalizeTopMosts level. At zero each collected window goes back into the
        /// topmost band, in reverse so the original order holds, and the list is cleared. A call at
        /// level zero does nothing.
        /// </summary>
        public void RestoreTopMosts()
        {
            if ((Handle != IntPtr.Zero) && (FTopMostLevel > 0))
            {
                FTopMostLevel--;
                if (FTopMostLevel == 0)
                {
                    for (int I = FTopMostList.Count - 1; I >= 0; I--)
                        Windows.SetWindowPos((IntPtr)FTopMostList[I], (IntPtr)HWND_TOPMOST, 0, 0, 0, 0, SWP_NOACTIVATE | SWP_NOSIZE | SWP_NOMOVE | SWP_NOOWNERZORDER);
                    FTopMostList.Clear();
                }
            }
        }

        /// <summary>
        /// The program's main loop. When there is no main form it only sets and clears FRunning.
        /// </summary>
        public void Run()
        {
            FRunning = true;
            try
            {
                if (FMainForm != null)
                {
                    // The show command given at start-up can ask for minimized (the state is set
                    // without touching the window) or maximized (set through the property).
                    switch (Borland.Vcl.Units.WinUtils.CmdShow())
                    {
                        case SW_SHOWMINNOACTIVE:
                            FMainForm.FWindowState = TWindowState.wsMinimized;
                            break;
                        case SW_SHOWMAXIMIZED:
                            MainForm.WindowState = TWindowState.wsMaximized;
                            break;
                    }
                    // A main form meant to start minimized is minimized together with the
                    // application; when InitialMainFormState is minimized, it is also shown.
                    if (FShowMainForm)
                        if ((FMainForm.FWindowState == TWindowState.wsMinimized) || (FInitialMainFormState == TWindowState.wsMinimized))
                        {
                            Minimize();
                            if (FInitialMainFormState == TWindowState.wsMinimized)
                                FMainForm.Show();
                        }
                        else
                            FMainForm.Visible = true;
                    // Each message is handled inside its own try, so an exception is reported
                    // through HandleException and the loop goes on until WM_QUIT sets Terminated.
                    do
                    {
                        try
                        {
                            HandleMessage();
                        }
                        catch (Exception E)
                        {
                            Borland.Delphi.Units.System.CurrentException = (E is RuntimeWrappedException) ? ((RuntimeWrappedException)E).WrappedException : E;
                            HandleException(this);
                            Borland.Delphi.Units.System.CurrentException = null;
                        }
                    } while (!(Terminated));
                }
            }
            finally
            {
               FRunning = false;
            }
        }

        [UIPermissionAttribute(SecurityAction.LinkDemand, Window = UIPermissionWindow.SafeSubWindows)]
        public void ShowException(Exception E)
        {
            Exception B;
            string Msg;
            Msg = E.Message;
            // Follows GetBaseException until it returns the same exception, keeping the last
            // non-empty message, so an inner exception's message replaces the outer one's.
            while (true) {
                B = E.GetBaseException();
                if (!object.ReferenceEquals(B, E))
                {
                    E = B;
                    if (!string.IsNullOrEmpty(E.Message))
                        Msg = E.Message;
                }
                else
                    break;
            }
            // A period is added when the code of the last character is above 46, the code of '.'.
            // For example, 'File not found' gains one, while 'Done.' (46) and 'Failed!' (33) stay
            // as they are.
            if (!string.IsNullOrEmpty(Msg))
                if (Msg[(Msg?.Length ?? 0) - 1] > 46)
                    Msg += ".";
            MessageBox(Msg, GetTitle(), MB_OK | MB_ICONSTOP);
        }

        /// <summary>
        /// Only posts WM_QUIT. The loop stops when ProcessMessage takes that message, so messages
        /// queued before it are handled first.
        /// </summary>
        public void Terminate()
        {
            Windows.PostQuitMessage(0);
        }

        /// <summary>
        /// Delegate equality compares target and method, so a new delegate to the same method of
        /// the same object finds the stored hook. Only the first match is removed.
        /// </summary>
        public void UnhookMainWindow(TWindowHook Hook)
        {
            for (int I = 0, stop_ = (FWindowHooks.Count) - 1; I <= stop_; I++)
            {
                TWindowHook J = FWindowHooks[I] as TWindowHook;
                if ((object)J as System.Delegate == (object)Hook as System.Delegate)
                {
                    FWindowHooks.Delete(I);
                    return;
                }
            }
        }

        public void UnhookSynchronizeWakeup()
        {
            Classes.WakeMainThread = null;
        }

        public bool UpdateAction(TBasicAction Action)
        {
            bool Result = false;
            if (FOnActionUpdate != null)
                FOnActionUpdate(Action, ref Result);
            return Result;
        }

        /// <summary>
        /// Alignment flips only for bdRightToLeft.
        /// </summary>
        public bool UseRightToLeftAlignment()
        {
            return SysUtils.SysLocale.MiddleEast && (FBiDiMode == TBiDiMode.bdRightToLeft);
        }

        public bool UseRightToLeftReading()
        {
            return SysUtils.SysLocale.MiddleEast && (FBiDiMode != TBiDiMode.bdLeftToRight);
        }

        /// <summary>
        /// The scroll bar side flips for both bdRightToLeft and bdRightToLeftNoAlign.
        /// </summary>
        public bool UseRightToLeftScrollBar()
        {
            return SysUtils.SysLocale.MiddleEast && ((FBiDiMode == TBiDiMode.bdRightToLeft) || (FBiDiMode == TBiDiMode.bdRightToLeftNoAlign));
        }

        [UIPermissionAttribute(SecurityAction.LinkDemand,
        Window = UIPermissionWindow.SafeSubWindows)]
        public int MessageBox([In()] string Text, [In()]string Caption, [DefaultParameterValue(0)] int Flags)
        {
            int Result;
            IntPtr HwndOwner;
            object Dummy;
            IntPtr ActiveWindow = ActiveFormHandle;
            if (ActiveWindow == IntPtr.Zero)
                HwndOwner = Handle;
            else
                HwndOwner = ActiveWindow;
            System.IntPtr AMonitor = MultiMon.MonitorFromWindow(ActiveWindow, MONITOR_DEFAULTTONEAREST);
            System.IntPtr AppMonitor = MultiMon.MonitorFromWindow(Handle, MONITOR_DEFAULTTONEAREST);
            tagMONITORINFO MonitorInfo = default(tagMONITORINFO);
            TRect AppRect = default(TRect);
            // When the active window is on another monitor, the application window moves to that
            // monitor's centre while the box is up and then returns to its old centre. For
            // example, a monitor spanning 1920 to 3840 by 0 to 1080 gives (2880, 540).
            if (AMonitor != AppMonitor)
            {
                MonitorInfo.cbSize = (uint)(Marshal.SizeOf(typeof(tagMONITORINFO)));
                MultiMon.GetMonitorInfo(AMonitor, ref MonitorInfo);
                Windows.GetWindowRect(Handle, out AppRect);
                Windows.SetWindowPos(Handle, IntPtr.Zero, MonitorInfo.rcMonitor.Left + (MonitorInfo.rcMonitor.Right - MonitorInfo.rcMonitor.Left) / 2,
                  MonitorInfo.rcMonitor.Top + (MonitorInfo.rcMonitor.Bottom - MonitorInfo.rcMonitor.Top) / 2, 0, 0, SWP_NOACTIVATE | SWP_NOREDRAW | SWP_NOSIZE | SWP_NOZORDER);
            }
            // Task windows are disabled and the focus state saved before the box opens. The
            // finally block re-enables them, reactivates the active window and restores focus even
            // if the box call throws.
            Dummy = Forms.DisableTaskWindows(ActiveWindow);
            int SaveState = Forms.SaveFocusState();
            // Right-to-left reading adds MB_RTLREADING to the caller's flags.
            if (UseRightToLeftReading())
                Flags |= MB_RTLREADING;
            try
            {
                Result = Windows.MessageBox(HwndOwner, Text, Caption, (uint)Flags);
            }
            finally
            {
                if (AMonitor != AppMonitor)
                    Windows.SetWindowPos(Handle, IntPtr.Zero, AppRect.Left + (AppRect.Right - AppRect.Left) / 2, 
                      AppRect.Top + (AppRect.Bottom - AppRect.Top) / 2, 
                      0, 0, SWP_NOACTIVATE | SWP_NOREDRAW | SWP_NOSIZE | SWP_NOZORDER);
                Forms.EnableTaskWindows(Dummy);
                Windows.SetActiveWindow(ActiveWindow);
                Forms.RestoreFocusState(SaveState);
            }
            return Result;
        }

        [Browsable(false)]
        public bool Active
        {
            get { return FActive; }
        }

        [Browsable(false)]
        public int ActionUpdateDelay
        {
            get { return FActionUpdateDelay; }
            set { FActionUpdateDelay = value; }
        }

        /// <summary>
        /// Computed on every read by GetActiveFormHandle.
        /// </summary>
        [Browsable(false)]
        [THandle()]
        public IntPtr ActiveFormHandle
        {
            [return: THandle()]
            get { return GetActiveFormHandle(); }
        }

        [Browsable(false)]
        public bool AllowTesting
        {
            get { return FAllowTesting; }
            set { FAllowTesting = value; }
        }


        [Browsable(false)]
        public bool AutoDragDocking
        {
            get { return FAutoDragDocking; }
            set { FAutoDragDocking = value; }
        }

        [Browsable(false)]
        public IHelpSystem HelpSystem
        {
            get { return FHelpSystem; }
        }

        [Browsable(false)]
        public string CurrentHelpFile
        {
            get { return GetCurrentHelpFile(); }
        }

        /// <summary>
        /// Goes through GetDialogHandle and SetDialogHandle; the IsDlgMsg filter in the message
        /// loop reads the same field.
        /// </summary>
        [Browsable(false)]
        [THandle()]
        public IntPtr DialogHandle
        {
            [return: THandle()]
            get { return GetDialogHandle(); } 
            [param: THandle()]
            set { SetDialogHandle(value); }
        }

        [Browsable(false)]
        public bool EnumAllWindowsOnActivateHint
        {
            get { return FEnumAllWindowsOnActivateHint; }
            set { FEnumAllWindowsOnActivateHint = value; }
        }

        [Browsable(false)]
        public string ExeName
        {
            get { return GetExeName(); }
        }

        [Browsable(false)]
        public string HelpFile
        {
            get { return FHelpFile; }
            set { FHelpFile = value; }
        }

        /// <summary>
        /// The setter publishes only changed text, through SetHint.
        /// </summary>
        [Browsable(false)]
        public string Hint
        {
            get { return FHint; }
            [param: In()]
            set { SetHint(value); }
        }

        [Browsable(false)]
        public TColor HintColor
        {
            get { return FHintColor; }
            set { SetHintColor(value); }
        }

        [Browsable(false)]
        public int HintHidePause
        {
            get { return FHintHidePause; }
            set { FHintHidePause = value; }
        }

        [Browsable(false)]
        public int HintPause
        {
            get { return FHintPause; }
            set { FHintPause = value; }
        }

        [Browsable(false)]
        public bool HintShortCuts
        {
            get { return FHintShortCuts; }
            set { FHintShortCuts = value; }
        }

        [Browsable(false)]
        public int HintShortPause
        {
            get { return FHintShortPause; }
            set { FHintShortPause = value; }
        }

        [Browsable(false)]
        public TIcon Icon
        {
            get { return FIcon; }
            set { SetIcon(value); }
        }

        [Browsable(false)]
        public TForm MainForm
        {
            get { return FMainForm; }
        }

        [Browsable(false)]
        [THandle()]
        public IntPtr MainFormHandle
        {
            [return: THandle()]
            get { return GetMainFormHandle(); }
        }

        [Browsable(false)]
        public bool MainFormOnTaskBar
        {
            get { return FMainFormOnTaskBar; }
            [param: In()]
            set { SetMainFormOnTaskBar(value); }
        }

        [Browsable(false)]
        public int ModalLevel
        {
            get { return FModalLevel; }
        }

        [Browsable(false)]
        public TPopupMode ModalPopupMode
        {
            get { return FModalPopupMode; }
            set { FModalPopupMode = value; }
        }

        [Browsable(false)]
        public TBiDiMode BiDiMode
        {
            get { return FBiDiMode; }
            set { SetBiDiMode(value); }
        }

        [Browsable(false)]
        public string BiDiKeyboard
        {
            get { return FBiDiKeyboard; }
            set { FBiDiKeyboard = value; }
        }

        [Browsable(false)]
        public string NonBiDiKeyboard
        {
            get { return FNonBiDiKeyboard; }
            set { FNonBiDiKeyboard = value; }
        }

        [Browsable(false)]
        public bool ShowHint
        {
            get { return FShowHint; }
            set { SetShowHint(value); }
        }

        [Browsable(false)]
        public bool ShowMainForm
        {
            get { return FShowMainForm; }
            set { FShowMainForm = value; }
        }

        /// <summary>
        /// Set once ProcessMessage takes WM_QUIT; Run stops on it.
        /// </summary>
        [Browsable(false)]
        public bool Terminated
        {
            get { return FTerminate; }
        }

        /// <summary>
        /// A read may come from the application window's text rather than the field, as described
        /// at GetTitle.
        /// </summary>
        [Browsable(false)]
        public string Title
        {
            get { return GetTitle(); }
            [param: In()]
            set { SetTitle(value); }
        }

        [Browsable(false)]
        public bool UpdateFormatSettings
        {
            get { return FUpdateFormatSettings; }
            set { FUpdateFormatSettings = value; }
        }

        [Browsable(false)]
        public bool UpdateMetricSettings
        {
            get { return FUpdateMetricSettings; }
            set { FUpdateMetricSettings = value; }
        }

        /// <summary>
        /// The accessors lock on this instance through MethodImplOptions.Synchronized, and every
        /// event below follows the same pattern.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TActionEvent get_OnActionExecute()
        {
            return FOnActionExecute;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnActionExecute(TActionEvent Value)
        {
            FOnActionExecute = Value;
        }

        /// <summary>
        /// Adding a handler replaces the stored one instead of combining with it, and removing does
        /// nothing, so the last handler added is the only one called. The same holds for every
        /// event below.
        /// </summary>
        [Browsable(false)]
        public event TActionEvent OnActionExecute
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { set_OnActionExecute(value); }
            remove { }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TActionEvent get_OnActionUpdate()
        {
            return FOnActionUpdate;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnActionUpdate(TActionEvent Value)
        {
            FOnActionUpdate = Value;
        }

        [Browsable(false)]
        public event TActionEvent OnActionUpdate
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { set_OnActionUpdate(value); }
            remove { }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnActivate()
        {
            return FOnActivate;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnActivate(TNotifyEvent Value)
        {
            FOnActivate = Value;
        }

        [Browsable(false)]
        public event TNotifyEvent OnActivate
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { set_OnActivate(value); }
            remove { }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnDeactivate()
        {
            return FOnDeactivate;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnDeactivate(TNotifyEvent Value)
        {
            FOnDeactivate = Value;
        }

        [Browsable(false)]
        public event TNotifyEvent OnDeactivate
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { set_OnDeactivate(value); }
            remove { }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TExceptionEvent get_OnException()
        {
            return FOnException;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnException(TExceptionEvent Value)
        {
            FOnException = Value;
        }

        [Browsable(false)]
        public event TExceptionEvent OnException
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { set_OnException(value); }
            remove { }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TGetHandleEvent get_OnGetActiveFormHandle()
        {
            return FOnGetActiveFormHandle;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnGetActiveFormHandle(TGetHandleEvent Value)
        {
            FOnGetActiveFormHandle = Value;
        }

        [Browsable(false)]
        public event TGetHandleEvent OnGetActiveFormHandle
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { set_OnGetActiveFormHandle(value); }
            remove { }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TGetHandleEvent get_OnGetMainFormHandle()
        {
            return FOnGetMainFormHandle;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnGetMainFormHandle(TGetHandleEvent Value)
        {
            FOnGetMainFormHandle = Value;
        }

        [Browsable(false)]
        public event TGetHandleEvent OnGetMainFormHandle
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { set_OnGetMainFormHandle(value); }
            remove { }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TIdleEvent get_OnIdle()
        {
            return FOnIdle;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnIdle(TIdleEvent Value)
        {
            FOnIdle = Value;
        }

        [Browsable(false)]
        public event TIdleEvent OnIdle
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { set_OnIdle(value); }
            remove { }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public THelpEvent get_OnHelp()
        {
            return FOnHelp;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnHelp(THelpEvent Value)
        {
            FOnHelp = Value;
        }

        [Browsable(false)]
        public event THelpEvent OnHelp
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { set_OnHelp(value); }
            remove { }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnHint()
        {
            return FOnHint;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnHint(TNotifyEvent Value)
        {
            FOnHint = Value;
        }

        [Browsable(false)]
        public event TNotifyEvent OnHint
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { set_OnHint(value); }
            remove { }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TMessageEvent get_OnMessage()
        {
            return FOnMessage;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnMessage(TMessageEvent Value)
        {
            FOnMessage = Value;
        }

        [Browsable(false)]
        public event TMessageEvent OnMessage
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { set_OnMessage(value); }
            remove { }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnMinimize()
        {
            return FOnMinimize;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnMinimize(TNotifyEvent Value)
        {
            FOnMinimize = Value;
        }

        [Browsable(false)]
        public event TNotifyEvent OnMinimize
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { set_OnMinimize(value); }
            remove { }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnModalBegin()
        {
            return FOnModalBegin;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnModalBegin(TNotifyEvent Value)
        {
            FOnModalBegin = Value;
        }

        [Browsable(false)]
        public event TNotifyEvent OnModalBegin
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { set_OnModalBegin(value); }
            remove { }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnModalEnd()
        {
            return FOnModalEnd;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnModalEnd(TNotifyEvent Value)
        {
            FOnModalEnd = Value;
        }

        [Browsable(false)]
        public event TNotifyEvent OnModalEnd
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { set_OnModalEnd(value); }
            remove { }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnRestore()
        {
            return FOnRestore;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnRestore(TNotifyEvent Value)
        {
            FOnRestore = Value;
        }

        [Browsable(false)]
        public event TNotifyEvent OnRestore
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { set_OnRestore(value); }
            remove { }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TShowHintEvent get_OnShowHint()
        {
            return FOnShowHint;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnShowHint(TShowHintEvent Value)
        {
            FOnShowHint = Value;
        }

        [Browsable(false)]
        public event TShowHintEvent OnShowHint
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { set_OnShowHint(value); }
            remove { }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TShortCutEvent get_OnShortCut()
        {
            return FOnShortCut;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnShortCut(TShortCutEvent Value)
        {
            FOnShortCut = Value;
        }

        [Browsable(false)]
        public event TShortCutEvent OnShortCut
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { set_OnShortCut(value); }
            remove { }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TSettingChangeEvent get_OnSettingChange()
        {
            return FOnSettingChange;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnSettingChange(TSettingChangeEvent Value)
        {
            FOnSettingChange = Value;
        }

        [Browsable(false)]
        public event TSettingChangeEvent OnSettingChange
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { set_OnSettingChange(value); }
            remove { }
        }

        /// <summary>
        /// Setting this attaches the application window and moves the CheckIniChange hook, through
        /// SetHandle.
        /// </summary>
        [THandle()]
        [Browsable(false)]
        public IntPtr Handle
        {
            [return: THandle()]
            get { return GetHandle(); }
            [param: THandle()]
            set { SetHandle(value); }
        }


        [THandle()]
        [Browsable(false)]
        public IntPtr PopupControlWnd
        {
            [return: THandle()]
            get { return GetPopupControlWnd(); }
        }

        /// <summary>
        /// ProcessMessage calls OnShutDown when it takes WM_QUIT, before the application is shut
        /// down.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnShutDown()
        {
            return FOnShutDown;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnShutDown(TNotifyEvent Value)
        {
            FOnShutDown = Value;
        }

        [Browsable(false)]
        public event TNotifyEvent OnShutDown
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { set_OnShutDown(value); }
            remove { }
        }

        #region IComponentHost-specific

        /// <summary>
        /// The members of this region forward to TComponentHelper, passing this instance.
        /// </summary>
        [return: TComponentName()]
        protected internal string GetName()
        {
            return TComponentHelper.GetName(this);
        }

        [SpecialName]
        [return: TComponentName()]
        public string get_Name()
        {
            return GetName();
        }

        protected internal virtual void SetName([In()] [TComponentName()] string NewName)
        {
            TComponentHelper.SetName(this, NewName);
        }

        /// <summary>
        /// Explicit interface members call the virtual methods, so overrides in derived classes
        /// also apply through IComponentHost and IPersistentNamed.
        /// </summary>
        void IComponentHost.SetName(string NewName)
        {
            this.SetName(NewName);
        }

        [SpecialName]
        public void set_Name([In()] [TComponentName()] string NewName)
        {
            SetName(NewName);
        }

        public bool stored_Name()
        {
            return TComponentHelper.stored_Name(this);
        }

        [return: Variant()]
        protected internal object GetTag()
        {
            return TComponentHelper.GetTag(this);
        }

        /// <summary>
        /// Read and written through TComponentHelper rather than a field of this class.
        /// </summary>
        [Variant()]
        [Browsable(true)]
        public object Tag
        {
            [return: Variant()]
            get { return GetTag(); }
            [param: Variant()]
            set { SetTag(value); }
        }

        protected internal void SetTag([Variant()] object Value)
        {
            TComponentHelper.SetTag(this, Value);
        }

        protected internal void ChangeName([In()] [TComponentName()] string NewName)
        {
            TComponentHelper.ChangeName(this, NewName);
        }

        protected internal virtual void DefineProperties(TFiler Filer)
        {
            TComponentHelper.DefineProperties(this, Filer);
        }

        void IPersistentNamed.DefineProperties(TFiler Filer)
        {
            this.DefineProperties(Filer);
        }

        protected internal virtual void GetChildren(TGetChildProc Proc, System.ComponentModel.Component Root)
        {
            TComponentHelper.GetChildren(this, Proc, Root);
        }

        void IComponentHost.GetChildren(TGetChildProc Proc, System.ComponentModel.Component Root)
        {
            this.GetChildren(Proc, Root);
        }

        protected internal virtual System.ComponentModel.Component GetChildOwner()
        {
            return TComponentHelper.GetChildOwner(this);
        }

        System.ComponentModel.Component IComponentHost.GetChildOwner()
        {
            return this.GetChildOwner();
        }

        protected internal virtual System.ComponentModel.Component GetChildParent()
        {
            return TComponentHelper.GetChildParent(this);
        }

        System.ComponentModel.Component IComponentHost.GetChildParent()
        {
            return this.GetChildParent();
        }

        protected internal virtual System.MarshalByRefObject GetOwner()
        {
            return TComponentHelper.GetOwner(this);
        }

        System.MarshalByRefObject IPersistentNamed.GetOwner()
        {
            return this.GetOwner();
        }

        protected internal TComponentSite GetSiteObject()
        {
            return TComponentHelper.GetSiteObject(this);
        }

        protected internal void HandleDisposed(object Sender, System.EventArgs Args)
        {
            TComponentHelper.HandleDisposed(this, Sender, Args);
        }

        protected internal virtual void Loaded()
        {
            TComponentHelper.Loaded(this);
        }

        void IComponentHost.Loaded()
        {
            this.Loaded();
        }

        protected internal virtual void Notification(System.ComponentModel.Component AComponent, TOperation Operation)
        {
            TComponentHelper.Notification(this, AComponent, Operation);
        }

        void IComponentHost.Notification(System.ComponentModel.Component AComponent, TOperation Operation)
        {
            this.Notification(AComponent, Operation);
        }

        protected internal virtual void PaletteCreated()
        {
            TComponentHelper.PaletteCreated(this);
        }

        void IComponentHost.PaletteCreated()
        {
            this.PaletteCreated();
        }

        protected internal virtual void ReadState(TReader Reader)
        {
            TComponentHelper.ReadState(this, Reader);
        }

        void IComponentHost.ReadState(TReader Reader)
        {
            this.ReadState(Reader);
        }

        protected internal void SetAncestor(bool Value)
        {
            TComponentHelper.SetAncestor(this, Value);
        }

        /// <summary>
        /// SetChildren defaults to true.
        /// </summary>
        protected internal void SetDesigning(bool Value, [DefaultParameterValue(true)] bool SetChildren)
        {
            TComponentHelper.SetDesigning(this, Value, SetChildren);
        }

        protected internal void SetInline(bool Value)
        {
            TComponentHelper.SetInline(this, Value);
        }

        protected internal void SetDesignInstance(bool Value)
        {
            TComponentHelper.SetDesignInstance(this, Value);
        }

        protected internal virtual void SetChildOrder(System.ComponentModel.Component Child, int Order)
        {
            TComponentHelper.SetChildOrder(this, Child, Order);
        }

        void IComponentHost.SetChildOrder(System.ComponentModel.Component Child, int Order)
        {
            this.SetChildOrder(Child, Order);
        }
        
        protected internal virtual void Updating()
        {
            TComponentHelper.Updating(this);
        }

        void IComponentHost.Updating()
        {
            this.Updating();
        }

        protected internal virtual void Updated()
        {
            TComponentHelper.Updated(this);
        }

        void IComponentHost.Updated()
        {
            this.Updated();
        }

        protected internal virtual void ValidateRename(System.ComponentModel.Component AComponent, [In()] string CurName, [In()] string NewName)
        {
            TComponentHelper.ValidateRename(this, AComponent, CurName, NewName);
        }

        void IComponentHost.ValidateRename(System.ComponentModel.Component AComponent, string CurName, string NewName)
        {
            this.ValidateRename(AComponent, CurName, NewName);
        }

        protected internal virtual void ValidateContainer(System.ComponentModel.Component AComponent)
        {
            TComponentHelper.ValidateContainer(this, AComponent);
        }

        void IComponentHost.ValidateContainer(System.ComponentModel.Component AComponent)
        {
            this.ValidateContainer(AComponent);
        }

        protected internal virtual void ValidateInsert(System.ComponentModel.Component AComponent)
        {
            TComponentHelper.ValidateInsert(this, AComponent);
        }

        void IComponentHost.ValidateInsert(System.ComponentModel.Component AComponent)
        {
            this.ValidateInsert(AComponent);
        }

        protected internal virtual void WriteState(TWriter Writer)
        {
            TComponentHelper.WriteState(this, Writer);
        }

        void IComponentHost.WriteState(TWriter Writer)
        {
            this.WriteState(Writer);
        }

        #endregion // IComponentHost
        #region TComponent-specific

        /// <summary>
        /// Component services are forwarded to TComponentHelper with this instance.
        /// </summary>
        public void DestroyComponents()
        {
            TComponentHelper.DestroyComponents(this);
        }

        public void Destroying()
        {
            TComponentHelper.Destroying(this);
        }

        public System.ComponentModel.Component FindComponent([In()] string AName)
        {
            return TComponentHelper.FindComponent(this, AName);
        }

        public void FreeNotification(System.ComponentModel.Component AComponent)
        {
            TComponentHelper.FreeNotification(this, AComponent);
        }

        public void RemoveFreeNotification(System.ComponentModel.Component AComponent)
        {
            TComponentHelper.RemoveFreeNotification(this, AComponent);
        }

        public TComponentEnumerator GetEnumerator()
        {
            return TComponentHelper.GetEnumerator(this);
        }

        public virtual System.ComponentModel.Component GetParentComponent()
        {
            return TComponentHelper.GetParentComponent(this);
        }

        public virtual string GetNamePath()
        {
            return TComponentHelper.GetNamePath(this);
        }

        public virtual bool HasParent()
        {
            return TComponentHelper.HasParent(this);
        }

        public void InsertComponent(System.ComponentModel.Component AComponent)
        {
            TComponentHelper.InsertComponent(this, AComponent);
        }

        public void RemoveComponent(System.ComponentModel.Component AComponent)
        {
            TComponentHelper.RemoveComponent(this, AComponent);
        }

        public virtual void SetParentComponent(System.ComponentModel.Component Value)
        {
            TComponentHelper.SetParentComponent(this, Value);
        }

        public void SetSubComponent(bool IsSubComponent)
        {
            TComponentHelper.SetSubComponent(this, IsSubComponent);
        }

        public bool IsImplementorOf([In()] [IInterface()] object I)
        {
            return TComponentHelper.IsImplementorOf(this, I);
        }

        public bool ReferenceInterface([In()] [IInterface()] object I, TOperation Operation)
        {
            return TComponentHelper.ReferenceInterface(this, I, Operation);
        }

        public static void ChangeComponentName(System.ComponentModel.Component Instance, [In()] string NewName)
        {
            TComponentHelper.ChangeComponentName(Instance, NewName);
        }

        public static void SetComponentParent(System.ComponentModel.Component Instance, System.ComponentModel.Component Parent)
        {
            TComponentHelper.SetComponentParent(Instance, Parent);
        }

        #endregion // TComponent
        #region TPersistent-specific

        /// <summary>
        /// Persistence calls are forwarded to TPersistentHelper.
        /// </summary>
        protected internal virtual void AssignTo(System.MarshalByRefObject Dest)
        {
            TPersistentHelper.AssignTo(this, Dest);
        }

        void IPersistentNamed.AssignTo(System.MarshalByRefObject Dest)
        {
            this.AssignTo(Dest);
        }

        public virtual void Assign(System.MarshalByRefObject Source)
        {
            TPersistentHelper.Assign(this, Source);
        }

        public virtual IDesignerNotify GetRootDesigner()
        {
            return TPersistentHelper.GetRootDesigner(this);
        }

        #endregion // TPersistent
        #region TObject-specific

        /// <summary>
        /// Object services are forwarded to TObjectHelper; the static class methods below take the
        /// metaclass object as Self.
        /// </summary>
        public void Free()
        {
            Borland.Delphi.TObjectHelper.Free(this);
        }

        [return: TAliasType(typeof(Borland.Delphi.ClassReference))]
        public Borland.Delphi.ClassReference ClassType()
        {
            return Borland.Delphi.TObjectHelper.ClassType(this);
        }

        [TMethod(4u)]
        public static string ClassName(TApplication.MetaTApplication Self)
        {
            return Borland.Delphi.TObjectHelper.ClassName(Self);
        }

        [TMethod(4u)]
        public static bool ClassNameIs(TApplication.MetaTApplication Self, [In()] string Name)
        {
            return Borland.Delphi.TObjectHelper.ClassNameIs(Self, Name);
        }

        [TMethod(4u)]
        [return: TAliasType(typeof(Borland.Delphi.ClassReference))]
        public static Borland.Delphi.ClassReference ClassParent(TApplication.MetaTApplication Self)
        {
            return Borland.Delphi.TObjectHelper.ClassParent(Self);
        }

        [TMethod(4u)]
        public static System.Type ClassInfo(TApplication.MetaTApplication Self)
        {
            return Borland.Delphi.TObjectHelper.ClassInfo(Self);
        }

        [TMethod(4u)]
        public static bool InheritsFrom(TApplication.MetaTApplication Self, Borland.Delphi.ClassReference AClass)
        {
            return Borland.Delphi.TObjectHelper.InheritsFrom(Self, AClass);
        }

        [TMethod(4u)]
        public static MemberInfo MethodAddress(TApplication.MetaTApplication Self, [In()] string AName)
        {
            return Borland.Delphi.TObjectHelper.MethodAddress(Self, AName);
        }

        [TMethod(4u)]
        public static string MethodName(TApplication.MetaTApplication Self, MemberInfo ACode)
        {
            return Borland.Delphi.TObjectHelper.MethodName(Self, ACode);
        }

        public object FieldAddress([In()] string AName)
        {
            return Borland.Delphi.TObjectHelper.FieldAddress(this, AName);
        }

        public void Dispatch(ref object Message)
        {
            Borland.Delphi.TObjectHelper.Dispatch(this, ref Message);
        }

        #endregion // TObject

        /// <summary>
        /// Lets the system handle the message for the application window and stores its result in
        /// Message.
        /// </summary>
        private static void DefaultWindowProc([In()] TApplication Self, [In()] ref TMessage Message)
        {
            Message.Result = Windows.DefWindowProc(Self.Handle, (uint)Message.Msg, Message.WParam, Message.LParam);
        }

        /// <summary>
        /// BeginPaint and EndPaint bracket the drawing and validate the update region, so the same
        /// WM_PAINT is not sent again. The icon is drawn at the top-left corner.
        /// </summary>
        private static void PaintAppIcon([In()] TApplication Self)
        {
            System.IntPtr DC;
            tagPAINTSTRUCT PS = default(tagPAINTSTRUCT);
            PS.__Initialize__();
            DC = Windows.BeginPaint(Self.Handle, out PS);
            Windows.DrawIcon(DC, 0, 0, Self.GetIconHandle());
            Windows.EndPaint(Self.Handle, ref PS);
        }

        /// <summary>
        /// Changes the window only when its real visibility matches Forms.AppVisible and the
        /// requested state differs; if the two are out of step, or nothing would change, nothing
        /// happens.
        /// </summary>
        private static void SetAppVisible([In()] TApplication Self, bool Value)
        {
            if ((((int)Windows.IsWindowVisible(Self.Handle) != 0) == Forms.AppVisible) && (Forms.AppVisible != Value))
            {
                // Before the window is shown in taskbar mode, it is given WS_EX_NOACTIVATE.
                if (Self.MainFormOnTaskBar && !Forms.AppVisible)
                {
                    Windows.SetWindowLong(Self.Handle, GWL_EXSTYLE, (int)((long)Windows.GetWindowLong(Self.Handle, GWL_EXSTYLE) | WS_EX_NOACTIVATE));
                }
                // Choosing the flags by index ties false to entry 0 and true to entry 1 of
                // ShowFlags, so that table must keep this order.
                Windows.SetWindowPos(Self.Handle, IntPtr.Zero, 0, 0, 0, 0, ShowFlags[Value ? 1 : 0]);
                // Records the new state so the next call compares against it.
                Forms.AppVisible = Value;
            }
        }

        /// <summary>The SetWindowPos flags of SetAppVisible: entry 0 hides the window, entry 1 shows it.</summary>
        private static readonly uint[] ShowFlags = {
            SWP_NOSIZE | SWP_NOMOVE | SWP_NOZORDER | SWP_NOACTIVATE | SWP_HIDEWINDOW,
            SWP_NOSIZE | SWP_NOMOVE | SWP_NOZORDER | SWP_NOACTIVATE | SWP_SHOWWINDOW };

        /// <summary>
        /// Returns the full cursor height in pixels; ActivateHint adds it to place the hint under
        /// the pointer.
        /// </summary>
        private static int GetMouseCursorHeightOffs()
        {
            return MultiMon.GetSystemMetrics(SM_CYCURSOR);
        }

        /// <summary>
        /// Makes sure FHintWindow is of HintClass, or of Forms.HintWindowClass when none is given,
        /// freeing and recreating it when the class differs.
        /// </summary>
        private static void ValidateHintWindow([In()] TApplication Self, [TAliasType(typeof(THintWindow.THintWindowClass))] THintWindow.THintWindowClass HintClass)
        {
            if (HintClass == null)
                HintClass = Forms.HintWindowClass;
            if ((Self.FHintWindow == null) || !object.Equals(Self.FHintWindow.ClassType(), HintClass))
            {
                Self.FHintWindow.Free();
                Self.FHintWindow = HintClass.Create(Self) as THintWindow;
            }
        }

        /// <summary>
        /// Returns the width in pixels of the widest line of Value, measured on the hint window's
        /// canvas. CR, LF and CRLF each end a line, and null or empty text gives 0.
        /// </summary>
        private static int MaxLineWidth([In()] TApplication Self, [In()] string Value)
        {
            int Result;
            int I, L, Start, Width;
            Result = 0;
            L = Value?.Length ?? 0;
            // Indices are 1-based, so Value[I - 1] is character I.
            I = 1;
            if (!string.IsNullOrEmpty(Value) && (I <= L))
                do
                {
                    Start = I;
                    while ((I <= L) && (Value[I - 1] != '\n') && (Value[I - 1] != '\r'))
                        I++;
                    {
                        string S = Value.Substring(Start - 1, I - Start);
                        Width = Self.FHintWindow.Canvas.TextWidth(S);
                    }
                    if (Width > Result)
                        Result = Width;
                    if ((I <= L) && (Value[I - 1] == '\r'))
                        I++;
                    if ((I <= L) && (Value[I - 1] == '\n'))
                        I++;
                } while (!(I > L));
            return Result;
        }

        /// <summary>
        /// Idle processing for an empty queue: tracks the control under the mouse, updates the
        /// application hint, runs OnIdle and, when it leaves Done set, updates the actions (at once,
        /// or by the one-shot idle timer when ActionUpdateDelay is positive). Pending synchronize
        /// calls also count as work; only when nothing is left does it wait for the next message.
        /// </summary>
        internal void Idle([In()] tagMSG Msg)
        {
            TControl Control;
            bool Done;
            // DoMouseIdle also updates FMouseControl, which the next line tests.
            Control = DoMouseIdle();
            if (FShowHint && (FMouseControl == null))
                CancelHint();
            // The long hint of the control under the mouse becomes the application hint. SetHint
            // acts only when the text changes, and then OnHint or a THintAction publishes it.
            Hint = Controls.GetLongHint(Forms.GetHint(Control));
            Done = true;
            try
            {
                if (FOnIdle != null)
                    FOnIdle(this, ref Done);
                // When OnIdle clears Done, actions are not updated and the thread does not wait,
                // so Idle runs again soon.
                if (Done)
                {
                    // A timer is started only when none is pending, so repeated idle passes within
                    // the delay do not stack timers. Its delegate is made once and kept in Forms.
                    if (FActionUpdateDelay <= 0)
                        DoActionIdle();
                    else if (Forms.IdleTimerHandle == 0)
                    {
                        if (Forms.IdleTimerDelegate == null)
                            Forms.IdleTimerDelegate = Forms.IdleTimerProc;
                        Forms.IdleTimerHandle = (int)Windows.SetTimer(IntPtr.Zero, IntPtr.Zero, (uint)FActionUpdateDelay, Forms.IdleTimerDelegate);
                        // Without a timer the actions are updated at once.
                        if (Forms.IdleTimerHandle == 0)
                            DoActionIdle();
                    }
                }
            }
            catch (Exception Caught)
            {
                // Exceptions from OnIdle or from the action updates are reported the same way as
                // in WndProc, and the idle pass then continues.
                object E = Caught is RuntimeWrappedException ? ((RuntimeWrappedException)Caught).WrappedException : Caught;
                Borland.Delphi.Units.System.CurrentException = E;
                HandleException(this);
                Borland.Delphi.Units.System.CurrentException = null;
            }
            if (Classes.CheckSynchronize())
                Done = false;
            if (Done)
                Windows.WaitMessage();
        }

        /// <summary>
        /// State of the EnumWindows pass of DoNormalizeTopMosts. Topmost windows owned by the
        /// application window are collected into FTopMostList (the main form only when IncludeMain
        /// is set); the first other owned window ends the pass and becomes TopWindow.
        /// </summary>
        internal class TTopMostEnumInfo
        {
            internal IntPtr TopWindow;
            internal bool IncludeMain;

            /// <summary>
            /// Returns 0 to stop the enumeration at the first owned window that is not collected,
            /// and -1 to continue. Info is not used, because the state lives in this object.
            /// </summary>
            internal Borland.Delphi.LongBool GetTopMostWindows([THandle()] IntPtr Handle, [THandle()] IntPtr Info)
            {
                TApplication App = Forms.Application;
                if (Windows.GetWindow(Handle, GW_OWNER) == App.Handle)
                {
                    if ((((long)Windows.GetWindowLong(Handle, GWL_EXSTYLE) & WS_EX_TOPMOST) != 0) &&
                      ((App.MainForm == null) || IncludeMain || (Handle != App.MainForm.Handle)))
                        App.FTopMostList.Add(Handle as object);
                    else
                    {
                        TopWindow = Handle;
                        return (Borland.Delphi.LongBool)0;
                    }
                }
                return (Borland.Delphi.LongBool)(-1);
            }
        }

        /// <summary>
        /// The EnumWindows pass of DoShowOwnedPopups. For each visible window of this thread, the
        /// windows owned by the application window (other than the main form, whose handle comes in
        /// Info) go to FOwnedAppWnds, and any other owner is added once to FPopupOwners.
        /// </summary>
        internal class TPopupOwnerEnumInfo
        {
            /// <summary>
            /// Never stops the enumeration. GetWindowThreadProcessId returns the thread id, which
            /// is compared with the current thread; its out parameter, the process id, is not used.
            /// </summary>
            internal Borland.Delphi.LongBool GetPopupOwnerWindows([THandle()] IntPtr Handle, [THandle()] IntPtr Info)
            {
                TApplication App = Forms.Application;
                uint ProcessID;
                if (((int)Windows.IsWindowVisible(Handle) != 0) && (Windows.GetWindowThreadProcessId(Handle, out ProcessID) == Windows.GetCurrentThreadId()))
                {
                    IntPtr Owner = Windows.GetWindow(Handle, GW_OWNER);
                    if (Owner == App.Handle)
                    {
                        if (Handle != Info)
                        {
                            int L = App.FOwnedAppWnds != null ? App.FOwnedAppWnds.Length : 0;
                            // The array grows by one entry per window; for example, it goes from 2
                            // to 3 entries with the new handle at index 2.
                            Array.Resize(ref App.FOwnedAppWnds, L + 1);
                            App.FOwnedAppWnds[L] = Handle;
                        }
                    }
                    else if ((Owner != IntPtr.Zero) && (App.FPopupOwners.IndexOf(Owner as object) < 0))
                        App.FPopupOwners.Add(Owner as object);
                }
                return (Borland.Delphi.LongBool)(-1);
            }
        }

        /// <summary>
        /// The class reference object for TApplication, used where a class is passed as a value.
        /// The static constructor makes the single Instance.
        /// </summary>
        [ComVisible(false)]
        [CLSCompliant(false)]
        public class MetaTApplication : Borland.Delphi.ClassReference
        {
            public static TApplication.MetaTApplication Instance;

            public MetaTApplication()
            {
                FInstanceTypeHandle = typeof(TApplication).TypeHandle;
            }

            static MetaTApplication()
            {
                Instance = new TApplication.MetaTApplication();
                // Also runs TApplication's static constructor, and through it the Forms one.
                RuntimeHelpers.RunClassConstructor(typeof(TApplication).TypeHandle);
            }

            /// <summary>
            /// Creates a new TApplication owned by AOwner and returns it typed as object.
            /// </summary>
            public virtual object Create(System.ComponentModel.Component AOwner)
            {
                return new TApplication(AOwner);
            }

            protected internal virtual void UpdateRegistry(bool Register, [In()] string ClassID, [In()] string ProgID)
            {
                TComponentHelper.UpdateRegistry(this, Register, ClassID, ProgID);
            }
        }
    }
}
