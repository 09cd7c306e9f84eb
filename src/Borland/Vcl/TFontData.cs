namespace Borland.Vcl
{
	using System;
	using System.Runtime.CompilerServices;

	/// <summary>
	/// The settings of a font, shared by every TFont with equal settings through
	/// Graphics.FontManager. Equals and GetHashCode cover the settings only, never the handle.
	/// </summary>
	[Borland.Delphi.TUnitName("Borland.Vcl.Graphics")]
	public class TFontData : TResData
	{
		public IntPtr FontHandle;
		public int Height;
		public int Orientation;
		public TFontPitch Pitch;
		public TFontStyles Style;
		public TFontCharset Charset;
		[TFontName]
		public string Name;

		static TFontData()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Graphics).TypeHandle);
		}

		public TFontData()
		{
		}

		[return: THandle]
		protected internal override IntPtr GetHandle()
		{
			return FontHandle;
		}

		protected internal override void ClearHandle()
		{
			FontHandle = IntPtr.Zero;
		}

		public new TFontData Clone()
		{
			return (TFontData)base.Clone();
		}

		public override int GetHashCode()
		{
			int hash = (Name == null) ? 0 : Name.ToLowerInvariant().GetHashCode();
			return hash ^ (Height << 1) ^ (Orientation << 2) ^ ((int)Pitch << 3) ^ ((int)Style << 5) ^ ((int)Charset << 9);
		}

		/// <summary>
		/// Face names are compared without regard to case, as the font mapper does.
		/// </summary>
		public override bool Equals(object Value)
		{
			TFontData other = Value as TFontData;
			if (other == null)
				return false;
			return Height == other.Height && Orientation == other.Orientation && Pitch == other.Pitch
				&& Style == other.Style && Charset == other.Charset
				&& string.Equals(Name, other.Name, StringComparison.OrdinalIgnoreCase);
		}
	}
}
