using System;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl.Units;

namespace Borland.Vcl
{
	/// <summary>
	/// Where an item starts a new column: mbBreak without and mbBarBreak with a dividing line.
	/// Indexes Menus.Breaks.
	/// </summary>
	public enum TMenuBreak : byte
	{
		mbNone,
		mbBreak,
		mbBarBreak
	}

	/// <summary>
	/// What TMenu.FindItem compares: the command id, the submenu handle or the shortcut.
	/// </summary>
	public enum TFindItemKind : byte
	{
		fkCommand,
		fkHandle,
		fkShortCut
	}

	/// <summary>
	/// An item's AutoHotkeys / AutoLineReduction setting; maParent takes the parent's.
	/// </summary>
	public enum TMenuItemAutoFlag : byte
	{
		maAutomatic,
		maManual,
		maParent
	}

	/// <summary>
	/// A menu's AutoHotkeys / AutoLineReduction setting.
	/// </summary>
	public enum TMenuAutoFlag : byte
	{
		maAutomatic,
		maManual
	}

	/// <summary>
	/// How a popup menu is placed against the point it is shown at; also the alignment of
	/// owner-drawn captions.
	/// </summary>
	public enum TPopupAlignment : byte
	{
		paLeft,
		paRight,
		paCenter
	}

	/// <summary>
	/// The animations a popup menu is shown with, one bit each. Shifted left by 10 bits they give
	/// the TPM_*ANIMATION flags of TrackPopupMenu.
	/// </summary>
	[Serializable]
	[Flags]
	[TSetElementType(typeof(TMenuAnimations))]
	public enum TMenuAnimation : byte
	{
		maNone0 = 0,
		maLeftToRight = 1 << 0,
		maRightToLeft = 1 << 1,
		maTopToBottom = 1 << 2,
		maBottomToTop = 1 << 3,
		maNone = 1 << 4
	}

	/// <summary>
	/// The single animations (ordinals) that TMenuAnimation holds as bits.
	/// </summary>
	public enum TMenuAnimations : byte
	{
		maLeftToRight,
		maRightToLeft,
		maTopToBottom,
		maBottomToTop,
		maNone
	}

	public delegate void TMenuChangeEvent(object Sender, TMenuItem Source, bool Rebuild);

	public delegate void TMenuDrawItemEvent(object Sender, TCanvas ACanvas, TRect ARect, bool Selected);

	public delegate void TAdvancedMenuDrawItemEvent(object Sender, TCanvas ACanvas, TRect ARect, TOwnerDrawState State);

	public delegate void TMenuMeasureItemEvent(object Sender, TCanvas ACanvas, ref int Width, ref int Height);

	/// <summary>
	/// Called for each item while menus are walked by Menus.IterateMenus; true stops the walk.
	/// </summary>
	public delegate bool TIterator(TMenuItem MenuItem);

	[TUnitName("Borland.Vcl.Menus")]
	public class EMenuError : Exception
	{
		public EMenuError(string Msg) : base(Msg)
		{
		}
	}

	/// <summary>
	/// Holds a menu item's native menu handle. Kept in its own object so the handle can be
	/// released when the item is collected.
	/// </summary>
	public class TMenuHandle
	{
		public IntPtr Value;

		~TMenuHandle()
		{
			if (Value != IntPtr.Zero)
			{
				Borland.Vcl.Units.Windows.DestroyMenu(Value);
				Value = IntPtr.Zero;
			}
		}
	}

	/// <summary>
	/// Walks the direct children of a menu item.
	/// </summary>
	public class TMenuItemEnumerator
	{
		internal int FIndex;
		internal TMenuItem FMenuItem;

		public TMenuItemEnumerator(TMenuItem AMenuItem)
		{
			FIndex = -1;
			FMenuItem = AMenuItem;
		}

		public TMenuItem GetCurrent()
		{
			return FMenuItem[FIndex];
		}

		public bool MoveNext()
		{
			bool Result = FIndex < FMenuItem.Count - 1;
			if (Result)
				FIndex = FIndex + 1;
			return Result;
		}

		public TMenuItem Current
		{
			get { return GetCurrent(); }
		}
	}

	/// <summary>
	/// One slot on Menus.ShortCutItems: the item a shortcut search is working on. Value is
	/// cleared when the item is destroyed meanwhile.
	/// </summary>
	public class ShortCutEntry
	{
		public TMenuItem Value;

		public ShortCutEntry(TMenuItem AValue)
		{
			Value = AValue;
		}
	}

