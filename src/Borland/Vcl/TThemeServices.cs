// Borland Delphi Runtime Library
// Borland.Vcl.Themes

#pragma warning disable 109

using System;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl.Units;

namespace Borland.Vcl
{

#region Classes

  /// <summary>
  /// Wraps the UxTheme visual-styles API in one object that caches a theme handle for each control
  /// element, converts detailed element values into the part and state numbers the API expects, and
  /// forwards drawing, colour and transparency queries. The constructor loads the theme library,
  /// checks whether comctl32 is version 6 or later, and reads whether themes are in use;
  /// ThemesEnabled is true only when all three checks pass. Every drawing method gets its handle
  /// through the Theme indexer, which opens handles in FThemeData on first use through GetTheme.
  /// UnloadThemeData closes those handles, and both UpdateThemes and Dispose call it. Drawing
  /// normally starts with a GetElementDetails overload, and the details it returns are then passed
  /// to DrawElement, DrawText, DrawEdge or another method. ApplyThemeChange drops the cached
  /// handles and re-reads the theme setting before it raises OnThemeChange, so handlers that draw
  /// will reopen handles for the new theme.
  /// </summary>
  [Borland.Delphi.TUnitName("Borland.Vcl.Themes")]
  public class TThemeServices : System.IDisposable
  {
    /// <summary>
    /// Set once by the constructor from the comctl32 file version and never changed afterwards. It
    /// is one of the three conditions that GetThemesEnabled combines.
    /// </summary>
    internal bool FNewComCtrls;
    /// <summary>
    /// Result of UxTheme.InitThemeLibrary, read once at construction. ThemesAvailable returns it
    /// unchanged, so it does not follow later theme switches the way FUseThemes does.
    /// </summary>
    internal bool FThemesAvailable;
    /// <summary>
    /// Refreshed by every UpdateThemes call. GetTheme opens new handles only while this is true,
    /// and UpdateThemes unloads cached handles only when this was true before the refresh.
    /// </summary>
    internal bool FUseThemes;
    /// <summary>
    /// Holds at most one handler. The add accessor replaces whatever was stored before, and
    /// DoOnThemeChange invokes whatever is stored.
    /// </summary>
    internal TNotifyEvent FOnThemeChange;
    /// <summary>
    /// Set by the first Dispose call so that later calls return at once and never close handles a
    /// second time.
    /// </summary>
    protected internal bool Disposed_;
    /// <summary>
    /// One slot for each TThemedElement, indexed by the element's integer value; IntPtr.Zero marks
    /// a slot with no open handle. The array has 24 slots, so an element value of 24 or more raises
    /// IndexOutOfRangeException in GetTheme. UnloadThemeData also stops at this length.
    /// </summary>
    internal IntPtr[] FThemeData = new IntPtr[24];
    /// <summary>
    /// The Assert for unmanaged code lets the native theme calls below run even when callers higher
    /// up the stack lack that code access permission. FUseThemes is still false when UpdateThemes
    /// runs here, so that call only reads the setting and unloads nothing.
    /// </summary>
    [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Assert, UnmanagedCode=true)]
    public TThemeServices()
    {
      FThemesAvailable = UxTheme.InitThemeLibrary();
      // The comparison treats the 32-bit file version as having the major number in the high 16
      // bits. 6 << 16 is 393216, so version 5.82 packs to 327762 and fails the test, while 6.0
      // packs to exactly 393216 and passes.
      FNewComCtrls = Borland.Vcl.Units.SysUtils.GetFileVersion("comctl32.dll") >= unchecked((uint)(6 << 16));
      UpdateThemes();
    }

    /// <summary>
    /// Returns the cached handle for Element and opens it first when themes are in use and the slot
    /// is still empty. When OpenThemeData fails and returns zero, the slot stays zero and the next
    /// call tries again. When FUseThemes is false, nothing is opened and the cached slot is
    /// returned as is. After UpdateThemes or Dispose has unloaded the cache, that slot is
    /// IntPtr.Zero, and the UxTheme calls receive that zero handle.
    /// </summary>
    [return: THandle()]
    internal IntPtr GetTheme(TThemedElement Element)
    {
      IntPtr result;
      if (FUseThemes && FThemeData[unchecked((int)(Element))].Equals(IntPtr.Zero))
      {
        // The handle is opened with no window (IntPtr.Zero). It is therefore shared by every
        // control drawn through this object rather than tied to one window. The class list string
        // comes from Themes.ThemeDataNames for the element.
        FThemeData[unchecked((int)(Element))] = UxTheme.OpenThemeData(IntPtr.Zero, Borland.Vcl.Units.Themes.ThemeDataNames(Element));
      }
      result = FThemeData[unchecked((int)(Element))];
      return result;
    }

    /// <summary>
    /// Backs ThemesEnabled. All three flags must be true: for example, themes in use on a comctl32
    /// whose major version is 5 yields false even though FThemesAvailable and FUseThemes are both
    /// true.
    /// </summary>
    internal bool GetThemesEnabled()
    {
      bool result;
      result = FThemesAvailable && FUseThemes && FNewComCtrls;
      return result;
    }

    /// <summary>
    /// Closes every cached theme handle once; any later call does nothing. Being virtual, it can be
    /// extended by subclasses, which then need to keep the Disposed_ check to stay idempotent.
    /// </summary>
    public virtual void Dispose()
    {
      if (!(this.Disposed_))
      {
        // Handles are closed before the flag is set, so an exception from CloseThemeData leaves
        // Disposed_ false and a later Dispose retries the remaining slots.
        UnloadThemeData();
        System.GC.SuppressFinalize(this);
        Disposed_ = true;
      }
    }

    /// <summary>
    /// Invokes the stored handler with this object as the sender. When no handler is stored, it
    /// does nothing. ApplyThemeChange calls it only after the cached state has been refreshed.
    /// </summary>
    protected internal virtual void DoOnThemeChange()
    {
      if (FOnThemeChange != null)
      {
        FOnThemeChange((System.Object) (this));
      }
    }

    /// <summary>
    /// Walks every element slot, closes each handle that is open and zeroes its slot. The next
    /// GetTheme for that element then opens a fresh handle instead of returning a closed one.
    /// </summary>
    protected internal void UnloadThemeData()
    {
      TThemedElement TE = TThemedElement.teButton;
      // The do-while runs its body at least once and stops when the counter equals
      // FThemeData.Length (24). It therefore assumes the element values run contiguously from
      // teButton up to 23.
      do {
        if (!(FThemeData[unchecked((int)(TE))].Equals(IntPtr.Zero)))
        {
          UxTheme.CloseThemeData(FThemeData[unchecked((int)(TE))]);
          // Zeroing the slot is what makes GetTheme treat the element as not yet opened; a closed
          // but non-zero handle would otherwise be handed back to drawing calls.
          FThemeData[unchecked((int)(TE))] = IntPtr.Zero;
        }
        // Enum plus int yields the next enum value; it is cast back so the loop condition can
        // compare its integer form with the array length.
        TE = (TThemedElement)(TE + 1);
      } while (!(unchecked((int)(TE)) == FThemeData.Length));
    }

    /// <summary>
    /// Call after the system theme or visual-style setting changes. UpdateThemes runs first,
    /// closing the old handles and re-reading FUseThemes, so any handler that draws during
    /// OnThemeChange reopens handles against the new theme.
    /// </summary>
    public void ApplyThemeChange()
    {
      UpdateThemes();
      DoOnThemeChange();
    }

    /// <summary>
    /// Reinterprets the TColor bits as an unsigned value without resolving system colours. A value
    /// with the top bit set comes back unchanged, e.g. 0x8000000F returns 2147483663.
    /// </summary>
    public uint ColorToRGB(TColor Color)
    {
      uint result;
      result = unchecked((uint)(Color));
      return result;
    }

    /// <summary>
    /// Asks the theme for the area inside the element's border for the given bounds, using the part
    /// and state from Details. The handle comes through the indexer and so may be opened by this
    /// call.
    /// </summary>
    public TRect ContentRect([THandle()] IntPtr DC, TThemedElementDetails Details, TRect BoundingRect)
    {
      TRect result;
      UxTheme.GetThemeBackgroundContentRect(this[Details.Element], DC, Details.Part, Details.State, BoundingRect, out result);
      return result;
    }

    /// <summary>
    /// Draws a themed edge without returning the content rectangle; the final IntPtr.Zero stands in
    /// for the optional output pointer.
    /// </summary>
    public void DrawEdge([THandle()] IntPtr DC, TThemedElementDetails Details, [In()] TRect R, uint Edge, uint Flags)
    {
      UxTheme.DrawThemeEdge(this[Details.Element], DC, Details.Part, Details.State, R, Edge, Flags, IntPtr.Zero);
    }

    /// <summary>
    /// Draws the element background into R with no clip rectangle, passed as IntPtr.Zero. The
    /// overloads taking ClipRect limit the drawing instead.
    /// </summary>
    public void DrawElement([THandle()] IntPtr DC, TThemedElementDetails Details, [In()] TRect R)
    {
      UxTheme.DrawThemeBackground(this[Details.Element], DC, Details.Part, Details.State, R, IntPtr.Zero);
    }

    /// <summary>
    /// Draws image Index from the image list himl, using the element's part and state to pick the
    /// themed icon effect.
    /// </summary>
    public void DrawIcon([THandle()] IntPtr DC, TThemedElementDetails Details, [In()] TRect R, [THandle()] IntPtr himl, int Index)
    {
      UxTheme.DrawThemeIcon(this[Details.Element], DC, Details.Part, Details.State, R, himl, Index);
    }

    /// <summary>
    /// The text length is taken from S, and a null string is passed with length 0. Flags and Flags2
    /// are forwarded unchanged, and R is the last argument to DrawThemeText.
    /// </summary>
    public void DrawText([THandle()] IntPtr DC, TThemedElementDetails Details, [In()] String S, TRect R, uint Flags, uint Flags2)
    {
      UxTheme.DrawThemeText(this[Details.Element], DC, Details.Part, Details.State, S, S != null ? S.Length : 0, Flags, Flags2, R);
    }

    /// <summary>
    /// Returns the same bit-for-bit conversion as the one-argument overload.
    /// </summary>
    public uint ColorToRGB(TColor Color, IntPtr Details)
    {
      uint result;
      result = unchecked((uint)(Color));
      return result;
    }

