namespace Borland.Vcl
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using Borland.Delphi;
	using Borland.Vcl.Units;

	/// <summary>
	/// An icon: the bytes of an .ico file as loaded, and the icon handle given to it. Its size is
	/// the one of the first image in the file; an icon cannot be resized and does not go through
	/// the clipboard.
	/// </summary>
	[TUnitName("Borland.Vcl.Graphics")]
	public class TIcon : TGraphic, IDisposable
	{
		internal IntPtr FHandle;
		internal bool FOwnsHandle;
		internal TMemoryStream FData;
		internal int FWidth;
		internal int FHeight;
		protected internal bool Disposed_;

		public TIcon()
			: base()
		{
			FTransparent = true;
		}

		static TIcon()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Graphics).TypeHandle);
		}

		public virtual void Dispose()
		{
			if (!Disposed_)
			{
				FreeImage();
				Disposed_ = true;
			}
		}

		internal void FreeImage()
		{
			if (FHandle != IntPtr.Zero && FOwnsHandle)
				Windows.DestroyIcon(FHandle);
			FHandle = IntPtr.Zero;
			FOwnsHandle = false;
			if (FData != null)
				FData.Free();
			FData = null;
		}

		[return: THandle]
		internal IntPtr GetHandle()
		{
			return FHandle;
		}

		/// <summary>
		/// The icon takes ownership of Value; the bytes it was loaded from no longer apply.
		/// </summary>
		internal void SetHandle([THandle] IntPtr Value)
		{
			if (FHandle != Value)
			{
				FreeImage();
				FHandle = Value;
				FOwnsHandle = true;
				Changed(this);
			}
		}

		protected internal override void Draw(TCanvas ACanvas, [In] TRect Rect)
		{
			if (FHandle != IntPtr.Zero)
				// 3 is DI_NORMAL: image and mask.
				Windows.DrawIconEx(ACanvas.Handle, Rect.Left, Rect.Top, FHandle, 0, 0, 0, IntPtr.Zero, 3);
		}

		protected internal override bool GetEmpty()
		{
			return FHandle == IntPtr.Zero && FData == null;
		}

		protected internal override int GetHeight()
		{
			return FHeight;
		}

		protected internal override int GetWidth()
		{
			return FWidth;
		}

		protected internal override void SetHeight(int Value)
		{
			Graphics.InvalidOperation(Borland.Delphi.Units.System.LoadTypeResString(typeof(Consts), "Borland.Vcl.Consts:SChangeIconSize"));
		}

		protected internal override void SetWidth(int Value)
		{
			Graphics.InvalidOperation(Borland.Delphi.Units.System.LoadTypeResString(typeof(Consts), "Borland.Vcl.Consts:SChangeIconSize"));
		}

		/// <summary>
		/// Reads an .ico file from the current position to the end of the stream. The header is
		/// reserved word 0, type word 1 (icon), the image count, then one 16-byte entry per image
		/// starting with its width and height bytes (0 meaning 256).
		/// </summary>
		public override void LoadFromStream(TStream Stream)
		{
			int Size = (int)(Stream.Size - Stream.Position);
			if (Size < 22 || Graphics.GetStoredIconType(Stream) != 1)
				Graphics.InvalidIcon();
			TMemoryStream Data = new TMemoryStream();
			Data.SetSize(Size);
			Data.CopyFrom(Stream, Size);
			byte[] Header = new byte[8];
			Data.Position = 0;
			Data.Read(ref Header, 8);
			if (Header[4] == 0 && Header[5] == 0)
				Graphics.InvalidIcon();
			FreeImage();
			FData = Data;
			FWidth = (Header[6] == 0) ? 256 : Header[6];
			FHeight = (Header[7] == 0) ? 256 : Header[7];
			Changed(this);
		}

		public override void SaveToStream(TStream Stream)
		{
			if (FData != null)
				Stream.Write(FData.Memory, (int)FData.Size);
		}

		public override void LoadFromClipboardFormat(ushort AFormat, [THandle] IntPtr AData, [THandle] IntPtr APalette)
		{
			Graphics.InvalidGraphic(Borland.Delphi.Units.System.LoadTypeResString(typeof(Consts), "Borland.Vcl.Consts:SIconToClipboard"));
		}

		public override void SaveToClipboardFormat(ref ushort Format, [THandle] ref IntPtr Data, [THandle] ref IntPtr APalette)
		{
			Graphics.InvalidGraphic(Borland.Delphi.Units.System.LoadTypeResString(typeof(Consts), "Borland.Vcl.Consts:SIconToClipboard"));
		}

		/// <summary>
		/// Copies another icon's bytes and size. An icon that has only a handle shares it; the
		/// source stays its owner.
		/// </summary>
		public override void Assign(MarshalByRefObject Source)
		{
			if (Source == null || Source is TIcon)
			{
				FreeImage();
				TIcon Icon = Source as TIcon;
				if (Icon != null)
				{
					if (Icon.FData != null)
					{
						FData = new TMemoryStream();
						FData.SetSize(Icon.FData.Size);
						Icon.FData.Position = 0;
						FData.CopyFrom(Icon.FData, Icon.FData.Size);
					}
					else
					{
						FHandle = Icon.FHandle;
					}
					FWidth = Icon.FWidth;
					FHeight = Icon.FHeight;
				}
				else
				{
					FWidth = 0;
					FHeight = 0;
				}
				Changed(this);
			}
			else
				base.Assign(Source);
		}

		[System.ComponentModel.Browsable(false), THandle]
		public IntPtr Handle
		{
			[return: THandle]
			get { return GetHandle(); }
			[param: THandle]
			set { SetHandle(value); }
		}

		[ComVisible(false), CLSCompliant(false)]
		public class MetaTIcon : TGraphic.GraphicClass
		{
			public new static MetaTIcon Instance;

			static MetaTIcon()
			{
				Instance = new MetaTIcon();
				RuntimeHelpers.RunClassConstructor(typeof(TIcon).TypeHandle);
			}

			public MetaTIcon()
				: base()
			{
				FInstanceTypeHandle = typeof(TIcon).TypeHandle;
				FClassParent = TGraphic.GraphicClass.Instance;
			}

			public override object CreateInstance()
			{
				return new TIcon();
			}
		}
	}
}