	/// <summary>
	/// The stack of items being handled by shortcut searches (Menus.ShortCutItems).
	/// </summary>
	public class TMenuItemStack : TStack
	{
		/// <summary>
		/// Clears every slot that refers to AItem, so a search notices that its item was destroyed.
		/// </summary>
		public void ClearItem(TMenuItem AItem)
		{
			int I;
			for (I = 0; I < FList.Count; I++)
			{
				ShortCutEntry Entry = FList[I] as ShortCutEntry;
				if (Entry != null && object.Equals(Entry.Value, AItem))
					Entry.Value = null;
			}
		}
	}

	/// <summary>
	/// The popup menus alive in the program (Menus.PopupList). Window is the handle that owns
	/// popup menus shown by TrackPopupMenu and receives their messages.
	/// </summary>
	public class TPopupList : TList
	{
		protected internal IntPtr FWindow;

		public IntPtr Window
		{
			get { return FWindow; }
		}

		public new void Add(object Popup)
		{
			base.Add(Popup);
		}

		public new void Remove(object Popup)
		{
			base.Remove(Popup);
		}
	}

	/// <summary>
	/// The state PopulateMenu shares with AddIn while the items are appended to a native menu.
	/// </summary>
	internal class MenuPopulateState
	{
		public IntPtr FHandle;
		public bool MenuRightToLeft;

		/// <summary>
		/// Appends one item; false keeps the walk going over every item.
		/// </summary>
		public bool AddIn(TMenuItem MenuItem)
		{
			MenuItem.AppendTo(FHandle, MenuRightToLeft);
			return false;
		}
	}

	/// <summary>
	/// The state TMenu.FindItem shares with Find while the menus are walked.
	/// </summary>
	internal class MenuItemFinder
	{
		public int Value;
		public TFindItemKind Kind;
		public TMenuItem FoundItem;

		/// <summary>
		/// Matches the item by command id, by its handle (only items with subitems have one) or
		/// by shortcut; submenus are searched in turn. True stops the walk.
		/// </summary>
		public bool Find(TMenuItem Item)
		{
			bool Result = false;
			if (FoundItem == null)
			{
				switch (Kind)
				{
					case TFindItemKind.fkCommand:
						if (Value == Item.Command)
							FoundItem = Item;
						break;
					case TFindItemKind.fkHandle:
						if (Item.Count > 0 && Value == (int)Item.Handle)
							FoundItem = Item;
						break;
					case TFindItemKind.fkShortCut:
						if (Value == (int)Item.ShortCut)
							FoundItem = Item;
						break;
				}
				if (FoundItem == null && Item.Count > 0)
					Menus.IterateMenus(Find, Item.FMerged, Item);
			}
			Result = FoundItem != null;
			return Result;
		}
	}

	/// <summary>
	/// The Win32 flag each menu-item setting gives in AppendTo, indexed by the setting.
	/// </summary>
	internal static class MenuFlagTables
	{
		/// <summary>MFT_RADIOCHECK for a radio item.</summary>
		public static readonly uint[] IRadios = new uint[] { 0, 0x200 };
		/// <summary>MFT_RIGHTORDER for a right-to-left menu.</summary>
		public static readonly uint[] IRTL = new uint[] { 0, 0x2000 };
		/// <summary>MFT_OWNERDRAW.</summary>
		public static readonly uint[] IOwnerDraw = new uint[] { 0, 0x100 };
		/// <summary>MFS_DEFAULT for the default item.</summary>
		public static readonly uint[] IDefaults = new uint[] { 0, 0x1000 };
	}

	/// <summary>
	/// Theme states of the menu parts used when an item is drawn with themes.
	/// </summary>
	internal static class MenuThemeStates
	{
		/// <summary>
		/// MENU_POPUPCHECK states, indexed [Enabled, RadioItem]: check mark disabled 2 / normal 1,
		/// bullet disabled 4 / normal 3.
		/// </summary>
		public static readonly uint[,] CheckMarkStates = new uint[,] { { 2, 4 }, { 1, 3 } };
		/// <summary>MENU_POPUPCHECKBACKGROUND states, indexed by Enabled: disabled 1, normal 2.</summary>
		public static readonly uint[] CheckMarkBkgs = new uint[] { 1, 2 };
	}

	/// <summary>
	/// Tables used when an item is drawn without themes.
	/// </summary>
	internal static class MenuDrawTables
	{
		/// <summary>DrawText alignment by TPopupAlignment: DT_LEFT, DT_RIGHT, DT_CENTER.</summary>
		public static readonly int[] Alignments = new int[] { 0, 2, 1 };
		/// <summary>DrawEdge edge around the glyph by Checked: BDR_RAISEDINNER, BDR_SUNKENOUTER.</summary>
		public static readonly int[] EdgeStyle = new int[] { 4, 2 };
	}
}