    /// <summary>
    /// Resolves system colours through the element's theme, so the colour can differ from the
    /// classic system colour. Ordinary colours pass through unchanged. For example, 0x000000FF has
    /// a clear top bit and returns 255, while 0x8000000F has it set and asks the theme for system
    /// colour index 15.
    /// </summary>
    public uint ColorToRGB(TColor Color, TThemedElementDetails Details)
    {
      uint result;
      // -2147483648 is 0x80000000, the top bit; a TColor with that bit set names a system colour
      // index rather than an RGB value.
      if ((Color & unchecked((TColor)(-2147483648))) == 0)
      {
        result = unchecked((uint)(Color));
      }
      else
      {
        // Masking with 0x7FFFFFFF strips the top bit and leaves the index, e.g. 0x8000000F &
        // 0x7FFFFFFF = 15.
        result = UxTheme.GetThemeSysColor(this[Details.Element], unchecked((int)(Color)) & 0x7FFFFFFF);
      }
      return result;
    }

    /// <summary>
    /// Draws the edge and also returns, through ContentRect, the area left inside it. That area can
    /// be used to position content without a separate ContentRect call.
    /// </summary>
    public void DrawEdge([THandle()] IntPtr DC, TThemedElementDetails Details, [In()] TRect R, uint Edge, uint Flags, out TRect ContentRect)
    {
      UxTheme.DrawThemeEdge(this[Details.Element], DC, Details.Part, Details.State, R, Edge, Flags, out ContentRect);
    }

    /// <summary>
    /// Clips drawing to ClipRect, so only the part of R that lies inside it is painted.
    /// </summary>
    public void DrawElement([THandle()] IntPtr DC, TThemedElementDetails Details, [In()] TRect R, TRect ClipRect)
    {
      UxTheme.DrawThemeBackground(this[Details.Element], DC, Details.Part, Details.State, R, ClipRect);
    }

    /// <summary>
    /// Passes a raw clip pointer through unchanged, so callers can pass IntPtr.Zero for no
    /// clipping, which is the same as the three-argument overload.
    /// </summary>
    public void DrawElement([THandle()] IntPtr DC, TThemedElementDetails Details, [In()] TRect R, IntPtr ClipRect)
    {
      UxTheme.DrawThemeBackground(this[Details.Element], DC, Details.Part, Details.State, R, ClipRect);
    }

    public void DrawParentBackground([THandle()] IntPtr Window, [THandle()] IntPtr Target, IntPtr Details, bool OnlyIfTransparent)
    {
      UxTheme.DrawThemeParentBackground(Window, Target, IntPtr.Zero);
    }

    /// <summary>
    /// Paints the parent window's background behind Window onto Target, so a partially transparent
    /// element can then be drawn over it. With OnlyIfTransparent set, the parent paint happens only
    /// when the theme reports transparent regions for this part and state.
    /// </summary>
    public void DrawParentBackground([THandle()] IntPtr Window, [THandle()] IntPtr Target, TThemedElementDetails Details, bool OnlyIfTransparent)
    {
      // The || short-circuits: when OnlyIfTransparent is false, the theme handle is not fetched
      // and the transparency query is skipped entirely.
      if (!(OnlyIfTransparent) || ((uint)(UxTheme.IsThemeBackgroundPartiallyTransparent(this[Details.Element], Details.Part, Details.State)) != 0))
      {
        UxTheme.DrawThemeParentBackground(Window, Target, IntPtr.Zero);
      }
    }

    public void DrawParentBackground([THandle()] IntPtr Window, [THandle()] IntPtr Target, IntPtr Details, bool OnlyIfTransparent, TRect Bounds)
    {
      UxTheme.DrawThemeParentBackground(Window, Target, Bounds);
    }

    /// <summary>
    /// Same test as the overload without bounds, but only the Bounds area of the parent background
    /// is painted instead of the whole of Target.
    /// </summary>
    public void DrawParentBackground([THandle()] IntPtr Window, [THandle()] IntPtr Target, TThemedElementDetails Details, bool OnlyIfTransparent, TRect Bounds)
    {
      if (!(OnlyIfTransparent) || ((uint)(UxTheme.IsThemeBackgroundPartiallyTransparent(this[Details.Element], Details.Part, Details.State)) != 0))
      {
        UxTheme.DrawThemeParentBackground(Window, Target, Bounds);
      }
    }

    /// <summary>
    /// All GetElementDetails overloads share one scheme. Element is fixed per overload, Part is the
    /// number of the group the value belongs to, and Base is the first value of that group. State
    /// is then the position within the group, counted from 1. Anything outside every group falls to
    /// Part 0 with the DontCare value as Base.
    /// </summary>
    public TThemedElementDetails GetElementDetails(TThemedButton Detail)
    {
      TThemedElementDetails result;
      sbyte Base;
      result.Element = TThemedElement.teButton;
      // The >= and <= tests rely on the values of each group being declared consecutively in the
      // enum. Reordering the enum would move values into the wrong part.
      if ((Detail >= TThemedButton.tbPushButtonNormal) && (Detail <= TThemedButton.tbPushButtonDefaulted))
      {
        result.Part = 1;
        Base = (sbyte)((byte)TThemedButton.tbPushButtonNormal);
      }
      else if ((Detail >= TThemedButton.tbRadioButtonUncheckedNormal) && (Detail <= TThemedButton.tbRadioButtonCheckedDisabled))
      {
        result.Part = 2;
        Base = (sbyte)((byte)TThemedButton.tbRadioButtonUncheckedNormal);
      }
      else if ((Detail >= TThemedButton.tbCheckBoxUncheckedNormal) && (Detail <= TThemedButton.tbCheckBoxMixedDisabled))
      {
        result.Part = 3;
        Base = (sbyte)((byte)TThemedButton.tbCheckBoxUncheckedNormal);
      }
      else if ((Detail >= TThemedButton.tbGroupBoxNormal) && (Detail <= TThemedButton.tbGroupBoxDisabled))
      {
        result.Part = 4;
        Base = (sbyte)((byte)TThemedButton.tbGroupBoxNormal);
      }
      else if (Detail == TThemedButton.tbUserButton)
      {
        // tbUserButton forms a group of its own, so it always yields Part 5, State 1.
        result.Part = 5;
        Base = (sbyte)((byte)TThemedButton.tbUserButton);
      }
      else
      {
        result.Part = 0;
        Base = (sbyte)((byte)TThemedButton.tbButtonDontCare);
      }
      // Subtracting Base gives the offset within the group, and adding 1 makes the first value
      // State 1. For example, tbRadioButtonUncheckedNormal gives Part 2, State 1, and a value
      // three places after tbPushButtonNormal gives Part 1, State 4. The arithmetic is done in int
      // and narrowed to sbyte, so the result is exact while the offset plus one lies in -128..127.
      result.State = (sbyte)((sbyte)((byte)Detail) - Base + 1);
      return result;
    }

    /// <summary>
    /// Clock details: only tcTimeNormal has a part of its own (Part 1, State 1); every other value
    /// falls back to Part 0, counted from tcClockDontCare.
    /// </summary>
    public TThemedElementDetails GetElementDetails(TThemedClock Detail)
    {
      TThemedElementDetails result;
      sbyte Base;
      result.Element = TThemedElement.teClock;
      if (Detail == TThemedClock.tcTimeNormal)
      {
        result.Part = 1;
        Base = (sbyte)((byte)TThemedClock.tcTimeNormal);
      }
      else
      {
        result.Part = 0;
        Base = (sbyte)((byte)TThemedClock.tcClockDontCare);
      }
      result.State = (sbyte)((sbyte)((byte)Detail) - Base + 1);
      return result;
    }

    /// <summary>
    /// Combo box details: the drop-down button values form Part 1, with State counted from
    /// tcDropDownButtonNormal. Everything else is Part 0, counted from tcComboBoxDontCare.
    /// </summary>
    public TThemedElementDetails GetElementDetails(TThemedComboBox Detail)
    {
      TThemedElementDetails result;
      sbyte Base;
      result.Element = TThemedElement.teComboBox;
      if ((Detail >= TThemedComboBox.tcDropDownButtonNormal) && (Detail <= TThemedComboBox.tcDropDownButtonDisabled))
      {
        result.Part = 1;
        Base = (sbyte)((byte)TThemedComboBox.tcDropDownButtonNormal);
      }
      else
      {
        result.Part = 0;
        Base = (sbyte)((byte)TThemedComboBox.tcComboBoxDontCare);
      }
      result.State = (sbyte)((sbyte)((byte)Detail) - Base + 1);
      return result;
    }

    /// <summary>
    /// Edit details: the text values from teEditTextNormal to teEditTextAssist share Part 1, so
    /// teEditTextAssist's State is its distance from teEditTextNormal plus one. The caret is Part 2
    /// with State 1. PaintBorder uses teEditTextNormal to draw the client-edge frame.
    /// </summary>
    public TThemedElementDetails GetElementDetails(TThemedEdit Detail)
    {
      TThemedElementDetails result;
      sbyte Base;
      result.Element = TThemedElement.teEdit;
      if ((Detail >= TThemedEdit.teEditTextNormal) && (Detail <= TThemedEdit.teEditTextAssist))
      {
        result.Part = 1;
        Base = (sbyte)((byte)TThemedEdit.teEditTextNormal);
      }
      else if (Detail == TThemedEdit.teEditCaret)
      {
        result.Part = 2;
        Base = (sbyte)((byte)TThemedEdit.teEditCaret);
      }
      else
      {
        result.Part = 0;
        Base = (sbyte)((byte)TThemedEdit.teEditDontCare);
      }
      result.State = (sbyte)((sbyte)((byte)Detail) - Base + 1);
      return result;
    }

