namespace Borland.Vcl
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Shared pen or brush data that carries a colour. When the palette changes, the resources
	/// whose colour is a system colour (negative) lose their handle, because its RGB value moves.
	/// </summary>
	[Borland.Delphi.TUnitName("Borland.Vcl.Graphics")]
	public abstract class TPaletteColoredData : TResData
	{
		protected internal abstract TColor GetColor();

		public TColor Color
		{
			get { return GetColor(); }
		}

		static TPaletteColoredData()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Graphics).TypeHandle);
		}

		[ComVisible(false), CLSCompliant(false)]
		public class PaletteColoredDataMetaClass : TResData.ResDataMetaClass
		{
			public new static PaletteColoredDataMetaClass Instance = new PaletteColoredDataMetaClass();

			public PaletteColoredDataMetaClass()
			{
				FInstanceTypeHandle = typeof(TPaletteColoredData).TypeHandle;
				FClassParent = TResData.ResDataMetaClass.Instance;
			}

			static PaletteColoredDataMetaClass()
			{
				RuntimeHelpers.RunClassConstructor(typeof(TPaletteColoredData).TypeHandle);
			}
		}
	}
}
