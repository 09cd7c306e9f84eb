/*
 * Decides whether controls are drawn with visual themes and supplies the theme services object
 * they use. ThemeServices creates one TThemeServices through ThemeServicesClass on first call and
 * caches it in InternalServices. ThemeControl consults that object, and for a design-time control
 * it also asks the parent, through UnthemedDesigner, whether its designer is unthemed. That query
 * sends a window message whose identifier is registered on first need and kept in
 * RM_UnthemedDesigner. ThemeDataNames maps each theme element to a lowercase name string.
 */
namespace Borland.Vcl.Units
{
	using System;
	using System.Runtime.CompilerServices;
	using Borland.Delphi;
	using Borland.Vcl;
	public sealed class Themes
	{
		/// <summary>
		/// ThemeServices instantiates this metaclass. Replacing it has effect only before the first
		/// successful ThemeServices call, because the created instance is cached after that.
		/// </summary>
		[TAliasType(typeof(TThemeServices.MetaClass))]
		public static TThemeServices.MetaClass ThemeServicesClass = TThemeServices.MetaClass.Instance;
		internal static readonly string Copyright = "Theme manager © 2001-2006 Sample Author";
		internal static TThemeServices InternalServices = null;
		/// <summary>
		/// Zero means the message has not been registered yet; UnthemedDesigner fills it in on
		/// first design-time use.
		/// </summary>
		internal static uint RM_UnthemedDesigner = 0;
		static Themes()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Windows).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Classes).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Messages).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Graphics).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(UxTheme).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(CommCtrl).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Controls).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(SysUtils).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Types).TypeHandle);

			InitializeUnit();
		}
		internal static string ThemeDataNames(TThemedElement Element)
		{
			// Any element without a case of its own falls to the default and yields "window".
			switch (Element)
			{
				case TThemedElement.teButton:
					return "button";
				case TThemedElement.teClock:
					return "clock";
				case TThemedElement.teComboBox:
					return "combobox";
				case TThemedElement.teEdit:
					return "edit";
				case TThemedElement.teExplorerBar:
					return "explorerbar";
				case TThemedElement.teHeader:
					return "header";
				case TThemedElement.teListView:
					return "listview";
				case TThemedElement.teMenu:
					return "menu";
				case TThemedElement.tePage:
					return "page";
				case TThemedElement.teProgress:
					return "progress";
				case TThemedElement.teRebar:
					return "rebar";
				case TThemedElement.teScrollBar:
					return "scrollbar";
				case TThemedElement.teSpin:
					return "spin";
				case TThemedElement.teStartPanel:
					return "startpanel";
				case TThemedElement.teStatus:
					return "status";
				case TThemedElement.teTab:
					return "tab";
				case TThemedElement.teTaskBand:
					return "taskband";
				case TThemedElement.teTaskBar:
					return "taskbar";
				case TThemedElement.teToolBar:
					return "toolbar";
				case TThemedElement.teToolTip:
					return "tooltip";
				case TThemedElement.teTrackBar:
					return "trackbar";
				case TThemedElement.teTrayNotify:
					return "traynotify";
				case TThemedElement.teTreeview:
					return "treeview";
				default:
					return "window";
			}
		}
		public static bool UnthemedDesigner(TControl AControl)
		{
			bool Result = false;
			// Only controls in the designing state are asked. A null control, or one at run time,
			// gives false without registering the message.
			if (AControl != null && (TComponentHelper.get_ComponentState(AControl) & TComponentState.csDesigning) != 0)
			{
				// RegisterWindowMessage returns the same identifier for the same name each time,
				// so caching it once is enough. If registration returns 0, it is tried again on
				// the next call.
				if (RM_UnthemedDesigner == 0)
				{
					RM_UnthemedDesigner = Windows.RegisterWindowMessage("BDSUnthemedDesigner");
				}
				// The control answers yes by returning the character code of 'd' (100), which is
				// also sent as wParam with a zero lParam. Any other reply, including 0 from a
				// control that ignores the message, gives false.
				Result = THandleHelper.op_Equality(
					AControl.Perform(RM_UnthemedDesigner, THandleHelper.op_Implicit((byte)'d'), System.IntPtr.Zero), 
					(long)'d');
			}
			return Result;
		}
		public static TThemeServices ThemeServices()
		{
			// If CreateInstance yields something that is not a TThemeServices, the as cast stores
			// null, and the next call tries again.
			if (InternalServices == null)
				InternalServices = ThemeServicesClass.CreateInstance() as TThemeServices;
			return InternalServices;
		}
		public static bool ThemeControl(TControl AControl)
		{
			bool Result = false;
			// At run time a control is themed whenever themes are enabled. At design time it also
			// needs a parent, and that parent must not report an unthemed designer. For example, a
			// designing control with no Parent gives false without ThemeServices being consulted.
			if ((AControl != null) && ((((TComponentHelper.get_ComponentState(AControl) & TComponentState.csDesigning) == 0) && ThemeServices().ThemesEnabled)
				|| (((TComponentHelper.get_ComponentState(AControl) & TComponentState.csDesigning) != 0) && AControl.Parent != null && ThemeServices().ThemesEnabled && !UnthemedDesigner(AControl.Parent))))
			{
				Result = true;
			}
			else
			{
				Result = false;
			}
			return Result;
		}
		public static void InitializeUnit()
		{
		}
		private class TypeHolders
		{
			private TThemedElement TThemedElement;
			private TThemedButton TThemedButton;
			private TThemedClock TThemedClock;
			private TThemedComboBox TThemedComboBox;
			private TThemedEdit TThemedEdit;
			private TThemedExplorerBar TThemedExplorerBar;
			private TThemedHeader TThemedHeader;
			private TThemedListview TThemedListview;
			private TThemedMenu TThemedMenu;
			private TThemedPage TThemedPage;
			private TThemedProgress TThemedProgress;
			private TThemedRebar TThemedRebar;
			private TThemedScrollBar TThemedScrollBar;
			private TThemedSpin TThemedSpin;
			private TThemedStartPanel TThemedStartPanel;
			private TThemedStatus TThemedStatus;
			private TThemedTab TThemedTab;
			private TThemedTaskBand TThemedTaskBand;
			private TThemedTaskBar TThemedTaskBar;
			private TThemedToolBar TThemedToolBar;
			private TThemedToolTip TThemedToolTip;
			private TThemedTrackBar TThemedTrackBar;
			private TThemedTrayNotify TThemedTrayNotify;
			private TThemedTreeview TThemedTreeview;
			private TThemedWindow TThemedWindow;
			private nint[] TThemeData;
			private TThemedElementDetails TThemedElementDetails;
			private TThemeServices TThemeServices;
		}
	}
}