    /// <summary>
    /// Explorer bar details map each group of the switch to one part number from 1 to 12. The pin
    /// group holds six values, so the selected pin states continue the numbering after the three
    /// plain pin states. Single-value groups such as tebNormalGroupHead always get State 1.
    /// </summary>
    public TThemedElementDetails GetElementDetails(TThemedExplorerBar Detail)
    {
      TThemedElementDetails result;
      sbyte Base;
      result.Element = TThemedElement.teExplorerBar;
      switch (Detail)
      {
        // Case labels that fall through share one part. Their State still differs, because it is
        // computed from each value's own position relative to the group's first value.
        case TThemedExplorerBar.tebHeaderBackgroundNormal:
        case TThemedExplorerBar.tebHeaderBackgroundHot:
        case TThemedExplorerBar.tebHeaderBackgroundPressed:
          result.Part = 1;
          Base = (sbyte)((byte)TThemedExplorerBar.tebHeaderBackgroundNormal);
          break;
        case TThemedExplorerBar.tebHeaderCloseNormal:
        case TThemedExplorerBar.tebHeaderCloseHot:
        case TThemedExplorerBar.tebHeaderClosePressed:
          result.Part = 2;
          Base = (sbyte)((byte)TThemedExplorerBar.tebHeaderCloseNormal);
          break;
        case TThemedExplorerBar.tebHeaderPinNormal:
        case TThemedExplorerBar.tebHeaderPinHot:
        case TThemedExplorerBar.tebHeaderPinPressed:
        case TThemedExplorerBar.tebHeaderPinSelectedNormal:
        case TThemedExplorerBar.tebHeaderPinSelectedHot:
        case TThemedExplorerBar.tebHeaderPinSelectedPressed:
          result.Part = 3;
          Base = (sbyte)((byte)TThemedExplorerBar.tebHeaderPinNormal);
          break;
        case TThemedExplorerBar.tebIEBarMenuNormal:
        case TThemedExplorerBar.tebIEBarMenuHot:
        case TThemedExplorerBar.tebIEBarMenuPressed:
          result.Part = 4;
          Base = (sbyte)((byte)TThemedExplorerBar.tebIEBarMenuNormal);
          break;
        case TThemedExplorerBar.tebNormalGroupBackground:
          result.Part = 5;
          Base = (sbyte)((byte)TThemedExplorerBar.tebNormalGroupBackground);
          break;
        case TThemedExplorerBar.tebNormalGroupCollapseNormal:
        case TThemedExplorerBar.tebNormalGroupCollapseHot:
        case TThemedExplorerBar.tebNormalGroupCollapsePressed:
          result.Part = 6;
          Base = (sbyte)((byte)TThemedExplorerBar.tebNormalGroupCollapseNormal);
          break;
        case TThemedExplorerBar.tebNormalGroupExpandNormal:
        case TThemedExplorerBar.tebNormalGroupExpandHot:
        case TThemedExplorerBar.tebNormalGroupExpandPressed:
          result.Part = 7;
          Base = (sbyte)((byte)TThemedExplorerBar.tebNormalGroupExpandNormal);
          break;
        case TThemedExplorerBar.tebNormalGroupHead:
          result.Part = 8;
          Base = (sbyte)((byte)TThemedExplorerBar.tebNormalGroupHead);
          break;
        case TThemedExplorerBar.tebSpecialGroupBackground:
          result.Part = 9;
          Base = (sbyte)((byte)TThemedExplorerBar.tebSpecialGroupBackground);
          break;
        case TThemedExplorerBar.tebSpecialGroupCollapseSpecial:
        case TThemedExplorerBar.tebSpecialGroupCollapseHot:
        case TThemedExplorerBar.tebSpecialGroupCollapsePressed:
          result.Part = 10;
          Base = (sbyte)((byte)TThemedExplorerBar.tebSpecialGroupCollapseSpecial);
          break;
        case TThemedExplorerBar.tebSpecialGroupExpandSpecial:
        case TThemedExplorerBar.tebSpecialGroupExpandHot:
        case TThemedExplorerBar.tebSpecialGroupExpandPressed:
          result.Part = 11;
          Base = (sbyte)((byte)TThemedExplorerBar.tebSpecialGroupExpandSpecial);
          break;
        case TThemedExplorerBar.tebSpecialGroupHead:
          result.Part = 12;
          Base = (sbyte)((byte)TThemedExplorerBar.tebSpecialGroupHead);
          break;
        default:
          result.Part = 0;
          Base = (sbyte)((byte)TThemedExplorerBar.tebExplorerBarDontCare);
          break;
      }
      result.State = (sbyte)((sbyte)((byte)Detail) - Base + 1);
      return result;
    }

    /// <summary>
    /// Header details use nested ifs over four consecutive ranges, covering items, left items,
    /// right items and sort arrows, which become Parts 1 to 4. For example,
    /// thHeaderSortArrowSortedDown gets State equal to its distance from thHeaderSortArrowSortedUp
    /// plus one.
    /// </summary>
    public TThemedElementDetails GetElementDetails(TThemedHeader Detail)
    {
      TThemedElementDetails result;
      sbyte Base;
      result.Element = TThemedElement.teHeader;
      if ((Detail >= TThemedHeader.thHeaderItemNormal) && (Detail <= TThemedHeader.thHeaderItemPressed))
      {
        result.Part = 1;
        Base = (sbyte)((byte)TThemedHeader.thHeaderItemNormal);
      }
      else
      {
        if ((Detail >= TThemedHeader.thHeaderItemLeftNormal) && (Detail <= TThemedHeader.thHeaderItemLeftPressed))
        {
          result.Part = 2;
          Base = (sbyte)((byte)TThemedHeader.thHeaderItemLeftNormal);
        }
        else
        {
          if ((Detail >= TThemedHeader.thHeaderItemRightNormal) && (Detail <= TThemedHeader.thHeaderItemRightPressed))
          {
            result.Part = 3;
            Base = (sbyte)((byte)TThemedHeader.thHeaderItemRightNormal);
          }
          else
          {
            if ((Detail >= TThemedHeader.thHeaderSortArrowSortedUp) && (Detail <= TThemedHeader.thHeaderSortArrowSortedDown))
            {
              result.Part = 4;
              Base = (sbyte)((byte)TThemedHeader.thHeaderSortArrowSortedUp);
            }
            else
            {
              result.Part = 0;
              Base = (sbyte)((byte)TThemedHeader.thHeaderDontCare);
            }
          }
        }
      }
      result.State = (sbyte)((sbyte)((byte)Detail) - Base + 1);
      return result;
    }

    /// <summary>
    /// List view details: the five item values share Part 1, and tlListItemSelectedNotFocus gets
    /// State 5 when the five are declared in the listed order. Group, detail, sort detail and empty
    /// text each form a single-value Part 2 to 5 with State 1.
    /// </summary>
    public TThemedElementDetails GetElementDetails(TThemedListview Detail)
    {
      TThemedElementDetails result;
      sbyte Base;
      result.Element = TThemedElement.teListView;
      switch (Detail)
      {
        case TThemedListview.tlListItemNormal:
        case TThemedListview.tlListItemHot:
        case TThemedListview.tlListItemSelected:
        case TThemedListview.tlListItemDisabled:
        case TThemedListview.tlListItemSelectedNotFocus:
          result.Part = 1;
          Base = (sbyte)((byte)TThemedListview.tlListItemNormal);
          break;
        case TThemedListview.tlListGroup:
          result.Part = 2;
          Base = (sbyte)((byte)TThemedListview.tlListGroup);
          break;
        case TThemedListview.tlListDetail:
          result.Part = 3;
          Base = (sbyte)((byte)TThemedListview.tlListDetail);
          break;
        case TThemedListview.tlListSortDetail:
          result.Part = 4;
          Base = (sbyte)((byte)TThemedListview.tlListSortDetail);
          break;
        case TThemedListview.tlEmptyText:
          result.Part = 5;
          Base = (sbyte)((byte)TThemedListview.tlEmptyText);
          break;
        default:
          result.Part = 0;
          Base = (sbyte)((byte)TThemedListview.tlListviewDontCare);
          break;
      }
      result.State = (sbyte)((sbyte)((byte)Detail) - Base + 1);
      return result;
    }

    /// <summary>
    /// Menu details: normal, selected and demoted items share Part 1, counted from
    /// tmMenuItemNormal. Each remaining listed value is its own Part 2 to 6 with State 1.
    /// </summary>
    public TThemedElementDetails GetElementDetails(TThemedMenu Detail)
    {
      TThemedElementDetails result;
      sbyte Base;
      result.Element = TThemedElement.teMenu;
      switch (Detail)
      {
        case TThemedMenu.tmMenuItemNormal:
        case TThemedMenu.tmMenuItemSelected:
        case TThemedMenu.tmMenuItemDemoted:
          result.Part = 1;
          Base = (sbyte)((byte)TThemedMenu.tmMenuItemNormal);
          break;
        case TThemedMenu.tmMenuDropDown:
          result.Part = 2;
          Base = (sbyte)((byte)TThemedMenu.tmMenuDropDown);
          break;
        case TThemedMenu.tmMenuBarItem:
          result.Part = 3;
          Base = (sbyte)((byte)TThemedMenu.tmMenuBarItem);
          break;
        case TThemedMenu.tmMenuBarDropDown:
          result.Part = 4;
          Base = (sbyte)((byte)TThemedMenu.tmMenuBarDropDown);
          break;
        case TThemedMenu.tmChevron:
          result.Part = 5;
          Base = (sbyte)((byte)TThemedMenu.tmChevron);
          break;
        case TThemedMenu.tmSeparator:
          result.Part = 6;
          Base = (sbyte)((byte)TThemedMenu.tmSeparator);
          break;
        default:
          result.Part = 0;
          Base = (sbyte)((byte)TThemedMenu.tmMenuDontCare);
          break;
      }
      result.State = (sbyte)((sbyte)((byte)Detail) - Base + 1);
      return result;
    }

    /// <summary>
    /// Page details: four consecutive ranges, up, down, horizontal up and horizontal down, become
    /// Parts 1 to 4, each counted from its own Normal value. This matches the structure of the spin
    /// overload, which has its own enum.
    /// </summary>
    public TThemedElementDetails GetElementDetails(TThemedPage Detail)
    {
      TThemedElementDetails result;
      sbyte Base;
      result.Element = TThemedElement.tePage;
      if ((Detail >= TThemedPage.tpUpNormal) && (Detail <= TThemedPage.tpUpDisabled))
      {
        result.Part = 1;
        Base = (sbyte)((byte)TThemedPage.tpUpNormal);
      }
      else
      {
        if ((Detail >= TThemedPage.tpDownNormal) && (Detail <= TThemedPage.tpDownDisabled))
        {
          result.Part = 2;
          Base = (sbyte)((byte)TThemedPage.tpDownNormal);
        }
        else
        {
          if ((Detail >= TThemedPage.tpUpHorzNormal) && (Detail <= TThemedPage.tpUpHorzDisabled))
          {
            result.Part = 3;
            Base = (sbyte)((byte)TThemedPage.tpUpHorzNormal);
          }
          else
          {
            if ((Detail >= TThemedPage.tpDownHorzNormal) && (Detail <= TThemedPage.tpDownHorzDisabled))
            {
              result.Part = 4;
              Base = (sbyte)((byte)TThemedPage.tpDownHorzNormal);
            }
            else
            {
              result.Part = 0;
              Base = (sbyte)((byte)TThemedPage.tpPageDontCare);
            }
          }
        }
      }
      result.State = (sbyte)((sbyte)((byte)Detail) - Base + 1);
      return result;
    }

