using System;
using System.ComponentModel;
using Borland.Delphi;
using Borland.Vcl.Units;

namespace Borland.Vcl
{
	/// <summary>
	/// The glass margins of a form: each side's width, or the whole window as one sheet of glass.
	/// Any change raises OnChange, which the form uses to apply the frame again.
	/// </summary>
	[TUnitName("Borland.Vcl.Forms")]
	public class TGlassFrame : MarshalByRefObject, IPersistentNamed
	{
		internal TCustomForm FClient;
		internal bool FEnabled;
		internal int FLeft;
		internal int FTop;
		internal int FRight;
		internal int FBottom;
		internal bool FSheetOfGlass;
		internal TNotifyEvent FOnChange;

		public TGlassFrame(TCustomForm Client) : base()
		{
			TPersistentHelper.Create(this);
			FClient = Client;
		}

		internal void Change()
		{
			if (FOnChange != null)
				FOnChange(this);
		}

		/// <summary>
		/// True when glass is really drawn: the frame is enabled, desktop composition is on, and
		/// the frame is a sheet of glass or has at least one nonzero margin.
		/// </summary>
		public bool FrameExtended()
		{
			return FEnabled && DwmApi.DwmCompositionEnabled() &&
				(FSheetOfGlass || FLeft != 0 || FTop != 0 || FRight != 0 || FBottom != 0);
		}

		/// <summary>
		/// Copies every setting into another glass frame and raises its OnChange once.
		/// </summary>
		protected internal virtual void AssignTo(MarshalByRefObject Dest)
		{
			if (Dest is TGlassFrame)
			{
				TGlassFrame f = Dest as TGlassFrame;
				f.FEnabled = FEnabled;
				f.FLeft = FLeft;
				f.FTop = FTop;
				f.FRight = FRight;
				f.FBottom = FBottom;
				f.FSheetOfGlass = FSheetOfGlass;
				f.Change();
			}
			else
				TPersistentHelper.AssignTo(this, Dest);
		}

		void IPersistentNamed.AssignTo(MarshalByRefObject Dest)
		{
			AssignTo(Dest);
		}

		public virtual void Assign(MarshalByRefObject Source)
		{
			TPersistentHelper.Assign(this, Source);
		}

		void IPersistentNamed.DefineProperties(TFiler Filer)
		{
			TPersistentHelper.DefineProperties(this, Filer);
		}

		IDesignerNotify IPersistentNamed.GetRootDesigner()
		{
			return TPersistentHelper.GetRootDesigner(this);
		}

		string IPersistentNamed.GetNamePath()
		{
			return TPersistentHelper.GetNamePath(this);
		}

		MarshalByRefObject IPersistentNamed.GetOwner()
		{
			return TPersistentHelper.GetOwner(this);
		}

		public TNotifyEvent get_OnChange()
		{
			return FOnChange;
		}

		public void set_OnChange(TNotifyEvent Value)
		{
			FOnChange = Value;
		}

		[Browsable(false)]
		public event TNotifyEvent OnChange
		{
			add { set_OnChange(value); }
			remove
			{
				if (FOnChange == value)
					set_OnChange(null);
			}
		}

		[DefaultValue(false)]
		public bool Enabled
		{
			get { return FEnabled; }
			set
			{
				if (value != FEnabled)
				{
					FEnabled = value;
					Change();
				}
			}
		}

		[DefaultValue(0)]
		public int Left
		{
			get { return FLeft; }
			set
			{
				if (value != FLeft)
				{
					FLeft = value;
					Change();
				}
			}
		}

		[DefaultValue(0)]
		public int Top
		{
			get { return FTop; }
			set
			{
				if (value != FTop)
				{
					FTop = value;
					Change();
				}
			}
		}

		[DefaultValue(0)]
		public int Right
		{
			get { return FRight; }
			set
			{
				if (value != FRight)
				{
					FRight = value;
					Change();
				}
			}
		}

		[DefaultValue(0)]
		public int Bottom
		{
			get { return FBottom; }
			set
			{
				if (value != FBottom)
				{
					FBottom = value;
					Change();
				}
			}
		}

		[DefaultValue(false)]
		public bool SheetOfGlass
		{
			get { return FSheetOfGlass; }
			set
			{
				if (value != FSheetOfGlass)
				{
					FSheetOfGlass = value;
					Change();
				}
			}
		}
	}
}
