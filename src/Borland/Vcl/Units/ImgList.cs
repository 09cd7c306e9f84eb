/*
 * Holds integer lookup tables for the image list unit, plus conversions between TColor and
 * unsigned 32-bit color values. GetRGBColor and GetColor reverse each other for two special values
 * and pass every other value through unchanged. The static constructor first forces the class
 * constructors of the listed units to run, then calls the empty InitializeUnit.
 */
namespace Borland.Vcl.Units
{
	using System.Runtime.CompilerServices;
	using Borland.Delphi;
	using Borland.Vcl;
	public sealed class ImgList
	{
		internal static readonly int[] DrawingStyles = new int[]{
			0x00002, 
			0x00004, 
			0x00000, 
			0x00001
		};
		internal static readonly int[] Images = new int[]{
			0x00000, 
			0x00010
		};
		/// <summary>
		/// ImageList_Create mask flag by Masked: none, or ILC_MASK (1).
		/// </summary>
		internal static readonly int[] Masks = new int[]{
			0x00000, 
			0x00001
		};
		/// <summary>
		/// ImageList_LoadImage image type by TResType: IMAGE_BITMAP 0, IMAGE_CURSOR 2, IMAGE_ICON 1.
		/// </summary>
		internal static readonly int[] ResMap = new int[]{
			0, 
			2, 
			1
		};
		internal static uint CachedComCtrlVer;
		internal static TImageListWriteExProc ImageListWriteExProc;
		static ImgList()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Windows).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Classes).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Graphics).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(CommCtrl).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Variants).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(WinUtils).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Types).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(SysUtils).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Forms).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(ActiveX).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Consts).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Themes).TypeHandle);

			InitializeUnit();
		}
		internal static uint GetRGBColor(TColor Value)
		{
			// ColorToRGB runs first, so the switch sees its output. Only two results are
			// rewritten: 0x1FFFFFFF becomes 0xFFFFFFFF and 0x20000000 becomes 0xFF000000. Any
			// other value, such as 0x000000FF, is returned as is.
			uint Result = (uint)Graphics.ColorToRGB(Value);
			switch (Result)
			{
				case 0x1FFFFFFF:
				{
					Result = 0xFFFFFFFF;
				}
				break;
				case 0x20000000:
				{
					Result = 0xFF000000;
				}
				break;
			}
			return Result;
		}
		/// <summary>
		/// Undoes the two rewrites made by GetRGBColor: 0xFF000000 gives back 0x20000000, and
		/// 0xFFFFFFFF gives back 0x1FFFFFFF.
		/// </summary>
		internal static TColor GetColor(uint Value)
		{
			if (Value == 0xFF000000)
			{
				return (TColor) 0x20000000;
			}
			else if (Value == 0xFFFFFFFF)
			{
				return (TColor) 0x1FFFFFFF;
			}
			else
			{
				// Other values are cast through int. In the default unchecked context, a value
				// above 0x7FFFFFFF, such as 0x80000000, becomes a negative int rather than
				// throwing.
				return (TColor)(int) Value;
			}
		}
		public static void InitializeUnit()
		{
		}
		private class TypeHolders
		{
			private TChangeLink TChangeLink;
			private TImageListHandle TImageListHandle;
			private TDrawingStyle TDrawingStyle;
			private TImageType TImageType;
			private TResType TResType;
			private TOverlay TOverlay;
			private TLoadResource TLoadResource;
			private TLoadResources TLoadResources;
			private TCustomImageList TCustomImageList;
		}
	}
}