    /// <summary>
    /// Progress details: bar, vertical bar, chunk and vertical chunk each form a single-value part,
    /// so State is always 1 for them.
    /// </summary>
    public TThemedElementDetails GetElementDetails(TThemedProgress Detail)
    {
      TThemedElementDetails result;
      sbyte Base;
      result.Element = TThemedElement.teProgress;
      switch (Detail)
      {
        case TThemedProgress.tpBar:
          result.Part = 1;
          Base = (sbyte)((byte)TThemedProgress.tpBar);
          break;
        case TThemedProgress.tpBarVert:
          result.Part = 2;
          Base = (sbyte)((byte)TThemedProgress.tpBarVert);
          break;
        case TThemedProgress.tpChunk:
          result.Part = 3;
          Base = (sbyte)((byte)TThemedProgress.tpChunk);
          break;
        case TThemedProgress.tpChunkVert:
          result.Part = 4;
          Base = (sbyte)((byte)TThemedProgress.tpChunkVert);
          break;
        default:
          result.Part = 0;
          Base = (sbyte)((byte)TThemedProgress.tpProgressDontCare);
          break;
      }
      result.State = (sbyte)((sbyte)((byte)Detail) - Base + 1);
      return result;
    }

    /// <summary>
    /// Rebar details: the two grippers are single-value Parts 1 and 2. Band, chevron and vertical
    /// chevron groups become Parts 3 to 5, each counted from its Normal value.
    /// </summary>
    public TThemedElementDetails GetElementDetails(TThemedRebar Detail)
    {
      TThemedElementDetails result;
      sbyte Base;
      result.Element = TThemedElement.teRebar;
      switch (Detail)
      {
        case TThemedRebar.trGripper:
          result.Part = 1;
          Base = (sbyte)((byte)TThemedRebar.trGripper);
          break;
        case TThemedRebar.trGripperVert:
          result.Part = 2;
          Base = (sbyte)((byte)TThemedRebar.trGripperVert);
          break;
        case TThemedRebar.trBandNormal:
        case TThemedRebar.trBandHot:
        case TThemedRebar.trBandPressed:
        case TThemedRebar.trBandDisabled:
        case TThemedRebar.trBandChecked:
        case TThemedRebar.trBandHotChecked:
          result.Part = 3;
          Base = (sbyte)((byte)TThemedRebar.trBandNormal);
          break;
        case TThemedRebar.trChevronNormal:
        case TThemedRebar.trChevronHot:
        case TThemedRebar.trChevronPressed:
        case TThemedRebar.trChevronDisabled:
          result.Part = 4;
          Base = (sbyte)((byte)TThemedRebar.trChevronNormal);
          break;
        case TThemedRebar.trChevronVertNormal:
        case TThemedRebar.trChevronVertHot:
        case TThemedRebar.trChevronVertPressed:
        case TThemedRebar.trChevronVertDisabled:
          result.Part = 5;
          Base = (sbyte)((byte)TThemedRebar.trChevronVertNormal);
          break;
        default:
          result.Part = 0;
          Base = (sbyte)((byte)TThemedRebar.trRebarDontCare);
          break;
      }
      result.State = (sbyte)((sbyte)((byte)Detail) - Base + 1);
      return result;
    }

    /// <summary>
    /// Scroll bar details: all arrow values from tsArrowBtnUpNormal to tsArrowBtnRightDisabled
    /// share Part 1. State therefore keeps counting across the arrow directions rather than
    /// restarting per direction, and the second direction's first value gets one more than the
    /// first direction's last.
    /// </summary>
    public TThemedElementDetails GetElementDetails(TThemedScrollBar Detail)
    {
      TThemedElementDetails result;
      sbyte Base;
      result.Element = TThemedElement.teScrollBar;
      if ((Detail >= TThemedScrollBar.tsArrowBtnUpNormal) && (Detail <= TThemedScrollBar.tsArrowBtnRightDisabled))
      {
        result.Part = 1;
        Base = (sbyte)((byte)TThemedScrollBar.tsArrowBtnUpNormal);
      }
      else
      {
        // The range test above runs first, so only values outside the arrow range reach this
        // switch.
        switch (Detail)
        {
          case TThemedScrollBar.tsThumbBtnHorzNormal:
          case TThemedScrollBar.tsThumbBtnHorzHot:
          case TThemedScrollBar.tsThumbBtnHorzPressed:
          case TThemedScrollBar.tsThumbBtnHorzDisabled:
            result.Part = 2;
            Base = (sbyte)((byte)TThemedScrollBar.tsThumbBtnHorzNormal);
            break;
          case TThemedScrollBar.tsThumbBtnVertNormal:
          case TThemedScrollBar.tsThumbBtnVertHot:
          case TThemedScrollBar.tsThumbBtnVertPressed:
          case TThemedScrollBar.tsThumbBtnVertDisabled:
            result.Part = 3;
            Base = (sbyte)((byte)TThemedScrollBar.tsThumbBtnVertNormal);
            break;
          case TThemedScrollBar.tsLowerTrackHorzNormal:
          case TThemedScrollBar.tsLowerTrackHorzHot:
          case TThemedScrollBar.tsLowerTrackHorzPressed:
          case TThemedScrollBar.tsLowerTrackHorzDisabled:
            result.Part = 4;
            Base = (sbyte)((byte)TThemedScrollBar.tsLowerTrackHorzNormal);
            break;
          case TThemedScrollBar.tsUpperTrackHorzNormal:
          case TThemedScrollBar.tsUpperTrackHorzHot:
          case TThemedScrollBar.tsUpperTrackHorzPressed:
          case TThemedScrollBar.tsUpperTrackHorzDisabled:
            result.Part = 5;
            Base = (sbyte)((byte)TThemedScrollBar.tsUpperTrackHorzNormal);
            break;
          case TThemedScrollBar.tsLowerTrackVertNormal:
          case TThemedScrollBar.tsLowerTrackVertHot:
          case TThemedScrollBar.tsLowerTrackVertPressed:
          case TThemedScrollBar.tsLowerTrackVertDisabled:
            result.Part = 6;
            Base = (sbyte)((byte)TThemedScrollBar.tsLowerTrackVertNormal);
            break;
          case TThemedScrollBar.tsUpperTrackVertNormal:
          case TThemedScrollBar.tsUpperTrackVertHot:
          case TThemedScrollBar.tsUpperTrackVertPressed:
          case TThemedScrollBar.tsUpperTrackVertDisabled:
            result.Part = 7;
            Base = (sbyte)((byte)TThemedScrollBar.tsUpperTrackVertNormal);
            break;
          case TThemedScrollBar.tsGripperHorzNormal:
          case TThemedScrollBar.tsGripperHorzHot:
          case TThemedScrollBar.tsGripperHorzPressed:
          case TThemedScrollBar.tsGripperHorzDisabled:
            result.Part = 8;
            Base = (sbyte)((byte)TThemedScrollBar.tsGripperHorzNormal);
            break;
          case TThemedScrollBar.tsGripperVertNormal:
          case TThemedScrollBar.tsGripperVertHot:
          case TThemedScrollBar.tsGripperVertPressed:
          case TThemedScrollBar.tsGripperVertDisabled:
            result.Part = 9;
            Base = (sbyte)((byte)TThemedScrollBar.tsGripperVertNormal);
            break;
          // The two size box alignments share Part 10, so tsSizeBoxLeftAlign gets State 2 when it
          // directly follows tsSizeBoxRightAlign.
          case TThemedScrollBar.tsSizeBoxRightAlign:
          case TThemedScrollBar.tsSizeBoxLeftAlign:
            result.Part = 10;
            Base = (sbyte)((byte)TThemedScrollBar.tsSizeBoxRightAlign);
            break;
          default:
            result.Part = 0;
            Base = (sbyte)((byte)TThemedScrollBar.tsScrollBarDontCare);
            break;
        }
      }
      result.State = (sbyte)((sbyte)((byte)Detail) - Base + 1);
      return result;
    }

    /// <summary>
    /// Spin details: up, down, horizontal up and horizontal down ranges become Parts 1 to 4, each
    /// counted from its own Normal value. Anything else is Part 0, counted from tsSpinDontCare.
    /// </summary>
    public TThemedElementDetails GetElementDetails(TThemedSpin Detail)
    {
      TThemedElementDetails result;
      sbyte Base;
      result.Element = TThemedElement.teSpin;
      if ((Detail >= TThemedSpin.tsUpNormal) && (Detail <= TThemedSpin.tsUpDisabled))
      {
        result.Part = 1;
        Base = (sbyte)((byte)TThemedSpin.tsUpNormal);
      }
      else
      {
        if ((Detail >= TThemedSpin.tsDownNormal) && (Detail <= TThemedSpin.tsDownDisabled))
        {
          result.Part = 2;
          Base = (sbyte)((byte)TThemedSpin.tsDownNormal);
        }
        else
        {
          if ((Detail >= TThemedSpin.tsUpHorzNormal) && (Detail <= TThemedSpin.tsUpHorzDisabled))
          {
            result.Part = 3;
            Base = (sbyte)((byte)TThemedSpin.tsUpHorzNormal);
          }
          else
          {
            if ((Detail >= TThemedSpin.tsDownHorzNormal) && (Detail <= TThemedSpin.tsDownHorzDisabled))
            {
              result.Part = 4;
              Base = (sbyte)((byte)TThemedSpin.tsDownHorzNormal);
            }
            else
            {
              result.Part = 0;
              Base = (sbyte)((byte)TThemedSpin.tsSpinDontCare);
            }
          }
        }
      }
      result.State = (sbyte)((sbyte)((byte)Detail) - Base + 1);
      return result;
    }

