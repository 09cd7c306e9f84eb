/*
 * Provides the shared helpers behind menus: converting between shortcut values and display text,
 * walking two menus merged by group index, drawing item text with themes, and handling '&' hotkey
 * markers in captions. A shortcut packs a key code in its low byte and adds 8192, 16384 and 32768
 * for Shift, Ctrl and Alt. ShortCut, ShortCutFromMessage, ShortCutToText and TextToShortCut all
 * share that layout, and TextToShortCut works by rendering candidate keys through ShortCutToText
 * and comparing the text. Modifier and special-key names come from the MenuKeyCaps resource
 * strings, so text round trips depend on those strings. The static constructor fills the tables
 * and runs dependent class constructors, then Initialize creates the command pool, popup list and
 * shortcut stack.
 */
namespace Borland.Vcl.Units
{
    using System;
    using Borland.Delphi;
    using Borland.Vcl;
    
    
    /// <summary>
    /// Represents the Borland.Vcl.Units.Menus class.
    /// </summary>
    public sealed class Menus
    {
        
        /// <summary>
        /// Created by Initialize; it is null until the static constructor has finished.
        /// </summary>
        public static TPopupList PopupList;
        
        /// <summary>
        /// Created by Initialize alongside PopupList.
        /// </summary>
        public static TMenuItemStack ShortCutItems;
        
        /// <summary>
        /// Digits followed by upper-case letters, 36 characters in all.
        /// </summary>
        public static string ValidMenuHotkeys;
        
        /// <summary>
        /// Two-entry table mapping a menu-level flag position to an item-level flag.
        /// </summary>
        internal static readonly TMenuItemAutoFlag[] cMenuAutoFlagToItem;
        
        /// <summary>
        /// Three-entry table mapping an item-level flag position back to a menu-level flag;
        /// positions 0 and 2 both give maAutomatic.
        /// </summary>
        internal static readonly TMenuAutoFlag[] cItemAutoFlagToMenu;
        
        /// <summary>
        /// Indexed by a boolean as 0 or 1: false gives maManual, true gives maAutomatic.
        /// </summary>
        internal static readonly TMenuItemAutoFlag[] cBooleanToItemAutoFlag;
        
        /// <summary>
        /// Three-entry table; positions 0 and 2 give true and position 1 gives false, mirroring
        /// cItemAutoFlagToMenu.
        /// </summary>
        internal static readonly bool[] cItemAutoFlagToBoolean;
        
        /// <summary>
        /// Positions used in this file: 0 BkSp, 1 Tab, 2 Esc, 3 Enter, 4 to 12 Space through Down,
        /// 13 Ins, 14 Del, and 15, 16 and 17 for the Shift, Ctrl and Alt prefixes.
        /// </summary>
        internal static string[] MenuKeyCaps;
        
        /// <summary>
        /// Bit set of command ids already handed out by UniqueCommand; created in Initialize.
        /// </summary>
        internal static TBits CommandPool;
        
        /// <summary>
        /// Two flag values indexed by an unchecked/checked position.
        /// </summary>
        internal static readonly uint[] Checks;

        internal static readonly uint[] Enables;

        internal static readonly uint[] Breaks;

        internal static readonly uint[] Separators;
        
        /// <summary>
        /// Indexed by MenuItem.Enabled in DoDrawVistaText: disabled gives 3 and enabled gives 1.
        /// </summary>
        internal static readonly uint[] MenuPartStates;
        
