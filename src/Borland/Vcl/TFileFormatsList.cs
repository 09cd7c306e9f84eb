namespace Borland.Vcl
{
	using System;
	using Borland.Vcl.Units;

	/// <summary>
	/// The file extensions TPicture can load and save, each with its description and its graphic
	/// class. Bitmaps, icons and (enhanced) metafiles are registered from the start; others come
	/// through TPicture.RegisterFileFormat. Extensions are given without the dot and matched
	/// without regard to case.
	/// </summary>
	[Borland.Delphi.TUnitName("Borland.Vcl.Graphics")]
	public class TFileFormatsList
	{
		/// <summary>
		/// One registered format. A description given by resource key (DescResID) is loaded from
		/// the Consts unit when asked for.
		/// </summary>
		public class TFileFormat
		{
			public string Extension;
			public string Description;
			public string DescResID;
			public TGraphic.GraphicClass GraphicClass;

			public string GetDescription()
			{
				if (string.IsNullOrEmpty(Description) && !string.IsNullOrEmpty(DescResID))
					return Borland.Delphi.Units.System.LoadTypeResString(typeof(Consts), DescResID);
				return Description;
			}
		}

		internal TList FList = new TList();

		public TFileFormatsList()
		{
			Add("wmf", "", "Borland.Vcl.Consts:SVMetafiles", TMetafile.MetafileClass.Instance5);
			Add("emf", "", "Borland.Vcl.Consts:SVEnhMetafiles", TMetafile.MetafileClass.Instance5);
			Add("ico", "", "Borland.Vcl.Consts:SVIcons", TIcon.MetaTIcon.Instance);
			Add("bmp", "", "Borland.Vcl.Consts:SVBitmaps", TBitmap.MetaTBitmap.BitmapInstance);
		}

		public int Count
		{
			get { return FList.Count; }
		}

		public TFileFormat this[int Index]
		{
			get { return (TFileFormat)FList[Index]; }
		}

		public void Add(string Ext, string Desc, string DescResID, TGraphic.GraphicClass AClass)
		{
			TFileFormat Format = new TFileFormat();
			Format.Extension = (Ext ?? "").ToLowerInvariant();
			Format.Description = Desc;
			Format.DescResID = DescResID;
			Format.GraphicClass = AClass;
			FList.Add(Format);
		}

		public TGraphic.GraphicClass FindExt(string Ext)
		{
			Ext = (Ext ?? "").ToLowerInvariant();
			// The last registration of an extension wins.
			for (int i = FList.Count - 1; i >= 0; i--)
			{
				TFileFormat Format = (TFileFormat)FList[i];
				if (Format.Extension == Ext)
					return Format.GraphicClass;
			}
			return null;
		}

		public TGraphic.GraphicClass FindClassName(string ClassName)
		{
			for (int i = FList.Count - 1; i >= 0; i--)
			{
				TGraphic.GraphicClass Result = ((TFileFormat)FList[i]).GraphicClass;
				if (Result != null && string.Equals(Result.InstanceType().Name, ClassName, StringComparison.OrdinalIgnoreCase))
					return Result;
			}
			return null;
		}

		/// <summary>
		/// Drops every format of AClass and of its descendants.
		/// </summary>
		public void Remove(TGraphic.GraphicClass AClass)
		{
			for (int i = FList.Count - 1; i >= 0; i--)
			{
				TGraphic.GraphicClass Class = ((TFileFormat)FList[i]).GraphicClass;
				if (Class != null && AClass.InstanceType().IsAssignableFrom(Class.InstanceType()))
					FList.Delete(i);
			}
		}
	}
}
