using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl.Units;

namespace Borland.Vcl
{
	/// <summary>
	/// Links a control to an action: while a property of the control still equals the action's
	/// (it is "linked"), a change of the action's property is copied to the control.
	/// </summary>
	[TUnitName("Borland.Vcl.Controls")]
	public class TControlActionLink : TActionLink
	{
		/// <summary>
		/// Class object for TControlActionLink; Instance is its single copy, Create builds a link for a
		/// client control.
		/// </summary>
		[ComVisible(false)]
		[CLSCompliant(false)]
		public class MetaTControlActionLink : TActionLink.MetaTActionLink
		{
			public static MetaTControlActionLink Instance = new MetaTControlActionLink();

			public MetaTControlActionLink() : base()
			{
				FInstanceTypeHandle = typeof(TControlActionLink).TypeHandle;
				FClassParent = TActionLink.MetaTActionLink.Instance;
			}

			static MetaTControlActionLink()
			{
				RuntimeHelpers.RunClassConstructor(typeof(TControlActionLink).TypeHandle);
			}

			public override object Create(object AClient) => new TControlActionLink(AClient);
		}

		static TControlActionLink()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Controls).TypeHandle);
		}

		protected internal TControl FClient;

		public TControlActionLink(object AClient) : base(AClient)
		{
		}

		protected internal override void AssignClient(object AClient) => FClient = (TControl)AClient;

		private TCustomAction CustomAction => Action as TCustomAction;

		protected internal override bool IsCaptionLinked() =>
			base.IsCaptionLinked() && CustomAction != null && FClient.Caption == CustomAction.Caption;

		protected internal override bool IsEnabledLinked() =>
			base.IsEnabledLinked() && CustomAction != null && FClient.Enabled == CustomAction.Enabled;

		protected internal override bool IsHintLinked() =>
			base.IsHintLinked() && CustomAction != null && FClient.Hint == CustomAction.Hint;

		protected internal override bool IsVisibleLinked() =>
			base.IsVisibleLinked() && CustomAction != null && FClient.Visible == CustomAction.Visible;

		protected internal override bool IsHelpContextLinked() =>
			base.IsHelpContextLinked() && CustomAction != null && FClient.HelpContext == CustomAction.HelpContext;

		/// <summary>
		/// Linked when the control's OnClick and the action's OnExecute are the same handler (or
		/// both missing).
		/// </summary>
		protected internal override bool IsOnExecuteLinked() =>
			base.IsOnExecuteLinked() && object.Equals(FClient.get_OnClick(), Action.get_OnExecute());

		protected internal override void SetCaption([In] string Value)
		{
			if (IsCaptionLinked()) FClient.Caption = Value;
		}

		protected internal override void SetEnabled(bool Value)
		{
			if (IsEnabledLinked()) FClient.Enabled = Value;
		}

		protected internal override void SetHint([In] string Value)
		{
			if (IsHintLinked()) FClient.Hint = Value;
		}

		protected internal override void SetHelpContext(THelpContext Value)
		{
			if (IsHelpContextLinked()) FClient.HelpContext = Value;
		}

		protected internal override void SetVisible(bool Value)
		{
			if (IsVisibleLinked()) FClient.Visible = Value;
		}

		protected internal override void SetOnExecute(TNotifyEvent Value)
		{
			if (IsOnExecuteLinked()) FClient.set_OnClick(Value);
		}
	}

	/// <summary>
	/// Action link of a windowed control; the help context is linked the same way.
	/// </summary>
	[TUnitName("Borland.Vcl.Controls")]
	public class TWinControlActionLink : TControlActionLink
	{
		/// <summary>
		/// Class object for TWinControlActionLink; Instance is its single copy.
		/// </summary>
		[ComVisible(false)]
		[CLSCompliant(false)]
		public class MetaTWinControlActionLink : TControlActionLink.MetaTControlActionLink
		{
			public static MetaTWinControlActionLink Instance = new MetaTWinControlActionLink();

			public MetaTWinControlActionLink() : base()
			{
				FInstanceTypeHandle = typeof(TWinControlActionLink).TypeHandle;
				FClassParent = TControlActionLink.MetaTControlActionLink.Instance;
			}

			static MetaTWinControlActionLink()
			{
				RuntimeHelpers.RunClassConstructor(typeof(TWinControlActionLink).TypeHandle);
			}

			public override object Create(object AClient) => new TWinControlActionLink(AClient);
		}

		static TWinControlActionLink()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Controls).TypeHandle);
		}

		public TWinControlActionLink(object AClient) : base(AClient)
		{
		}
	}
}
