/*
 * A popup menu component that registers itself in the shared PopupList when constructed and
 * removes itself when disposed. Popup(X, Y) stores the screen point first, because the bidi
 * helpers look up the control under that point. It then raises OnPopup, refreshes the item tree's
 * hotkeys, separator lines and native handle, and hands the menu to TrackPopupMenu. The flags it
 * passes combine alignment, track button and animation, and the owner window is PopupList.Window.
 * The other properties mostly forward to TMenu or to plain backing fields.
 */
namespace Borland.Vcl
{

	using System;
	using System.Runtime.InteropServices;

	[Borland.Delphi.TUnitName("Borland.Vcl.Menus")]public class TPopupMenu : 
		TMenu
	{


		/// <summary>
		/// Starts at (-1, -1) from the constructor and is overwritten on each Popup call.
		/// FindPopupControl reads it to choose which control supplies the bidi mode.
		/// </summary>
		internal TPoint FPopupPoint;
		internal TPopupAlignment FAlignment;
		internal bool FAutoPopup;
		internal System.ComponentModel.Component FPopupComponent;
		internal TTrackButton FTrackButton;
		internal TMenuAnimation FMenuAnimation;
		internal TNotifyEvent FOnPopup;

		internal THelpContext GetHelpContext()
		{
			// The help context lives on the root item collection, not on the menu.
			return FItems.HelpContext;
		}

		internal void SetHelpContext(THelpContext Value)
		{
			FItems.HelpContext = Value;
		}

		/// <summary>
		/// Acts only under a Middle East system locale while the menu follows its parent. It copies
		/// the BiDiMode of the control under FPopupPoint, or the application's when no control is
		/// found. FParentBiDiMode is then held true, so the next Popup takes this branch again.
		/// </summary>
		internal void SetBiDiModeFromPopupControl()
		{

			if (Borland.Vcl.Units.SysUtils.SysLocale.MiddleEast)
			{
				if (FParentBiDiMode)
				{
					TControl Ctrl = Borland.Vcl.Units.Menus.FindPopupControl(FPopupPoint);
					if (Ctrl != null)
					{
						BiDiMode = Ctrl.BiDiMode;
						FParentBiDiMode = true;
					}
					else
					{
						BiDiMode = Borland.Vcl.Units.Forms.Application.BiDiMode;
						FParentBiDiMode = true;
					}
				}
			}
		}

		/// <summary>
		/// Returns false under any other locale. With a parent-driven mode it asks the control
		/// under FPopupPoint, or the application, and otherwise compares the menu's own mode with
		/// bdRightToLeft.
		/// </summary>
		protected internal bool UseRightToLeftAlignment()
		{
			bool Result = false;

			if (Borland.Vcl.Units.SysUtils.SysLocale.MiddleEast)
			{
				if (FParentBiDiMode)
				{
					TControl Ctrl = Borland.Vcl.Units.Menus.FindPopupControl(FPopupPoint);
					if (Ctrl != null)
						Result = Ctrl.UseRightToLeftAlignment();
					else
						Result = Borland.Vcl.Units.Forms.Application.UseRightToLeftAlignment();
				}
				else
					Result = FBiDiMode == TBiDiMode.bdRightToLeft;
			}

			return Result;
		}

		/// <summary>
		/// Runs from two paths: the FItems.OnClick hook set in the constructor, and Popup, which
		/// passes the menu itself as Sender.
		/// </summary>
		protected internal virtual void DoPopup(System.Object Sender)
		{
			if (FOnPopup != null)
				FOnPopup(Sender);
		}

		protected internal void SetPopupPoint(TPoint APopupPoint)
		{
			FPopupPoint = APopupPoint;
		}
		public TPopupMenu(System.ComponentModel.Component AOwner)
			:
				base(AOwner)
		{





			FPopupPoint.X = -1;
			FPopupPoint.Y = -1;
			// Routes clicks on the root item collection to DoPopup, so OnPopup also fires for
			// them.
			FItems.OnClick += new TNotifyEvent(DoPopup);
			FWindowHandle = Borland.Vcl.Units.Forms.Application.Handle;

			FAutoPopup = true;

			// Registration pairs with the removal in Dispose.
			Borland.Vcl.Units.Menus.PopupList.Add(this);
		}
		public override void Dispose()
		{
			// The Disposed_ guard means a second Dispose neither removes the menu from PopupList
			// again nor calls base.Dispose twice.
			if (!Disposed_)
			{
				Borland.Vcl.Units.Menus.PopupList.Remove(this);
				base.Dispose();
				Disposed_ = true;
			}
		}

		public virtual void Popup(int X, int Y)
		{
			// Must come before the bidi calls below, since they locate the popup control through
			// FPopupPoint.
			SetPopupPoint(Borland.Vcl.Units.Types.Point(X, Y));
			SetBiDiModeFromPopupControl();

			// OnPopup runs before the hotkey, line and handle rebuild, so item changes the handler
			// makes appear in the menu shown.
			DoPopup(this);

			FItems.InternalRethinkHotkeys(false);
			FItems.InternalRethinkLines(false);
			FItems.RebuildHandle();

			AdjustBiDiBehavior();

			// Combines three parts into one flag word: a row of PopupFlags picked by right-to-left
			// (1) or left-to-right (0) and a column by Alignment, the entry of PopupButtons for
			// TrackButton, and MenuAnimation shifted left by 10 bits. For example, animation value
			// 2 adds 2 << 10 = 2048.
			int Flags = PopupFlags[(( UseRightToLeftAlignment() ) ? 1 : 0), (int) ((byte) ( FAlignment ))] | PopupButtons[(int) ((byte) ( FTrackButton ))] | ((byte) ( FMenuAnimation ) << 10);
			// Worked example: right-to-left with Alignment index 0, TrackButton index 0 and
			// animation 0 gives PopupFlags[1,0] = 8 | PopupButtons[0] = 2 | 0, so Flags = 10. An
			// enum value past the table bounds would throw IndexOutOfRangeException here.
			Borland.Vcl.Units.Windows.TrackPopupMenu(FItems.Handle, (uint) Flags, X, Y, 0, Borland.Vcl.Units.Menus.PopupList.Window, System.IntPtr.Zero);
		}



		[System.ComponentModel.Browsable(false)]
		public System.ComponentModel.Component PopupComponent
		{
			get
			{
				return FPopupComponent;
			}

			set
			{
				FPopupComponent = value;
			}
		}

		[System.ComponentModel.Browsable(false)]
		public TPoint PopupPoint
		{
			get
			{
				return FPopupPoint;
			}
		}

		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.DefaultValue((short) (0))]
		public TPopupAlignment Alignment
		{
			get
			{
				return FAlignment;
			}

			set
			{
				FAlignment = value;
			}
		}

		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.DefaultValue((short) (0))]
		public TMenuAutoFlag AutoHotkeys
		{
			get
			{
				return base.AutoHotkeys;
			}

			[param: System.Runtime.InteropServices.In]
			set
			{
				base.AutoHotkeys = value;
			}
		}

		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.DefaultValue((short) (0))]
		public TMenuAutoFlag AutoLineReduction
		{
			get
			{
				return base.AutoLineReduction;
			}

			[param: System.Runtime.InteropServices.In]
			set
			{
				base.AutoLineReduction = value;
			}
		}

		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.DefaultValue((short) (-1))]
		public bool AutoPopup
		{
			get
			{
				return FAutoPopup;
			}

			set
			{
				FAutoPopup = value;
			}
		}

		public TBiDiMode BiDiMode
		{
			get
			{
				return base.get_BiDiMode();
			}

			set
			{
				base.set_BiDiMode(value);
			}
		}

		/// <summary>
		/// Forwards to TMenu's stored check for BiDiMode.
		/// </summary>
		public bool stored_BiDiMode()
		{
			return base.stored_BiDiMode();
		}

		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.DefaultValue((int) (0))]
		public THelpContext HelpContext
		{
			get
			{
				return GetHelpContext();
			}

			set
			{
				SetHelpContext(value);
			}
		}

		[System.ComponentModel.Browsable(true)]
		public Borland.Vcl.TCustomImageList Images
		{
			get
			{
				return base.Images;
			}

			set
			{
				base.Images = value;
			}
		}

		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.DefaultValue((short) (0))]
		public TMenuAnimation MenuAnimation
		{
			get
			{
				return FMenuAnimation;
			}

			set
			{
				FMenuAnimation = value;
			}
		}

		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.DefaultValue((short) (0))]
		public bool OwnerDraw
		{
			get
			{
				return base.OwnerDraw;
			}

			set
			{
				base.OwnerDraw = value;
			}
		}

		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.DefaultValue((short) (-1))]
		public bool ParentBiDiMode
		{
			get
			{
				return base.ParentBiDiMode;
			}

			set
			{
				base.ParentBiDiMode = value;
			}
		}

		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.DefaultValue((short) (0))]
		public TTrackButton TrackButton
		{
			get
			{
				return FTrackButton;
			}

			set
			{
				FTrackButton = value;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public Borland.Vcl.TMenuChangeEvent get_OnChange()
		{
			return base.get_OnChange();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void set_OnChange(Borland.Vcl.TMenuChangeEvent Value)
		{
			base.set_OnChange(Value);
		}

		/// <summary>
		/// Hides the inherited event but keeps the same subscription list by forwarding add and
		/// remove to base.OnChange.
		/// </summary>
		public new event Borland.Vcl.TMenuChangeEvent OnChange
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]add
			{
				base.OnChange += value;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]remove
			{
				base.OnChange -= value;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public Borland.Vcl.TNotifyEvent get_OnPopup()
		{
			return FOnPopup;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void set_OnPopup(Borland.Vcl.TNotifyEvent Value)
		{
			FOnPopup = Value;
		}

		/// <summary>
		/// Holds a single handler: add replaces any handler already attached. Remove clears the
		/// field only when it holds that same delegate and ignores others.
		/// </summary>
		public event Borland.Vcl.TNotifyEvent OnPopup
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]add
			{
				set_OnPopup(value);
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]remove
			{
				if (FOnPopup == value)
					set_OnPopup(null);
			}
		}

		/// <summary>
		/// Runs the Menus unit's class constructor first, so PopupList and FindPopupControl are
		/// ready before any menu is built.
		/// </summary>
		/// <summary>
		/// TrackPopupMenu alignment flags, indexed [right-to-left, Alignment]: TPM_LEFTALIGN 0,
		/// TPM_RIGHTALIGN 8 and TPM_CENTERALIGN 4, with left and right swapped for right-to-left.
		/// </summary>
		internal static readonly int[,] PopupFlags = new int[,] { { 0, 8, 4 }, { 8, 0, 4 } };

		/// <summary>
		/// TrackPopupMenu button flags by TrackButton: TPM_RIGHTBUTTON 2, TPM_LEFTBUTTON 0.
		/// </summary>
		internal static readonly int[] PopupButtons = new int[] { 2, 0 };

		static TPopupMenu()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Menus).TypeHandle);
		}

		/// <summary>
		/// Metaclass that lets code holding a TMenu metaclass create TPopupMenu instances. It
		/// records TPopupMenu's type handle and names the TMenu metaclass as its parent.
		/// </summary>
		[System.CLSCompliant(false), System.Runtime.InteropServices.ComVisible(false)]public class TPopupMenuClass : 
			TMenu.MenuMetaclass
		{
			public static TPopupMenuClass Instance = new TPopupMenuClass();

			public TPopupMenuClass()
			{
				FInstanceTypeHandle = typeof(TPopupMenu).TypeHandle;
				FClassParent = TMenu.MenuMetaclass.Instance;

			} // Create 

			/// <summary>
			/// Forces TPopupMenu's static initialization, including PopupFlags, PopupButtons and
			/// the Menus unit, before this metaclass is used.
			/// </summary>
			static TPopupMenuClass()
			{
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TPopupMenu).TypeHandle);
			}
			/// <summary>
			/// Returns a new TPopupMenu, which registers itself in PopupList during construction.
			/// </summary>
			public override object CreateMenu(System.ComponentModel.Component AOwner)
			{
				TPopupMenu Result = new TPopupMenu(AOwner);

				return Result;
			}
		} // TPopupMenuClass

	} // TPopupMenu
}
