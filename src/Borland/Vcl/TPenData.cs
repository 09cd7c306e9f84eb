namespace Borland.Vcl
{
	using System;
	using System.Runtime.CompilerServices;

	/// <summary>
	/// The settings of a pen, shared by every TPen with equal settings through
	/// Graphics.PenManager. Equals and GetHashCode cover Color, Width and Style only.
	/// </summary>
	[Borland.Delphi.TUnitName("Borland.Vcl.Graphics")]
	public class TPenData : TPaletteColoredData
	{
		public IntPtr PenHandle;
		public new TColor Color;
		public int Width;
		public TPenStyle Style;

		static TPenData()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Graphics).TypeHandle);
		}

		public TPenData()
		{
		}

		protected internal override TColor GetColor()
		{
			return Color;
		}

		[return: THandle]
		protected internal override IntPtr GetHandle()
		{
			return PenHandle;
		}

		protected internal override void ClearHandle()
		{
			PenHandle = IntPtr.Zero;
		}

		public new TPenData Clone()
		{
			return (TPenData)base.Clone();
		}

		public override int GetHashCode()
		{
			return (int)Color ^ (Width << 1) ^ ((int)Style << 2);
		}

		public override bool Equals(object Value)
		{
			TPenData other = Value as TPenData;
			if (other == null)
				return false;
			return Color == other.Color && Width == other.Width && Style == other.Style;
		}
	}
}
