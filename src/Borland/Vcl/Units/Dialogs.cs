/*
 * Holds process-wide settings and lookup tables for message dialogs and task dialogs, and the
 * static constructor fills them all once. The tables are parallel arrays read by position. Five
 * entries describe each dialog kind: caption, icon resource number and task-dialog icon. Eleven
 * entries describe each button: caption, name, modal result, width and task-dialog result.
 * Captions are loaded from Consts resource strings, so their text depends on the resources in use.
 * After the tables are set, the constructor runs the class constructors of the units this one
 * relies on, then calls Initialize, which is empty here.
 */
namespace Borland.Vcl.Units
{
    using System;
    using Borland.Delphi;
    using Borland.Vcl;
    
    
    /// <summary>
    /// Represents the Borland.Vcl.Units.Dialogs class.
    /// </summary>
    public sealed class Dialogs
    {
        
        /// <summary>
        /// Public switch that starts as false in the static constructor; it is plain static state,
        /// so every dialog in the process sees the same value.
        /// </summary>
        public static bool ForceCurrentDirectory;
        
        /// <summary>
        /// Public switch that starts as true in the static constructor and is shared process-wide
        /// like ForceCurrentDirectory.
        /// </summary>
        public static bool UseLatestCommonDialogs;
        
        /// <summary>
        /// Thirteen option flag values kept in a fixed order; code that reads this table must use
        /// that same order for its positions.
        /// </summary>
        internal static readonly uint[] FindOptions;
        
        /// <summary>
        /// Three CommCtrl progress bar states, in the order normal, error, paused.
        /// </summary>
        internal static readonly int[] ProgressBarStates;
        
        /// <summary>
        /// Five icon values for task dialogs; the first is 0, so position 0 carries no icon value.
        /// </summary>
        internal static readonly int[] CTaskDlgIcons;
        
        /// <summary>
        /// Caption per dialog kind: warning, error, information, confirm, then an empty string for
        /// the fifth kind, which therefore shows no caption text.
        /// </summary>
        internal static string[] Captions;
        
        /// <summary>
        /// Icon resource number per dialog kind, parallel to Captions; the fifth entry is -1,
        /// matching the empty caption.
        /// </summary>
        internal static int[] IconIDs;
        
        /// <summary>
        /// Button caption text loaded from resources, in the order Yes, No, OK, Cancel, Abort,
        /// Retry, Ignore, All, NoToAll, YesToAll, Help.
        /// </summary>
        internal static string[] ButtonCaptions;
        
        /// <summary>
        /// Fixed button names in the same eleven-slot order as ButtonCaptions; unlike the captions,
        /// these do not come from resources.
        /// </summary>
        internal static string[] ButtonNames;
        
        /// <summary>
        /// Modal result per button in the same order; the Help slot maps to 0.
        /// </summary>
        internal static int[] ModalResults;
        
        /// <summary>
        /// One width per button, in the same eleven-slot order.
        /// </summary>
        internal static int[] ButtonWidths;
        
        /// <summary>
        /// Task-dialog icon per dialog kind, parallel to Captions and IconIDs; the confirm slot
        /// reuses tdiInformation, and the fifth slot is tdiNone.
        /// </summary>
        internal static readonly TTaskDialogIcon[] MsgDlgTaskIcons;
        
        /// <summary>
        /// Same values as ModalResults except the Help slot, which is -1 here rather than 0.
        /// </summary>
        internal static readonly int[] TaskDlgModalResults;
        
