using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// Link between a client (menu item, control) and a TCustomAction. A property counts as
	/// "linked" while the action is a TCustomAction; the client links narrow that down to "and the
	/// client still shows the action's value". The Set* methods are called by the action when one
	/// of its properties changes; here they do nothing, the client links copy the value.
	/// </summary>
	[TUnitName("Borland.Vcl.ActnList")]
	public class TActionLink : TBasicActionLink
	{
		/// <summary>
		/// Class object for TActionLink: Instance is its single copy, Create builds a link for a client.
		/// </summary>
		[ComVisible(false)]
		[CLSCompliant(false)]
		public class MetaTActionLink : TBasicActionLink.MetaTBasicActionLink
		{
			public static MetaTActionLink Instance = new MetaTActionLink();

			public MetaTActionLink() : base()
			{
				FInstanceTypeHandle = typeof(TActionLink).TypeHandle;
				FClassParent = TBasicActionLink.MetaTBasicActionLink.Instance;
			}

			static MetaTActionLink()
			{
				RuntimeHelpers.RunClassConstructor(typeof(TActionLink).TypeHandle);
			}

			/// <summary>
			/// The class's virtual constructor: builds the link of the class this object stands for.
			/// </summary>
			public override object Create(object AClient) => new TActionLink(AClient);
		}

		static TActionLink()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ActnList).TypeHandle);
		}

		public TActionLink(object AClient) : base(AClient)
		{
		}

		protected internal virtual bool IsCaptionLinked() => Action is TCustomAction;

		protected internal virtual bool IsCheckedLinked() => Action is TCustomAction;

		protected internal virtual bool IsEnabledLinked() => Action is TCustomAction;

		protected internal virtual bool IsGroupIndexLinked() => Action is TCustomAction;

		protected internal virtual bool IsHelpContextLinked() => Action is TCustomAction;

		protected internal virtual bool IsHintLinked() => Action is TCustomAction;

		protected internal virtual bool IsImageIndexLinked() => Action is TCustomAction;

		protected internal virtual bool IsShortCutLinked() => Action is TCustomAction;

		protected internal virtual bool IsVisibleLinked() => Action is TCustomAction;

		protected internal virtual void SetAutoCheck(bool Value)
		{
		}

		protected internal virtual void SetCaption([In] string Value)
		{
		}

		protected internal virtual void SetChecked(bool Value)
		{
		}

		protected internal virtual void SetEnabled(bool Value)
		{
		}

		protected internal virtual void SetGroupIndex(int Value)
		{
		}

		protected internal virtual void SetHelpContext(THelpContext Value)
		{
		}

		protected internal virtual void SetHelpKeyword([In] string Value)
		{
		}

		protected internal virtual void SetHelpType(THelpType Value)
		{
		}

		protected internal virtual void SetHint([In] string Value)
		{
		}

		protected internal virtual void SetImageIndex(int Value)
		{
		}

		protected internal virtual void SetShortCut(TShortCut Value)
		{
		}

		protected internal virtual void SetVisible(bool Value)
		{
		}
	}
}
