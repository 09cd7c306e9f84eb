using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;

namespace Borland.Vcl
{
	/// <summary>
	/// A windowed control that draws itself: it owns a TControlCanvas bound to the control, and
	/// PaintWindow lends that canvas the paint DC and calls Paint, which descendants override.
	/// </summary>
	[TUnitName("Borland.Vcl.Controls")]
	public class TCustomControl : TWinControl
	{
		internal TCanvas FCanvas;

		/// <summary>
		/// Class object for TCustomControl: Instance is its single copy, and Create builds a
		/// TCustomControl for the given owner.
		/// </summary>
		[ComVisible(false)]
		[CLSCompliant(false)]
		public class CustomControlClass : TWinControl.WinControlClass
		{
			public static TCustomControl.CustomControlClass Instance;

			public CustomControlClass()
			{
				FInstanceTypeHandle = typeof(TCustomControl).TypeHandle;
				FClassParent = TWinControl.WinControlClass.Instance;
			}

			static CustomControlClass()
			{
				Instance = new TCustomControl.CustomControlClass();
				RuntimeHelpers.RunClassConstructor(typeof(TCustomControl).TypeHandle);
			}

			public override object Create(Component AOwner)
			{
				return new TCustomControl(AOwner);
			}
		}

		public TCustomControl(Component AOwner) : base(AOwner)
		{
			TControlCanvas ControlCanvas = new TControlCanvas();
			ControlCanvas.Control = this;
			FCanvas = ControlCanvas;
		}

		/// <summary>
		/// The canvas frees with the control.
		/// </summary>
		public override void Dispose()
		{
			if (!Disposed_)
			{
				if (FCanvas != null)
				{
					FCanvas.Free();
					FCanvas = null;
				}
			}
			base.Dispose();
		}

		public TCanvas Canvas => FCanvas;

		/// <summary>
		/// Draws the control on Canvas. The base control draws nothing.
		/// </summary>
		protected internal virtual void Paint()
		{
		}

		/// <summary>
		/// The canvas is locked and given DC for the length of Paint, then let go of the DC again.
		/// </summary>
		protected internal override void PaintWindow([THandle] nint DC)
		{
			FCanvas.Lock();
			try
			{
				FCanvas.Handle = DC;
				try
				{
					(FCanvas as TControlCanvas).UpdateTextFlags();
					Paint();
				}
				finally
				{
					FCanvas.Handle = IntPtr.Zero;
				}
			}
			finally
			{
				FCanvas.Unlock();
			}
		}

		static TCustomControl()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Controls).TypeHandle);
		}
	}
}
