using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// Space kept around a control when its parent aligns it with margins (csAlignWithMargins).
	/// ControlLeft, ControlTop, ControlWidth and ControlHeight give the control's bounds with
	/// the margins added; SetControlBounds takes such bounds and sets the control inside them.
	/// A new TMargins has 3 pixels on every side.
	/// </summary>
	[TUnitName("Borland.Vcl.Controls")]
	public class TMargins : MarshalByRefObject, IPersistentNamed
	{
		internal TControl FControl;
		internal TMarginSize FLeft;
		internal TMarginSize FTop;
		internal TMarginSize FRight;
		internal TMarginSize FBottom;
		internal TNotifyEvent FOnChange;

		public TMargins(TControl Control) : base()
		{
			TPersistentHelper.Create(this);
			FControl = Control;
			InitDefaults(this);
		}

		/// <summary>
		/// Sets the starting size of every side; margins start at 3 pixels.
		/// </summary>
		protected internal virtual void InitDefaults(TMargins Margins)
		{
			Margins.FLeft = (TMarginSize)3;
			Margins.FTop = (TMarginSize)3;
			Margins.FRight = (TMarginSize)3;
			Margins.FBottom = (TMarginSize)3;
		}

		protected internal TControl Control => FControl;

		private bool WithMargins => FControl != null && (FControl.ControlStyle & TControlStyle.csAlignWithMargins) != 0;

		public int ControlLeft => WithMargins ? FControl.Left - (int)FLeft : FControl.Left;
		public int ControlTop => WithMargins ? FControl.Top - (int)FTop : FControl.Top;
		public int ControlWidth => WithMargins ? FControl.Width + (int)FLeft + (int)FRight : FControl.Width;
		public int ControlHeight => WithMargins ? FControl.Height + (int)FTop + (int)FBottom : FControl.Height;

		/// <summary>
		/// Sets the control's bounds from bounds that include the margins. With Aligning the
		/// control is marked csAligning meanwhile, so the bounds do not count as set by the
		/// program (ExplicitLeft and the others stay).
		/// </summary>
		public void SetControlBounds(int ALeft, int ATop, int AWidth, int AHeight, bool Aligning = false)
		{
			if (FControl == null) return;
			if (Aligning) FControl.FControlState |= TControlState.csAligning;
			try
			{
				if (WithMargins)
					FControl.SetBounds(ALeft + (int)FLeft, ATop + (int)FTop,
						AWidth - ((int)FLeft + (int)FRight), AHeight - ((int)FTop + (int)FBottom));
				else
					FControl.SetBounds(ALeft, ATop, AWidth, AHeight);
			}
			finally
			{
				if (Aligning) FControl.FControlState &= ~TControlState.csAligning;
			}
		}

		public void SetControlBounds(TRect ARect, bool Aligning = false) =>
			SetControlBounds(ARect.Left, ARect.Top, ARect.Right - ARect.Left, ARect.Bottom - ARect.Top, Aligning);

		/// <summary>
		/// Sets all four sides, with one Change when any of them differs.
		/// </summary>
		public void SetBounds(int ALeft, int ATop, int ARight, int ABottom)
		{
			if ((int)FLeft != ALeft || (int)FTop != ATop || (int)FRight != ARight || (int)FBottom != ABottom)
			{
				FLeft = (TMarginSize)ALeft;
				FTop = (TMarginSize)ATop;
				FRight = (TMarginSize)ARight;
				FBottom = (TMarginSize)ABottom;
				Change();
			}
		}

		internal void SetMargin(ref TMarginSize Margin, TMarginSize Value)
		{
			if (Margin != Value)
			{
				Margin = Value;
				Change();
			}
		}

		[Browsable(true)]
		public TMarginSize Left { get { return FLeft; } set { SetMargin(ref FLeft, value); } }
		[Browsable(true)]
		public TMarginSize Top { get { return FTop; } set { SetMargin(ref FTop, value); } }
		[Browsable(true)]
		public TMarginSize Right { get { return FRight; } set { SetMargin(ref FRight, value); } }
		[Browsable(true)]
		public TMarginSize Bottom { get { return FBottom; } set { SetMargin(ref FBottom, value); } }

		protected internal virtual void Change()
		{
			if (FOnChange != null) FOnChange(this);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public TNotifyEvent get_OnChange() => FOnChange;

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnChange(TNotifyEvent Value) => FOnChange = Value;

		/// <summary>
		/// Copies the four sides to another TMargins, which then raises one Change.
		/// </summary>
		protected internal virtual void AssignTo(MarshalByRefObject Dest)
		{
			if (Dest is TMargins)
			{
				TMargins M = (TMargins)Dest;
				M.FLeft = FLeft;
				M.FTop = FTop;
				M.FRight = FRight;
				M.FBottom = FBottom;
				M.Change();
			}
			else TPersistentHelper.AssignTo(this, Dest);
		}

		void IPersistentNamed.AssignTo(MarshalByRefObject Dest) => AssignTo(Dest);

		protected internal virtual void DefineProperties(TFiler Filer) => TPersistentHelper.DefineProperties(this, Filer);

		void IPersistentNamed.DefineProperties(TFiler Filer) => DefineProperties(Filer);

		protected internal virtual MarshalByRefObject GetOwner() => FControl;

		MarshalByRefObject IPersistentNamed.GetOwner() => GetOwner();

		public virtual void Assign(MarshalByRefObject Source) => TPersistentHelper.Assign(this, Source);

		public virtual string GetNamePath() => TPersistentHelper.GetNamePath(this);

		public virtual IDesignerNotify GetRootDesigner() => TPersistentHelper.GetRootDesigner(this);

		public void Free() => TObjectHelper.Free(this);

		static TMargins() => RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Controls).TypeHandle);
	}

	/// <summary>
	/// Space a windowed control keeps free inside its client area when it aligns its children.
	/// A new TPadding has 0 pixels on every side.
	/// </summary>
	[TUnitName("Borland.Vcl.Controls")]
	public class TPadding : TMargins
	{
		public TPadding(TWinControl Control) : base(Control)
		{
		}

		protected internal override void InitDefaults(TMargins Margins)
		{
		}
	}
}