        /// <summary>
        /// Initialization order is values first, then the other units' class constructors, then
        /// Initialize.
        /// </summary>
        static Dialogs()
        {
            // While this constructor is already running on the current thread, the runtime returns
            // from this call without entering it again.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Dialogs).TypeHandle);
            Borland.Vcl.Units.Dialogs.ForceCurrentDirectory = false;
            Borland.Vcl.Units.Dialogs.UseLatestCommonDialogs = true;
            // The order of these thirteen values is the meaning of each position.
            Borland.Vcl.Units.Dialogs.FindOptions = new uint[] {
                    1,
                    8,
                    32768,
                    65536,
                    16384,
                    4,
                    2048,
                    1024,
                    4096,
                    16,
                    32,
                    2,
                    128};
            Borland.Vcl.Units.Dialogs.ProgressBarStates = new int[] {
                    CommCtrl.PBST_NORMAL,
                    CommCtrl.PBST_ERROR,
                    CommCtrl.PBST_PAUSED};
            // The first entry is 0; the other four are kept as int casts of the listed numbers.
            Borland.Vcl.Units.Dialogs.CTaskDlgIcons = new int[] {
                    0,
                    ((int)(65535)),
                    ((int)(65534)),
                    ((int)(65533)),
                    ((int)(65532))};
            // Each caption is resolved here, once, from the Consts resource table; changing the
            // resources after startup does not update this array.
            Borland.Vcl.Units.Dialogs.Captions = new string[] {
                    Borland.Delphi.Units.System.LoadTypeResString(typeof(Consts), "Borland.Vcl.Consts:SMsgDlgWarning"), 
                    Borland.Delphi.Units.System.LoadTypeResString(typeof(Consts), "Borland.Vcl.Consts:SMsgDlgError"), 
                    Borland.Delphi.Units.System.LoadTypeResString(typeof(Consts), "Borland.Vcl.Consts:SMsgDlgInformation"), 
                    Borland.Delphi.Units.System.LoadTypeResString(typeof(Consts), "Borland.Vcl.Consts:SMsgDlgConfirm"), 
                    ""};
            // Must stay the same length and order as Captions and MsgDlgTaskIcons, because all
            // three are indexed by the same dialog kind.
            Borland.Vcl.Units.Dialogs.IconIDs = new int[] {
                    ((int)(32515)),
                    ((int)(32513)),
                    ((int)(32516)),
                    ((int)(32514)),
                    -1};
            // Eleven entries; adding a button means extending ButtonNames, ModalResults,
            // ButtonWidths and TaskDlgModalResults in the same position.
            Borland.Vcl.Units.Dialogs.ButtonCaptions = new string[] {
                    Borland.Delphi.Units.System.LoadTypeResString(typeof(Consts), "Borland.Vcl.Consts:SMsgDlgYes"), 
                    Borland.Delphi.Units.System.LoadTypeResString(typeof(Consts), "Borland.Vcl.Consts:SMsgDlgNo"), 
                    Borland.Delphi.Units.System.LoadTypeResString(typeof(Consts), "Borland.Vcl.Consts:SMsgDlgOK"), 
                    Borland.Delphi.Units.System.LoadTypeResString(typeof(Consts), "Borland.Vcl.Consts:SMsgDlgCancel"), 
                    Borland.Delphi.Units.System.LoadTypeResString(typeof(Consts), "Borland.Vcl.Consts:SMsgDlgAbort"), 
                    Borland.Delphi.Units.System.LoadTypeResString(typeof(Consts), "Borland.Vcl.Consts:SMsgDlgRetry"), 
                    Borland.Delphi.Units.System.LoadTypeResString(typeof(Consts), "Borland.Vcl.Consts:SMsgDlgIgnore"), 
                    Borland.Delphi.Units.System.LoadTypeResString(typeof(Consts), "Borland.Vcl.Consts:SMsgDlgAll"), 
                    Borland.Delphi.Units.System.LoadTypeResString(typeof(Consts), "Borland.Vcl.Consts:SMsgDlgNoToAll"), 
                    Borland.Delphi.Units.System.LoadTypeResString(typeof(Consts), "Borland.Vcl.Consts:SMsgDlgYesToAll"), 
                    Borland.Delphi.Units.System.LoadTypeResString(typeof(Consts), "Borland.Vcl.Consts:SMsgDlgHelp")};
            Borland.Vcl.Units.Dialogs.ButtonNames = new string[] {
                    "Yes", 
                    "No", 
                    "OK", 
                    "Cancel", 
                    "Abort", 
                    "Retry", 
                    "Ignore", 
                    "All", 
                    "NoToAll", 
                    "YesToAll", 
                    "Help"};
            // For example, slot 0 (Yes) gives 6 and slot 2 (OK) gives 1.
            Borland.Vcl.Units.Dialogs.ModalResults = new int[] {
                    6, 
                    7, 
                    1, 
                    2, 
                    3, 
                    4, 
                    5, 
                    8, 
                    9, 
                    10, 
                    0};
            // Created with eleven entries, all zero, to match the other button tables.
            Borland.Vcl.Units.Dialogs.ButtonWidths = new int[11];
            // Five entries, aligned with Captions.
            Borland.Vcl.Units.Dialogs.MsgDlgTaskIcons = new TTaskDialogIcon[] {
                    TTaskDialogIcon.tdiWarning, 
                    TTaskDialogIcon.tdiError, 
                    TTaskDialogIcon.tdiInformation, 
                    TTaskDialogIcon.tdiInformation, 
                    TTaskDialogIcon.tdiNone};
            // Identical to ModalResults in the first ten slots.
            Borland.Vcl.Units.Dialogs.TaskDlgModalResults = new int[] {
                    6, 
                    7, 
                    1, 
                    2, 
                    3, 
                    4, 
                    5, 
                    8, 
                    9, 
                    10, 
                    -1};
            // Runs each listed unit's static initialization before Initialize so that anything
            // Initialize touches is ready.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(WinUtils).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Windows).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Messages).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(SysUtils).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(CommDlg).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Printers).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Classes).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Graphics).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Controls).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Forms).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(StdCtrls).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ShlObj).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(CommCtrl).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Variants).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Types).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ExtCtrls).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Consts).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Dlgs).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Math).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Themes).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ActiveX).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(StrUtils).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(MultiMon).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(HelpIntfs).TypeHandle);
            // Called last, after every table above is populated.
            Initialize();
        }
        
        /// <summary>
        /// Empty; it exists so the static constructor has a final initialization step to call.
        /// </summary>
        public static void Initialize()
        {
        }
        
        /// <summary>
        /// Nested holder whose single private static field is typed TTaskDialogIcon.
        /// </summary>
        private static class DialogsTypeRefs
        {
            
            private static TTaskDialogIcon TTaskDialogIcon;
        }
    }
}
