/*
 * A floating form that holds docked controls. It shows their caption and visibility, and it starts
 * dragging its first dock client when a press in a certain hit-test area reaches it. Windows and
 * control messages come in through the MessageMethod handlers. Docking changes come through the
 * DoAddDockClient, DoRemoveDockClient, GetSiteInfo, UndockClient and ControlListChange overrides.
 * When the last client leaves, the form calls Release. DockFormClass is the metaclass whose Create
 * and CreateNew build instances.
 */
using System;
using System.ComponentModel;

namespace Borland.Vcl
{
	[Borland.Delphi.TUnitName("Borland.Vcl.Forms")]
	public class TCustomDockForm : TCustomForm
	{
		[Borland.Delphi.MessageMethod(132)]
		public virtual void WMNCHitTest(ref TWMPosition Message)
		{
			// The base handler computes the hit-test first. Outside design time, a result of 1 is
			// then replaced by 2, which is the value WMNCLButtonDown intercepts.
			base.WMNCHitTest(ref Message);
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0 && THandleHelper.op_Equality((Message.Result), 1L))
			{
				Message.Result = THandleHelper.op_Implicit((byte) 2);
			}
		}

		[Borland.Delphi.MessageMethod(161)]
		public virtual void WMNCLButtonDown(ref TWMNCHitMessage Message)
		{
			// A press is intercepted only when all of these hold: hit-test is 2, DragKind is not
			// dkDock, not designing, not minimized, and at least one client is docked. Any other
			// press goes to the base handler.
			if (THandleHelper.op_Equality((Message.HitTest), 2L) && DragKind != TDragKind.dkDock && (TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0 && System.Convert.ToInt32(global::Borland.Vcl.Units.Forms.IsIconic(Handle)) == 0 && DockClientCount > 0)
			{
				// Calls SetWindowPos on its own handle with zero position and size and flags 7. It
				// then posts message 162 with the original WParam and LParam back to itself. Both
				// steps happen before any drag starts.
				global::Borland.Vcl.Units.Windows.SetWindowPos(Handle, System.IntPtr.Zero, 0, 0, 0, 0, (uint) (7));
				global::Borland.Vcl.Units.Windows.PostMessage(Handle, (uint) (162), global::Borland.Vcl.Units.Messages.UnwrapMessage(Message).WParam, global::Borland.Vcl.Units.Messages.UnwrapMessage(Message).LParam);
				// Only an active form starts a drag, and it drags the first dock client rather
				// than the form itself.
				if (Active)
					this[0].BeginDrag(true, -1);
			}
			else
				base.WMNCLButtonDown(ref Message);
		}

		[Borland.Delphi.MessageMethod(45378)]
		public virtual void CMDockNotification(ref TCMDockNotification Message)
		{
			// The message is boxed so the base DefaultHandler can take it by ref as object, then
			// cast back. Default processing runs before the notification is examined.
			object m = Message;
			base.DefaultHandler(ref m);
			Message = m as TCMDockNotification;
			TDockNotifyRec dn = Message.NotifyRec;
			// A client message of 12 refreshes the caption from the client's text. A client
			// message of 45067, the number CMVisibleChanged handles, copies the client's
			// visibility. Other client messages are ignored.
			switch (dn.ClientMsg)
			{
				case (uint) (12):
				{
					Caption = FirstLine(Message.Client.GetText(), '\r', '\n');
					break;
				}

				case (uint) (45067):
				{
					Visible = Message.Client.Visible;
					break;
				}
			}
		}

		[Borland.Delphi.MessageMethod(45067)]
		public virtual void CMVisibleChanged(ref TMessage Message)
		{
			base.CMVisibleChanged(ref Message);
			// Skipped while destroying. Otherwise this form's Visible is copied to every dock
			// client. For example, with 3 clients f becomes 3 and l takes 0, 1, 2. With 0 clients
			// f is -1 and the loop is skipped.
			if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDestroying) == 0)
			{
				int i = 0;
				int f = DockClientCount - 1;
				int l = i;
				if (f >= l)
				{
					f++;
					do
					{
						this[l].Visible = Visible;
						l++;
					} while (l != f);
				}
			}
		}

		protected internal override void DoAddDockClient(TControl Client, [System.Runtime.InteropServices.In]  TRect ARect)
		{
			// When DockClientCount is 1 at entry, the caption becomes the first text line of the
			// added client.
			if (DockClientCount == 1)
				Caption = FirstLine(Client.GetText(), '\r', '\n');
			base.DoAddDockClient(Client, ARect);
			// The client fills the form. Outside loading the form is made visible; while loading,
			// Visible is left as it is.
			Client.Align = TAlign.alClient;
			{
				if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
					Visible = true;
			}
		}

		/// <summary>
		/// Returns S up to the first C1 or C2. For example, "Tools\r\nMore" gives "Tools", and a
		/// break at index 0 gives an empty string. Null returns null, and a string with neither
		/// character is returned whole.
		/// </summary>
		private static string FirstLine(string S, char C1, char C2)
		{
			if (S == null)
				return S;
			for (int i = 0; i < S.Length; i++)
			{
				if (S[i] == C1 || S[i] == C2)
					return S.Substring(0, i);
			}
			return S;
		}

		protected internal override void DoRemoveDockClient(TControl Client)
		{
			base.DoRemoveDockClient(Client);
			// Once the last client has left, the form releases itself.
			if (DockClientCount == 0)
				Release();
		}

		protected internal override void GetSiteInfo(TControl Client, ref TRect InfluenceRect, TPoint MousePos, ref bool CanDock)
		{
			// Docking is allowed only into an empty form. InfluenceRect is left unchanged.
			CanDock = DockClientCount == 0;
		}

		protected internal override void Loaded()
		{
			// Docks each child control already on the form into it, using ClientRect, before
			// base.Loaded runs. The loop has the same shape as the one in CMVisibleChanged.
			int i = 0;
			int f = ControlCount - 1;
			int l = i;
			if (f >= l)
			{
				f++;
				do
				{
					get_Controls(l).Dock(this, ClientRect);
					l++;
				} while (l != f);
			}
			base.Loaded();
		}

		protected internal override bool UndockClient(TControl NewTarget, TControl Client)
		{
			// Resets Align to alNone, undoing the alClient set by DoAddDockClient. The base result
			// is returned unchanged.
			bool r = base.UndockClient(NewTarget, Client);
			Client.Align = TAlign.alNone;
			return r;
		}

		protected internal override void ControlListChange(bool Inserting, TControl Child)
		{
			base.ControlListChange(Inserting, Child);
			// On removal the child is undocked. If it still names this form as its host, it is
			// docked to NullDockSite at its current bounds.
			if (!Inserting)
			{
				UndockClient(null, Child);
				if (object.Equals(Child.HostDockSite, this))
					Child.Dock(Borland.Vcl.Units.Controls.NullDockSite, Child.BoundsRect);
			}
		}

		/// <summary>
		/// Chains to the CreateNew constructor with Dummy 0. It then sets the defaults: no
		/// auto-scroll, bsSizeToolWin border, dock site enabled, fsStayOnTop.
		/// </summary>
		public TCustomDockForm(System.ComponentModel.Component AOwner) : this(AOwner, 0, TCustomForm.TCreateNewMarker.NONE)
		{
			AutoScroll = false;
			BorderStyle = TFormBorderStyle.bsSizeToolWin;
			DockSite = true;
			FormStyle = TFormStyle.fsStayOnTop;
		}

		/// <summary>
		/// This property and those below re-expose base members unchanged, each with its stored_
		/// helper.
		/// </summary>
		public new bool AutoScroll
		{
			get
			{
				return base.AutoScroll;
			}
			set
			{
				base.AutoScroll = value;
			}
		}

		public new bool stored_AutoScroll()
		{
			return base.stored_AutoScroll();
		}

		public new TFormBorderStyle BorderStyle
		{
			get
			{
				return base.BorderStyle;
			}
			set
			{
				base.BorderStyle = value;
			}
		}

		public new bool stored_BorderStyle()
		{
			return base.stored_BorderStyle();
		}

		public new TFormStyle FormStyle
		{
			get
			{
				return base.FormStyle;
			}
			set
			{
				base.FormStyle = value;
			}
		}

		public new bool stored_FormStyle()
		{
			return base.stored_FormStyle();
		}

		public new int PixelsPerInch
		{
			get
			{
				return base.PixelsPerInch;
			}
			set
			{
				base.PixelsPerInch = value;
			}
		}

		public new bool stored_PixelsPerInch()
		{
			return base.stored_PixelsPerInch();
		}

		/// <summary>
		/// Runs the Forms unit's class constructor before this type is used.
		/// </summary>
		static TCustomDockForm()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Vcl.Units.Forms).TypeHandle);
		}
		[Borland.Delphi.TIdentifier("CreateNew")]
		public TCustomDockForm(System.ComponentModel.Component AOwner, [System.Runtime.InteropServices.DefaultParameterValue(0)] int Dummy, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.DefaultParameterValue(TCustomForm.TCreateNewMarker.NONE)] TCustomForm.TCreateNewMarker f) : base(AOwner, Dummy, f)
		{
		}
		/// <summary>
		/// Metaclass for TCustomDockForm. Its parent is TCustomForm's metaclass, and Create and
		/// CreateNew call the matching constructors.
		/// </summary>
		[System.CLSCompliant(false), System.Runtime.InteropServices.ComVisible(false)]
		public class DockFormClass : TCustomForm.MetaTCustomForm
		{
			public static Borland.Vcl.TCustomDockForm.DockFormClass Instance;
			public DockFormClass() : base()
			{
				FInstanceTypeHandle = typeof(Borland.Vcl.TCustomDockForm).TypeHandle;
				FClassParent = TCustomForm.MetaTCustomForm.Instance;
			}

			static DockFormClass()
			{
				// Creates the shared Instance first, then forces TCustomDockForm's static
				// constructor to run.
				Instance = new Borland.Vcl.TCustomDockForm.DockFormClass();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.TCustomDockForm).TypeHandle);
			}

			public override object Create(System.ComponentModel.Component AOwner)
			{
				return new Borland.Vcl.TCustomDockForm(AOwner);
			}

			public override object CreateNew(System.ComponentModel.Component AOwner, [System.Runtime.InteropServices.DefaultParameterValue(0)] int Dummy, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.DefaultParameterValue(TCustomForm.TCreateNewMarker.NONE)] TCustomForm.TCreateNewMarker f)
			{
				return new Borland.Vcl.TCustomDockForm(AOwner, Dummy, f);
			}
		}
	}
}
