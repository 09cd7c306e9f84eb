/*
 * Keeps the application's list of top-level forms and data modules, and answers screen-wide
 * questions about monitors, desktop and work-area size, installed fonts, input method editors and
 * the mouse cursor table. The constructor hooks the data-module callbacks, loads the cursor table,
 * reads pixels per inch, enumerates monitors and builds the icon, menu and hint fonts. Dispose
 * frees the same resources and unhooks the callbacks. The font and IME lists are built on first
 * read and cached. AlignForm either records a pending request while DisableAlign is in effect, or
 * lays out aligned forms against the work area in top, bottom, left, right, client order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using Borland.Delphi;

namespace Borland.Vcl
{
    /// <summary>
    /// TScreen
    ///   Used to hold the collective count of the components of type TCustomForm, TForm and TDatamodule
    ///   currently being used by a TApplication instance.
    /// </summary>
    [TUnitName("Borland.Vcl.Forms")]
    [System.ComponentModel.Design.Serialization.RootDesignerSerializer("", "", false)]
    public partial class TScreen : Component, IDisposable, IComponentHost, IPersistentNamed
    {
	    /// <summary>
	    /// Null until GetFonts first fills it, and null again after ResetFonts or Dispose; each
	    /// rebuild enumerates the system font families again.
	    /// </summary>
	    internal TStrings FFonts;
        /// <summary>
        /// Null until the first GetImes call, which fills and sorts it; later calls return the same
        /// list unchanged.
        /// </summary>
        internal TStrings FImes;
        /// <summary>
        /// Set to the empty string when GetImes first runs. Filled only if one of the listed IMEs
        /// uses the layout stored in FDefaultKbLayout.
        /// </summary>
        internal string FDefaultIme;
        /// <summary>
        /// Keyboard layout of the constructing thread, captured once; GetImes compares each IME
        /// layout against it.
        /// </summary>
        internal IntPtr FDefaultKbLayout;
        /// <summary>
        /// Read once from the screen device context in the constructor and never refreshed
        /// afterwards.
        /// </summary>
        internal int FPixelsPerInch;
        /// <summary>
        /// Last value accepted by SetCursor; the Cursor getter returns it even when the
        /// default-cursor path left cursor selection to another window.
        /// </summary>
        internal TCursor FCursor;
        /// <summary>
        /// Raised by SetCursor on every call except the path where the default cursor is handed to
        /// a window of this thread.
        /// </summary>
        internal int FCursorCount;
        /// <summary>
        /// Holds the TForm descendants, which are also kept in FCustomForms. AddForm and RemoveForm
        /// update both lists together.
        /// </summary>
        internal TList FForms;
        internal TList FCustomForms;
        /// <summary>
        /// Filled and emptied through the AddDataModule and RemoveDataModule callbacks that the
        /// constructor installs on the Classes unit.
        /// </summary>
        internal TList FDataModules;
        /// <summary>
        /// Holds TMonitor objects owned by this screen, each numbered by its position. The
        /// enumeration callback fills it, and ClearMonitors or Dispose free the items.
        /// </summary>
        internal TList FMonitors;
        internal TWinControl FActiveControl;
        internal TCustomForm FActiveCustomForm;
        internal TForm FActiveForm;
        /// <summary>
        /// Snapshots of the active form and control; UpdateLastActive compares them with the
        /// current values to decide which change events to raise.
        /// </summary>
        internal TWinControl FLastActiveControl;
        internal TCustomForm FLastActiveCustomForm;
        internal TCustomForm FFocusedForm;
        /// <summary>
        /// Created by the constructor, exposed unchanged by SaveFocusedList and freed by Dispose;
        /// nothing in this class adds to it.
        /// </summary>
        internal TList FSaveFocusedList;
        /// <summary>
        /// The three fonts get their handles from GetMetricSettings and share IconFontChanged as
        /// their OnChange handler.
        /// </summary>
        internal TFont FHintFont;
        internal TFont FIconFont;
        internal TFont FMenuFont;
        /// <summary>
        /// Nesting depth of DisableAlign calls; alignment runs only at zero. Because the field is a
        /// ushort, decrementing it from 0 yields 65535.
        /// </summary>
        internal ushort FAlignLevel;
        /// <summary>
        /// Only csAlignmentNeeded is used here; it marks an AlignForm request that arrived while
        /// alignment was disabled.
        /// </summary>
        internal TControlState FControlState;
        /// <summary>
        /// Each event field holds one handler, because the event's add accessor stores the new
        /// handler over the old one.
        /// </summary>
        internal TNotifyEvent FOnActiveControlChange;
        internal TNotifyEvent FOnActiveFormChange;
        /// <summary>
        /// Head of a singly linked list of cursor records plus a default cursor handle. Null before
        /// CreateCursors and after DestroyCursors. InsertCursor and SetCursors create a fresh empty
        /// one on demand.
        /// </summary>
        internal TCursorInfo FCursorList;
        /// <summary>
        /// Set at the end of Dispose so that a second Dispose call does nothing.
        /// </summary>
        protected internal bool Disposed_;

        /// <summary>
        /// Runs one positioning pass per alignment against Rect. Each pass shrinks Rect by the
        /// space its forms take, so later passes fit into what is left and the client pass gets the
        /// remainder.
        /// </summary>
        internal void AlignForms(TCustomForm AForm, ref TRect Rect)
        {
            var f = new TAlignFormsInfo();
            f.AForm = AForm;
            // When no form is eligible for alignment, nothing is allocated and Rect is left
            // unchanged.
            if (CheckAlignments(this))
            {
                // One scratch list is reused by all five passes; DoAlign clears it at the start of
                // each pass.
                f.AlignList = new TList();
                try
                {
                    // The order matters: top and bottom strips are taken across the full width
                    // before left and right strips split the remaining height.
                    DoAlign(ref Rect, this, ref f, TAlign.alTop);
                    DoAlign(ref Rect, this, ref f, TAlign.alBottom);
                    DoAlign(ref Rect, this, ref f, TAlign.alLeft);
                    DoAlign(ref Rect, this, ref f, TAlign.alRight);
                    DoAlign(ref Rect, this, ref f, TAlign.alClient);
                }
                finally
                {
                    // Freed in finally, so the scratch list is released even if positioning a form
                    // throws.
                    f.AlignList.Free();
                }
            }
        }

        /// <summary>
        /// Reached through the Classes unit callback. A data module added twice is listed twice,
        /// because there is no duplicate check.
        /// </summary>
        internal void AddDataModule(TDataModule DataModule)
        {
            FDataModules.Add(DataModule);
        }

        /// <summary>
        /// Every form goes into FCustomForms. Only TForm descendants also go into FForms and make
        /// the application refresh its visibility.
        /// </summary>
        internal void AddForm(TCustomForm AForm)
        {
            FCustomForms.Add(AForm);
            if (AForm is TForm)
            {
                FForms.Add(AForm);
                Borland.Vcl.Units.Forms.Application.UpdateVisible();
            }
        }

        /// <summary>
        /// Frees every TMonitor in this instance's list, then clears the list held by the global
        /// Screen. When this object is that Screen, both refer to the same list.
        /// </summary>
        internal void ClearMonitors()
        {
            int i;
            // The loop bound is moved one past the last index so that the != test stops after the
            // final item; an empty list gives -1 and skips the loop.
            int lastIndex = FMonitors.Count - 1;
            int var_lcv = 0;
            if (lastIndex >= var_lcv)
                for (i = var_lcv, lastIndex = lastIndex + 1; i != lastIndex; i++)
                    (FMonitors[i] as TMonitor).Free();
            Borland.Vcl.Units.Forms.Screen.FMonitors.Clear();
        }

        /// <summary>
        /// Builds a new cursor table without destroying handles in any earlier table. The default
        /// cursor comes from the system with id 32512. Then 21 predefined cursors are inserted for
        /// indices -22 through -2.
        /// </summary>
        internal void CreateCursors()
        {
            FCursorList = new TCursorInfo();
            FCursorList.FDefaultCursor = Borland.Vcl.Units.Windows.LoadCursor(IntPtr.Zero, 32512);
            // The index runs from -22 up to -2 and offsets by 22 into CursorMap. For example, -22
            // reads entry 0 and -2 reads entry 20.
            int i = -22;
			do
			{
			    IntPtr hinst;
                // Indices -17 to -12 and -21 load from this module's instance; the others load
                // with a null instance. DestroyCursors applies the same ranges when deciding what
                // to destroy.
                if ((i >= -17 && i <= -12) || i == -21)
				    hinst = Borland.Vcl.Units.WinUtils.HInstance(); else
				    hinst = IntPtr.Zero;
				// InsertCursor prepends, so after the loop the list starts at -2 and ends at -22.
				InsertCursor(i, Borland.Vcl.Units.Windows.LoadCursor(hinst, CursorConstants.CursorMap[i + 22]));
				i++;
			}
			while (i != -1);
        }

        /// <summary>
        /// Walks the list while tracking the previous record, then destroys the first record with a
        /// matching index and unlinks it. Other records with the same index stay. A missing index
        /// or a null table does nothing.
        /// </summary>
        internal void DeleteCursor(int Index)
        {
            if (FCursorList != null)
            {
                TCursorRec hold1 = FCursorList.FList;
                TCursorRec lStore = null;
                while (!(hold1 == null || hold1.Index == Index))
                {
                    lStore = hold1;
                    hold1 = hold1.Next;
                }
                if (hold1 != null)
                {
                    Borland.Vcl.Units.Windows.DestroyCursor(hold1.Handle);
                    // If the match is the head there is no predecessor, so the head pointer itself
                    // moves to the next record.
                    if (lStore == null) FCursorList.FList = hold1.Next;
                    else lStore.Next = hold1.Next;
                }
            }
        }

        /// <summary>
        /// Releases the cursor table. Cursor handles are destroyed only for module-loaded indices
        /// and for positive indices set by the application. Records for the other negative indices
        /// are dropped without DestroyCursor.
        /// </summary>
        internal void DestroyCursors()
        {
            if (FCursorList != null)
            {
                TCursorRec hold1 = FCursorList.FList;
                TCursorRec lStore;
                if (hold1 != null)
                {
                    do
                    {
                        if ((hold1.Index >= -17 && hold1.Index <= -12) || hold1.Index == -21 || hold1.Index > 0)
                            Borland.Vcl.Units.Windows.DestroyCursor(hold1.Handle);
                        lStore = hold1.Next;
                        hold1 = lStore;
                    }
                    while (lStore != null);
                }
                // The whole chain is dropped at once after the walk, rather than unlinked record
                // by record.
                FCursorList.FList = null;
                // The system cursor is loaded again for comparison. If the stored default differs,
                // it was set through SetCursors(0, handle) and is destroyed here.
                IntPtr hStore = Borland.Vcl.Units.Windows.LoadCursor(IntPtr.Zero, 32512);
                if (hStore != FCursorList.FDefaultCursor)
                {
                    Borland.Vcl.Units.Windows.DestroyCursor(FCursorList.FDefaultCursor);
                    FCursorList.FDefaultCursor = hStore;
                }
                // With the table gone, GetCursors returns IntPtr.Zero for every index until a
                // cursor is set again.
                FCursorList = null;
            }
        }

        /// <summary>
        /// Linear scan of the monitor list for the first TMonitor whose handle matches; returns
        /// null when none matches.
        /// </summary>
        internal TMonitor FindMonitor([THandle] IntPtr Handle)
        {
            TMonitor lastItem = null;
            int count = MonitorCount;
            for (int i = 0; i < count; i++)
            {
                if (get_Monitors(i).Handle == Handle)
                {
                    lastItem = get_Monitors(i);
                    break;
                }
            }
            return lastItem;
        }

        /// <summary>
        /// Shared OnChange handler of the icon, menu and hint fonts. It first passes message 0xB035
        /// to every form through Application.NotifyForms.
        /// </summary>
        internal void IconFontChanged(object Sender)
        {
            Borland.Vcl.Units.Forms.Application.NotifyForms(0xB035);
            // For a hint font change while hints are on, ShowHint is turned off and on again so
            // the application applies the hint setting anew.
            if (object.Equals(Sender, FHintFont))
            if (Borland.Vcl.Units.Forms.Application != null)
            if (Borland.Vcl.Units.Forms.Application.ShowHint)
            {
                Borland.Vcl.Units.Forms.Application.ShowHint = false;
                Borland.Vcl.Units.Forms.Application.ShowHint = true;
            }
        }

        internal int GetCustomFormCount()
        {
            return FCustomForms.Count;
        }

        /// <summary>
        /// The as cast yields null for an item that is not a TCustomForm instead of throwing.
        /// </summary>
        internal TCustomForm GetCustomForms(int Index)
        {
            return FCustomForms[Index] as TCustomForm;
        }

        /// <summary>
        /// Index -1, or a missing table, gives IntPtr.Zero. Any other index returns the first
        /// matching record's handle, or the default cursor when no record matches. For example,
        /// index 5 with nothing registered returns FDefaultCursor.
        /// </summary>
        [return: THandle]
        internal IntPtr GetCursors(int Index)
        {
            TCursorRec lCursor;
            IntPtr result = IntPtr.Zero;
            if (FCursorList != null)
            if (Index != -1)
            {
                lCursor = FCursorList.FList;
                while (!(lCursor == null || lCursor.Index == Index))
                {
                    lCursor = lCursor.Next;
                }
                // Index 0 never reaches the list through SetCursors, so it always resolves to the
                // default cursor here.
                if (lCursor == null) result = FCursorList.FDefaultCursor;
                else result = lCursor.Handle;
            }

            return result;
        }

        internal TDataModule GetDataModule(int Index)
        {
            return FDataModules[Index] as TDataModule;
        }

        internal int GetDataModuleCount()
        {
            return FDataModules.Count;
        }

        /// <summary>
        /// GetImes fills FDefaultIme as a side effect on its first call, so it must run before the
        /// field is read.
        /// </summary>
        internal string GetDefaultIME()
        {
            GetImes();
            return FDefaultIme;
        }

        /// <summary>
        /// The four desktop getters each read one system metric through the MultiMon wrapper and
        /// differ only in the metric index. GetDesktopRect combines them.
        /// </summary>
        internal int GetDesktopTop()
        {
	        return Borland.Vcl.Units.MultiMon.GetSystemMetrics(0x4D);
        }

        internal int GetDesktopLeft()
        {
	        return Borland.Vcl.Units.MultiMon.GetSystemMetrics(0x4C);
        }

        internal int GetDesktopHeight()
        {
	        return Borland.Vcl.Units.MultiMon.GetSystemMetrics(0x4F);
        }

        internal int GetDesktopWidth()
        {
	        return Borland.Vcl.Units.MultiMon.GetSystemMetrics(0x4E);
        }

        /// <summary>
        /// Bounds turns origin and size into edges. For example, left -1920, top 0, width 3840,
        /// height 1080 gives the rectangle (-1920, 0, 1920, 1080).
        /// </summary>
        internal TRect GetDesktopRect()
        {
	        return Borland.Vcl.Units.Types.Bounds(DesktopLeft, DesktopTop, DesktopWidth, DesktopHeight);
        }

        /// <summary>
        /// Queried anew on every read, so the work-area getters follow system changes. The
        /// rectangle starts zeroed, so a failed call returns an empty one.
        /// </summary>
        internal TRect GetWorkAreaRect()
        {
	        TRect result = default(TRect);
            Borland.Vcl.Units.Windows.SystemParametersInfo(0x30, 0, ref result, 0);
            return result;
        }

        /// <summary>
        /// Each work-area getter makes its own system call. For example, top 0 and bottom 1040 give
        /// a height of 1040.
        /// </summary>
        internal int GetWorkAreaHeight()
        {
	        TRect lClientRect = WorkAreaRect;
	        return lClientRect.Bottom - lClientRect.Top;
        }

        internal int GetWorkAreaLeft()
        {
	        return WorkAreaRect.Left;
        }

        internal int GetWorkAreaTop()
        {
	        return WorkAreaRect.Top;
        }

        internal int GetWorkAreaWidth()
        {
	        // A width that spans two edges is read from one rectangle, so both edges come from the
	        // same query.
	        TRect lClientRect = WorkAreaRect;
	        return lClientRect.Right - lClientRect.Left;
        }

        /// <summary>
        /// Builds the IME list once. For each keyboard layout that the IMM layer reports as an IME,
        /// it reads the layout's display name from the registry and stores it with the layout
        /// handle as the item's object. Layouts whose key or value cannot be read are skipped.
        /// </summary>
        internal TStrings GetImes()
        {
            StringBuilder sb;
            int dataSize;

            // Room for at most 64 layouts; any beyond that are not reported.
            IntPtr[] imeList = new IntPtr[64];
            if (FImes == null)
            {
                FImes = new TStringList();
                FDefaultIme = "";
                // The return value is the number of handles written, and it bounds the loop below.
                var kbLength = (int) Borland.Vcl.Units.Windows.GetKeyboardLayoutList(64, imeList);

                for (int i = 0; i < kbLength; i++)
                {
                    if (Borland.Vcl.Units.Controls.Imm32IsIME(imeList[i]))
                    {
                        IntPtr cb = new IntPtr(unchecked((int) 0x80000002));
                        // The layout handle is formatted as eight hex digits, so layout 0x409
                        // opens the subkey ending in 00000409.
                        string ch = "System\\CurrentControlSet\\Control\\Keyboard Layouts\\%.8x";
                        object[] @as = new object[1];
                        @as[0] = (int) imeList[i];
                        IntPtr key;
                        // Only a return of 0 counts as success; any other result skips this
                        // layout.
                        if (Borland.Vcl.Units.Windows.RegOpenKeyEx(cb, Borland.Vcl.Units.SysUtils.Format(ch, @as), 0, 0x20019, out key) == 0)
                        {
                            try
                            {
                                sb = new StringBuilder(256);
                                // dataSize passes the buffer capacity in, and the call reports
                                // back how much it wrote.
                                dataSize = sb.Capacity;
                                if (Borland.Vcl.Units.Windows.RegQueryValueEx(key, "layout text", IntPtr.Zero, IntPtr.Zero, sb, ref dataSize) == 0)
                                {
                                    FImes.AddObject(sb.ToString(), (object) imeList[i]);
                                    // The display name also becomes DefaultIme when this layout is
                                    // the one captured at construction.
                                    if (imeList[i] == FDefaultKbLayout)
                                        FDefaultIme = sb.ToString();
                                }
                            }
                            finally
                            {
                                // The key is closed in finally, so a failing query or add still
                                // releases it.
                                Borland.Vcl.Units.Windows.RegCloseKey(key);
                            }
                        }
                    }
                }
                (FImes as TStringList).Duplicates = TDuplicates.dupIgnore;
                (FImes as TStringList).Sorted = true;
            }
            return FImes;
        }

        /// <summary>
        /// Height and Width read primary-display metrics through the MultiMon wrapper, not the
        /// virtual desktop size that DesktopRect reports.
        /// </summary>
        internal int GetHeight()
        {
	        return Borland.Vcl.Units.MultiMon.GetSystemMetrics(1);
        }

        internal TMonitor GetMonitor(int Index)
        {
	        return FMonitors[Index] as TMonitor;
        }

        /// <summary>
        /// When the list is empty, the count comes from a system metric instead of the list, so it
        /// can be non-zero before any TMonitor exists.
        /// </summary>
        internal int GetMonitorCount()
        {
	        return (FMonitors.Count == 0) ? Borland.Vcl.Units.MultiMon.GetSystemMetrics(80) : FMonitors.Count;
        }

        /// <summary>
        /// Rebuilds the monitor list. The old TMonitor objects are freed first, so numbering starts
        /// again at 0. The callback then appends one TMonitor per display.
        /// </summary>
        internal void GetMonitors()
        {
	        ClearMonitors();
            Borland.Vcl.Units.MultiMon.EnumDisplayMonitors(IntPtr.Zero, IntPtr.Zero, new FEnumProcWrapper(Borland.Vcl.Units.Forms.Screen.FMonitors).FEnumProc, IntPtr.Zero);
        }

        /// <summary>
        /// Builds the font list once. A "Default" entry is added first, then every font family is
        /// enumerated. The list is then sorted, so "Default" takes its alphabetical place. The
        /// screen DC is released in finally.
        /// </summary>
        internal TStrings GetFonts()
        {
            IntPtr dc;
            tagLOGFONT tfont = default(tagLOGFONT);
            
            if (FFonts == null)
	        {
		        FFonts = new TStringList();
		        dc = Borland.Vcl.Units.Windows.GetDC(IntPtr.Zero);
		        try
		        {
					FFonts.Add("Default");
			        // The character set field is set to 1 before enumeration; every other LOGFONT
			        // field stays zeroed.
			        tfont.lfCharSet = 1;
			        Borland.Vcl.Units.Windows.EnumFontFamiliesEx(dc, ref tfont, new FEnumFontFamExProcWrapper(FFonts).FEnumProc, IntPtr.Zero, 0);
			        (FFonts as TStringList).Sorted = true;
		        }
		        finally
		        {
			        Borland.Vcl.Units.Windows.ReleaseDC(IntPtr.Zero, dc);
		        }
	        }
            return FFonts;
        }

        internal TForm GetForm(int Index)
        {
	        return FForms[Index] as TForm;
        }

        internal int GetFormCount()
        {
	        return FForms.Count;
        }

        /// <summary>
        /// Reloads the icon, menu and hint fonts from system settings. Hints are switched off
        /// meanwhile, and the saved ShowHint value is restored in finally even if a call throws.
        /// Application may be null during startup, so each use is guarded.
        /// </summary>
        internal void GetMetricSettings()
        {
            uint dataSize;
            var lOldShow = false;
            if (Borland.Vcl.Units.Forms.Application != null)
                lOldShow = Borland.Vcl.Units.Forms.Application.ShowHint;
            tagLOGFONT lFont = default(tagLOGFONT);
            tagNONCLIENTMETRICS lMetrics = default(tagNONCLIENTMETRICS);
            try
            {
                if (Borland.Vcl.Units.Forms.Application != null)
                    Borland.Vcl.Units.Forms.Application.ShowHint = false;
                // The icon font query is told the LOGFONT size. If it fails, the icon font falls
                // back to stock object 13.
                dataSize = (uint) Marshal.SizeOf(new tagLOGFONT());
                if (Borland.Vcl.Units.Windows.SystemParametersInfo(0x1F, dataSize, ref lFont, 0) != 0)
                    FIconFont.Handle = Borland.Vcl.Units.Windows.CreateFontIndirect(ref lFont);
                else
                    FIconFont.Handle = Borland.Vcl.Units.Windows.GetStockObject(13);
                dataSize = (uint) Marshal.SizeOf(new tagNONCLIENTMETRICS());
                // cbSize must be set before the nonclient-metrics query, which reads it from the
                // structure.
                lMetrics.cbSize = dataSize;
                // On success, the hint font is built from the status font and the menu font from
                // the menu font.
                if (Borland.Vcl.Units.Windows.SystemParametersInfo(0x29, 0, ref lMetrics, 0) != 0)
                {
                    FHintFont.Handle = Borland.Vcl.Units.Windows.CreateFontIndirect(ref lMetrics.lfStatusFont);
                    FMenuFont.Handle = Borland.Vcl.Units.Windows.CreateFontIndirect(ref lMetrics.lfMenuFont);
                }
                else
                {
                    // On failure, the hint font keeps its face and only its size changes to 8,
                    // while the menu font gets stock object 13.
                    FHintFont.Size = 8;
                    FMenuFont.Handle = Borland.Vcl.Units.Windows.GetStockObject(13);
                }
                // The colors are set on both paths, because handles created from LOGFONT data
                // carry no color.
                FHintFont.Color = TColor.clInfoText;
                FMenuFont.Color = TColor.clMenuText;
            }
            finally
            {
                if (Borland.Vcl.Units.Forms.Application != null)
                    Borland.Vcl.Units.Forms.Application.ShowHint = lOldShow;
            }
        }

        internal int GetWidth()
        {
	        return Borland.Vcl.Units.MultiMon.GetSystemMetrics(0);
        }

        /// <summary>
        /// Prepends a record without checking for duplicates, so a newer record with the same index
        /// hides older ones from GetCursors. A table created here has a zero default cursor.
        /// </summary>
        internal void InsertCursor(int Index, [THandle] IntPtr Handle)
        {
            if (FCursorList == null) FCursorList = new TCursorInfo();
            TCursorRec tempCursor = new TCursorRec();
            tempCursor.Next = FCursorList.FList;
            tempCursor.Index = Index;
            tempCursor.Handle = Handle;
            FCursorList.FList = tempCursor;
        }

        /// <summary>
        /// Removes only the first occurrence, matching AddDataModule's lack of duplicate checks.
        /// </summary>
        internal void RemoveDataModule(TDataModule DataModule)
        {
            FDataModules.Remove(DataModule);
        }

        /// <summary>
        /// Removes the form from both lists; a form that is not a TForm is simply not found in
        /// FForms. When the last custom form goes, the application's hint window handle is
        /// released.
        /// </summary>
        internal void RemoveForm(TCustomForm AForm)
        {
            FCustomForms.Remove(AForm);
            FForms.Remove(AForm);
            Borland.Vcl.Units.Forms.Application.UpdateVisible();
            if (FCustomForms.Count == 0)
            if (Borland.Vcl.Units.Forms.Application.FHintWindow != null)
                Borland.Vcl.Units.Forms.Application.FHintWindow.ReleaseHandle();
        }

        /// <summary>
        /// Index 0 sets the default cursor, and a zero handle restores the system cursor. Index -1
        /// is ignored. Any other index replaces its record: for example, setting index 1 destroys
        /// the old cursor 1 and prepends the new handle, while a zero handle just removes it.
        /// </summary>
        internal void SetCursors(int Index, [THandle] IntPtr Handle)
        {
            if (FCursorList == null) FCursorList = new TCursorInfo();
            if (Index == 0)
                if (Handle == IntPtr.Zero)
                    FCursorList.FDefaultCursor = Borland.Vcl.Units.Windows.LoadCursor(IntPtr.Zero, 32512);
                else
                    FCursorList.FDefaultCursor = Handle;
            else if (Index != -1)
            {
                DeleteCursor(Index);
                if (Handle != IntPtr.Zero)
                    InsertCursor(Index, Handle);
            }
        }

        /// <summary>
        /// For a new value other than 0, the cursor handle is looked up in the cursor table and
        /// applied. For 0, when the window under the pointer belongs to this thread, that window is
        /// sent a hit-test message and then a second message, and the method returns early.
        /// </summary>
        internal void SetCursor(TCursor Value)
        {
            if (Value != Cursor)
            {
                FCursor = Value;
                if (Value == 0)
                {
                    TPoint pt;
                    Borland.Vcl.Units.Windows.GetCursorPos(out pt);
                    var wnd = Borland.Vcl.Units.Windows.WindowFromPoint(pt);
                    // The window is messaged only when it was created by the calling thread,
                    // checked by comparing thread ids.
                    if (wnd != IntPtr.Zero && Borland.Vcl.Units.Windows.GetWindowThreadProcessId(wnd, IntPtr.Zero) == Borland.Vcl.Units.Windows.GetCurrentThreadId())
                    {
                        // The hit-test result is cast down to int; only its low 16 bits are used
                        // in the next message.
                        var hit = (int) (IntPtr) Borland.Vcl.Units.Windows.SendMessage(wnd, 0x84, IntPtr.Zero, Borland.Vcl.Units.WinUtils.PointToLParam(pt));
                        // The low word carries the hit-test code; the high bits come from the
                        // fixed constant shifted left by 25.
                        Borland.Vcl.Units.Windows.SendMessage(wnd, 0x20, wnd, (IntPtr) ((ushort) hit | (1 << 25)));
                        // This return skips the FCursorCount increment below.
                        return;
                    }
                }
                Borland.Vcl.Units.Windows.SetCursor(get_Cursors((short) Value));
            }
            // Runs when the value is unchanged too, so setting the same cursor twice still counts
            // twice.
            FCursorCount = FCursorCount + 1;
        }

        /// <summary>
        /// The three font setters copy the argument's properties through Assign, so the screen
        /// keeps its own TFont objects and their OnChange wiring.
        /// </summary>
        internal void SetHintFont(TFont Value)
        {
            FHintFont.Assign(Value);
        }

        internal void SetIconFont(TFont Value)
        {
            FIconFont.Assign(Value);
        }

        internal void SetMenuFont(TFont Value)
        {
            FMenuFont.Assign(Value);
        }

        /// <summary>
        /// Raises the form change before the control change. Each event fires only when its
        /// snapshot differs, and the snapshot is updated before the handler runs, so a handler that
        /// reads the screen sees the new value.
        /// </summary>
        internal void UpdateLastActive()
        {
            if (!object.Equals(FLastActiveCustomForm, FActiveCustomForm))
            {
                FLastActiveCustomForm = FActiveCustomForm;
                if (FOnActiveFormChange != null)
                    FOnActiveFormChange(this);
            }
            if (!object.Equals(FLastActiveControl, FActiveControl))
            {
                FLastActiveControl = FActiveControl;
                if (FOnActiveControlChange != null)
                    FOnActiveControlChange(this);
            }
        }

        /// <summary>
        /// Searches the cached monitors for the primary one. If none is marked primary, the list is
        /// enumerated again and searched once more; null if still none.
        /// </summary>
        internal TMonitor GetPrimaryMonitor()
        {
            int count = MonitorCount;
            for (int i = 0; i < count; i++)
            {
                if (get_Monitors(i).Primary)
                    return get_Monitors(i);
            }
            GetMonitors();

            count = MonitorCount;
            for (int i = 0; i < count; i++)
            {
                if (get_Monitors(i).Primary)
                    return get_Monitors(i);
            }

            return null;
        }

	    /// <summary>
	    /// The fonts are created empty and filled by GetMetricSettings before OnChange is wired.
	    /// Building the fonts therefore does not run IconFontChanged.
	    /// </summary>
	    public TScreen(Component AOwner)
	    {
            TComponentHelper.Create(this, AOwner);
	        // These callbacks let the Classes unit register data modules with this screen; Dispose
	        // sets them back to null.
	        Borland.Vcl.Units.Classes.AddDataModule = AddDataModule;
	        Borland.Vcl.Units.Classes.RemoveDataModule = RemoveDataModule;
	        // Called before any list exists; it only touches the cursor table.
	        CreateCursors();
            FDefaultKbLayout = Borland.Vcl.Units.Windows.GetKeyboardLayout(0);
            FForms = new TList();
            FCustomForms = new TList();
            FDataModules = new TList();
            FMonitors = new TList();
            FSaveFocusedList = new TList();
            IntPtr dc = Borland.Vcl.Units.Windows.GetDC(IntPtr.Zero);
            // Reads device capability 90 from the screen DC, then releases the DC at once.
            FPixelsPerInch = Borland.Vcl.Units.Windows.GetDeviceCaps(dc, 90);
            Borland.Vcl.Units.Windows.ReleaseDC(IntPtr.Zero, dc);
            // Unlike GetMonitors, this fills this instance's own list directly.
            Borland.Vcl.Units.MultiMon.EnumDisplayMonitors(IntPtr.Zero, IntPtr.Zero, new FEnumProcWrapper(FMonitors).FEnumProc, IntPtr.Zero);
            FIconFont = new TFont();
            FMenuFont = new TFont();
            FHintFont = new TFont();
            GetMetricSettings();
            FIconFont.set_OnChange(IconFontChanged);
            FMenuFont.set_OnChange(IconFontChanged);
            FHintFont.set_OnChange(IconFontChanged);
		}

        /// <summary>
        /// Frees the fonts, the tracking lists, the cached font and IME lists and the saved-focus
        /// list. It then frees each monitor and the monitor list, destroys the cursor table and
        /// unhooks the callbacks. The forms and data modules themselves are not freed, only the
        /// lists that hold them.
        /// </summary>
        public new virtual void Dispose()
        {
        	if(!Disposed_)
        	{
                // FreeAndNil takes a reference to an object variable, so each field goes through
                // an object local; the cast back then stores null in the field.
                object hintFont = FHintFont;
                Borland.Vcl.Units.SysUtils.FreeAndNil(ref hintFont);
                FHintFont = hintFont as TFont;
                object menuFont = FMenuFont;
                Borland.Vcl.Units.SysUtils.FreeAndNil(ref menuFont);
                FMenuFont = menuFont as TFont;
                object iconFont = FIconFont;
                Borland.Vcl.Units.SysUtils.FreeAndNil(ref iconFont);
                FIconFont = iconFont as TFont;
                object dataModules = FDataModules;
                Borland.Vcl.Units.SysUtils.FreeAndNil(ref dataModules);
                FDataModules = dataModules as TList;
                object customForms = FCustomForms;
                Borland.Vcl.Units.SysUtils.FreeAndNil(ref customForms);
                FCustomForms = customForms as TList;
                object forms = FForms;
                Borland.Vcl.Units.SysUtils.FreeAndNil(ref forms);
                FForms = forms as TList;
                object fonts = FFonts;
                Borland.Vcl.Units.SysUtils.FreeAndNil(ref fonts);
                FFonts = fonts as TStrings;
                object imes = FImes;
                Borland.Vcl.Units.SysUtils.FreeAndNil(ref imes);
                FImes = imes as TStrings;
                object saveFocusedList = FSaveFocusedList;
                Borland.Vcl.Units.SysUtils.FreeAndNil(ref saveFocusedList);
                FSaveFocusedList = saveFocusedList as TList;
                // The TMonitor items are freed one by one before their list, because freeing the
                // list does not free what it holds.
                if (FMonitors != null)
                {
                    int i0;
                    int lastIndex = FMonitors.Count - 1;
                    int var_lcv = 0;
                    if (lastIndex >= var_lcv)
                        for (i0 = var_lcv, lastIndex = lastIndex + 1; i0 != lastIndex; i0++)
                            (FMonitors[i0] as TMonitor).Free();
                }
                object monitors = FMonitors;
                Borland.Vcl.Units.SysUtils.FreeAndNil(ref monitors);
                FMonitors = monitors as TList;
                // Cursor handles are destroyed here, as covered in DestroyCursors.
                DestroyCursors();
                // Unhooked so that the Classes unit no longer calls into a disposed screen.
                Borland.Vcl.Units.Classes.AddDataModule = null;
                Borland.Vcl.Units.Classes.RemoveDataModule = null;
        		base.Dispose();
        		// Set only after the base disposal finishes, so an exception above leaves the
        		// object able to retry.
        		Disposed_ = true;
        	}
        }

        /// <summary>
        /// Every call must be matched by one EnableAlign; alignment requests made in between are
        /// recorded, not run.
        /// </summary>
        public void DisableAlign()
        {
            FAlignLevel++;
        }

        /// <summary>
        /// For example: DisableAlign twice, then AlignForm is only flagged, the first EnableAlign
        /// leaves level 1 and does nothing, and the second reaches 0 and calls Realign.
        /// </summary>
        public void EnableAlign()
        {
            FAlignLevel--;
            if (FAlignLevel == 0)
            if ((FControlState & TControlState.csAlignmentNeeded) != 0)
                Realign();
        }

        /// <summary>
        /// TScreen.MonitorFromPoint
        ///   Used to retrieve a TMonitor instance from a point supplied in the Point
        ///   parameter with a type of TPoint.
        /// </summary>
        public TMonitor MonitorFromPoint([In] TPoint Point, TMonitorDefaultTo MonitorDefault = TMonitorDefaultTo.mdNearest)
        {
            // The default mode is mapped through MonitorDefaultFlags by its byte value. The system
            // returns a monitor handle, which FindMonitor maps to a cached TMonitor; the result is
            // null if that handle is not in the list.
            return
                FindMonitor(
                    Borland.Vcl.Units.MultiMon.MonitorFromPoint(Point,
                        Borland.Vcl.Units.Forms.MonitorDefaultFlags[(int) (byte) MonitorDefault]));
        }

        /// <summary>
        /// TScreen.MonitorFromRect
        ///   Used to retrieve a TMonitor instance from a rectangle supplied in the Rect
        ///   parameter with a type of TRect.
        /// </summary>
        public TMonitor MonitorFromRect([In] TRect Rect, TMonitorDefaultTo MonitorDefault = TMonitorDefaultTo.mdNearest)
        {
            // Same lookup as MonitorFromPoint, with the system choosing the monitor that the
            // rectangle overlaps according to the default mode.
            return
                FindMonitor(Borland.Vcl.Units.MultiMon.MonitorFromRect(Rect,
                    Borland.Vcl.Units.Forms.MonitorDefaultFlags[(int) (byte) MonitorDefault]));
        }

        /// <summary>
        /// TScreen.MonitorFromWindow
        ///   Used to retrieve a TMonitor instance from the window handle passed in the
        ///   Handle parameter.
        /// </summary>
        public TMonitor MonitorFromWindow([In] [THandle] IntPtr Handle, TMonitorDefaultTo MonitorDefault = TMonitorDefaultTo.mdNearest)
        {
            // Same lookup again, keyed by a window handle.
            return
                FindMonitor(Borland.Vcl.Units.MultiMon.MonitorFromWindow(Handle,
                    Borland.Vcl.Units.Forms.MonitorDefaultFlags[(int) (byte) MonitorDefault]));
        }

        /// <summary>
        /// TScreen.Realign
        ///   Aligns the forms of this TScreen instance again.
        /// </summary>
        public void Realign()
        {
            // Passing null means no form is placed into the alignment lists ahead of the others;
            // every eligible form is ordered by position.
            AlignForm(null);
        }

        /// <summary>
        /// TScreen.ResetFonts
        ///   Used to clear the buffers of TStrings which store the names of the installed
        ///   system fonts.
        /// </summary>
        public void ResetFonts()
        {
            // The next Fonts read enumerates the installed families again.
            object fonts = FFonts;
            Borland.Vcl.Units.SysUtils.FreeAndNil(ref fonts);
            FFonts = fonts as TStrings;
        }

        /// <summary>
        /// TScreen.ActiveControl
        ///   Used to reference the field in this TScreen class with the values relating
        ///   to the currently active control.
        /// </summary>
        [Browsable(false)]
        public TWinControl ActiveControl
        {
            get { return FActiveControl; }
        }

        /// <summary>
        /// TScreen.ActiveCustomForm
        ///   Used to reference the field in this TScreen class with the values relating
        ///   to the currently active custom form.
        /// </summary>
        [Browsable(false)]
        public TCustomForm ActiveCustomForm
        {
            get { return FActiveCustomForm; }
        }

        /// <summary>
        /// TScreen.ActiveForm
        ///   Used to reference the field in this TScreen class with the values relating
        ///   to the currently active form.
        /// </summary>
        [Browsable(false)]
        public TForm ActiveForm
        {
            get { return FActiveForm; }
        }

        /// <summary>
        /// TScreen.CustomFormCount
        ///   Used to retrieve the current value of TListsCount in
        ///   the context of this TScreen instance.
        /// </summary>
        [Browsable(false)]
        public int CustomFormCount
        {
            get
            {
                // Counts every tracked form, including TCustomForm instances that are not TForm.
                return GetCustomFormCount();
            }
        }

        /// <summary>
        /// TScreen.CustomForms[...]
        ///   Used to retrieve the current value of TListsItems in
        ///   the context of this TScreen instance.
        /// </summary>
        [IndexerName("CustomForms")]
        [Browsable(false)]
        public TCustomForm this[int Index] // indexed property
        {
            // Exposed through the indexer named CustomForms.
            get { return GetCustomForms(Index); }
        }

        /// <summary>
        /// TScreen.CursorCount
        ///   Used to retrieve the current value of FCursorCount in
        ///   the context of this TScreen instance.
        /// </summary>
        [Browsable(false)]
        public int CursorCount
        {
            // Counts SetCursor calls, not entries in the cursor table.
            get { return FCursorCount; }
        }

        /// <summary>
        /// TScreen.Cursor
        ///   Used to set or retrieve the mouse cursor in use
        ///   for this TScreen instance.
        /// </summary>
        [Browsable(false)]
        public TCursor Cursor
        {
            get { return FCursor; }
            // Goes through SetCursor, so assigning 0 may hand cursor choice to the window under
            // the pointer.
            set { SetCursor(value); }
        }

        [return: THandle]
        public IntPtr get_Cursors(int Index)
        {
            return GetCursors(Index);
        }

        public void set_Cursors(int Index, [THandle] IntPtr Handle)
        {
            SetCursors(Index, Handle);
        }

        public TDataModule get_DataModules(int Index)
        {
            return GetDataModule(Index);
        }

        /// <summary>
        /// TScreen.DataModuleCount
        ///   Used to reference the field in this TScreen class with the count of
        ///   derived Component like Borland.Vcl TDataModule instances currently in use.
        /// </summary>
        [Browsable(false)]
        public int DataModuleCount
        {
            get { return GetDataModuleCount(); }
        }

        /// <summary>
        /// TScreen.FocusedForm
        ///   Used to set or retrieve the value of FFocusedForm in the context
        ///   of this TScreen instance.
        /// </summary>
        [Browsable(false)]
        public TCustomForm FocusedForm
        {
            get { return FFocusedForm; }
            // A plain field store; no event fires and nothing else is updated.
            set { FFocusedForm = value; }
        }

        /// <summary>
        /// TScreen.SaveFocusedList
        ///   Used to retrieve the value of FSaveFocusedList in the context
        ///   of this TScreen instance.
        /// </summary>
        [Browsable(false)]
        public TList SaveFocusedList
        {
            // The returned list is the screen's own; it is freed by Dispose.
            get { return FSaveFocusedList; }
        }

        /// <summary>
        /// TScreen.MonitorCount
        ///   Used to retrieve the number of monitors known to this TScreen instance.
        /// </summary>
        [Browsable(false)]
        public int MonitorCount
        {
            get
            {
                // May report a system count while the list is still empty; see GetMonitorCount.
                return GetMonitorCount();
            }
        }

        public TMonitor get_Monitors(int Index)
        {
            return GetMonitor(Index);
        }

        /// <summary>
        /// TScreen.DesktopRect
        ///   Used to retrieve the value of DesktopRect in the context of
        ///   this TScreen instance.
        /// </summary>
        [Browsable(false)]
        public TRect DesktopRect
        {
            // Recomputed from four metric reads on each access.
            get { return GetDesktopRect(); }
        }

        /// <summary>
        /// TScreen.DesktopHeight
        ///   Used to retrieve the value of DesktopHeight in the context of
        ///   this TScreen instance.
        /// </summary>
        [Browsable(false)]
        public int DesktopHeight
        {
            get { return GetDesktopHeight(); }
        }

        /// <summary>
        /// TScreen.DesktopLeft
        ///   Used to retrieve the value of DesktopLeft in the context of
        ///   this TScreen instance.
        /// </summary>
        [Browsable(false)]
        public int DesktopLeft
        {
            get { return GetDesktopLeft(); }
        }

        /// <summary>
        /// TScreen.DesktopTop
        ///   Used to retrieve the value of DesktopTop in the context of
        ///   this TScreen instance.
        /// </summary>
        [Browsable(false)]
        public int DesktopTop
        {
            get { return GetDesktopTop(); }
        }

        /// <summary>
        /// TScreen.DesktopWidth
        ///   Used to retrieve the value of DesktopWidth in the context of
        ///   this TScreen instance.
        /// </summary>
        [Browsable(false)]
        public int DesktopWidth
        {
            get { return GetDesktopWidth(); }
        }

        /// <summary>
        /// TScreen.WorkAreaRect
        ///   Used to retrieve the value of WorkAreaRect in the context of
        ///   this TScreen instance.
        /// </summary>
        [Browsable(false)]
        public TRect WorkAreaRect
        {
            // Each read makes a fresh system query.
            get { return GetWorkAreaRect(); }
        }

        /// <summary>
        /// TScreen.WorkAreaHeight
        ///   Used to retrieve the value of WorkAreaHeight in the context of
        ///   this TScreen instance.
        /// </summary>
        [Browsable(false)]
        public int WorkAreaHeight
        {
            get { return GetWorkAreaHeight(); }
        }

        /// <summary>
        /// TScreen.WorkAreaLeft
        ///   Used to retrieve the value of WorkAreaLeft in the context of
        ///   this TScreen instance.
        /// </summary>
        [Browsable(false)]
        public int WorkAreaLeft
        {
            get { return GetWorkAreaLeft(); }
        }

        /// <summary>
        /// TScreen.WorkAreaTop
        ///   Used to retrieve the value of WorkAreaTop in the context of
        ///   this TScreen instance.
        /// </summary>
        [Browsable(false)]
        public int WorkAreaTop
        {
            get { return GetWorkAreaTop(); }
        }

        /// <summary>
        /// TScreen.WorkAreaWidth
        ///   Used to retrieve the value of WorkAreaWidth in the context of
        ///   this TScreen instance.
        /// </summary>
        [Browsable(false)]
        public int WorkAreaWidth
        {
            get { return GetWorkAreaWidth(); }
        }

        /// <summary>
        /// TScreen.HintFont
        ///   Used to retrieve or to change the properties of the font to be used
        ///   for hints in the context of this TScreen instance.
        /// </summary>
        [Browsable(false)]
        public TFont HintFont
        {
            get { return FHintFont; }
            // Copies the value's properties; the screen's own font object stays in place.
            set { SetHintFont(value); }
        }

        /// <summary>
        /// TScreen.IconFont
        ///   Used to retrieve or to change the properties of the font to be used
        ///   for icon labels in the context of this TScreen instance.
        /// </summary>
        [Browsable(false)]
        public TFont IconFont
        {
            get { return FIconFont; }
            set { SetIconFont(value); }
        }

        /// <summary>
        /// TScreen.MenuFont
        ///   Used to retrieve or to change the properties of the font to be used
        ///   for menus in the context of this TScreen instance.
        /// </summary>
        [Browsable(false)]
        public TFont MenuFont
        {
            get { return FMenuFont; }
            set { SetMenuFont(value); }
        }

        /// <summary>
        /// TScreen.Fonts
        ///   Used to retrieve the names of the fonts currently available
        ///   on the system.
        /// </summary>
        [Browsable(false)]
        public TStrings Fonts
        {
            // Built on first read and cached until ResetFonts.
            get { return GetFonts(); }
        }

        /// <summary>
        /// TScreen.FormCount
        ///   Used to retrieve the current value of TListsCount in
        ///   the context of this TScreen instance.
        /// </summary>
        [Browsable(false)]
        public int FormCount
        {
            get { return GetFormCount(); }
        }

        public TForm get_Forms(int Index)
        {
            return GetForm(Index);
        }

        /// <summary>
        /// TScreen.Imes
        ///   Used to retrieve the names of the input method editors installed
        ///   on the system.
        /// </summary>
        [Browsable(false)]
        public TStrings Imes { get { return GetImes(); } }

        /// <summary>
        /// TScreen.DefaultIme
        ///   Used to retrieve the name of the input method editor of the default
        ///   keyboard layout.
        /// </summary>
        [Browsable(false)]
        public string DefaultIme
        {
            // Reading this also builds the IME list on first use.
            get { return GetDefaultIME(); }
        }

        /// <summary>
        /// TScreen.DefaultKbLayout
        ///   Used to retrieve the handle of the default keyboard layout.
        /// </summary>
        [THandle]
        [Browsable(false)]
        public IntPtr DefaultKbLayout
        {
            // Fixed at construction; later layout switches are not reflected.
            [return: THandle]
            get { return FDefaultKbLayout; }
        }

        /// <summary>
        /// TScreen.Height
        ///   Used to retrieve the value of Height in the context of
        ///   this TScreen instance.
        /// </summary>
        [Browsable(false)]
        public int Height
        {
            get
            {
                return GetHeight();
            }
        }

        /// <summary>
        /// TScreen.PixelsPerInch
        ///   Used to retrieve the value of PixelsPerInch in this TScreen instance.
        /// </summary>
        [Browsable(false)]
        public int PixelsPerInch
        {
            get
            {
                // Fixed at construction.
                return FPixelsPerInch;
            }
        }

        /// <summary>
        /// TScreen.PrimaryMonitor
        ///   Used to retrieve the primary monitor in the context of
        ///   this TScreen instance.
        /// </summary>
        [Browsable(false)]
        public TMonitor PrimaryMonitor
        {
            // May re-enumerate monitors if none in the cache is marked primary.
            get { return GetPrimaryMonitor(); }
        }

        /// <summary>
        /// TScreen.Width
        ///   Used to retrieve the value of Width in the context of
        ///   this TScreen instance.
        /// </summary>
        [Browsable(false)]
        public int Width
        {
            get
            {
                return GetWidth();
            }
        }

        /// <summary>
        /// TScreen.OnActiveControlChange
        ///   Used to set or retrieve a handler for events to happen when the active
        ///   control is changed in the context of this TScreen instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnActiveControlChange()
        {
            // Synchronized methods lock on this instance, so getting and setting the handler do
            // not interleave across threads.
            return FOnActiveControlChange;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnActiveControlChange(TNotifyEvent Value)
        {
            FOnActiveControlChange = Value;
        }
        [Browsable(false)]
        public event TNotifyEvent OnActiveControlChange
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                // Subscribing stores the handler over any earlier one, so at most one handler is
                // held.
                set_OnActiveControlChange(value);
            }
            remove
            {
            }
        }

        /// <summary>
        /// TScreen.OnActiveFormChange
        ///   Used to set or retrieve a handler for events to happen when the active
        ///   form is changed in the context of this TScreen instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnActiveFormChange()
        {
            return FOnActiveFormChange;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnActiveFormChange(TNotifyEvent Value)
        {
            FOnActiveFormChange = Value;
        }
        [Browsable(false)]
        public event TNotifyEvent OnActiveFormChange
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                // Same single-handler behavior as OnActiveControlChange.
                set_OnActiveFormChange(value);
            }
            remove
            {
            }
        }

        /// <summary>
        /// The naming, tagging, streaming and component-tree members below forward to
        /// TComponentHelper with this instance as the first argument.
        /// </summary>
        [return: TComponentName]
        protected internal string GetName()
        {
            return TComponentHelper.GetName(this);
        }

        [return: TComponentName]
        public string get_Name()
        {
            return GetName();
        }

        protected internal virtual void SetName([In] [TComponentName] string NewName)
        {
            TComponentHelper.SetName(this, NewName);
        }

        /// <summary>
        /// Explicit interface members route to the virtual methods, so an override in a subclass
        /// also takes effect when called through the interface.
        /// </summary>
        void IComponentHost.SetName(string NewName)
        {
            this.SetName(NewName);
        }

        /// <summary>
        /// TScreen.set_Name
        ///   Used to set the name of this TScreen instance.
        /// </summary>
        public void set_Name([In] [TComponentName] string NewName)
        {
            SetName(NewName);
        }

        public bool stored_Name()
        {
            return TComponentHelper.stored_Name(this);
        }

        [return: Variant]
        protected internal object GetTag()
        {
            return TComponentHelper.GetTag(this);
        }

        /// <summary>
        /// The Tag value is stored and read through TComponentHelper, not in a field of this class.
        /// </summary>
        [Variant]
        [Browsable(true)]
        public object Tag
        {
            [return: Variant]
            get
            {
                return GetTag();
            }

            [param: Variant]
            set
            {
                SetTag(value);
            }
        }

        protected internal void SetTag([Variant] object Value)
        {
            TComponentHelper.SetTag(this, Value);
        }

        protected internal void ChangeName([In] [TComponentName] string NewName)
        {
            TComponentHelper.ChangeName(this, NewName);
        }

        /// <summary>
        /// Streaming hooks forward to the helper, and IPersistentNamed reaches them through its
        /// explicit implementation below.
        /// </summary>
        protected internal virtual void DefineProperties(TFiler Filer)
        {
            TComponentHelper.DefineProperties(this, Filer);
        }

        void IPersistentNamed.DefineProperties(TFiler Filer)
        {
            this.DefineProperties(Filer);
        }

        protected internal virtual void GetChildren(TGetChildProc Proc, Component Root)
        {
            TComponentHelper.GetChildren(this, Proc, Root);
        }

        void IComponentHost.GetChildren(TGetChildProc Proc, Component Root)
        {
            this.GetChildren(Proc, Root);
        }

        protected internal virtual Component GetChildOwner()
        {
            return TComponentHelper.GetChildOwner(this);
        }

        Component IComponentHost.GetChildOwner()
        {
            return this.GetChildOwner();
        }

        protected internal virtual Component GetChildParent()
        {
            return TComponentHelper.GetChildParent(this);
        }

        Component IComponentHost.GetChildParent()
        {
            return this.GetChildParent();
        }

        protected internal virtual MarshalByRefObject GetOwner()
        {
            return TComponentHelper.GetOwner(this);
        }

        MarshalByRefObject IPersistentNamed.GetOwner()
        {
            return this.GetOwner();
        }

        protected internal TComponentSite GetSiteObject()
        {
            return TComponentHelper.GetSiteObject(this);
        }

        protected internal void HandleDisposed(object Sender, EventArgs Args)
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

        /// <summary>
        /// Forwarded to the helper; this class adds no handling of its own for inserted or removed
        /// components.
        /// </summary>
        protected internal virtual void Notification(Component AComponent, TOperation Operation)
        {
            TComponentHelper.Notification(this, AComponent, Operation);
        }

        void IComponentHost.Notification(Component AComponent, TOperation Operation)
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

        protected internal void SetDesigning(bool Value, bool SetChildren = true)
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

        protected internal virtual void SetChildOrder(Component Child, int Order)
        {
            TComponentHelper.SetChildOrder(this, Child, Order);
        }

        void IComponentHost.SetChildOrder(Component Child, int Order)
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

        protected internal virtual void ValidateRename(Component AComponent, [In] string CurName, [In] string NewName)
        {
            TComponentHelper.ValidateRename(this, AComponent, CurName, NewName);
        }

        void IComponentHost.ValidateRename(Component AComponent, string CurName, string NewName)
        {
            this.ValidateRename(AComponent, CurName, NewName);
        }

        protected internal virtual void ValidateContainer(Component AComponent)
        {
            TComponentHelper.ValidateContainer(this, AComponent);
        }

        void IComponentHost.ValidateContainer(Component AComponent)
        {
            this.ValidateContainer(AComponent);
        }

        protected internal virtual void ValidateInsert(Component AComponent)
        {
            TComponentHelper.ValidateInsert(this, AComponent);
        }

        void IComponentHost.ValidateInsert(Component AComponent)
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

        /// <summary>
        /// The public component operations below have no logic of their own; each passes this
        /// instance to TComponentHelper.
        /// </summary>
        public void DestroyComponents()
        {
            TComponentHelper.DestroyComponents(this);
        }

        public void Destroying()
        {
            TComponentHelper.Destroying(this);
        }

        public virtual bool ExecuteAction(TBasicAction Action)
        {
            return TComponentHelper.ExecuteAction(this, Action);
        }

        public Component FindComponent([In] string AName)
        {
            return TComponentHelper.FindComponent(this, AName);
        }

        public void FreeNotification(Component AComponent)
        {
            TComponentHelper.FreeNotification(this, AComponent);
        }

        public void RemoveFreeNotification(Component AComponent)
        {
            TComponentHelper.RemoveFreeNotification(this, AComponent);
        }

        public TComponentEnumerator GetEnumerator()
        {
            return TComponentHelper.GetEnumerator(this);
        }

        public virtual Component GetParentComponent()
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

        public void InsertComponent(Component AComponent)
        {
            TComponentHelper.InsertComponent(this, AComponent);
        }

        public void RemoveComponent(Component AComponent)
        {
            TComponentHelper.RemoveComponent(this, AComponent);
        }

        public virtual void SetParentComponent(Component Value)
        {
            TComponentHelper.SetParentComponent(this, Value);
        }

        public void SetSubComponent(bool IsSubComponent)
        {
            TComponentHelper.SetSubComponent(this, IsSubComponent);
        }

        public virtual bool UpdateAction(TBasicAction Action)
        {
            return TComponentHelper.UpdateAction(this, Action);
        }

        public bool IsImplementorOf([In] [IInterface] object I)
        {
            return TComponentHelper.IsImplementorOf(this, I);
        }

        public bool ReferenceInterface([In] [IInterface] object I, TOperation Operation)
        {
            return TComponentHelper.ReferenceInterface(this, I, Operation);
        }

        /// <summary>
        /// Static forms of the rename and reparent operations, which act on the given instance
        /// rather than on this screen.
        /// </summary>
        public static void ChangeComponentName(Component Instance, [In] string NewName)
        {
           TComponentHelper.ChangeComponentName(Instance, NewName);
        }

        public static void SetComponentParent(Component Instance, Component Parent)
        {
            TComponentHelper.SetComponentParent(Instance, Parent);
        }

        /// <summary>
        /// TScreen.AssignTo
        ///   Assigns the properties of this instance to another object
        ///   like a MarshalByRefObject.
        /// </summary>
        protected internal virtual void AssignTo(MarshalByRefObject Dest)
        {
            // Forwarded to TPersistentHelper, as are Assign and GetRootDesigner.
            TPersistentHelper.AssignTo(this, Dest);
        }

        void IPersistentNamed.AssignTo(MarshalByRefObject Dest)
        {
            this.AssignTo(Dest);
        }

        /// <summary>
        /// TScreen.Assign
        ///   Assigns the properties of the Source object to this instance.
        /// </summary>
        public virtual void Assign(MarshalByRefObject Source)
        {
            TPersistentHelper.Assign(this, Source);
        }

        /// <summary>
        /// TScreen.GetRootDesigner
        ///   Used to retrieve the root designer for the purpose of invoking component editors
        ///   and changing the design-time environment notifications.
        /// </summary>
        public virtual IDesignerNotify GetRootDesigner()
        {
            return TPersistentHelper.GetRootDesigner(this);
        }

        /// <summary>
        /// Object-level operations such as Free, ClassType, FieldAddress and Dispatch forward to
        /// TObjectHelper.
        /// </summary>
        public void Free()
        {
            TObjectHelper.Free(this);
        }

        [return:
            TAliasType(typeof (TClass))]
        public ClassReference ClassType()
        {
            return TObjectHelper.ClassType(this);
        }

        /// <summary>
        /// The class-level methods take a TScreenMeta as their first argument in place of a class
        /// reference and forward it to TObjectHelper.
        /// </summary>
        [TMethodAttribute(4u)]
        public static string ClassName(TScreenMeta Self)
        {
            return TObjectHelper.ClassName(Self);
        }

        [TMethodAttribute(4u)]
        public static bool ClassNameIs(TScreenMeta Self, [In] String Name)
        {
            return TObjectHelper.ClassNameIs(Self, Name);
        }

        [TMethodAttribute(4u)]
        [
            return: TAliasType(typeof (TClass))]
        public static ClassReference ClassParent(TScreenMeta Self)
        {
            return TObjectHelper.ClassParent(Self);
        }

        [TMethodAttribute(4u)]
        public static Type ClassInfo(TScreenMeta Self)
        {
            return TObjectHelper.ClassInfo(Self);
        }

        [TMethodAttribute(4u)]
        public static bool InheritsFrom(TScreenMeta Self, ClassReference AClass)
        {
           return TObjectHelper.InheritsFrom(Self, AClass);
        }

        [TMethodAttribute(4u)]
        public static System.Reflection.MemberInfo MethodAddress(TScreenMeta Self, [In] string AName)
        {
            return TObjectHelper.MethodAddress(Self, AName);
        }

        [TMethodAttribute(4u)]
        public static string MethodName(TScreenMeta Self, System.Reflection.MemberInfo ACode)
        {
            return TObjectHelper.MethodName(Self, ACode);
        }

        public object FieldAddress([In] string AName)
        {
            return TObjectHelper.FieldAddress(this, AName);
        }

        public void Dispatch(ref object Message)
        {
            TObjectHelper.Dispatch(this, ref Message);
        }

        static TScreen()
        {
            // Forces the Forms unit's static initialization to run before the first TScreen member
            // is used.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof (Borland.Vcl.Units.Forms).TypeHandle);
        }

        /// <summary>
        /// Aligns the forms against the work area. While alignment is disabled the request is only
        /// recorded, and EnableAlign realigns once the last DisableAlign is matched.
        /// </summary>
        public void AlignForm(TCustomForm AForm)
        {
            TRect Rect;
            // A nonzero level means alignment is disabled, so the request is only flagged for
            // EnableAlign to pick up.
            if (FAlignLevel != 0)
                FControlState = FControlState | TControlState.csAlignmentNeeded;
            else
            {
                // The level is raised during the work, so any alignment request triggered while
                // forms are repositioned is flagged instead of re-entering.
                DisableAlign();
                try
                {
                    Rect = GetWorkAreaRect();
                    AlignForms(AForm, ref Rect);
                }
                finally
                {
                    // The flag is cleared before EnableAlign, so lowering the level to 0 does not
                    // start a second alignment straight away.
                    FControlState = FControlState & ~TControlState.csAlignmentNeeded;
                    EnableAlign();
                }
            }
        }

        /// <summary>
        /// The EnumDisplayMonitors callback of the screen: each monitor found is added to the list
        /// as a TMonitor numbered by its position in the list.
        /// </summary>
        internal class FEnumProcWrapper
        {
            /// <summary>
            /// Refers to the list given at construction, so the constructor and GetMonitors can
            /// each choose which list gets filled.
            /// </summary>
            private readonly TList FMonitors;

            internal FEnumProcWrapper(TList Monitors)
            {
                FMonitors = Monitors;
            }

            /// <summary>
            /// Each monitor becomes a TMonitor numbered by the list count before it is added. For
            /// example, the third monitor reported gets number 2. Returning true continues the
            /// enumeration.
            /// </summary>
            internal bool FEnumProc([THandle] IntPtr hm, [THandle] IntPtr dc, ref TRect r, IntPtr Data)
            {
                TMonitor M = new TMonitor();
                M.FHandle = hm;
                M.FMonitorNum = FMonitors.Count;
                FMonitors.Add(M);
                return true;
            }
        }

        /// <summary>
        /// The EnumFontFamiliesEx callback of Screen.Fonts: each face name is added to the list
        /// unless it repeats the name added last (one family comes once per script).
        /// </summary>
        internal class FEnumFontFamExProcWrapper
        {
            private readonly TStrings FFonts;

            internal FEnumFontFamExProcWrapper(TStrings Fonts)
            {
                FFonts = Fonts;
            }

            internal int FEnumProc(ref tagLOGFONT LogFont, ref tagTEXTMETRIC TextMetric, uint FontType, IntPtr Data)
            {
                // Compares case-insensitively with the last name added only. For example, "Arial"
                // reported twice in a row is kept once, while repeats that are not adjacent are
                // both added. Returning 1 continues the enumeration.
                string Temp = LogFont.lfFaceName;
                if ((FFonts.Count == 0) || (Borland.Vcl.Units.SysUtils.CompareText(FFonts[FFonts.Count - 1], Temp) != 0))
                    FFonts.Add(Temp);
                return 1;
            }
        }

        /// <summary>
        /// Class-reference object for TScreen, used where a metaclass is expected.
        /// </summary>
        [ComVisible(false)]
        [CLSCompliant(false)]
        public class TScreenMeta : ClassReference
        {
            /// <summary>
            /// Single shared instance created by the static constructor.
            /// </summary>
            public static TScreenMeta Instance;

            public TScreenMeta()
            {
                FInstanceTypeHandle = typeof (TScreen).TypeHandle;
            }

            static TScreenMeta()
            {
                Instance = new TScreenMeta();
                // Also forces TScreen's static constructor, and through it the Forms unit
                // initialization.
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof (TScreen).TypeHandle);
            }

            /// <summary>
            /// Creates a TScreen with the given owner; the constructor runs all the initialization
            /// described above.
            /// </summary>
            public virtual object CreateInstance(Component AOwner)
            {
                return new TScreen(AOwner);
            }

            /// <summary>
            /// Forwarded to TComponentHelper with the metaclass as the subject.
            /// </summary>
            protected internal virtual void UpdateRegistry(bool Register, [In] string ClassID, [In] string ProgID)
            {
                TComponentHelper.UpdateRegistry(this, Register, ClassID, ProgID);
            }
        }

        /// <summary>
        /// Ordering used when sorting forms of one alignment. Top and left put the smaller edge
        /// first. Bottom and right put the form reaching furthest down or right first, so it lands
        /// at the outer edge. Other alignments always return false, which keeps the order in which
        /// forms were added.
        /// </summary>
        private static bool IsBefore(TCustomForm C1, TCustomForm C2, TAlign AAlign)
        {
            bool result = false;
            switch (AAlign)
            {
                case TAlign.alTop:
                    result = C1.Top < C2.Top;
                    break;
                case TAlign.alBottom:
                    // For example, form A at top 500 and height 100 ends at 600, and form B at top
                    // 700 and height 50 ends at 750. B sorts before A and is placed at the very
                    // bottom.
                    result = C1.Top + C1.Height > C2.Top + C2.Height;
                    break;
                case TAlign.alLeft:
                    result = C1.Left < C2.Left;
                    break;
                case TAlign.alRight:
                    result = C1.Left + C1.Width > C2.Left + C2.Width;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Places one form and takes its strip out of Rect. If the form ends up with a size other
        /// than the one requested, the rectangle edge is corrected by the difference, so the next
        /// form starts where this one really ends.
        /// </summary>
        private static void DoPosition([In] ref TRect Rect, TCustomForm Form, TAlign AAlign)
        {
            int left;
            int top;
            int width = Rect.Right - Rect.Left;
            // Left and right forms keep their own width, and top and bottom forms keep their own
            // height. These range tests hold only with TAlign ordered alTop, alBottom, alLeft,
            // alRight, alClient.
            if (width < 0 || (AAlign >= TAlign.alLeft && AAlign < TAlign.alClient))
                width = Form.Width;
            int height = Rect.Bottom - Rect.Top;
            // A negative span, left when earlier strips used up the rectangle, also falls back to
            // the form's own size.
            if (height < 0 || (AAlign >= TAlign.alTop && AAlign < TAlign.alLeft))
                height = Form.Height;
            if (AAlign == TAlign.alTop)
            {
                // A maximized top-aligned form keeps its position and takes its width from system
                // metric 0x3D.
                if (Form.WindowState == TWindowState.wsMaximized)
                {
                    left = Form.Left;
                    top = Form.Top;
                    width = Borland.Vcl.Units.MultiMon.GetSystemMetrics(0x3D);
                }
                else
                {
                    left = Rect.Left;
                    top = Rect.Top;
                }
            }
            else
            {
                left = Rect.Left;
                top = Rect.Top;
            }
            switch (AAlign)
            {
                case TAlign.alTop:
                    Rect.Top = Rect.Top + height;
                    break;
                case TAlign.alBottom:
                    // Bottom and right strips come off the far edge, and the form is moved to the
                    // new edge.
                    Rect.Bottom = Rect.Bottom - height;
                    top = Rect.Bottom;
                    break;
                case TAlign.alLeft:
                    Rect.Left = Rect.Left + width;
                    break;
                case TAlign.alRight:
                    Rect.Right = Rect.Right - width;
                    left = Rect.Right;
                    break;
            }
            ((TWinControl) Form).SetBounds(left, top, width, height);
            // For a maximized form, the expected size is reduced by its offset before it is
            // compared with the size it actually took.
            if (Form.WindowState == TWindowState.wsMaximized)
            {
                width = width - left;
                height = height - top;
            }
            if (Form.Width != width || Form.Height != height)
            {
                switch (AAlign)
                {
                    case TAlign.alNone:
                        break;
                    case TAlign.alTop:
                        // For example, with a top-aligned form at rect top 0 that asked for 100
                        // but stayed 80 high, Rect.Top moved to 100 and is corrected to 100 - (100
                        // - 80) = 80.
                        Rect.Top = Rect.Top - (height - Form.Height);
                        break;
                    case TAlign.alBottom:
                        Rect.Bottom = Rect.Bottom + (height - Form.Height);
                        break;
                    case TAlign.alLeft:
                        Rect.Left = Rect.Left - (width - Form.Width);
                        break;
                    case TAlign.alRight:
                        Rect.Right = Rect.Right + (width - Form.Width);
                        break;
                    // A client-aligned form does not shrink Rect, so this correction only adjusts
                    // the right and bottom edges by the size difference.
                    case TAlign.alClient:
                        Rect.Right = Rect.Right + (width - Form.Width);
                        Rect.Bottom = Rect.Bottom + (height - Form.Height);
                        break;
                }
            }
        }

        /// <summary>
        /// One alignment pass. It collects the eligible forms for AAlign: no parent, not designing,
        /// visible, matching alignment, not minimized. The forms are ordered by IsBefore and
        /// positioned one after another against the shared Rect.
        /// </summary>
        private static void DoAlign([In] ref TRect Rect, [In] TScreen Self, [In] ref TAlignFormsInfo f, TAlign AAlign)
        {
            f.AlignList.Clear();
            // The requested form goes into the list first when it qualifies. The loop below skips
            // it, so it is not added twice.
            if (f.AForm != null)
            if (f.AForm.Parent == null)
            if ((TComponentHelper.get_ComponentState(f.AForm) & TComponentState.csDesigning) == 0)
            if (f.AForm.Visible)
            if (f.AForm.Align == AAlign)
            if (f.AForm.WindowState != TWindowState.wsMinimized)
                f.AlignList.Add(f.AForm);
            int var_lcv = 0;
            {
                TCustomForm loopForms;
                for (var_lcv = 0; var_lcv < Self.CustomFormCount; var_lcv++)
                {
                    loopForms = Self[var_lcv];
                    if (loopForms.Parent == null && loopForms.Align == AAlign && (TComponentHelper.get_ComponentState(loopForms) & TComponentState.csDesigning) == 0 && loopForms.Visible && loopForms.WindowState != TWindowState.wsMinimized && !object.Equals(loopForms, f.AForm))
                    {
                        int i = 0;
                        // Insertion stops at the first entry the new form comes before, so forms
                        // that compare equal keep their order of addition. The requested form is
                        // compared like any other entry and can end up behind others.
                        while (i < f.AlignList.Count && !IsBefore(loopForms, f.AlignList[i] as TCustomForm, AAlign))
                        {
                            i++;
                        }
                        f.AlignList.Insert(i, loopForms);
                    }
                }
            }
            int var_tcv = 0;
	        {
	            // Positions are applied in list order, so each form sees Rect as already reduced
	            // by the forms before it.
	            for (var_tcv = 0; var_tcv < f.AlignList.Count; var_tcv++)
	                DoPosition(ref Rect, f.AlignList[var_tcv] as TCustomForm, AAlign);
	        }
        }

        /// <summary>
        /// Returns true as soon as any tracked form would take part in alignment, scanning from the
        /// last form back. Returns false for an empty list or when every form is unaligned,
        /// parented, designing, hidden or minimized.
        /// </summary>
        private static bool CheckAlignments([In] TScreen Self)
        {
            TCustomForm F;
            bool result = true;
            for (int var_lcv = Self.CustomFormCount - 1; var_lcv != -1; var_lcv--)
                {
                    F = Self[var_lcv];
                    if (F.Parent == null)
                    if ((TComponentHelper.get_ComponentState(F) & TComponentState.csDesigning) == 0)
                    if (F.Align != TAlign.alNone)
                    if (F.Visible)
                    if (F.WindowState != TWindowState.wsMinimized)
                        return result;
                }
            result = false;
            return result;
        }
    }
}
