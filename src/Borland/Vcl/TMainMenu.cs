using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl.Units;

namespace Borland.Vcl
{
	/// <summary>
	/// The menu bar of a form. Its items can be merged with the main menu of another form
	/// (AutoMerge, Merge, Unmerge); changes are reported to the form window with CM_MENUCHANGED.
	/// </summary>
	[TUnitName("Borland.Vcl.Menus")]
	public class TMainMenu : TMenu
	{
		[CLSCompliant(false)]
		[ComVisible(false)]
		public class MainMenuMetaclass : TMenu.MenuMetaclass
		{
			public static new MainMenuMetaclass Instance = new MainMenuMetaclass();

			public MainMenuMetaclass()
			{
				FInstanceTypeHandle = typeof(TMainMenu).TypeHandle;
				FClassParent = TMenu.MenuMetaclass.Instance;
			}

			static MainMenuMetaclass()
			{
				RuntimeHelpers.RunClassConstructor(typeof(TMainMenu).TypeHandle);
			}

			public override object CreateMenu(Component AOwner)
			{
				return new TMainMenu(AOwner);
			}
		}

		/// <summary>
		/// CM_MENUCHANGED: tells the form window that its menu bar must be rebuilt.
		/// </summary>
		internal const uint CM_MENUCHANGED = 0xB00E;

		internal bool FAutoMerge;

		static TMainMenu()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Menus).TypeHandle);
		}

		public TMainMenu(Component AOwner) : base(AOwner)
		{
		}

		/// <summary>
		/// A changed setting is reported to the form window, which merges or unmerges again.
		/// </summary>
		internal void SetAutoMerge(bool Value)
		{
			if (FAutoMerge != Value)
			{
				FAutoMerge = Value;
				if (WindowHandle != IntPtr.Zero)
					Borland.Vcl.Units.Windows.SendMessage(WindowHandle, CM_MENUCHANGED, IntPtr.Zero, IntPtr.Zero);
			}
		}

		/// <summary>
		/// The form window is told only about changes that need the native menu rebuilt.
		/// </summary>
		protected internal override void MenuChanged(object Sender, TMenuItem Source, bool Rebuild)
		{
			if ((TComponentHelper.get_ComponentState(this) & (TComponentState.csLoading | TComponentState.csDestroying)) == 0
				&& Rebuild && WindowHandle != IntPtr.Zero)
				Borland.Vcl.Units.Windows.SendMessage(WindowHandle, CM_MENUCHANGED, IntPtr.Zero, IntPtr.Zero);
			base.MenuChanged(Sender, Source, Rebuild);
		}

		/// <summary>
		/// Called by the root item when its items change: the change is passed on without a
		/// rebuild, and the form window is told to refresh its menu bar.
		/// </summary>
		protected internal void ItemChanged()
		{
			MenuChanged(null, null, false);
			if (WindowHandle != IntPtr.Zero)
				Borland.Vcl.Units.Windows.SendMessage(WindowHandle, CM_MENUCHANGED, IntPtr.Zero, IntPtr.Zero);
		}

		/// <summary>
		/// Shows the items of Menu in this menu bar, grouped by GroupIndex; null removes any
		/// earlier merge.
		/// </summary>
		public void Merge(TMainMenu Menu)
		{
			if (Menu != null)
				Items.MergeWith(Menu.Items);
			else
				Items.MergeWith(null);
		}

		/// <summary>
		/// Removes Menu's items only if they are the ones merged in; null changes nothing.
		/// </summary>
		public void Unmerge(TMainMenu Menu)
		{
			if (Menu != null && object.Equals(Items.FMerged, Menu.Items))
				Items.MergeWith(null);
		}

		[DefaultValue(false)]
		public bool AutoMerge
		{
			get { return FAutoMerge; }
			set { SetAutoMerge(value); }
		}
	}
}
