/*
 * Connects a menu item to an action so that the action's caption, state, shortcut, image, help
 * context and execute handler are copied to the item. Each property has a check and a setter. The
 * check passes only when the base link allows the property and the item's current value equals the
 * action's. The setter copies a new value to the item only when that check passes, so an item
 * whose value differs from the action's keeps its own value. The nested factory builds links for a
 * client and chains to TActionLink's metaclass.
 */
using Borland.Delphi;
using System;
using System.Runtime.InteropServices;
using System.Security;
using Borland.Vcl.Units;

namespace Borland.Vcl
{
	[TUnitName("Borland.Vcl.Menus")]
	public class TMenuActionLink : TActionLink
	{
		[ComVisible(false)]
		[CLSCompliant(false)]
		public class MenuActionLinkFactory : MetaTActionLink
		{
			public static MenuActionLinkFactory Instance = new MenuActionLinkFactory();
			
			public MenuActionLinkFactory(): base()
			{
				FInstanceTypeHandle = typeof(TMenuActionLink).TypeHandle;
				FClassParent = TActionLink.MetaTActionLink.Instance;
			}
			
			static MenuActionLinkFactory()
			{
				// Forces TMenuActionLink's static constructor to run, so the Menus unit is
				// initialized before the factory creates links.
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TMenuActionLink).TypeHandle);
			}
			
			public override object Create(object AClient) => new TMenuActionLink(AClient);
		}
		
		static TMenuActionLink()
		{
			// Ensures the Menus unit is initialized before this class is used.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Menus).TypeHandle);
		}
		
		/// <summary>
		/// The menu item this link drives, set from the client passed to AssignClient.
		/// </summary>
		protected internal TMenuItem FClient;
		
		/// <summary>
		/// An explicit cast, so a client that is not a TMenuItem throws here.
		/// </summary>
		protected internal override void AssignClient(object AClient) => FClient = (TMenuItem) AClient;
		
		/// <summary>
		/// AutoCheck is linked only while the item and the action agree on it. Unlike the other
		/// properties, it does not ask the base link first.
		/// </summary>
		protected internal virtual bool IsAutoCheckLinked() => FClient.AutoCheck == ((TCustomAction) (object) Action).AutoCheck;
		
		protected internal override bool IsCaptionLinked()
		{
			int result;
			// Captions are compared with SameCaption rather than plain string equality.
			if (!base.IsCaptionLinked() || !Menus.SameCaption(FClient.Caption, ((TCustomAction) (object) Action).Caption))
			  result = 0;
			else
			  result = 1;
			return result != 0;
		}
		
		protected internal override bool IsCheckedLinked()
		{
			int result;
			if (!base.IsCheckedLinked() || FClient.Checked != ((TCustomAction) (object) Action).Checked)
			  result = 0;
			else
			  result = 1;
			return result != 0;
		}
		
		protected internal override bool IsEnabledLinked()
		{
			int result;
			if (!base.IsEnabledLinked() || FClient.Enabled != ((TCustomAction) (object) Action).Enabled)
			  result = 0;
			else
			  result = 1;
			return result != 0;
		}
		
		protected internal override bool IsHelpContextLinked()
		{
			int result;
			if (!base.IsHelpContextLinked() || FClient.HelpContext != ((TCustomAction) (object) Action).HelpContext)
			  result = 0;
			else
			  result = 1;
			return result != 0;
		}
		
		protected internal override bool IsHintLinked()
		{
			int result;
			// A zero result from CompareStrings means the hints match.
			if (!base.IsHintLinked() || Borland.Delphi.Units.System.CompareStrings(FClient.Hint, ((TCustomAction) (object) Action).Hint) != 0)
			  result = 0;
			else
			  result = 1;
			return result != 0;
		}
		
		protected internal override bool IsGroupIndexLinked()
		{
			int result;
			// Group index is linked only for radio items, so a plain item never takes the action's
			// group index.
			if (!FClient.RadioItem || !base.IsGroupIndexLinked() || FClient.GroupIndex != ((TCustomAction) (object) Action).GroupIndex)
			  result = 0;
			else
			  result = 1;
			return result != 0;
		}
		
		protected internal override bool IsImageIndexLinked()
		{
			int result;
			if (!base.IsImageIndexLinked() || FClient.ImageIndex != ((TCustomAction) (object) Action).ImageIndex)
			  result = 0;
			else
			  result = 1;
			return result != 0;
		}
		
		protected internal override bool IsShortCutLinked()
		{
			int result;
			if (!base.IsShortCutLinked() || FClient.ShortCut != ((TCustomAction) (object) Action).ShortCut)
			  result = 0;
			else
			  result = 1;
			return result != 0;
		}
		
		protected internal override bool IsVisibleLinked()
		{
			int result;
			if (!base.IsVisibleLinked() || FClient.Visible != ((TCustomAction) (object) Action).Visible)
			  result = 0;
			else
			  result = 1;
			return result != 0;
		}
		
		protected internal override bool IsOnExecuteLinked()
		{
			int result;
			// Linked when the base allows it and either neither side has a handler or the item's
			// OnClick equals the action's OnExecute. For example, an item with no OnClick and an
			// action with an OnExecute gives false, so the handler is not copied.
			if (!base.IsOnExecuteLinked() || ((object) FClient.get_OnClick() != null || (object) Action.get_OnExecute() != null) && ((object) FClient.get_OnClick() == null || !Classes.DelegatesEqual(FClient.get_OnClick() as Delegate, Action.get_OnExecute() as Delegate)))
			  result = 0;
			else
			  result = 1;
			return result != 0;
		}
		
		protected internal override void SetAutoCheck(bool Value)
		{
			// Each setter forwards the value only while its property is linked.
			if (IsAutoCheckLinked())
			  FClient.AutoCheck = Value;
		}
		
		protected internal override void SetCaption([In] string Value)
		{
			if (IsCaptionLinked())
			  FClient.Caption = Value;
		}
		
		protected internal override void SetChecked(bool Value)
		{
			if (IsCheckedLinked())
			  FClient.Checked = Value;
		}
		
		protected internal override void SetEnabled(bool Value)
		{
			if (IsEnabledLinked())
			  FClient.Enabled = Value;
		}
		
		protected internal override void SetHelpContext(THelpContext Value)
		{
			if (IsHelpContextLinked())
			  FClient.HelpContext = Value;
		}
		
		protected internal override void SetHint([In] string Value)
		{
			if (IsHintLinked())
			  FClient.Hint = Value;
		}
		
		protected internal override void SetImageIndex(int Value)
		{
			if (IsImageIndexLinked())
			  FClient.ImageIndex = Value;
		}
		
		protected internal override void SetShortCut(TShortCut Value)
		{
			if (IsShortCutLinked())
			  FClient.ShortCut = Value;
		}
		
		protected internal override void SetVisible(bool Value)
		{
			if (IsVisibleLinked())
			  FClient.Visible = Value;
		}
		
		protected internal override void SetOnExecute(TNotifyEvent Value)
		{
			// The action's OnExecute handler becomes the item's OnClick.
			if (IsOnExecuteLinked())
			  FClient.set_OnClick(Value);
		}
		
		public TMenuActionLink(object AClient): base(AClient)
		{
		}
	}
}