        /// <summary>
        /// Tables are assigned first, then the listed units' class constructors run, and Initialize
        /// runs last.
        /// </summary>
        static Menus()
        {
            // While this constructor is already running on the current thread, the runtime returns
            // from this call without entering it again.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Menus).TypeHandle);
            Borland.Vcl.Units.Menus.ValidMenuHotkeys = "1234567890ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            Borland.Vcl.Units.Menus.cMenuAutoFlagToItem = new TMenuItemAutoFlag[] {
                    TMenuItemAutoFlag.maAutomatic, 
                    TMenuItemAutoFlag.maManual};
            Borland.Vcl.Units.Menus.cItemAutoFlagToMenu = new TMenuAutoFlag[] {
                    TMenuAutoFlag.maAutomatic, 
                    TMenuAutoFlag.maManual, 
                    TMenuAutoFlag.maAutomatic};
            Borland.Vcl.Units.Menus.cBooleanToItemAutoFlag = new TMenuItemAutoFlag[] {
                    TMenuItemAutoFlag.maManual, 
                    TMenuItemAutoFlag.maAutomatic};
            Borland.Vcl.Units.Menus.cItemAutoFlagToBoolean = new bool[] {
                    true, 
                    false, 
                    true};
            Borland.Vcl.Units.Menus.MenuKeyCaps = new string[] {
                    Borland.Delphi.Units.System.LoadTypeResString(typeof(Consts), "Borland.Vcl.Consts:SmkcBkSp"), 
                    Borland.Delphi.Units.System.LoadTypeResString(typeof(Consts), "Borland.Vcl.Consts:SmkcTab"), 
                    Borland.Delphi.Units.System.LoadTypeResString(typeof(Consts), "Borland.Vcl.Consts:SmkcEsc"), 
                    Borland.Delphi.Units.System.LoadTypeResString(typeof(Consts), "Borland.Vcl.Consts:SmkcEnter"), 
                    Borland.Delphi.Units.System.LoadTypeResString(typeof(Consts), "Borland.Vcl.Consts:SmkcSpace"), 
                    Borland.Delphi.Units.System.LoadTypeResString(typeof(Consts), "Borland.Vcl.Consts:SmkcPgUp"), 
                    Borland.Delphi.Units.System.LoadTypeResString(typeof(Consts), "Borland.Vcl.Consts:SmkcPgDn"), 
                    Borland.Delphi.Units.System.LoadTypeResString(typeof(Consts), "Borland.Vcl.Consts:SmkcEnd"), 
                    Borland.Delphi.Units.System.LoadTypeResString(typeof(Consts), "Borland.Vcl.Consts:SmkcHome"), 
                    Borland.Delphi.Units.System.LoadTypeResString(typeof(Consts), "Borland.Vcl.Consts:SmkcLeft"), 
                    Borland.Delphi.Units.System.LoadTypeResString(typeof(Consts), "Borland.Vcl.Consts:SmkcUp"), 
                    Borland.Delphi.Units.System.LoadTypeResString(typeof(Consts), "Borland.Vcl.Consts:SmkcRight"), 
                    Borland.Delphi.Units.System.LoadTypeResString(typeof(Consts), "Borland.Vcl.Consts:SmkcDown"), 
                    Borland.Delphi.Units.System.LoadTypeResString(typeof(Consts), "Borland.Vcl.Consts:SmkcIns"), 
                    Borland.Delphi.Units.System.LoadTypeResString(typeof(Consts), "Borland.Vcl.Consts:SmkcDel"), 
                    Borland.Delphi.Units.System.LoadTypeResString(typeof(Consts), "Borland.Vcl.Consts:SmkcShift"), 
                    Borland.Delphi.Units.System.LoadTypeResString(typeof(Consts), "Borland.Vcl.Consts:SmkcCtrl"), 
                    Borland.Delphi.Units.System.LoadTypeResString(typeof(Consts), "Borland.Vcl.Consts:SmkcAlt")};
            Borland.Vcl.Units.Menus.Checks = new uint[] {
                    0, 
                    ((uint)(8))};
            Borland.Vcl.Units.Menus.Enables = new uint[] {
                    3, 
                    0};
            Borland.Vcl.Units.Menus.Breaks = new uint[] {
                    0, 
                    ((uint)(64)), 
                    ((uint)(32))};
            Borland.Vcl.Units.Menus.Separators = new uint[] {
                    0, 
                    ((uint)(2048))};
            Borland.Vcl.Units.Menus.MenuPartStates = new uint[] {
                    3, 
                    1};
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Types).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Windows).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(SysUtils).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Classes).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Contnrs).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Messages).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Graphics).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ImgList).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ActnList).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Variants).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(WinUtils).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(StrUtils).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Controls).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Forms).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Consts).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Themes).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(UxTheme).TypeHandle);
            Initialize();
        }
        
        /// <summary>
        /// Finds the VCL window under Pos and returns the control inside it at that point, or the
        /// window itself when no child is there; returns null when no VCL window is found.
        /// </summary>
        internal static TControl FindPopupControl([System.Runtime.InteropServices.In()] TPoint Pos)
        {
            TControl Result;
            TWinControl Wnd;
            Result = null;
            Wnd = Controls.FindVCLWindow(Pos);
            if (Wnd != null)
            {
                Result = Wnd.ControlAtPos(Pos, false, false, false);
                if (Result == null)
                {
                    Result = Wnd;
                }
            }

            return Result;
        }
        
        /// <summary>
        /// Central place that raises menu errors as EMenuError with the given text.
        /// </summary>
        internal static void Error([System.Runtime.InteropServices.In()] string Value)
        {
            throw new EMenuError(Value);
        }
        
        /// <summary>
        /// Packs a key and modifiers into a shortcut, or returns 0 when the key does not fit in one
        /// byte. For example, Key 83 with ssCtrl gives 83 + 16384 = 16467.
        /// </summary>
        public static TShortCut ShortCut(ushort Key, TShiftState Shift)
        {
            TShortCut Result;
            Result = ((TShortCut)(0));
            if (((byte)((Key >> 8))) == 0)
            {
                Result = ((TShortCut)(Key));
                if ((Shift & TShiftState.ssShift) != 0)
                {
                    Result = ((TShortCut)(((ushort)((((ushort)(Result)) + 8192)))));
                }

                if ((Shift & TShiftState.ssCtrl) != 0)
                {
                    Result = ((TShortCut)(((ushort)((((ushort)(Result)) + 16384)))));
                }

                if ((Shift & TShiftState.ssAlt) != 0)
                {
                    Result = ((TShortCut)(((ushort)((((ushort)(Result)) + 32768)))));
                }

            }

            return Result;
        }
        
        /// <summary>
        /// Fallback name for keys that ShortCutToText has no table entry for; returns an empty
        /// string when the key has no scan code.
        /// </summary>
        internal static string GetSpecialName(TShortCut ShortCut)
        {
            string Result;
            int ScanCode;
            System.Text.StringBuilder KeyName;
            Result = "";
            // MapVirtualKey with mode 0 turns the virtual key into a scan code, and the shift by
            // 16 places it where GetKeyNameText expects it.
            ScanCode = ((int)(((int)(Windows.MapVirtualKey(((byte)(((ushort)(ShortCut)))), 0)))) << 16);
            if (ScanCode != 0)
            {
                KeyName = new System.Text.StringBuilder(256);
                // Writes at most 256 characters into the buffer.
                Windows.GetKeyNameText(ScanCode, KeyName, KeyName.Capacity);
                Result = KeyName.ToString();
            }

            return Result;
        }
        
        /// <summary>
        /// Builds display text as modifier prefixes in the order Shift, Ctrl, Alt, followed by the
        /// key name. For example, 16467 has low byte 83, giving "S", plus the 16384 bit, so the
        /// result is MenuKeyCaps[16] followed by "S". When no key name is found, the result is
        /// empty even if modifier bits are set.
        /// </summary>
        public static string ShortCutToText(TShortCut ShortCut)
        {
            string Result;
            string Name;
            Name = "";
            // Only the low byte selects the key; the modifier bits are handled after the switch.
            switch (((byte)(((ushort)(ShortCut)))))
            {
                case 8:
                case 9:
                {
                    // 8 maps to position 0 (BkSp) and 9 to position 1 (Tab).
                    Name = MenuKeyCaps[((byte)((0 + (((byte)(((ushort)(ShortCut)))) - 8))))];
                    break;
                }
                case 13:
                {
                    Name = MenuKeyCaps[3];
                    break;
                }
                case 27:
                {
                    Name = MenuKeyCaps[2];
                    break;
                }
                case 32:
                case 33:
                case 34:
                case 35:
                case 36:
                case 37:
                case 38:
                case 39:
                case 40:
                {
                    // Key codes 32 to 40 map in order to MenuKeyCaps positions 4 to 12.
                    Name = MenuKeyCaps[((byte)((4 + (((byte)(((ushort)(ShortCut)))) - 32))))];
                    break;
                }
                case 45:
                case 46:
                {
                    // 45 maps to position 13 (Ins) and 46 to position 14 (Del).
                    Name = MenuKeyCaps[((byte)((13 + (((byte)(((ushort)(ShortCut)))) - 45))))];
                    break;
                }
                case 48:
                case 49:
                case 50:
                case 51:
                case 52:
                case 53:
                case 54:
                case 55:
                case 56:
                case 57:
                {
                    // Key codes 48 to 57 are already the characters '0' to '9', so the
                    // subtract-then-add leaves the code unchanged.
                    Name = Borland.Delphi.Units.System.CharToString(((char)((((((byte)(((ushort)(ShortCut)))) - 48) 
                                        + 48)))));
                    break;
                }
                case 65:
                case 66:
                case 67:
                case 68:
                case 69:
                case 70:
                case 71:
                case 72:
                case 73:
                case 74:
                case 75:
                case 76:
                case 77:
                case 78:
                case 79:
                case 80:
                case 81:
                case 82:
                case 83:
                case 84:
                case 85:
                case 86:
                case 87:
                case 88:
                case 89:
                case 90:
                {
                    Name = Borland.Delphi.Units.System.CharToString(((char)((((((byte)(((ushort)(ShortCut)))) - 65) 
                                        + 65)))));
                    break;
                }
                case 96:
                case 97:
                case 98:
                case 99:
                case 100:
                case 101:
                case 102:
                case 103:
                case 104:
                case 105:
                {
                    // Key codes 96 to 105 become '0' to '9' by subtracting 96 and adding 48; for
                    // example, 101 gives '5'.
                    Name = Borland.Delphi.Units.System.CharToString(((char)((((((byte)(((ushort)(ShortCut)))) - 96) 
                                        + 48)))));
                    break;
                }
                case 112:
                case 113:
                case 114:
                case 115:
                case 116:
                case 117:
                case 118:
                case 119:
                case 120:
                case 121:
                case 122:
                case 123:
                case 124:
                case 125:
                case 126:
                case 127:
                case 128:
                case 129:
                case 130:
                case 131:
                case 132:
                case 133:
                case 134:
                case 135:
                {
                    // Key codes 112 to 135 give F1 to F24; for example, 112 - 111 = 1, so the text
                    // is "F1".
                    Name = ("F" 
                                + (((byte)(((ushort)(ShortCut)))) - 111));
                    break;
                }
                default:
                {
                    // Every other key code is named by Windows through GetSpecialName, so its text
                    // depends on the keyboard layout.
                    Name = GetSpecialName(ShortCut);
                    break;
                }
            }

            if (Borland.Delphi.Units.System.CompareStrings(Name, "") != 0)
            {
                Result = "";
                if ((((ushort)(ShortCut)) & 8192) != 0)
                {
                    Result = (Result + MenuKeyCaps[15]);
                }

                if ((((ushort)(ShortCut)) & 16384) != 0)
                {
                    Result = (Result + MenuKeyCaps[16]);
                }

                if ((((ushort)(ShortCut)) & 32768) != 0)
                {
                    Result = (Result + MenuKeyCaps[17]);
                }

                Result = (Result + Name);
            }

            else
            {
                Result = "";
            }

            return Result;
        }
        
        /// <summary>
        /// When Text starts with Front, removes that prefix from Text and returns true; otherwise
        /// leaves Text unchanged and returns false. A null string counts as length 0.
        /// </summary>
        internal static bool StripFront(ref string Text, [System.Runtime.InteropServices.In()] string Front)
        {
            bool Result;
            string pi;
            Result = false;
            pi = Text;
            if ((((pi == null) ? 0 : pi.Length) >= ((Front == null) ? 0 : Front.Length)) 
                        && StrUtils.StartsText(Front, Text))
            {
                Result = true;
                // DeleteString is 1-based, so this removes the first Front.Length characters.
                Borland.Delphi.Units.System.DeleteString(ref Text, 1, (Front == null) ? 0 : Front.Length);
            }

            return Result;
        }
        
        /// <summary>
        /// Parses text produced by ShortCutToText back into a shortcut; returns 0 for empty or
        /// unrecognized text. For example, "^S" strips "^" to set 16384, then "S" matches key 83,
        /// so the result is 16467.
        /// </summary>
        public static TShortCut TextToShortCut(string Text)
        {
            TShortCut Result;
            int I;
            TShortCut Shift;
            TShortCut Key;
            string KeyText;
            Result = ((TShortCut)(0));
            Shift = ((TShortCut)(0));
            // Strips modifier prefixes repeatedly and in any order until none matches; the same
            // modifier may appear more than once, and its bit is simply set again.
            for (; ; )
            {
                if (StripFront(ref Text, MenuKeyCaps[15]))
                {
                    Shift = (Shift | ((TShortCut)(8192)));
                }

                else
                {
                    // "^" is accepted as an alternative Ctrl prefix to MenuKeyCaps[16].
                    if (StripFront(ref Text, "^"))
                    {
                        Shift = (Shift | ((TShortCut)(16384)));
                    }

                    else
                    {
                        if (StripFront(ref Text, MenuKeyCaps[16]))
                        {
                            Shift = (Shift | ((TShortCut)(16384)));
                        }

                        else
                        {
                            if (StripFront(ref Text, MenuKeyCaps[17]))
                            {
                                Shift = (Shift | ((TShortCut)(32768)));
                            }

                            else
                            {
                                break;
                            }

                        }

                    }

                }

            }

            // If only modifier prefixes were present, the text is now empty and the result stays
            // 0.
            if (Borland.Delphi.Units.System.CompareStrings(Text, "") != 0)
            {
                Key = ((TShortCut)(8));
                // Tries each key code from 8 up to but not including 598, rendering each one
                // without modifiers and comparing it with the remaining text through
                // WideCompareText; the first match wins.
                do
                {
                    KeyText = ShortCutToText(Key);
                    I = SysUtils.WideCompareText(Text, KeyText);
                    if (I == 0)
                    {
                        Result = (Key | Shift);
                        break;
                    }

                    Key = ((TShortCut)(((ushort)((((ushort)(Key)) + 1)))));
                }
                while (Key != ((TShortCut)(598)));

            }

            return Result;
        }
        
        /// <summary>
        /// Reserves the lowest free id in CommandPool and returns it; the bit stays set, so later
        /// calls never hand out the same id.
        /// </summary>
        internal static ushort UniqueCommand()
        {
            ushort Result;
            Result = ((ushort)(CommandPool.OpenBit()));
            CommandPool[Result] = true;
            return Result;
        }
        
        internal static bool IterateGroup([System.Runtime.InteropServices.In()] ref IteratorState f, ref int I, 
                TMenuItem MenuItem, TIterator AFunc)
        {
            TMenuItem Item;
            bool Result;
            Result = false;
            if (MenuItem != null)
            {
                for (; ((Result == false) && (I < MenuItem.Count)); )
                {
                    Item = MenuItem[I];
                    if (((uint)(Item.GroupIndex)) > ((uint)(f.IIndex)))
                    {
                        break;
                    }

                    Result = f.Func(Item);
                    I = (I + 1);
                }

            }

            return Result;
        }
        
        /// <summary>
        /// Visits items of two menus in ascending GroupIndex order, one group at a time, stopping
        /// when Func returns true. Each round takes the group with the lower current index; on a
        /// tie Menu1's group is used and Menu2's items with that index are skipped. For example,
        /// with Menu1 groups [0,2] and Menu2 groups [1,2], the rounds visit Menu1 group 0, then
        /// Menu2 group 1, then Menu1 group 2.
        /// </summary>
        internal static void IterateMenus(TIterator Func, TMenuItem Menu1, TMenuItem Menu2)
        {
            int I;
            int J;
            int Count1;
            int Count2;
            IteratorState f;
            byte GroupIndex2;
            bool Result;
            
            f.Func = Func;
            I = 0;
            J = 0;
            Count1 = 0;
            Count2 = 0;
            if (Menu1 != null)
            {
                Count1 = Menu1.Count;
            }

            if (Menu2 != null)
            {
                Count2 = Menu2.Count;
            }

            Result = false;
            for (; ((Result == false) && ((I < Count1) || (J < Count2))); )
            {
                // 255 marks a menu as exhausted, so the other menu's group is chosen whenever it
                // has items left.
                f.IIndex = ((byte)(255));
                GroupIndex2 = ((byte)(255));
                if (I < Count1)
                {
                    f.IIndex = Menu1[I].GroupIndex;
                }

                if (J < Count2)
                {
                    GroupIndex2 = Menu2[J].GroupIndex;
                }

                if (((uint)(f.IIndex)) <= ((uint)(GroupIndex2)))
                {
                    Result = IterateGroup(ref f, ref I, Menu1, f.Func);
                }

                else
                {
                    f.IIndex = GroupIndex2;
                    Result = IterateGroup(ref f, ref J, Menu2, f.Func);
                }

                // Skips every item in both menus at or below the group just handled, which is how
                // the losing side of a tie is dropped.
                while (((I < Count1) 
                            && (((uint)(Menu1[I].GroupIndex)) <= ((uint)(f.IIndex)))))
                {
                    I = (I + 1);
                }

                while (((J < Count2) 
                            && (((uint)(Menu2[J].GroupIndex)) <= ((uint)(f.IIndex)))))
                {
                    J = (J + 1);
                }

            }

        }
        
        /// <summary>
        /// Draws a menu caption through the theme API with DrawThemeTextEx, using the canvas font
        /// color and bold text for the default item. Right-to-left menus add extra format flags
        /// before drawing.
        /// </summary>
        internal static unsafe void DoDrawVistaText(TMenuItem MenuItem, TCanvas ACanvas, [System.Runtime.InteropServices.In()] string ACaption, 
                ref TRect Rect, bool Selected, int Flags)
        {
            DTTOPTS opts;
            uint color;
            string Caption2;
            TMenu FMenu;
            
            opts = new DTTOPTS();
            // The theme API reads dwSize to know the structure layout, so it must be set before
            // the call.
            opts.dwSize = ((uint)(sizeof(DTTOPTS)));
            opts.dwFlags = 8193;
            if ((Flags & 1024) == 1024)
            {
                opts.dwFlags = (opts.dwFlags | 512);
            }

            // MenuPartStates[1] is used for enabled items and MenuPartStates[0] for disabled ones,
            // and the same state is passed to the draw call below.
            UxTheme.GetThemeColor(Themes.ThemeServices()[TThemedElement.teMenu], 14, ((int)(MenuPartStates[MenuItem.Enabled ? 1 : 0])), 3803, out color);
            opts.crText = ((uint)(Graphics.ColorToRGB(ACanvas.Font.Color)));
            FMenu = MenuItem.GetParentMenu();
            if ((FMenu != null) && FMenu.IsRightToLeft())
            {
                if ((Flags & 0) == 0)
                {
                    Flags = ((Flags 
                                & -1) 
                                | 2);
                }

                else
                {
                    if ((Flags & 2) == 2)
                    {
                        Flags = (Flags 
                                    & (-3 
                                        | 0));
                    }

                }

                Flags = (Flags | 131072);
            }

            Caption2 = ACaption;
            // When flag 1024 is set, a caption that is empty or only "&" gets a trailing space
            // before drawing.
            if ((Flags & 1024) != 0)
            {
                if (((Borland.Delphi.Units.System.CompareStrings(Caption2, "") == 0) 
                            || ((Caption2 != null) && ((((ushort)(Caption2[0])) 
                                    == ((byte)(38))) && ((Caption2.Length == 1) || (((ushort)(Caption2[1])) == 0))))))
                {
                    Caption2 = (Caption2 + " ");
                }

            }

            // A clear brush means the text is drawn without filling its background.
            ACanvas.Brush.Style = TBrushStyle.bsClear;
            if (MenuItem.Default)
            {
                ACanvas.Font.Style = (ACanvas.Font.Style | TFontStyles.fsBold);
            }

            UxTheme.DrawThemeTextEx(Themes.ThemeServices()[TThemedElement.teMenu], ACanvas.Handle, 
                    14, ((int)(MenuPartStates[MenuItem.Enabled ? 1 : 0])), Caption2, (Caption2 == null) ? 0 : Caption2.Length, ((uint)(Flags)), ref Rect, ref opts);
        }
        
        /// <summary>
        /// Used both directly and as the iterator callback, so it recurses through the merged menu
        /// and the item's own subitems, then reports the change on MenuItem. It always returns
        /// false, so IterateMenus never stops early.
        /// </summary>
        internal static bool UpdateItem(TMenuItem MenuItem)
        {
            bool Result;
            Result = false;
            IterateMenus(new TIterator(UpdateItem), MenuItem.FMerged, MenuItem);
            MenuItem.SubItemChanged(MenuItem, MenuItem, true);
            return Result;
        }
        
        /// <summary>
        /// Builds a shortcut from a key message: the low byte of CharCode is the key, the key
        /// states checked with 16 and 17 add the Shift and Ctrl bits, and bit 29 of KeyData adds
        /// the Alt bit. A zero key yields 0 with no modifiers.
        /// </summary>
        public static TShortCut ShortCutFromMessage(TWMKey Message)
        {
            TShortCut Result;
            Result = ((TShortCut)(((byte)(Message.CharCode))));
            if (((ushort)(Result)) != 0)
            {
                if (Windows.GetKeyState(16) < 0)
                {
                    Result = ((TShortCut)(((ushort)((((ushort)(Result)) + 8192)))));
                }

                if (Windows.GetKeyState(17) < 0)
                {
                    Result = ((TShortCut)(((ushort)((((ushort)(Result)) + 16384)))));
                }

                if ((Borland.Vcl.THandleHelper.op_BitwiseAnd(Message.KeyData, (((int)(1)) 
                                    << 29)) != 0))
                {
                    Result = ((TShortCut)(((ushort)((((ushort)(Result)) + 32768)))));
                }

            }

            return Result;
        }
        
        /// <summary>
        /// Returns true when both arrays have the same length and the same bytes; null is treated
        /// as length 0, so null and an empty array compare equal.
        /// </summary>
        internal static bool ImageEqual([System.Runtime.InteropServices.In()] byte[] OldImage, [System.Runtime.InteropServices.In()] byte[] NewImage)
        {
            int I;
            bool Result;
            Result = false;
            if (((OldImage == null ? 0 : OldImage.Length) 
                        - 1) == ((NewImage == null ? 0 : NewImage.Length) 
                        - 1))
            {
                for (I = 0; (I <= ((OldImage == null ? 0 : OldImage.Length) 
                            - 1)); I++)
                {
                    if (OldImage[I] != NewImage[I])
                    {
                        return Result;
                    }

                }

                Result = true;
            }

            return Result;
        }
        
        /// <summary>
        /// Creates an ownerless item whose caption is "-".
        /// </summary>
        public static TMenuItem NewLine()
        {
            TMenuItem Result;
            Result = new TMenuItem(null);
            Result.Caption = "-";
            return Result;
        }
        
        /// <summary>
        /// Sets canvas colors for the item's state and then delegates drawing to AdvancedDrawItem,
        /// telling it whether the item belongs to a main menu.
        /// </summary>
        public static void DrawMenuItem(TMenuItem MenuItem, TCanvas ACanvas, TRect ARect, 
                TOwnerDrawState State)
        {
            TMainMenu MM;
            bool BaseOnMM;
            
            // BaseOnMM is false only for Windows 4.0 and earlier; for example, 4.0 gives false,
            // while 4.10 or 5.x gives true.
            if ((SysUtils.Win32MajorVersion <= 4) && ((SysUtils.Win32MajorVersion != 4) 
                        || (SysUtils.Win32MinorVersion <= 0)))
            {
                BaseOnMM = false;
            }

            else
            {
                BaseOnMM = true;
            }

            MM = (TMainMenu)(MenuItem.GetParentComponent() as TMainMenu);
            // Selected items get the first color pair when they are in a popup menu or when
            // BaseOnMM is false; selected main-menu items on newer systems fall through to the
            // inactive or normal colors.
            if ((((State & TOwnerDrawState.odSelected) != 0)
                        && ((MM == null) || ((MM != null) && !BaseOnMM))))
            {
                ACanvas.Brush.Color = ((TColor)(-16777203));
                ACanvas.Font.Color = ((TColor)(-16777202));
            }

            else
            {
                if ((BaseOnMM && ((State & TOwnerDrawState.odInactive) != 0)))
                {
                    ACanvas.Brush.Color = ((TColor)(-16777212));
                    ACanvas.Font.Color = ((TColor)(-16777199));
                }

                else
                {
                    ACanvas.Brush.Color = ((TColor)(-16777212));
                    ACanvas.Font.Color = ((TColor)(-16777209));
                }

            }

            MenuItem.AdvancedDrawItem(ACanvas, ARect, State, MM != null);
        }
        
        /// <summary>
        /// Removes '&amp;' markers from a caption. Deleting a '&amp;' shifts the next character
        /// into place and the index still advances past it, so "&amp;&amp;" becomes a single
        /// "&amp;".
        /// </summary>
        public static string StripHotkey([System.Runtime.InteropServices.In()] string Text)
        {
            string Result;
            int I;
            
            Result = Text;
            I = 1;
            while (I <= ((Result == null) 
                            ? 0 : Result.Length))
            {
                if (((char)(Result[I - 1])) == '&')
                {
                    // On Far East locales, a marker written as "(&X)" is removed whole,
                    // parentheses included; for example, "File(&F)" becomes "File".
                    if (SysUtils.SysLocale.FarEast 
                                && (I > 1) 
                                && ((((Result == null) ? 0 : Result.Length) - I) >= 2) 
                                && (((ushort)(Result[(I - 1) - 1])) == ((byte)(40))) 
                                && (((ushort)(Result[(I + 2) - 1])) == ((byte)(41))))
                    {
                        Borland.Delphi.Units.System.DeleteString(ref Result, I - 1, 4);
                    }

                    else
                    {
                        Borland.Delphi.Units.System.DeleteString(ref Result, I, 1);
                    }

                }

                I = (I + 1);
            }

            return Result;
        }
        
        /// <summary>
        /// Returns the character after the last '&amp;' marker, as a one-character string, or an
        /// empty string when none is found. A doubled "&amp;&amp;" is skipped as a pair, so
        /// "&amp;File" gives "F" while "A&amp;&amp;B" gives "".
        /// </summary>
        public static string GetHotkey([System.Runtime.InteropServices.In()] string Text)
        {
            int I;
            int J;
            string Result;
            
            Result = "";
            I = 1;
            J = ((Text == null) 
                        ? 0 : Text.Length);
            if (I <= J)
            {
                do
                {
                    // A '&' in the last position has no following character and is ignored.
                    if ((((ushort)(Text[I - 1])) == 38) && (((J - I - 1) + 1) >= 1))
                    {
                        I = (I + 1);
                        
                        if (((ushort)((((ushort)(Text[I - 1])) - 38))) != 0)
                        {
                            Result = Borland.Delphi.Units.System.CharToString(((char)(Text[I - 1])));
                        }

                    }

                    I = (I + 1);
                }
                while (I <= J);
            }

            return Result;
        }
        
        /// <summary>
        /// Two captions match when they are equal after StripHotkey, compared through
        /// WideCompareText, so "&amp;File" and "File" compare as the same caption.
        /// </summary>
        public static bool SameCaption([System.Runtime.InteropServices.In()] string Text1, [System.Runtime.InteropServices.In()] string Text2)
        {
            bool Result;
            string t1;
            string t2;
            
            t1 = StripHotkey(Text1);
            t2 = StripHotkey(Text2);
            Result = SysUtils.WideCompareText(t1, t2) == 0;
            return Result;
        }
        
        /// <summary>
        /// Called at the end of the static constructor; CommandPool, PopupList and ShortCutItems
        /// stay null until it runs.
        /// </summary>
        public static void Initialize()
        {
            Classes.RegisterClass(TMenuItem.MenuItemClass.Instance);
            Borland.Vcl.Units.Menus.CommandPool = new TBits();
            Borland.Vcl.Units.Menus.PopupList = new TPopupList();
            Borland.Vcl.Units.Menus.ShortCutItems = new TMenuItemStack();
        }
        
        /// <summary>
        /// Nested holder that declares one private static field for each of the listed menu types.
        /// </summary>
        private static class MenusTypeRefs
        {
            
            private static EMenuError EMenuError;
            
            private static TMenuBreak TMenuBreak;
            
            private static TMenuChangeEvent TMenuChangeEvent;
            
            private static TMenuDrawItemEvent TMenuDrawItemEvent;
            
            private static TAdvancedMenuDrawItemEvent TAdvancedMenuDrawItemEvent;
            
            private static TMenuMeasureItemEvent TMenuMeasureItemEvent;
            
            private static TMenuItemAutoFlag TMenuItemAutoFlag;
            
            private static TMenuAutoFlag TMenuAutoFlag;
            
            private static TMenuActionLink TMenuActionLink;
            
            private static TMenuHandle TMenuHandle;
            
            private static TMenuItemEnumerator TMenuItemEnumerator;
            
            private static IMenuItem IMenuItem;
            
            private static TMenuItem TMenuItem;
            
            private static TFindItemKind TFindItemKind;
            
            private static TMenu TMenu;
            
            private static TMainMenu TMainMenu;
            
            private static TPopupAlignment TPopupAlignment;
            
            private static TTrackButton TTrackButton;
            
            private static TMenuAnimations TMenuAnimations;
            
            private static TMenuAnimation TMenuAnimation;
            
            private static TPopupMenu TPopupMenu;
            
            private static TPopupList TPopupList;
            
            private static TMenuItemStack TMenuItemStack;
        }
    }
}
