// Stand-in for the Windows host: the image-list functions and progress-bar constants of the
// common-controls unit Borland.Vcl.Units.CommCtrl. No job of the program opens a window, so there
// are no native image lists here: creating or loading one gives no handle, and the other
// functions return the plain "nothing happened" value.
namespace Borland.Vcl
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// What ImageList_GetImageInfo reports about one image: its image and mask bitmaps and where
	/// the image lies in them.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct _IMAGEINFO
	{
		public IntPtr hbmImage;
		public IntPtr hbmMask;
		public int Unused1;
		public int Unused2;
		public TRect rcImage;
	}
}

namespace Borland.Vcl.Units
{
	using System;
	using Borland.Vcl;

	public sealed class CommCtrl
	{
		/// <summary>Progress-bar state: in progress.</summary>
		public const int PBST_NORMAL = 1;
		/// <summary>Progress-bar state: stopped by an error.</summary>
		public const int PBST_ERROR = 2;
		/// <summary>Progress-bar state: paused.</summary>
		public const int PBST_PAUSED = 3;

		/// <summary>
		/// The overlay mask for overlay image I (1 to 15): I shifted into bits 8 to 11.
		/// </summary>
		public static int IndexToOverlayMask(int I) => I << 8;

		public static IntPtr ImageList_Create(int CX, int CY, uint Flags, int Initial, int Grow) => IntPtr.Zero;

		public static bool ImageList_Destroy(IntPtr himl) => false;

		public static int ImageList_GetImageCount(IntPtr himl) => 0;

		public static bool ImageList_SetImageCount(IntPtr himl, uint uNewCount) => false;

		/// <summary>
		/// Returns the index of the new image, or -1 when it was not added.
		/// </summary>
		public static int ImageList_Add(IntPtr himl, IntPtr hbmImage, IntPtr hbmMask) => -1;

		/// <summary>
		/// Returns the index of the new image, or -1 when it was not added.
		/// </summary>
		public static int ImageList_AddIcon(IntPtr himl, IntPtr hIcon) => -1;

		/// <summary>
		/// Returns the index of the image, or -1 when it was not replaced.
		/// </summary>
		public static int ImageList_ReplaceIcon(IntPtr himl, int i, IntPtr hicon) => -1;

		public static int ImageList_Replace(IntPtr himl, int i, IntPtr hbmImage, IntPtr hbmMask) => 0;

		public static int ImageList_Remove(IntPtr himl, int i) => 0;

		/// <summary>
		/// 0xFFFFFFFF is CLR_NONE, no background colour.
		/// </summary>
		public static uint ImageList_SetBkColor(IntPtr himl, uint clrBk) => 0xFFFFFFFF;

		/// <summary>
		/// 0xFFFFFFFF is CLR_NONE, no background colour.
		/// </summary>
		public static uint ImageList_GetBkColor(IntPtr himl) => 0xFFFFFFFF;

		public static int ImageList_SetOverlayImage(IntPtr himl, int iImage, int iOverlay) => 0;

		public static int ImageList_Draw(IntPtr himl, int i, IntPtr hdcDst, int x, int y, uint fStyle) => 0;

		public static int ImageList_DrawEx(IntPtr himl, int i, IntPtr hdcDst, int x, int y, int dx, int dy, uint rgbBk, uint rgbFg, uint fStyle) => 0;

		public static IntPtr ImageList_GetIcon(IntPtr himl, int i, uint flags) => IntPtr.Zero;

		public static int ImageList_GetIconSize(IntPtr himl, out int cx, out int cy)
		{
			cx = 0;
			cy = 0;
			return 0;
		}

		public static int ImageList_SetIconSize(IntPtr himl, int cx, int cy) => 0;

		public static int ImageList_GetImageInfo(IntPtr himl, int i, out _IMAGEINFO pImageInfo)
		{
			pImageInfo = default(_IMAGEINFO);
			return 0;
		}

		public static IntPtr ImageList_LoadImage(IntPtr hi, string lpbmp, int cx, int cGrow, uint crMask, uint uType, uint uFlags) => IntPtr.Zero;

		public static IntPtr ImageList_LoadImage(IntPtr hi, uint lpbmp, int cx, int cGrow, uint crMask, uint uType, uint uFlags) => IntPtr.Zero;

		public static IntPtr ImageList_Read(object pstm) => IntPtr.Zero;

		public static int ImageList_Write(IntPtr himl, object pstm) => 0;

		public static bool ImageList_BeginDrag(IntPtr himlTrack, int iTrack, int dxHotspot, int dyHotspot) => false;

		public static bool ImageList_DragEnter(IntPtr hwndLock, int x, int y) => false;

		public static bool ImageList_DragMove(int x, int y) => false;

		public static bool ImageList_DragLeave(IntPtr hwndLock) => false;

		public static void ImageList_EndDrag()
		{
		}
	}
}
