using System;
using Borland.Delphi;
using Borland.Vcl.Units;

namespace Borland.Vcl
{
	/// <summary>
	/// How an image is drawn; indexes ImgList.DrawingStyles (ILD_FOCUS, ILD_SELECTED, ILD_NORMAL,
	/// ILD_TRANSPARENT).
	/// </summary>
	public enum TDrawingStyle : byte
	{
		dsFocus,
		dsSelected,
		dsNormal,
		dsTransparent
	}

	/// <summary>
	/// Whether the image or its mask is drawn; indexes ImgList.Images.
	/// </summary>
	public enum TImageType : byte
	{
		itImage,
		itMask
	}

	/// <summary>
	/// The kind of resource images are loaded from; indexes ImgList.ResMap.
	/// </summary>
	public enum TResType : byte
	{
		rtBitmap,
		rtCursor,
		rtIcon
	}

	/// <summary>
	/// One option for loading images from a resource or file.
	/// </summary>
	public enum TLoadResource : byte
	{
		lrDefaultColor,
		lrDefaultSize,
		lrFromFile,
		lrMap3DColors,
		lrTransparent,
		lrMonoChrome
	}

	/// <summary>
	/// Set of TLoadResource.
	/// </summary>
	[Serializable]
	[Flags]
	[TSetElementType(typeof(TLoadResource))]
	public enum TLoadResources : byte
	{
		lrNone = 0,
		lrDefaultColor = 1 << 0,
		lrDefaultSize = 1 << 1,
		lrFromFile = 1 << 2,
		lrMap3DColors = 1 << 3,
		lrTransparent = 1 << 4,
		lrMonoChrome = 1 << 5
	}

	/// <summary>
	/// An overlay slot of an image list, 0 to 15; slot N is overlay image N + 1 natively.
	/// </summary>
	public enum TOverlay : byte
	{
		MinValue = 0,
		MaxValue = 15
	}

	/// <summary>
	/// The entry point ImageList_WriteEx of newer common-control libraries: writes the list to
	/// the stream, returning 0 on success.
	/// </summary>
	public delegate int TImageListWriteExProc(IntPtr ImageList, uint Flags, object Stream);

	/// <summary>
	/// Holds an image list's native handle. ShareImages marks a handle owned by someone else,
	/// which is then never destroyed here; an owned handle left over when the holder is collected
	/// is destroyed then.
	/// </summary>
	public class TImageListHandle
	{
		public IntPtr Handle;
		public bool ShareImages;

		~TImageListHandle()
		{
			if (Handle != IntPtr.Zero && !ShareImages)
			{
				CommCtrl.ImageList_Destroy(Handle);
				Handle = IntPtr.Zero;
			}
		}

		/// <summary>
		/// A missing holder reads as no handle.
		/// </summary>
		public static implicit operator IntPtr(TImageListHandle Value)
		{
			return Value == null ? IntPtr.Zero : Value.Handle;
		}
	}
}