    /// <summary>
    /// Start panel details: most values are single-value parts with State 1. The more-programs
    /// arrow (Part 3) and the log-off buttons (Part 9) each hold three values counted from their
    /// Normal value.
    /// </summary>
    public TThemedElementDetails GetElementDetails(TThemedStartPanel Detail)
    {
      TThemedElementDetails result;
      sbyte Base;
      result.Element = TThemedElement.teStartPanel;
      switch (Detail)
      {
        case TThemedStartPanel.tspUserPane:
          result.Part = 1;
          Base = (sbyte)((byte)TThemedStartPanel.tspUserPane);
          break;
        case TThemedStartPanel.tspMorePrograms:
          result.Part = 2;
          Base = (sbyte)((byte)TThemedStartPanel.tspMorePrograms);
          break;
        case TThemedStartPanel.tspMoreProgramsArrowNormal:
        case TThemedStartPanel.tspMoreProgramsArrowHot:
        case TThemedStartPanel.tspMoreProgramsArrowPressed:
          result.Part = 3;
          Base = (sbyte)((byte)TThemedStartPanel.tspMoreProgramsArrowNormal);
          break;
        case TThemedStartPanel.tspProgList:
          result.Part = 4;
          Base = (sbyte)((byte)TThemedStartPanel.tspProgList);
          break;
        case TThemedStartPanel.tspProgListSeparator:
          result.Part = 5;
          Base = (sbyte)((byte)TThemedStartPanel.tspProgListSeparator);
          break;
        case TThemedStartPanel.tspPlacesList:
          result.Part = 6;
          Base = (sbyte)((byte)TThemedStartPanel.tspPlacesList);
          break;
        case TThemedStartPanel.tspPlacesListSeparator:
          result.Part = 7;
          Base = (sbyte)((byte)TThemedStartPanel.tspPlacesListSeparator);
          break;
        case TThemedStartPanel.tspLogOff:
          result.Part = 8;
          Base = (sbyte)((byte)TThemedStartPanel.tspLogOff);
          break;
        case TThemedStartPanel.tspLogOffButtonsNormal:
        case TThemedStartPanel.tspLogOffButtonsHot:
        case TThemedStartPanel.tspLogOffButtonsPressed:
          result.Part = 9;
          Base = (sbyte)((byte)TThemedStartPanel.tspLogOffButtonsNormal);
          break;
        case TThemedStartPanel.tspUserPicture:
          result.Part = 10;
          Base = (sbyte)((byte)TThemedStartPanel.tspUserPicture);
          break;
        case TThemedStartPanel.tspPreview:
          result.Part = 11;
          Base = (sbyte)((byte)TThemedStartPanel.tspPreview);
          break;
        default:
          result.Part = 0;
          Base = (sbyte)((byte)TThemedStartPanel.tspStartPanelDontCare);
          break;
      }
      result.State = (sbyte)((sbyte)((byte)Detail) - Base + 1);
      return result;
    }

    /// <summary>
    /// Status bar details: pane, gripper pane and gripper become Parts 1 to 3, each with State 1.
    /// </summary>
    public TThemedElementDetails GetElementDetails(TThemedStatus Detail)
    {
      TThemedElementDetails result;
      sbyte Base;
      result.Element = TThemedElement.teStatus;
      switch (Detail)
      {
        case TThemedStatus.tsPane:
          result.Part = 1;
          Base = (sbyte)((byte)TThemedStatus.tsPane);
          break;
        case TThemedStatus.tsGripperPane:
          result.Part = 2;
          Base = (sbyte)((byte)TThemedStatus.tsGripperPane);
          break;
        case TThemedStatus.tsGripper:
          result.Part = 3;
          Base = (sbyte)((byte)TThemedStatus.tsGripper);
          break;
        default:
          result.Part = 0;
          Base = (sbyte)((byte)TThemedStatus.tsStatusDontCare);
          break;
      }
      result.State = (sbyte)((sbyte)((byte)Detail) - Base + 1);
      return result;
    }

    /// <summary>
    /// Tab details: the first four item kinds are matched as consecutive ranges, and the top-tab
    /// kinds, pane and body through the switch below. Together they cover Parts 1 to 10, each
    /// multi-value group counted from its Normal value.
    /// </summary>
    public TThemedElementDetails GetElementDetails(TThemedTab Detail)
    {
      TThemedElementDetails result;
      sbyte Base;
      result.Element = TThemedElement.teTab;
      if ((Detail >= TThemedTab.ttTabItemNormal) && (Detail <= TThemedTab.ttTabItemFocused))
      {
        result.Part = 1;
        Base = (sbyte)((byte)TThemedTab.ttTabItemNormal);
      }
      else if ((Detail >= TThemedTab.ttTabItemLeftEdgeNormal) && (Detail <= TThemedTab.ttTabItemLeftEdgeFocused))
      {
        result.Part = 2;
        Base = (sbyte)((byte)TThemedTab.ttTabItemLeftEdgeNormal);
      }
      else if ((Detail >= TThemedTab.ttTabItemRightEdgeNormal) && (Detail <= TThemedTab.ttTabItemRightEdgeFocused))
      {
        result.Part = 3;
        Base = (sbyte)((byte)TThemedTab.ttTabItemRightEdgeNormal);
      }
      else if ((Detail >= TThemedTab.ttTabItemBothEdgeNormal) && (Detail <= TThemedTab.ttTabItemBothEdgeFocused))
      {
        result.Part = 4;
        Base = (sbyte)((byte)TThemedTab.ttTabItemBothEdgeNormal);
      }
      else
      {
        // Only values outside the four ranges above reach this switch, so the top-tab groups are
        // matched by explicit labels instead of ranges.
        switch (Detail)
        {
          case TThemedTab.ttTopTabItemNormal:
          case TThemedTab.ttTopTabItemHot:
          case TThemedTab.ttTopTabItemSelected:
          case TThemedTab.ttTopTabItemDisabled:
          case TThemedTab.ttTopTabItemFocused:
            result.Part = 5;
            Base = (sbyte)((byte)TThemedTab.ttTopTabItemNormal);
            break;
          case TThemedTab.ttTopTabItemLeftEdgeNormal:
          case TThemedTab.ttTopTabItemLeftEdgeHot:
          case TThemedTab.ttTopTabItemLeftEdgeSelected:
          case TThemedTab.ttTopTabItemLeftEdgeDisabled:
          case TThemedTab.ttTopTabItemLeftEdgeFocused:
            result.Part = 6;
            Base = (sbyte)((byte)TThemedTab.ttTopTabItemLeftEdgeNormal);
            break;
          case TThemedTab.ttTopTabItemRightEdgeNormal:
          case TThemedTab.ttTopTabItemRightEdgeHot:
          case TThemedTab.ttTopTabItemRightEdgeSelected:
          case TThemedTab.ttTopTabItemRightEdgeDisabled:
          case TThemedTab.ttTopTabItemRightEdgeFocused:
            result.Part = 7;
            Base = (sbyte)((byte)TThemedTab.ttTopTabItemRightEdgeNormal);
            break;
          case TThemedTab.ttTopTabItemBothEdgeNormal:
          case TThemedTab.ttTopTabItemBothEdgeHot:
          case TThemedTab.ttTopTabItemBothEdgeSelected:
          case TThemedTab.ttTopTabItemBothEdgeDisabled:
          case TThemedTab.ttTopTabItemBothEdgeFocused:
            result.Part = 8;
            Base = (sbyte)((byte)TThemedTab.ttTopTabItemBothEdgeNormal);
            break;
          case TThemedTab.ttPane:
            result.Part = 9;
            Base = (sbyte)((byte)TThemedTab.ttPane);
            break;
          case TThemedTab.ttBody:
            result.Part = 10;
            Base = (sbyte)((byte)TThemedTab.ttBody);
            break;
          default:
            result.Part = 0;
            Base = (sbyte)((byte)TThemedTab.ttTabDontCare);
            break;
        }
      }
      result.State = (sbyte)((sbyte)((byte)Detail) - Base + 1);
      return result;
    }

    /// <summary>
    /// Task band details: group count, flash button and flash button group menu become single-value
    /// Parts 1 to 3 with State 1.
    /// </summary>
    public TThemedElementDetails GetElementDetails(TThemedTaskBand Detail)
    {
      TThemedElementDetails result;
      sbyte Base;
      result.Element = TThemedElement.teTaskBand;
      switch (Detail)
      {
        case TThemedTaskBand.ttbGroupCount:
          result.Part = 1;
          Base = (sbyte)((byte)TThemedTaskBand.ttbGroupCount);
          break;
        case TThemedTaskBand.ttbFlashButton:
          result.Part = 2;
          Base = (sbyte)((byte)TThemedTaskBand.ttbFlashButton);
          break;
        case TThemedTaskBand.ttpFlashButtonGroupMenu:
          result.Part = 3;
          Base = (sbyte)((byte)TThemedTaskBand.ttpFlashButtonGroupMenu);
          break;
        default:
          result.Part = 0;
          Base = (sbyte)((byte)TThemedTaskBand.ttbTaskBandDontCare);
          break;
      }
      result.State = (sbyte)((sbyte)((byte)Detail) - Base + 1);
      return result;
    }

    /// <summary>
    /// Task bar details: only ttbTimeNormal gets a part of its own (Part 1, State 1); all else is
    /// Part 0, counted from ttbTaskBarDontCare.
    /// </summary>
    public TThemedElementDetails GetElementDetails(TThemedTaskBar Detail)
    {
      TThemedElementDetails result;
      sbyte Base;
      result.Element = TThemedElement.teTaskBar;
      if (Detail == TThemedTaskBar.ttbTimeNormal)
      {
        result.Part = 1;
        Base = (sbyte)((byte)TThemedTaskBar.ttbTimeNormal);
      }
      else
      {
        result.Part = 0;
        Base = (sbyte)((byte)TThemedTaskBar.ttbTaskBarDontCare);
      }
      result.State = (sbyte)((sbyte)((byte)Detail) - Base + 1);
      return result;
    }

