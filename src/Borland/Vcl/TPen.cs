namespace Borland.Vcl
{
	using System;
	using System.Runtime.CompilerServices;
	using Borland.Delphi;
	using Borland.Vcl.Units;

	/// <summary>
	/// The pen a canvas draws lines with. Its data is shared through Graphics.PenManager; the
	/// mode (the raster operation) belongs to this pen alone.
	/// </summary>
	[TUnitName("Borland.Vcl.Graphics")]
	public class TPen : TGraphicsObject, IDisposable
	{
		internal TPenMode FMode;
		protected internal bool Disposed_;

		public TPen()
			: base()
		{
			FResource = Graphics.PenManager.EnterResource(Graphics.DefPenData());
			FMode = TPenMode.pmCopy;
		}

		static TPen()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Graphics).TypeHandle);
		}

		public virtual void Dispose()
		{
			if (!Disposed_)
			{
				Graphics.PenManager.ReleaseResource(FResource);
				FResource = null;
				Disposed_ = true;
			}
		}

		/// <summary>
		/// Creates the pen handle on first use; every pen sharing the data sees it.
		/// </summary>
		[return: THandle]
		protected internal IntPtr GetHandle()
		{
			TPenData p = (TPenData)FResource;
			if (p.PenHandle == IntPtr.Zero)
			{
				Graphics.PenManager.Lock();
				try
				{
					if (p.PenHandle == IntPtr.Zero)
						// The TPenStyle ordinals are the Windows PS_* styles.
						p.PenHandle = Windows.CreatePen((int)p.Style, p.Width, (uint)Graphics.ColorToRGB(p.Color));
				}
				finally
				{
					Graphics.PenManager.Unlock();
				}
			}
			return p.PenHandle;
		}

		protected internal void SetMode(TPenMode Value)
		{
			if (FMode != Value)
			{
				FMode = Value;
				Changed();
			}
		}

		public override void Assign(MarshalByRefObject Source)
		{
			if (Source is TPen)
			{
				Lock();
				try
				{
					TPen p = (TPen)Source;
					Graphics.PenManager.ChangeResource(this, p.FResource);
					SetMode(p.FMode);
				}
				finally
				{
					Unlock();
				}
			}
			else
				base.Assign(Source);
		}

		[System.ComponentModel.Browsable(false), THandle]
		public IntPtr Handle
		{
			[return: THandle]
			get { return GetHandle(); }
		}

		[System.ComponentModel.DefaultValue(TPenMode.pmCopy)]
		public TPenMode Mode
		{
			get { return FMode; }
			set { SetMode(value); }
		}
	}
}
