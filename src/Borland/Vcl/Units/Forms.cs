/*
 * Provides process-wide form support: the Application and Screen globals, disabling and
 * re-enabling of task windows, hint tracking, shift-state conversion and parent-form lookup.
 * DisableTaskWindows and FindTopMostWindow enumerate the current thread's windows through
 * callbacks. Those callbacks share inputs and results only through the static Task* fields, so the
 * fields are set or saved around each enumeration. Hint support combines a message hook, a timer
 * callback and a polling thread; HookHintHooks starts them and UnhookHintHooks stops them.
 * Initialize runs from the static constructor after the class constructors of the units this one
 * depends on. It binds optional user32 functions and registers FindGlobalComponent with Classes.
 */
namespace Borland.Vcl.Units;

using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;

public sealed class Forms
{
    public static TApplication Application;
    public static TScreen Screen;

    [Borland.Delphi.TAliasType(typeof(THintWindow.THintWindowClass))]
    public static THintWindow.THintWindowClass HintWindowClass = THintWindow.THintWindowClass.Instance;

    /// <summary>
    /// Null until InitProcs binds it from user32. SupportsLayeredWindowAttributes records whether
    /// that binding produced a delegate.
    /// </summary>
    public static TSetLayeredWindowAttributes SetLayeredWindowAttributes = null;

    public static bool SupportsLayeredWindowAttributes = false;

    internal static bool FocusMessages = true;

    /// <summary>
    /// Written by RestoreFocusState and read by SaveFocusState and SendFocusMessage.
    /// SendFocusMessage compares it before and after sending a message.
    /// </summary>
    internal static int FocusCount = 0;

    internal static uint RM_TaskbarCreated;
    /// <summary>
    /// These fields are shared with the enumeration callbacks. TaskActiveWindow is the window they
    /// skip, TaskFirstWindow and TaskFirstTopMost collect FindTopMostWindow's result, and
    /// TaskWindowList gathers the windows DoDisableWindow disables.
    /// </summary>
    internal static IntPtr TaskActiveWindow = System.IntPtr.Zero;
    internal static IntPtr TaskFirstWindow = System.IntPtr.Zero;
    internal static IntPtr TaskFirstTopMost = System.IntPtr.Zero;
    internal static bool DisablingWindows = false;
    internal static TTaskWindow TaskWindowList = null;

    /// <summary>
    /// HintMouseThread sets this to its own thread ID, which lets UnhookHintHooks tell whether it
    /// is running on that thread.
    /// </summary>
    internal static uint HintThreadID;
    internal static THintDoneEvent HintDoneEvent;
    internal static IntPtr HintHook;
    internal static IntPtr HintThread;

    /// <summary>
    /// The delegates handed to native code live in static fields so they stay reachable, and are
    /// not collected, while Windows can still call them.
    /// </summary>
    internal static readonly TFNTimerProc HintTimerDelegate = HintTimerProc;

    internal static readonly TFNThreadStartRoutine HintThreadDelegate = HintMouseThread;

    internal static readonly TFNHookProc HintHookDelegate = HintGetMsgHook;

    internal static readonly uint[] MonitorDefaultFlags = {2, 0, 1};

    internal static int IdleTimerHandle;

    internal static TFNTimerProc IdleTimerDelegate;

    internal static bool AppVisible = false;

    static Forms()
    {
        RuntimeHelpers.RunClassConstructor(typeof(Forms).TypeHandle);

            RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Messages).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Windows).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(SysUtils).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Classes).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Graphics).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Menus).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Controls).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Imm).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(ActnList).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(MultiMon).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(HelpIntfs).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Types).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Variants).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(WinUtils).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(ActiveX).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Math).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Printers).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Consts).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(RTLConsts).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(CommCtrl).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(StdActns).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Themes).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(SysConst).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(DwmApi).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(UxTheme).TypeHandle);