    /// <summary>
    /// Toolbar details: six consecutive ranges, button, drop-down, split, split drop-down,
    /// separator and vertical separator, become Parts 1 to 6. Each is counted from its Normal
    /// value, so the CheckedHot value at the end of a range gets the highest State of that part.
    /// </summary>
    public TThemedElementDetails GetElementDetails(TThemedToolBar Detail)
    {
      TThemedElementDetails result;
      sbyte Base;
      result.Element = TThemedElement.teToolBar;
      if ((Detail >= TThemedToolBar.ttbButtonNormal) && (Detail <= TThemedToolBar.ttbButtonCheckedHot))
      {
        result.Part = 1;
        Base = (sbyte)((byte)TThemedToolBar.ttbButtonNormal);
      }
      else if ((Detail >= TThemedToolBar.ttbDropDownButtonNormal) && (Detail <= TThemedToolBar.ttbDropDownButtonCheckedHot))
      {
        result.Part = 2;
        Base = (sbyte)((byte)TThemedToolBar.ttbDropDownButtonNormal);
      }
      else if ((Detail >= TThemedToolBar.ttbSplitButtonNormal) && (Detail <= TThemedToolBar.ttbSplitButtonCheckedHot))
      {
        result.Part = 3;
        Base = (sbyte)((byte)TThemedToolBar.ttbSplitButtonNormal);
      }
      else if ((Detail >= TThemedToolBar.ttbSplitButtonDropDownNormal) && (Detail <= TThemedToolBar.ttbSplitButtonDropDownCheckedHot))
      {
        result.Part = 4;
        Base = (sbyte)((byte)TThemedToolBar.ttbSplitButtonDropDownNormal);
      }
      else if ((Detail >= TThemedToolBar.ttbSeparatorNormal) && (Detail <= TThemedToolBar.ttbSeparatorCheckedHot))
      {
        result.Part = 5;
        Base = (sbyte)((byte)TThemedToolBar.ttbSeparatorNormal);
      }
      else if ((Detail >= TThemedToolBar.ttbSeparatorVertNormal) && (Detail <= TThemedToolBar.ttbSeparatorVertCheckedHot))
      {
        result.Part = 6;
        Base = (sbyte)((byte)TThemedToolBar.ttbSeparatorVertNormal);
      }
      else
      {
        result.Part = 0;
        Base = (sbyte)((byte)TThemedToolBar.ttbToolbarDontCare);
      }
      result.State = (sbyte)((sbyte)((byte)Detail) - Base + 1);
      return result;
    }

    /// <summary>
    /// Tooltip details: each of the four body kinds has a Normal and a Link value, giving States 1
    /// and 2 when declared in that order. The close button group has three values counted from
    /// tttCloseNormal.
    /// </summary>
    public TThemedElementDetails GetElementDetails(TThemedToolTip Detail)
    {
      TThemedElementDetails result;
      sbyte Base;
      result.Element = TThemedElement.teToolTip;
      switch (Detail)
      {
        case TThemedToolTip.tttStandardNormal:
        case TThemedToolTip.tttStandardLink:
          result.Part = 1;
          Base = (sbyte)((byte)TThemedToolTip.tttStandardNormal);
          break;
        case TThemedToolTip.tttStandardTitleNormal:
        case TThemedToolTip.tttStandardTitleLink:
          result.Part = 2;
          Base = (sbyte)((byte)TThemedToolTip.tttStandardTitleNormal);
          break;
        case TThemedToolTip.tttBaloonNormal:
        case TThemedToolTip.tttBaloonLink:
          result.Part = 3;
          Base = (sbyte)((byte)TThemedToolTip.tttBaloonNormal);
          break;
        case TThemedToolTip.tttBaloonTitleNormal:
        case TThemedToolTip.tttBaloonTitleLink:
          result.Part = 4;
          Base = (sbyte)((byte)TThemedToolTip.tttBaloonTitleNormal);
          break;
        case TThemedToolTip.tttCloseNormal:
        case TThemedToolTip.tttCloseHot:
        case TThemedToolTip.tttClosePressed:
          result.Part = 5;
          Base = (sbyte)((byte)TThemedToolTip.tttCloseNormal);
          break;
        default:
          result.Part = 0;
          Base = (sbyte)((byte)TThemedToolTip.tttToolTipDontCare);
          break;
      }
      result.State = (sbyte)((sbyte)((byte)Detail) - Base + 1);
      return result;
    }

    /// <summary>
    /// Track bar details: the track, vertical track and the two tick variants are single-value
    /// parts. The six thumb groups, Parts 3 to 8, each hold five values counted from their Normal
    /// value.
    /// </summary>
    public TThemedElementDetails GetElementDetails(TThemedTrackBar Detail)
    {
      TThemedElementDetails result;
      sbyte Base;
      result.Element = TThemedElement.teTrackBar;
      switch (Detail)
      {
        case TThemedTrackBar.ttbTrack:
          result.Part = 1;
          Base = (sbyte)((byte)TThemedTrackBar.ttbTrack);
          break;
        case TThemedTrackBar.ttbTrackVert:
          result.Part = 2;
          Base = (sbyte)((byte)TThemedTrackBar.ttbTrackVert);
          break;
        case TThemedTrackBar.ttbThumbNormal:
        case TThemedTrackBar.ttbThumbHot:
        case TThemedTrackBar.ttbThumbPressed:
        case TThemedTrackBar.ttbThumbFocused:
        case TThemedTrackBar.ttbThumbDisabled:
          result.Part = 3;
          Base = (sbyte)((byte)TThemedTrackBar.ttbThumbNormal);
          break;
        case TThemedTrackBar.ttbThumbBottomNormal:
        case TThemedTrackBar.ttbThumbBottomHot:
        case TThemedTrackBar.ttbThumbBottomPressed:
        case TThemedTrackBar.ttbThumbBottomFocused:
        case TThemedTrackBar.ttbThumbBottomDisabled:
          result.Part = 4;
          Base = (sbyte)((byte)TThemedTrackBar.ttbThumbBottomNormal);
          break;
        case TThemedTrackBar.ttbThumbTopNormal:
        case TThemedTrackBar.ttbThumbTopHot:
        case TThemedTrackBar.ttbThumbTopPressed:
        case TThemedTrackBar.ttbThumbTopFocused:
        case TThemedTrackBar.ttbThumbTopDisabled:
          result.Part = 5;
          Base = (sbyte)((byte)TThemedTrackBar.ttbThumbTopNormal);
          break;
        case TThemedTrackBar.ttbThumbVertNormal:
        case TThemedTrackBar.ttbThumbVertHot:
        case TThemedTrackBar.ttbThumbVertPressed:
        case TThemedTrackBar.ttbThumbVertFocused:
        case TThemedTrackBar.ttbThumbVertDisabled:
          result.Part = 6;
          Base = (sbyte)((byte)TThemedTrackBar.ttbThumbVertNormal);
          break;
        case TThemedTrackBar.ttbThumbLeftNormal:
        case TThemedTrackBar.ttbThumbLeftHot:
        case TThemedTrackBar.ttbThumbLeftPressed:
        case TThemedTrackBar.ttbThumbLeftFocused:
        case TThemedTrackBar.ttbThumbLeftDisabled:
          result.Part = 7;
          Base = (sbyte)((byte)TThemedTrackBar.ttbThumbLeftNormal);
          break;
        case TThemedTrackBar.ttbThumbRightNormal:
        case TThemedTrackBar.ttbThumbRightHot:
        case TThemedTrackBar.ttbThumbRightPressed:
        case TThemedTrackBar.ttbThumbRightFocused:
        case TThemedTrackBar.ttbThumbRightDisabled:
          result.Part = 8;
          Base = (sbyte)((byte)TThemedTrackBar.ttbThumbRightNormal);
          break;
        case TThemedTrackBar.ttbThumbTics:
          result.Part = 9;
          Base = (sbyte)((byte)TThemedTrackBar.ttbThumbTics);
          break;
        case TThemedTrackBar.ttbThumbTicsVert:
          result.Part = 10;
          Base = (sbyte)((byte)TThemedTrackBar.ttbThumbTicsVert);
          break;
        default:
          result.Part = 0;
          Base = (sbyte)((byte)TThemedTrackBar.ttbTrackBarDontCare);
          break;
      }
      result.State = (sbyte)((sbyte)((byte)Detail) - Base + 1);
      return result;
    }

    /// <summary>
    /// Tray notify details: background and animated background become single-value Parts 1 and 2
    /// with State 1.
    /// </summary>
    public TThemedElementDetails GetElementDetails(TThemedTrayNotify Detail)
    {
      TThemedElementDetails result;
      sbyte Base;
      result.Element = TThemedElement.teTrayNotify;
      switch (Detail)
      {
        case TThemedTrayNotify.ttnBackground:
          result.Part = 1;
          Base = (sbyte)((byte)TThemedTrayNotify.ttnBackground);
          break;
        case TThemedTrayNotify.ttnAnimBackground:
          result.Part = 2;
          Base = (sbyte)((byte)TThemedTrayNotify.ttnAnimBackground);
          break;
        default:
          result.Part = 0;
          Base = (sbyte)((byte)TThemedTrayNotify.ttnTrayNotifyDontCare);
          break;
      }
      result.State = (sbyte)((sbyte)((byte)Detail) - Base + 1);
      return result;
    }

    /// <summary>
    /// Tree view details: items are Part 1 and glyphs Part 2, each counted from its first value,
    /// and the branch is Part 3 with State 1.
    /// </summary>
    public TThemedElementDetails GetElementDetails(TThemedTreeview Detail)
    {
      TThemedElementDetails result;
      sbyte Base;
      result.Element = TThemedElement.teTreeview;
      if ((Detail >= TThemedTreeview.ttItemNormal) && (Detail <= TThemedTreeview.ttItemSelectedNotFocus))
      {
        result.Part = 1;
        Base = (sbyte)((byte)TThemedTreeview.ttItemNormal);
      }
      else if ((Detail >= TThemedTreeview.ttGlyphClosed) && (Detail <= TThemedTreeview.ttGlyphOpened))
      {
        result.Part = 2;
        Base = (sbyte)((byte)TThemedTreeview.ttGlyphClosed);
      }
      else if (Detail == TThemedTreeview.ttBranch)
      {
        result.Part = 3;
        Base = (sbyte)((byte)TThemedTreeview.ttBranch);
      }
      else
      {
        result.Part = 0;
        // Here Base is 0 rather than a DontCare value, so an unmatched value gets State equal to
        // its own integer value plus one.
        Base = 0;
      }
      result.State = (sbyte)((sbyte)((byte)Detail) - Base + 1);
      return result;
    }

