/*
 * Models one node of a menu tree and mirrors it into a native Windows menu. Each item holds its
 * caption, check, enable and visibility state, shortcut, image and an ordered list of child items,
 * and builds its native menu handle lazily on first use. Every setter reports through MenuChanged
 * to the parent's SubItemChanged, which the parent installs in Insert; the parent rebuilds its
 * native menu and the notice climbs to the root and its owning TMainMenu. Rebuilding runs
 * GetHandle, then PopulateMenu, which may first reassign hotkeys and hide surplus separators, then
 * each child's AppendTo. Owner-drawn items are measured and painted by themed, left-to-right or
 * right-to-left routines, and an attached action pushes its property values in through
 * ActionChange.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Xml;
using Borland.Delphi;
using Borland.Vcl.Units;

namespace Borland.Vcl
{
	[global::Borland.Delphi.TUnitName("Borland.Vcl.Menus")]
	[RootDesignerSerializer("", "", false)]
	public class TMenuItem : Component, IMenuItem, global::System.IDisposable, IComponentHost, IPersistentNamed
	{
		/// <summary>
		/// Class-reference object for TMenuItem: code holding the shared Instance can create menu
		/// items through CreateInstance without naming the concrete type.
		/// </summary>
		[CLSCompliant(false)]
		[ComVisible(false)]
		public class MenuItemClass : global::Borland.Delphi.ClassReference
		{
			public static MenuItemClass Instance;

			public MenuItemClass()
			{
				this.FInstanceTypeHandle = typeof(TMenuItem).TypeHandle;
			}

			/// <summary>
			/// Builds the single Instance and then forces TMenuItem's static constructor, which in
			/// turn runs the Menus static constructor, so the menu tables are set up before any
			/// item is created through this reference.
			/// </summary>
			static MenuItemClass()
			{
				Instance = new MenuItemClass();
				RuntimeHelpers.RunClassConstructor(typeof(TMenuItem).TypeHandle);
			}

			public virtual object CreateInstance(Component AOwner)
			{
				return new TMenuItem(AOwner);
			}

			/// <summary>
			/// Passes registry registration for this class straight to the component helper.
			/// </summary>
			protected internal virtual void UpdateRegistry(bool Register, [global::System.Runtime.InteropServices.In] string ClassID, [global::System.Runtime.InteropServices.In] string ProgID)
			{
				TComponentHelper.UpdateRegistry(this, Register, ClassID, ProgID);
			}
		}

		/// <summary>
		/// A caption of exactly "-" marks the item as a separator; IsLine, AppendTo, DoDrawText,
		/// MeasureItem and the draw routines all test for that value.
		/// </summary>
		internal string FCaption;

		internal bool FChecked;

		internal bool FEnabled;

		internal bool FDefault;

		/// <summary>
		/// maParent means the setting is inherited; GetAutoHotkeys resolves it by walking up the
		/// parents. FAutoLineReduction below works the same way through GetAutoLineReduction.
		/// </summary>
		internal TMenuItemAutoFlag FAutoHotkeys;

		internal TMenuItemAutoFlag FAutoLineReduction;

		internal bool FRadioItem;

		internal bool FVisible;

		/// <summary>
		/// Among one parent's children group indexes must not decrease from first to last; Insert
		/// and VerifyGroupIndex enforce this, and radio items switch each other off only within the
		/// same group.
		/// </summary>
		internal byte FGroupIndex;

		/// <summary>
		/// -1 means no image from the image list; the constructor sets this and the draw and
		/// measure code test for it.
		/// </summary>
		internal int FImageIndex;

		internal TMenuActionLink FActionLink;

		internal TMenuBreak FBreak;

		internal TBitmap FBitmap;

		/// <summary>
		/// Native command ID taken from Menus.UniqueCommand in the constructor and handed back to
		/// Menus.CommandPool in Dispose; AppendTo uses it as the native item ID, and SetChecked and
		/// SetEnabled use it to address the item in the parent's native menu.
		/// </summary>
		internal ushort FCommand;

		internal THelpContext FHelpContext;

		internal string FHint;

		/// <summary>
		/// Null until the first Insert; GetCount and IndexOf treat null as an empty list, while
		/// GetItem reports an error.
		/// </summary>
		internal TList FItems;

		internal TShortCut FShortCut;

		internal TMenuItem FParent;

		/// <summary>
		/// Another item whose children are appended into this item's native menu by PopulateMenu;
		/// FMergedWith below is the back-link on that other item, and RebuildHandle passes rebuild
		/// requests along it.
		/// </summary>
		internal TMenuItem FMerged;

		internal TMenuItem FMergedWith;

		/// <summary>
		/// Read from the root item by GetParentMenu; PopulateMenu uses it to decide whether hotkeys
		/// and lines are rethought and whether the menu is right-to-left.
		/// </summary>
		internal TMenu FMenu;

		/// <summary>
		/// Set when a rebuild is requested while the component is still being read from a stream;
		/// Loaded replays the rebuild once reading has finished.
		/// </summary>
		internal bool FStreamedRebuild;

		/// <summary>
		/// Registered with SubMenuImages so ImageListChange runs when that image list changes.
		/// </summary>
		internal TChangeLink FImageChangeLink;

		internal TCustomImageList FSubMenuImages;

		/// <summary>
		/// While the item is a child this holds the parent's SubItemChanged; Delete sets it back to
		/// null.
		/// </summary>
		internal TMenuChangeEvent FOnChange;

		internal TNotifyEvent FOnClick;

		internal TMenuDrawItemEvent FOnDrawItem;

		internal TAdvancedMenuDrawItemEvent FOnAdvancedDrawItem;

		internal TMenuMeasureItemEvent FOnMeasureItem;

		internal bool FAutoCheck;

		/// <summary>
		/// Wrapper around the native menu handle; a Value of zero means the native menu has not
		/// been created yet or has been destroyed by RebuildHandle.
		/// </summary>
		internal TMenuHandle FHandle;

		/// <summary>
		/// Guards Dispose so a second call does nothing.
		/// </summary>
		protected internal bool Disposed_;

		/// <summary>
		/// Appends this item as the last entry of the native menu Menu. An item with children is
		/// added as a submenu that uses its own handle, which GetHandle creates and fills on
		/// demand, so appending the children of a subtree builds the native menus below it too.
		/// Invisible items are skipped entirely, and they take no native position.
		/// </summary>
		internal void AppendTo([THandle] IntPtr Menu, bool ARightToLeft)
		{
			if (!FVisible)
			{
				return;
			}
			tagMENUITEMINFO mii = default(tagMENUITEMINFO);
			string text = FCaption;
			// An item with children becomes a submenu; that branch never gets shortcut text.
			if (GetCount() > 0)
			{
				mii.hSubMenu = GetHandle();
			}
			else if (FShortCut != 0)
			{
				// Shortcut text is added after a tab unless the item sits on the bar of a main
				// menu, that is its parent is the root and the root's owner is a TMainMenu. For
				// example a "Save" item with a shortcut inside a "File" submenu shows "Save", a
				// tab and the shortcut's text.
				if (Parent == null || Parent.Parent != null || !typeof(TMainMenu).IsInstanceOfType(TComponentHelper.get_Owner(Parent)))
				{
					text = text + "\t" + Menus.ShortCutToText(FShortCut);
				}
			}
			// The low byte of GetVersion is the major version of Windows; before version 4 the
			// item is added with InsertMenu and flag bits instead of a MENUITEMINFO structure.
			if ((Borland.Vcl.Units.Windows.GetVersion() & 0xFF) < 4)
			{
				// Each flag comes from a Menus table indexed by a boolean or by the break style,
				// so the tables must hold one entry for false and one for true.
				int item = (int)(Menus.Breaks[(byte)FBreak] | Menus.Checks[FChecked ? 1 : 0] | Menus.Enables[FEnabled ? 1 : 0] | Menus.Separators[(Borland.Delphi.Units.System.CompareStrings(FCaption, "-") == 0) ? 1 : 0]) | 0x400;
				if (GetCount() > 0)
				{
					// A submenu passes its own menu handle in the ID slot and the plain caption,
					// without shortcut text.
					Borland.Vcl.Units.Windows.InsertMenu(Menu, uint.MaxValue, 0x10u | (uint)item, GetHandle(), FCaption);
				}
				else
				{
					Borland.Vcl.Units.Windows.InsertMenu(Menu, uint.MaxValue, (uint)item, (IntPtr)Command, text);
				}
				return;
			}
			// The structure size has to be filled in before the structure is passed to
			// InsertMenuItem.
			mii.cbSize = (uint)Marshal.SizeOf(typeof(tagMENUITEMINFO));
			mii.fMask = 0x3F;
			TMenu parentMenu = GetParentMenu();
			TCustomImageList imageList = GetImageList();
			// The item is owner-drawn when its root menu draws its own items or has an image list,
			// or when the item has a non-empty bitmap; with no root menu and no bitmap it is drawn
			// by the system.
			bool flag;
			if ((parentMenu == null || (!parentMenu.OwnerDraw && imageList == null)) && (FBitmap == null || FBitmap.Empty))
			{
				flag = false;
			}
			else
			{
				flag = true;
			}
			// For children of an item owned by a TMainMenu on Windows 6.0 or later with themes
			// available, the choice is narrowed: the item stays owner-drawn only with an image
			// index into a list, a bitmap object (even an empty one) or an owner-draw menu.
			if (typeof(TMainMenu).IsInstanceOfType(TComponentHelper.get_Owner(Parent)) && SysUtils.CheckWin32Version(6, 0) && Themes.ThemeServices().ThemesAvailable)
			{
				if (!flag || ((imageList == null || FImageIndex == -1) && FBitmap == null && !parentMenu.OwnerDraw))
				{
					flag = false;
				}
				else
				{
					flag = true;
				}
			}
			// The type and state flags are built from lookup tables indexed by the item's
			// booleans, in the same way as in the older branch above.
			mii.fType = MenuFlagTables.IRadios[FRadioItem ? 1 : 0] | Menus.Breaks[(byte)FBreak] | Menus.Separators[(Borland.Delphi.Units.System.CompareStrings(FCaption, "-") == 0) ? 1 : 0] | MenuFlagTables.IRTL[ARightToLeft ? 1 : 0] | MenuFlagTables.IOwnerDraw[flag ? 1 : 0];
			mii.fState = Menus.Checks[FChecked ? 1 : 0] | Menus.Enables[FEnabled ? 1 : 0] | MenuFlagTables.IDefaults[FDefault ? 1 : 0];
			// The command ID lets a WM_COMMAND message be mapped back to this item.
			mii.wID = Command;
			mii.hSubMenu = IntPtr.Zero;
			mii.hbmpChecked = IntPtr.Zero;
			mii.hbmpUnchecked = IntPtr.Zero;
			if (GetCount() > 0)
			{
				mii.hSubMenu = GetHandle();
			}
			// The caption is copied to unmanaged memory for the insert call and released in the
			// finally block whether or not the insert succeeds. The position uint.MaxValue,
			// together with the by-position flag, appends the entry at the end of the menu.
			IntPtr intPtr = Marshal.StringToHGlobalAuto(text);
			try
			{
				mii.dwTypeData = intPtr;
				Borland.Vcl.Units.Windows.InsertMenuItem(Menu, uint.MaxValue, (global::Borland.Delphi.LongBool)(-1), ref mii);
			}
			finally
			{
				Marshal.FreeHGlobal(intPtr);
			}
		}

		/// <summary>
		/// Change handler of the action link; it ignores notices from anything other than the
		/// current Action and then copies every linked property, because CheckDefaults is false.
		/// </summary>
		internal void DoActionChange(object Sender)
		{
			if (object.Equals(Sender, Action))
			{
				ActionChange(Sender, false);
			}
		}

		/// <summary>
		/// Reader for the "ShortCutText" property registered in DefineProperties; the text becomes
		/// a shortcut through the ShortCut setter, which also reports the change.
		/// </summary>
		internal void ReadShortCutText(TReader Reader)
		{
			ShortCut = Menus.TextToShortCut(Reader.ReadString());
		}

		/// <summary>
		/// Links the children of Menu into this item's native menu, or unlinks them when Menu is
		/// null. A menu that is already being destroyed is ignored. The old merged item loses its
		/// back-link, the new one gets one plus a free notification, so Notification calls
		/// MergeWith(null) when it goes away. Passing the current merged item again does nothing.
		/// </summary>
		internal void MergeWith(TMenuItem Menu)
		{
			if (Menu != null && (TComponentHelper.get_ComponentState(Menu) & TComponentState.csDestroying) != 0)
			{
				return;
			}
			if (FMerged != Menu)
			{
				if (FMerged != null)
				{
					FMerged.FMergedWith = null;
				}
				FMerged = Menu;
				if (FMerged != null)
				{
					FMerged.FMergedWith = this;
					FMerged.FreeNotification(this);
				}
				RebuildHandle();
			}
		}

		/// <summary>
		/// Clears and refills this item's native menu. While the component is being destroyed
		/// nothing happens; while it is being read the request is stored in FStreamedRebuild. When
		/// this item is merged into another, that item rebuilds instead, because the native entries
		/// live in its menu.
		/// </summary>
		internal void RebuildHandle()
		{
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDestroying) != 0)
			{
				return;
			}
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csReading) != 0)
			{
				FStreamedRebuild = true;
				return;
			}
			if (FMergedWith != null)
			{
				FMergedWith.RebuildHandle();
				return;
			}
			// Entries are removed from the last position down so the positions still to be visited
			// keep their meaning. With 3 entries and none of them flagged, positions 2, 1 and 0
			// are removed in turn. Entries whose state has bit 4 set stay in the menu.
			int num = Borland.Vcl.Units.Windows.GetMenuItemCount(Handle);
			bool flag = num == 0;
			if (num > 0)
			{
				do
				{
					if ((Borland.Vcl.Units.Windows.GetMenuState(Handle, (uint)(num - 1), 0x400u) & 4) == 0L)
					{
						Borland.Vcl.Units.Windows.RemoveMenu(Handle, (uint)(num - 1), 1024u);
						flag = true;
					}
					num--;
				}
				while (num > 0);
			}
			// When the menu had entries and every one was kept, there is nothing to refill and no
			// change is reported.
			if (!flag)
			{
				return;
			}
			// The root item of a TMainMenu that ends up with no entries gives its native menu back
			// and zeroes the handle, so the next GetHandle creates a fresh one; every other item
			// is refilled.
			if (FParent == null && typeof(TMainMenu).IsInstanceOfType(FMenu) && Borland.Vcl.Units.Windows.GetMenuItemCount(Handle) == 0)
			{
				Borland.Vcl.Units.Windows.DestroyMenu(FHandle.Value);
				FHandle.Value = IntPtr.Zero;
			}
			else
			{
				PopulateMenu();
			}
			MenuChanged(false);
		}

		/// <summary>
		/// Fills the native menu with this item's children and then the merged item's. Reading
		/// Handle here is safe when GetHandle is the caller, because that call has already stored
		/// the new handle and no longer sees zero.
		/// </summary>
		internal void PopulateMenu()
		{
			// Only an item whose FMenu is a TMainMenu rethinks here, without forcing, so
			// AutoHotkeys, AutoLineReduction and design mode still decide whether anything
			// changes.
			if (FMenu != null && typeof(TMainMenu).IsInstanceOfType(FMenu))
			{
				InternalRethinkHotkeys(false);
				InternalRethinkLines(false);
			}
			MenuPopulateState data = new MenuPopulateState();
			data.FHandle = Handle;
			// Without a parent menu the entries are laid out left to right.
			data.MenuRightToLeft = (FMenu != null) ? FMenu.IsRightToLeft() : false;
			Menus.IterateMenus(data.AddIn, FMerged, this);
		}

		/// <summary>
		/// Runs in the parent when one of its children reports a change, because the child's native
		/// entry lives in this item's menu. A rebuild happens only when a native menu exists or
		/// this item is merged into another; otherwise the menu is built later by GetHandle. The
		/// notice then climbs with Rebuild set to false so ancestors do not rebuild too, and at the
		/// root it reaches the owning TMainMenu.
		/// </summary>
		internal void SubItemChanged(object Sender, TMenuItem Source, bool Rebuild)
		{
			if (Rebuild && ((FHandle != null && FHandle.Value != IntPtr.Zero) || FMergedWith != null))
			{
				RebuildHandle();
			}
			if (Parent != null)
			{
				Parent.SubItemChanged(this, Source, false);
			}
			else if (TComponentHelper.get_Owner(this) is TMainMenu)
			{
				(TComponentHelper.get_Owner(this) as TMainMenu).ItemChanged();
			}
		}

		/// <summary>
		/// Unchecks every other radio item of the same parent with the same group index;
		/// SetChecked(false) does not call back here, so there is no recursion.
		/// </summary>
		internal void TurnSiblingsOff()
		{
			if (FParent != null)
			{
				int num = FParent.Count - 1;
				for (int num2 = 0; num2 <= num; num2++)
				{
					TMenuItem tMenuItem = FParent[num2];
					if (!object.Equals(tMenuItem, this) && tMenuItem.FRadioItem && tMenuItem.GroupIndex == GroupIndex)
					{
						tMenuItem.SetChecked(false);
					}
				}
			}
		}

		/// <summary>
		/// Keeps group indexes non-decreasing around Position: any earlier child with a higher
		/// index than Value is reported as an error, and any child at or after Position with a
		/// lower index is raised to Value through the field, without a change notice. With children
		/// [0, 2, 3], Position 1 and Value 2 pass unchanged; with Position 2 and Value 1 the child
		/// holding 2 comes before Position and triggers the error.
		/// </summary>
		internal void VerifyGroupIndex(int Position, byte Value)
		{
			int num = GetCount() - 1;
			for (int i = 0; i <= num; i++)
			{
				if (i < Position)
				{
					if (this[i].GroupIndex > Value)
					{
						Menus.Error(Borland.Delphi.Units.System.LoadTypeResString(typeof(Consts), "Borland.Vcl.Consts:SGroupIndexTooLow"));
					}
				}
				else if (this[i].GroupIndex < Value)
				{
					this[i].FGroupIndex = Value;
				}
			}
		}

		internal TBasicAction GetAction()
		{
			if (FActionLink != null)
			{
				return FActionLink.Action;
			}
			return null;
		}

		/// <summary>
		/// The getter creates an empty bitmap on first read and sets it transparent on every read,
		/// so reading Bitmap is enough to make FBitmap non-null.
		/// </summary>
		internal TBitmap GetBitmap()
		{
			if (FBitmap == null)
			{
				FBitmap = new TBitmap();
			}
			FBitmap.Transparent = true;
			return FBitmap;
		}

		/// <summary>
		/// Null detaches the current action and drops its link. Otherwise the link is created once
		/// through GetActionLinkClass, pointed at the action and hooked to DoActionChange, and the
		/// action's values are copied in. While the action is still loading, values already set on
		/// the item are kept. The free notification makes Notification clear Action when the action
		/// is destroyed.
		/// </summary>
		internal void SetAction(TBasicAction Value)
		{
			if (Value == null)
			{
				FActionLink.Free();
				FActionLink = null;
				return;
			}
			if (FActionLink == null)
			{
				FActionLink = GetActionLinkClass().Create(this) as TMenuActionLink;
			}
			FActionLink.Action = Value;
			FActionLink.set_OnChange(new TNotifyEvent(DoActionChange));
			ActionChange(Value, (TComponentHelper.get_ComponentState(Value) & TComponentState.csLoading) != 0);
			Value.FreeNotification(this);
		}

		/// <summary>
		/// Value is handed to Assign on the item's own bitmap rather than stored, so the item never
		/// keeps the caller's object.
		/// </summary>
		internal void SetBitmap(TBitmap Value)
		{
			if (FBitmap == null)
			{
				FBitmap = new TBitmap();
			}
			FBitmap.Assign(Value);
			MenuChanged(true);
		}

		/// <summary>
		/// Moves the change link and free notification from the old image list to the new one, so
		/// ImageListChange and Notification follow the current list, and then refreshes the items.
		/// </summary>
		internal void SetSubMenuImages(TCustomImageList Value)
		{
			if (FSubMenuImages != null)
			{
				FSubMenuImages.UnRegisterChanges(FImageChangeLink);
			}
			FSubMenuImages = Value;
			if (FSubMenuImages != null)
			{
				FSubMenuImages.RegisterChanges(FImageChangeLink);
				FSubMenuImages.FreeNotification(this);
			}
			UpdateItems();
		}

		/// <summary>
		/// Only changes from the current submenu image list trigger a refresh.
		/// </summary>
		internal void ImageListChange(object Sender)
		{
			if (object.Equals(Sender, SubMenuImages))
			{
				UpdateItems();
			}
		}

		/// <summary>
		/// Asks each direct child to update itself from its action; each child's InitiateAction
		/// only updates that child's link and goes no deeper.
		/// </summary>
		internal void InitiateActions()
		{
			int num = Count - 1;
			for (int i = 0; i <= num; i++)
			{
				this[i].InitiateAction();
			}
		}

		/// <summary>
		/// A property whose value comes from the action link is not written to the stream, because
		/// loading the action restores it; with no link, or a link that does not control the
		/// property, the item's own value is stored. The checks below follow the same rule for the
		/// other properties.
		/// </summary>
		internal bool IsCaptionStored()
		{
			int num;
			if (ActionLink != null && FActionLink.IsCaptionLinked())
			{
				num = 0;
			}
			else
			{
				num = 1;
			}
			return num != 0;
		}

		internal bool IsCheckedStored()
		{
			int num;
			if (ActionLink != null && FActionLink.IsCheckedLinked())
			{
				num = 0;
			}
			else
			{
				num = 1;
			}
			return num != 0;
		}

		internal bool IsEnabledStored()
		{
			int num;
			if (ActionLink != null && FActionLink.IsEnabledLinked())
			{
				num = 0;
			}
			else
			{
				num = 1;
			}
			return num != 0;
		}

		internal bool IsHelpContextStored()
		{
			int num;
			if (ActionLink != null && FActionLink.IsHelpContextLinked())
			{
				num = 0;
			}
			else
			{
				num = 1;
			}
			return num != 0;
		}

		internal bool IsHintStored()
		{
			int num;
			if (ActionLink != null && FActionLink.IsHintLinked())
			{
				num = 0;
			}
			else
			{
				num = 1;
			}
			return num != 0;
		}

		internal bool IsImageIndexStored()
		{
			int num;
			if (ActionLink != null && FActionLink.IsImageIndexLinked())
			{
				num = 0;
			}
			else
			{
				num = 1;
			}
			return num != 0;
		}

		/// <summary>
		/// OnClick is left out of the stream when the link supplies the action's OnExecute in its
		/// place.
		/// </summary>
		internal bool IsOnClickStored()
		{
			int num;
			if (ActionLink != null && FActionLink.IsOnExecuteLinked())
			{
				num = 0;
			}
			else
			{
				num = 1;
			}
			return num != 0;
		}

		internal bool IsShortCutStored()
		{
			int num;
			if (ActionLink != null && FActionLink.IsShortCutLinked())
			{
				num = 0;
			}
			else
			{
				num = 1;
			}
			return num != 0;
		}

		internal bool IsVisibleStored()
		{
			int num;
			if (ActionLink != null && FActionLink.IsVisibleLinked())
			{
				num = 0;
			}
			else
			{
				num = 1;
			}
			return num != 0;
		}

		/// <summary>
		/// Gives each visible, non-separator child a unique hotkey and returns true when any item
		/// needed one assigned. It runs when forced, or outside design mode when AutoHotkeys
		/// resolves to true. Keys set by hand are claimed first; the rest are then assigned letters
		/// from their own captions over several attempts, and the best attempt is written back into
		/// the captions.
		/// </summary>
		internal bool InternalRethinkHotkeys(bool ForceRethink)
		{
			AvailabilityState data = default(AvailabilityState);
			bool flag = false;
			if (ForceRethink || ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0 && GetAutoHotkeys()))
			{
				// The pool of letters still free starts as Menus.ValidMenuHotkeys; ClaimHotkey
				// removes each letter once it is taken.
				data.LAvailable = Menus.ValidMenuHotkeys;
				data.LBestCount = 0;
				data.LDid = new TStringList();
				data.LDoing = new TStringList();
				// The work list of items still needing a hotkey; InsertObject at position 0 keeps
				// it in reverse menu order.
				TStringList tStringList = new TStringList();
				data.LBest = new TStringList();
				string text;
				string hotkey;
				int num = Count - 1;
				for (int i = 0; i <= num; i++)
				{
					if (this[i].Visible && Borland.Delphi.Units.System.CompareStrings(this[i].FCaption, "-") != 0 && Borland.Delphi.Units.System.CompareStrings(this[i].FCaption, "") != 0)
					{
						// A caption with no marked hotkey goes straight to the work list.
						string found = Menus.GetHotkey(this[i].FCaption);
						hotkey = (Borland.Delphi.Units.System.CompareStrings(found, null) != 0) ? found.ToUpper() : "";
						if (Borland.Delphi.Units.System.CompareStrings(hotkey, "") == 0)
						{
							tStringList.InsertObject(0, this[i].FCaption, this[i]);
						}
						else if (Borland.Delphi.Units.System.Pos(hotkey, Menus.ValidMenuHotkeys) != 0 && !ClaimHotkey(ref data, hotkey))
						{
							// A marked key already taken by an earlier item is stripped and the
							// item competes again; a marked key that is not in the valid set is
							// left alone and claims nothing.
							this[i].FCaption = Menus.StripHotkey(this[i].FCaption);
							tStringList.InsertObject(0, this[i].FCaption, this[i]);
						}
					}
				}
				// The pool left after the hand-set keys are claimed; each attempt starts again
				// from this state.
				string available = data.LAvailable;
				// At most one attempt per item needing a key.
				int attempts = tStringList.Count;
				if (attempts > 0)
				{
					do
					{
						data.LAvailable = available;
						data.LDoing.Assign(tStringList);
						data.LDid.Clear();
						for (int j = data.LDoing.Count - 1; j >= 0; j--)
						{
							text = data.LDoing.get_Strings(j);
							for (int k = 1; k <= (text?.Length ?? 0); k++)
							{
								string letter = Borland.Delphi.Units.System.CopyString(text, k, 1);
								hotkey = (Borland.Delphi.Units.System.CompareStrings(letter, null) != 0) ? letter.ToUpper() : "";
								if (ClaimHotkey(ref data, hotkey))
								{
									if (SysUtils.SysLocale.FarEast)
									{
										InsertHotkey(ref text, hotkey, k);
									}
									else
									{
										Borland.Delphi.Units.System.InsertString("&", ref text, k);
									}
									data.LDid.AddObject(text, data.LDoing.get_Objects(j));
									data.LDoing.Delete(j);
									break;
								}
							}
						}
						// An attempt is kept only when it assigned more keys than the best one so
						// far.
						if (data.LDid.Count > data.LBestCount)
						{
							RecordBest(ref data);
						}
						// Items that got no key are moved to the end of the work list so the next
						// attempt, which starts from the end, serves them first; when every item
						// got a key the loop stops.
						if (data.LDoing.Count > 0)
						{
							int num2 = data.LDoing.Count - 1;
							for (int j = 0; j <= num2; j++)
							{
								int index = tStringList.IndexOfObject(data.LDoing.get_Objects(j));
								tStringList.Move(index, tStringList.Count - 1);
							}
						}
						else
						{
							break;
						}
						attempts--;
					}
					while (attempts != 0);
				}
				// When no attempt was recorded, the last attempt's state is recorded, so LBest
				// still holds every item of the work list; with an empty work list it stays empty
				// and the method returns false.
				if (data.LBestCount == 0)
				{
					RecordBest(ref data);
				}
				flag = data.LBest.Count > 0;
				int num3 = data.LBest.Count - 1;
				for (int j = 0; j <= num3; j++)
				{
					text = data.LBest.get_Strings(j);
					// Only in Far East locales, a caption still without '&' is passed to
					// InsertHotkey with the last letter of the recorded pool, and that letter is
					// removed from the pool.
					bool noHotkey = SysUtils.SysLocale.FarEast ? Borland.Delphi.Units.System.Pos("&", text) == 0 : false;
					if (noHotkey && Borland.Delphi.Units.System.CompareStrings(data.LBestAvailable, "") != 0 && Borland.Delphi.Units.System.Pos("&", text) == 0)
					{
						InsertHotkey(ref text, Borland.Delphi.Units.System.CopyString(data.LBestAvailable, data.LBestAvailable?.Length ?? 0, 1), 0);
						Borland.Delphi.Units.System.DeleteString(ref data.LBestAvailable, data.LBestAvailable?.Length ?? 0, 1);
					}
					(data.LBest.get_Objects(j) as TMenuItem).FCaption = text;
				}
			}
			return flag;
		}

		/// <summary>
		/// A change reports Rebuild true, so the parent's native menu is rebuilt and PopulateMenu
		/// can reassign hotkeys.
		/// </summary>
		internal void SetAutoHotkeys([global::System.Runtime.InteropServices.In] TMenuItemAutoFlag Value)
		{
			if (Value != FAutoHotkeys)
			{
				FAutoHotkeys = Value;
				MenuChanged(true);
			}
		}

		/// <summary>
		/// Hides surplus separators and returns true when any visibility changed. Leading and
		/// trailing separators are hidden, and in a run of separators only the last stays visible.
		/// It writes FVisible directly, so no change notices go out; RethinkLines sends one
		/// afterwards. For [-, A, -, -, B, -] only A, the fourth item and B remain visible.
		/// </summary>
		internal bool InternalRethinkLines(bool ForceRethink)
		{
			bool flag = false;
			if (ForceRethink || ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0 && GetAutoLineReduction()))
			{
				int boundary = 0;
				TMenuItem tMenuItem = null;
				int num = Count - 1;
				// First pass: hides visible separators up to the first visible non-separator,
				// whose index becomes the boundary; if there is none, the boundary stays 0.
				for (int i = 0; i <= num; i++)
				{
					if (this[i].FVisible)
					{
						if (this[i].IsLine())
						{
							this[i].FVisible = false;
							flag = true;
						}
						else
						{
							boundary = i;
							break;
						}
					}
				}
				num = Count - 1;
				// Second pass: tMenuItem is the last separator seen since a visible item. A newer
				// separator hides it, and a following visible item shows it again, so a separator
				// hidden by hand can become visible here; the boundary ends at the last visible
				// non-separator.
				for (int i = boundary; i <= num; i++)
				{
					if (this[i].IsLine())
					{
						if (tMenuItem != null && tMenuItem.FVisible)
						{
							tMenuItem.FVisible = false;
							flag = true;
						}
						tMenuItem = this[i];
					}
					else if (this[i].FVisible)
					{
						if (tMenuItem != null && !tMenuItem.FVisible)
						{
							tMenuItem.FVisible = true;
							flag = true;
						}
						tMenuItem = null;
						boundary = i;
					}
				}
				// Third pass: hides visible separators after the last visible non-separator.
				for (int i = Count - 1; i >= boundary; i--)
				{
					if (this[i].FVisible)
					{
						if (this[i].IsLine())
						{
							this[i].FVisible = false;
							flag = true;
						}
						else
						{
							break;
						}
					}
				}
			}
			return flag;
		}

		internal void SetAutoLineReduction([global::System.Runtime.InteropServices.In] TMenuItemAutoFlag Value)
		{
			if (Value != FAutoLineReduction)
			{
				FAutoLineReduction = Value;
				MenuChanged(true);
			}
		}

		[UIPermission(global::System.Security.Permissions.SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
		internal TMenuItem GetParent()
		{
			return FParent;
		}

		/// <summary>
		/// Copies an action's properties into the item through the public setters, so every change
		/// is reported. Senders that are not TCustomAction are ignored. With CheckDefaults false
		/// every property is replaced; with it true a value is copied only where the item still
		/// holds its default: AutoCheck false, Caption empty, Checked false, Enabled true,
		/// HelpContext 0, Hint empty, ImageIndex -1, ShortCut 0, Visible true, OnClick unassigned.
		/// </summary>
		protected internal virtual void ActionChange(object Sender, bool CheckDefaults)
		{
			if (!(Sender is TCustomAction))
			{
				return;
			}
			TCustomAction tCustomAction = Sender as TCustomAction;
			if (!CheckDefaults || !AutoCheck)
			{
				AutoCheck = tCustomAction.AutoCheck;
			}
			if (!CheckDefaults || Borland.Delphi.Units.System.CompareStrings(Caption, "") == 0)
			{
				Caption = tCustomAction.Caption;
			}
			if (!CheckDefaults || !Checked)
			{
				Checked = tCustomAction.Checked;
			}
			if (!CheckDefaults || Enabled)
			{
				Enabled = tCustomAction.Enabled;
			}
			if (!CheckDefaults || (int)HelpContext == 0)
			{
				HelpContext = tCustomAction.HelpContext;
			}
			if (!CheckDefaults || Borland.Delphi.Units.System.CompareStrings(Hint, "") == 0)
			{
				Hint = tCustomAction.Hint;
			}
			// GroupIndex is taken from the action only by radio items, and with CheckDefaults only
			// while it is still 0.
			if (RadioItem && (!CheckDefaults || GroupIndex == 0))
			{
				GroupIndex = (byte)tCustomAction.GroupIndex;
			}
			if (!CheckDefaults || ImageIndex == -1)
			{
				ImageIndex = tCustomAction.ImageIndex;
			}
			if (!CheckDefaults || ShortCut == 0)
			{
				ShortCut = tCustomAction.ShortCut;
			}
			if (!CheckDefaults || Visible)
			{
				Visible = tCustomAction.Visible;
			}
			if (!CheckDefaults || get_OnClick() == null)
			{
				set_OnClick(tCustomAction.get_OnExecute());
			}
		}

		/// <summary>
		/// Paints the item when the menu is owner-drawn. The operating system flags are worked out
		/// first: version 4.1 or later counts as Win98Plus, major version 5 or later on platform 2
		/// as Win2K, and 5.1 or later as WinXP. Flat menus are queried only when themes are
		/// available.
		/// </summary>
		protected internal virtual void AdvancedDrawItem(TCanvas ACanvas, TRect ARect, TOwnerDrawState State, bool TopLevel)
		{
			OwnerDrawParams data = default(OwnerDrawParams);
			data.TopLevel = TopLevel;
			data.State = State;
			data.ARect = ARect;
			data.ACanvas = ACanvas;
			data.ParentMenu = GetParentMenu();
			data.ImageList = GetImageList();
			data.Selected = (data.State & TOwnerDrawState.odSelected) != 0;
			data.Win98Plus = SysUtils.Win32MajorVersion > 4 || (SysUtils.Win32MajorVersion == 4 && SysUtils.Win32MinorVersion > 0);
			data.Win2K = SysUtils.Win32MajorVersion > 4 && SysUtils.Win32Platform == 2;
			data.WinXP = SysUtils.CheckWin32Version(5, 1);
			if (data.WinXP && Themes.ThemeServices().ThemesAvailable)
			{
				data.WinXPFlatMenus = (int)UxTheme.GetThemeSysBool(IntPtr.Zero, 1001) != 0;
			}
			else
			{
				data.WinXPFlatMenus = false;
			}
			// When the menu draws its own items or has images and a draw handler is assigned, the
			// user handlers do all the drawing: DrawItem raises OnDrawItem, then
			// OnAdvancedDrawItem runs, so both fire when both are set.
			if (data.ParentMenu != null && (data.ParentMenu.OwnerDraw || data.ImageList != null) && (FOnAdvancedDrawItem != null || FOnDrawItem != null))
			{
				DrawItem(data.ACanvas, data.ARect, data.Selected);
				FOnAdvancedDrawItem?.Invoke(this, data.ACanvas, data.ARect, data.State);
				return;
			}
			IntPtr theme = IntPtr.Zero;
			data.WinVista = SysUtils.CheckWin32Version(6, 0);
			if (data.WinVista)
			{
				theme = Themes.ThemeServices()[TThemedElement.teMenu];
			}
			// On Windows 6.0 or later with a menu theme handle the themed routine draws; otherwise
			// the reading direction of the parent menu decides, and a null parent menu lands in
			// the right-to-left branch.
			if (theme != IntPtr.Zero)
			{
				TMenuItem tMenuItem = this;
				bool rightToLeft = data.ParentMenu != null && data.ParentMenu.IsRightToLeft();
				DrawThemedItem(tMenuItem, ref data, rightToLeft);
			}
			else if (data.ParentMenu != null && !data.ParentMenu.IsRightToLeft())
			{
				DrawLeftToRightItem(this, ref data);
			}
			else
			{
				DrawRightToLeftItem(this, ref data);
			}
		}

		/// <summary>
		/// Copying into an action transfers Enabled, HelpContext, Hint, ImageIndex, Caption,
		/// Visible and OnClick (as OnExecute); Checked, ShortCut and GroupIndex are not copied.
		/// Other targets go to the generic helper.
		/// </summary>
		protected internal virtual void AssignTo(global::System.MarshalByRefObject Dest)
		{
			if (Dest is TCustomAction)
			{
				TCustomAction tCustomAction = Dest as TCustomAction;
				tCustomAction.Enabled = Enabled;
				tCustomAction.HelpContext = HelpContext;
				tCustomAction.Hint = Hint;
				tCustomAction.ImageIndex = ImageIndex;
				tCustomAction.Caption = Caption;
				tCustomAction.Visible = Visible;
				tCustomAction.set_OnExecute(get_OnClick());
			}
			else
			{
				TPersistentHelper.AssignTo(this, Dest);
			}
		}

		void IPersistentNamed.AssignTo(global::System.MarshalByRefObject Dest)
		{
			this.AssignTo(Dest);
		}

		/// <summary>
		/// "ShortCutText" is registered with a reader only and no data, so streams holding it still
		/// load through ReadShortCutText but it is never written back.
		/// </summary>
		protected internal virtual void DefineProperties(TFiler Filer)
		{
			TComponentHelper.DefineProperties(this, Filer);
			Filer.DefineProperty("ShortCutText", new TReaderProc(ReadShortCutText), null, false);
		}

		void IPersistentNamed.DefineProperties(TFiler Filer)
		{
			this.DefineProperties(Filer);
		}

		/// <summary>
		/// Draws or measures one piece of menu text on ACanvas; Rect is passed by reference so
		/// callers read back the rectangle the text call computed. Flags is a copy, so the
		/// right-to-left bits added here do not reach the caller.
		/// </summary>
		protected internal void DoDrawText(TCanvas ACanvas, [global::System.Runtime.InteropServices.In] string ACaption, ref TRect Rect, bool Selected, int Flags)
		{
			TMenu parentMenu = GetParentMenu();
			if (parentMenu != null && parentMenu.IsRightToLeft())
			{
				Flags |= 2;
				Flags |= 131072;
			}
			string text = ACaption;
			// With bit 0x400 set, an empty caption or a lone '&' gets a trailing space, so the
			// string handed to DrawText is never empty or just an ampersand.
			if ((Flags & 0x400) != 0 && (Borland.Delphi.Units.System.CompareStrings(text, "") == 0 || (text[0] == '&' && (text.Length == 1 || text[1] == '\0'))))
			{
				text += " ";
			}
			// A separator draws an edge 4 pixels below the top of the rectangle only when bit
			// 0x400 is clear; with it set nothing is drawn, and both cases return here.
			if (Borland.Delphi.Units.System.CompareStrings(text, "-") == 0)
			{
				if ((Flags & 0x400) == 0)
				{
					TRect rect = Rect;
					rect.Top += 4;
					Borland.Vcl.Units.Windows.DrawEdge(ACanvas.Handle, ref rect, 6u, 2u);
				}
				return;
			}
			ACanvas.Brush.Style = TBrushStyle.bsClear;
			if (Default)
			{
				ACanvas.Font.Style |= TFontStyles.fsBold;
			}
			// A disabled, unselected item first draws a copy offset by one pixel down and right in
			// one system color, then restores the rectangle; when selected, the other color is
			// used if two system colors resolve to the same RGB value.
			if (!Enabled)
			{
				if (!Selected)
				{
					Types.OffsetRect(ref Rect, 1, 1);
					ACanvas.Font.Color = (TColor)(-16777196);
					Borland.Vcl.Units.Windows.DrawText(ACanvas.Handle, text, (text?.Length ?? 0), ref Rect, (uint)Flags);
					Types.OffsetRect(ref Rect, -1, -1);
				}
				ACanvas.Font.Color = (Selected && Graphics.ColorToRGB((TColor)(-16777203)) == Graphics.ColorToRGB((TColor)(-16777200))) ? (TColor)(-16777196) : (TColor)(-16777200);
			}
			Borland.Vcl.Units.Windows.DrawText(ACanvas.Handle, text, (text?.Length ?? 0), ref Rect, (uint)Flags);
		}

		protected internal virtual void DrawItem(TCanvas ACanvas, TRect ARect, bool Selected)
		{
			FOnDrawItem?.Invoke(this, ACanvas, ARect, Selected);
		}

		/// <summary>
		/// Virtual factory that SetAction uses to create the action link; a subclass can return
		/// another link type here.
		/// </summary>
		[return: global::Borland.Delphi.TAliasType(typeof(TMenuActionLink.MenuActionLinkFactory))]
		protected internal virtual TMenuActionLink.MenuActionLinkFactory GetActionLinkClass()
		{
			return TMenuActionLink.MenuActionLinkFactory.Instance;
		}

		/// <summary>
		/// Returns the native menu handle, creating it on first use: a popup menu when the owner is
		/// a TPopupMenu, a menu bar or submenu otherwise. A zero handle is reported as an
		/// out-of-resources error. The new menu is filled right away, so the first read of Handle
		/// can build native menus for a whole subtree.
		/// </summary>
		[return: THandle]
		protected internal IntPtr GetHandle()
		{
			if (FHandle == null)
			{
				FHandle = new TMenuHandle();
			}
			if (FHandle.Value == IntPtr.Zero)
			{
				if (typeof(TPopupMenu).IsInstanceOfType(TComponentHelper.get_Owner(this)))
				{
					FHandle.Value = Borland.Vcl.Units.Windows.CreatePopupMenu();
				}
				else
				{
					FHandle.Value = Borland.Vcl.Units.Windows.CreateMenu();
				}
				if (FHandle.Value == IntPtr.Zero)
				{
					Menus.Error(Borland.Delphi.Units.System.LoadTypeResString(typeof(Consts), "Borland.Vcl.Consts:SOutOfResources"));
				}
				PopulateMenu();
			}
			return FHandle.Value;
		}

		protected internal int GetCount()
		{
			if (FItems == null)
			{
				return 0;
			}
			return FItems.Count;
		}

		/// <summary>
		/// An index outside the list is left to the list to report.
		/// </summary>
		protected internal TMenuItem GetItem(int Index)
		{
			if (FItems == null)
			{
				Menus.Error(Borland.Delphi.Units.System.LoadTypeResString(typeof(Consts), "Borland.Vcl.Consts:SMenuIndexError"));
			}
			return FItems[Index] as TMenuItem;
		}

		/// <summary>
		/// -1 for an item without a parent.
		/// </summary>
		protected internal int GetMenuIndex()
		{
			int num = -1;
			if (FParent != null)
			{
				num = FParent.IndexOf(this);
			}
			return num;
		}

		/// <summary>
		/// maParent is resolved through the parent's own setting, recursively, so a chain of
		/// maParent items takes the first explicit setting above it; the result is then mapped
		/// through the Menus table to a boolean.
		/// </summary>
		protected internal bool GetAutoHotkeys()
		{
			TMenuItemAutoFlag tMenuItemAutoFlag = FAutoHotkeys;
			if (tMenuItemAutoFlag == TMenuItemAutoFlag.maParent && Parent != null)
			{
				tMenuItemAutoFlag = Menus.cBooleanToItemAutoFlag[Parent.GetAutoHotkeys() ? 1 : 0];
			}
			return Menus.cItemAutoFlagToBoolean[(byte)tMenuItemAutoFlag];
		}

		protected internal bool GetAutoLineReduction()
		{
			TMenuItemAutoFlag tMenuItemAutoFlag = FAutoLineReduction;
			if (tMenuItemAutoFlag == TMenuItemAutoFlag.maParent && Parent != null)
			{
				tMenuItemAutoFlag = Menus.cBooleanToItemAutoFlag[Parent.GetAutoLineReduction() ? 1 : 0];
			}
			return Menus.cItemAutoFlagToBoolean[(byte)tMenuItemAutoFlag];
		}

		/// <summary>
		/// Puts a separator before or after AItem, which must be a child of this item, reusing and
		/// showing an adjacent separator instead of adding a second one. Before: returns the
		/// separator's index. After: returns the index just past the separator. For example AItem
		/// at 3 of 6 children, with no separator at 4, gets a new one at 4 and the result is 5.
		/// </summary>
		protected internal int InsertNewLine(bool ABefore, TMenuItem AItem)
		{
			if (!object.Equals(AItem.Parent, this))
			{
				Menus.Error(Borland.Delphi.Units.System.LoadTypeResString(typeof(Consts), "Borland.Vcl.Consts:SMenuNotFound"));
			}
			int result;
			if (ABefore)
			{
				if (AItem.MenuIndex > 0 && this[AItem.MenuIndex - 1].IsLine())
				{
					result = AItem.MenuIndex - 1;
					this[AItem.MenuIndex - 1].Visible = true;
				}
				else
				{
					result = AItem.MenuIndex;
					Insert(AItem.MenuIndex, Menus.NewLine());
				}
			}
			else if (AItem.MenuIndex >= Count - 1 || !this[AItem.MenuIndex + 1].IsLine())
			{
				result = AItem.MenuIndex + 2;
				Insert(AItem.MenuIndex + 1, Menus.NewLine());
			}
			else
			{
				result = AItem.MenuIndex + 2;
				this[AItem.MenuIndex + 1].Visible = true;
			}
			return result;
		}

		/// <summary>
		/// Reports the size the owner-drawn item needs. An item whose parent component is a
		/// TMainMenu counts as top level and starts from the system's menu-bar size. On Windows 6.0
		/// or later with a menu theme the themed routine measures; otherwise fixed sizes are used,
		/// and OnMeasureItem may adjust the result at the end.
		/// </summary>
		protected internal virtual void MeasureItem(TCanvas ACanvas, ref int Width, ref int Height)
		{
			ThemedMenuDrawParams data = default(ThemedMenuDrawParams);
			data.ACanvas = ACanvas;
			if (typeof(TMainMenu).IsInstanceOfType(GetParentComponent()))
			{
				data.TopLevel = true;
				GetNonClientMenuSize(ref Height, ref Width);
			}
			else
			{
				data.TopLevel = false;
			}
			data.ImageList = GetImageList();
			data.ParentMenu = GetParentMenu();
			data.LTheme = IntPtr.Zero;
			if (SysUtils.CheckWin32Version(6, 0))
			{
				data.LTheme = Themes.ThemeServices()[TThemedElement.teMenu];
			}
			if (data.LTheme != IntPtr.Zero)
			{
				MeasureThemedItem(this, ref data, ref Width, ref Height);
			}
			else
			{
				bool flag;
				// Separator: height 5 and width -2.
				if (Borland.Delphi.Units.System.CompareStrings(Caption, "-") == 0)
				{
					Height = 5;
					Width = -2;
					flag = false;
				}
				else if (data.ImageList != null && (ImageIndex > -1 || !data.TopLevel))
				{
					Width = data.ImageList.Width;
					if (!data.TopLevel)
					{
						Height = data.ImageList.Height;
					}
					flag = true;
				}
				else if (FBitmap != null && !FBitmap.Empty)
				{
					Width = 16;
					if (!data.TopLevel)
					{
						Height = 16;
					}
					flag = true;
				}
				else
				{
					Width = -7;
					flag = false;
				}
				// Submenu items with a glyph get 15 more pixels of width and all submenu items 3
				// more of height. For example a submenu item with a 16 by 16 image list and 60
				// pixels of text measures 16 + 15 + 60 + 7 = 98 wide and 16 + 3 = 19 high.
				if (flag && !data.TopLevel)
				{
					Width += 15;
				}
				if (!data.TopLevel)
				{
					Height += 3;
				}
				data.R = Types.Rect(0, 0, 0, 0);
				if (data.ParentMenu != null)
				{
					data.Alignment = TPopupAlignment.paLeft;
				}
				else if (typeof(TPopupMenu).IsInstanceOfType(data.ParentMenu))
				{
					data.Alignment = (data.ParentMenu as TPopupMenu).Alignment;
				}
				else
				{
					data.Alignment = TPopupAlignment.paLeft;
				}
				// The shortcut text is joined straight onto the caption, so the measured width
				// covers both.
				if (ShortCut != 0)
				{
					data.Text = Caption + Menus.ShortCutToText(ShortCut);
				}
				else
				{
					data.Text = Caption;
				}
				data.DrawStyle = MenuDrawTables.Alignments[(byte)data.Alignment] | 0x40 | 0x20 | 0x100 | 0x400;
				// DoDrawText is only measuring here; the width of the rectangle it returns, plus
				// 7, is added to the width.
				DoDrawText(data.ACanvas, data.Text, ref data.R, false, data.DrawStyle);
				Width += data.R.Right - data.R.Left + 7;
			}
			FOnMeasureItem?.Invoke(this, data.ACanvas, ref Width, ref Height);
		}

		void IMenuItem.MeasureItem(TCanvas ACanvas, ref int Width, ref int Height)
		{
			this.MeasureItem(ACanvas, ref Width, ref Height);
		}

		/// <summary>
		/// Raises FOnChange with this item as sender and, as source, this item or null for a root
		/// item owned by a TMenu. For children FOnChange is the parent's SubItemChanged, so Rebuild
		/// tells the parent whether its native menu must be rebuilt.
		/// </summary>
		protected internal virtual void MenuChanged(bool Rebuild)
		{
			TMenuItem sender;
			if (Parent == null && typeof(TMenu).IsInstanceOfType(TComponentHelper.get_Owner(this)))
			{
				sender = null;
			}
			else
			{
				sender = this;
			}
			if (FOnChange != null)
			{
				FOnChange(this, sender, Rebuild);
			}
		}

		/// <summary>
		/// After streaming, the action is applied again with CheckDefaults true so streamed values
		/// take priority, and a rebuild stored during reading is carried out.
		/// </summary>
		protected internal virtual void Loaded()
		{
			TComponentHelper.Loaded(this);
			if (Action != null)
			{
				ActionChange(Action, true);
			}
			if (FStreamedRebuild)
			{
				RebuildHandle();
			}
		}

		void IComponentHost.Loaded()
		{
			this.Loaded();
		}

		/// <summary>
		/// Drops references to components that are going away: the action, the submenu image list
		/// or the merged item.
		/// </summary>
		protected internal virtual void Notification(Component AComponent, TOperation Operation)
		{
			TComponentHelper.Notification(this, AComponent, Operation);
			if (Operation == TOperation.opRemove)
			{
				if (object.Equals(AComponent, Action))
				{
					Action = null;
				}
				else if (object.Equals(AComponent, FSubMenuImages))
				{
					SubMenuImages = null;
				}
				else if (object.Equals(AComponent, FMerged))
				{
					MergeWith(null);
				}
			}
		}

		void IComponentHost.Notification(Component AComponent, TOperation Operation)
		{
			this.Notification(AComponent, Operation);
		}

		protected internal void SetBreak(TMenuBreak Value)
		{
			if (FBreak != Value)
			{
				FBreak = Value;
				MenuChanged(true);
			}
		}

		protected internal void SetCaption([global::System.Runtime.InteropServices.In] string Value)
		{
			if (Borland.Delphi.Units.System.CompareStrings(FCaption, Value) != 0)
			{
				FCaption = Value;
				MenuChanged(true);
			}
		}

		/// <summary>
		/// Updates the native check mark directly through the parent's handle and command ID, which
		/// may create that handle, and skips this while reading; no change notice is sent. Checking
		/// a radio item unchecks its group.
		/// </summary>
		protected internal void SetChecked(bool Value)
		{
			if (FChecked != Value)
			{
				FChecked = Value;
				if (FParent != null && (TComponentHelper.get_ComponentState(this) & TComponentState.csReading) == 0)
				{
					Borland.Vcl.Units.Windows.CheckMenuItem(FParent.Handle, FCommand, 0u | Menus.Checks[Value ? 1 : 0]);
				}
				if (Value && FRadioItem)
				{
					TurnSiblingsOff();
				}
			}
		}

		/// <summary>
		/// The cast throws InvalidCastException for a child that is not a TMenuItem.
		/// </summary>
		protected internal virtual void SetChildOrder(Component Child, int Order)
		{
			((TMenuItem)Child).MenuIndex = Order;
		}

		void IComponentHost.SetChildOrder(Component Child, int Order)
		{
			this.SetChildOrder(Child, Order);
		}

		/// <summary>
		/// At most one child of a parent is the default: the others are cleared through the field,
		/// without notices, before this one is set.
		/// </summary>
		protected internal void SetDefault(bool Value)
		{
			if (FDefault != Value)
			{
				if (Value && FParent != null)
				{
					int num = FParent.Count - 1;
					for (int i = 0; i <= num; i++)
					{
						if (FParent[i].Default)
						{
							FParent[i].FDefault = false;
						}
					}
				}
				FDefault = Value;
				MenuChanged(true);
			}
		}

		/// <summary>
		/// On platform 2 an item with children, or a child of a merged menu, needs a full rebuild;
		/// otherwise the native item is enabled or disabled in place and only a notice without
		/// rebuild is sent.
		/// </summary>
		protected internal void SetEnabled(bool Value)
		{
			if (FEnabled != Value)
			{
				FEnabled = Value;
				if ((SysUtils.Win32Platform == 2 && Count != 0) || (Parent != null && Parent.FMergedWith != null))
				{
					MenuChanged(true);
					return;
				}
				if (FParent != null && (TComponentHelper.get_ComponentState(this) & TComponentState.csReading) == 0)
				{
					Borland.Vcl.Units.Windows.EnableMenuItem(FParent.Handle, FCommand, 0u | Menus.Enables[Value ? 1 : 0]);
				}
				MenuChanged(false);
			}
		}

		/// <summary>
		/// The new value is checked against the parent's order before it is stored; no change
		/// notice is sent, but a checked radio item then switches off its new group.
		/// </summary>
		protected internal void SetGroupIndex(byte Value)
		{
			if (FGroupIndex != Value)
			{
				if (Parent != null)
				{
					Parent.VerifyGroupIndex(Parent.IndexOf(this), Value);
				}
				FGroupIndex = Value;
				if (FChecked && FRadioItem)
				{
					TurnSiblingsOff();
				}
			}
		}

		protected internal void SetImageIndex([TImageIndex] int Value)
		{
			if (Value != FImageIndex)
			{
				FImageIndex = Value;
				MenuChanged(true);
			}
		}

		/// <summary>
		/// Clamps the target into the parent's range: with 4 children, 9 becomes 3 and -2 becomes
		/// 0. The move is done by Remove and Insert, so group indexes are checked again, the change
		/// handler is set again and the native menu is rebuilt.
		/// </summary>
		protected internal void SetMenuIndex(int Value)
		{
			if (FParent != null)
			{
				int count = FParent.Count;
				if (Value < 0)
				{
					Value = 0;
				}
				if (Value >= count)
				{
					Value = count - 1;
				}
				if (Value != MenuIndex)
				{
					TMenuItem fParent = FParent;
					fParent.Remove(this);
					fParent.Insert(Value, this);
				}
			}
		}

		protected internal void SetRadioItem(bool Value)
		{
			if (FRadioItem != Value)
			{
				FRadioItem = Value;
				if (FChecked && FRadioItem)
				{
					TurnSiblingsOff();
				}
				MenuChanged(true);
			}
		}

		protected internal void SetShortCut(TShortCut Value)
		{
			if (FShortCut != Value)
			{
				FShortCut = Value;
				MenuChanged(true);
			}
		}

		protected internal void SetVisible(bool Value)
		{
			if (Value != FVisible)
			{
				FVisible = Value;
				MenuChanged(true);
			}
		}

		/// <summary>
		/// Runs Menus.UpdateItem over the items of this item and of its merged item.
		/// </summary>
		protected internal void UpdateItems()
		{
			Menus.IterateMenus(Menus.UpdateItem, FMerged, this);
		}

		protected internal TMenuActionLink ActionLink
		{
			get
			{
				return FActionLink;
			}
			set
			{
				FActionLink = value;
			}
		}

		/// <summary>
		/// Items start visible and enabled, inherit both auto flags, have no image, and take a
		/// fresh command ID.
		/// </summary>
		public TMenuItem(Component AOwner)
		{
			TComponentHelper.Create(this, AOwner);
			FVisible = true;
			FEnabled = true;
			FAutoHotkeys = TMenuItemAutoFlag.maParent;
			FAutoLineReduction = TMenuItemAutoFlag.maParent;
			FCommand = Menus.UniqueCommand();
			FImageIndex = -1;
			FHint = "";
			FImageChangeLink = new TChangeLink();
			FImageChangeLink.set_OnChange(new TNotifyEvent(ImageListChange));
		}

		/// <summary>
		/// Tears the item down in a fixed order: shortcut registry entry, link to the parent,
		/// children, merge link, then the owned objects, command ID and bitmap. The child loop ends
		/// only if freeing a child removes it from this list, which Dispose does through
		/// FParent.Remove.
		/// </summary>
		public virtual void Dispose()
		{
			if (!Disposed_)
			{
				Menus.ShortCutItems.ClearItem(this);
				if (FParent != null)
				{
					FParent.Remove(this);
					FParent = null;
				}
				while (Count > 0)
				{
					this[0].Free();
				}
				if (FHandle != null && FHandle.Value != IntPtr.Zero)
				{
					MergeWith(null);
				}
				object obj = FHandle;
				SysUtils.FreeAndNil(ref obj);
				FHandle = obj as TMenuHandle;
				object obj2 = FItems;
				SysUtils.FreeAndNil(ref obj2);
				FItems = obj2 as TList;
				object obj3 = FActionLink;
				SysUtils.FreeAndNil(ref obj3);
				FActionLink = obj3 as TMenuActionLink;
				object obj4 = FImageChangeLink;
				SysUtils.FreeAndNil(ref obj4);
				FImageChangeLink = obj4 as TChangeLink;
				if (FCommand != 0)
				{
					Menus.CommandPool[FCommand] = false;
				}
				if (FBitmap != null)
				{
					FBitmap.Free();
				}
				base.Dispose();
				Disposed_ = true;
			}
		}

		public virtual void InitiateAction()
		{
			if (FActionLink != null)
			{
				FActionLink.Update();
			}
		}

		/// <summary>
		/// Adds Item at Index. An item that already has a parent is reported as an error. An index
		/// lower than the preceding child's is raised to match it, then the children after it are
		/// checked. For children [1, 1, 3], inserting an item with index 0 at position 2 raises it
		/// to 1, and the check passes.
		/// </summary>
		public void Insert(int Index, TMenuItem Item)
		{
			if (Item.FParent != null)
			{
				Menus.Error(Borland.Delphi.Units.System.LoadTypeResString(typeof(Consts), "Borland.Vcl.Consts:SMenuReinserted"));
			}
			if (FItems == null)
			{
				FItems = new TList();
			}
			if (Index - 1 >= 0 && Index - 1 < FItems.Count && Item.GroupIndex < (FItems[Index - 1] as TMenuItem).GroupIndex)
			{
				Item.GroupIndex = (FItems[Index - 1] as TMenuItem).GroupIndex;
			}
			VerifyGroupIndex(Index, Item.GroupIndex);
			FItems.Insert(Index, Item);
			Item.FParent = this;
			Item.FOnChange = SubItemChanged;
			if (FHandle != null && FHandle.Value != IntPtr.Zero)
			{
				RebuildHandle();
			}
			// Rebuild is requested only for the first child, when this item turns into a submenu.
			MenuChanged(Count == 1);
		}

		/// <summary>
		/// Detaches the child, rebuilds the native menu if there is one, and requests a rebuild
		/// only when the last child has gone.
		/// </summary>
		public void Delete(int Index)
		{
			if (Index < 0 || FItems == null || Index >= GetCount())
			{
				Menus.Error(Borland.Delphi.Units.System.LoadTypeResString(typeof(Consts), "Borland.Vcl.Consts:SMenuIndexError"));
			}
			TMenuItem tMenuItem = FItems[Index] as TMenuItem;
			FItems.Delete(Index);
			tMenuItem.FParent = null;
			tMenuItem.FOnChange = null;
			if (FHandle != null && FHandle.Value != IntPtr.Zero)
			{
				RebuildHandle();
			}
			MenuChanged(Count == 0);
		}

		/// <summary>
		/// Frees children from last to first; each freed child removes itself from the list.
		/// </summary>
		public void Clear()
		{
			int num = Count - 1;
			if (num >= 0)
			{
				int num2 = num;
				do
				{
					this[num2].Free();
					num2--;
				}
				while (num2 != -1);
			}
		}

		/// <summary>
		/// Does nothing while disabled. AutoCheck toggles Checked unless the action link handles
		/// auto check. An OnClick handler that differs from the action's OnExecute runs instead of
		/// the action; otherwise, outside design mode, the action runs; otherwise OnClick runs if
		/// assigned.
		/// </summary>
		public virtual void Click()
		{
			if (Enabled)
			{
				if ((ActionLink == null && AutoCheck) || (ActionLink != null && !ActionLink.IsAutoCheckLinked() && AutoCheck))
				{
					Checked = !Checked;
				}
				if (FOnClick != null && Action != null && !FOnClick.Equals(Action.get_OnExecute()))
				{
					FOnClick(this);
				}
				else if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0 && ActionLink != null)
				{
					FActionLink.Execute(this);
				}
				else
				{
					FOnClick?.Invoke(this);
				}
			}
		}

		/// <summary>
		/// Searches direct children only; captions are compared without hotkey markers and
		/// case-insensitively, and the first match or null is returned.
		/// </summary>
		public TMenuItem Find(string ACaption)
		{
			TMenuItem result = null;
			ACaption = Menus.StripHotkey(ACaption);
			int num = Count - 1;
			for (int i = 0; i <= num; i++)
			{
				string text = Menus.StripHotkey(this[i].Caption);
				if (SysUtils.WideCompareText(ACaption, text) == 0)
				{
					result = this[i];
					break;
				}
			}
			return result;
		}

		public int IndexOf(TMenuItem Item)
		{
			int result = -1;
			if (FItems != null)
			{
				result = FItems.IndexOf(Item);
			}
			return result;
		}

		public bool IsLine()
		{
			return object.Equals(FCaption, "-");
		}

		/// <summary>
		/// Hands each direct child to Proc so the streaming system writes them.
		/// </summary>
		[UIPermission(global::System.Security.Permissions.SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
		public virtual void GetChildren(TGetChildProc Proc, Component Root)
		{
			int num = Count - 1;
			for (int i = 0; i <= num; i++)
			{
				Proc(this[i]);
			}
		}

		public TMenuItemEnumerator GetEnumerator()
		{
			return new TMenuItemEnumerator(this);
		}

		/// <summary>
		/// Looks for SubMenuImages starting at the parent, so an item's own SubMenuImages serves
		/// its children, not itself; with none found above, the root menu's Images are used.
		/// </summary>
		public TCustomImageList GetImageList()
		{
			TCustomImageList result = null;
			TMenuItem parent;
			for (parent = Parent; parent != null && parent.SubMenuImages == null; parent = parent.Parent)
			{
			}
			if (parent != null)
			{
				result = parent.SubMenuImages;
			}
			else
			{
				TMenu parentMenu = GetParentMenu();
				if (parentMenu != null)
				{
					result = parentMenu.Images;
				}
			}
			return result;
		}

		/// <summary>
		/// A child of a root item reports the owning TMenu as its parent component rather than the
		/// root item.
		/// </summary>
		[UIPermission(global::System.Security.Permissions.SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
		public virtual Component GetParentComponent()
		{
			if (FParent != null && FParent.FMenu != null)
			{
				return FParent.FMenu;
			}
			return FParent;
		}

		/// <summary>
		/// Walks to the root item and returns its FMenu, which is null when no menu owns the tree.
		/// </summary>
		[UIPermission(global::System.Security.Permissions.SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
		public TMenu GetParentMenu()
		{
			TMenuItem tMenuItem;
			for (tMenuItem = this; tMenuItem.FParent != null; tMenuItem = tMenuItem.FParent)
			{
			}
			return tMenuItem.FMenu;
		}

		public virtual bool HasParent()
		{
			return true;
		}

		/// <summary>
		/// An empty item gets a separator added and returns 0; otherwise a separator goes before
		/// the first child.
		/// </summary>
		public int NewTopLine()
		{
			int result = 0;
			if (Count == 0)
			{
				Add(Menus.NewLine());
			}
			else
			{
				result = InsertNewLine(true, this[0]);
			}
			return result;
		}

		/// <summary>
		/// With 3 children the separator goes after index 2 and the result is 4.
		/// </summary>
		public int NewBottomLine()
		{
			int result = 0;
			if (Count == 0)
			{
				Add(Menus.NewLine());
			}
			else
			{
				result = InsertNewLine(false, this[Count - 1]);
			}
			return result;
		}

		public int InsertNewLineBefore(TMenuItem AItem)
		{
			return InsertNewLine(true, AItem);
		}

		public int InsertNewLineAfter(TMenuItem AItem)
		{
			return InsertNewLine(false, AItem);
		}

		public void Add(TMenuItem Item)
		{
			Insert(GetCount(), Item);
		}

		/// <summary>
		/// A null array adds nothing.
		/// </summary>
		public void Add([global::System.Runtime.InteropServices.In] params TMenuItem[] AItems)
		{
			int num = AItems?.Length ?? 0;
			for (int i = 0; i <= num - 1; i++)
			{
				Add(AItems[i]);
			}
		}

		public void Remove(TMenuItem Item)
		{
			int num = IndexOf(Item);
			if (num == -1)
			{
				Menus.Error(Borland.Delphi.Units.System.LoadTypeResString(typeof(Consts), "Borland.Vcl.Consts:SMenuNotFound"));
			}
			Delete(num);
		}

		/// <summary>
		/// Rethinks hotkeys even in design mode or with AutoHotkeys off, and requests a rebuild
		/// only when the rethink reports a change.
		/// </summary>
		public bool RethinkHotkeys()
		{
			bool flag = InternalRethinkHotkeys(true);
			if (flag)
			{
				MenuChanged(true);
			}
			return flag;
		}

		public bool RethinkLines()
		{
			bool flag = InternalRethinkLines(true);
			if (flag)
			{
				MenuChanged(true);
			}
			return flag;
		}

		/// <summary>
		/// Detaches from the current parent, then joins the Items of a TMenu or the child list of a
		/// TMenuItem; any other component leaves the item without a parent.
		/// </summary>
		[UIPermission(global::System.Security.Permissions.SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
		public virtual void SetParentComponent(Component Value)
		{
			if (FParent != null)
			{
				FParent.Remove(this);
			}
			if (Value != null)
			{
				if (typeof(TMenu).IsInstanceOfType(Value))
				{
					(Value as TMenu).Items.Add(this);
				}
				else if (Value is TMenuItem)
				{
					(Value as TMenuItem).Add(this);
				}
			}
		}

		[Browsable(false)]
		public ushort Command => FCommand;

		/// <summary>
		/// Reading this property creates and fills the native menu if needed.
		/// </summary>
		[Browsable(false)]
		[THandle]
		public IntPtr Handle
		{
			[return: THandle]
			get
			{
				return GetHandle();
			}
		}

		[Browsable(false)]
		public int Count => GetCount();

		[Browsable(false)]
		[IndexerName("Items")]
		public TMenuItem this[int Index] => GetItem(Index);

		[Browsable(false)]
		public int MenuIndex
		{
			get
			{
				return GetMenuIndex();
			}
			set
			{
				SetMenuIndex(value);
			}
		}

		[Browsable(false)]
		public TMenuItem Parent => GetParent();

		[Browsable(true)]
		public TBasicAction Action
		{
			get
			{
				return GetAction();
			}
			set
			{
				SetAction(value);
			}
		}

		/// <summary>
		/// A plain field; changing it sends no notice.
		/// </summary>
		[Browsable(true)]
		[DefaultValue((short)0)]
		public bool AutoCheck
		{
			get
			{
				return FAutoCheck;
			}
			set
			{
				FAutoCheck = value;
			}
		}

		[DefaultValue((short)2)]
		[Browsable(true)]
		public TMenuItemAutoFlag AutoHotkeys
		{
			get
			{
				return FAutoHotkeys;
			}
			[param: global::System.Runtime.InteropServices.In]
			set
			{
				SetAutoHotkeys(value);
			}
		}

		[Browsable(true)]
		[DefaultValue((short)2)]
		public TMenuItemAutoFlag AutoLineReduction
		{
			get
			{
				return FAutoLineReduction;
			}
			[param: global::System.Runtime.InteropServices.In]
			set
			{
				SetAutoLineReduction(value);
			}
		}

		[Browsable(true)]
		public TBitmap Bitmap
		{
			get
			{
				return GetBitmap();
			}
			set
			{
				SetBitmap(value);
			}
		}

		[DefaultValue((short)0)]
		[Browsable(true)]
		public TMenuBreak Break
		{
			get
			{
				return FBreak;
			}
			set
			{
				SetBreak(value);
			}
		}

		public string Caption
		{
			get
			{
				return FCaption;
			}
			[param: global::System.Runtime.InteropServices.In]
			set
			{
				SetCaption(value);
			}
		}

		public bool stored_Caption()
		{
			return IsCaptionStored();
		}

		public bool Checked
		{
			get
			{
				return FChecked;
			}
			set
			{
				SetChecked(value);
			}
		}

		public bool stored_Checked()
		{
			return IsCheckedStored();
		}

		[Browsable(true)]
		public TCustomImageList SubMenuImages
		{
			get
			{
				return FSubMenuImages;
			}
			set
			{
				SetSubMenuImages(value);
			}
		}

		[Browsable(true)]
		[DefaultValue((short)0)]
		public bool Default
		{
			get
			{
				return FDefault;
			}
			set
			{
				SetDefault(value);
			}
		}

		public bool Enabled
		{
			get
			{
				return FEnabled;
			}
			set
			{
				SetEnabled(value);
			}
		}

		public bool stored_Enabled()
		{
			return IsEnabledStored();
		}

		[Browsable(true)]
		[DefaultValue((short)0)]
		public byte GroupIndex
		{
			get
			{
				return FGroupIndex;
			}
			set
			{
				SetGroupIndex(value);
			}
		}

		/// <summary>
		/// HelpContext and Hint are plain fields and send no change notice.
		/// </summary>
		public THelpContext HelpContext
		{
			get
			{
				return FHelpContext;
			}
			set
			{
				FHelpContext = value;
			}
		}

		public bool stored_HelpContext()
		{
			return IsHelpContextStored();
		}

		public string Hint
		{
			get
			{
				return FHint;
			}
			set
			{
				FHint = value;
			}
		}

		public bool stored_Hint()
		{
			return IsHintStored();
		}

		public int ImageIndex
		{
			[return: TImageIndex]
			get
			{
				return FImageIndex;
			}
			[param: TImageIndex]
			set
			{
				SetImageIndex(value);
			}
		}

		public bool stored_ImageIndex()
		{
			return IsImageIndexStored();
		}

		[DefaultValue((short)0)]
		[Browsable(true)]
		public bool RadioItem
		{
			get
			{
				return FRadioItem;
			}
			set
			{
				SetRadioItem(value);
			}
		}

		public TShortCut ShortCut
		{
			get
			{
				return FShortCut;
			}
			set
			{
				SetShortCut(value);
			}
		}

		public bool stored_ShortCut()
		{
			return IsShortCutStored();
		}

		public bool Visible
		{
			get
			{
				return FVisible;
			}
			set
			{
				SetVisible(value);
			}
		}

		public bool stored_Visible()
		{
			return IsVisibleStored();
		}

		/// <summary>
		/// Synchronized methods lock on the item itself while reading or writing the handler.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TNotifyEvent get_OnClick()
		{
			return FOnClick;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnClick(TNotifyEvent Value)
		{
			FOnClick = Value;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public bool stored_OnClick()
		{
			return IsOnClickStored();
		}

		/// <summary>
		/// Each handler slot holds one delegate: add replaces the current handler, and remove
		/// clears it only when the same handler is passed. The other events below work the same
		/// way.
		/// </summary>
		public event TNotifyEvent OnClick
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnClick(value);
			}
			remove
			{
				if (object.Equals(FOnClick, value))
				{
					set_OnClick(null);
				}
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TMenuDrawItemEvent get_OnDrawItem()
		{
			return FOnDrawItem;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnDrawItem(TMenuDrawItemEvent Value)
		{
			FOnDrawItem = Value;
		}

		public event TMenuDrawItemEvent OnDrawItem
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnDrawItem(value);
			}
			remove
			{
				if (object.Equals(FOnDrawItem, value))
				{
					set_OnDrawItem(null);
				}
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TAdvancedMenuDrawItemEvent get_OnAdvancedDrawItem()
		{
			return FOnAdvancedDrawItem;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnAdvancedDrawItem(TAdvancedMenuDrawItemEvent Value)
		{
			FOnAdvancedDrawItem = Value;
		}

		public event TAdvancedMenuDrawItemEvent OnAdvancedDrawItem
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnAdvancedDrawItem(value);
			}
			remove
			{
				if (object.Equals(FOnAdvancedDrawItem, value))
				{
					set_OnAdvancedDrawItem(null);
				}
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TMenuMeasureItemEvent get_OnMeasureItem()
		{
			return FOnMeasureItem;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnMeasureItem(TMenuMeasureItemEvent Value)
		{
			FOnMeasureItem = Value;
		}

		public event TMenuMeasureItemEvent OnMeasureItem
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnMeasureItem(value);
			}
			remove
			{
				if (object.Equals(FOnMeasureItem, value))
				{
					set_OnMeasureItem(null);
				}
			}
		}

		/// <summary>
		/// From here to the static constructor, members forward component, persistence and object
		/// behaviour to TComponentHelper, TPersistentHelper and TObjectHelper; the explicit
		/// interface members call the virtual protected versions, so subclass overrides are used.
		/// </summary>
		[return: TComponentName]
		protected internal string GetName()
		{
			return TComponentHelper.GetName(this);
		}

		public string Name
		{
			[return: TComponentName]
			get
			{
				return GetName();
			}
			[param: global::System.Runtime.InteropServices.In]
			[param: TComponentName]
			set
			{
				SetName(value);
			}
		}

		protected internal virtual void SetName([global::System.Runtime.InteropServices.In][TComponentName] string NewName)
		{
			TComponentHelper.SetName(this, NewName);
		}

		void IComponentHost.SetName(string NewName)
		{
			this.SetName(NewName);
		}

		void IComponentHost.set_Name(string NewName)
		{
			this.SetName(NewName);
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

		[Browsable(true)]
		[Variant]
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

		protected internal void ChangeName([global::System.Runtime.InteropServices.In][TComponentName] string NewName)
		{
			TComponentHelper.ChangeName(this, NewName);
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

		protected internal virtual global::System.MarshalByRefObject GetOwner()
		{
			return TComponentHelper.GetOwner(this);
		}

		global::System.MarshalByRefObject IPersistentNamed.GetOwner()
		{
			return this.GetOwner();
		}

		protected internal TComponentSite GetSiteObject()
		{
			return TComponentHelper.GetSiteObject(this);
		}

		protected internal void HandleDisposed(object Sender, global::System.EventArgs Args)
		{
			TComponentHelper.HandleDisposed(this, Sender, Args);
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

		protected internal virtual void ValidateRename(Component AComponent, [global::System.Runtime.InteropServices.In] string CurName, [global::System.Runtime.InteropServices.In] string NewName)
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

		public Component FindComponent([global::System.Runtime.InteropServices.In] string AName)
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

		public virtual string GetNamePath()
		{
			return TComponentHelper.GetNamePath(this);
		}

		public void InsertComponent(Component AComponent)
		{
			TComponentHelper.InsertComponent(this, AComponent);
		}

		public void RemoveComponent(Component AComponent)
		{
			TComponentHelper.RemoveComponent(this, AComponent);
		}

		public void SetSubComponent(bool IsSubComponent)
		{
			TComponentHelper.SetSubComponent(this, IsSubComponent);
		}

		public virtual bool UpdateAction(TBasicAction Action)
		{
			return TComponentHelper.UpdateAction(this, Action);
		}

		public bool IsImplementorOf([global::System.Runtime.InteropServices.In] [global::Borland.Delphi.IInterface] object I)
		{
			return TComponentHelper.IsImplementorOf(this, I);
		}

		public bool ReferenceInterface([global::System.Runtime.InteropServices.In] [global::Borland.Delphi.IInterface] object I, TOperation Operation)
		{
			return TComponentHelper.ReferenceInterface(this, I, Operation);
		}

		public static void ChangeComponentName(Component Instance, [global::System.Runtime.InteropServices.In] string NewName)
		{
			TComponentHelper.ChangeComponentName(Instance, NewName);
		}

		public static void SetComponentParent(Component Instance, Component Parent)
		{
			TComponentHelper.SetComponentParent(Instance, Parent);
		}

		public virtual void Assign(global::System.MarshalByRefObject Source)
		{
			TPersistentHelper.Assign(this, Source);
		}

		public virtual IDesignerNotify GetRootDesigner()
		{
			return TPersistentHelper.GetRootDesigner(this);
		}

		public void Free()
		{
			global::Borland.Delphi.TObjectHelper.Free(this);
		}

		[return: global::Borland.Delphi.TAliasType(typeof(global::Borland.Delphi.ClassReference))]
		public global::Borland.Delphi.ClassReference ClassType()
		{
			return global::Borland.Delphi.TObjectHelper.ClassType(this);
		}

		/// <summary>
		/// Class-level queries take the class reference as Self instead of an instance.
		/// </summary>
		[global::Borland.Delphi.TMethod(4u)]
		public static string ClassName(MenuItemClass Self)
		{
			return global::Borland.Delphi.TObjectHelper.ClassName(Self);
		}

		[global::Borland.Delphi.TMethod(4u)]
		public static bool ClassNameIs(MenuItemClass Self, [global::System.Runtime.InteropServices.In] string Name)
		{
			return global::Borland.Delphi.TObjectHelper.ClassNameIs(Self, Name);
		}

		[return: global::Borland.Delphi.TAliasType(typeof(global::Borland.Delphi.ClassReference))]
		[global::Borland.Delphi.TMethod(4u)]
		public static global::Borland.Delphi.ClassReference ClassParent(MenuItemClass Self)
		{
			return global::Borland.Delphi.TObjectHelper.ClassParent(Self);
		}

		[global::Borland.Delphi.TMethod(4u)]
		public static Type ClassInfo(MenuItemClass Self)
		{
			return global::Borland.Delphi.TObjectHelper.ClassInfo(Self);
		}

		[global::Borland.Delphi.TMethod(4u)]
		public static bool InheritsFrom(MenuItemClass Self, global::Borland.Delphi.ClassReference AClass)
		{
			return global::Borland.Delphi.TObjectHelper.InheritsFrom(Self, AClass);
		}

		[global::Borland.Delphi.TMethod(4u)]
		public static global::System.Reflection.MemberInfo MethodAddress(MenuItemClass Self, [global::System.Runtime.InteropServices.In] string AName)
		{
			return global::Borland.Delphi.TObjectHelper.MethodAddress(Self, AName);
		}

		[global::Borland.Delphi.TMethod(4u)]
		public static string MethodName(MenuItemClass Self, global::System.Reflection.MemberInfo ACode)
		{
			return global::Borland.Delphi.TObjectHelper.MethodName(Self, ACode);
		}

		public object FieldAddress([global::System.Runtime.InteropServices.In] string AName)
		{
			return global::Borland.Delphi.TObjectHelper.FieldAddress(this, AName);
		}

		public void Dispatch(ref object Message)
		{
			global::Borland.Delphi.TObjectHelper.Dispatch(this, ref Message);
		}

		/// <summary>
		/// Makes sure the Menus tables and pools are set up before the first item is created.
		/// </summary>
		static TMenuItem()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Menus).TypeHandle);
		}

		/// <summary>
		/// Paints an item with the menu theme: background, check-mark and glyph area, gutter, text
		/// and shortcut, or a separator line. Top-level items fill with system colors; submenu
		/// items draw the themed background and take their font color from the theme for the
		/// enabled or disabled state.
		/// </summary>
		private static void DrawThemedItem([global::System.Runtime.InteropServices.In] TMenuItem Self, [global::System.Runtime.InteropServices.In] ref OwnerDrawParams f, bool RightToLeft)
		{
			if (f.TopLevel)
			{
				if ((f.State & TOwnerDrawState.odSelected) != 0 || (f.State & TOwnerDrawState.odHotLight) != 0)
				{
					f.ACanvas.Brush.Color = (TColor)(-16777187);
					f.ACanvas.Font.Color = (TColor)(-16777202);
				}
				else
				{
					f.ACanvas.Brush.Color = (TColor)(-16777186);
				}
				f.ACanvas.FillRect(f.ARect);
			}
			else
			{
				UxTheme.DrawThemeBackground(Themes.ThemeServices()[TThemedElement.teMenu], f.ACanvas.Handle, 9, 0, f.ARect, IntPtr.Zero);
				uint pColor;
				UxTheme.GetThemeColor(Themes.ThemeServices()[TThemedElement.teMenu], 14, (int)Menus.MenuPartStates[Self.Enabled ? 1 : 0], 3803, out pColor);
				f.ACanvas.Font.Color = (TColor)(int)pColor;
			}
			TSize checkSize;
			TSize gutterSize;
			_MARGINS checkMargins;
			_MARGINS margins;
			UxTheme.GetThemePartSize(Themes.ThemeServices()[TThemedElement.teMenu], f.ACanvas.Handle, 11, (int)MenuThemeStates.CheckMarkStates[Self.Enabled ? 1 : 0, Self.RadioItem ? 1 : 0], IntPtr.Zero, THEMESIZE.TS_TRUE, out checkSize);
			UxTheme.GetThemeMargins(Themes.ThemeServices()[TThemedElement.teMenu], f.ACanvas.Handle, 11, (int)MenuThemeStates.CheckMarkStates[Self.Enabled ? 1 : 0, Self.RadioItem ? 1 : 0], 3602, IntPtr.Zero, out checkMargins);
			// The check rectangle is sized from the theme's check-mark size and margins and
			// anchored on the left, or on the right for right-to-left menus.
			TRect checkRect = ((!RightToLeft) ? Types.Rect(f.ARect.Left, f.ARect.Top, f.ARect.Left + checkSize.ExtentX + checkMargins.cxRightWidth + checkMargins.cxRightWidth, f.ARect.Top + checkSize.ExtentY + checkMargins.cyBottomHeight + checkMargins.cyBottomHeight) : Types.Rect(f.ARect.Right - checkSize.ExtentX - checkMargins.cxRightWidth - checkMargins.cxRightWidth, f.ARect.Top, f.ARect.Right, f.ARect.Top + checkSize.ExtentY + checkMargins.cyBottomHeight + checkMargins.cyBottomHeight));
			f.GlyphRect = checkRect;
			// The glyph area grows to fit a larger image list, and the check rectangle is centred
			// in it.
			if (f.ImageList != null)
			{
				if (f.ImageList.Height > checkSize.ExtentY)
				{
					f.GlyphRect.Bottom += f.ImageList.Height - checkSize.ExtentY;
				}
				if (f.ImageList.Width > checkSize.ExtentX)
				{
					if (!RightToLeft)
					{
						f.GlyphRect.Right += f.ImageList.Width - checkSize.ExtentX;
					}
					else
					{
						f.GlyphRect.Left -= f.ImageList.Width - checkSize.ExtentX;
					}
				}
				Types.OffsetRect(ref checkRect, (f.GlyphRect.Right - checkRect.Right) / 2, (f.GlyphRect.Bottom - checkRect.Bottom) / 2);
			}
			// The gutter extends the glyph area by the gutter size and margins; it is drawn only
			// in submenus.
			TRect gutterRect = f.GlyphRect;
			if (RightToLeft)
			{
				gutterRect.Right = f.GlyphRect.Left;
			}
			UxTheme.GetThemePartSize(Themes.ThemeServices()[TThemedElement.teMenu], f.ACanvas.Handle, 13, 0, IntPtr.Zero, THEMESIZE.TS_TRUE, out gutterSize);
			UxTheme.GetThemeMargins(Themes.ThemeServices()[TThemedElement.teMenu], f.ACanvas.Handle, 13, 0, 3601, IntPtr.Zero, out margins);
			if (!RightToLeft)
			{
				gutterRect.Right += gutterSize.ExtentX + checkMargins.cxLeftWidth;
				gutterRect.Right += margins.cxLeftWidth;
			}
			else
			{
				gutterRect.Left -= gutterSize.ExtentX + checkMargins.cxRightWidth;
				gutterRect.Right -= margins.cxRightWidth;
			}
			if (!f.TopLevel)
			{
				UxTheme.DrawThemeBackground(Themes.ThemeServices()[TThemedElement.teMenu], f.ACanvas.Handle, 13, 0, gutterRect, IntPtr.Zero);
			}
			f.Alignment = ((f.ParentMenu != null) ? TPopupAlignment.paLeft : (typeof(TPopupMenu).IsInstanceOfType(f.ParentMenu) ? (f.ParentMenu as TPopupMenu).Alignment : TPopupAlignment.paLeft));
			if (Borland.Delphi.Units.System.CompareStrings(Self.Caption, "-") != 0)
			{
				// The image list is used for a valid image index, or for a checked item without a
				// bitmap; in that second case a submenu item shows the themed check-mark instead
				// of an image.
				f.DrawImage = f.ImageList != null && ((Self.ImageIndex > -1 && Self.ImageIndex < f.ImageList.Count) || (Self.Checked && (Self.FBitmap == null || Self.FBitmap.Empty)));
				if (f.DrawImage || (Self.FBitmap != null && !Self.FBitmap.Empty))
				{
					if (f.DrawImage)
					{
						if (Self.ImageIndex > -1 && Self.ImageIndex < f.ImageList.Count)
						{
							f.ImageList.Draw(f.ACanvas, f.GlyphRect.Left + ((f.GlyphRect.Right - f.GlyphRect.Left - f.ImageList.Width) / 2), f.GlyphRect.Top + ((f.GlyphRect.Bottom - f.GlyphRect.Top - f.ImageList.Height) / 2), Self.ImageIndex, Self.Enabled);
						}
						else if (!f.TopLevel)
						{
							UxTheme.DrawThemeBackground(Themes.ThemeServices()[TThemedElement.teMenu], f.ACanvas.Handle, 12, (int)MenuThemeStates.CheckMarkBkgs[Self.Enabled ? 1 : 0], checkRect, IntPtr.Zero);
							UxTheme.DrawThemeBackground(Themes.ThemeServices()[TThemedElement.teMenu], f.ACanvas.Handle, 11, (int)MenuThemeStates.CheckMarkStates[Self.Enabled ? 1 : 0, Self.RadioItem ? 1 : 0], checkRect, IntPtr.Zero);
						}
					}
					else
					{
						// A bitmap is drawn into a 16 by 16 box centred in the glyph area, shrunk
						// to the bitmap's size along any side smaller than the check size.
						TRect r = Types.Rect(0, 0, 16, 16);
						Types.OffsetRect(ref r, f.GlyphRect.Left + ((f.GlyphRect.Right - f.GlyphRect.Left - 16) / 2), f.GlyphRect.Top + ((f.GlyphRect.Bottom - f.GlyphRect.Top - 16) / 2));
						if (Self.FBitmap.Width < checkSize.ExtentX)
						{
							r.Left += (r.Right - r.Left - Self.FBitmap.Width) / 2;
							r.Right = r.Left + Self.FBitmap.Width;
						}
						if (Self.FBitmap.Height < checkSize.ExtentY)
						{
							r.Top += (r.Bottom - r.Top - Self.FBitmap.Height) / 2;
							r.Bottom = r.Top + Self.FBitmap.Height;
						}
						f.ACanvas.StretchDraw(r, Self.FBitmap);
					}
				}
			}
			if (f.Selected && !f.TopLevel)
			{
				UxTheme.DrawThemeBackground(Themes.ThemeServices()[TThemedElement.teMenu], f.ACanvas.Handle, 14, 2, f.ARect, IntPtr.Zero);
			}
			UxTheme.GetThemeMargins(Themes.ThemeServices()[TThemedElement.teMenu], f.ACanvas.Handle, 14, 1, 3601, IntPtr.Zero, out margins);
			// In submenus the text starts after the gutter plus a margin, and items with a caption
			// keep room for the part measured into gutterSize at the far side.
			if (!f.TopLevel)
			{
				if (!RightToLeft)
				{
					f.ARect.Left = gutterRect.Right;
					f.ARect.Left += margins.cxLeftWidth;
				}
				else
				{
					f.ARect.Right = gutterRect.Left;
					f.ARect.Right -= margins.cxLeftWidth;
				}
				if (Borland.Delphi.Units.System.CompareStrings(Self.Caption, "-") != 0)
				{
					UxTheme.GetThemePartSize(Themes.ThemeServices()[TThemedElement.teMenu], f.ACanvas.Handle, 16, 1, IntPtr.Zero, THEMESIZE.TS_TRUE, out gutterSize);
					if (!RightToLeft)
					{
						f.ARect.Right -= gutterSize.ExtentX;
					}
					else
					{
						f.ARect.Left += gutterSize.ExtentX;
					}
				}
			}
			else if ((f.ImageList != null && Self.FImageIndex != -1) || Self.FBitmap != null)
			{
				if (!RightToLeft)
				{
					f.ARect.Left += f.GlyphRect.Right - f.GlyphRect.Left;
				}
				else
				{
					f.ARect.Right -= f.GlyphRect.Right - f.GlyphRect.Left;
				}
			}
			else if (!RightToLeft)
			{
				f.ARect.Left += margins.cxLeftWidth;
			}
			else
			{
				f.ARect.Right -= margins.cxLeftWidth;
			}
			if (Borland.Delphi.Units.System.CompareStrings(Self.Caption, "-") != 0)
			{
				f.DrawStyle = 0x60 | MenuDrawTables.Alignments[(byte)f.Alignment];
				if ((f.State & TOwnerDrawState.odNoAccel) != 0)
				{
					f.DrawStyle |= 1048576;
				}
				f.SaveRect = f.ARect;
				// The first call only measures; the rectangle is then centred vertically in the
				// saved one, so 22 pixels of space and 16 of text shift the text down 3.
				Menus.DoDrawVistaText(Self, f.ACanvas, Self.Caption, ref f.ARect, f.Selected, f.DrawStyle | 0x400 | 0x100);
				if (RightToLeft)
				{
					f.ARect.Left = f.SaveRect.Left;
					f.ARect.Right = f.SaveRect.Right;
				}
				Types.OffsetRect(ref f.ARect, 0, (f.SaveRect.Bottom - f.SaveRect.Top - (f.ARect.Bottom - f.ARect.Top)) / 2);
				Menus.DoDrawVistaText(Self, f.ACanvas, Self.Caption, ref f.ARect, f.Selected, f.DrawStyle);
				// Shortcut text is drawn only in submenus and only for items without children.
				if (Self.ShortCut != 0 && !f.TopLevel && Self.FItems == null)
				{
					string text = Menus.ShortCutToText(Self.ShortCut);
					if (!RightToLeft)
					{
						f.ARect.Left = f.ARect.Right;
						f.ARect.Right = f.SaveRect.Right - gutterSize.ExtentX - margins.cxLeftWidth;
					}
					else
					{
						f.ARect.Left = gutterSize.ExtentX + gutterSize.ExtentX + margins.cxLeftWidth + margins.cxRightWidth;
						f.ARect.Right = f.ARect.Left + f.ACanvas.TextWidth(text);
					}
					Self.DoDrawText(f.ACanvas, text, ref f.ARect, f.Selected, 2);
				}
				return;
			}
			// A separator is drawn from the gutter edge, shortened by the separator part's bottom
			// margin.
			if (!RightToLeft)
			{
				f.ARect.Left = gutterRect.Right + 1;
			}
			else
			{
				f.ARect.Right = gutterRect.Left - 1;
			}
			UxTheme.GetThemeMargins(Themes.ThemeServices()[TThemedElement.teMenu], f.ACanvas.Handle, 15, 0, 3601, IntPtr.Zero, out margins);
			f.ARect.Bottom -= margins.cyBottomHeight;
			UxTheme.DrawThemeBackground(Themes.ThemeServices()[TThemedElement.teMenu], f.ACanvas.Handle, 15, 0, f.ARect, IntPtr.Zero);
		}

		/// <summary>
		/// Paints an unthemed left-to-right item. The glyph sits 1 pixel inside the left edge; its
		/// box is enlarged after drawing and the text starts past it. With a 16 by 16 image list
		/// and a left edge of 0, the glyph spans 1 to 17, grows to 0 to 19, and the text begins at
		/// 19 + 1 + 2 = 22.
		/// </summary>
		private static void DrawLeftToRightItem([global::System.Runtime.InteropServices.In] TMenuItem Self, [global::System.Runtime.InteropServices.In] ref OwnerDrawParams f)
		{
			// With flat menus or themes on Windows XP, selected or hot items take selection colors
			// and top-level items a bar color.
			if ((f.WinXP && f.WinXPFlatMenus) || (f.WinXP && Themes.ThemeServices().ThemesEnabled))
			{
				if ((f.State & TOwnerDrawState.odSelected) != 0 || (f.State & TOwnerDrawState.odHotLight) != 0)
				{
					if (Themes.ThemeServices().ThemesEnabled)
					{
						f.ACanvas.Brush.Color = (TColor)(-16777187);
					}
					else
					{
						f.ACanvas.Brush.Color = (TColor)(-16777203);
					}
					f.ACanvas.Font.Color = (TColor)(-16777202);
				}
				else if (f.TopLevel)
				{
					f.ACanvas.Brush.Color = (TColor)(-16777186);
				}
			}
			if (!f.Selected || f.WinXP)
			{
				f.ACanvas.FillRect(f.ARect);
			}
			f.Alignment = ((f.ParentMenu != null) ? TPopupAlignment.paLeft : (typeof(TPopupMenu).IsInstanceOfType(f.ParentMenu) ? (f.ParentMenu as TPopupMenu).Alignment : TPopupAlignment.paLeft));
			f.GlyphRect.Left = f.ARect.Left + 1;
			f.GlyphRect.Top = f.ARect.Top + 1;
			if (!object.Equals(Self.Caption, "-"))
			{
				f.DrawImage = f.ImageList != null && ((Self.ImageIndex > -1 && Self.ImageIndex < f.ImageList.Count) || (Self.Checked && (Self.FBitmap == null || Self.FBitmap.Empty)));
				if (f.DrawImage || (Self.FBitmap != null && !Self.FBitmap.Empty))
				{
					f.DrawGlyph = true;
					if (f.DrawImage)
					{
						f.GlyphRect.Right = f.GlyphRect.Left + f.ImageList.Width;
						f.GlyphRect.Bottom = f.GlyphRect.Top + f.ImageList.Height;
					}
					else
					{
						f.GlyphRect.Right = f.GlyphRect.Left + 16;
						f.GlyphRect.Bottom = f.GlyphRect.Top + 16;
					}
					// Before Windows XP a checked item's glyph box is enlarged by one pixel and
					// filled with a pattern, or a solid color when selected, then shrunk back and
					// the brush restored.
					if (Self.Checked && !f.WinXP)
					{
						f.GlyphRect.Right++;
						f.GlyphRect.Bottom++;
						f.OldBrushColor = f.ACanvas.Brush.Color;
						if ((f.State & TOwnerDrawState.odSelected) == 0)
						{
							f.OldBrushColor = f.ACanvas.Brush.Color;
							f.ACanvas.Brush.Bitmap = Graphics.AllocPatternBitmap((TColor)(-16777201), (TColor)(-16777196));
							f.ACanvas.FillRect(f.GlyphRect);
						}
						else
						{
							f.ACanvas.Brush.Color = (TColor)(-16777201);
							f.ACanvas.FillRect(f.GlyphRect);
						}
						f.ACanvas.Brush.Color = f.OldBrushColor;
						f.GlyphRect.Left++;
						f.GlyphRect.Top++;
					}
					if (f.DrawImage)
					{
						if (Self.ImageIndex > -1 && Self.ImageIndex < f.ImageList.Count)
						{
							f.ImageList.Draw(f.ACanvas, f.GlyphRect.Left, f.GlyphRect.Top, Self.ImageIndex, Self.Enabled);
						}
						else
						{
							f.Glyph = new TBitmap();
							try
							{
								f.Glyph.Transparent = true;
								f.Glyph.Handle = Borland.Vcl.Units.Windows.LoadBitmap(IntPtr.Zero, 32760);
								f.OldBrushColor = f.ACanvas.Font.Color;
								f.ACanvas.Font.Color = (TColor)(-16777198);
								f.ACanvas.Draw(f.GlyphRect.Left + ((f.GlyphRect.Right - f.GlyphRect.Left - f.Glyph.Width) / 2) + 1, f.GlyphRect.Top + ((f.GlyphRect.Bottom - f.GlyphRect.Top - f.Glyph.Height) / 2) + 1, f.Glyph);
								f.ACanvas.Font.Color = f.OldBrushColor;
							}
							finally
							{
								f.Glyph.Free();
							}
						}
					}
					else
					{
						// A bitmap smaller than the box is centred in it; the box is then restored
						// for the later layout.
						f.SaveRect = f.GlyphRect;
						if (Self.FBitmap.Width < f.GlyphRect.Right - f.GlyphRect.Left)
						{
							f.GlyphRect.Left += (f.GlyphRect.Right - f.GlyphRect.Left - Self.FBitmap.Width) / 2 + 1;
							f.GlyphRect.Right = f.GlyphRect.Left + Self.FBitmap.Width;
						}
						if (Self.FBitmap.Height < f.GlyphRect.Bottom - f.GlyphRect.Top)
						{
							f.GlyphRect.Top += (f.GlyphRect.Bottom - f.GlyphRect.Top - Self.FBitmap.Height) / 2 + 1;
							f.GlyphRect.Bottom = f.GlyphRect.Top + Self.FBitmap.Height;
						}
						f.ACanvas.StretchDraw(f.GlyphRect, Self.FBitmap);
						f.GlyphRect = f.SaveRect;
					}
					if (Self.Checked)
					{
						f.GlyphRect.Right--;
						f.GlyphRect.Bottom--;
					}
				}
				else
				{
					// Items without a glyph still reserve the image list's size in submenus;
					// otherwise the box is empty.
					if (f.ImageList != null && !f.TopLevel)
					{
						f.GlyphRect.Right = f.GlyphRect.Left + f.ImageList.Width;
						f.GlyphRect.Bottom = f.GlyphRect.Top + f.ImageList.Height;
					}
					else
					{
						f.GlyphRect.Right = f.GlyphRect.Left;
						f.GlyphRect.Bottom = f.GlyphRect.Top;
					}
					f.DrawGlyph = false;
				}
			}
			else
			{
				f.ACanvas.FillRect(f.ARect);
				f.GlyphRect.Left = 0;
				f.GlyphRect.Right = -4;
				f.DrawGlyph = false;
			}
			f.GlyphRect.Left--;
			f.GlyphRect.Top--;
			f.GlyphRect.Right += 2;
			f.GlyphRect.Bottom += 2;
			// Before Windows XP a raised or sunken edge is drawn around the glyph of a checked
			// item or a selected item with a glyph.
			if ((Self.Checked || (f.Selected && f.DrawGlyph)) && !f.WinXP)
			{
				Borland.Vcl.Units.Windows.DrawEdge(f.ACanvas.Handle, ref f.GlyphRect, (uint)MenuDrawTables.EdgeStyle[Self.Checked ? 1 : 0], 15u);
			}
			if (f.Selected)
			{
				if (f.DrawGlyph)
				{
					f.ARect.Left = f.GlyphRect.Right + 1;
				}
				if (!f.Win98Plus || !f.TopLevel)
				{
					f.ACanvas.Brush.Color = (TColor)(-16777203);
				}
				f.ACanvas.FillRect(f.ARect);
			}
			// On Windows 98 or later, unless flat XP menus are in use, top-level items get an edge
			// when selected or hot, and unselected ones are moved up a pixel.
			if (f.TopLevel && f.Win98Plus && (!f.WinXP || !f.WinXPFlatMenus))
			{
				if (f.Selected)
				{
					Borland.Vcl.Units.Windows.DrawEdge(f.ACanvas.Handle, ref f.ARect, 2u, 15u);
				}
				else if ((f.State & TOwnerDrawState.odHotLight) != 0)
				{
					Borland.Vcl.Units.Windows.DrawEdge(f.ACanvas.Handle, ref f.ARect, 4u, 15u);
				}
				if (!f.Selected)
				{
					Types.OffsetRect(ref f.ARect, 0, -1);
				}
			}
			if (!f.Selected || !f.DrawGlyph)
			{
				f.ARect.Left = f.GlyphRect.Right + 1;
			}
			f.ARect.Left += 2;
			f.ARect.Right--;
			f.DrawStyle = 0x60 | MenuDrawTables.Alignments[(byte)f.Alignment];
			if (f.Win2K && (f.State & TOwnerDrawState.odNoAccel) != 0)
			{
				f.DrawStyle |= 1048576;
			}
			f.SaveRect = f.ARect;
			if ((f.State & TOwnerDrawState.odDefault) != 0)
			{
				f.ACanvas.Font.Style = TFontStyles.fsBold;
			}
			// Measures first, centres vertically, nudges a selected top-level item one pixel right
			// before Windows XP, and then draws the caption.
			Self.DoDrawText(f.ACanvas, Self.Caption, ref f.ARect, f.Selected, f.DrawStyle | 0x400 | 0x100);
			Types.OffsetRect(ref f.ARect, 0, (f.SaveRect.Bottom - f.SaveRect.Top - (f.ARect.Bottom - f.ARect.Top)) / 2);
			if (f.TopLevel && f.Selected && f.Win98Plus && !f.WinXP)
			{
				Types.OffsetRect(ref f.ARect, 1, 0);
			}
			Self.DoDrawText(f.ACanvas, Self.Caption, ref f.ARect, f.Selected, f.DrawStyle);
			// The shortcut is drawn from the end of the caption to 10 pixels before the right
			// edge; on Windows 6.0 or later it is left out for items with children.
			if (Self.ShortCut != 0 && !f.TopLevel && (!f.WinVista || Self.FItems == null))
			{
				f.ARect.Left = f.ARect.Right;
				f.ARect.Right = f.SaveRect.Right - 10;
				Self.DoDrawText(f.ACanvas, Menus.ShortCutToText(Self.ShortCut), ref f.ARect, f.Selected, 2);
			}
		}

		/// <summary>
		/// Mirror of DrawLeftToRightItem for right-to-left menus: the glyph is anchored 1 pixel
		/// inside the right edge and text lies to its left. It differs in places: the checked-glyph
		/// fill runs on every version, the edge is drawn for every checked item, and the shortcut
		/// is drawn from x = 10 with its own text width.
		/// </summary>
		private static void DrawRightToLeftItem([global::System.Runtime.InteropServices.In] TMenuItem Self, [global::System.Runtime.InteropServices.In] ref OwnerDrawParams f)
		{
			if ((f.WinXP && f.WinXPFlatMenus) || (f.WinXP && Themes.ThemeServices().ThemesEnabled))
			{
				if ((f.State & TOwnerDrawState.odSelected) != 0 || (f.State & TOwnerDrawState.odHotLight) != 0)
				{
					if (Themes.ThemeServices().ThemesEnabled)
					{
						f.ACanvas.Brush.Color = (TColor)(-16777187);
					}
					else
					{
						f.ACanvas.Brush.Color = (TColor)(-16777203);
					}
					f.ACanvas.Font.Color = (TColor)(-16777202);
				}
				else if (f.TopLevel)
				{
					f.ACanvas.Brush.Color = (TColor)(-16777186);
				}
			}
			if (!f.Selected || (f.WinXP && !Self.Checked))
			{
				f.ACanvas.FillRect(f.ARect);
			}
			f.Alignment = ((f.ParentMenu != null) ? TPopupAlignment.paLeft : (typeof(TPopupMenu).IsInstanceOfType(f.ParentMenu) ? (f.ParentMenu as TPopupMenu).Alignment : TPopupAlignment.paLeft));
			f.GlyphRect.Right = f.ARect.Right - 1;
			f.GlyphRect.Top = f.ARect.Top + 1;
			if (!object.Equals(Self.Caption, "-"))
			{
				f.DrawImage = f.ImageList != null && ((Self.ImageIndex > -1 && Self.ImageIndex < f.ImageList.Count) || (Self.Checked && (Self.FBitmap == null || Self.FBitmap.Empty)));
				if (f.DrawImage || (Self.FBitmap != null && !Self.FBitmap.Empty))
				{
					f.DrawGlyph = true;
					if (f.DrawImage)
					{
						f.GlyphRect.Left = f.GlyphRect.Right - f.ImageList.Width;
						f.GlyphRect.Bottom = f.GlyphRect.Top + f.ImageList.Height;
					}
					else
					{
						f.GlyphRect.Left = f.GlyphRect.Right - 16;
						f.GlyphRect.Bottom = f.GlyphRect.Top + 16;
					}
					if (Self.Checked)
					{
						f.GlyphRect.Left--;
						f.GlyphRect.Bottom++;
						f.OldBrushColor = f.ACanvas.Brush.Color;
						if ((f.State & TOwnerDrawState.odSelected) == 0)
						{
							f.OldBrushColor = f.ACanvas.Brush.Color;
							f.ACanvas.Brush.Bitmap = Graphics.AllocPatternBitmap((TColor)(-16777201), (TColor)(-16777196));
							f.ACanvas.FillRect(f.GlyphRect);
						}
						else
						{
							f.ACanvas.Brush.Color = (TColor)(-16777201);
							f.ACanvas.FillRect(f.GlyphRect);
						}
						f.ACanvas.Brush.Color = f.OldBrushColor;
						f.GlyphRect.Right--;
						f.GlyphRect.Top++;
					}
					if (f.DrawImage)
					{
						if (Self.ImageIndex > -1 && Self.ImageIndex < f.ImageList.Count)
						{
							f.ImageList.Draw(f.ACanvas, f.GlyphRect.Left, f.GlyphRect.Top, Self.ImageIndex, Self.Enabled);
						}
						else
						{
							f.Glyph = new TBitmap();
							try
							{
								f.Glyph.Transparent = true;
								f.Glyph.Handle = Borland.Vcl.Units.Windows.LoadBitmap(IntPtr.Zero, 32760);
								f.OldBrushColor = f.ACanvas.Font.Color;
								f.ACanvas.Font.Color = (TColor)(-16777198);
								f.ACanvas.Draw(f.GlyphRect.Left + ((f.GlyphRect.Right - f.GlyphRect.Left - f.Glyph.Width) / 2) + 1, f.GlyphRect.Top + ((f.GlyphRect.Bottom - f.GlyphRect.Top - f.Glyph.Height) / 2) + 1, f.Glyph);
								f.ACanvas.Font.Color = f.OldBrushColor;
							}
							finally
							{
								f.Glyph.Free();
							}
						}
					}
					else
					{
						f.SaveRect = f.GlyphRect;
						if (Self.FBitmap.Width < f.GlyphRect.Right - f.GlyphRect.Left)
						{
							f.GlyphRect.Right = f.GlyphRect.Right - (f.GlyphRect.Right - f.GlyphRect.Left - Self.FBitmap.Width) / 2 + 1;
							f.GlyphRect.Left = f.GlyphRect.Right - Self.FBitmap.Width;
						}
						if (Self.FBitmap.Height < f.GlyphRect.Bottom - f.GlyphRect.Top)
						{
							f.GlyphRect.Top += (f.GlyphRect.Bottom - f.GlyphRect.Top - Self.FBitmap.Height) / 2 + 1;
							f.GlyphRect.Bottom = f.GlyphRect.Top + Self.FBitmap.Height;
						}
						f.ACanvas.StretchDraw(f.GlyphRect, Self.FBitmap);
						f.GlyphRect = f.SaveRect;
					}
					if (Self.Checked)
					{
						f.GlyphRect.Right--;
						f.GlyphRect.Bottom--;
					}
				}
				else
				{
					if (f.ImageList != null && !f.TopLevel)
					{
						f.GlyphRect.Left = f.GlyphRect.Right - f.ImageList.Width;
						f.GlyphRect.Bottom = f.GlyphRect.Top + f.ImageList.Height;
					}
					else
					{
						f.GlyphRect.Left = f.GlyphRect.Right;
						f.GlyphRect.Bottom = f.GlyphRect.Top;
					}
					f.DrawGlyph = false;
				}
			}
			else
			{
				f.ACanvas.FillRect(f.ARect);
				f.GlyphRect.Left = f.GlyphRect.Right + 2;
				f.GlyphRect.Right = 0;
				f.DrawGlyph = false;
			}
			f.GlyphRect.Left--;
			f.GlyphRect.Top--;
			f.GlyphRect.Right += 2;
			f.GlyphRect.Bottom += 2;
			if (Self.Checked || (f.Selected && f.DrawGlyph && !f.WinXP))
			{
				Borland.Vcl.Units.Windows.DrawEdge(f.ACanvas.Handle, ref f.GlyphRect, (uint)MenuDrawTables.EdgeStyle[Self.Checked ? 1 : 0], 15u);
			}
			if (f.Selected)
			{
				if (f.DrawGlyph)
				{
					f.ARect.Right = f.GlyphRect.Left - 1;
				}
				if (!f.Win98Plus || !f.TopLevel)
				{
					f.ACanvas.Brush.Color = (TColor)(-16777203);
				}
				f.ACanvas.FillRect(f.ARect);
			}
			if (f.TopLevel && f.Win98Plus && (!f.WinXP || !f.WinXPFlatMenus))
			{
				if (f.Selected)
				{
					Borland.Vcl.Units.Windows.DrawEdge(f.ACanvas.Handle, ref f.ARect, 2u, 15u);
				}
				else if ((f.State & TOwnerDrawState.odHotLight) != 0)
				{
					Borland.Vcl.Units.Windows.DrawEdge(f.ACanvas.Handle, ref f.ARect, 4u, 15u);
				}
				if (!f.Selected)
				{
					Types.OffsetRect(ref f.ARect, 0, -1);
				}
			}
			if (!f.Selected || !f.DrawGlyph)
			{
				f.ARect.Right = f.GlyphRect.Left - 1;
			}
			f.ARect.Left += 2;
			f.ARect.Right--;
			f.DrawStyle = 0x60 | MenuDrawTables.Alignments[(byte)f.Alignment];
			if (f.Win2K && (f.State & TOwnerDrawState.odNoAccel) != 0)
			{
				f.DrawStyle |= 1048576;
			}
			f.SaveRect = f.ARect;
			if ((f.State & TOwnerDrawState.odDefault) != 0)
			{
				f.ACanvas.Font.Style = TFontStyles.fsBold;
			}
			Self.DoDrawText(f.ACanvas, Self.Caption, ref f.ARect, f.Selected, f.DrawStyle | 0x400 | 0x100);
			// The measuring call may change the horizontal extent, so it is restored before the
			// text is centred and drawn.
			f.ARect.Left = f.SaveRect.Left;
			f.ARect.Right = f.SaveRect.Right;
			Types.OffsetRect(ref f.ARect, 0, (f.SaveRect.Bottom - f.SaveRect.Top - (f.ARect.Bottom - f.ARect.Top)) / 2);
			if (f.TopLevel && f.Selected && f.Win98Plus)
			{
				Types.OffsetRect(ref f.ARect, 1, 0);
			}
			Self.DoDrawText(f.ACanvas, Self.Caption, ref f.ARect, f.Selected, f.DrawStyle);
			if (Self.ShortCut != 0 && !f.TopLevel && (!f.WinVista || Self.FItems == null))
			{
				string text = Menus.ShortCutToText(Self.ShortCut);
				f.ARect.Left = 10;
				f.ARect.Right = f.ARect.Left + f.ACanvas.TextWidth(text);
				Self.DoDrawText(f.ACanvas, text, ref f.ARect, f.Selected, 2);
			}
		}

		/// <summary>
		/// Reads the system menu-bar size into Width and Height; when the system call fails, the
		/// caller's values are left unchanged.
		/// </summary>
		private static void GetNonClientMenuSize([global::System.Runtime.InteropServices.In] ref int Height, [global::System.Runtime.InteropServices.In] ref int Width)
		{
			tagNONCLIENTMETRICS pvParam = default(tagNONCLIENTMETRICS);
			pvParam.cbSize = (uint)Marshal.SizeOf(typeof(tagNONCLIENTMETRICS));
			if ((int)Borland.Vcl.Units.Windows.SystemParametersInfo(41u, 0u, ref pvParam, 0u) != 0)
			{
				Width = pvParam.iMenuWidth;
				Height = pvParam.iMenuHeight;
			}
		}

		/// <summary>
		/// Measures a themed item from zero, so the menu-bar size set earlier by MeasureItem is
		/// discarded. The check size grows to fit a larger image list. Top-level items count glyph
		/// width only when they have an image or bitmap; submenu items add up the check, gutter,
		/// item margins and the far-side part.
		/// </summary>
		private static void MeasureThemedItem([global::System.Runtime.InteropServices.In] TMenuItem Self, [global::System.Runtime.InteropServices.In] ref ThemedMenuDrawParams f, [global::System.Runtime.InteropServices.In] ref int Width, [global::System.Runtime.InteropServices.In] ref int Height)
		{
			Height = 0;
			Width = 0;
			_MARGINS pMargins;
			TSize partSize;
			TSize checkSize;
			UxTheme.GetThemePartSize(f.LTheme, Self.Handle, 11, (int)MenuThemeStates.CheckMarkStates[Self.Enabled ? 1 : 0, Self.RadioItem ? 1 : 0], IntPtr.Zero, THEMESIZE.TS_TRUE, out checkSize);
			if (f.ImageList != null && f.ImageList.Height > checkSize.ExtentY)
			{
				checkSize.ExtentY = f.ImageList.Height;
			}
			if (f.ImageList != null && f.ImageList.Width > checkSize.ExtentX)
			{
				checkSize.ExtentX = f.ImageList.Width;
			}
			if (f.TopLevel)
			{
				if ((f.ImageList != null && Self.FImageIndex != -1) || Self.FBitmap != null)
				{
					Width += checkSize.ExtentX;
				}
				UxTheme.GetThemePartSize(f.LTheme, Self.Handle, 8, 1, IntPtr.Zero, THEMESIZE.TS_TRUE, out partSize);
				Height += partSize.ExtentY;
			}
			else
			{
				Height += checkSize.ExtentY;
				Width += checkSize.ExtentX;
				UxTheme.GetThemeMargins(f.LTheme, Self.Handle, 11, (int)MenuThemeStates.CheckMarkStates[Self.Enabled ? 1 : 0, Self.RadioItem ? 1 : 0], 3602, IntPtr.Zero, out pMargins);
				Height += pMargins.cyTopHeight + pMargins.cyBottomHeight;
				Width += pMargins.cxLeftWidth + pMargins.cxRightWidth;
				UxTheme.GetThemePartSize(f.LTheme, Self.Handle, 13, 0, IntPtr.Zero, THEMESIZE.TS_TRUE, out partSize);
				Width += partSize.ExtentX;
				UxTheme.GetThemeMargins(f.LTheme, Self.Handle, 13, 0, 3601, IntPtr.Zero, out pMargins);
				Width += pMargins.cxLeftWidth + pMargins.cxRightWidth;
				UxTheme.GetThemeMargins(f.LTheme, Self.Handle, 14, 1, 3601, IntPtr.Zero, out pMargins);
				Width += pMargins.cxLeftWidth + pMargins.cxRightWidth;
				UxTheme.GetThemePartSize(f.LTheme, Self.Handle, 16, 1, IntPtr.Zero, THEMESIZE.TS_TRUE, out partSize);
				Width += partSize.ExtentX;
				// For a separator the height is replaced by the separator part's height plus its
				// bottom margin.
				if (Borland.Delphi.Units.System.CompareStrings(Self.Caption, "-") == 0)
				{
					UxTheme.GetThemePartSize(f.LTheme, Self.Handle, 15, 0, IntPtr.Zero, THEMESIZE.TS_TRUE, out partSize);
					UxTheme.GetThemeMargins(f.LTheme, Self.Handle, 15, 0, 3601, IntPtr.Zero, out pMargins);
					Height = partSize.ExtentY + pMargins.cyBottomHeight;
					Width += partSize.ExtentX;
				}
			}
			f.Alignment = ((f.ParentMenu != null) ? TPopupAlignment.paLeft : (typeof(TPopupMenu).IsInstanceOfType(f.ParentMenu) ? (f.ParentMenu as TPopupMenu).Alignment : TPopupAlignment.paLeft));
			if (Self.ShortCut != 0)
			{
				f.Text = Self.Caption + Menus.ShortCutToText(Self.ShortCut);
			}
			else
			{
				f.Text = Self.Caption;
			}
			f.DrawStyle = MenuDrawTables.Alignments[(byte)f.Alignment] | 0x40 | 0x20 | 0x100 | 0x400;
			// The text is measured into f.R, which starts as an empty rectangle, and its width is
			// added without the extra 7 pixels the unthemed path uses.
			Menus.DoDrawVistaText(Self, f.ACanvas, f.Text, ref f.R, false, f.DrawStyle);
			Width += f.R.Right - f.R.Left;
		}

		/// <summary>
		/// Removes the first occurrence of AHotkey from the pool and returns true; a letter not in
		/// the pool leaves it unchanged and returns false, so each letter is claimed at most once
		/// per pool state.
		/// </summary>
		private static bool ClaimHotkey([global::System.Runtime.InteropServices.In] ref AvailabilityState f, [global::System.Runtime.InteropServices.In] string AHotkey)
		{
			int num = Borland.Delphi.Units.System.Pos(AHotkey, f.LAvailable);
			bool result = num != 0;
			if (result)
			{
				Borland.Delphi.Units.System.DeleteString(ref f.LAvailable, num, 1);
			}
			return result;
		}

		/// <summary>
		/// Records the current attempt: captions of the items that got keys, followed by the
		/// unchanged captions of those still waiting, along with the count of successes and the
		/// pool that remains.
		/// </summary>
		private static void RecordBest([global::System.Runtime.InteropServices.In] ref AvailabilityState f)
		{
			f.LBest.Assign(f.LDid);
			f.LBestCount = f.LDid.Count;
			int num = f.LDoing.Count - 1;
			for (int i = 0; i <= num; i++)
			{
				f.LBest.AddObject((f.LDoing.get_Objects(i) as TMenuItem).FCaption, f.LDoing.get_Objects(i));
			}
			f.LBestAvailable = f.LAvailable;
		}

		/// <summary>
		/// Inserts '&amp;' before the character at the 1-based position AColumn; column 0 inserts
		/// nothing.
		/// </summary>
		private static void InsertHotkey(ref string ACaption, [global::System.Runtime.InteropServices.In] string AHotKey, int AColumn)
		{
			if (AColumn != 0)
			{
				Borland.Delphi.Units.System.InsertString("&", ref ACaption, AColumn);
			}
		}
	}
}
