namespace Borland.Vcl
{
	using System;
	using System.Runtime.CompilerServices;
	using Borland.Delphi;
	using Borland.Vcl.Units;

	/// <summary>
	/// The brush a canvas fills areas with. Its data (colour, style, pattern bitmap) is shared
	/// through Graphics.BrushManager; every setter changes a private copy, never the shared data.
	/// </summary>
	[TUnitName("Borland.Vcl.Graphics")]
	public class TBrush : TGraphicsObject, IDisposable
	{
		protected internal bool Disposed_;

		public TBrush()
			: base()
		{
			FResource = Graphics.BrushManager.EnterResource(Graphics.DefBrushData());
		}

		static TBrush()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Graphics).TypeHandle);
		}

		public virtual void Dispose()
		{
			if (!Disposed_)
			{
				Graphics.BrushManager.ReleaseResource(FResource);
				FResource = null;
				Disposed_ = true;
			}
		}

		internal TBrushData GetData()
		{
			return ((TBrushData)FResource).Clone();
		}

		internal void SetData(TBrushData Data)
		{
			Lock();
			try
			{
				Graphics.BrushManager.ChangeResource(this, Data);
			}
			finally
			{
				Unlock();
			}
			// A copy that ChangeResource did not take in is not needed any more.
			if (Data.RefCount == 0)
				Data.Free();
		}

		/// <summary>
		/// Creates the brush handle on first use: a pattern brush for a bitmap, otherwise a solid,
		/// null or hatch brush for the style. Every brush sharing the data sees it.
		/// </summary>
		[return: THandle]
		protected internal IntPtr GetHandle()
		{
			TBrushData b = (TBrushData)FResource;
			if (b.BrushHandle == IntPtr.Zero)
			{
				Graphics.BrushManager.Lock();
				try
				{
					if (b.BrushHandle == IntPtr.Zero)
					{
						if (b.Bitmap != null)
							b.BrushHandle = Windows.CreatePatternBrush(b.Bitmap.Handle);
						else if (b.Style == TBrushStyle.bsSolid)
							b.BrushHandle = Windows.CreateSolidBrush((uint)Graphics.ColorToRGB(b.Color));
						else if (b.Style == TBrushStyle.bsClear)
							// 5 is NULL_BRUSH.
							b.BrushHandle = Windows.GetStockObject(5);
						else
							// Hatch styles follow bsClear in the order of the HS_* indexes.
							b.BrushHandle = Windows.CreateHatchBrush((int)b.Style - 2, (uint)Graphics.ColorToRGB(b.Color));
					}
				}
				finally
				{
					Graphics.BrushManager.Unlock();
				}
			}
			return b.BrushHandle;
		}

		public override void Assign(MarshalByRefObject Source)
		{
			if (Source is TBrush)
			{
				Lock();
				try
				{
					Graphics.BrushManager.ChangeResource(this, ((TBrush)Source).FResource);
				}
				finally
				{
					Unlock();
				}
			}
			else
				base.Assign(Source);
		}

		[System.ComponentModel.Browsable(false)]
		public TBitmap Bitmap
		{
			get { return ((TBrushData)FResource).Bitmap; }
			set
			{
				TBrushData b = GetData();
				b.Bitmap = value;
				SetData(b);
			}
		}

		public TColor Color
		{
			get { return ((TBrushData)FResource).Color; }
			set
			{
				if (value != Color)
				{
					TBrushData b = GetData();
					b.Color = value;
					// A colour asks for a solid brush unless a pattern style is already chosen.
					if (b.Style == TBrushStyle.bsClear)
						b.Style = TBrushStyle.bsSolid;
					SetData(b);
				}
			}
		}

		[System.ComponentModel.Browsable(false), THandle]
		public IntPtr Handle
		{
			[return: THandle]
			get { return GetHandle(); }
		}

		public TBrushStyle Style
		{
			get { return ((TBrushData)FResource).Style; }
			set
			{
				if (value != Style)
				{
					TBrushData b = GetData();
					b.Style = value;
					SetData(b);
				}
			}
		}
	}
}