    /// <summary>
    /// Window details: the switch maps caption, frame, button, scroll and sizing-template groups to
    /// Parts 1 to 37. Caption groups hold active, inactive and disabled, and frame groups hold
    /// active and inactive. Button, scroll and thumb groups hold normal, hot, pushed and disabled.
    /// The sizing templates and the dialog are single values with State 1.
    /// </summary>
    public TThemedElementDetails GetElementDetails(TThemedWindow Detail)
    {
      TThemedElementDetails result;
      sbyte Base;
      result.Element = TThemedElement.teWindow;
      switch (Detail)
      {
        case TThemedWindow.twCaptionActive:
        case TThemedWindow.twCaptionInactive:
        case TThemedWindow.twCaptionDisabled:
          result.Part = 1;
          Base = (sbyte)((byte)TThemedWindow.twCaptionActive);
          break;
        case TThemedWindow.twSmallCaptionActive:
        case TThemedWindow.twSmallCaptionInactive:
        case TThemedWindow.twSmallCaptionDisabled:
          result.Part = 2;
          Base = (sbyte)((byte)TThemedWindow.twSmallCaptionActive);
          break;
        case TThemedWindow.twMinCaptionActive:
        case TThemedWindow.twMinCaptionInactive:
        case TThemedWindow.twMinCaptionDisabled:
          result.Part = 3;
          Base = (sbyte)((byte)TThemedWindow.twMinCaptionActive);
          break;
        case TThemedWindow.twSmallMinCaptionActive:
        case TThemedWindow.twSmallMinCaptionInactive:
        case TThemedWindow.twSmallMinCaptionDisabled:
          result.Part = 4;
          Base = (sbyte)((byte)TThemedWindow.twSmallMinCaptionActive);
          break;
        case TThemedWindow.twMaxCaptionActive:
        case TThemedWindow.twMaxCaptionInactive:
        case TThemedWindow.twMaxCaptionDisabled:
          result.Part = 5;
          Base = (sbyte)((byte)TThemedWindow.twMaxCaptionActive);
          break;
        case TThemedWindow.twSmallMaxCaptionActive:
        case TThemedWindow.twSmallMaxCaptionInactive:
        case TThemedWindow.twSmallMaxCaptionDisabled:
          result.Part = 6;
          Base = (sbyte)((byte)TThemedWindow.twSmallMaxCaptionActive);
          break;
        case TThemedWindow.twFrameLeftActive:
        case TThemedWindow.twFrameLeftInactive:
          result.Part = 7;
          Base = (sbyte)((byte)TThemedWindow.twFrameLeftActive);
          break;
        case TThemedWindow.twFrameRightActive:
        case TThemedWindow.twFrameRightInactive:
          result.Part = 8;
          Base = (sbyte)((byte)TThemedWindow.twFrameRightActive);
          break;
        case TThemedWindow.twFrameBottomActive:
        case TThemedWindow.twFrameBottomInactive:
          result.Part = 9;
          Base = (sbyte)((byte)TThemedWindow.twFrameBottomActive);
          break;
        case TThemedWindow.twSmallFrameLeftActive:
        case TThemedWindow.twSmallFrameLeftInactive:
          result.Part = 10;
          Base = (sbyte)((byte)TThemedWindow.twSmallFrameLeftActive);
          break;
        case TThemedWindow.twSmallFrameRightActive:
        case TThemedWindow.twSmallFrameRightInactive:
          result.Part = 11;
          Base = (sbyte)((byte)TThemedWindow.twSmallFrameRightActive);
          break;
        case TThemedWindow.twSmallFrameBottomActive:
        case TThemedWindow.twSmallFrameBottomInactive:
          result.Part = 12;
          Base = (sbyte)((byte)TThemedWindow.twSmallFrameBottomActive);
          break;
        case TThemedWindow.twSysButtonNormal:
        case TThemedWindow.twSysButtonHot:
        case TThemedWindow.twSysButtonPushed:
        case TThemedWindow.twSysButtonDisabled:
          result.Part = 13;
          Base = (sbyte)((byte)TThemedWindow.twSysButtonNormal);
          break;
        case TThemedWindow.twMDISysButtonNormal:
        case TThemedWindow.twMDISysButtonHot:
        case TThemedWindow.twMDISysButtonPushed:
        case TThemedWindow.twMDISysButtonDisabled:
          result.Part = 14;
          Base = (sbyte)((byte)TThemedWindow.twMDISysButtonNormal);
          break;
        case TThemedWindow.twMinButtonNormal:
        case TThemedWindow.twMinButtonHot:
        case TThemedWindow.twMinButtonPushed:
        case TThemedWindow.twMinButtonDisabled:
          result.Part = 15;
          Base = (sbyte)((byte)TThemedWindow.twMinButtonNormal);
          break;
        case TThemedWindow.twMDIMinButtonNormal:
        case TThemedWindow.twMDIMinButtonHot:
        case TThemedWindow.twMDIMinButtonPushed:
        case TThemedWindow.twMDIMinButtonDisabled:
          result.Part = 16;
          Base = (sbyte)((byte)TThemedWindow.twMDIMinButtonNormal);
          break;
        case TThemedWindow.twMaxButtonNormal:
        case TThemedWindow.twMaxButtonHot:
        case TThemedWindow.twMaxButtonPushed:
        case TThemedWindow.twMaxButtonDisabled:
          result.Part = 17;
          Base = (sbyte)((byte)TThemedWindow.twMaxButtonNormal);
          break;
        case TThemedWindow.twCloseButtonNormal:
        case TThemedWindow.twCloseButtonHot:
        case TThemedWindow.twCloseButtonPushed:
        case TThemedWindow.twCloseButtonDisabled:
          result.Part = 18;
          Base = (sbyte)((byte)TThemedWindow.twCloseButtonNormal);
          break;
        case TThemedWindow.twSmallCloseButtonNormal:
        case TThemedWindow.twSmallCloseButtonHot:
        case TThemedWindow.twSmallCloseButtonPushed:
        case TThemedWindow.twSmallCloseButtonDisabled:
          result.Part = 19;
          Base = (sbyte)((byte)TThemedWindow.twSmallCloseButtonNormal);
          break;
        case TThemedWindow.twMDICloseButtonNormal:
        case TThemedWindow.twMDICloseButtonHot:
        case TThemedWindow.twMDICloseButtonPushed:
        case TThemedWindow.twMDICloseButtonDisabled:
          result.Part = 20;
          Base = (sbyte)((byte)TThemedWindow.twMDICloseButtonNormal);
          break;
        case TThemedWindow.twRestoreButtonNormal:
        case TThemedWindow.twRestoreButtonHot:
        case TThemedWindow.twRestoreButtonPushed:
        case TThemedWindow.twRestoreButtonDisabled:
          result.Part = 21;
          Base = (sbyte)((byte)TThemedWindow.twRestoreButtonNormal);
          break;
        case TThemedWindow.twMDIRestoreButtonNormal:
        case TThemedWindow.twMDIRestoreButtonHot:
        case TThemedWindow.twMDIRestoreButtonPushed:
        case TThemedWindow.twMDIRestoreButtonDisabled:
          result.Part = 22;
          Base = (sbyte)((byte)TThemedWindow.twMDIRestoreButtonNormal);
          break;
        case TThemedWindow.twHelpButtonNormal:
        case TThemedWindow.twHelpButtonHot:
        case TThemedWindow.twHelpButtonPushed:
        case TThemedWindow.twHelpButtonDisabled:
          result.Part = 23;
          Base = (sbyte)((byte)TThemedWindow.twHelpButtonNormal);
          break;
        case TThemedWindow.twMDIHelpButtonNormal:
        case TThemedWindow.twMDIHelpButtonHot:
        case TThemedWindow.twMDIHelpButtonPushed:
        case TThemedWindow.twMDIHelpButtonDisabled:
          result.Part = 24;
          Base = (sbyte)((byte)TThemedWindow.twMDIHelpButtonNormal);
          break;
        case TThemedWindow.twHorzScrollNormal:
        case TThemedWindow.twHorzScrollHot:
        case TThemedWindow.twHorzScrollPushed:
        case TThemedWindow.twHorzScrollDisabled:
          result.Part = 25;
          Base = (sbyte)((byte)TThemedWindow.twHorzScrollNormal);
          break;
        case TThemedWindow.twHorzThumbNormal:
        case TThemedWindow.twHorzThumbHot:
        case TThemedWindow.twHorzThumbPushed:
        case TThemedWindow.twHorzThumbDisabled:
          result.Part = 26;
          Base = (sbyte)((byte)TThemedWindow.twHorzThumbNormal);
          break;
        case TThemedWindow.twVertScrollNormal:
        case TThemedWindow.twVertScrollHot:
        case TThemedWindow.twVertScrollPushed:
        case TThemedWindow.twVertScrollDisabled:
          result.Part = 27;
          Base = (sbyte)((byte)TThemedWindow.twVertScrollNormal);
          break;
        case TThemedWindow.twVertThumbNormal:
        case TThemedWindow.twVertThumbHot:
        case TThemedWindow.twVertThumbPushed:
        case TThemedWindow.twVertThumbDisabled:
          result.Part = 28;
          Base = (sbyte)((byte)TThemedWindow.twVertThumbNormal);
          break;
        case TThemedWindow.twDialog:
          result.Part = 29;
          Base = (sbyte)((byte)TThemedWindow.twDialog);
          break;
        case TThemedWindow.twCaptionSizingTemplate:
          result.Part = 30;
          Base = (sbyte)((byte)TThemedWindow.twCaptionSizingTemplate);
          break;
        case TThemedWindow.twSmallCaptionSizingTemplate:
          result.Part = 31;
          Base = (sbyte)((byte)TThemedWindow.twSmallCaptionSizingTemplate);
          break;
        case TThemedWindow.twFrameLeftSizingTemplate:
          result.Part = 32;
          Base = (sbyte)((byte)TThemedWindow.twFrameLeftSizingTemplate);
          break;
        case TThemedWindow.twSmallFrameLeftSizingTemplate:
          result.Part = 33;
          Base = (sbyte)((byte)TThemedWindow.twSmallFrameLeftSizingTemplate);
          break;
        case TThemedWindow.twFrameRightSizingTemplate:
          result.Part = 34;
          Base = (sbyte)((byte)TThemedWindow.twFrameRightSizingTemplate);
          break;
        case TThemedWindow.twSmallFrameRightSizingTemplate:
          result.Part = 35;
          Base = (sbyte)((byte)TThemedWindow.twSmallFrameRightSizingTemplate);
          break;
        case TThemedWindow.twFrameBottomSizingTemplate:
          result.Part = 36;
          Base = (sbyte)((byte)TThemedWindow.twFrameBottomSizingTemplate);
          break;
        case TThemedWindow.twSmallFrameBottomSizingTemplate:
          result.Part = 37;
          Base = (sbyte)((byte)TThemedWindow.twSmallFrameBottomSizingTemplate);
          break;
        default:
          result.Part = 0;
          Base = (sbyte)((byte)TThemedWindow.twWindowDontCare);
          break;
      }
      // For example, twFrameLeftInactive gives Part 7 and, when it directly follows
      // twFrameLeftActive, State 2.
      result.State = (sbyte)((sbyte)((byte)Detail) - Base + 1);
      return result;
    }

