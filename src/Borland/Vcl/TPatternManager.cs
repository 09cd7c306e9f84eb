namespace Borland.Vcl
{
	using System;
	using System.Threading;

	/// <summary>
	/// Keeps the 8 x 8 checkerboard bitmaps that brushes use for dithered fills, one per pair of
	/// background and foreground colours, made on first request and reused after.
	/// </summary>
	[Borland.Delphi.TUnitName("Borland.Vcl.Graphics")]
	public class TPatternManager
	{
		/// <summary>
		/// One pattern: its two RGB colours and the bitmap.
		/// </summary>
		public class TPattern
		{
			public uint BkColor;
			public uint FgColor;
			public TBitmap Bitmap;
		}

		internal TList FList = new TList();

		public TPattern AllocPattern(uint BkColor, uint FgColor)
		{
			Monitor.Enter(FList);
			try
			{
				for (int i = 0; i < FList.Count; i++)
				{
					TPattern Pattern = (TPattern)FList[i];
					if (Pattern.BkColor == BkColor && Pattern.FgColor == FgColor)
						return Pattern;
				}
				TPattern Result = new TPattern();
				Result.BkColor = BkColor;
				Result.FgColor = FgColor;
				Result.Bitmap = CreatePattern(BkColor, FgColor);
				FList.Add(Result);
				return Result;
			}
			finally
			{
				Monitor.Exit(FList);
			}
		}

		/// <summary>
		/// Pixel (x, y) takes the foreground colour where x + y is odd, the background elsewhere.
		/// </summary>
		internal static TBitmap CreatePattern(uint BkColor, uint FgColor)
		{
			TBitmap Result = new TBitmap();
			Result.Width = 8;
			Result.Height = 8;
			TCanvas Canvas = Result.Canvas;
			for (int y = 0; y < 8; y++)
				for (int x = 0; x < 8; x++)
					Canvas[x, y] = (TColor)(int)(((x + y) % 2 == 1) ? FgColor : BkColor);
			return Result;
		}
	}
}
