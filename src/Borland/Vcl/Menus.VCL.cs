/*
 * Wraps a native Win32 menu handle in a component that owns a root TMenuItem tree, and routes
 * native menu events back to that tree. Commands, popups, shortcuts and menu-character keys all
 * come in as raw numbers, handles or key messages, are resolved to items through FindItem, and
 * those items are clicked. Right-to-left layout is mirrored onto the native menu only under a
 * Middle East locale. Item changes bubble up through MenuChanged to the single OnChange handler.
 * BuildMenuImage records a byte snapshot of the live menu so UpdateImage can tell whether the
 * native menu really changed.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using Borland.Delphi;
using Borland.Vcl.Units;

namespace Borland.Vcl
{
	[RootDesignerSerializer("", "", false)]
	[TUnitName("Borland.Vcl.Menus")]
	public class TMenu : global::System.ComponentModel.Component, IDisposable, IComponentHost, IPersistentNamed
	{
		/// <summary>
		/// Class reference for TMenu; CreateMenu is a virtual factory that subclasses can override
		/// to build their own menu type.
		/// </summary>
		[CLSCompliant(false)]
		[ComVisible(false)]
		public class MenuMetaclass : ClassReference
		{
			public static MenuMetaclass Instance=new MenuMetaclass();

			public MenuMetaclass()
			{
				FInstanceTypeHandle=typeof(TMenu).TypeHandle;
			}

			/// <summary>
			/// Forces TMenu's static constructor, and so the Menus unit's static data, to run
			/// before the metaclass is used.
			/// </summary>
			static MenuMetaclass()
			{
				RuntimeHelpers.RunClassConstructor(typeof(TMenu).TypeHandle);
			}

			public virtual object CreateMenu(global::System.ComponentModel.Component AOwner)
			{
				return new TMenu(AOwner);
			}

			protected internal virtual void UpdateRegistry(bool Register, [In] string ClassID, [In] string ProgID)
			{
				TComponentHelper.UpdateRegistry(this,Register,ClassID,ProgID);
			}
		}

		/// <summary>
		/// Layout direction; only applied to the native menu under a Middle East locale.
		/// SetBiDiMode clears FParentBiDiMode whenever the value changes.
		/// </summary>
		internal TBiDiMode FBiDiMode;
		internal TMenuItem FItems;
		internal IntPtr FWindowHandle;
		internal bool FOwnerDraw;
		internal bool FParentBiDiMode;
		internal TChangeLink FImageChangeLink;
		internal TCustomImageList FImages;
		internal TMenuChangeEvent FOnChange;
		/// <summary>
		/// Last snapshot from BuildMenuImage; an empty array stands for "no window handle".
		/// </summary>
		internal byte[] FMenuImage;
		protected internal bool Disposed_;

		/// <summary>
		/// Setting a mode explicitly stops it being inherited, then pushes the new direction to the
		/// native menu.
		/// </summary>
		internal void SetBiDiMode(TBiDiMode Value)
		{
			if(FBiDiMode!=Value)
			{
				FBiDiMode=Value;
				FParentBiDiMode=false;
				DoBiDiModeChanged();
			}
		}

		internal void SetOwnerDraw(bool Value)
		{
			if(Value!=FOwnerDraw)
			{
				FOwnerDraw=Value;
				UpdateItems();
			}
		}

		/// <summary>
		/// The change link is moved off the old list before the swap, so the old list stops calling
		/// ImageListChange. FreeNotification makes Notification clear Images if the list is
		/// destroyed first.
		/// </summary>
		internal void SetImages(TCustomImageList Value)
		{
			if(FImages!=null) FImages.UnRegisterChanges(FImageChangeLink);
			FImages=Value;
			if(FImages!=null)
			{
				FImages.RegisterChanges(FImageChangeLink);
				FImages.FreeNotification(this);
			}
			UpdateItems();
		}

		internal void SetParentBiDiMode(bool Value)
		{
			if(Value!=FParentBiDiMode)
			{
				FParentBiDiMode=Value;
				ParentBiDiModeChanged();
			}
		}

		/// <summary>
		/// Refreshes the snapshot for the new window. Under a Middle East locale it either takes
		/// the direction from the owning control or forces the native menu to be re-synced.
		/// </summary>
		internal void SetWindowHandle([THandle] IntPtr Value)
		{
			FWindowHandle=Value;
			UpdateImage();
			if(SysUtils.SysLocale.MiddleEast&&FWindowHandle!=IntPtr.Zero)
				if(FParentBiDiMode) ParentBiDiModeChanged(); else AdjustBiDiBehavior();
		}

		/// <summary>
		/// Change links are shared, so events from any list other than the current one are ignored.
		/// </summary>
		internal void ImageListChange(object Sender)
		{
			if(object.Equals(Sender,Images)) UpdateItems();
		}

		/// <summary>
		/// The direction is streamed only when it was set on this menu rather than inherited.
		/// </summary>
		internal bool IsBiDiModeStored()
		{
			return !ParentBiDiMode;
		}

		/// <summary>
		/// Returns true only when the native menu's snapshot differs from the stored one, and then
		/// stores the new snapshot. With no window handle the snapshot is empty, so detaching from
		/// a window that had items counts as a change.
		/// </summary>
		internal bool UpdateImage()
		{
			bool Result=false;
			byte[] i=new byte[0];
			if(WindowHandle!=IntPtr.Zero) i=BuildMenuImage(Handle);
			if(!Menus.ImageEqual(FMenuImage,i))
			{
				Result=true;
				FMenuImage=i;
			}
			return Result;
		}

		/// <summary>
		/// The menu and item auto-flag enums differ, so both directions convert through lookup
		/// tables indexed by the ordinal value.
		/// </summary>
		internal TMenuAutoFlag GetAutoHotkeys()
		{
			return Menus.cItemAutoFlagToMenu[(byte)Items.FAutoHotkeys];
		}

		internal void SetAutoHotkeys([In] TMenuAutoFlag Value)
		{
			Items.FAutoHotkeys=Menus.cMenuAutoFlagToItem[(byte)Value];
		}

		internal TMenuAutoFlag GetAutoLineReduction()
		{
			return Menus.cItemAutoFlagToMenu[(byte)Items.FAutoLineReduction];
		}

		internal void SetAutoLineReduction([In] TMenuAutoFlag Value)
		{
			Items.FAutoLineReduction=Menus.cMenuAutoFlagToItem[(byte)Value];
		}

		/// <summary>
		/// Builds a compact byte image of every item, in position order: caption bytes, then one
		/// marker byte each for flag bits 2, 64 and 1 from GetMenuState (1024 selects by position),
		/// then a terminator byte 59. The buffer doubles when an item would overflow it. For
		/// example, with Size 512, Len 500 and a 10-byte caption, 514 &gt; 512, so Size becomes
		/// 1024. The +4 reserves room for the three markers plus the terminator. The result is
		/// trimmed to Len and is meant only for equality checks.
		/// </summary>
		internal byte[] BuildMenuImage([THandle] IntPtr Menu)
		{
			int Size=512;
			byte[] Buffer=new byte[Size];
			int Len=0;
			int I, Count;
			byte Flag;
			byte[] S;
			int SLen;
			Count=Borland.Vcl.Units.Windows.GetMenuItemCount(Menu);
			for(I=0; I<=Count-1; I++)
			{
				string s=DoGetMenuString(Menu,(uint)I,1024);
				S=Borland.Delphi.Units.System.BytesOf(s);
				SLen=S!=null?S.Length:0;
				if(Len+SLen+4>Size)
				{
					Size+=Size;
					byte[] Grown=new byte[Size];
					Array.Copy(Buffer,Grown,Buffer.Length);
					Buffer=Grown;
				}
				Array.Copy(S,0,Buffer,Len,SLen);
				Len+=SLen;
				Flag=(byte)Borland.Vcl.Units.Windows.GetMenuState(Menu,(uint)I,1024);
				if((Flag&2)!=0)
				{
					Buffer[Len]=36;
					Len++;
				}
				if((Flag&64)!=0)
				{
					Buffer[Len]=64;
					Len++;
				}
				if((Flag&1)!=0)
				{
					Buffer[Len]=35;
					Len++;
				}
				Buffer[Len]=59;
				Len++;
			}
			Array.Resize(ref Buffer,Len);
			return Buffer;
		}

		/// <summary>
		/// Flips the direction and then restores it, so DoBiDiModeChanged runs twice and rewrites
		/// the native menu even when the stored mode did not change.
		/// </summary>
		protected internal void AdjustBiDiBehavior()
		{
			if(SysUtils.SysLocale.MiddleEast)
			{
				TBiDiMode OldMode=FBiDiMode;
				bool OldParent=FParentBiDiMode;
				try
				{
					if(get_BiDiMode()==TBiDiMode.bdLeftToRight) set_BiDiMode(TBiDiMode.bdRightToLeft);
					else set_BiDiMode(TBiDiMode.bdLeftToRight);
				}
				finally
				{
					// set_BiDiMode clears FParentBiDiMode when the value differs, so the inherited
					// flag is restored separately after the mode.
					set_BiDiMode(OldMode);
					FParentBiDiMode=OldParent;
				}
			}
		}

		protected internal virtual void DoChange(TMenuItem Source, bool Rebuild)
		{
			if(FOnChange!=null) FOnChange(this,Source,Rebuild);
		}

		/// <summary>
		/// Reads the type bits of the first native item (position 0, by position) into an 80-byte
		/// buffer freed in finally. It returns early when bits 0x6000 already match IsRightToLeft.
		/// Otherwise it rewrites those bits and redraws the window's menu bar.
		/// </summary>
		protected internal void DoBiDiModeChanged()
		{
			if(SysUtils.SysLocale.MiddleEast && WindowHandle!=IntPtr.Zero)
			{
				IntPtr MenuHandle=GetHandle();
				tagMENUITEMINFO Mii=new tagMENUITEMINFO();
				Mii.fMask=16;
				Mii.cch=80;
				Mii.cbSize=(uint)System.Runtime.InteropServices.Marshal.SizeOf(typeof(tagMENUITEMINFO));
				Mii.dwTypeData=System.Runtime.InteropServices.Marshal.AllocHGlobal(80);
				try
				{
					if((int)Borland.Vcl.Units.Windows.GetMenuItemInfo(MenuHandle,0,(LongBool)(-1),ref Mii)!=0)
					{
						if(-((Mii.fType&24576)!=0?1:0)!=0==IsRightToLeft())
						{
							Borland.Delphi.Units.System.CurrentException=null;
							return;
						}
						// Clears bits 0x6000 and sets them again only for right-to-left; the other
						// type bits are kept.
						Mii.fType=Mii.fType&0xFFFF9FFF|24576u*(uint)(IsRightToLeft()?1:0);
						Mii.fMask=16;
						if((int)Borland.Vcl.Units.Windows.SetMenuItemInfo(MenuHandle,0,(LongBool)(-1),ref Mii)!=0)
							Borland.Vcl.Units.Windows.DrawMenuBar(WindowHandle);
					}
				}
				finally
				{
					System.Runtime.InteropServices.Marshal.FreeHGlobal(Mii.dwTypeData);
				}
			}
		}

		[return: THandle]
		protected internal virtual IntPtr GetHandle()
		{
			if(FItems==null) return IntPtr.Zero; else return FItems.GetHandle();
		}

		/// <summary>
		/// Items need owner drawing when OwnerDraw is set or any image list is assigned; this also
		/// decides where DoGetMenuString takes captions from.
		/// </summary>
		protected internal bool IsOwnerDraw()
		{
			int i;
			if(!OwnerDraw&&Images==null) i=0; else i=1;
			return i!=0;
		}

		/// <summary>
		/// Change notifications are held back during loading, so one change with no source item is
		/// raised once loading finishes.
		/// </summary>
		protected internal virtual void Loaded()
		{
			TComponentHelper.Loaded(this);
			DoChange(null,false);
		}

		void IComponentHost.Loaded()
		{ this.Loaded(); }

		/// <summary>
		/// Drops item changes while the menu is loading or being destroyed.
		/// </summary>
		protected internal virtual void MenuChanged(object Sender, TMenuItem Source, bool Rebuild)
		{
			if((TComponentHelper.get_ComponentState(this)&(TComponentState.csLoading|TComponentState.csDestroying))==0)
				DoChange(Source,Rebuild);
		}

		protected internal virtual void Notification(global::System.ComponentModel.Component AComponent, TOperation Operation)
		{
			TComponentHelper.Notification(this,AComponent,Operation);
			if(object.Equals(AComponent,Images)&&Operation==TOperation.opRemove) Images=null;
		}

		void IComponentHost.Notification(global::System.ComponentModel.Component AComponent, TOperation Operation)
		{ this.Notification(AComponent,Operation); }

		protected internal virtual void SetChildOrder(global::System.ComponentModel.Component Child, int Order)
		{
			FItems.SetChildOrder(Child,Order);
		}

		void IComponentHost.SetChildOrder(global::System.ComponentModel.Component Child, int Order)
		{ this.SetChildOrder(Child,Order); }

		/// <summary>
		/// Runs Menus.UpdateItem over the item tree, including any merged menu.
		/// </summary>
		protected internal void UpdateItems()
		{
			Menus.IterateMenus(Menus.UpdateItem,Items.FMerged,Items);
		}

		/// <summary>
		/// For owner-drawn menus the native menu holds no usable text, so the caption comes from
		/// the matching TMenuItem. Submenus are matched by submenu handle and plain items by
		/// command ID. A missing item or an ID of uint.MaxValue gives an empty string. Otherwise
		/// the text is read from Windows into a 1024-character buffer.
		/// </summary>
		protected internal string DoGetMenuString([THandle] IntPtr Menu, uint ItemID, uint Flag)
		{
			System.Text.StringBuilder Buffer;
			TMenuItem Item;
			ushort State;
			string Result;
			if(IsOwnerDraw())
			{
				Item=null;
				State=(ushort)Borland.Vcl.Units.Windows.GetMenuState(Menu,ItemID,Flag);
				if((State&16)!=0)
				{
					Menu=Borland.Vcl.Units.Windows.GetSubMenu(Menu,(int)ItemID);
					Item=FindItem((int)Menu,TFindItemKind.fkHandle);
				}
				else
				{
					ItemID=Borland.Vcl.Units.Windows.GetMenuItemID(Menu,(int)ItemID);
					if(ItemID!=uint.MaxValue)
					{
						Item=FindItem((int)ItemID,TFindItemKind.fkCommand);
					}
				}
				if(Item!=null)
				{
					Result=Item.Caption;
				}
				else
				{
					Result="";
				}
			}
			else
			{
				Buffer=new System.Text.StringBuilder(1024);
				Borland.Vcl.Units.Windows.GetMenuString(Menu,ItemID,Buffer,Buffer.Capacity,Flag);
				Result=Buffer.ToString();
			}
			return Result;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TMenuChangeEvent get_OnChange()
		{
			return FOnChange;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnChange(TMenuChangeEvent Value)
		{
			FOnChange=Value;
		}

		/// <summary>
		/// Holds a single handler: add replaces the current handler, and remove clears it only if
		/// the same delegate is passed in.
		/// </summary>
		[Browsable(false)]
		protected internal event TMenuChangeEvent OnChange
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{ set_OnChange(value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{ if(get_OnChange()==value) set_OnChange(null); }
		}

		/// <summary>
		/// The root item must be created and wired to MenuChanged before anything can raise
		/// changes. Direction starts as inherited, and the auto flags start as automatic.
		/// </summary>
		public TMenu(global::System.ComponentModel.Component AOwner)
		{
			TComponentHelper.Create(this,AOwner);
			FItems=new TMenuItem(this);
			FItems.FOnChange=MenuChanged;
			FItems.FMenu=this;
			FImageChangeLink=new TChangeLink();
			FImageChangeLink.set_OnChange(ImageListChange);
			FParentBiDiMode=true;
			FItems.FAutoHotkeys=TMenuItemAutoFlag.maAutomatic;
			FItems.FAutoLineReduction=TMenuItemAutoFlag.maAutomatic;
			ParentBiDiModeChanged();
		}

		public virtual TMenuItem CreateMenuItem()
		{
			return new TMenuItem(this);
		}

		/// <summary>
		/// The Disposed_ guard makes repeated calls no-ops, so the root item and change link are
		/// freed only once.
		/// </summary>
		public virtual new void Dispose()
		{
			if(!Disposed_)
			{
				FItems.Free();
				FImageChangeLink.Free();
				base.Dispose();
				Disposed_=true;
			}
		}

		/// <summary>
		/// Returns false when no item has this command ID; otherwise the item is clicked.
		/// </summary>
		public bool DispatchCommand(ushort ACommand)
		{
			TMenuItem Item;
			bool Result=false;
			Item=FindItem(ACommand,TFindItemKind.fkCommand);
			if(Item!=null)
			{
				Item.Click();
				Result=true;
			}
			return Result;
		}

		/// <summary>
		/// Called when a submenu is about to open. The item is clicked so handlers can fill it, and
		/// hotkeys and separators are re-evaluated. The native handle is rebuilt only if either
		/// step changed something. For the window menu of an MDI main form, 0x234 is sent to the
		/// MDI client and the bar is redrawn if it answers nonzero. A popup menu whose own handle
		/// matched no item still updates its root item's actions.
		/// </summary>
		public bool DispatchPopup([THandle] IntPtr AHandle)
		{
			TMenuItem Item;
			bool HotkeysChanged;
			bool Result=false;
			Item=FindItem((int)AHandle,TFindItemKind.fkHandle);
			if(Item!=null)
			{
				if(((ushort)TComponentHelper.get_ComponentState(Item)&16)==0)
				{
					Item.InitiateActions();
				}
				Item.Click();
				HotkeysChanged=Item.InternalRethinkHotkeys(false);
				// The rethink of lines is evaluated first, so the short-circuit cannot skip it
				// once hotkeys have already changed.
				HotkeysChanged=Item.InternalRethinkLines(false)||HotkeysChanged;
				if(HotkeysChanged)
				{
					Item.RebuildHandle();
				}
				if(Forms.Application.MainForm!=null)
				{
					TForm AForm=Forms.Application.MainForm;
					if(AForm.FormStyle==TFormStyle.fsMDIForm&&object.Equals(AForm.WindowMenu,Item)&&
						(long)Borland.Vcl.Units.Windows.SendMessage(AForm.ClientHandle,0x234,IntPtr.Zero,IntPtr.Zero)!=0)
					{
						Borland.Vcl.Units.Windows.DrawMenuBar(AForm.Handle);
					}
				}
				Result=true;
			}
			else if(((ushort)TComponentHelper.get_ComponentState(this)&16)==0&&this is TPopupMenu)
			{
				Items.InitiateActions();
			}
			return Result;
		}

		/// <summary>
		/// Linear search over the item tree and any merged menu. Value is read as a handle, command
		/// ID or shortcut depending on Kind, and the result is null when nothing matches.
		/// </summary>
		public TMenuItem FindItem(int Value, TFindItemKind Kind)
		{
			MenuItemFinder LocalClass=new MenuItemFinder();
			LocalClass.@Value=Value;
			LocalClass.Kind=Kind;
			Menus.IterateMenus(LocalClass.@Find,Items.FMerged,Items);
			return LocalClass.FoundItem;
		}

		[UIPermission(SecurityAction.LinkDemand,Window = UIPermissionWindow.AllWindows)]
		public virtual void GetChildren(TGetChildProc Proc, global::System.ComponentModel.Component Root)
		{
			FItems.GetChildren(Proc,Root);
		}

		/// <summary>
		/// For a popup asked by handle about itself, the popup's own help context is returned.
		/// Otherwise the search climbs from the found item through its parents until a nonzero
		/// context appears; the result is 0 if none is found.
		/// </summary>
		public THelpContext GetHelpContext(int Value, bool ByCommand)
		{
			TMenuItem Item;
			TFindItemKind Kind;
			THelpContext Result=(THelpContext)0;
			Kind=TFindItemKind.fkHandle;
			if(ByCommand) Kind=TFindItemKind.fkCommand;
			if(Kind==TFindItemKind.fkHandle&&this is TPopupMenu&&(int)(this as TPopupMenu).Handle==Value) Result=(this as TPopupMenu).HelpContext;
			else
			{
				Item=FindItem(Value,Kind);
				while(Item!=null && (int)Item.FHelpContext==0)
				{
					Item=Item.FParent;
				}
				if(Item!=null) Result=Item.FHelpContext;
			}
			return Result;
		}

		[Browsable(false)]
		public TCustomImageList Images
		{
			get { return FImages; }
			set { SetImages(value); }
		}

		/// <summary>
		/// Right-to-left is only ever reported under a Middle East locale, and any mode other than
		/// bdLeftToRight counts.
		/// </summary>
		public bool IsRightToLeft()
		{
			int i;
			if(!SysUtils.SysLocale.MiddleEast||get_BiDiMode()==TBiDiMode.bdLeftToRight) i=0; else i=1;
			return i!=0;
		}

		/// <summary>
		/// Looks up the item for the key's shortcut and clicks it along with its ancestors. Both
		/// the root entry and the found entry are pushed on Menus.ShortCutItems while in use and
		/// popped in finally. The search repeats while a click moved the shortcut to another item
		/// and the root entry still holds a value.
		/// </summary>
		[UIPermission(SecurityAction.LinkDemand,Window = UIPermissionWindow.AllWindows)]
		public virtual bool IsShortCut(ref TWMKey Message)
		{
			ShortCutPair LocalClass=new ShortCutPair();
			LocalClass.ShortCut=Menus.ShortCutFromMessage(Message);
			TMenu.ShortCutResult Result;
			ShortCutEntry aItem=new ShortCutEntry(FItems);
			LocalClass.ShortCutItem=new ShortCutEntry(null);
			Menus.ShortCutItems.Push(aItem);
			try
			{
				do
				{
					Result=TMenu.ShortCutResult.crDisabled;
					LocalClass.ShortCutItem.@Value=FindItem(unchecked((ushort)LocalClass.ShortCut),TFindItemKind.fkShortCut);
					if(LocalClass.ShortCutItem.@Value!=null)
					{
						Menus.ShortCutItems.Push(LocalClass.ShortCutItem);
						try
						{
							Result=ClickShortCutItem(this,ref LocalClass,ref LocalClass.ShortCutItem.@Value,0);
						}
						finally
						{
							Menus.ShortCutItems.Pop();
						}
					}
				}
				while(
					aItem.@Value!=null && Result==TMenu.ShortCutResult.crShortCutMoved
					);
			}
			finally
			{
				Menus.ShortCutItems.Pop();
			}
			int i;
			// Reports false only when no item carried the shortcut and the root entry is still
			// set; a disabled match still counts as handled.
			if(LocalClass.ShortCutItem.@Value==null && aItem.@Value!=null) i=0; else i=1;
			return i!=0;
		}

		/// <summary>
		/// Copies the direction of the control that owns WindowHandle. set_BiDiMode may clear the
		/// inherited flag, so it is set again afterwards.
		/// </summary>
		public void ParentBiDiModeChanged()
		{
			if(FParentBiDiMode)
			{
				TWinControl AControl=Controls.FindControl(WindowHandle);
				if(AControl!=null)
				{
					set_BiDiMode(AControl.BiDiMode);
					FParentBiDiMode=true;
				}
			}
		}

		/// <summary>
		/// Same as the overload above, but the caller supplies the control, which is cast to
		/// TControl.
		/// </summary>
		public void ParentBiDiModeChanged(object AControl)
		{
			if(FParentBiDiMode)
			{
				set_BiDiMode(((TControl)AControl).BiDiMode);
				FParentBiDiMode=true;
			}
		}

		/// <summary>
		/// Answers a menu-character key in two passes. The first looks for items whose caption
		/// hotkey matches. The second looks at caption first letters, but only for items with no
		/// hotkey, and only when the first pass found nothing. The first enabled match puts 2 in
		/// Result and later matches put 3. A disabled match with no enabled one before it ends with
		/// 65536.
		/// </summary>
		public void ProcessMenuChar(TWMMenuChar Message)
		{
			Message.Result=IntPtr.Zero;
			int I, Count;
			ushort Flag;
			int HotKeyIndex=-1;
			int NearestSeparator=-1, NearestGrayed=-1;
			Count=Borland.Vcl.Units.Windows.GetMenuItemCount(Message.Menu);
			for(I=0; I<=Count-1; I++)
			{
				Flag=(ushort)Borland.Vcl.Units.Windows.GetMenuState(Message.Menu,(uint)I,1024);
				if(IsAccelMatch(this,Message.Menu,Flag,I,Message.User))
				{
					if((Flag&2)!=0)
					{
						// -2 marks "only a disabled item matched so far"; an enabled match found
						// later still overwrites it.
						if(HotKeyIndex<0) HotKeyIndex=-2;
					}
					else
					{
						if(HotKeyIndex<0)
						{
							HotKeyIndex=I;
							Message.Result=(IntPtr)2;
						}
						else
						{
							Message.Result=(IntPtr)3;
						}
						// Among several matches, the item after the most recent match with bit 128
						// set is chosen, so repeated presses cycle through the matches.
						if((Flag&128)!=0)
						{
							NearestSeparator=I;
						}
						else if(NearestSeparator>=0)
						{
							NearestGrayed=I;
						}
					}
				}
			}
			if(HotKeyIndex<-1)
			{
				Message.Result=(IntPtr)65536;
			}
			else
			{
				if(HotKeyIndex<0)
				{
					for(I=0; I<=Count-1; I++)
					{
						Flag=(ushort)Borland.Vcl.Units.Windows.GetMenuState(Message.Menu,(uint)I,1024);
						if(IsFirstLetterMatch(this,Message.Menu,Flag,I,Message.User))
						{
							if((Flag&2)!=0)
							{
								// Unlike the first pass, a disabled first-letter match ends the
								// search at once.
								Message.Result=(IntPtr)65536;
								return;
							}
							if(HotKeyIndex<0)
							{
								HotKeyIndex=I;
								Message.Result=(IntPtr)2;
							}
							else
							{
								Message.Result=(IntPtr)3;
							}
							if((Flag&128)!=0)
							{
								NearestSeparator=I;
							}
							else if(NearestSeparator>=0)
							{
								NearestGrayed=I;
							}
						}
					}
				}
				// The code moves to the high word and the item index goes in the low word. For
				// example, a single match at index 3 gives (2<<16)|3 = 131075. With several
				// matches and no item after a bit-128 match, the first match's index is used.
				if((long)Message.Result==2)
				{
					Message.Result=(IntPtr)((long)Message.Result<<16|HotKeyIndex);
				}
				else if((long)Message.Result==3)
				{
					if(NearestGrayed<0)
					{
						NearestGrayed=HotKeyIndex;
					}
					Message.Result=(IntPtr)((long)Message.Result<<16|NearestGrayed);
				}
			}
		}

		[Browsable(false)]
		public TMenuAutoFlag AutoHotkeys
		{
			get { return GetAutoHotkeys(); }
			[param: In] set { SetAutoHotkeys(value); }
		}

		[Browsable(false)]
		public TMenuAutoFlag AutoLineReduction
		{
			get { return GetAutoLineReduction(); }
			[param: In] set { SetAutoLineReduction(value); }
		}

		/// <summary>
		/// BiDiMode uses explicit accessors plus stored_BiDiMode, so streaming writes it only when
		/// it is not inherited.
		/// </summary>
		[SpecialName]
		public TBiDiMode get_BiDiMode() { return FBiDiMode; }
		[SpecialName]
		public void set_BiDiMode(TBiDiMode Value) { SetBiDiMode(Value); }
		public bool stored_BiDiMode() { return IsBiDiModeStored(); }

		[Browsable(false)]
		[THandle]
		public IntPtr Handle
		{ [return: THandle] get { return GetHandle(); } }

		[Browsable(false)]
		public bool OwnerDraw
		{
			get { return FOwnerDraw; }
			set { SetOwnerDraw(value); }
		}

		[Browsable(false)]
		public bool ParentBiDiMode
		{
			get { return FParentBiDiMode; }
			set { SetParentBiDiMode(value); }
		}

		[THandle]
		[Browsable(false)]
		public IntPtr WindowHandle
		{
			[return: THandle] get { return FWindowHandle; }
			[param: THandle] set { SetWindowHandle(value); }
		}

		[Browsable(true)]
		public TMenuItem Items
		{ get { return FItems; } }

		/// <summary>
		/// The members from here on forward to TComponentHelper, TPersistentHelper or
		/// TObjectHelper. The explicit interface members route to the virtual protected ones so
		/// that overrides in subclasses are the ones called.
		/// </summary>
		[return: TComponentName]
		protected internal string GetName() { return TComponentHelper.GetName(this); }
		[SpecialName]
		[return: TComponentName]
		public string get_Name() { return GetName(); }
		protected internal virtual void SetName([In] [TComponentName] string NewName) { TComponentHelper.SetName(this,NewName); }
		void IComponentHost.SetName(string NewName)
		{ this.SetName(NewName); }

		[SpecialName]
		public void set_Name([In] [TComponentName] string NewName) { SetName(NewName); }
		public bool stored_Name() { return TComponentHelper.stored_Name(this); }
		[return: Variant]
		protected internal object GetTag() { return TComponentHelper.GetTag(this); }
		[Browsable(true)]
		[Variant]
		public object Tag
		{
			[return: Variant] get { return GetTag(); }
			[param: Variant] set { SetTag(value); }
		}

		protected internal void SetTag([Variant] object Value) { TComponentHelper.SetTag(this,Value); }
		protected internal void ChangeName([In] [TComponentName] string NewName) { TComponentHelper.ChangeName(this,NewName); }
		protected internal virtual void DefineProperties(TFiler Filer) { TComponentHelper.DefineProperties(this,Filer); }
		void IPersistentNamed.DefineProperties(TFiler Filer)
		{ this.DefineProperties(Filer); }

		protected internal virtual global::System.ComponentModel.Component GetChildOwner() { return TComponentHelper.GetChildOwner(this); }
		global::System.ComponentModel.Component IComponentHost.GetChildOwner()
		{ return this.GetChildOwner(); }

		protected internal virtual global::System.ComponentModel.Component GetChildParent() { return TComponentHelper.GetChildParent(this); }
		global::System.ComponentModel.Component IComponentHost.GetChildParent()
		{ return this.GetChildParent(); }

		protected internal virtual MarshalByRefObject GetOwner() { return TComponentHelper.GetOwner(this); }
		MarshalByRefObject IPersistentNamed.GetOwner()
		{ return this.GetOwner(); }

		protected internal TComponentSite GetSiteObject() { return TComponentHelper.GetSiteObject(this); }
		protected internal void HandleDisposed(object Sender, EventArgs Args) { TComponentHelper.HandleDisposed(this,Sender,Args); }
		protected internal virtual void PaletteCreated() { TComponentHelper.PaletteCreated(this); }
		void IComponentHost.PaletteCreated()
		{ this.PaletteCreated(); }

		protected internal virtual void ReadState(TReader Reader) { TComponentHelper.ReadState(this,Reader); }
		void IComponentHost.ReadState(TReader Reader)
		{ this.ReadState(Reader); }

		protected internal void SetAncestor(bool Value) { TComponentHelper.SetAncestor(this,Value); }
		protected internal void SetDesigning(bool Value, [DefaultParameterValue(true)] bool SetChildren) { TComponentHelper.SetDesigning(this,Value,SetChildren); }
		protected internal void SetInline(bool Value) { TComponentHelper.SetInline(this,Value); }
		protected internal void SetDesignInstance(bool Value) { TComponentHelper.SetDesignInstance(this,Value); }
		protected internal virtual void Updating() { TComponentHelper.Updating(this); }
		void IComponentHost.Updating()
		{ this.Updating(); }

		protected internal virtual void Updated() { TComponentHelper.Updated(this); }
		void IComponentHost.Updated()
		{ this.Updated(); }

		protected internal virtual void ValidateRename(global::System.ComponentModel.Component AComponent, [In] string CurName, [In] string NewName) { TComponentHelper.ValidateRename(this,AComponent,CurName,NewName); }
		void IComponentHost.ValidateRename(global::System.ComponentModel.Component AComponent, string CurName, string NewName)
		{ this.ValidateRename(AComponent,CurName,NewName); }

		protected internal virtual void ValidateContainer(global::System.ComponentModel.Component AComponent) { TComponentHelper.ValidateContainer(this,AComponent); }
		void IComponentHost.ValidateContainer(global::System.ComponentModel.Component AComponent)
		{ this.ValidateContainer(AComponent); }

		protected internal virtual void ValidateInsert(global::System.ComponentModel.Component AComponent) { TComponentHelper.ValidateInsert(this,AComponent); }
		void IComponentHost.ValidateInsert(global::System.ComponentModel.Component AComponent)
		{ this.ValidateInsert(AComponent); }

		protected internal virtual void WriteState(TWriter Writer) { TComponentHelper.WriteState(this,Writer); }
		void IComponentHost.WriteState(TWriter Writer)
		{ this.WriteState(Writer); }

		public void DestroyComponents() { TComponentHelper.DestroyComponents(this); }
		public void Destroying() { TComponentHelper.Destroying(this); }
		public virtual bool ExecuteAction(TBasicAction Action) { return TComponentHelper.ExecuteAction(this,Action); }
		public global::System.ComponentModel.Component FindComponent([In] string AName) { return TComponentHelper.FindComponent(this,AName); }
		public void FreeNotification(global::System.ComponentModel.Component AComponent) { TComponentHelper.FreeNotification(this,AComponent); }
		public void RemoveFreeNotification(global::System.ComponentModel.Component AComponent) { TComponentHelper.RemoveFreeNotification(this,AComponent); }
		public TComponentEnumerator GetEnumerator() { return TComponentHelper.GetEnumerator(this); }
		public virtual global::System.ComponentModel.Component GetParentComponent() { return TComponentHelper.GetParentComponent(this); }
		public virtual string GetNamePath() { return TComponentHelper.GetNamePath(this); }
		public virtual bool HasParent() { return TComponentHelper.HasParent(this); }
		public void InsertComponent(global::System.ComponentModel.Component AComponent) { TComponentHelper.InsertComponent(this,AComponent); }
		public void RemoveComponent(global::System.ComponentModel.Component AComponent) { TComponentHelper.RemoveComponent(this,AComponent); }
		public virtual void SetParentComponent(global::System.ComponentModel.Component Value) { TComponentHelper.SetParentComponent(this,Value); }
		public void SetSubComponent(bool IsSubComponent) { TComponentHelper.SetSubComponent(this,IsSubComponent); }
		public virtual bool UpdateAction(TBasicAction Action) { return TComponentHelper.UpdateAction(this,Action); }
		public bool IsImplementorOf([In] [IInterface] object I) { return TComponentHelper.IsImplementorOf(this,I); }
		public bool ReferenceInterface([In] [IInterface] object I, TOperation Operation) { return TComponentHelper.ReferenceInterface(this,I,Operation); }

		public static void ChangeComponentName(global::System.ComponentModel.Component Instance, [In] string NewName) { TComponentHelper.ChangeComponentName(Instance,NewName); }
		public static void SetComponentParent(global::System.ComponentModel.Component Instance, global::System.ComponentModel.Component Parent) { TComponentHelper.SetComponentParent(Instance,Parent); }

		protected internal virtual void AssignTo(MarshalByRefObject Dest)
		{
			TPersistentHelper.AssignTo(this,Dest);
		}

		void IPersistentNamed.AssignTo(MarshalByRefObject Dest)
		{ this.AssignTo(Dest); }

		public virtual void Assign(MarshalByRefObject Source)
		{
			TPersistentHelper.Assign(this,Source);
		}

		public virtual IDesignerNotify GetRootDesigner()
		{
			return TPersistentHelper.GetRootDesigner(this);
		}

		public void Free() { TObjectHelper.Free(this); }

		[return: TAliasType(typeof(ClassReference))]
		public ClassReference ClassType()
		{
			return TObjectHelper.ClassType(this);
		}

		[TMethod(4u)]
		public static string ClassName(MenuMetaclass Self)
		{
			return TObjectHelper.ClassName(Self);
		}

		[TMethod(4u)]
		public static bool ClassNameIs(MenuMetaclass Self, [In] string Name)
		{
			return TObjectHelper.ClassNameIs(Self,Name);
		}

		[TMethod(4u)]
		[return: TAliasType(typeof(ClassReference))]
		public static ClassReference ClassParent(MenuMetaclass Self)
		{
			return TObjectHelper.ClassParent(Self);
		}

		[TMethod(4u)]
		public static Type ClassInfo(MenuMetaclass Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}

		[TMethod(4u)]
		public static bool InheritsFrom(MenuMetaclass Self, ClassReference AClass)
		{
			return TObjectHelper.InheritsFrom(Self,AClass);
		}

		[TMethod(4u)]
		public static MemberInfo MethodAddress(MenuMetaclass Self, [In] string AName)
		{
			return TObjectHelper.MethodAddress(Self,AName);
		}

		[TMethod(4u)]
		public static string MethodName(MenuMetaclass Self, MemberInfo ACode)
		{
			return TObjectHelper.MethodName(Self,ACode);
		}

		public object FieldAddress([In] string AName)
		{
			return TObjectHelper.FieldAddress(this,AName);
		}

		public void Dispatch(ref object Message)
		{
			TObjectHelper.Dispatch(this,ref Message);
		}

		/// <summary>
		/// Makes sure the Menus unit's static tables and shortcut stack exist before any TMenu code
		/// uses them.
		/// </summary>
		static TMenu()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Menus).TypeHandle);
		}

		/// <summary>
		/// Outcome of clicking along a shortcut's parent chain. crShortCutMoved means a click
		/// changed which item holds the shortcut; crShortCutFreed means no item holds it any
		/// longer.
		/// </summary>
		internal enum ShortCutResult : byte
		{
			crDisabled,
			crClicked,
			crShortCutMoved,
			crShortCutFreed
		}

		/// <summary>
		/// Walks up N parents. For example, N=2 returns the grandparent, and null is returned if
		/// the chain ends early.
		/// </summary>
		private static TMenuItem GetParentAtLevel(TMenuItem Item, int N)
		{
			TMenuItem Result=Item;
			for(; N>0 && Result!=null; Result=Result.Parent, N--)
			{
			}
			return Result;
		}

		/// <summary>
		/// Recurses to the top ancestor first, so clicks run from the root down to the shortcut
		/// item. Level is this item's distance from the shortcut item, and Item is passed by
		/// reference so a re-found item replaces it.
		/// </summary>
		private static TMenu.ShortCutResult ClickShortCutItem([In] TMenu Self, [In] ref ShortCutPair f, ref TMenuItem Item, int Level)
		{
			TMenu.ShortCutResult Result=TMenu.ShortCutResult.crClicked;
			TMenuItem Parent=Item.Parent;
			if(Parent!=null) Result=ClickShortCutItem(Self,ref f,ref Parent,Level+1);
			if(Result==TMenu.ShortCutResult.crDisabled || Result==TMenu.ShortCutResult.crShortCutFreed) return Result;
			// If a parent's click moved the shortcut, it is looked up again and the item at the
			// same Level above it is used. The search stops if that item's parent differs from the
			// one just clicked. At Level 0 this is the shortcut item itself, so it is clicked
			// normally.
			if(Result==TMenu.ShortCutResult.crShortCutMoved)
			{
				if(f.ShortCutItem.@Value==null||f.ShortCutItem.@Value.ShortCut!=f.ShortCut)
				{
					f.ShortCutItem.@Value=Self.FindItem(unchecked((ushort)f.ShortCut),TFindItemKind.fkShortCut);
					if(f.ShortCutItem.@Value==null) return TMenu.ShortCutResult.crShortCutFreed;
				}
				Item=GetParentAtLevel(f.ShortCutItem.@Value,Level);
				if(Item==null||!object.Equals(Item.Parent,Parent)) return Result;
				if(Level==0) Result=TMenu.ShortCutResult.crClicked;
			}
			if(Item.Enabled)
			{
				try
				{
					if((TComponentHelper.get_ComponentState(Self)&TComponentState.csDesigning)==0) Item.InitiateActions();
					Item.Click();
					// The && binds tighter than ||, so the shortcut counts as moved when the
					// stored item is gone, or when it is a different item that no longer has the
					// shortcut.
					if(f.ShortCutItem.@Value==null
						|| !object.Equals(Item,f.ShortCutItem.@Value)
						&& f.ShortCutItem.@Value.ShortCut!=f.ShortCut) Result=TMenu.ShortCutResult.crShortCutMoved;
				}
				catch(Exception E)
				{
					// Exceptions from a click are reported through Application.HandleException
					// instead of escaping; wrapped non-CLS exceptions are unwrapped first.
					object AException=E is System.Runtime.CompilerServices.RuntimeWrappedException ? (E as System.Runtime.CompilerServices.RuntimeWrappedException).WrappedException : E;
					Borland.Delphi.Units.System.CurrentException=AException;
					Forms.Application.HandleException(Self);
					Borland.Delphi.Units.System.CurrentException=null;
				}
			}
			else Result=TMenu.ShortCutResult.crDisabled;
			return Result;
		}

		/// <summary>
		/// Finds the item at position I (a submenu by its handle, a command by its ID) and checks
		/// its caption hotkey against C. A position with no matching item never matches.
		/// </summary>
		private static bool IsAccelMatch([In] TMenu Self, [THandle] IntPtr Menu, ushort State, int I, char C)
		{
			TMenuItem Item=null;
			uint ID;
			if((State&16)!=0)
			{
				Menu=Borland.Vcl.Units.Windows.GetSubMenu(Menu,I);
				Item=Self.FindItem((int)Menu,TFindItemKind.fkHandle);
			}
			else
			{
				ID=Borland.Vcl.Units.Windows.GetMenuItemID(Menu,I);
				if(ID!=uint.MaxValue)
				{
					Item=Self.FindItem((int)ID,TFindItemKind.fkCommand);
				}
			}
			bool Result;
			if(Item!=null)
			{
				Result=Forms.IsAccel(C,Item.Caption);
			}
			else
			{
				Result=false;
			}
			return Result;
		}

		private static bool IsFirstLetterMatch([In] TMenu Self, [THandle] IntPtr Menu, ushort State, int I, char C)
		{
			TMenuItem Item;
			if((State&16)!=0)
			{
				Menu=Borland.Vcl.Units.Windows.GetSubMenu(Menu,I);
				Item=Self.FindItem((int)Menu,TFindItemKind.fkHandle);
			}
			else
			{
				Item=Self.FindItem((int)Menu,TFindItemKind.fkHandle);
				if(Item!=null && I<Item.Count)
				{
					Item=Item[I];
				}
			}
			bool Result;
			if(Item!=null && Borland.Delphi.Units.System.CompareStrings(Item.Caption,"")!=0)
			{
				int Compare;
				string W1=Borland.Delphi.Units.System.CharToString(Item.Caption[0]);
				Compare=SysUtils.WideCompareText(W1,Borland.Delphi.Units.System.CharToString(C));
				if(Compare==0)
				{
					Result=Borland.Delphi.Units.System.CompareStrings(Menus.GetHotkey(Item.Caption),"")==0;
				}
				else
				{
					Result=false;
				}
			}
			else
			{
				Result=false;
			}
			return Result;
		}
	}
}