    /// <summary>
    /// Reports whether the theme marks any part of this element's background as transparent. The
    /// nonzero BOOL from UxTheme becomes true, and zero becomes false.
    /// </summary>
    public bool HasTransparentParts(TThemedElementDetails Details)
    {
      bool result;
      result = (uint)(UxTheme.IsThemeBackgroundPartiallyTransparent(this[Details.Element], Details.Part, Details.State)) != 0;
      return result;
    }

    /// <summary>
    /// Redraws the non-client border of a control that has the client-edge extended style, using
    /// the themed edit frame. A control without that style is left untouched. With EraseLRCorner
    /// set and both scroll bars present, the square where the scroll bars meet is first filled with
    /// the button face colour.
    /// </summary>
    public void PaintBorder(TWinControl Control, bool EraseLRCorner)
    {
      int ExStyle, Style, xEdge, yEdge;
      TRect WindowRect, R;
      IntPtr DC;
      TThemedElementDetails Details;
      // GetWindowLong's result is narrowed to int so the style bits can be masked directly.
      ExStyle = unchecked((int)((long)(Borland.Vcl.Units.Windows.GetWindowLong(Control.Handle, -20/* GWL_EXSTYLE */))));
      if ((ExStyle & 0x00000200/* WS_EX_CLIENTEDGE */) != 0)
      {
        Borland.Vcl.Units.Windows.GetWindowRect(Control.Handle, out WindowRect);
        // A window DC's origin is the window's top-left corner, so the screen rectangle is moved
        // to start at 0,0. For example, (100,50)-(300,200) becomes (0,0)-(200,150).
        Borland.Vcl.Units.Types.OffsetRect(ref WindowRect, -WindowRect.Left, -WindowRect.Top);
        // The DC covers the whole window, including the non-client border that is painted here.
        // The finally block below releases it even when drawing throws.
        DC = Borland.Vcl.Units.Windows.GetWindowDC(Control.Handle);
        try {
          R = WindowRect;
          if (EraseLRCorner)
          {
            Style = unchecked((int)((long)(Borland.Vcl.Units.Windows.GetWindowLong(Control.Handle, -16/* GWL_STYLE */))));
            if ((Style & 0x00100000/* WS_HSCROLL */) != 0 && (Style & 0x00200000/* WS_VSCROLL */) != 0)
            {
              xEdge = Borland.Vcl.Units.Windows.GetSystemMetrics(2/* SM_CXVSCROLL */);
              yEdge = Borland.Vcl.Units.Windows.GetSystemMetrics(3/* SM_CYHSCROLL */);
              // Shrinking by 2 on each side moves inside the 2-pixel frame. With a 200x150 window,
              // R becomes (2,2)-(198,148), and with 17-pixel scroll bars the corner square is
              // (181,131)-(198,148).
              Borland.Vcl.Units.Windows.InflateRect(ref R, -2, -2);
              R = Borland.Vcl.Units.Types.Rect(R.Right - xEdge, R.Bottom - yEdge, R.Right, R.Bottom);
              Borland.Vcl.Units.Windows.FillRect(DC, ref R, Borland.Vcl.Units.Windows.GetSysColorBrush(15/* COLOR_BTNFACE */));
            }
          }
          // Excluding everything more than 2 pixels inside the window edge leaves only a 2-pixel
          // frame, so DrawElement below paints the border without overwriting the client area or
          // the corner just filled.
          Borland.Vcl.Units.Windows.ExcludeClipRect(DC, WindowRect.Left + 2, WindowRect.Top + 2, WindowRect.Right - 2, WindowRect.Bottom - 2);
          Details = GetElementDetails(TThemedEdit.teEditTextNormal);
          // The full window rectangle is passed so the themed frame lines up with the window edge;
          // the clip region restricts what is actually painted.
          DrawElement(DC, Details, WindowRect);
        } finally {
          Borland.Vcl.Units.Windows.ReleaseDC(Control.Handle, DC);
        }
      }
    }

    /// <summary>
    /// Re-reads whether themes are in use. Handles are unloaded only when themes were in use
    /// beforehand, since GetTheme opens handles only in that case. When FUseThemes is false,
    /// nothing is opened, and the cache stays empty until themes are in use again.
    /// </summary>
    public void UpdateThemes()
    {
      if (FUseThemes)
      {
        UnloadThemeData();
      }
      // This is the only place FUseThemes changes after construction. GetTheme and
      // GetThemesEnabled both follow it.
      FUseThemes = UxTheme.UseThemes();
    }

    /// <summary>
    /// The indexer is published as Theme for callers outside C#. Every drawing method passes
    /// through it, so a handle is opened the first time an element is drawn.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Theme")]
    [System.ComponentModel.Browsable(false)]
    public IntPtr this[TThemedElement Element] { [return: THandle()] get { return GetTheme(Element); } }
    [System.ComponentModel.Browsable(false)]
    public event TNotifyEvent OnThemeChange
    {
      // Adding a handler stores it through set_OnThemeChange, replacing any handler stored before
      // rather than combining with it.
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add { set_OnThemeChange(value); }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove { FOnThemeChange = null; }
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public TNotifyEvent get_OnThemeChange() { return FOnThemeChange; }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void set_OnThemeChange(TNotifyEvent Value) { FOnThemeChange = Value; }
    /// <summary>
    /// Reports only whether the theme library loaded at construction, regardless of whether themes
    /// are currently in use; ThemesEnabled is the combined test.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public bool ThemesAvailable { get { return FThemesAvailable; } }
    [System.ComponentModel.Browsable(false)]
    public bool ThemesEnabled { get { return GetThemesEnabled(); } }
    /// <summary>
    /// The remaining members forward the Delphi TObject methods to TObjectHelper, with this
    /// instance or the MetaClass as the subject.
    /// </summary>
    public void Free()
      { Borland.Delphi.TObjectHelper.Free(this); }
    [return: Borland.Delphi.TAliasType(typeof(Borland.Delphi.ClassReference))]
    public Borland.Delphi.ClassReference ClassType()
      { Borland.Delphi.ClassReference result = Borland.Delphi.TObjectHelper.ClassType(this); return result; }
    /// <summary>
    /// Class-level methods take the MetaClass reference as Self in place of a Delphi class method's
    /// implicit class parameter.
    /// </summary>
    [Borland.Delphi.TMethod(4u)]
    public static string ClassName(Borland.Vcl.TThemeServices.MetaClass Self)
      { string result = Borland.Delphi.TObjectHelper.ClassName(Self); return result; }
    [Borland.Delphi.TMethod(4u)]
    public static bool ClassNameIs(Borland.Vcl.TThemeServices.MetaClass Self, [In] string Name)
      { bool result = Borland.Delphi.TObjectHelper.ClassNameIs(Self, Name); return result; }
    [Borland.Delphi.TMethod(4u)]
    [return: Borland.Delphi.TAliasType(typeof(Borland.Delphi.ClassReference))]
    public static Borland.Delphi.ClassReference ClassParent(Borland.Vcl.TThemeServices.MetaClass Self)
      { Borland.Delphi.ClassReference result = Borland.Delphi.TObjectHelper.ClassParent(Self); return result; }
    [Borland.Delphi.TMethod(4u)]
    public static Type ClassInfo(Borland.Vcl.TThemeServices.MetaClass Self)
      { Type result = Borland.Delphi.TObjectHelper.ClassInfo(Self); return result; }
    [Borland.Delphi.TMethod(4u)]
    public static bool InheritsFrom(Borland.Vcl.TThemeServices.MetaClass Self, Borland.Delphi.ClassReference AClass)
      { bool result = Borland.Delphi.TObjectHelper.InheritsFrom(Self, AClass); return result; }
    [Borland.Delphi.TMethod(4u)]
    public static System.Reflection.MemberInfo MethodAddress(Borland.Vcl.TThemeServices.MetaClass Self, [In] string AName)
      { System.Reflection.MemberInfo result = Borland.Delphi.TObjectHelper.MethodAddress(Self, AName); return result; }
    [Borland.Delphi.TMethod(4u)]
    public static string MethodName(Borland.Vcl.TThemeServices.MetaClass Self, System.Reflection.MemberInfo ACode)
      { string result = Borland.Delphi.TObjectHelper.MethodName(Self, ACode); return result; }
    public object FieldAddress([In] string AName)
      { object result = Borland.Delphi.TObjectHelper.FieldAddress(this, AName); return result; }
    public void Dispatch(ref object Message)
    { Borland.Delphi.TObjectHelper.Dispatch(this, ref Message); }
    /// <summary>
    /// Forces the static initialisation of Borland.Vcl.Units.Themes to run before this type is
    /// used, so ThemeDataNames in GetTheme finds that unit initialised.
    /// </summary>
    static TThemeServices()
    {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Themes).TypeHandle);
    }

    /// <summary>
    /// Class reference for TThemeServices, used where Delphi code passes a class as a value, for
    /// example in ClassName or InheritsFrom above.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(false)]
    public class MetaClass : Borland.Delphi.ClassReference {
      /// <summary>
      /// Shared class reference created by the static constructor below, so it is set before any
      /// code reads it through this type.
      /// </summary>
      public static TThemeServices.MetaClass Instance;
      /// <summary>
      /// The stored type handle ties this class reference to TThemeServices, so helpers that take a
      /// class reference resolve to this type.
      /// </summary>
      public MetaClass() { FInstanceTypeHandle = typeof(TThemeServices).TypeHandle; }
      /// <summary>
      /// After creating Instance, it also runs TThemeServices's static constructor, so the Themes
      /// unit is initialised before CreateInstance or any class method runs.
      /// </summary>
      static MetaClass()
      {
        Instance = new TThemeServices.MetaClass();
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TThemeServices).TypeHandle);
      }

      /// <summary>
      /// Builds a new TThemeServices through the normal constructor, which loads the theme library,
      /// checks comctl32 and reads the current theme setting. The caller then owns an instance that
      /// needs Dispose to close its handles.
      /// </summary>
      public virtual object CreateInstance()
      {
        object result;
        result = new TThemeServices();
        return result;
      }
    }
  }
#endregion
} // !namespace Borland.Vcl