Forms.Initialize();
    }

    internal static LongBool IsIconic([In][THandle] IntPtr hWnd)
    {
        // The application window's minimized state comes from FAppIconic instead of from Windows.
        // A true value is returned as -1.
        if (hWnd == Forms.Application.Handle) return (LongBool)(-(Forms.Application.FAppIconic ? (1) : (0)));
        else return Windows.IsIconic(hWnd);
    }

    [return: TFocusState()]
    public static int SaveFocusState()
    {
        // The state token is just the current FocusCount. RestoreFocusState writes it back, which
        // discards any changes made since it was saved.
        return Forms.FocusCount;
    }

    public static void RestoreFocusState([TFocusState()] int FocusState)
    {
        Forms.FocusCount = FocusState;
    }

    internal static void ShowMDIClientEdge([THandle] IntPtr ClientHandle, bool ShowEdge)
    {
        // A zero handle is ignored.
        if (ClientHandle != IntPtr.Zero)
        {
            int I;
            I = (int)(long)(Windows.GetWindowLong(ClientHandle, -20));
            if (ShowEdge)
            {
                // Returns early when bit 0x200 already matches ShowEdge, so a call that would
                // change nothing does no style write and no SetWindowPos.
                if ((I & 0x200) != 0) return;
                I = I | 0x200;
            }
            else
            {
                if ((I & 0x200) == 0) return;
                I = I & ~0x200;
            }
            Windows.SetWindowLong(ClientHandle, -20, (IntPtr)I);
            Windows.SetWindowPos(ClientHandle, System.IntPtr.Zero, 0, 0, 0, 0, 55);
        }
    }

    internal static void ChangeAppWindow([In][THandle] IntPtr Handle, [In] bool SetAppWindow, [In] bool RestoreVisibility)
    {
        int OldExStyle;
        OldExStyle = (int)(long)(Windows.GetWindowLong(Handle, -20));
        // Acts only when bit 0x00040000 of the value read differs from what SetAppWindow asks for.
        // Otherwise the window is neither hidden nor shown.
        if (SetAppWindow && (OldExStyle & 0x00040000) == 0 || !SetAppWindow && (OldExStyle & 0x00040000) == 0x00040000)
        {
            bool Iconic, Visible;
            Iconic = (uint)(int)(Windows.IsIconic(Handle)) != 0;
            Visible = (uint)(int)(Windows.IsWindowVisible(Handle)) != 0;
            // The window is hidden before the style bit changes and shown again afterwards.
            if (Visible || Iconic)
            {
                Windows.ShowWindow(Handle, 0);
            }
            if (SetAppWindow)
            {
                Windows.SetWindowLong(Handle, -20, (IntPtr)(OldExStyle | 0x00040000));
            }
            else
            {
                Windows.SetWindowLong(Handle, -20, (IntPtr)(OldExStyle & ~(0x00040000)));
            }
            // Because && binds tighter than ||, an iconic window is always reshown, with command
            // 6. A non-iconic window is reshown with 5 only when RestoreVisibility is true and it
            // was visible. Example: a visible, non-iconic window with RestoreVisibility false is
            // left hidden.
            if (RestoreVisibility && Visible || Iconic)
            {
                if (Iconic)
                {
                    Windows.ShowWindow(Handle, 6);
                }
                else
                {
                    Windows.ShowWindow(Handle, 5);
                }
            }
        }
    }

    /// <summary>
    /// Tears down application state in a fixed order. Owned popups are hidden, the hint is
    /// cancelled and turned off, and components are destroyed. Next the test library, icon, Screen
    /// and Mouse are released, and the CheckIniChange hook is removed last.
    /// </summary>
    internal static void DoneApplication()
    {
        if (Forms.Application.Handle != IntPtr.Zero)
        {
            Windows.ShowOwnedPopups(Forms.Application.Handle, (LongBool)0);
        }
        Forms.Application.CancelHint();
        Forms.Application.ShowHint = false;
        Forms.Application.Destroying();
        Forms.Application.DestroyComponents();
        if (Forms.Application.FTestLib != IntPtr.Zero)
        {
            Windows.FreeLibrary(Forms.Application.FTestLib);
            Forms.Application.FTestLib = System.IntPtr.Zero;
        }
        if (Forms.Application.Handle != IntPtr.Zero && Forms.Application.FHandleCreated && Controls.NewStyleControls)
            Windows.SendMessage(Forms.Application.Handle, 0x0080, (IntPtr)(byte)1, IntPtr.Zero);
        {
            // FreeAndNil takes a ref object, and a ref argument must match the parameter type
            // exactly. So each typed field goes through an object local, and the local's value is
            // written back afterwards.
            object obj = Forms.Application.FIcon;
            SysUtils.FreeAndNil(ref obj);
            Forms.Application.FIcon = obj as TIcon;
        }
        {
            object obj = Forms.Screen;
            SysUtils.FreeAndNil(ref obj);
            Forms.Screen = obj as TScreen;
        }
        {
            object obj = Controls.Mouse;
            SysUtils.FreeAndNil(ref obj);
            Controls.Mouse = obj as TMouse;
        }
        Forms.Application.UnhookMainWindow(new TWindowHook(Forms.Application.CheckIniChange));
    }

    internal static LongBool DoDisableWindow([THandle] IntPtr Window, [THandle] IntPtr Data)
    {
        // Skips the active window and any window that is already hidden or disabled. As a result,
        // only the windows this pass disables are recorded and later re-enabled.
        if (Window != Forms.TaskActiveWindow && (int)Windows.IsWindowVisible(Window) != 0 && (int)Windows.IsWindowEnabled(Window) != 0)
        {
            TTaskWindow P;
            P = new TTaskWindow();
            // New entries are pushed onto the front, so the list runs in reverse enumeration
            // order.
            P.Next = Forms.TaskWindowList;
            P.Window = Window;
            Forms.TaskWindowList = P;
            Windows.EnableWindow(Window, (LongBool)0);

        }
        // A nonzero return keeps EnumThreadWindows going over every window.
        return (LongBool)(-1);
    }

    [System.Security.Permissions.UIPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, Window=System.Security.Permissions.UIPermissionWindow.AllWindows)]
    public static object DisableTaskWindows([THandle] IntPtr ActiveWindow)
    {
        object Result;
        TTaskWindow SaveWindowList;
        IntPtr SaveActiveWindow;
        TFNWndEnumProc WndProc;
        Result = null;
        // The globals are saved here and restored in finally, so a nested call does not lose a
        // list that an outer call is still building. The caller receives the new list only through
        // Result.
        SaveActiveWindow = Forms.TaskActiveWindow;
        SaveWindowList = Forms.TaskWindowList;
        Forms.TaskActiveWindow = ActiveWindow;
        Forms.TaskWindowList = null;
        WndProc = new TFNWndEnumProc(DoDisableWindow);
        {
            try
            {
                Forms.DisablingWindows = true;
                try
                {
                    Windows.EnumThreadWindows(Windows.GetCurrentThreadId(), WndProc, System.IntPtr.Zero);
                    // The list is returned as an object; passing it to EnableTaskWindows undoes
                    // the disabling. It is null when no window qualified.
                    Result = Forms.TaskWindowList;
                }
                catch (Exception Caught)
                {
                    object E = Caught is RuntimeWrappedException ? ((RuntimeWrappedException)Caught).WrappedException : Caught;
                    Borland.Delphi.Units.System.CurrentException = E;

                    // On failure, the windows disabled so far are re-enabled before rethrowing,
                    // because the caller receives no list with which to undo them.
                    Forms.EnableTaskWindows(Forms.TaskWindowList);
                    throw;
                }
            }
            finally
            {
                Forms.DisablingWindows = false;
                Forms.TaskWindowList = SaveWindowList;
                Forms.TaskActiveWindow = SaveActiveWindow;
            }
        }
        return Result;
    }

    [System.Security.Permissions.UIPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, Window=System.Security.Permissions.UIPermissionWindow.AllWindows)]
    public static void EnableTaskWindows(object WindowList)
    {
        TTaskWindow P;
        // A null argument, or one that is not a TTaskWindow, does nothing. Handles that no longer
        // name a window are skipped.
        P = WindowList as TTaskWindow;
        if (P != null)
            do
            {
                if ((int)Windows.IsWindow(P.Window) != 0) Windows.EnableWindow(P.Window, (LongBool)(-1));
                P = P.Next;
            }
            while (P != null);
    }

    internal static LongBool DoFindWindow([THandle] IntPtr Window, [THandle] IntPtr Param)
    {
        // Only visible, enabled windows other than TaskActiveWindow and the application window are
        // considered. Bit 8 of the value read decides whether the window counts for
        // TaskFirstWindow or for TaskFirstTopMost, and each keeps only its first match.
        if (Window != Forms.TaskActiveWindow && Window != Forms.Application.Handle && (int)Windows.IsWindowVisible(Window) != 0 && (int)Windows.IsWindowEnabled(Window) != 0) if (((long)Windows.GetWindowLong(Window, -20) & 8) == 0)
        {
            if (Forms.TaskFirstWindow == IntPtr.Zero) Forms.TaskFirstWindow = Window;
        }
        else if (Forms.TaskFirstTopMost == IntPtr.Zero) Forms.TaskFirstTopMost = Window;
        return (LongBool)(-1);
    }

    [return: THandle()]
    internal static IntPtr FindTopMostWindow([THandle] IntPtr ActiveWindow)
    {
        TFNWndEnumProc WndProc;
        // These globals are overwritten and not restored afterwards.
        Forms.TaskActiveWindow = ActiveWindow;
        Forms.TaskFirstWindow = System.IntPtr.Zero;
        Forms.TaskFirstTopMost = System.IntPtr.Zero;
        WndProc = new TFNWndEnumProc(DoFindWindow);
        Windows.EnumThreadWindows(Windows.GetCurrentThreadId(), WndProc, System.IntPtr.Zero);
        // A window without bit 8 is preferred. The result is zero if neither kind was found.
        if (Forms.TaskFirstWindow != IntPtr.Zero) return Forms.TaskFirstWindow;
        else return Forms.TaskFirstTopMost;
    }

    internal static bool SendFocusMessage([THandle] IntPtr Window, ushort Msg)
    {
        int SaveFocusCount;
        SaveFocusCount = Forms.FocusCount;
        // Returns true when handling the message left FocusCount unchanged.
        Windows.SendMessage(Window, Msg, System.IntPtr.Zero, System.IntPtr.Zero);
        return Forms.FocusCount == SaveFocusCount;
    }

    internal static bool ForegroundTaskCheck(bool CheckAll)
    {
        TCheckTaskInfo Inst;
        Inst = new TCheckTaskInfo();

        // The result is true when the active window is one of the current thread's windows;
        // TCheckTaskInfo stops the enumeration at the first match.
        Inst.FocusWnd = Windows.GetActiveWindow();
        Inst.Found = false;
        TFNWndEnumProc P = new TFNWndEnumProc(Inst.CheckTaskWindow);
        Windows.EnumThreadWindows(Windows.GetCurrentThreadId(), P, System.IntPtr.Zero);
        return Inst.Found;
    }

    internal static System.ComponentModel.Component FindGlobalComponent([In] string Name)
    {
        System.ComponentModel.Component Result;
        int I;
        // Forms are searched before data modules, names are compared without regard to case, and
        // forms in csInline state are skipped. The first match wins, and the result is null if
        // there is none.
        for (I = 0; I < Forms.Screen.FormCount; I++)
        {
            Result = Forms.Screen.get_Forms(I);
            if ((TComponentHelper.get_ComponentState(Result) & TComponentState.csInline) == 0 && SysUtils.CompareText(Name, TComponentHelper.get_Name(Result)) == 0) return Result;
        }
        for (I = 0; I < Forms.Screen.DataModuleCount; I++)
        {
            Result = Forms.Screen.get_DataModules(I);
            if (SysUtils.CompareText(Name, TComponentHelper.get_Name(Result)) == 0) return Result;
        }
        Result = null;
        return Result;
    }

    public static TShiftState KeysToShiftState(ushort Keys)
    {
        TShiftState Result;
        Result = default(TShiftState);
        // Each bit of Keys maps to one flag. For example, Keys 0x0C gives ssShift and ssCtrl, and
        // 0x11 gives ssLeft and ssMiddle.
        if ((Keys & 0x04) != 0) Result |= TShiftState.ssShift;
        if ((Keys & 0x08) != 0) Result |= TShiftState.ssCtrl;
        if ((Keys & 0x01) != 0) Result |= TShiftState.ssLeft;
        if ((Keys & 0x02) != 0) Result |= TShiftState.ssRight;
        if ((Keys & 0x10) != 0) Result |= TShiftState.ssMiddle;
        // Keys carries no Alt bit, so Alt is read from the live state of key code 18. A negative
        // GetKeyState result means the key is held.
        if (Windows.GetKeyState(18) < 0) Result |= TShiftState.ssAlt;
        return Result;
    }

    public static TShiftState KeyDataToShiftState(int KeyData)
    {
        TShiftState Result;
        Result = default(TShiftState);
        // Shift and Ctrl come from the live key state, while Alt comes from bit 0x20000000 of
        // KeyData. Example: KeyData 0x20000000 with no keys held yields only ssAlt.
        if (Windows.GetKeyState(16) < 0) Result |= TShiftState.ssShift;
        if (Windows.GetKeyState(17) < 0) Result |= TShiftState.ssCtrl;
        if ((KeyData & 0x20000000) != 0) Result |= TShiftState.ssAlt;
        return Result;
    }

    public static TShiftState KeyboardStateToShiftState([In] byte[] KeyboardState)
    {
        TShiftState Result;
        Result = default(TShiftState);
        // Reads the high bit of entries 1, 2, 4, 16, 17 and 18, so the array must have at least 19
        // entries.
        if ((KeyboardState[16] & 0x80) != 0) Result |= TShiftState.ssShift;
        if ((KeyboardState[17] & 0x80) != 0) Result |= TShiftState.ssCtrl;
        if ((KeyboardState[18] & 0x80) != 0) Result |= TShiftState.ssAlt;
        if ((KeyboardState[1] & 0x80) != 0) Result |= TShiftState.ssLeft;
        if ((KeyboardState[2] & 0x80) != 0) Result |= TShiftState.ssRight;
        if ((KeyboardState[4] & 0x80) != 0) Result |= TShiftState.ssMiddle;
        return Result;
    }

    public static bool IsAccel(ushort VK, [In] string Str)
    {
        // True when the character for VK equals Menus.GetHotkey(Str), ignoring case.
        return SysUtils.CompareText(Borland.Delphi.Units.System.CharToString((char)VK), Menus.GetHotkey(Str)) == 0;
    }

    internal static TCustomForm GetRealParentForm(TControl Control, [DefaultParameterValue(true)] bool TopForm)
    {
        // With TopForm true the walk goes all the way to the root; otherwise it stops at the first
        // TCustomForm. Control must not be null. The result is null when the control where the
        // walk stops is not a form.
        while ((TopForm || !(Control is TCustomForm)) && Control.Parent != null)
        {
            Control = Control.Parent;
        }
        if (Control is TCustomForm) return Control as TCustomForm;
        else return null;
    }

    [System.Security.Permissions.UIPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, Window=System.Security.Permissions.UIPermissionWindow.AllWindows)]
    public static TCustomForm GetParentForm(TControl Control, [DefaultParameterValue(true)] bool TopForm)
    {
        // At design time the nearest form is always used instead of the top one.
        if ((TComponentHelper.get_ComponentState(Control) & TComponentState.csDesigning) != 0) TopForm = false;
        return Forms.GetRealParentForm(Control, TopForm);
    }

    public static TCustomForm ValidParentForm(TControl Control, [DefaultParameterValue(true)] bool TopForm)
    {
        TCustomForm Result;
        Result = Forms.GetParentForm(Control, TopForm);
        // The SParentRequired message is formatted with Control.Name.
        if (Result == null) throw EInvalidOperation.CreateFmt(EInvalidOperation.MetaEInvalidOperation.Instance, Borland.Delphi.Units.System.LoadTypeResString(typeof(Consts), "Borland.Vcl.Consts:SParentRequired"), new object[] { Control.Name });

        return Result;
    }

    [return: THandle()]
    internal static IntPtr GetNonToolWindowPopupParent([THandle] IntPtr WndParent)
    {
        IntPtr Result;
        // Starts from WndParent's parent, not from WndParent itself. It then climbs past every
        // ancestor whose value at index -20 has bit 0x80 set.
        Result = Windows.GetParent(WndParent);
        while (Result != IntPtr.Zero && ((long)Windows.GetWindowLong(Result, -20) & 0x00000080) == 0x00000080)
            Result = Windows.GetParent(Result);

        // When no such ancestor exists, it falls back to the main form if there is one and it
        // lacks bit 0x80, and otherwise to the application window.
        if (Result == IntPtr.Zero)
            if (Forms.Application.MainForm != null && ((long)Windows.GetWindowLong(Forms.Application.MainForm.Handle, -20) & 0x00000080) == 0)
                Result = Forms.Application.MainForm.Handle;
            else
                Result = Forms.Application.Handle;
        return Result;
    }

    internal static void DoNestedActivation(uint Msg, TWinControl Control, TCustomForm Form)
    {
        // Climbs to the nearest TCustomForm, or to the root if there is none. The message goes to
        // that control unless it is Form itself.
        if (Control != null)
        {
            while (Control.Parent != null && !(Control is TCustomForm)) Control = Control.Parent;
            if (Control != null && !object.Equals(Control, Form)) Windows.SendMessage(Control.Handle, Msg, System.IntPtr.Zero, System.IntPtr.Zero);
        }
    }

    internal static string GetHint(TControl Control)
    {
        if (Control != null)
            do
            {
                // Walks up through the parents until one has a non-empty Hint, and returns an
                // empty string when none does.
                if (Borland.Delphi.Units.System.CompareStrings(Control.Hint, "") == 0) Control = Control.Parent;
                else return Control.Hint;
            }
            while (Control != null);
        return "";
    }

    internal static TControl GetHintControl(TControl Control)
    {
        TControl Result;
        Result = Control;
        // Climbs while ShowHint is false. A null Result ends the loop, so when no ancestor has
        // ShowHint set, the result is null.
        while (Result?.ShowHint == false)
            Result = Result.Parent;

        // Controls at design time never get hints.
        if (Result != null && (TComponentHelper.get_ComponentState(Result) & TComponentState.csDesigning) != 0) Result = null;
        return Result;
    }

    internal static void HintTimerProc([THandle] IntPtr Wnd, uint Msg, [THandle] IntPtr TimerID, uint SysTime)
    {
        if (Forms.Application != null)
        {
            try
            {
                Forms.Application.HintTimerExpired();
            }
            catch (Exception Caught
            )
            {
                // The exception is passed to Application.HandleException with CurrentException
                // set, and CurrentException is cleared afterwards. This handles it here instead of
                // letting it leave the timer callback.
                object E = Caught is RuntimeWrappedException ? ((RuntimeWrappedException)Caught).WrappedException : Caught;
                Borland.Delphi.Units.System.CurrentException = E;
                Forms.Application.HandleException(Forms.Application);
                Borland.Delphi.Units.System.CurrentException = null;
            }
        }
    }

    internal static uint HintMouseThread(IntPtr Param)
    {
        HintThreadID = Windows.GetCurrentThreadId();
        // Each pass waits up to 100 ms on HintDoneEvent. The loop continues only while that wait
        // returns 258, so setting the event in UnhookHintHooks ends the thread.
        while (Windows.WaitForSingleObject(HintDoneEvent.Handle, 100) == 258)
            if (Forms.Application != null && Forms.Application.FHintControl != null)
            {
                var Pos = new TPoint();
                Windows.GetCursorPos(out Pos);
                // Cancels the current hint when the cursor is not over any VCL window.
                if (Controls.FindVCLWindow(Pos) == null) Forms.Application.CancelHint();
            }
        return 0;
    }

    [return: THandle()]
    internal static IntPtr HintGetMsgHook(int nCode, [THandle] IntPtr wParam, [THandle] IntPtr LParam)
    {
        IntPtr Result;
        tagMSG Msgs;
        // The next hook is always called first and its result is returned unchanged; this hook
        // only observes messages.
        Result = Windows.CallNextHookEx(Forms.HintHook, nCode, wParam, LParam);
        if (nCode >= 0 && Forms.Application != null)
        {
            {
                // The message record that LParam points to is copied into Msgs before IsHintMsg
                // sees it. Changes IsHintMsg makes to that copy are not written back.
                Msgs = (tagMSG)(System.Runtime.InteropServices.Marshal.PtrToStructure((System.IntPtr)(LParam), typeof(tagMSG)));
                Forms.Application.IsHintMsg(ref Msgs);
            }
        }
        return Result;
    }

    internal static void HookHintHooks()
    {
        // Nothing is installed once FRunning is true. The hook, the event and the thread are each
        // created only when missing, so repeated calls do not duplicate them.
        if (!Forms.Application.FRunning)
        {
            if (HintHook == IntPtr.Zero) Forms.HintHook = Windows.SetWindowsHookEx(3, Forms.HintHookDelegate, System.IntPtr.Zero, Windows.GetCurrentThreadId());
            if (HintDoneEvent == null) Forms.HintDoneEvent = new THintDoneEvent();
            if (HintThread == IntPtr.Zero)
            {
                uint ThreadId;
                Forms.HintThread = Windows.CreateThread(System.IntPtr.Zero, 1000, Forms.HintThreadDelegate, System.IntPtr.Zero, 0, out ThreadId);
            }
        }
    }

    internal static void UnhookHintHooks()
    {
        if (HintHook != IntPtr.Zero) Windows.UnhookWindowsHookEx(Forms.HintHook);
        Forms.HintHook = System.IntPtr.Zero;
        if (HintThread != IntPtr.Zero)
        {
            Windows.SetEvent(Forms.HintDoneEvent.Handle);
            // Waits without limit for the thread to end, except when called on the hint thread
            // itself, where that wait could never finish.
            if (Windows.GetCurrentThreadId() != Forms.HintThreadID) Windows.WaitForSingleObject(HintThread, uint.MaxValue);
            Windows.CloseHandle(Forms.HintThread);
            Forms.HintThread = System.IntPtr.Zero;
        }
    }

    internal static bool GetAnimation()
    {
        tagANIMATIONINFO AnimInfo = default;
        bool Result;
        // cbSize must hold the structure size before the call. If SystemParametersInfo fails,
        // animation is reported as off.
        AnimInfo.cbSize = (uint)System.Runtime.InteropServices.Marshal.SizeOf(typeof(tagANIMATIONINFO));
        if ((int)(Windows.SystemParametersInfo(0x0048, (AnimInfo.cbSize), ref AnimInfo, 0)) != 0)
            Result = AnimInfo.iMinAnimate != 0;
        else
            Result = false;
        return Result;
    }

    internal static void SetAnimation(bool Value)
    {
        tagANIMATIONINFO AnimInfo;
        AnimInfo.cbSize = (uint)System.Runtime.InteropServices.Marshal.SizeOf(typeof(tagANIMATIONINFO));
        // A true value is stored as -1.
        AnimInfo.iMinAnimate = -(Value ? (1) : (0));
        Windows.SystemParametersInfo(0x0049, (AnimInfo.cbSize), ref AnimInfo, 0);
    }

    internal static void ShowWinNoAnimate([THandle] IntPtr Handle, int CmdShow)
    {
        bool Animate;
        // Animation is switched off only when it was on, and switched back on after the show, so
        // the setting ends as it began.
        Animate = Forms.GetAnimation();
        if (Animate) Forms.SetAnimation(false);
        Windows.ShowWindow(Handle, CmdShow);
        if (Animate) Forms.SetAnimation(true);
    }

    internal static void IdleTimerProc([THandle] IntPtr Wnd, uint Msg, [THandle] IntPtr TimerID, uint SysTime)
    {
        if (Forms.Application != null)
        {
            try
            {
                // Killing the timer and clearing the handle first means each timer that is set
                // fires this work only once.
                Windows.KillTimer(System.IntPtr.Zero, (IntPtr)Forms.IdleTimerHandle);
                Forms.IdleTimerHandle = 0;
                Forms.Application.DoActionIdle();
            }
            catch (Exception Caught
            )
            {
                // Exceptions are routed the same way as in HintTimerProc.
                object E = Caught is RuntimeWrappedException ? ((RuntimeWrappedException)Caught).WrappedException : Caught;
                Borland.Delphi.Units.System.CurrentException = E;
                Forms.Application.HandleException(Forms.Application);
                Borland.Delphi.Units.System.CurrentException = null;
            }
        }
    }

    internal static void InitProcs()
    {
        IntPtr USER32;
        // Binds only when user32 is already loaded in the process.
        USER32 = Windows.GetModuleHandle("user32.dll");
        if (USER32 != IntPtr.Zero)
        {
            object Temp_2 = Forms.SetLayeredWindowAttributes as object;
            // The same pattern as in DoneApplication: the value is passed by ref through an object
            // local and then written back.
            WinUtils.BindProcAddress(ref Temp_2, typeof(TSetLayeredWindowAttributes), USER32, "SetLayeredWindowAttributes");
            Forms.SetLayeredWindowAttributes = Temp_2 as TSetLayeredWindowAttributes;
        }
        Forms.SupportsLayeredWindowAttributes = Forms.SetLayeredWindowAttributes != null;
    }

    /// <summary>
    /// One window disabled by DisableTaskWindows; the list is handed back to EnableTaskWindows.
    /// </summary>
    internal class TTaskWindow
    {
        internal TTaskWindow Next;
        internal IntPtr Window;
    }

    /// <summary>
    /// The event that tells the hint mouse thread to stop: it is set once, by UnhookHintHooks.
    /// </summary>
    internal class THintDoneEvent
    {
        internal readonly System.Threading.ManualResetEvent Event = new System.Threading.ManualResetEvent(false);

        internal IntPtr Handle
        {
            // The raw handle of Event, passed to WaitForSingleObject and SetEvent. It is only
            // valid while Event is alive.
            get { return Event.SafeWaitHandle.DangerousGetHandle(); }
        }
    }

    /// <summary>
    /// The EnumThreadWindows pass of ForegroundTaskCheck: Found is set, and the pass ends, when
    /// the active window FocusWnd is one of the thread's windows.
    /// </summary>
    internal class TCheckTaskInfo
    {
        internal IntPtr FocusWnd;
        internal bool Found;

        internal LongBool CheckTaskWindow([THandle] IntPtr Window, [THandle] IntPtr Data)
        {
            if (FocusWnd == Window)
            {
                Found = true;
                return (LongBool)0;
            }
            return (LongBool)(-1);
        }
    }

    public static void Initialize()
    {
        Forms.InitProcs();
        // RegisterWindowMessage returns the same ID for the same name throughout the session, so
        // every process registering this name agrees on the message.
        Forms.RM_TaskbarCreated = Windows.RegisterWindowMessage("TaskbarCreated");
        // Lets Classes resolve global component names through FindGlobalComponent.
        Classes.RegisterFindGlobalComponentProc(new TFindGlobalComponent(Forms.FindGlobalComponent));
        Forms.IdleTimerHandle = 0;
    }
}
