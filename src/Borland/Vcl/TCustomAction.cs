using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// Action with the properties its clients show: caption, checked state, enabling, help, hint,
	/// image, shortcuts and visibility. Setting one of them passes the new value to every linked
	/// client (through TActionLink.Set*) before storing it and raising Change.
	/// </summary>
	[TUnitName("Borland.Vcl.ActnList")]
	public class TCustomAction : TContainedAction
	{
		internal bool FDisableIfNoHandler;
		internal bool FAutoCheck;
		internal string FCaption;
		internal bool FChecking;
		internal bool FChecked;
		internal bool FEnabled;
		internal int FGroupIndex;
		internal THelpContext FHelpContext;
		internal string FHelpKeyword;
		internal THelpType FHelpType;
		internal string FHint;
		internal int FImageIndex;
		internal TShortCut FShortCut;
		internal bool FVisible;
		internal bool FSavedEnabledState;
		protected internal TShortCutList FSecondaryShortCuts;

		/// <summary>
		/// A new action is enabled and visible, has no image (-1), and is disabled when nobody
		/// handles it.
		/// </summary>
		public TCustomAction(System.ComponentModel.Component AOwner) : base(AOwner)
		{
			FDisableIfNoHandler = true;
			FEnabled = true;
			FImageIndex = -1;
			FVisible = true;
			FCaption = "";
			FHint = "";
			FHelpKeyword = "";
		}

		/// <summary>
		/// Copies the action's properties to another TCustomAction; other targets go to the base.
		/// </summary>
		protected internal override void AssignTo(MarshalByRefObject Dest)
		{
			if (Dest is TCustomAction)
			{
				TCustomAction target = (TCustomAction)Dest;
				target.AutoCheck = AutoCheck;
				target.Caption = Caption;
				target.Checked = Checked;
				target.Enabled = Enabled;
				target.GroupIndex = GroupIndex;
				target.HelpContext = HelpContext;
				target.HelpKeyword = HelpKeyword;
				target.HelpType = HelpType;
				target.Hint = Hint;
				target.ImageIndex = ImageIndex;
				target.ShortCut = ShortCut;
				target.Visible = Visible;
			}
			else
				base.AssignTo(Dest);
		}

		internal void SetAutoCheck(bool Value)
		{
			if (Value != FAutoCheck)
			{
				for (int I = 0; I < FClients.Count; I++)
					if (FClients[I] is TActionLink)
						(FClients[I] as TActionLink).SetAutoCheck(Value);
				FAutoCheck = Value;
				Change();
			}
		}

		internal void SetCaption([In] string Value)
		{
			if (Borland.Delphi.Units.System.CompareStrings(Value, FCaption) != 0)
			{
				for (int I = 0; I < FClients.Count; I++)
					if (FClients[I] is TActionLink)
						(FClients[I] as TActionLink).SetCaption(Value);
				FCaption = Value;
				Change();
			}
		}

		/// <summary>
		/// Checking an action of a group (GroupIndex above 0) unchecks the other actions of the same
		/// group in its list. FChecking stops the re-entry that unchecking would cause.
		/// </summary>
		internal void SetChecked(bool Value)
		{
			if (FChecking)
				return;
			FChecking = true;
			try
			{
				if (Value != FChecked)
				{
					for (int I = 0; I < FClients.Count; I++)
						if (FClients[I] is TActionLink)
							(FClients[I] as TActionLink).SetChecked(Value);
					FChecked = Value;
					if (FGroupIndex > 0 && FChecked && ActionList != null)
						for (int I = 0; I < ActionList.ActionCount; I++)
						{
							TContainedAction action = ActionList[I];
							if (action != this && action is TCustomAction && (action as TCustomAction).FGroupIndex == FGroupIndex)
								(action as TCustomAction).Checked = false;
						}
					Change();
				}
			}
			finally
			{
				FChecking = false;
			}
		}

		/// <summary>
		/// While the list is suspended the value is only stored; while it is suspended with every
		/// action enabled, the clients are enabled whatever the value.
		/// </summary>
		internal void SetEnabled(bool Value)
		{
			if (Value != FEnabled)
			{
				if (ActionList != null)
				{
					if (ActionList.State == TActionListState.asSuspended)
					{
						FEnabled = Value;
						return;
					}
					if (ActionList.State == TActionListState.asSuspendedEnabled)
						Value = true;
				}
				for (int I = 0; I < FClients.Count; I++)
					if (FClients[I] is TActionLink)
						(FClients[I] as TActionLink).SetEnabled(Value);
				FEnabled = Value;
				Change();
			}
		}

		internal void SetGroupIndex(int Value)
		{
			if (Value != FGroupIndex)
			{
				FGroupIndex = Value;
				for (int I = 0; I < FClients.Count; I++)
					if (FClients[I] is TActionLink)
						(FClients[I] as TActionLink).SetGroupIndex(Value);
				Change();
			}
		}

		internal void SetHelpContext(THelpContext Value)
		{
			if (Value != FHelpContext)
			{
				for (int I = 0; I < FClients.Count; I++)
					if (FClients[I] is TActionLink)
						(FClients[I] as TActionLink).SetHelpContext(Value);
				FHelpContext = Value;
				Change();
			}
		}

		internal void SetHelpKeyword([In] string Value)
		{
			if (Borland.Delphi.Units.System.CompareStrings(Value, FHelpKeyword) != 0)
			{
				for (int I = 0; I < FClients.Count; I++)
					if (FClients[I] is TActionLink)
						(FClients[I] as TActionLink).SetHelpKeyword(Value);
				FHelpKeyword = Value;
				Change();
			}
		}

		internal void SetHelpType(THelpType Value)
		{
			if (Value != FHelpType)
			{
				for (int I = 0; I < FClients.Count; I++)
					if (FClients[I] is TActionLink)
						(FClients[I] as TActionLink).SetHelpType(Value);
				FHelpType = Value;
				Change();
			}
		}

		internal void SetHint([In] string Value)
		{
			if (Borland.Delphi.Units.System.CompareStrings(Value, FHint) != 0)
			{
				for (int I = 0; I < FClients.Count; I++)
					if (FClients[I] is TActionLink)
						(FClients[I] as TActionLink).SetHint(Value);
				FHint = Value;
				Change();
			}
		}

		internal void SetImageIndex(int Value)
		{
			if (Value != FImageIndex)
			{
				for (int I = 0; I < FClients.Count; I++)
					if (FClients[I] is TActionLink)
						(FClients[I] as TActionLink).SetImageIndex(Value);
				FImageIndex = Value;
				Change();
			}
		}

		internal void SetShortCut(TShortCut Value)
		{
			if (Value != FShortCut)
			{
				for (int I = 0; I < FClients.Count; I++)
					if (FClients[I] is TActionLink)
						(FClients[I] as TActionLink).SetShortCut(Value);
				FShortCut = Value;
				Change();
			}
		}

		internal void SetVisible(bool Value)
		{
			if (Value != FVisible)
			{
				for (int I = 0; I < FClients.Count; I++)
					if (FClients[I] is TActionLink)
						(FClients[I] as TActionLink).SetVisible(Value);
				FVisible = Value;
				Change();
			}
		}

		/// <summary>
		/// The list of extra shortcuts is made on first use.
		/// </summary>
		internal TShortCutList GetSecondaryShortCuts()
		{
			if (FSecondaryShortCuts == null)
				FSecondaryShortCuts = new TShortCutList();
			return FSecondaryShortCuts;
		}

		/// <summary>
		/// A suspended list runs nothing. Otherwise the action is updated first; an enabled
		/// AutoCheck action toggles its check mark (a checked action of a group stays checked), and
		/// only an enabled action is executed.
		/// </summary>
		public override bool Execute()
		{
			if (ActionList != null && ActionList.State != TActionListState.asNormal)
				return false;
			Update();
			if (Enabled && AutoCheck)
				if (!Checked || GroupIndex == 0)
					Checked = !Checked;
			return Enabled && base.Execute();
		}

		/// <summary>
		/// Called when the action's shortcut was pressed.
		/// </summary>
		public virtual bool HandleShortCut() => Execute();

		public bool AutoCheck
		{
			get => FAutoCheck;
			set => SetAutoCheck(value);
		}

		public string Caption
		{
			get => FCaption;
			[param: In] set => SetCaption(value);
		}

		public bool Checked
		{
			get => FChecked;
			set => SetChecked(value);
		}

		/// <summary>
		/// Whether the application disables the action when no handler executes it.
		/// </summary>
		public bool DisableIfNoHandler
		{
			get => FDisableIfNoHandler;
			set => FDisableIfNoHandler = value;
		}

		public bool Enabled
		{
			get => FEnabled;
			set => SetEnabled(value);
		}

		public int GroupIndex
		{
			get => FGroupIndex;
			set => SetGroupIndex(value);
		}

		public THelpContext HelpContext
		{
			get => FHelpContext;
			set => SetHelpContext(value);
		}

		public string HelpKeyword
		{
			get => FHelpKeyword;
			[param: In] set => SetHelpKeyword(value);
		}

		public THelpType HelpType
		{
			get => FHelpType;
			set => SetHelpType(value);
		}

		public string Hint
		{
			get => FHint;
			[param: In] set => SetHint(value);
		}

		public int ImageIndex
		{
			get => FImageIndex;
			set => SetImageIndex(value);
		}

		/// <summary>
		/// Enabled state kept while the list is suspended with every action enabled.
		/// </summary>
		[Browsable(false)]
		public bool SavedEnabledState
		{
			get => FSavedEnabledState;
			set => FSavedEnabledState = value;
		}

		public TShortCutList SecondaryShortCuts
		{
			get => GetSecondaryShortCuts();
		}

		public TShortCut ShortCut
		{
			get => FShortCut;
			set => SetShortCut(value);
		}

		public bool Visible
		{
			get => FVisible;
			set => SetVisible(value);
		}
	}
}
